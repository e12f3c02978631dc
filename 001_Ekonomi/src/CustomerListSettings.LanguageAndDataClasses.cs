/*
 * Holds the plain data records and enums nested in the customer-list settings form, along with the
 * routine that sets the form's visible texts from a language code. Each record class has public
 * fields and a parameterless constructor that gives every field a default. Every record except
 * MainDatabaseTables also has a Copy method that overwrites each field from another instance, so a
 * record can be refilled in place instead of replaced. All fields are value types or strings, so a
 * copied record shares no changeable state with its source. SetSelectedLanguage does not touch the
 * records and only writes Text properties of the form and its controls.
 */
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerListSettings : Form
    {
        #region - Classes -
        /// <summary>
        /// Pairs a Name with a ShowName. This is the one record here without a Copy method, so
        /// duplicating it means assigning both fields by hand.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                // A single local empty string is reused for both fields. Starting them at ""
                // instead of null lets string calls on a fresh instance run without a
                // NullReferenceException.
                string empty = "";
                Name = empty;
                ShowName = empty;
            }
        }

        /// <summary>
        /// Two doubles and a name. A fresh instance has X and Y at 0.0 and an empty name until it
        /// is filled or copied into.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                X = 0.0;
                Y = 0.0;
                Name = "";
            }

            /// <summary>
            /// The first statement reads copy.X, so a null argument throws NullReferenceException
            /// before any field of this instance changes.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Five short fields and three bool flags per user. The constructor sets every short to 0
        /// and every bool to false, so a new record grants nothing until its values are set.
        /// </summary>
        private class Users
        {
            public string Name;
            public string Password;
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
                string empty = "";
                Name = empty;
                Password = empty;
                Administrator = 0;
                Customer = 0;
                Product = 0;
                Order = 0;
                Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }

            /// <summary>
            /// Each field is assigned independently of the others, so the order of these
            /// assignments has no effect on the result. A field added to the class needs a line
            /// here, or Copy leaves its old value in place.
            /// </summary>
            public void Copy(Users copy)
            {
                Name = copy.Name;
                Password = copy.Password;
                Customer = copy.Customer;
                Administrator = copy.Administrator;
                Product = copy.Product;
                Order = copy.Order;
                Bill = copy.Bill;
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
            }
        }

        /// <summary>
        /// For each area (customer, template, order, bill, payment, verification, company, ticket,
        /// document, offer) there are four UserAccess levels: read, save new, save changes and
        /// delete. Only customer, order, bill, payment, document and offer also have an int
        /// MaxSearchResults. Template, verification, company and ticket have no such limit. After
        /// these come plain bool feature flags and a set of Log flags, one for each kind of
        /// database operation.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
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
            /// Builds the most restrictive record: Admin false, every UserAccess at None and every
            /// bool flag false. Every MaxSearchResults field starts at 1 rather than 0.
            /// </summary>
            public Users2()
            {
                string empty = "";
                UserName = empty;
                FullName = empty;
                Password = empty;
                Admin = false;
                PasswordCriteria = 0;
                // Because UserAccess.None is 0, the same value as default(UserAccess), these
                // explicit assignments give the value field initialization would already give.
                // They keep the starting level visible in one place.
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // Unlike the enum and bool assignments, this line changes the result. The int
                // default is 0, so dropping it would leave a fresh record with a limit of 0
                // instead of 1.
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
            /// Overwrites every field with the source's values. A field added to Users2 must also
            /// be added here and to the constructor, or copying silently keeps this instance's old
            /// value for it.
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

        /// <summary>
        /// Days is a short, so it holds values from -32768 to 32767. A fresh instance has 0 days
        /// and an empty name.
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
            /// A null argument throws on reading copy.Days before anything is assigned.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Name and abbreviation both start as empty strings, not null.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string empty = "";
                Name = empty;
                Abbreviation = empty;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Declared public, unlike most other records here, so code outside the form can reach it
        /// as CustomerListSettings.Currencies. Its fields cover naming, placement (Suffix),
        /// decimals, rounding, digit grouping (Divider, StringDivider) and two doubles, Ignore and
        /// Redebit.
        /// </summary>
        public class Currencies
        {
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

            /// <summary>
            /// Not every default is zero. Suffix and UseAbbreviation start true, Decimals starts at
            /// 2, Round at 1.0 and StringDivider at a single space. Divider, RoundUp, RoundDown,
            /// Default and UseInternational start false, and Ignore and Redebit start at 0.0.
            /// </summary>
            public Currencies()
            {
                string empty = "";
                International = empty;
                Name = empty;
                Abbreviation = empty;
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
                Ignore = 0.0;
                Redebit = 0.0;
            }

            /// <summary>
            /// Copies all fields, including Default. A record copied from the default currency is
            /// therefore marked as default as well, unless the caller clears the flag afterwards.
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

        /// <summary>
        /// Percentage is a float that starts at 0f. Float keeps about seven significant digits, so
        /// a value such as 12.5 is stored exactly, while 0.1 is not.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0f;
            }

            /// <summary>
            /// Plain two-field copy. A null argument throws before Name changes.
            /// </summary>
            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Holds only a name, starting as an empty string.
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

        /// <summary>
        /// Connection settings record. The constructor turns on all four bools:
        /// WindowsAuthentication, IntegratedSecurity, UserInstance and UseUserForSQLAuth.
        /// ConnectTimeOut starts at 30, and every string, including Username and Password, starts
        /// empty.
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
            /// A short, so the largest value this field can hold is 32767.
            /// </summary>
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            public DatabaseConnections()
            {
                string empty = "";
                Name = empty;
                FileName = empty;
                DataSource = empty;
                WindowsAuthentication = true;
                Username = empty;
                Password = empty;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies the credentials along with everything else, so after the call both records
            /// hold the same Username and Password strings.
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

        /// <summary>
        /// Currency is kept as a plain string, not as a Currencies instance. Copying a Countries
        /// record therefore never touches any Currencies record.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string empty = "";
                Name = empty;
                Currency = empty;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Frequency, Message and DatabaseNumber are shorts that start at 0. The Database, Settings
        /// and Users flags all start false, so a fresh record has none of them turned on.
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
                string empty = "";
                Name = empty;
                Folder = empty;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// Field-by-field copy. The Folder string is shared with the source, which is harmless
            /// because strings are immutable.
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

        /// <summary>
        /// Single-name record whose name starts empty.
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

        /// <summary>
        /// Percent is a float that starts at 0f. Copy is the only way, apart from direct
        /// assignment, to change it after construction.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0f;
            }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Backed by short. Only None is given a value, and each later member counts up by one:
        /// Select is 1, MultiSelect 2, and so on to SelectAndPrint at 10. For example, casting
        /// (short)7 gives Delete. Inserting a member in the middle would shift the numbers of all
        /// members after it.
        /// </summary>
        private enum SqlTransactionType : short
        {
            None = 0,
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
        /// The explicit values 0, 1 and 2 make the levels compare in order, so Full &gt; Limited
        /// &gt; None holds numerically. Casting a short outside 0..2 to this enum throws nothing
        /// and yields an unnamed value.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }
        #endregion

        /// <summary>
        /// Matches the code with ==, an exact, case-sensitive comparison. Only "en", "no", "de" and
        /// "fi" pick their own branch; any other value, including null, "" or "EN", falls through
        /// to the last branch. Every branch writes the same eight properties, so a later call fully
        /// replaces the texts from an earlier one.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                // Both list column headers get the same word in every branch. Setting
                // columnHeader2 before columnHeader1 makes no difference to the result.
                this.columnHeader2.Text = "Value";
                this.columnHeader1.Text = "Value";
                this.labelNotShown.Text = "Dölj";
                this.labelShown.Text = "Show";
                this.buttonUp.Text = "Move Upp";
                this.buttonDown.Text = "Move Ner";
                this.buttonClose.Text = "Close";
                // Setting this.Text changes the form's window caption.
                this.Text = "Settings för kundlista";

            }
            else if (selectedLanguage == "no")
            {
                this.columnHeader2.Text = "Verdi";
                this.columnHeader1.Text = "Verdi";
                this.labelNotShown.Text = "Dölj";
                this.labelShown.Text = "Vis";
                this.buttonUp.Text = "Flytte Upp";
                this.buttonDown.Text = "Flytte Ner";
                this.buttonClose.Text = "Lukk";
                this.Text = "Innstillinger för kundlista";
            }
            else if (selectedLanguage == "de")
            {
                this.columnHeader2.Text = "Værdi";
                this.columnHeader1.Text = "Værdi";
                this.labelNotShown.Text = "Dölj";
                this.labelShown.Text = "Vis";
                this.buttonUp.Text = "Flyt Upp";
                this.buttonDown.Text = "Flyt Ner";
                this.buttonClose.Text = "Lukk";
                this.Text = "Indstillinger för kundlista";
            }
            else if (selectedLanguage == "fi")
            {
                this.columnHeader2.Text = "Värde";
                this.columnHeader1.Text = "Värde";
                this.labelNotShown.Text = "Dölj";
                this.labelShown.Text = "Visa";
                this.buttonUp.Text = "Flytta Upp";
                this.buttonDown.Text = "Flytta Ner";
                this.buttonClose.Text = "Kiinni";
                this.Text = "Inställningar för kundlista";
            }
            else
            {
                // Reached for every code not matched above, so these texts are what the form shows
                // when the language is unknown or null. A new control text must be added here and
                // in each branch above, or that control keeps whatever text it had before.
                this.columnHeader2.Text = "Värde";
                this.columnHeader1.Text = "Värde";
                this.labelNotShown.Text = "Dölj";
                this.labelShown.Text = "Visa";
                this.buttonUp.Text = "Flytta Upp";
                this.buttonDown.Text = "Flytta Ner";
                this.buttonClose.Text = "Stäng";
                this.Text = "Inställningar för kundlista";
            }
        }
    }
}
