/*
 * Holds the plain data records nested in the settings form, for users with their per-area access
 * levels and flags, payment terms, units, currencies, VAT rates, price groups, database
 * connections, countries, backups, titles and standard discounts. Each record class follows the
 * same pattern: a parameterless constructor writes a default into every field, and a Copy method
 * overwrites every field of the current instance with the values of another instance. Every field
 * is a value type, an enum or an immutable string, so after Copy the two instances share no
 * mutable state. Two Int16-backed enums give the access levels and the kinds of SQL operation.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Web;

namespace Ekonomi
{
    public partial class CustomerListColorSettings : Form
    {
        #region Classes
        /// <summary>
        /// Record for one user: identity strings, an admin flag, a UserAccess level for read,
        /// save-new, save-changes and delete in each business area, and result caps for the
        /// searchable areas. Any field added here must also be set in the constructor and in Copy,
        /// because nothing else fills it.
        /// </summary>
        private class Users2
        {
            public string UserName, FullName, Password;
            public bool Admin;
            /// <summary>
            /// Int16, so values outside -32768 to 32767 cannot be stored.
            /// </summary>
            public Int16 PasswordCriteria;
            
            /// <summary>
            /// Each level is a UserAccess value (None, Limited or Full) and is stored as an Int16
            /// underneath.
            /// </summary>
            public UserAccess CustomerRead, CustomerSaveNew, CustomerSaveChanges, CustomerDelete;
            /// <summary>
            /// Starts at 1 in the constructor, not 0.
            /// </summary>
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
            /// Feature switches not tied to one business area, all false on construction.
            /// </summary>
            public bool Print, Settings, Backup, BackupRemote, PrintTemplate, MassUpdate, Export, Email, ChangePassword;
            
            /// <summary>
            /// One flag per kind of operation, paired with the names in SqlTransactionType, except
            /// that the enum's select-and-export and select-and-print are matched here by LogExport
            /// and LogPrint.
            /// </summary>
            public bool LogSelect, LogMultiSelect,
                LogUpdate, LogMultiUpdate,
                    LogInsert, LogMultiInsert,
                        LogDelete, LogMultiDelete,
                            LogExport, LogPrint,
                                LogEmail;

            /// <summary>
            /// Builds a user with no access anywhere: all strings empty, every UserAccess field
            /// None, every boolean false, and each MaxSearchResults cap set to 1.
            /// </summary>
            public Users2()
            {
                // One empty-string local is shared by all string fields, so none of them start out
                // null.
                string clear = "";

                this.UserName = clear;
                this.FullName = clear;
                this.Password = clear;
                this.Admin = false;
                this.PasswordCriteria = 0;
                // The literal 0 converts implicitly to any enum type in C#, so this and the
                // similar lines set UserAccess.None.
                this.CustomerRead = 0;
                this.CustomerSaveNew = 0;
                this.CustomerSaveChanges = 0;
                this.CustomerDelete = 0;
                // The five MaxSearchResults fields (Customer, Order, Bill, Payment, Document,
                // Offer — six in total) all start at 1.
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = 0;
                this.TemplateSaveNew = 0;
                this.TemplateSaveChanges = 0;
                this.TemplateDelete = 0;
                this.OrderRead = 0;
                this.OrderSaveNew = 0;
                this.OrderSaveChanges = 0;
                this.OrderDelete = 0;
                this.OrderMaxSearchResults = 1;
                this.BillRead = 0;
                this.BillSaveNew = 0;
                this.BillSaveChanges = 0;
                this.BillDelete = 0;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = 0;
                this.PaymentSaveNew = 0;
                this.PaymentSaveChanges = 0;
                this.PaymentDelete = 0;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = 0;
                this.VerificationSaveNew = 0;
                this.VerificationSaveChanges = 0;
                this.VerificationDelete = 0;
                this.CompanyRead = 0;
                this.CompanySaveNew = 0;
                this.CompanySaveChanges = 0;
                this.CompanyDelete = 0;
                this.TicketRead = 0;
                this.TicketSaveNew = 0;
                this.TicketSaveChanges = 0;
                this.TicketDelete = 0;
                this.DocumentRead = 0;
                this.DocumentSaveNew = 0;
                this.DocumentSaveChanges = 0;
                this.DocumentDelete = 0;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = 0;
                this.OfferSaveNew = 0;
                this.OfferSaveChanges = 0;
                this.OfferDelete = 0;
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
            /// Overwrites every field of this user with the matching field of the argument, a plain
            /// member-by-member assignment. A null argument throws NullReferenceException at the
            /// first read. Passing the instance itself changes nothing, since each field is read
            /// and written back unchanged.
            /// </summary>
            public void Copy(Users2 copy)
            {
                // Strings are assigned by reference, but because they are immutable, later
                // reassigning copy.UserName leaves this.UserName as it was.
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
        /// Payment term record: a day count and a display name.
        /// </summary>
        private class Terms
        {
            public Int16 Days;
            public string Name;

            /// <summary>
            /// Defaults to 0 days and an empty name.
            /// </summary>
            public Terms()
            {
                this.Days = 0;
                this.Name = "";
            }
            
            /// <summary>
            /// Replaces both fields with those of the argument; throws on null.
            /// </summary>
            public void Copy(Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }

        }

        /// <summary>
        /// Unit record with a name and an abbreviation, both empty after construction.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string clear = "";

                this.Name = clear;
                this.Abbreviation = clear;
            }

            /// <summary>
            /// Replaces name and abbreviation with those of the argument.
            /// </summary>
            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }

        }

        /// <summary>
        /// Currency record, the only one of these classes declared public. It holds identifying
        /// strings, how many decimals to show, rounding settings, a default marker, separator
        /// settings and two double amounts.
        /// </summary>
        public class Currencies
        {
            public string International, Name, Abbreviation;
            public bool Suffix;
            public Int16 Decimals;
            /// <summary>
            /// Holds 1 after construction.
            /// </summary>
            public double Round;
            /// <summary>
            /// Two separate booleans, so the code lets both be true at once. Both are false after
            /// construction.
            /// </summary>
            public bool RoundUp, RoundDown;
            public bool Default;
            
            /// <summary>
            /// Flag that goes with StringDivider below, off after construction.
            /// </summary>
            public bool Divider;
            public string StringDivider;
            public bool UseInternational, UseAbbreviation;
            /// <summary>
            /// Both are doubles that start at 0.
            /// </summary>
            public double Ignore, Redebit;
            
            /// <summary>
            /// Defaults differ from the other records here: Suffix and UseAbbreviation start true,
            /// Decimals 2, Round 1 and StringDivider a single space rather than empty. A maintainer
            /// changing these changes what every newly made currency looks like before anything is
            /// loaded into it.
            /// </summary>
            public Currencies()
            {
                string clear = "";

                this.International = clear;
                this.Name = clear;
                this.Abbreviation = clear;
                // Suffix starts true while UseInternational starts false.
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
            /// Copies all fifteen fields, including Default, so copying onto a record also takes
            /// over the source's Default marker.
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
        /// VAT record with a name and a float percentage, empty and 0 after construction.
        /// </summary>
        private class Vats
        {
            public string Name;
            /// <summary>
            /// A float, so a value like 12.5 is exact but many decimal fractions are only
            /// approximated.
            /// </summary>
            public float Percentage;

            public Vats()
            {
                this.Name = "";
                this.Percentage = 0;
            }

            /// <summary>
            /// Replaces name and percentage with those of the argument.
            /// </summary>
            public void Copy(Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }

        }

        /// <summary>
        /// Record that holds only a name, empty after construction.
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
        /// Settings for one database connection: a display name, file and data source strings,
        /// authentication flags, credentials, a timeout and a flag named UseUserForSQLAuth.
        /// </summary>
        private class DatabaseConnections
        {
            public string Name, FileName, DataSource;
            public bool WindowsAuthentication;
            public string Username, Password;
            public bool IntegratedSecurity, UserInstance;
            public Int16 ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// All five boolean options start true and the timeout starts at 30; the strings start
            /// empty.
            /// </summary>
            public DatabaseConnections()
            {
                string clear = "";

                this.Name = clear;
                this.FileName = clear;
                this.DataSource = clear;
                this.WindowsAuthentication = true;
                this.Username = clear;
                this.Password = clear;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                // ConnectTimeOut is Int16, so its largest value is 32767.
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, the Password string included.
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
        /// Country record pairing a name with a currency string; both start empty.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string clear = "";

                this.Name = clear;
                this.Currency = clear;
            }

            /// <summary>
            /// Replaces name and currency with those of the argument.
            /// </summary>
            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        
        }

        /// <summary>
        /// Backup job record: name and folder, three Int16 settings, an overwrite flag and three
        /// booleans for what to include.
        /// </summary>
        private class Backups
        {
            public string Name, Folder;
            public Int16 Frequency;
            public bool Overwrite;
            /// <summary>
            /// Message is a number, not text, and starts at 0.
            /// </summary>
            public Int16 Message;
            public bool Database, Settings, Users;
            public Int16 DatabaseNumber;

            /// <summary>
            /// Everything is off or zero after construction, so a new backup record includes
            /// nothing until its flags are set.
            /// </summary>
            public Backups()
            {
                string clear = "";

                this.Name = clear;
                this.Folder = clear;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies all nine fields from the argument.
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
        /// Record that holds only a name, empty after construction.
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
        /// Discount record with a single float percent, 0 after construction.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                this.Percent = 0;
            }

            public void Copy(StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }

        }

        /// <summary>
        /// Access level with Int16 as the underlying type. Casting gives None = 0, Limited = 1 and
        /// Full = 2, so (Int16)UserAccess.Full is 2 and (UserAccess)(Int16)1 is Limited. Casting a
        /// number with no name, such as 5, gives no exception but a value that matches none of the
        /// three.
        /// </summary>
        public enum UserAccess : Int16
        {
            /// <summary>
            /// Default value of the enum, which is why the Users2 constructor can assign plain 0.
            /// </summary>
            None,
            Limited,
            Full
        }

        /// <summary>
        /// Kinds of SQL operation, Int16-backed and numbered in order from None = 0 through
        /// SelectAndPrint = 10.
        /// </summary>
        private enum SqlTransactionType : Int16
        {
            /// <summary>
            /// Value 0, and so the value of an unset field of this type.
            /// </summary>
            None,
            Select,
            MultiSelect,
            Update,
            MultiUpdate,
            Insert,
            MultiInsert,
            Delete,
            MultiDelete,
            /// <summary>
            /// The last two values are 9 and 10; new members added before them would shift these
            /// numbers.
            /// </summary>
            SelectAndExport,
            SelectAndPrint
        }
        #endregion
    }

}
