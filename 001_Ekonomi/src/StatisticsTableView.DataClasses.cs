/*
 * Defines small mutable data holders nested in the StatisticsTableView form, plus two enums backed
 * by short. Each class exposes public fields, and most have a parameterless constructor that sets
 * starting values. Each class has a Copy method that overwrites the target's fields from another
 * instance, one assignment per field. Because Copy works in place, any existing reference to the
 * target sees the new values without being replaced. The copy is shallow: value-type fields are
 * duplicated, while reference-type fields end up pointing at the same objects as the source. None
 * of these types touches state outside its own fields.
 */
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class StatisticsTableView : Form
    {
        #region Globala variabler

        private partial class Users2
        {
            /// <summary>
            /// Overwrites this instance member by member from copy: identity fields,
            /// read/save/delete flags, search-result limits, feature flags and logging flags. A
            /// null copy throws NullReferenceException on the first read, before anything is
            /// assigned. Any member missing from this list keeps its old value. A new member
            /// therefore has to be added here too, or copied objects will silently differ from
            /// their source.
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
        /// Days is a short, so it can hold values from -32768 to 32767. A new instance starts at 0
        /// days with an empty Name rather than null.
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
            /// Copies both fields in place. Calling a.Copy(a) is harmless, since each field is just
            /// reassigned to its own value.
            /// </summary>
            public void Copy(Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// A new instance starts with empty strings, so both fields can be read or compared without
        /// a null check.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                // Both fields start out pointing at the same empty string. Strings are immutable,
                // so assigning a new value to one field later never changes the other.
                string str = "";
                this.Name = str;
                this.Abbreviation = str;
            }

            /// <summary>
            /// Shallow copy of both strings. Afterwards the two instances share the string objects,
            /// which is harmless because strings cannot be mutated.
            /// </summary>
            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Unlike its private siblings, this class is public, so code outside the form can create
        /// it as StatisticsTableView.Currencies.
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
            /// Set defaults: empty text fields, Suffix true, Decimals 2, Round 1.0, both RoundUp
            /// and RoundDown false, Divider false with StringDivider a single space,
            /// UseAbbreviation true, UseInternational false, and Ignore and Redebit 0.0.
            /// </summary>
            public Currencies()
            {
                string str = "";
                this.International = str;
                this.Name = str;
                this.Abbreviation = str;
                // Suffix and UseAbbreviation start as true, so new instances begin with both flags
                // set rather than cleared.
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
            /// Copies all fifteen fields, assigning them in a different order from their
            /// declaration. No field depends on another, so the order has no effect on the result.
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

        private class Vats
        {
            public string Name;
            /// <summary>
            /// Percentage is a float, which gives about seven significant digits. A value such as
            /// 25 or 12.5 is stored exactly, but 0.1 is only approximated.
            /// </summary>
            public float Percentage;

            public Vats()
            {
                this.Name = "";
                this.Percentage = 0.0f;
            }

            /// <summary>
            /// Copies the name and percentage. The float is copied bit for bit, so the two
            /// instances compare equal afterwards.
            /// </summary>
            public void Copy(Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Only a Name is held, and it starts empty. Copy does nothing more than reassign that
        /// single string.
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
        /// The explicit numbers run from 0 to 10 in declaration order. Casting a member to short
        /// gives that number, so Delete becomes 7 and SelectAndPrint becomes 10.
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
            /// <summary>
            /// The trailing hex note is just 10 written in base sixteen, 0x000A, not a different
            /// value.
            /// </summary>
            SelectAndPrint = 10, // 0x000A
        }

        /// <summary>
        /// New instances start with WindowsAuthentication, IntegratedSecurity, UserInstance and
        /// UseUserForSQLAuth all true. ConnectTimeOut starts at 30, and every text field starts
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
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            public DatabaseConnections()
            {
                string str = "";
                this.Name = str;
                this.FileName = str;
                this.DataSource = str;
                this.WindowsAuthentication = true;
                this.Username = str;
                this.Password = str;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                // ConnectTimeOut is a short, so the largest value it can hold is 32767.
                this.ConnectTimeOut = (short)30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, including Username and Password. The target afterwards holds
            /// the same credentials as the source.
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
        /// Name and Currency are plain strings that start empty. Nothing here links Currency to a
        /// Currencies instance.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string str = "";
                this.Name = str;
                this.Currency = str;
            }

            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Every field starts at zero, false or an empty string. A fresh instance therefore has all
        /// three booleans, Database, Settings and Users, switched off.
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
                string str = "";
                this.Name = str;
                this.Folder = str;
                this.Frequency = (short)0;
                this.Overwrite = false;
                this.Message = (short)0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = (short)0;
            }

            /// <summary>
            /// Copies all nine fields in their declaration order. Frequency, Message and
            /// DatabaseNumber are shorts and are copied as plain values.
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
        /// Only a Name is held, and it starts empty, so reading it on a new instance never yields
        /// null.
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
        /// Percent is a float and starts at 0.0. Copy overwrites only that one value.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                this.Percent = 0.0f;
            }

            public void Copy(StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        /// <summary>
        /// No numbers are given, so the members take 0, 1 and 2 in order: None is 0, Limited is 1
        /// and Full is 2. As a result, default(UserAccess) and an uninitialised field of this type
        /// both equal None.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full,
        }

        #endregion Globala variabler
    }
}
