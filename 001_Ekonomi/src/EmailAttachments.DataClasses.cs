/*
 * Holds the plain record types that the EmailAttachments form keeps settings and lookup data in:
 * users with per-area access levels, terms, units, currencies, VAT rates, price groups, database
 * connections, countries, backup jobs, titles and standard discounts, plus two short-backed enums.
 * Every record follows one pattern. Its parameterless constructor puts each field into a known
 * starting state. Its Copy method overwrites every field of the receiving instance with the value
 * from another instance of the same type, so a caller can refresh one object in place instead of
 * swapping references. None of the types has logic beyond this, and none has static fields, so no
 * state is shared between them.
 */
using System.Windows.Forms;

namespace Ekonomi {
    public partial class EmailAttachments : System.Windows.Forms.Form {
        /// <summary>
        /// Per-user record holding identity fields, an Admin flag, a UserAccess level for read,
        /// save-new, save-changes and delete in each area, result caps, and boolean rights and log
        /// switches. Only Customer, Order, Bill, Payment, Document and Offer carry a
        /// MaxSearchResults count; Template, Verification, Company and Ticket do not, so code that
        /// walks over areas cannot assume every area has one.
        /// </summary>
        private class Users2 {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            /// <summary>
            /// PasswordCriteria is a short starting at 0; nothing here gives meaning to its values,
            /// and assigning from an int needs an explicit cast that wraps values outside
            /// -32768..32767.
            /// </summary>
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// The search result caps are int and start at 1 in the constructor, not at the int
            /// default of 0.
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
            /// The rights flags from Print to ChangePassword and the Log flags below are
            /// independent booleans; the constructor sets every one of them to false.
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
            /// The Log flags resemble in name the SqlTransactionType members Select through
            /// MultiDelete, plus Export, Print and Email, but the enum has SelectAndExport and
            /// SelectAndPrint and no Email member, so the two cannot be mapped by position or
            /// number.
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
            /// Sets UserName, FullName and Password to empty strings, every UserAccess to None,
            /// every MaxSearchResults to 1 and every boolean to false. Because UserAccess.None is
            /// 0, only the strings and the caps end up different from what an unassigned field
            /// would hold.
            /// </summary>
            public Users2() {
                // One empty-string local is assigned to three fields; strings are immutable, so
                // sharing one instance cannot let a later change to one field show up in another.
                string empty = "";
                UserName = empty;
                FullName = empty;
                Password = empty;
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
            /// Overwrites every field of this instance with the value from copy, in declaration
            /// order; nothing is merged or skipped, so the receiver ends up equal in value to the
            /// source, Password and Admin included. A null argument throws NullReferenceException
            /// on the first read, before any field changes. Strings are immutable and UserAccess is
            /// a value type, so later edits to either object do not reach the other. A field added
            /// to the class must also be added here, or Copy keeps the receiver's old value for it.
            /// </summary>
            public void Copy(Users2 copy) {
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
        /// Pairs a Name with a Days count stored as short, so Days is limited to -32768..32767; the
        /// constructor starts them at 0 and empty.
        /// </summary>
        private class Terms {
            public short Days;
            public string Name;

            public Terms() {
                Days = 0;
                Name = "";
            }

            /// <summary>
            /// Replaces both fields from copy; passing null throws before either field changes.
            /// </summary>
            public void Copy(Terms copy) {
                Days = copy.Days;
                Name = copy.Name;
            }
        }
        /// <summary>
        /// Name plus Abbreviation, both starting as empty strings.
        /// </summary>
        private class Units {
            public string Name;
            public string Abbreviation;

            public Units() {
                string empty = "";
                Name = empty;
                Abbreviation = empty;
            }

            /// <summary>
            /// Assigns both strings from the source, replacing the receiver's values even when the
            /// source's are empty.
            /// </summary>
            public void Copy(Units copy) {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }
        /// <summary>
        /// The only record here declared public, so code outside the form can name it. Its defaults
        /// are not blank: Suffix true, Decimals 2, Round 1, StringDivider a single space and
        /// UseAbbreviation true, while RoundUp, RoundDown, Divider, UseInternational and Default
        /// start false and Ignore and Redebit start at 0.
        /// </summary>
        public class Currencies {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            /// <summary>
            /// Decimals is a short and Round a double; nothing in this class relates the two or
            /// stops RoundUp and RoundDown from both being true at once.
            /// </summary>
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

            public Currencies() {
                string empty = "";
                International = empty;
                Name = empty;
                Abbreviation = empty;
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
            /// Copies every field including Default, so copying a currency flagged Default into
            /// another instance yields two objects flagged Default; neither side's flag is cleared.
            /// </summary>
            public void Copy(Currencies copy) {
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
        /// Name with a float Percentage starting at 0; float keeps about seven significant digits,
        /// so a rate such as 12.5 is exact while many decimal rates are held as the nearest binary
        /// value.
        /// </summary>
        private class Vats {
            public string Name;
            public float Percentage;

            public Vats() {
                Name = "";
                Percentage = 0;
            }

            public void Copy(Vats copy) {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }
        /// <summary>
        /// Holds only a Name, so Copy replaces that single string.
        /// </summary>
        private class PriceGroup {
            public string Name;

            public PriceGroup() {
                Name = "";
            }

            public void Copy(PriceGroup copy) {
                Name = copy.Name;
            }
        }
        /// <summary>
        /// WindowsAuthentication, IntegratedSecurity, UserInstance and UseUserForSQLAuth all start
        /// true, ConnectTimeOut starts at 30, and the name, file, data source and credentials start
        /// empty. Each authentication flag is stored and copied on its own; nothing here keeps them
        /// consistent with each other.
        /// </summary>
        private class DatabaseConnections {
            public string Name;
            public string FileName;
            public string DataSource;
            public bool WindowsAuthentication;
            public string Username;
            public string Password;

            public bool IntegratedSecurity;
            public bool UserInstance;

            /// <summary>
            /// A short, so it cannot exceed 32767; passing it where an int is expected widens it
            /// without loss.
            /// </summary>
            public short ConnectTimeOut;

            public bool UseUserForSQLAuth;

            public DatabaseConnections() {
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
            /// Transfers all ten fields, credentials included, replacing the receiver's values even
            /// when the source's are empty.
            /// </summary>
            public void Copy(DatabaseConnections copy) {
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
        /// Currency is a string rather than a Currencies reference, so Copy duplicates text, not a
        /// shared object.
        /// </summary>
        private class Countries {
            public string Name;
            public string Currency;

            public Countries() {
                string empty = "";
                Name = empty;
                Currency = empty;
            }

            public void Copy(Countries copy) {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }
        /// <summary>
        /// Frequency, Message and DatabaseNumber are shorts starting at 0 whose meanings are not
        /// defined here; Overwrite, Database, Settings and Users all start false.
        /// </summary>
        private class Backups {
            public string Name;
            public string Folder;

            public short Frequency;
            public bool Overwrite;
            public short Message;

            public bool Database;
            public bool Settings;
            public bool Users;

            public short DatabaseNumber;

            public Backups() {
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
            /// Mirrors the constructor's field list of nine fields, so a new field has to be added
            /// in both places to be initialised and copied.
            /// </summary>
            public void Copy(Backups copy) {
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
        /// Holds a single Name, starting empty.
        /// </summary>
        private class Titles {
            public string Name;

            public Titles() {
                Name = "";
            }

            public void Copy(Titles copy) {
                Name = copy.Name;
            }
        }
        /// <summary>
        /// One float Percent starting at 0; no range is enforced, so negative or above-100 values
        /// are stored as given.
        /// </summary>
        private class StandardDiscounts {
            public float Percent;

            public StandardDiscounts() {
                Percent = 0;
            }

            public void Copy(StandardDiscounts copy) {
                Percent = copy.Percent;
            }
        }


        /// <summary>
        /// Backed by short with None = 0 and the rest numbered in order, so Select is 1 and
        /// SelectAndPrint is 10. Inserting a member in the middle renumbers every member after it,
        /// which matters wherever these numbers are stored or compared.
        /// </summary>
        private enum SqlTransactionType : short {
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
        /// Backed by short with None = 0, Limited = 1 and Full = 2, so default(UserAccess) and any
        /// zeroed field read as None. The rising numbers allow levels to be compared with &lt; and
        /// &gt;; for example, Limited &lt; Full is true.
        /// </summary>
        public enum UserAccess : short {
            None = 0,
            Limited,
            Full
        }
    }
}
