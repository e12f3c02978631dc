/*
 * Holds the plain records and enums that the SettingsPdf form works with: user permission sets,
 * payment terms, units, currencies, VAT rates, price groups, database connections, countries,
 * backup jobs, titles and standard discounts. Each record class pairs a parameterless constructor
 * that sets every field to a fixed default with a Copy method that overwrites the instance's
 * fields from another instance of the same class. The usual sequence is therefore construct, then
 * Copy from a source, which yields an independent object whose later field assignments leave the
 * source untouched. The two enums are short-backed with explicit member values.
 */
namespace Ekonomi
{
    using BarcodeLib;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    public partial class SettingsPdf : Form
    {
        /// <summary>
        /// Permission and logging profile for one user. A new field must be declared here, given a
        /// default in the constructor and assigned in Copy; if any one of the three is missed, the
        /// field keeps its type default or silently fails to carry over when a profile is copied.
        /// </summary>
        private class Users2
        {
            public string FullName;
            public string Password;
            public string UserName;
            public bool Admin;
            public bool ChangePassword;
            public bool Export;
            public bool Print;
            public bool PrintTemplate;
            public bool Settings;
            /// <summary>
            /// A short with no range check in this class; the constructor sets it to 0 and Copy
            /// transfers it unchanged.
            /// </summary>
            public short PasswordCriteria;
            /// <summary>
            /// Each record area (customer, template, order, bill, payment, verification, company,
            /// ticket, document, offer) has four UserAccess fields, one each for read, save-new,
            /// save-changes and delete, so the same area can allow reading while refusing changes.
            /// </summary>
            public SettingsPdf.UserAccess CustomerRead;
            public SettingsPdf.UserAccess CustomerSaveNew;
            public SettingsPdf.UserAccess CustomerSaveChanges;
            public SettingsPdf.UserAccess CustomerDelete;
            /// <summary>
            /// Only the customer, order, bill, payment, document and offer areas carry a
            /// MaxSearchResults count; the template, verification, company and ticket areas have
            /// none.
            /// </summary>
            public int CustomerMaxSearchResults;
            public SettingsPdf.UserAccess TemplateRead;
            public SettingsPdf.UserAccess TemplateSaveNew;
            public SettingsPdf.UserAccess TemplateSaveChanges;
            public SettingsPdf.UserAccess TemplateDelete;
            public SettingsPdf.UserAccess OrderRead;
            public SettingsPdf.UserAccess OrderSaveNew;
            public SettingsPdf.UserAccess OrderSaveChanges;
            public SettingsPdf.UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            public SettingsPdf.UserAccess BillRead;
            public SettingsPdf.UserAccess BillSaveNew;
            public SettingsPdf.UserAccess BillSaveChanges;
            public SettingsPdf.UserAccess BillDelete;
            public int BillMaxSearchResults;
            public SettingsPdf.UserAccess PaymentRead;
            public SettingsPdf.UserAccess PaymentSaveNew;
            public SettingsPdf.UserAccess PaymentSaveChanges;
            public SettingsPdf.UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            public SettingsPdf.UserAccess VerificationRead;
            public SettingsPdf.UserAccess VerificationSaveNew;
            public SettingsPdf.UserAccess VerificationSaveChanges;
            public SettingsPdf.UserAccess VerificationDelete;
            public SettingsPdf.UserAccess CompanyRead;
            public SettingsPdf.UserAccess CompanySaveNew;
            public SettingsPdf.UserAccess CompanySaveChanges;
            public SettingsPdf.UserAccess CompanyDelete;
            public SettingsPdf.UserAccess TicketRead;
            public SettingsPdf.UserAccess TicketSaveNew;
            public SettingsPdf.UserAccess TicketSaveChanges;
            public SettingsPdf.UserAccess TicketDelete;
            public SettingsPdf.UserAccess DocumentRead;
            public SettingsPdf.UserAccess DocumentSaveNew;
            public SettingsPdf.UserAccess DocumentSaveChanges;
            public SettingsPdf.UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            public SettingsPdf.UserAccess OfferRead;
            public SettingsPdf.UserAccess OfferSaveNew;
            public SettingsPdf.UserAccess OfferSaveChanges;
            public SettingsPdf.UserAccess OfferDelete;
            public int OfferMaxSearchResults;
            /// <summary>
            /// Feature switches and per-operation log switches, all plain bools that the
            /// constructor sets to false.
            /// </summary>
            public bool Backup;
            public bool BackupRemote;
            public bool MassUpdate;
            public bool LogSelect;
            public bool LogMultiSelect;
            public bool LogUpdate;
            public bool LogMultiUpdate;
            public bool LogInsert;
            public bool LogMultiInsert;
            public bool LogDelete;
            public bool LogMultiDelete;
            public bool LogPrint;
            public bool Email;
            public bool LogExport;
            public bool LogEmail;
 
            /// <summary>
            /// Starts with the most restrictive profile: empty strings for the text fields, false
            /// for every switch, UserAccess.None for every access field, and 1 for each
            /// MaxSearchResults value.
            /// </summary>
            public Users2()
            {
                // The text fields start as empty strings rather than null, so code reading them on
                // a fresh object can call string members without a null check.
                this.UserName = "";
                this.FullName = "";
                this.Password = "";
                this.Admin = false;
                this.PasswordCriteria = 0;
                // UserAccess.None has the value 0, which is also the C# default of the enum, so
                // these assignments restate what the field would hold anyway; they keep the
                // defaults readable in one place.
                this.CustomerRead = SettingsPdf.UserAccess.None;
                this.CustomerSaveNew = SettingsPdf.UserAccess.None;
                this.CustomerSaveChanges = SettingsPdf.UserAccess.None;
                this.CustomerDelete = SettingsPdf.UserAccess.None;
                // The search limits start at 1, not at the int default of 0, so a fresh profile
                // differs from an all-default object here.
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = SettingsPdf.UserAccess.None;
                this.TemplateSaveNew = SettingsPdf.UserAccess.None;
                this.TemplateSaveChanges = SettingsPdf.UserAccess.None;
                this.TemplateDelete = SettingsPdf.UserAccess.None;
                this.OrderRead = SettingsPdf.UserAccess.None;
                this.OrderSaveNew = SettingsPdf.UserAccess.None;
                this.OrderSaveChanges = SettingsPdf.UserAccess.None;
                this.OrderDelete = SettingsPdf.UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = SettingsPdf.UserAccess.None;
                this.BillSaveNew = SettingsPdf.UserAccess.None;
                this.BillSaveChanges = SettingsPdf.UserAccess.None;
                this.BillDelete = SettingsPdf.UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = SettingsPdf.UserAccess.None;
                this.PaymentSaveNew = SettingsPdf.UserAccess.None;
                this.PaymentSaveChanges = SettingsPdf.UserAccess.None;
                this.PaymentDelete = SettingsPdf.UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = SettingsPdf.UserAccess.None;
                this.VerificationSaveNew = SettingsPdf.UserAccess.None;
                this.VerificationSaveChanges = SettingsPdf.UserAccess.None;
                this.VerificationDelete = SettingsPdf.UserAccess.None;
                this.CompanyRead = SettingsPdf.UserAccess.None;
                this.CompanySaveNew = SettingsPdf.UserAccess.None;
                this.CompanySaveChanges = SettingsPdf.UserAccess.None;
                this.CompanyDelete = SettingsPdf.UserAccess.None;
                this.TicketRead = SettingsPdf.UserAccess.None;
                this.TicketSaveNew = SettingsPdf.UserAccess.None;
                this.TicketSaveChanges = SettingsPdf.UserAccess.None;
                this.TicketDelete = SettingsPdf.UserAccess.None;
                this.DocumentRead = SettingsPdf.UserAccess.None;
                this.DocumentSaveNew = SettingsPdf.UserAccess.None;
                this.DocumentSaveChanges = SettingsPdf.UserAccess.None;
                this.DocumentDelete = SettingsPdf.UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = SettingsPdf.UserAccess.None;
                this.OfferSaveNew = SettingsPdf.UserAccess.None;
                this.OfferSaveChanges = SettingsPdf.UserAccess.None;
                this.OfferDelete = SettingsPdf.UserAccess.None;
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
            /// Overwrites this instance field by field from the argument and returns nothing. The
            /// first statement reads copy.UserName, so a null argument throws
            /// NullReferenceException before anything is assigned, leaving this object unchanged.
            /// Passing the instance itself assigns each field to its own value. Strings are shared
            /// by reference afterwards, which is harmless because strings are immutable;
            /// reassigning a field on one object never changes the other.
            /// </summary>
            public void Copy(SettingsPdf.Users2 copy)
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
                // These switches are assigned in a different order from their declarations; the
                // order has no effect because each assignment is independent.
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
        /// A payment term: a display name and a day count.
        /// </summary>
        private class Terms
        {
            /// <summary>
            /// Days is a short, so it holds -32768 to 32767; nothing here rejects negative values.
            /// </summary>
            public short Days;
            public string Name;
 
            public Terms()
            {
                this.Days = (short) 0;
                this.Name = "";
            }
 
            /// <summary>
            /// Shallow field copy, like Users2.Copy; a null argument throws on the first read.
            /// </summary>
            public void Copy(SettingsPdf.Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// A unit of measure, stored as a full name and an abbreviation, both empty by default.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;
 
            public Units()
            {
                this.Name = "";
                this.Abbreviation = "";
            }
 
            public void Copy(SettingsPdf.Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// The only public class in this file, so code outside SettingsPdf can create and copy it
        /// as SettingsPdf.Currencies. The other record classes are private to the form.
        /// </summary>
        public class Currencies
        {
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            /// <summary>
            /// Decimals is a short that defaults to 2; nothing in this class bounds it.
            /// </summary>
            public short Decimals;

            /// <summary>
            /// Round defaults to 1.0. RoundUp and RoundDown are separate bools, and nothing here
            /// stops both from being true at once.
            /// </summary>
            public double Round;
            public bool RoundUp;
            public bool RoundDown;

            /// <summary>
            /// Default is a per-instance flag; nothing in this class keeps it true on only one
            /// currency in a set.
            /// </summary>
            public bool Default;
            public bool Divider;
            /// <summary>
            /// StringDivider defaults to a single space and Divider to false, so a fresh currency
            /// has a divider string ready while the Divider switch is off.
            /// </summary>
            public string StringDivider;

            public string International;
            public bool UseInternational;
            public bool UseAbbreviation;

            /// <summary>
            /// Both doubles default to 0.0; this class puts no sign or range limit on them.
            /// </summary>
            public double Ignore;
            public double Redebit;
 
            /// <summary>
            /// Sets the defaults: Suffix true, UseAbbreviation true, UseInternational false,
            /// Decimals 2, Round 1.0, Ignore and Redebit 0.0, and empty strings for the three text
            /// fields.
            /// </summary>
            public Currencies()
            {
                this.International = "";
                this.Name = "";
                this.Abbreviation = "";
                this.Suffix = true;
                this.Decimals = (short) 2;
                this.Default = false;
                this.Round = 1d;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0d;
                this.Redebit = 0d;
            }

            /// <summary>
            /// Copies all fifteen fields. The cast to short is a no-op because Decimals is already
            /// a short.
            /// </summary>
            public void Copy(SettingsPdf.Currencies copy)
            {
                this.International = copy.International;
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
                this.Suffix = copy.Suffix;
                this.Decimals = (short) copy.Decimals;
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
        /// A VAT entry: a name and a float percentage, 0 by default.
        /// </summary>
        private class Vats
        {
            public string Name;
            /// <summary>
            /// The class does not fix whether this is stored as a whole percentage such as 25 or as
            /// a fraction such as 0.25; any code that reads it must agree on one form.
            /// </summary>
            public float Percentage;
 
            public Vats()
            {
                this.Name = "";
                this.Percentage = 0f;
            }
 
            public void Copy(SettingsPdf.Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// A price group identified only by its name.
        /// </summary>
        private class PriceGroup
        {
            public string Name;
 
            public PriceGroup()
            {
                this.Name = "";
            }
 
            public void Copy(SettingsPdf.PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Settings for one database connection: a name, a file name, a data source, credentials,
        /// several authentication switches and a timeout.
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
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;
 
            /// <summary>
            /// WindowsAuthentication, IntegratedSecurity, UserInstance and UseUserForSQLAuth all
            /// start true, Username and Password start empty, and ConnectTimeOut starts at 30.
            /// </summary>
            public DatabaseConnections()
            {
                this.Name = "";
                this.FileName = "";
                this.DataSource = "";
                this.WindowsAuthentication = true;
                this.Username = "";
                this.Password = "";
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = (short) 30;
                this.UseUserForSQLAuth = true;
            }
 
            /// <summary>
            /// Plain field copy; the credential strings are shared by reference, which is harmless
            /// because strings are immutable.
            /// </summary>
            public void Copy(SettingsPdf.DatabaseConnections copy)
            {
                this.Name = copy.Name;
                this.FileName = copy.FileName;
                this.DataSource = copy.DataSource;
                this.WindowsAuthentication = copy.WindowsAuthentication;
                this.Username = copy.Username;
                this.Password = copy.Password;
                this.IntegratedSecurity = copy.IntegratedSecurity;
                this.UserInstance = copy.UserInstance;
                this.ConnectTimeOut = (short) copy.ConnectTimeOut;
                this.UseUserForSQLAuth = copy.UseUserForSQLAuth;
            }
        }

        /// <summary>
        /// A country name paired with a currency held as a free string; nothing here links it to a
        /// Currencies instance.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;
 
            public Countries()
            {
                this.Name = "";
                this.Currency = "";
            }
 
            public void Copy(SettingsPdf.Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// One backup job: a name, a target folder, a short frequency and message code, what to
        /// include (database, settings, users), an overwrite switch and a database number.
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
            /// Every switch starts false and every short starts at 0, so a fresh job includes
            /// nothing until its fields are set.
            /// </summary>
            public Backups()
            {
                this.Name = "";
                this.Folder = "";
                this.Frequency = (short) 0;
                this.Overwrite = false;
                this.Message = (short) 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = (short) 0;
            }
 
            /// <summary>
            /// Overwrites all nine fields from the argument; the short casts change nothing because
            /// the source fields are already short.
            /// </summary>
            public void Copy(SettingsPdf.Backups copy)
            {
                this.Name = copy.Name;
                this.Folder = copy.Folder;
                this.Frequency = (short) copy.Frequency;
                this.Overwrite = copy.Overwrite;
                this.Message = copy.Message;
                this.Database = copy.Database;
                this.Settings = copy.Settings;
                this.Users = copy.Users;
                this.DatabaseNumber = (short) copy.DatabaseNumber;
            }
        }

        /// <summary>
        /// A title entry held as a single name string.
        /// </summary>
        private class Titles
        {
            public string Name;
 
            public Titles()
            {
                this.Name = "";
            }
 
            public void Copy(SettingsPdf.Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// A standard discount held as a single float percentage, 0 by default.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;
 
            public StandardDiscounts()
            {
                this.Percent = 0f;
            }
 
            public void Copy(SettingsPdf.StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Each member's numeric value comes from its initializer, not from its position, which is
        /// why the list is not in numeric order; Delete is 7 though it is listed first. Reordering
        /// the lines changes nothing, while changing a number changes what a cast from short maps
        /// to.
        /// </summary>
        private enum SqlTransactionType : short
        {
            Delete = 7,
            Insert = 5,
            MultiDelete = 8,
            MultiInsert = 6,
            MultiSelect = 2,
            MultiUpdate = 4,
            None = 0,
            Select = 1,
            SelectAndExport = 9,
            SelectAndPrint = 10,
            Update = 3
        }

        /// <summary>
        /// Three access levels with ascending values: None 0, Limited 1, Full 2. Because
        /// default(UserAccess) is None, an access field that is never assigned denies access rather
        /// than granting it.
        /// </summary>
        public enum UserAccess : short
        {
            Full = 2,
            Limited = 1,
            None = 0
        }
    }
}
