using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class OfferAddOrder : Form
    {
        /// <summary>
        /// A user record with login data, then four UserAccess levels per record kind (read, save
        /// new, save changes, delete), then feature flags and log flags. Only Customer, Order,
        /// Bill, Payment, Document and Offer carry a MaxSearchResults limit; Template,
        /// Verification, Company and Ticket have none.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            /// <summary>
            /// Admin is a separate flag; nothing in this record ties it to the UserAccess values
            /// below.
            /// </summary>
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
            /// A new user starts with no access to any record kind and with every feature and log
            /// flag off. Only the search limits differ: they start at 1, not 0.
            /// </summary>
            public Users2()
            {
                UserName = "";
                FullName = "";
                Password = "";
                Admin = false;
                PasswordCriteria = 0;

                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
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
            /// Overwrites this instance field by field, so everything holding a reference to it
            /// sees the new values at once. A null argument throws NullReferenceException on the
            /// first read. Every field is a value type or an immutable string, so afterwards the
            /// two objects share no state that one can change under the other. A field added to the
            /// class must also be added here and in the constructor, or Copy leaves it at whatever
            /// this instance already held.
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
        private class Terms
        {
            /// <summary>
            /// Days is a short, so it holds at most 32767; a new Terms starts at 0 days with an
            /// empty name.
            /// </summary>
            public short Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = "";
            }

            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                Name = "";
                Abbreviation = "";
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }
        /// <summary>
        /// Unlike the other records here this one is public, so code outside the form can reach it
        /// as OfferAddOrder.Currencies.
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
            /// Defaults are Suffix on, two decimals, Round at 1 with neither RoundUp nor RoundDown
            /// set, and UseAbbreviation on with UseInternational off. Divider is off even though
            /// StringDivider already holds a space. Ignore and Redebit start at 0.
            /// </summary>
            public Currencies()
            {
                International = "";
                Name = "";
                Abbreviation = "";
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
            /// Copies all fifteen fields, Default included, so a copy of the default currency is
            /// also marked Default.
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
        private class Vats
        {
            public string Name;
            /// <summary>
            /// A float keeps about seven significant digits, so a rate read back can differ in its
            /// last digits from the decimal value it was set from.
            /// </summary>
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
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// A new connection has WindowsAuthentication, IntegratedSecurity, UserInstance and
            /// UseUserForSQLAuth all on, empty Username and Password, and ConnectTimeOut at 30.
            /// ConnectTimeOut is a short, so it holds at most 32767.
            /// </summary>
            public DatabaseConnections()
            {
                Name = "";
                FileName = "";
                DataSource = "";
                WindowsAuthentication = true;
                Username = "";
                Password = "";
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Username and Password are copied along with the other fields.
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
        private class Countries
        {
            public string Name;
            /// <summary>
            /// The currency is held as a plain string, not a Currencies object, so copying a
            /// Countries never copies any currency settings.
            /// </summary>
            public string Currency;

            public Countries()
            {
                Name = "";
                Currency = "";
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }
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
            /// A new plan has no name or folder, Frequency, Message and DatabaseNumber at 0, and
            /// Overwrite off. Database, Settings and Users are also off, so the plan selects
            /// nothing to back up.
            /// </summary>
            public Backups()
            {
                Name = "";
                Folder = "";
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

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
        /// This record holds only a percentage, with no Name, unlike Vats, which pairs Percentage
        /// with a Name.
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
        /// <summary>
        /// None is 0, so default(UserAccess), and any UserAccess field left unassigned, is None.
        /// The numbers rise with the access level. Renumbering changes which member a given short
        /// converts to.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }
        /// <summary>
        /// None is 0 and so the default. Every other kind lines up by name with a Log flag in
        /// Users2, for example MultiUpdate with LogMultiUpdate, SelectAndExport with LogExport and
        /// SelectAndPrint with LogPrint.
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
