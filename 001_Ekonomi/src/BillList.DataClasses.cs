/*
 * Holds the data records and small helpers used by the BillList form. The nested classes keep
 * users with their rights, payment terms, units, currencies, VAT rates, price groups, database
 * connections, countries, backups, titles, standard discounts and table names. Each class except
 * MainDatabaseTables sets fixed defaults in its parameterless constructor and has a Copy method
 * that overwrites the fields of the instance it is called on with those of the argument. Instances
 * share no state except the immutable strings their fields point to. The enums give short-backed
 * codes for copy or move actions, SQL transaction kinds and access levels. The four instance
 * methods at the end turn the UI culture into a language code, choose a message box title, keep
 * only the digits of a text and format a price.
 */
namespace Ekonomi
{
    using BarcodeLib;
    using Microsoft.Win32;
    using System;
    using System.Data.SqlClient;
    using System.DirectoryServices;
    using System.IO.Compression;
    using System.Management;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using ZXing;
    using ZXing.QrCode;
    using ZXing.QrCode.Internal;

    public partial class BillList : Form
    {
        /// <summary>
        /// One user's name, password text and rights: four UserAccess levels for most record areas
        /// (read, save new, save changes, delete), a search result cap for some areas, and plain
        /// on/off flags for the remaining features and for the logging switches.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            /// <summary>
            /// A short code that starts at 0 in the constructor; no rule for its values is set in
            /// this class.
            /// </summary>
            public short PasswordCriteria;
            /// <summary>
            /// These fields are UserAccess values, so each can only be None, Limited or Full unless
            /// some other short is cast into them.
            /// </summary>
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// A plain int with no range check in this class; the constructor sets it to 1, and
            /// Copy takes whatever the source holds.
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
            /// From here on the rights are plain booleans with no Limited level, all false after
            /// construction.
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
            /// Starts a user with no rights at all: every UserAccess field is None, every flag
            /// false, strings empty rather than null, and each search cap 1.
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
                // The search caps start at 1, not 0, unlike every other numeric field in this
                // class.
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
            /// Overwrites this user with the values of copy, field by field, in the same order as
            /// the constructor; a field added to the class must also be added here, or it keeps its
            /// old value after a copy. A null copy throws NullReferenceException on the first read,
            /// after nothing has been changed.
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
        /// A payment term: a name and a number of days stored as a short, so the value can range
        /// from -32768 to 32767; the constructor gives 0 days and an empty name.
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
            /// Copies both fields; the string is shared, not duplicated, which is harmless because
            /// strings cannot change.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// A unit of measure with a full name and an abbreviation, both empty strings after
        /// construction.
        /// </summary>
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
        /// The only record class here that is public, like the Action and UserAccess enums, so code
        /// outside BillList can use it; the rest are private to the form.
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
            /// Defaults describe a currency written after the amount with two decimals, using its
            /// abbreviation and not its international code.
            /// </summary>
            public Currencies()
            {
                // Initial values
                International = "";
                Name = "";
                Abbreviation = "";
                Suffix = true;
                Decimals = 2;
                Default = false;
                // Round starts at 1 while both RoundUp and RoundDown are false; this class does no
                // rounding itself, so how the three fields combine is up to the code that reads
                // them.
                Round = 1;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                // StringDivider already holds a space even though Divider starts false, so turning
                // Divider on later has a value ready.
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0;
                Redebit = 0;
            }

            /// <summary>
            /// Copies all fifteen fields, including the Default flag; nothing here keeps only one
            /// currency marked as default when copies are made.
            /// </summary>
            public void Copy(Currencies copy)
            {
                // Copy all properties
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
        /// A VAT rate stored as a float percentage with a name; float holds about seven significant
        /// digits, so a rate such as 12.5 is kept exactly, but most decimal fractions are stored as
        /// close approximations.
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

            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// A price group with only a name, empty after construction.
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
        /// Settings for one database connection, kept as separate fields rather than a ready
        /// connection string.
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
            /// A new connection defaults to Windows authentication, integrated security and a user
            /// instance, with a connect timeout of 30 and empty server, file and login fields.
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
            /// Copies every field, including Username and Password as plain strings, so after the
            /// call both objects hold the same credentials.
            /// </summary>
            public void Copy(DatabaseConnections copy)
            {
                // Copy all properties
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
        /// A country with a name and its currency held as a string, not as a Currencies object, so
        /// the link is only by text.
        /// </summary>
        private class Countries
        {
            public string Name;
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

        /// <summary>
        /// One backup job: target folder, frequency and message codes as shorts, flags for which
        /// parts to include, and a database number; every field starts at zero, false or empty.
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

            /// <summary>
            /// Copies all nine fields; the short codes are taken as they are, without any range
            /// check.
            /// </summary>
            public void Copy(Backups copy)
            {
                // Copy all backup properties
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
        /// A title with only a name, empty after construction.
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
        /// A standard discount stored as a float percent, 0 after construction.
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
        /// Because this enum is named Action and nested in BillList, a plain Action inside the form
        /// means this enum, and the System.Action delegate must be written with its namespace.
        /// </summary>
        public enum Action : short
        {
            None = 0,
            Copy = 1,
            Move = 2,
        }

        /// <summary>
        /// Kinds of SQL work, from None = 0 up to SelectAndPrint = 10; as a short-backed enum,
        /// default(SqlTransactionType) is None.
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
            SelectAndPrint = 10,
        }

        /// <summary>
        /// Access levels in rising order, None 0, Limited 1, Full 2; default(UserAccess) is None,
        /// which is also what the Users2 constructor sets explicitly.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2,
        }
        /// <summary>
        /// A table's name and the name to show for it, both empty after construction; unlike the
        /// other records it has no Copy method.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                this.Name = "";
                this.ShowName = "";
            }
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // The culture is read on every call, so a change to the thread's UI culture shows up
            // the next time a text is chosen; the invariant culture reports "iv" and so falls to
            // the default.
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                // Norwegian Bokmål, Nynorsk and the general Norwegian code all give the same
                // language.
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// The title of a message box for the given text: a question gets the question title,
        /// anything else the message title, in the selected language.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // A null message gets the plain title without throwing, and trailing spaces or line
            // breaks are ignored, so "Save changes?  " still counts as a question.
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            // A null text is treated as empty, so the result is "" and no exception is thrown.
            foreach (char c in text ?? "")
            {
                // Only the ASCII digits 0 to 9 pass, so digits from other scripts are dropped as
                // well; for example "070-123 45" becomes "07012345".
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // The culture's decimal sign, such as "," in Swedish or "." in English, so the parse
            // below reads the text with that sign.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // Both "," and "." become the culture's decimal sign, so "12.50" and "12,50" parse
            // alike, while text holding both, such as "1,234.50", ends up with two decimal signs
            // and reads as 0; a null price also gives 0.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // Halfway values round away from zero: with roundOff, 2.5 gives 3 and -2.5 gives -3;
            // without it, 12.3456 gives 12.35.
            value = Math.Round(value, roundOff ? 0 : 2, MidpointRounding.AwayFromZero);
            // The format always shows two decimals, written with the current culture's decimal
            // sign, so a rounded 3 becomes "3.00", or "3,00" in Swedish.
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // The currency text is added after a single space exactly as passed in, with no
                // lookup or check, so a null currency leaves just the trailing space.
                text += " " + currency;
            }
            return text;
        }
    }
}
