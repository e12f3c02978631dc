/*
 * Nested data classes for the SumFromList form hold users, payment terms, units, currencies, VAT
 * rates, price groups, database connections, countries, backups, titles and standard discounts,
 * along with two small enums. Each class keeps public fields with starting defaults and a Copy
 * method that overwrites the receiving instance field by field from another instance. This lets a
 * caller fill an existing object in place instead of swapping the reference. Every copied field is
 * a value type or an immutable string, so the two objects stay independent after Copy. Passing
 * null to any Copy throws NullReferenceException on its first read.
 */
using System;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Management;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Windows.Forms;
using ZXing;
using BarcodeLib;


namespace Ekonomi
{
    public partial class SumFromList : Form
    {

                                                              #region Classes

        #region Users

        private partial class Users2
        {
            /// <summary>
            /// Overwrites this user's name, full name, password, admin flag and every permission,
            /// limit and logging flag with the values from the given user. Because fields are
            /// assigned one at a time, the target object keeps its identity for anyone holding a
            /// reference to it.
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
                // The MaxSearchResults fields sit beside the read, save and delete flags for
                // customers, orders, bills, payments, documents and offers, and are copied
                // together with them.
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
                // Rights not tied to one record type, such as print, settings, backup, export,
                // email and password change, follow the per-record groups.
                this.Print = copy.Print;
                this.Settings = copy.Settings;
                this.Backup = copy.Backup;
                this.BackupRemote = copy.BackupRemote;
                this.PrintTemplate = copy.PrintTemplate;
                this.MassUpdate = copy.MassUpdate;
                this.Export = copy.Export;
                this.Email = copy.Email;
                this.ChangePassword = copy.ChangePassword;
                // The Log flags mirror the member names of SqlTransactionType below, from Select
                // through MultiDelete, plus separate flags for export, print and email.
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

        #endregion

        #region Terms
        /// <summary>
        /// A payment term is a named number of days.
        /// </summary>
        private class Terms
        {
            /// <summary>
            /// Int16 limits Days to the range -32768 to 32767, and it starts at 0.
            /// </summary>
            public Int16 Days = 0;
            public string Name = "";

            /// <summary>
            /// Copies both fields, so afterwards this term equals the source term.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }
        #endregion

        #region Units
        /// <summary>
        /// A unit of measure with a full name and a short form; both start as empty strings rather
        /// than null.
        /// </summary>
        private class Units
        {
            public string Name = "";
            public string Abbreviation = "";

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }
        #endregion

        #region Currencies

        /// <summary>
        /// Unlike the other nested classes, this one is public, so code outside the form can create
        /// and copy currency settings.
        /// </summary>
        public class Currencies
        {
            public string International = "";
            public string Name = "";
            public string Abbreviation = "";
            /// <summary>
            /// Suffix starts true and Decimals starts at 2, so a new currency gets these values
            /// until they are set.
            /// </summary>
            public bool Suffix = true;
            public Int16 Decimals = 2;
            public bool Default = false;
            /// <summary>
            /// Round starts at 1, and RoundUp and RoundDown both start false. They are separate
            /// fields, so each one is set on its own.
            /// </summary>
            public double Round = 1;
            public bool RoundUp = false;
            public bool RoundDown = false;
            public bool Divider = false;
            /// <summary>
            /// StringDivider defaults to a single space and sits beside the Divider flag, which
            /// starts false.
            /// </summary>
            public string StringDivider = " ";
            public bool UseInternational = false;
            public bool UseAbbreviation = true;
            /// <summary>
            /// Ignore and Redebit are doubles that start at 0. Like every other field, Copy carries
            /// them over unchanged.
            /// </summary>
            public double Ignore = 0;
            public double Redebit = 0;

            /// <summary>
            /// Copies all fifteen fields, including Default, so copying a default currency onto
            /// another instance marks that instance as default too.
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

        #endregion

        #region Vats

        /// <summary>
        /// A VAT entry pairs a name with a float percentage that starts at 0.
        /// </summary>
        private class Vats
        {
            public string Name = "";
            public float Percentage = 0;

            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        #endregion

        #region PriceGroup
        /// <summary>
        /// A price group holds only a name.
        /// </summary>
        private class PriceGroup
        {
            public string Name = "";
            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }
        #endregion

        #region Databases

        /// <summary>
        /// Stores the settings for one database connection: name, file name, data source,
        /// credentials and several boolean switches.
        /// </summary>
        private class DatabaseConnections
        {
            public string Name = "";
            public string FileName = "";
            public string DataSource = "";
            public bool WindowsAuthentication = true;
            public string Username = "";
            public string Password = "";
            /// <summary>
            /// WindowsAuthentication, IntegratedSecurity, UserInstance and UseUserForSQLAuth all
            /// start true, while Username and Password start empty.
            /// </summary>
            public bool IntegratedSecurity = true;
            public bool UserInstance = true;
            /// <summary>
            /// ConnectTimeOut is a short that starts at 30.
            /// </summary>
            public short ConnectTimeOut = 30;
            public bool UseUserForSQLAuth = true;

            /// <summary>
            /// Copies all ten fields, including the password string, so the target holds the same
            /// credentials as the source.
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

        #endregion

        #region Countries
        /// <summary>
        /// A country is a name plus a currency kept as a string, not as a reference to a Currencies
        /// object.
        /// </summary>
        private class Countries
        {
            public string Name = "";
            public string Currency = "";

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }
        #endregion

        #region Backups

        /// <summary>
        /// A backup job: name, target folder, numeric frequency and message settings, flags
        /// choosing database, settings and users, and a database number.
        /// </summary>
        private class Backups
        {
            public string Name = "";
            public string Folder = "";
            /// <summary>
            /// Frequency, Message and DatabaseNumber are shorts that start at 0. Overwrite and the
            /// three content flags start false.
            /// </summary>
            public short Frequency = 0;
            public bool Overwrite = false;
            public short Message = 0;
            public bool Database = false;
            public bool Settings = false;
            public bool Users = false;
            public short DatabaseNumber = 0;

            /// <summary>
            /// Copies all nine fields, so the target describes the same backup job as the source.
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

        #endregion

        #region Titles
        /// <summary>
        /// A title holds only a name.
        /// </summary>
        private class Titles
        {
            public string Name = "";
            public void Copy(Titles copy)
            {
                Name = copy.Name;
            }
        }
        #endregion

        #region StandardDiscounts
        /// <summary>
        /// A standard discount holds a single float percentage that starts at 0.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent = 0;
            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }
        #endregion

                              #endregion Classes

                            #region Storage Variables

        /// <summary>
        /// Backed by Int16, so a cast from a short gives a member directly. Casting a value outside
        /// 0 to 10 gives an unnamed value and does not throw.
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
            /// <summary>
            /// SelectAndExport and SelectAndPrint extend the list past MultiDelete with values 9
            /// and 10.
            /// </summary>
            SelectAndExport = 9,
            SelectAndPrint = 10
        }

        /// <summary>
        /// Three Int16-backed access levels: None is 0, Limited is 1 and Full is 2. Since the
        /// numbers rise with access, they can be compared numerically.
        /// </summary>
        public enum UserAccess : Int16
        {
            None = 0,
            Limited = 1,
            Full = 2
        }

        #endregion Storage Variables

    }
}
