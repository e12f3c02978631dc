/*
 * Holds the BillMerge form's disposal logic and the small record classes the form uses for
 * settings, users, currencies, database connections, backups, and the service, agreement and fee
 * posts it merges into bills. Almost every record class follows one pattern: a constructor that
 * puts every field at a fixed default, and a Copy method that overwrites every field of an
 * existing instance from another one. Copy makes no new object, so the caller must already have a
 * target instance. Copy also returns nothing. Apart from MainDatabaseTables, which has no Copy,
 * the classes share no state and have no call order beyond constructing before copying.
 */
namespace Ekonomi
{
    using System;
    using System.ComponentModel;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class BillMerge : Form
    {
        /// <summary>
        /// Cleanup runs as nested try/finally blocks in a fixed order: components, then the base
        /// form, then timerWait. A throw in an early stage cannot skip a later one. The attribute
        /// and the one-byte marshaling of the bool only change how the method is treated by the
        /// runtime and interop; they do not alter the order below.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool Disposing)
        {
            // True means an explicit Dispose call, so managed members such as timerWait may still
            // be touched. False is the finalizer path, where only the base class cleans up.
            if (Disposing)
            {
                // If DisposeComponents throws, both finally blocks still run and then the
                // exception propagates. If a later stage also throws, C# finally semantics make
                // that later exception replace the earlier one.
                try
                {
                    // Runs first, before the base form releases its own resources.
                    this.DisposeComponents();
                }
                finally
                {
                    // The inner try makes timerWait get disposed even when base.Dispose(true)
                    // throws.
                    try
                    {
                        // Passes true explicitly because this branch is reached only when
                        // Disposing is true.
                        base.Dispose(true);
                    }
                    finally
                    {
                        // Runs last, after the base form is disposed, on every path through the
                        // true branch.
                        this.timerWait.Dispose();
                    }
                }
            }
            else
            {
                // On the finalizer path the components and timerWait are left alone, and only the
                // base class is asked to release its resources.
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Pairs a Name with a ShowName. Unlike the other record classes here it has no Copy
        /// method, so duplicating one means assigning both fields by hand.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                // Both fields start as the same empty string. Strings are immutable, so assigning
                // a new value to Name later never changes ShowName.
                string str2 = "";
                this.Name = str2;
                this.ShowName = str2;
            }
        }

        /// <summary>
        /// Holds a named pair of doubles, X and Y, that start at 0.0 with an empty Name. The class
        /// only stores them; it does no unit conversion or validation.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                this.X = 0.0;
                this.Y = 0.0;
                this.Name = "";
            }

            /// <summary>
            /// Overwrites this instance in place. Because X and Y are doubles and Name is an
            /// immutable string, later changes to either instance do not show in the other. A null
            /// argument throws NullReferenceException on the first field read.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Keeps a user name and password with five short-valued permission fields and three bool
        /// flags. All start at empty, zero or false, so a new instance grants nothing until values
        /// are set or copied in.
        /// </summary>
        private class Users
        {
            public string Name;
            public string Password;
            /// <summary>
            /// Administrator, Customer, Product, Order and Bill are shorts, not bools, so each can
            /// hold more than two states. Nothing in this class limits their range.
            /// </summary>
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;

            public Users()
            {
                string str2 = "";
                this.Name = str2;
                this.Password = str2;
                this.Administrator = 0;
                this.Customer = 0;
                this.Product = 0;
                this.Order = 0;
                this.Bill = 0;
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
            }

            /// <summary>
            /// Copies Customer before Administrator, which differs from the declaration order. The
            /// fields are independent, so the order has no effect. When a field is added to the
            /// class, it must also be added here and in the constructor, or Copy will leave it
            /// stale.
            /// </summary>
            public void Copy(Users copy)
            {
                this.Name = copy.Name;
                this.Password = copy.Password;
                this.Customer = copy.Customer;
                this.Administrator = copy.Administrator;
                this.Product = copy.Product;
                this.Order = copy.Order;
                this.Bill = copy.Bill;
                this.Print = copy.Print;
                this.Settings = copy.Settings;
                this.Backup = copy.Backup;
            }
        }

