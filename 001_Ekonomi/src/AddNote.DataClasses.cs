/*
 * Holds the small value classes and enums that the AddNote form uses for users, payment terms,
 * units, currencies, VAT rates, price groups, database connections, countries, backups, titles and
 * discounts. Each class follows one pattern: the constructor sets every field it assigns to a
 * fixed default, and Copy overwrites the receiving instance field by field from another instance.
 * Because Copy changes the existing object, any other reference to that object sees the new
 * values. The two Int16-backed enums classify SQL operations and rate a user's access to each kind
 * of record.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Net.Mail;

using Ekonomi;


namespace Ekonomi
{
    public partial class AddNote : Form
    {

        private partial class Users2
        {
            /// <summary>
            /// Starts a user with nothing allowed: no name or password, not an admin, every
            /// Read/SaveNew/SaveChanges/Delete right set to UserAccess.None, every feature flag
            /// false and every Log flag false. Code that builds a user from scratch must grant
            /// rights explicitly, because none are on by default.
            /// </summary>
            public Users2()
            {
                // A single empty string is shared by the three text fields so they start non-null,
                // and string methods can be called on them before anything is loaded.
                String s = "";

                UserName = s;
                FullName = s;
                Password = s;
                Admin = false;

                PasswordCriteria = 0;

                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;

                // Customer, Order, Bill, Payment, Document and Offer each start with a search cap
                // of 1. Template, Verification, Company and Ticket have no MaxSearchResults
                // assigned in this constructor.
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



                // Feature permissions such as printing, settings, backup, export and e-mail are
                // plain booleans rather than UserAccess levels, so each one is either granted or
                // denied.
                Print = false;
                Settings = false;
                Backup = false;
                BackupRemote = false;
                PrintTemplate = false;
                MassUpdate = false;
                Export = false;
                Email = false;
                ChangePassword = false;


                // The Log flags come in single/multi pairs for select, update, insert and delete,
                // plus single flags for export, print and email, and all of them start off.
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
            /// Assigns the members in the same groups and order as the constructor, including
            /// Password and Admin, so the receiver ends up as a full duplicate of the source's
            /// settings. Passing null throws a NullReferenceException on the first read. A member
            /// added to Users2 has to be added here as well, or a copied user keeps its old value
            /// for that member.
            /// </summary>
            public void Copy(Users2 copy)
            //Om användarens konfigurationer ska kopieras ifrån.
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
        /// Stores a payment term as a name and a number of days. Days is Int16, so it holds values
        /// up to 32767, and it starts at 0.
        /// </summary>
        private class Terms
        {
            public Int16 Days;
            public String Name;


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





        /// <summary>
        /// Stores a unit as a full name and an abbreviation, and both start as empty strings.
        /// </summary>
        private class Units
        {
            public String Name;
            public String Abbreviation;


            public Units()
            {
                String s = "";

                Name = s;
                Abbreviation = s;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }





        /// <summary>
        /// Holds the display and rounding settings for one currency. Unlike the other data classes
        /// in this form, it is public, so code outside AddNote can create and copy it.
        /// </summary>
        public class Currencies
        {
            public String International;
            public String Name;
            public String Abbreviation;
            public Boolean Suffix;
            public Int16 Decimals;
            public Double Round;
            public Boolean RoundUp;
            public Boolean RoundDown;
            public Boolean Default;
            public Boolean Divider;
            public String StringDivider;
            public Boolean UseInternational;
            public Boolean UseAbbreviation;

            public Double Ignore;
            public Double Redebit;


            /// <summary>
            /// The defaults are the abbreviation written as a suffix, 2 decimals, Round = 1, a
            /// single space as StringDivider, and neither rounding direction forced. Ignore and
            /// Redebit start at 0, and Default starts false, so a new currency is not the default
            /// one until that is set.
            /// </summary>
            public Currencies()
            {
                String s = "";

                International = s;
                Name = s;
                Abbreviation = s;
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
            /// Copies all fifteen fields, including Default. After copying, two currencies can both
            /// have Default set to true unless the caller clears one of them.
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
        /// Pairs a VAT name with its percentage as a Single, and the percentage starts at 0.
        /// </summary>
        private class Vats
        {
            public String Name;
            public Single Percentage;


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
        /// Holds only a price group's name, which starts empty.
        /// </summary>
        private class PriceGroup
        {
            public String Name;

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
        /// Holds the settings for one SQL connection profile, including the SQL login name and
        /// password as plain strings.
        /// </summary>
        private class DatabaseConnections
        {
            public String Name;
            public String FileName;
            public String DataSource;
            public Boolean WindowsAuthentication;
            public String Username;
            public String Password;
            public Boolean IntegratedSecurity;
            public Boolean UserInstance;
            public Int16 ConnectTimeOut;
            public Boolean UseUserForSQLAuth;


            /// <summary>
            /// A new profile starts with Windows authentication, integrated security and user
            /// instance turned on, a connect timeout of 30 and UseUserForSQLAuth true. Username and
            /// Password start empty, so SQL authentication has no credentials until they are filled
            /// in.
            /// </summary>
            public DatabaseConnections()
            {
                String s = "";

                Name = s;
                FileName = s;
                DataSource = s;
                WindowsAuthentication = true;
                Username = s;
                Password = s;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies the password along with the other settings, so the copy can connect exactly
            /// as the source profile does.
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
        /// Stores a country name and its currency as a plain string, not as a reference to a
        /// Currencies object.
        /// </summary>
        private class Countries
        {
            public String Name;
            public String Currency;


            public Countries()
            {
                String s = "";

                Name = s;
                Currency = s;
            }
            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }





        /// <summary>
        /// Describes one backup job. Frequency, Message and DatabaseNumber are Int16 values that
        /// start at 0, and the Overwrite, Database, Settings and Users flags all start false, so a
        /// new job selects nothing to back up.
        /// </summary>
        private class Backups
        {
            public String Name;
            public String Folder;
            public Int16 Frequency;
            public Boolean Overwrite;
            public Int16 Message;
            public Boolean Database;
            public Boolean Settings;
            public Boolean Users;
            public Int16 DatabaseNumber;

            public Backups()
            {
                String s = "";

                Name = s;
                Folder = s;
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





        /// <summary>
        /// Holds only a title's name, which starts empty.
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
        /// Holds one standard discount percentage as a Single, which starts at 0.
        /// </summary>
        private class StandardDiscounts
        {
            public Single Percent;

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
        /// Each member has an explicit Int16 value from 0 to 10, so stored or compared numbers stay
        /// the same even if the members are reordered. Select, update, insert and delete each have
        /// a single and a multi form, and the last two values combine a select with an export or a
        /// print.
        /// </summary>
        private enum SqlTransactionType : Int16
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
        /// The values are implicit, so None = 0, Limited = 1 and Full = 2. Because None is 0,
        /// default(UserAccess) and any access field that is never assigned read as None. Reordering
        /// or inserting members would change the numbers behind existing values.
        /// </summary>
        public enum UserAccess : Int16
        {
            None,
            Limited,
            Full,
        }
    }
}
