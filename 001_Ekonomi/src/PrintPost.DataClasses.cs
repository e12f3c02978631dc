/*
 * Defines the plain data holders that the PrintPost form keeps as nested types: user rights,
 * payment terms, units, currencies, VAT rates, price groups, database connections, countries,
 * backups, titles and standard discounts, plus two small enums. Every class follows the same
 * pattern. The parameterless constructor fills in defaults, and Copy overwrites the receiver's
 * members one by one from another instance of the same class. Callers therefore usually create an
 * instance and then either edit it or call Copy to take over another instance's values. The two
 * objects stay separate afterwards. No instance holds a reference to another, so there is no
 * shared state between them.
 */
namespace Ekonomi
{
    using System.Windows.Forms;

    public partial class PrintPost : Form
    {
        // Nested Types
            private partial class Users2
            {
                // Methods
                public Users2()
                {
                    // A new user starts with no rights at all. Every area access is None, every
                    // boolean switch and log flag is false, and Admin is false, so an instance
                    // that is never filled in grants the most restricted profile. The three text
                    // members share one empty string. Strings are immutable, so assigning one
                    // member later leaves the other two unchanged.
                    string str= ""; 
                    this.UserName = str;
                    this.FullName = str;
                    this.Password = str;
                    this.Admin = false;
                    this.PasswordCriteria = 0;
                    this.CustomerRead = PrintPost.UserAccess.None;
                    this.CustomerSaveNew = PrintPost.UserAccess.None;
                    this.CustomerSaveChanges = PrintPost.UserAccess.None;
                    this.CustomerDelete = PrintPost.UserAccess.None;
                    // Search limits start at 1, not 0. Only six areas have a limit set here:
                    // Customer, Order, Bill, Payment, Document and Offer. Template, Verification,
                    // Company and Ticket get the four access levels but no MaxSearchResults.
                    this.CustomerMaxSearchResults = 1;
                    this.TemplateRead = PrintPost.UserAccess.None;
                    this.TemplateSaveNew = PrintPost.UserAccess.None;
                    this.TemplateSaveChanges = PrintPost.UserAccess.None;
                    this.TemplateDelete = PrintPost.UserAccess.None;
                    this.OrderRead = PrintPost.UserAccess.None;
                    this.OrderSaveNew = PrintPost.UserAccess.None;
                    this.OrderSaveChanges = PrintPost.UserAccess.None;
                    this.OrderDelete = PrintPost.UserAccess.None;
                    this.OrderMaxSearchResults = 1;
                    this.BillRead = PrintPost.UserAccess.None;
                    this.BillSaveNew = PrintPost.UserAccess.None;
                    this.BillSaveChanges = PrintPost.UserAccess.None;
                    this.BillDelete = PrintPost.UserAccess.None;
                    this.BillMaxSearchResults = 1;
                    this.PaymentRead = PrintPost.UserAccess.None;
                    this.PaymentSaveNew = PrintPost.UserAccess.None;
                    this.PaymentSaveChanges = PrintPost.UserAccess.None;
                    this.PaymentDelete = PrintPost.UserAccess.None;
                    this.PaymentMaxSearchResults = 1;
                    this.VerificationRead = PrintPost.UserAccess.None;
                    this.VerificationSaveNew = PrintPost.UserAccess.None;
                    this.VerificationSaveChanges = PrintPost.UserAccess.None;
                    this.VerificationDelete = PrintPost.UserAccess.None;
                    this.CompanyRead = PrintPost.UserAccess.None;
                    this.CompanySaveNew = PrintPost.UserAccess.None;
                    this.CompanySaveChanges = PrintPost.UserAccess.None;
                    this.CompanyDelete = PrintPost.UserAccess.None;
                    this.TicketRead = PrintPost.UserAccess.None;
                    this.TicketSaveNew = PrintPost.UserAccess.None;
                    this.TicketSaveChanges = PrintPost.UserAccess.None;
                    this.TicketDelete = PrintPost.UserAccess.None;
                    this.DocumentRead = PrintPost.UserAccess.None;
                    this.DocumentSaveNew = PrintPost.UserAccess.None;
                    this.DocumentSaveChanges = PrintPost.UserAccess.None;
                    this.DocumentDelete = PrintPost.UserAccess.None;
                    this.DocumentMaxSearchResults = 1;
                    this.OfferRead = PrintPost.UserAccess.None;
                    this.OfferSaveNew = PrintPost.UserAccess.None;
                    this.OfferSaveChanges = PrintPost.UserAccess.None;
                    this.OfferDelete = PrintPost.UserAccess.None;
                    this.OfferMaxSearchResults = 1;
                    // The feature switches and the Log flags after them all start off. The Log
                    // names follow the SqlTransactionType members Select through MultiDelete, then
                    // add export, print and email.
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
                /// Copy overwrites every member set in the constructor with the value from copy, in
                /// the same grouping. The receiver ends up equal to the source but remains its own
                /// object, so changing one's access level later does not affect the other. A null
                /// argument fails with a NullReferenceException on the first read, before anything
                /// is assigned. A member added to the class needs a line both here and in the
                /// constructor; otherwise it keeps its previous value after Copy.
                /// </summary>
                public void Copy(PrintPost.Users2 copy)
                {
                    this.UserName = copy.UserName;
                    this.FullName = copy.FullName;
                    // The password is carried over exactly as the source holds it, with no
                    // transformation.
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
            /// Pairs a day count with a name. A new instance has 0 days and an empty name, and Copy
            /// replaces both from another instance. Days is a short, so it can hold at most 32767;
            /// a larger value must be rejected or clamped before it is assigned.
            /// </summary>
            private class Terms
            {
                // Fields
                public short Days;
                public string Name;

                // Methods
                public Terms()
                {
                    this.Days = 0;
                    this.Name = "";
                }

                public void Copy(PrintPost.Terms copy)
                {
                    this.Days = copy.Days;
                    this.Name = copy.Name;
                }
            }

            /// <summary>
            /// Holds a unit's name and abbreviation. Both start as the same empty string, and Copy
            /// replaces both.
            /// </summary>
            private class Units
            {
                // Fields
                public string Abbreviation;
                public string Name;

                // Methods
                public Units()
                {
                    string str= "";
                    this.Name = str;
                    this.Abbreviation = str;
                }

                public void Copy(PrintPost.Units copy)
                {
                    this.Name = copy.Name;
                    this.Abbreviation = copy.Abbreviation;
                }
            }

        /// <summary>
        /// Unlike the private data classes around it, Currencies is public, so code outside
        /// PrintPost can create it as PrintPost.Currencies and call Copy on it.
        /// </summary>
        public class Currencies
        {
            // Fields
            public string Abbreviation;
            public bool Default;
            public bool Divider;
            /// <summary>
            /// Decimals is a short and defaults to 2 in the constructor.
            /// </summary>
            public short Decimals;
            public string International;
            public double Ignore;
            public string Name;
            public double Redebit;
            public double Round;
            public bool RoundUp;
            public bool RoundDown;
            public string StringDivider;
            public bool Suffix;
            public bool UseInternational;
            public bool UseAbbreviation;

            // Methods
            public Currencies()
            {
                // A new currency gets these defaults: abbreviation shown as a suffix, 2 decimals,
                // a Round value of 1.0, rounding up and down both off, and divider off with a
                // single space as its string. UseAbbreviation is on and UseInternational is off,
                // so the two flags start in opposite states. Ignore and Redebit both start at 0.0.
                string str= "";
                this.International = str;
                this.Name = str;
                this.Abbreviation = str;
                this.Suffix = true;
                this.Decimals = 2;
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
            /// Copies all fifteen fields declared above. The assignments follow the constructor's
            /// order rather than the declaration order, so compare against the constructor when
            /// adding a field.
            /// </summary>
            public void Copy(PrintPost.Currencies copy)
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
            /// A named VAT rate. Percentage is a float, so a value such as 12.5 is stored exactly,
            /// while a value such as 0.1 is held only approximately. A new instance has an empty
            /// name and 0.
            /// </summary>
            private class Vats
            {
                // Fields
                public string Name;
                public float Percentage;

                // Methods
                public Vats()
                {
                    this.Name = "";
                    this.Percentage = 0f;
                }

                public void Copy(PrintPost.Vats copy)
                {
                    this.Name = copy.Name;
                    this.Percentage = copy.Percentage;
                }
            }

            /// <summary>
            /// Holds only a name. It starts empty, and Copy replaces it.
            /// </summary>
            private class PriceGroup
            {
                // Fields
                public string Name;

                // Methods
                public PriceGroup()
                {
                    this.Name = "";
                }

                public void Copy(PrintPost.PriceGroup copy)
                {
                    this.Name = copy.Name;
                }
            }

            /// <summary>
            /// Settings for one database connection, with string, boolean and short fields. Copy
            /// transfers all ten of them, including Username and Password.
            /// </summary>
            private class DatabaseConnections
            {
                // Fields
                public string DataSource;
                public string FileName;
                public short ConnectTimeOut;
                public bool IntegratedSecurity;
                public string Name;
                public string Password;
                public bool UserInstance;
                public string Username;
                public bool WindowsAuthentication;
                public bool UseUserForSQLAuth;

                // Methods
                public DatabaseConnections()
                {
                    // A new connection has empty name, file, data source and credentials. Windows
                    // authentication, integrated security, user instance and UseUserForSQLAuth all
                    // start true, and ConnectTimeOut starts at 30. It is a short like the other
                    // numeric settings in this file.
                    string str= "";
                    this.Name = str;
                    this.FileName = str;
                    this.DataSource = str;
                    this.WindowsAuthentication = true;
                    this.Username = str;
                    this.Password = str;
                    this.IntegratedSecurity = true;
                    this.UserInstance = true;
                    this.ConnectTimeOut = 30;
                    this.UseUserForSQLAuth = true;
                }

                /// <summary>
                /// Copies the ten members in the same order the constructor sets them.
                /// </summary>
                public void Copy(PrintPost.DatabaseConnections copy)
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
            /// Currency here is a plain string, not a Currencies object. Copy therefore copies only
            /// the text, and no currency settings travel with a country.
            /// </summary>
            private class Countries
            {
                // Fields
                public string Name;
                public string Currency;

                // Methods
                public Countries()
                {
                    string str= "";
                    this.Name = str;
                    this.Currency = str;
                }

                public void Copy(PrintPost.Countries copy)
                {
                    this.Name = copy.Name;
                    this.Currency = copy.Currency;
                }
            }

            /// <summary>
            /// Describes one backup job: what to include, where to write it, how often, and whether
            /// to overwrite.
            /// </summary>
            private class Backups
            {
                // Fields
                public bool Database;
                public short DatabaseNumber;
                public string Folder;
                public short Frequency;
                public short Message;
                public string Name;
                public bool Overwrite;
                public bool Settings;
                public bool Users;

                // Methods
                public Backups()
                {
                    // A new job includes nothing, because Database, Settings and Users are all
                    // false. Its folder and name are empty, Overwrite is false, and Frequency,
                    // Message and DatabaseNumber are 0. All three numeric members are shorts.
                    string str= "";
                    this.Name = str;
                    this.Folder = str;
                    this.Frequency = 0;
                    this.Overwrite = false;
                    this.Message = 0;
                    this.Database = false;
                    this.Settings = false;
                    this.Users = false;
                    this.DatabaseNumber = 0;
                }

                /// <summary>
                /// Copy transfers all nine members, so a copied job has the same folder and the
                /// same include flags as its source.
                /// </summary>
                public void Copy(PrintPost.Backups copy)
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
            /// Holds a single name. It defaults to empty, and Copy replaces it.
            /// </summary>
            private class Titles
            {
                // Fields
                public string Name;

                // Methods
                public Titles()
                {
                    this.Name = "";
                }

                public void Copy(PrintPost.Titles copy)
                {
                    this.Name = copy.Name;
                }
            }

            /// <summary>
            /// Holds one float percentage. It defaults to 0, and Copy replaces it. Like the VAT
            /// rate, a decimal fraction such as 0.1 is stored only approximately.
            /// </summary>
            private class StandardDiscounts
            {
                // Fields
                public float Percent;

                // Methods
                public StandardDiscounts()
                {
                    this.Percent = 0f;
                }

                public void Copy(PrintPost.StandardDiscounts copy)
                {
                    this.Percent = copy.Percent;
                }
            }

            /// <summary>
            /// A short-backed enum with consecutive values 0 to 10. None is 0, so an unassigned
            /// field of this type reads as None. Casting a short outside 0–10 gives an unnamed
            /// value without any error, so check such values with Enum.IsDefined or a range test.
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

            /// <summary>
            /// Short-backed access levels. Full is declared first, but the values order them None 0
            /// &lt; Limited 1 &lt; Full 2, so a test such as level &gt;= Limited holds for both
            /// Limited and Full. Because None is 0, an unset UserAccess field means no access,
            /// which matches the defaults in Users2.
            /// </summary>
            public enum UserAccess : short
            {
                Full = 2,
                Limited = 1,
                None = 0
            }
        }
}