        /// <summary>
        /// Holds a fuller user record. For each area (Customer, Template, Order, Bill, Payment,
        /// Verification, Company, Ticket, Document, Offer) there are four UserAccess fields for
        /// read, save new, save changes and delete. There are also general bool rights and bool Log
        /// flags. Six areas (Customer, Order, Bill, Payment, Document, Offer) also carry an int
        /// MaxSearchResults; Template, Verification, Company and Ticket do not.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            /// <summary>
            /// A short, not a bool, so it can hold more than two settings. The constructor sets it
            /// to 0.
            /// </summary>
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// An int limit kept per area; the constructor starts each such limit at 1, not 0.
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
            /// The bools from Print through ChangePassword are plain on/off rights, each
            /// independent of the UserAccess fields above.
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
            /// The eleven Log flags are separate bools for single and multi select, update, insert
            /// and delete, and for export, print and email. Each starts false and is copied on its
            /// own.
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
            /// Starts from the most restrictive state. Every UserAccess field is UserAccess.None,
            /// every bool is false, PasswordCriteria is 0, and each of the six MaxSearchResults
            /// fields is 1. For example, a fresh Users2 has CustomerRead == UserAccess.None and
            /// CustomerMaxSearchResults == 1.
            /// </summary>
            public Users2()
            {
                string str2 = "";
                this.UserName = str2;
                this.FullName = str2;
                this.Password = str2;
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                // Each MaxSearchResults default is 1 rather than 0. Code reading an unconfigured
                // user therefore sees a limit of one, not zero.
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
            /// Copies every declared field of Users2 one by one, in declaration order. A field
            /// added to the class and left out here would keep its old value in the target after a
            /// Copy. A null argument throws NullReferenceException.
            /// </summary>
            public void Copy(Users2 copy)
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
        /// Pairs a short day count with a name. Both start at 0 and empty.
        /// </summary>
        private class Terms
        {
            public short Days;
            public string Name;

            public Terms()
            {
                this.Days = 0;
                this.Name = "";
            }

            /// <summary>
            /// For example, if a has Days = 30 and Name = "Net", then b.Copy(a) gives b.Days == 30
            /// and b.Name == "Net". Setting a.Name = "X" afterwards leaves b.Name as "Net", since
            /// only the reference to the immutable string was copied.
            /// </summary>
            public void Copy(Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Stores a unit name and its abbreviation, both starting as empty strings.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string str2 = "";
                this.Name = str2;
                this.Abbreviation = str2;
            }

            /// <summary>
            /// Overwrites both strings in place; the target keeps its own identity.
            /// </summary>
            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// The only public record class in this file; every other nested class is private. It
        /// stores currency display and rounding settings, but it holds no formatting or rounding
        /// code itself. Whatever uses Decimals, Round, Ignore or Redebit does so elsewhere.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            /// <summary>
            /// Suffix, UseInternational and UseAbbreviation are independent bools. Nothing here
            /// stops them from being true at the same time.
            /// </summary>
            public bool Suffix;
            public short Decimals;
            public double Round;
            /// <summary>
            /// RoundUp and RoundDown are separate bools, and both start false. This class does not
            /// stop both from being set together.
            /// </summary>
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
            /// Non-trivial defaults: Suffix true, Decimals 2, Round 1.0, StringDivider one space,
            /// UseAbbreviation true. Everything else starts empty, false or 0.0. So a new instance
            /// has Decimals == 2 and Round == 1.0 even before any settings are loaded.
            /// </summary>
            public Currencies()
            {
                string str2 = "";
                this.International = str2;
                this.Name = str2;
                this.Abbreviation = str2;
                this.Suffix = true;
                this.Decimals = 2;
                this.Default = false;
                this.Round = 1.0;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                // Starts as a single space, not empty, while the Divider flag stays false.
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0.0;
                this.Redebit = 0.0;
            }

            /// <summary>
            /// Assigns Default before Round, which differs from the declaration order. Each field
            /// is independent, so the order does not matter. All fields are value types or strings,
            /// so the two instances share no mutable state afterwards.
            /// </summary>
            public void Copy(Currencies copy)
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
        /// Pairs a name with a float percentage that starts at 0. The percentage is stored as
        /// given; no range is enforced.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;

            public Vats()
            {
                this.Name = "";
                this.Percentage = 0f;
            }

            /// <summary>
            /// Overwrites both fields; a null argument throws NullReferenceException.
            /// </summary>
            public void Copy(Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Holds only a name, starting empty.
        /// </summary>
        private class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                this.Name = "";
            }

            public void Copy(PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds the settings for one named database connection: file name, data source,
        /// credentials, authentication flags and a connect timeout. The class only stores these
        /// values; it builds no connection string and opens nothing itself.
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
            /// A short that starts at 30. No unit or range is enforced in this class.
            /// </summary>
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// WindowsAuthentication, IntegratedSecurity, UserInstance and UseUserForSQLAuth all
            /// start true, and ConnectTimeOut starts at 30. Every string field starts empty.
            /// </summary>
            public DatabaseConnections()
            {
                string str2 = "";
                this.Name = str2;
                this.FileName = str2;
                this.DataSource = str2;
                this.WindowsAuthentication = true;
                this.Username = str2;
                this.Password = str2;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, including the credentials, onto the existing instance.
            /// </summary>
            public void Copy(DatabaseConnections copy)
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
        /// Links a country name to a currency string. Both start empty, and nothing here checks
        /// that the currency names an existing Currencies entry.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string str2 = "";
                this.Name = str2;
                this.Currency = str2;
            }

            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Describes one backup job by folder and by shorts for Frequency, Message and
        /// DatabaseNumber, plus bools for what to include. All flags start false and all numbers
        /// start at 0.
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
            /// <summary>
            /// A short that starts at 0. This class does not check it against any list of
            /// connections.
            /// </summary>
            public short DatabaseNumber;

            public Backups()
            {
                string str2 = "";
                this.Name = str2;
                this.Folder = str2;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies all nine fields in declaration order.
            /// </summary>
            public void Copy(Backups copy)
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
        /// Holds only a name, starting empty.
        /// </summary>
        private class Titles
        {
            public string Name;

            public Titles()
            {
                this.Name = "";
            }

            public void Copy(Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds one float percentage that starts at 0. The class has no name field, so entries are
        /// told apart only by value or by position in whatever holds them.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                this.Percent = 0f;
            }

            public void Copy(StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Holds one service line of an order as it is gathered for merging into a bill: customer
        /// keys, item name, quantities and prices with and without VAT and discount, dates, and
        /// reference texts. All fields are value types or strings, so Copy produces an instance
        /// that later changes to the source cannot affect.
        /// </summary>
        private class ServicePosts
        {
            /// <summary>
            /// Starts false. Only the constructor and Copy assign it in this class.
            /// </summary>
            public bool HasBeenMerged;
            public string OrderServiceID;
            public string CustomerID;
            public string CustomerNumber;
            public string OrganisationNumber;
            public string Number;
            public string Name;
            public short TermDays;
            public string BillID;
            public string TemplateServiceID;
            public double Amount;
            /// <summary>
            /// Price, the EachPrice pair, the Price pair and the Discounted pair are stored
            /// separately. This class never derives one from another, so changing Amount does not
            /// update any price field.
            /// </summary>
            public double Price;
            public double EachPriceExcl;
            public double EachPriceIncl;
            public double PriceExcl;
            public double PriceIncl;
            public double PriceExclDiscounted;
            public double PriceInclDiscounted;
            public double Discount;
            public string Description;
            public DateTime BillDate;
            public string Unit;
            public string Currency;
            public string VatText;
            public float VatPercent;
            public double Vat;
            public bool CustomerSchedule;
            public short CustomerIntervall;
            public DateTime CustomerBillDate;
            public bool PostFinalised;
            /// <summary>
            /// A short that starts at 1, not 0.
            /// </summary>
            public short RowCount;
            public string OurReference;
            public string Campaign;
            public string Supplier;
            public string Other;
            public string OfferID;
            public string TermID;
            public string TermDeliveryID;
            public DateTime OrderDate;
            public string OrderNumber;

            /// <summary>
            /// Each of BillDate, CustomerBillDate and OrderDate is filled from its own DateTime.Now
            /// read. The three can therefore differ by a few ticks rather than being exactly equal.
            /// </summary>
            public ServicePosts()
            {
                this.HasBeenMerged = false;
                string str3 = "";
                this.OrderServiceID = str3;
                this.CustomerID = str3;
                this.CustomerNumber = str3;
                this.OrganisationNumber = str3;
                this.Number = str3;
                this.Name = str3;
                this.TermDays = 0;
                this.BillID = str3;
                this.TemplateServiceID = str3;
                this.Amount = 0.0;
                this.Price = 0.0;
                this.EachPriceExcl = 0.0;
                this.EachPriceIncl = 0.0;
                this.PriceExcl = 0.0;
                this.PriceIncl = 0.0;
                this.PriceExclDiscounted = 0.0;
                this.PriceInclDiscounted = 0.0;
                this.Discount = 0.0;
                this.Description = str3;
                DateTime now = DateTime.Now;
                this.BillDate = now;
                string str2 = "";
                this.Unit = str2;
                this.Currency = str2;
                this.VatText = str2;
                this.VatPercent = 0f;
                this.Vat = 0.0;
                this.CustomerSchedule = false;
                this.CustomerIntervall = 0;
                now = DateTime.Now;
                this.CustomerBillDate = now;
                this.PostFinalised = false;
                this.RowCount = 1;
                str3 = "";
                this.OurReference = str3;
                this.Campaign = str3;
                this.Supplier = str3;
                this.Other = str3;
                // OfferID, TermID and TermDeliveryID start as the text "-1", not empty. Code
                // checking for an unset ID must compare against "-1" as well as "".
                str3 = "-1";
                this.OfferID = str3;
                this.TermID = str3;
                this.TermDeliveryID = str3;
                this.OrderNumber = "";
                now = DateTime.Now;
                this.OrderDate = now;
            }

            /// <summary>
            /// Copies all forty fields, including HasBeenMerged and RowCount, so the target takes
            /// on the source's merge state as well as its data.
            /// </summary>
            public void Copy(ServicePosts copy)
            {
                this.HasBeenMerged = copy.HasBeenMerged;
                this.OrderServiceID = copy.OrderServiceID;
                this.CustomerID = copy.CustomerID;
                this.CustomerNumber = copy.CustomerNumber;
                this.OrganisationNumber = copy.OrganisationNumber;
                this.Number = copy.Number;
                this.Name = copy.Name;
                this.TermDays = copy.TermDays;
                this.BillID = copy.BillID;
                this.TemplateServiceID = copy.TemplateServiceID;
                this.Amount = copy.Amount;
                this.Price = copy.Price;
                this.EachPriceExcl = copy.EachPriceExcl;
                this.EachPriceIncl = copy.EachPriceIncl;
                this.PriceExcl = copy.PriceExcl;
                this.PriceIncl = copy.PriceIncl;
                this.PriceExclDiscounted = copy.PriceExclDiscounted;
                this.PriceInclDiscounted = copy.PriceInclDiscounted;
                this.Discount = copy.Discount;
                this.Description = copy.Description;
                this.BillDate = copy.BillDate;
                this.Unit = copy.Unit;
                this.Currency = copy.Currency;
                this.VatText = copy.VatText;
                this.VatPercent = copy.VatPercent;
                this.Vat = copy.Vat;
                this.CustomerSchedule = copy.CustomerSchedule;
                this.CustomerIntervall = copy.CustomerIntervall;
                this.CustomerBillDate = copy.CustomerBillDate;
                this.PostFinalised = copy.PostFinalised;
                this.RowCount = copy.RowCount;
                this.OurReference = copy.OurReference;
                this.Campaign = copy.Campaign;
                this.Supplier = copy.Supplier;
                this.Other = copy.Other;
                this.OfferID = copy.OfferID;
                this.TermID = copy.TermID;
                this.TermDeliveryID = copy.TermDeliveryID;
                this.OrderNumber = copy.OrderNumber;
                this.OrderDate = copy.OrderDate;
            }
        }

        /// <summary>
        /// Holds one agreement line of an order. It has the same customer, price, VAT and reference
        /// fields as ServicePosts, plus the agreement's own terms: Length, BillIntervall,
        /// BillIntervallDays, CancelTime, the Renew and UpdatePrice flags, StartDate, cancellation
        /// state, KeepBilling, and the ShouldBeRenewed and ShouldBeTerminated markers.
        /// </summary>
        private class AgreementPosts
        {
            public bool HasBeenMerged;
            public string OrderAgreementID;
            public string CustomerID;
            public string CustomerNumber;
            public string OrganisationNumber;
            public string Number;
            public string Name;
            public short TermDays;
            public string BillID;
            public string TemplateAgreementID;
            public double Amount;
            public double Price;
            public double EachPriceExcl;
            public double EachPriceIncl;
            public double PriceExcl;
            public double PriceIncl;
            public double PriceExclDiscounted;
            public double PriceInclDiscounted;
            public double Discount;
            /// <summary>
            /// Length, BillIntervall, BillIntervallDays and CancelTime are shorts that start at 0.
            /// This class enforces no range or link between them.
            /// </summary>
            public short Length;
            public short BillIntervall;
            public short BillIntervallDays;
            public short CancelTime;
            public bool Renew;
            public bool UpdatePrice;
            public string Description;
            public DateTime StartDate;
            public DateTime BillDate;
            /// <summary>
            /// Canceled and CanceledDate are separate. The date is filled even while Canceled is
            /// false, so the flag, not the date, tells whether a cancellation exists.
            /// </summary>
            public bool Canceled;
            public DateTime CanceledDate;
            public bool KeepBilling;
            public string Unit;
            public string Currency;
            public string VatText;
            public float VatPercent;
            public double Vat;
            /// <summary>
            /// ShouldBeRenewed and ShouldBeTerminated both start false. Nothing here stops both
            /// from being true at once.
            /// </summary>
            public bool ShouldBeRenewed;
            public bool ShouldBeTerminated;
            public bool CustomerSchedule;
            public short CustomerIntervall;
            public DateTime CustomerBillDate;
            public bool PostFinalised;
            public short RowCount;
            public string OurReference;
            public string Campaign;
            public string Supplier;
            public string Other;
            public string OfferID;
            public string TermID;
            public string TermDeliveryID;
            public DateTime OrderDate;
            public string OrderNumber;

            /// <summary>
            /// StartDate, BillDate, CanceledDate, CustomerBillDate and OrderDate each take their
            /// own DateTime.Now read, so they may differ by ticks. RowCount starts at 1, and
            /// OfferID, TermID and TermDeliveryID start as "-1", as in ServicePosts.
            /// </summary>
            public AgreementPosts()
            {
                this.HasBeenMerged = false;
                string str4 = "";
                this.OrderAgreementID = str4;
                this.CustomerID = str4;
                this.CustomerNumber = str4;
                this.OrganisationNumber = str4;
                this.Number = str4;
                this.Name = str4;
                this.TermDays = 0;
                this.BillID = str4;
                this.TemplateAgreementID = str4;
                this.Amount = 0.0;
                this.Price = 0.0;
                this.EachPriceExcl = 0.0;
                this.EachPriceIncl = 0.0;
                this.PriceExcl = 0.0;
                this.PriceIncl = 0.0;
                this.PriceExclDiscounted = 0.0;
                this.PriceInclDiscounted = 0.0;
                this.Discount = 0.0;
                this.Length = 0;
                this.BillIntervall = 0;
                this.BillIntervallDays = 0;
                this.CancelTime = 0;
                this.Renew = false;
                this.UpdatePrice = false;
                this.Description = str4;
                DateTime now = DateTime.Now;
                this.StartDate = now;
                now = DateTime.Now;
                this.BillDate = now;
                this.Canceled = false;
                now = DateTime.Now;
                this.CanceledDate = now;
                this.KeepBilling = false;
                string str3 = "";
                this.Unit = str3;
                this.Currency = str3;
                this.VatText = str3;
                this.VatPercent = 0f;
                this.Vat = 0.0;
                this.ShouldBeRenewed = false;
                this.ShouldBeTerminated = false;
                this.CustomerSchedule = false;
                this.CustomerIntervall = 0;
                now = DateTime.Now;
                this.CustomerBillDate = now;
                this.PostFinalised = false;
                this.RowCount = 1;
                str4 = "";
                this.OurReference = str4;
                this.Campaign = str4;
                this.Supplier = str4;
                this.Other = str4;
                // The same "-1" text default as ServicePosts. A merged agreement and a merged
                // service line therefore start with matching unset IDs.
                str4 = "-1";
                this.OfferID = str4;
                this.TermID = str4;
                this.TermDeliveryID = str4;
                this.OrderNumber = "";
                now = DateTime.Now;
                this.OrderDate = now;
            }

            /// <summary>
            /// Copies every field, in declaration order, onto the existing instance, including the
            /// merge flag and the renew and terminate markers.
            /// </summary>
            public void Copy(AgreementPosts copy)
            {
                this.HasBeenMerged = copy.HasBeenMerged;
                this.OrderAgreementID = copy.OrderAgreementID;
                this.CustomerID = copy.CustomerID;
                this.CustomerNumber = copy.CustomerNumber;
                this.OrganisationNumber = copy.OrganisationNumber;
                this.Number = copy.Number;
                this.Name = copy.Name;
                this.TermDays = copy.TermDays;
                this.BillID = copy.BillID;
                this.TemplateAgreementID = copy.TemplateAgreementID;
                this.Amount = copy.Amount;
                this.Price = copy.Price;
                this.EachPriceExcl = copy.EachPriceExcl;
                this.EachPriceIncl = copy.EachPriceIncl;
                this.PriceExcl = copy.PriceExcl;
                this.PriceIncl = copy.PriceIncl;
                this.PriceExclDiscounted = copy.PriceExclDiscounted;
                this.PriceInclDiscounted = copy.PriceInclDiscounted;
                this.Discount = copy.Discount;
                this.Length = copy.Length;
                this.BillIntervall = copy.BillIntervall;
                this.BillIntervallDays = copy.BillIntervallDays;
                this.CancelTime = copy.CancelTime;
                this.Renew = copy.Renew;
                this.UpdatePrice = copy.UpdatePrice;
                this.Description = copy.Description;
                this.StartDate = copy.StartDate;
                this.BillDate = copy.BillDate;
                this.Canceled = copy.Canceled;
                this.CanceledDate = copy.CanceledDate;
                this.KeepBilling = copy.KeepBilling;
                this.Unit = copy.Unit;
                this.Currency = copy.Currency;
                this.VatText = copy.VatText;
                this.VatPercent = copy.VatPercent;
                this.Vat = copy.Vat;
                this.ShouldBeRenewed = copy.ShouldBeRenewed;
                this.ShouldBeTerminated = copy.ShouldBeTerminated;
                this.CustomerSchedule = copy.CustomerSchedule;
                this.CustomerIntervall = copy.CustomerIntervall;
                this.CustomerBillDate = copy.CustomerBillDate;
                this.PostFinalised = copy.PostFinalised;
                this.RowCount = copy.RowCount;
                this.OurReference = copy.OurReference;
                this.Campaign = copy.Campaign;
                this.Supplier = copy.Supplier;
                this.Other = copy.Other;
                this.OfferID = copy.OfferID;
                this.TermID = copy.TermID;
                this.TermDeliveryID = copy.TermDeliveryID;
                this.OrderNumber = copy.OrderNumber;
                this.OrderDate = copy.OrderDate;
            }
        }

        /// <summary>
        /// Holds one fee line of an order. It shares the customer, price, VAT, date and RowCount
        /// fields with the other post classes, but has no Unit, Discount, OurReference, Campaign,
        /// Supplier, OfferID, TermID or TermDeliveryID. It adds the BillFee and DoThis flags.
        /// </summary>
        private class FeePosts
        {
            public bool HasBeenMerged;
            public string OrderFeeID;
            public string CustomerID;
            public string CustomerNumber;
            public string OrganisationNumber;
            public string Number;
            public string Name;
            public short TermDays;
            public string BillID;
            public string TemplateFeeID;
            /// <summary>
            /// Price is declared before Amount here, the reverse of ServicePosts and
            /// AgreementPosts. Code matching fields by position across the three classes must
            /// account for this.
            /// </summary>
            public double Price;
            public double Amount;
            public double EachPriceExcl;
            public double EachPriceIncl;
            public double PriceExcl;
            public double PriceIncl;
            public double PriceExclDiscounted;
            public double PriceInclDiscounted;
            public string Description;
            public bool BillFee;
            public DateTime BillDate;
            public string Currency;
            public string VatText;
            public float VatPercent;
            public double Vat;
            public bool CustomerSchedule;
            public short CustomerIntervall;
            public DateTime CustomerBillDate;
            /// <summary>
            /// A bool that starts false. It is only stored and copied in this class.
            /// </summary>
            public bool DoThis;
            public bool PostFinalised;
            public short RowCount;
            public string Other;
            public DateTime OrderDate;
            public string OrderNumber;

            /// <summary>
            /// Unlike the other post classes, OrderNumber shares the empty string with Other. The
            /// three dates each come from their own DateTime.Now read, and RowCount starts at 1.
            /// </summary>
            public FeePosts()
            {
                this.HasBeenMerged = false;
                string str2 = "";
                this.OrderFeeID = str2;
                this.CustomerID = str2;
                this.CustomerNumber = str2;
                this.OrganisationNumber = str2;
                this.Number = str2;
                this.Name = str2;
                this.TermDays = 0;
                this.BillID = str2;
                this.TemplateFeeID = str2;
                this.Price = 0.0;
                this.Amount = 0.0;
                this.EachPriceExcl = 0.0;
                this.EachPriceIncl = 0.0;
                this.PriceExcl = 0.0;
                this.PriceIncl = 0.0;
                this.PriceExclDiscounted = 0.0;
                this.PriceInclDiscounted = 0.0;
                this.Description = str2;
                this.BillFee = false;
                DateTime now = DateTime.Now;
                this.BillDate = now;
                string str = "";
                this.Currency = str;
                this.VatText = str;
                this.VatPercent = 0f;
                this.Vat = 0.0;
                this.CustomerSchedule = false;
                this.CustomerIntervall = 0;
                now = DateTime.Now;
                this.CustomerBillDate = now;
                this.DoThis = false;
                this.PostFinalised = false;
                this.RowCount = 1;
                str2 = "";
                this.Other = str2;
                this.OrderNumber = str2;
                now = DateTime.Now;
                this.OrderDate = now;
            }

            /// <summary>
            /// Copies all thirty-four fields; a null argument throws NullReferenceException before
            /// any field changes.
            /// </summary>
            public void Copy(FeePosts copy)
            {
                this.HasBeenMerged = copy.HasBeenMerged;
                this.OrderFeeID = copy.OrderFeeID;
                this.CustomerID = copy.CustomerID;
                this.CustomerNumber = copy.CustomerNumber;
                this.OrganisationNumber = copy.OrganisationNumber;
                this.Number = copy.Number;
                this.Name = copy.Name;
                this.TermDays = copy.TermDays;
                this.BillID = copy.BillID;
                this.TemplateFeeID = copy.TemplateFeeID;
                this.Price = copy.Price;
                this.Amount = copy.Amount;
                this.EachPriceExcl = copy.EachPriceExcl;
                this.EachPriceIncl = copy.EachPriceIncl;
                this.PriceExcl = copy.PriceExcl;
                this.PriceIncl = copy.PriceIncl;
                this.PriceExclDiscounted = copy.PriceExclDiscounted;
                this.PriceInclDiscounted = copy.PriceInclDiscounted;
                this.Description = copy.Description;
                this.BillFee = copy.BillFee;
                this.BillDate = copy.BillDate;
                this.Currency = copy.Currency;
                this.VatText = copy.VatText;
                this.VatPercent = copy.VatPercent;
                this.Vat = copy.Vat;
                this.CustomerSchedule = copy.CustomerSchedule;
                this.CustomerIntervall = copy.CustomerIntervall;
                this.CustomerBillDate = copy.CustomerBillDate;
                this.DoThis = copy.DoThis;
                this.PostFinalised = copy.PostFinalised;
                this.RowCount = copy.RowCount;
                this.Other = copy.Other;
                this.OrderNumber = copy.OrderNumber;
                this.OrderDate = copy.OrderDate;
            }
        }

        /// <summary>
        /// Holds a bill's identifiers and date: BillID, BillNumber, OCR, CustomerID and BillDate.
        /// The strings start empty and BillDate starts at the moment of construction.
        /// </summary>
        private class Bills
        {
            public string BillID;
            public string BillNumber;
            public string OCR;
            public string CustomerID;
            public DateTime BillDate;

            public Bills()
            {
                string str = "";
                this.BillID = str;
                this.CustomerID = str;
                this.BillNumber = str;
                this.OCR = str;
                DateTime now = DateTime.Now;
                this.BillDate = now;
            }

            /// <summary>
            /// Overwrites all five fields, in a different order from the declarations. The fields
            /// are independent, so the order has no effect on the result.
            /// </summary>
            public void Copy(Bills copy)
            {
                this.BillID = copy.BillID;
                this.CustomerID = copy.CustomerID;
                this.BillNumber = copy.BillNumber;
                this.OCR = copy.OCR;
                this.BillDate = copy.BillDate;
            }
        }

        /// <summary>
        /// Holds per-customer billing overrides keyed by Name and Number. These include the
        /// LastBill, FirstBill, StartBill and IgnoreCustomer flags, and a date shift stored as a
        /// bool plus a short.
        /// </summary>
        private class BillExceptions
        {
            public string Name;
            public string Number;
            public bool LastBill;
            public bool FirstBill;
            public bool StartBill;
            /// <summary>
            /// BoolIncreaseBillDate and IntIncreaseBillDate are stored as a pair. This class does
            /// not clear the short when the bool is false, so readers should check the bool first.
            /// </summary>
            public bool BoolIncreaseBillDate;
            public short IntIncreaseBillDate;
            public bool IgnoreCustomer;

            /// <summary>
            /// Every flag starts false and the shift starts at 0, so a fresh instance requests no
            /// override.
            /// </summary>
            public BillExceptions()
            {
                string str = "";
                this.Name = str;
                this.Number = str;
                this.LastBill = false;
                this.FirstBill = false;
                this.StartBill = false;
                this.BoolIncreaseBillDate = false;
                this.IntIncreaseBillDate = 0;
                this.IgnoreCustomer = false;
            }

            /// <summary>
            /// Copies all eight fields, including the bool and short of the date shift, so the pair
            /// stays consistent with the source.
            /// </summary>
            public void Copy(BillExceptions copy)
            {
                this.Name = copy.Name;
                this.Number = copy.Number;
                this.LastBill = copy.LastBill;
                this.FirstBill = copy.FirstBill;
                this.StartBill = copy.StartBill;
                this.BoolIncreaseBillDate = copy.BoolIncreaseBillDate;
                this.IntIncreaseBillDate = copy.IntIncreaseBillDate;
                this.IgnoreCustomer = copy.IgnoreCustomer;
            }
        }
    }
}
