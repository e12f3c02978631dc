/*
 * Defines the plain settings records nested in TextEditor (units, currencies, VAT rates, price
 * groups, database connections, countries, backups, titles and standard discounts) plus two
 * short-backed enums. Each record has a parameterless constructor that sets its starting values.
 * Each also has a Copy method that assigns the same fields from another instance of its type onto
 * the current one. Every field is per-instance, so records share no state, and an instance must
 * exist before another can be copied into it.
 */
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TextEditor : Form
    {
        private partial class Units
        {
            /// <summary>
            /// Both strings start empty rather than null, so code reading a fresh Units gets an
            /// empty string instead of a null.
            /// </summary>
            public Units()
            {
                string empty = string.Empty;
                this.Name = empty;
                this.Abbreviation = empty;
            }

            /// <summary>
            /// Only Name and Abbreviation are assigned here, and passing null throws a
            /// NullReferenceException before anything changes.
            /// </summary>
            public void Copy(TextEditor.Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }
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
            /// A fresh currency has two decimals, a Round of 1, Suffix and UseAbbreviation on,
            /// Divider off with a single space ready as StringDivider, both rounding flags off, and
            /// zero for Ignore and Redebit.
            /// </summary>
            public Currencies()
            {
                string empty = string.Empty;
                this.International = empty;
                this.Name = empty;
                this.Abbreviation = empty;
                this.Suffix = true;
                this.Decimals = 2;
                this.Default = false;
                this.Round = 1;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0;
                this.Redebit = 0;
            }

            /// <summary>
            /// All fifteen fields are assigned. Strings are immutable, so sharing their references
            /// still leaves the two instances independent. A null argument throws on the first
            /// line, leaving this instance unchanged.
            /// </summary>
            public void Copy(TextEditor.Currencies copy)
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
        private class Vats
        {
            public string Name;
            public float Percentage;

            /// <summary>
            /// The name starts as "" and the rate as 0, so a new VAT record is a nameless
            /// zero-percent entry.
            /// </summary>
            public Vats()
            {
                this.Name = "";
                this.Percentage = 0f;
            }

            /// <summary>
            /// Percentage is a float, so its exact bits are copied. A rate such as 0.1 still
            /// carries float's usual decimal inexactness.
            /// </summary>
            public void Copy(TextEditor.Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }
        private class PriceGroup
        {
            public string Name;

            /// <summary>
            /// The name starts empty, not null.
            /// </summary>
            public PriceGroup()
            {
                this.Name = "";
            }

            public void Copy(TextEditor.PriceGroup copy)
            {
                this.Name = copy.Name;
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
            /// <summary>
            /// Declared as short, so the largest timeout it can hold is 32767.
            /// </summary>
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// A fresh connection has the Windows-authentication, IntegratedSecurity, UserInstance
            /// and UseUserForSQLAuth flags all on, empty text fields, and a ConnectTimeOut of 30.
            /// </summary>
            public DatabaseConnections()
            {
                string empty = string.Empty;
                this.Name = empty;
                this.FileName = empty;
                this.DataSource = empty;
                this.WindowsAuthentication = true;
                this.Username = empty;
                this.Password = empty;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Ten fields are assigned, Password included, as the same string reference.
            /// </summary>
            public void Copy(TextEditor.DatabaseConnections copy)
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
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string empty = string.Empty;
                this.Name = empty;
                this.Currency = empty;
            }

            public void Copy(TextEditor.Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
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
            /// Every numeric field starts at 0, every flag at false and both strings empty.
            /// </summary>
            public Backups()
            {
                string empty = string.Empty;
                this.Name = empty;
                this.Folder = empty;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }

            /// <summary>
            /// Nine fields are assigned. Frequency, Message and DatabaseNumber keep their short
            /// values unchanged.
            /// </summary>
            public void Copy(TextEditor.Backups copy)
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
        private class Titles
        {
            public string Name;

            /// <summary>
            /// The name starts as "", not null.
            /// </summary>
            public Titles()
            {
                this.Name = "";
            }

            public void Copy(TextEditor.Titles copy)
            {
                this.Name = copy.Name;
            }
        }
        private class StandardDiscounts
        {
            public float Percent;

            /// <summary>
            /// A new discount starts at 0.
            /// </summary>
            public StandardDiscounts()
            {
                this.Percent = 0f;
            }

            /// <summary>
            /// Percent is the only field and is copied as is.
            /// </summary>
            public void Copy(TextEditor.StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }
        /// <summary>
        /// The underlying type is short and every member has an explicit number, so reordering or
        /// adding members leaves existing numbers unchanged.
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
        /// The numbers rise from None (0) through Limited (1) to Full (2), so numeric comparisons
        /// on the short value follow that order.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2,
        }
    }
}
