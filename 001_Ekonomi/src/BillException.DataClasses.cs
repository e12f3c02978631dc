/*
 * Declares the plain data holders that the partial BillException form uses, plus one helper that
 * sends strings over a stream with a length prefix. Most holders follow one pattern: public
 * fields, a parameterless constructor that fills every field with a default, and a Copy method
 * that overwrites every field from another instance of the same type. Because of this pattern a
 * caller can refresh an existing object in place instead of sharing one reference between two
 * owners. The holders share no state with each other. The two enums are short-based and number
 * their members from zero in declaration order. StreamString wraps a caller-supplied Stream and
 * frames each string as a two-byte length followed by UTF-16 bytes.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class BillException : System.Windows.Forms.Form
	{
		#region Startup

		/// <summary>
		/// The members take the implicit values 0 through 10 in declaration order, and None is 0,
		/// which is also default(SqlTransactionType). Inserting a member anywhere but the end
		/// shifts the numeric value of every later member, which matters wherever these values are
		/// stored or compared as numbers.
		/// </summary>
		enum SqlTransactionType : short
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

        #endregion

        #region UserAccess

        /// <summary>
        /// None is 0, Limited is 1 and Full is 2, so comparisons such as access &gt;= Limited
        /// follow declaration order. This enum is public, while Users2, which uses it, is private.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }

        /// <summary>
        /// Holds one user's account data. Each business area has four UserAccess levels: read, save
        /// new, save changes and delete. Some areas also carry a maximum search result count. The
        /// class also holds feature flags and logging flags.
        /// </summary>
        private class Users2
        {
            /// <summary>
            /// These three strings start empty and Copy passes them on as the same references,
            /// which is harmless because strings are immutable.
            /// </summary>
            public string UserName, FullName, Password;

            public bool Admin;
            public short PasswordCriteria;

            /// <summary>
            /// The same four-level group repeats below for templates, orders, bills, payments,
            /// verifications, companies, tickets, documents and offers. Only customers, orders,
            /// bills, payments, documents and offers have a MaxSearchResults field.
            /// </summary>
            public UserAccess CustomerRead, CustomerSaveNew, CustomerSaveChanges, CustomerDelete;
            public int CustomerMaxSearchResults;

            public UserAccess TemplateRead, TemplateSaveNew, TemplateSaveChanges, TemplateDelete;

            public UserAccess OrderRead, OrderSaveNew, OrderSaveChanges, OrderDelete;
            public int OrderMaxSearchResults;

            public UserAccess BillRead, BillSaveNew, BillSaveChanges, BillDelete;
            public int BillMaxSearchResults;

            public UserAccess PaymentRead, PaymentSaveNew, PaymentSaveChanges, PaymentDelete;
            public int PaymentMaxSearchResults;

            public UserAccess VerificationRead, VerificationSaveNew, VerificationSaveChanges, VerificationDelete;

            public UserAccess CompanyRead, CompanySaveNew, CompanySaveChanges, CompanyDelete;

            public UserAccess TicketRead, TicketSaveNew, TicketSaveChanges, TicketDelete;

            public UserAccess DocumentRead, DocumentSaveNew, DocumentSaveChanges, DocumentDelete;
            public int DocumentMaxSearchResults;

            public UserAccess OfferRead, OfferSaveNew, OfferSaveChanges, OfferDelete;
            public int OfferMaxSearchResults;

            /// <summary>
            /// Nine feature switches, all false after construction.
            /// </summary>
            public bool Print, Settings, Backup, BackupRemote, PrintTemplate, MassUpdate, Export, Email, ChangePassword;

            /// <summary>
            /// The first eight names match the Select through MultiDelete members of
            /// SqlTransactionType, but nothing in this class ties a flag to an enum value.
            /// </summary>
            public bool LogSelect, LogMultiSelect, LogUpdate, LogMultiUpdate, LogInsert, LogMultiInsert, LogDelete, LogMultiDelete, LogExport, LogPrint, LogEmail;


            /// <summary>
            /// A new instance grants nothing. Every UserAccess field is None, every bool is false,
            /// every string is empty and PasswordCriteria is 0. The caller must fill the fields
            /// before the object means anything.
            /// </summary>
            public Users2()
            {
                // A single local empty string is assigned to all three text fields. Because
                // strings are immutable, sharing it has no effect on the fields.
                string DefaultString = "";

                UserName = DefaultString;
                FullName = DefaultString;
                Password = DefaultString;

                Admin = false;
                PasswordCriteria = 0;

                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // Every MaxSearchResults field starts at 1, not 0. For example, a fresh Users2 has
                // CustomerMaxSearchResults == 1 while CustomerRead is still None.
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
            /// Overwrites every field of this instance with the values from copy, one assignment
            /// per field. A null argument throws NullReferenceException on the first read. A field
            /// added to the class must also be added here and to the constructor, or Copy leaves it
            /// unchanged without any error.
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
        /// A days count paired with a name. The defaults are 0 and the empty string.
        /// </summary>
        private class Terms
        {
            public short Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = "";
            }

            /// <summary>
            /// Assigns both fields from copy, which must not be null.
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
        /// A unit's full name and its abbreviation, both empty by default.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string DefaultString = "";

                Name = DefaultString;
                Abbreviation = DefaultString;
            }

            /// <summary>
            /// Replaces both strings with the ones from copy, which must not be null.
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
        /// The only public holder besides StreamString. It stores how amounts in one currency are
        /// labelled and rounded, but no formatting or rounding is computed in this class.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            /// <summary>
            /// Suffix defaults to true, and UseAbbreviation also defaults to true while
            /// UseInternational defaults to false.
            /// </summary>
            public bool Suffix;
            /// <summary>
            /// Decimals defaults to 2.
            /// </summary>
            public short Decimals;
            public bool Default;
            /// <summary>
            /// Round defaults to 1.
            /// </summary>
            public double Round;
            /// <summary>
            /// Both flags start false, and nothing here stops a caller from setting both to true at
            /// once.
            /// </summary>
            public bool RoundUp, RoundDown;
            public bool Divider;
            /// <summary>
            /// The default is a single space, not an empty string. Divider, however, starts false.
            /// </summary>
            public string StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            /// <summary>
            /// Both are doubles that start at 0.
            /// </summary>
            public double Ignore, Redebit;

            public Currencies()
            {
                string DefaultString = "";

                International = DefaultString;
                Name = DefaultString;
                Abbreviation = DefaultString;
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
            /// Copies all fifteen fields from copy, including Default. Copying into an existing
            /// entry can therefore also change which entry has Default set.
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
        /// A named rate stored as a float Percentage, which starts at 0.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0;
            }

            /// <summary>
            /// Copies the name and the percentage from copy, which must not be null.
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
        /// Holds only a Name, which starts empty.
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

        #region DatabaseConnection

        /// <summary>
        /// Stores the settings for one database connection. Nothing in this class builds or opens a
        /// connection; it only keeps the values.
        /// </summary>
        private class DatabaseConnections
        {
            public string Name;
            public string FileName;
            public string DataSource;
            /// <summary>
            /// WindowsAuthentication, IntegratedSecurity, UserInstance and UseUserForSQLAuth all
            /// default to true, while Username and Password default to empty strings.
            /// </summary>
            public bool WindowsAuthentication;
            public string Username, Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            /// <summary>
            /// A short that defaults to 30.
            /// </summary>
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            public DatabaseConnections()
            {
                string DefaultString = "";

                Name = DefaultString;
                FileName = DefaultString;
                DataSource = DefaultString;
                WindowsAuthentication = true;
                Username = DefaultString;
                Password = DefaultString;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, the credentials included, from copy.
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
        /// Currency is plain text here, not a reference to a Currencies object, so any lookup has
        /// to match it by string.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string DefaultString = "";

                Name = DefaultString;
                Currency = DefaultString;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        #endregion

        #region Backups

        /// <summary>
        /// Frequency, Message and DatabaseNumber are shorts that start at 0, and the three bool
        /// switches start false.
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

            public Backups()
            {
                string DefaultString = "";

                Name = DefaultString;
                Folder = DefaultString;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies all nine fields from copy, which must not be null.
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
        /// Holds only a Name, which starts empty.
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

        #region StandardDiscounts

        /// <summary>
        /// Holds a float Percent, which starts at 0.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0;
            }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }
        #endregion



        #region ServicePosts

        /// <summary>
        /// Holds one service line together with its customer, price, VAT and order context. All
        /// fields are public, and no price or VAT value is computed in this class; whatever fills
        /// the object must keep them consistent.
        /// </summary>
        private class ServicePosts
        {
            /// <summary>
            /// Starts false and is copied like every other field.
            /// </summary>
            public bool HasBeenMerged;
            /// <summary>
            /// These identifiers are strings and start empty. OfferID, TermID and TermDeliveryID
            /// instead start at "-1".
            /// </summary>
            public string OrderServiceID, CustomerID, CustomerNumber, OrganisationNumber, Number, Name;
            public short TermDays;
            public string BillID, TemplateServiceID;
            /// <summary>
            /// Nine independent doubles. Nothing here derives one from another, so for example
            /// PriceIncl is not recalculated when PriceExcl changes.
            /// </summary>
            public double Amount, Price, EachPriceExcl, EachPriceIncl, PriceExcl, PriceIncl, PriceExclDiscounted, PriceInclDiscounted, Discount;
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
            /// Starts at 1, not 0.
            /// </summary>
            public short RowCount;
            public string OurReference, Campaign, Supplier, Other;
            public string OfferID, TermID, TermDeliveryID;
            public DateTime OrderDate;
            public string OrderNumber;

            /// <summary>
            /// Each DateTime field reads DateTime.Now separately, so the values are local time and
            /// can differ by a few ticks within one instance.
            /// </summary>
            public ServicePosts()
            {
                HasBeenMerged = false;
                string DefaultString = "";

                OrderServiceID = DefaultString;
                CustomerID = DefaultString;
                CustomerNumber = DefaultString;
                OrganisationNumber = DefaultString;
                Number = DefaultString;
                Name = DefaultString;
                TermDays = 0;
                BillID = DefaultString;
                TemplateServiceID = DefaultString;
                Amount = 0;
                Price = 0;
                EachPriceExcl = 0;
                EachPriceIncl = 0;
                PriceExcl = 0;
                PriceIncl = 0;
                PriceExclDiscounted = 0;
                PriceInclDiscounted = 0;
                Discount = 0;
                Description = DefaultString;
                // DateTime.Now is read at construction time, so two instances created at different
                // moments get different default dates.
                BillDate = DateTime.Now;
                Unit = DefaultString;
                Currency = DefaultString;
                VatText = DefaultString;
                VatPercent = 0;
                Vat = 0;
                CustomerSchedule = false;
                CustomerIntervall = 0;
                CustomerBillDate = DateTime.Now;
                PostFinalised = false;
                RowCount = 1;

                // Identifier fields use "-1" as their default, while text fields use the empty
                // string. Code that tests for an unset id must look for the value matching that
                // field.
                string DefaultId = "-1";

                OurReference = DefaultString;
                Campaign = DefaultString;
                Supplier = DefaultString;
                Other = DefaultString;

                OfferID = DefaultId;
                TermID = DefaultId;
                TermDeliveryID = DefaultId;
                OrderNumber = DefaultString;
                OrderDate = DateTime.Now;
            }


            /// <summary>
            /// Copies all forty fields from copy. The DateTime values are copied as values, and the
            /// string references are shared, which is harmless because strings are immutable.
            /// </summary>
            public void Copy(ServicePosts copy)
            {
                HasBeenMerged = copy.HasBeenMerged;
                OrderServiceID = copy.OrderServiceID;
                CustomerID = copy.CustomerID;
                CustomerNumber = copy.CustomerNumber;
                OrganisationNumber = copy.OrganisationNumber;
                Number = copy.Number;
                Name = copy.Name;
                TermDays = copy.TermDays;
                BillID = copy.BillID;
                TemplateServiceID = copy.TemplateServiceID;
                Amount = copy.Amount;
                Price = copy.Price;
                EachPriceExcl = copy.EachPriceExcl;
                EachPriceIncl = copy.EachPriceIncl;
                PriceExcl = copy.PriceExcl;
                PriceIncl = copy.PriceIncl;
                PriceExclDiscounted = copy.PriceExclDiscounted;
                PriceInclDiscounted = copy.PriceInclDiscounted;
                Discount = copy.Discount;
                Description = copy.Description;
                BillDate = copy.BillDate;
                Unit = copy.Unit;
                Currency = copy.Currency;
                VatText = copy.VatText;
                VatPercent = copy.VatPercent;
                Vat = copy.Vat;
                CustomerSchedule = copy.CustomerSchedule;
                CustomerIntervall = copy.CustomerIntervall;
                CustomerBillDate = copy.CustomerBillDate;
                PostFinalised = copy.PostFinalised;
                RowCount = copy.RowCount;
                OurReference = copy.OurReference;
                Campaign = copy.Campaign;
                Supplier = copy.Supplier;
                Other = copy.Other;
                OfferID = copy.OfferID;
                TermID = copy.TermID;
                TermDeliveryID = copy.TermDeliveryID;
                OrderNumber = copy.OrderNumber;
                OrderDate = copy.OrderDate;
            }
        }

        #endregion

        #region AgreementPosts

        /// <summary>
        /// Holds one agreement line. It has the same customer, price, VAT and order fields as
        /// ServicePosts, plus term, billing interval, renewal and cancellation data.
        /// </summary>
        private class AgreementPosts
        {
            public bool HasBeenMerged;
            public string OrderAgreementID, CustomerID, CustomerNumber, OrganisationNumber, Number, Name;
            public short TermDays;
            public string BillID, TemplateAgreementID;
            public double Amount, Price, EachPriceExcl, EachPriceIncl, PriceExcl, PriceIncl, PriceExclDiscounted, PriceInclDiscounted, Discount;
            /// <summary>
            /// Length, BillIntervall, BillIntervallDays and CancelTime are shorts that all start at
            /// 0.
            /// </summary>
            public short Length;
            public short BillIntervall, BillIntervallDays, CancelTime;
            public bool Renew, UpdatePrice;
            public string Description;
            public DateTime StartDate;
            public DateTime BillDate;
            /// <summary>
            /// Canceled starts false, while CanceledDate still receives DateTime.Now. The date
            /// therefore always holds a value, whether or not the line is canceled.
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
            /// Both start false, and nothing in this class sets them.
            /// </summary>
            public bool ShouldBeRenewed, ShouldBeTerminated;
            public bool CustomerSchedule;
            public short CustomerIntervall;
            public DateTime CustomerBillDate;
            public bool PostFinalised;
            public short RowCount;
            public string OurReference, Campaign, Supplier, Other;
            public string OfferID, TermID, TermDeliveryID;
            public DateTime OrderDate;
            public string OrderNumber;

            /// <summary>
            /// Like the ServicePosts constructor, it reads DateTime.Now separately for StartDate,
            /// BillDate, CanceledDate, CustomerBillDate and OrderDate.
            /// </summary>
            public AgreementPosts()
            {
                HasBeenMerged = false;
                string DefaultString = "";

                OrderAgreementID = DefaultString;
                CustomerID = DefaultString;
                CustomerNumber = DefaultString;
                OrganisationNumber = DefaultString;
                Number = DefaultString;
                Name = DefaultString;
                TermDays = 0;
                BillID = DefaultString;
                TemplateAgreementID = DefaultString;
                Amount = 0;
                Price = 0;
                EachPriceExcl = 0;
                EachPriceIncl = 0;
                PriceExcl = 0;
                PriceIncl = 0;
                PriceExclDiscounted = 0;
                PriceInclDiscounted = 0;
                Discount = 0;
                Length = 0;
                BillIntervall = 0;
                BillIntervallDays = 0;
                CancelTime = 0;
                Renew = false;
                UpdatePrice = false;
                Description = DefaultString;
                StartDate = DateTime.Now;
                BillDate = DateTime.Now;
                Canceled = false;
                CanceledDate = DateTime.Now;
                KeepBilling = false;
                Unit = DefaultString;
                Currency = DefaultString;
                VatText = DefaultString;
                VatPercent = 0;
                Vat = 0;
                ShouldBeRenewed = false;
                ShouldBeTerminated = false;
                CustomerSchedule = false;
                CustomerIntervall = 0;
                CustomerBillDate = DateTime.Now;
                PostFinalised = false;
                // RowCount starts at 1 here too.
                RowCount = 1;
                
                // OfferID, TermID and TermDeliveryID start at "-1", matching ServicePosts.
                string DefaultId = "-1";

                OurReference = DefaultString;
                Campaign = DefaultString;
                Supplier = DefaultString;
                Other = DefaultString;

                OfferID = DefaultId;
                TermID = DefaultId;
                TermDeliveryID = DefaultId;
                OrderNumber = DefaultString;
                OrderDate = DateTime.Now;
            }

            /// <summary>
            /// Copies every field in declaration order. The length, interval, renewal and
            /// cancellation fields are included, so a copy keeps the source's billing schedule.
            /// </summary>
            public void Copy(AgreementPosts copy)
            {
                HasBeenMerged = copy.HasBeenMerged;
                OrderAgreementID = copy.OrderAgreementID;
                CustomerID = copy.CustomerID;
                CustomerNumber = copy.CustomerNumber;
                OrganisationNumber = copy.OrganisationNumber;
                Number = copy.Number;
                Name = copy.Name;
                TermDays = copy.TermDays;
                BillID = copy.BillID;
                TemplateAgreementID = copy.TemplateAgreementID;
                Amount = copy.Amount;
                Price = copy.Price;
                EachPriceExcl = copy.EachPriceExcl;
                EachPriceIncl = copy.EachPriceIncl;
                PriceExcl = copy.PriceExcl;
                PriceIncl = copy.PriceIncl;
                PriceExclDiscounted = copy.PriceExclDiscounted;
                PriceInclDiscounted = copy.PriceInclDiscounted;
                Discount = copy.Discount;
                Length = copy.Length;
                BillIntervall = copy.BillIntervall;
                BillIntervallDays = copy.BillIntervallDays;
                CancelTime = copy.CancelTime;
                Renew = copy.Renew;
                UpdatePrice = copy.UpdatePrice;
                Description = copy.Description;
                StartDate = copy.StartDate;
                BillDate = copy.BillDate;
                Canceled = copy.Canceled;
                CanceledDate = copy.CanceledDate;
                KeepBilling = copy.KeepBilling;
                Unit = copy.Unit;
                Currency = copy.Currency;
                VatText = copy.VatText;
                VatPercent = copy.VatPercent;
                Vat = copy.Vat;
                ShouldBeRenewed = copy.ShouldBeRenewed;
                ShouldBeTerminated = copy.ShouldBeTerminated;
                CustomerSchedule = copy.CustomerSchedule;
                CustomerIntervall = copy.CustomerIntervall;
                CustomerBillDate = copy.CustomerBillDate;
                PostFinalised = copy.PostFinalised;
                RowCount = copy.RowCount;
                OurReference = copy.OurReference;
                Campaign = copy.Campaign;
                Supplier = copy.Supplier;
                Other = copy.Other;
                OfferID = copy.OfferID;
                TermID = copy.TermID;
                TermDeliveryID = copy.TermDeliveryID;
                OrderNumber = copy.OrderNumber;
                OrderDate = copy.OrderDate;
            }
        }

        #endregion

        #region FeePosts

        /// <summary>
        /// A lighter line type than the service and agreement posts. It has no Discount, Unit,
        /// OurReference, Campaign, Supplier, OfferID or term-id fields, so code that handles all
        /// three post types cannot read those fields from a FeePosts.
        /// </summary>
        private class FeePosts
        {
            public bool HasBeenMerged;
            public string OrderFeeID, CustomerID, CustomerNumber, OrganisationNumber, Number, Name;
            public short TermDays;
            public string BillID, TemplateFeeID;
            /// <summary>
            /// Price comes before Amount here, unlike the other post types, but each field is still
            /// assigned by name.
            /// </summary>
            public double Price, Amount, EachPriceExcl, EachPriceIncl, PriceExcl, PriceIncl, PriceExclDiscounted, PriceInclDiscounted;
            public string Description;
            /// <summary>
            /// BillFee and DoThis are bools that both start false.
            /// </summary>
            public bool BillFee;
            public DateTime BillDate;
            public string Currency;
            public string VatText;
            public float VatPercent;
            public double Vat;
            public bool CustomerSchedule;
            public short CustomerIntervall;
            public DateTime CustomerBillDate;
            public bool DoThis;
            public bool PostFinalised;
            public short RowCount;
            public string Other;
            public DateTime OrderDate;
            public string OrderNumber;

            /// <summary>
            /// RowCount starts at 1, and BillDate, CustomerBillDate and OrderDate each take
            /// DateTime.Now.
            /// </summary>
            public FeePosts()
            {
                HasBeenMerged = false;
                string DefaultString = "";

                OrderFeeID = DefaultString;
                CustomerID = DefaultString;
                CustomerNumber = DefaultString;
                OrganisationNumber = DefaultString;
                Number = DefaultString;
                Name = DefaultString;
                TermDays = 0;
                BillID = DefaultString;
                TemplateFeeID = DefaultString;
                Price = 0;
                Amount = 0;
                EachPriceExcl = 0;
                EachPriceIncl = 0;
                PriceExcl = 0;
                PriceIncl = 0;
                PriceExclDiscounted = 0;
                PriceInclDiscounted = 0;
                Description = DefaultString;
                BillFee = false;
                BillDate = DateTime.Now;
                Currency = DefaultString;
                VatText = DefaultString;
                VatPercent = 0;
                Vat = 0;
                CustomerSchedule = false;
                CustomerIntervall = 0;
                CustomerBillDate = DateTime.Now;
                DoThis = false;
                PostFinalised = false;
                RowCount = 1;
                Other = DefaultString;
                OrderNumber = DefaultString;
                OrderDate = DateTime.Now;
            }

            /// <summary>
            /// Copies all thirty-three fields from copy, DoThis and BillFee included.
            /// </summary>
            public void Copy(FeePosts copy)
            {
                HasBeenMerged = copy.HasBeenMerged;
                OrderFeeID = copy.OrderFeeID;
                CustomerID = copy.CustomerID;
                CustomerNumber = copy.CustomerNumber;
                OrganisationNumber = copy.OrganisationNumber;
                Number = copy.Number;
                Name = copy.Name;
                TermDays = copy.TermDays;
                BillID = copy.BillID;
                TemplateFeeID = copy.TemplateFeeID;
                Price = copy.Price;
                Amount = copy.Amount;
                EachPriceExcl = copy.EachPriceExcl;
                EachPriceIncl = copy.EachPriceIncl;
                PriceExcl = copy.PriceExcl;
                PriceIncl = copy.PriceIncl;
                PriceExclDiscounted = copy.PriceExclDiscounted;
                PriceInclDiscounted = copy.PriceInclDiscounted;
                Description = copy.Description;
                BillFee = copy.BillFee;
                BillDate = copy.BillDate;
                Currency = copy.Currency;
                VatText = copy.VatText;
                VatPercent = copy.VatPercent;
                Vat = copy.Vat;
                CustomerSchedule = copy.CustomerSchedule;
                CustomerIntervall = copy.CustomerIntervall;
                CustomerBillDate = copy.CustomerBillDate;
                DoThis = copy.DoThis;
                PostFinalised = copy.PostFinalised;
                RowCount = copy.RowCount;
                Other = copy.Other;
                OrderNumber = copy.OrderNumber;
                OrderDate = copy.OrderDate;
            }
        }

        #endregion

        #region Bills

        /// <summary>
        /// Four string identifiers and a date. BillDate defaults to DateTime.Now when the object is
        /// created, and the other fields default to empty strings.
        /// </summary>
        private class Bills
        {
            public string BillID, BillNumber, OCR, CustomerID;
            public DateTime BillDate;

            public Bills()
            {
                string DefaultString = "";

                BillID = DefaultString;
                CustomerID = DefaultString;
                BillNumber = DefaultString;
                OCR = DefaultString;
                BillDate = DateTime.Now;
            }

            /// <summary>
            /// Copies the four strings and the date from copy, which must not be null.
            /// </summary>
            public void Copy(Bills copy)
            {
                BillID = copy.BillID;
                CustomerID = copy.CustomerID;
                BillNumber = copy.BillNumber;
                OCR = copy.OCR;
                BillDate = copy.BillDate;
            }
        }

        #endregion

        #region BillExcetions

        /// <summary>
        /// IntIncreaseBillDate is a short paired with the BoolIncreaseBillDate switch. Both start
        /// off, at 0 and false, and nothing here keeps the two consistent.
        /// </summary>
        private class BillExceptions
        {
            public string Name, Number;
            public bool LastBill, FirstBill, StartBill, BoolIncreaseBillDate;
            public short IntIncreaseBillDate;
            public bool IgnoreCustomer;

            public BillExceptions()
            {
                string DefaultString = "";

                Name = DefaultString;
                Number = DefaultString;
                LastBill = false;
                FirstBill = false;
                StartBill = false;
                BoolIncreaseBillDate = false;
                IntIncreaseBillDate = 0;
                IgnoreCustomer = false;
            }

            /// <summary>
            /// Copies all eight fields from copy, which must not be null.
            /// </summary>
            public void Copy(BillExceptions copy)
            {
                Name = copy.Name;
                Number = copy.Number;
                LastBill = copy.LastBill;
                FirstBill = copy.FirstBill;
                StartBill = copy.StartBill;
                BoolIncreaseBillDate = copy.BoolIncreaseBillDate;
                IntIncreaseBillDate = copy.IntIncreaseBillDate;
                IgnoreCustomer = copy.IgnoreCustomer;
            }
        }
        #endregion

        #region StreamString
        /// <summary>
        /// Frames strings on a stream as a two-byte big-endian byte count followed by UTF-16
        /// little-endian bytes. Both ends must use this same format. The length counts bytes, not
        /// characters, so 65535 bytes is the most one message can describe.
        /// </summary>
        public class StreamString
        {
            /// <summary>
            /// The stream passed to the constructor, which the caller still owns. This class never
            /// closes or disposes it.
            /// </summary>
            public Stream ioStream;
            /// <summary>
            /// A UnicodeEncoding built with the default constructor encodes little-endian UTF-16.
            /// GetBytes writes no byte order mark.
            /// </summary>
            public UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new UnicodeEncoding();
            }

            /// <summary>
            /// Reads one framed string: first two length bytes, then exactly that many payload
            /// bytes, which are decoded as UTF-16.
            /// </summary>
            public string ReadString()
            {
                int len;
                // The first byte read is the high byte. For example, the bytes 0x01 and 0x02 give
                // 1*256 + 2 = 258 payload bytes, which is 129 UTF-16 code units.
                len = this.ioStream.ReadByte() * 256;
                len += this.ioStream.ReadByte();
                // A length of 0 gives an empty buffer. The loop then does not run, and the method
                // returns "".
                var inBuffer = new byte[len];
                int offset = 0, read;
                // Stream.Read may return fewer bytes than asked for, so the loop keeps reading
                // until len bytes are in or Read returns 0 at end of stream.
                while (offset < len && (read = this.ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }

                // Decodes the whole buffer of len bytes.
                return this.streamEncoding.GetString(inBuffer);
            }

            /// <summary>
            /// Writes one framed string and flushes the stream. Returns the full encoded length
            /// plus the two length bytes.
            /// </summary>
            public int WriteString(string outString)
            {
                // Each UTF-16 code unit becomes two bytes, so "Hi" encodes to 4 bytes.
                byte[] outBuffer = this.streamEncoding.GetBytes(outString);
                int len = outBuffer.Length;
                // Two prefix bytes can express at most 65535, so longer payloads are cut to that
                // many bytes.
                if (len > UInt16.MaxValue)
                {
                    len = (int)UInt16.MaxValue;
                }
                // Writes the high byte, then the low byte. A 300-byte payload gives the prefix 1,
                // 44, because 1*256 + 44 = 300. For "Hi" the prefix is 0, 4.
                this.ioStream.WriteByte((byte)(len / 256));
                this.ioStream.WriteByte((byte)(len & 255));
                this.ioStream.Write(outBuffer, 0, len);
                // Flushing pushes the frame through any buffering in the stream, so the reader
                // does not wait for data the writer has already produced.
                this.ioStream.Flush();

                // For "Hi" this returns 4 + 2 = 6.
                return outBuffer.Length + 2;
            }
        }


        #endregion
    }
}
