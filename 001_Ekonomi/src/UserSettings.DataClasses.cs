/*
 * Holds the settings form's record types and its user-file save path. Each nested class stores one
 * kind of setting (users and their access rights, payment terms, units, currencies, VAT rates,
 * price groups, database connections, countries, backups, titles, discounts). Each class sets its
 * defaults in its constructor and has a Copy method that overwrites its fields from another
 * instance. SaveUsers2 reads the form's user2, databaseConnection and backup arrays and writes
 * them, in that order, to the binary file named by GetUsersFileName. It retries a failed attempt
 * up to ten times. The OK button and Dispose are the entry points that trigger saving.
 */
using System;
using System.IO;
using System.Threading;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class UserSettings : System.Windows.Forms.Form // För sparningsprocedurer, se Dispose()
    {
        /// <summary>
        /// Pairs a stored name with a display name; both start as empty strings rather than null.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                // One empty-string local is shared by both fields, so a fresh instance never holds
                // null and string calls on it do not throw.
                string strEmpty = "";
                this.Name = strEmpty;
                this.ShowName = strEmpty;
            }
        }
        /// <summary>
        /// A named two-dimensional size held as doubles; a new instance is 0 by 0 with an empty
        /// name.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                X = 0;
                Y = 0;
                Name = "";
            }
            /// <summary>
            /// Overwrites this instance field by field from the argument. A null argument throws
            /// NullReferenceException before any field changes. Strings are immutable in .NET, so
            /// sharing the Name reference with the source is harmless.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }
        /// <summary>
        /// Older user record: the rights are plain numbers and flags, not the UserAccess enum that
        /// Users2 uses.
        /// </summary>
        private class Users
        {
            public string Name;
            public string Password;
            /// <summary>
            /// The short rights default to 0 in the constructor; nothing shown gives other values a
            /// meaning, so keep them as numbers.
            /// </summary>
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;

            public Users()
            {
                // Obs! Om Var Int User ändras så måste sökfunktionen kollas både i klassen Users, rutinen för att spara till fil och rutinen för att läsa från fil.
                string strEmpty = "";
                this.Name = strEmpty;
                this.Password = strEmpty;
                this.Administrator = 0;
                this.Customer = 0;
                this.Product = 0;
                this.Order = 0;
                this.Bill = 0;
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
            }
            /// <summary>
            /// Copies every declared field. The assignment order (Customer before Administrator)
            /// has no effect, because each target field is written only once.
            /// </summary>
            public void Copy(Users copy)
            {
                // Obs! Om Var Int User ändras så måste sökfunktionen kollas både i klassen Users, rutinen för att spara till fil och rutinen för att läsa från fil.
                this.Name = copy.Name;
                this.Password = copy.Password;
                this.Customer = copy.Customer;
                this.Administrator = copy.Administrator;
                this.Product = copy.Product;
                this.Order = copy.Order;
                this.Bill = copy.Bill;
                this.Print = copy.Print;
                this.Settings = copy.Settings;
                this.Backup = copy.Backup;
            }
        }
        /// <summary>
        /// Newer user record. SaveUsers2 writes these records to disk. Each business area has four
        /// UserAccess levels (read, save new, save changes, delete), and some areas also have a
        /// search-result limit. The boolean flags that follow cover printing, settings, backups,
        /// and the Log switches.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            /// <summary>
            /// A short, but SaveUsers2 turns it into text with ToString before encrypting it, so it
            /// is stored as decimal digits.
            /// </summary>
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// An int limit that the constructor sets to 1; the Order, Bill, Payment, Document and
            /// Offer limits follow the same pattern.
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
            /// A new user starts with no access in any area, every flag false, and each
            /// search-result limit at 1. Access has to be granted explicitly after creation.
            /// </summary>
            public Users2()
            {
                // Obs! Om Var Int User ändras så måste sökfunktionen kollas både i klassen Users, rutinen för att spara till fil och rutinen för att läsa från fil.
                string strEmpty = "";
                this.UserName = strEmpty;
                this.FullName = strEmpty;
                this.Password = strEmpty;
                this.Admin = false;
                this.PasswordCriteria = 0;
                // UserAccess.None has the numeric value 0, so when saved this field is written as
                // the encrypted text "0".
                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = UserAccess.None;
                this.TemplateSaveNew = UserAccess.None;
                this.TemplateSaveChanges = UserAccess.None;
                this.TemplateDelete = UserAccess.None;
                this.OrderRead = UserAccess.None;
                this.OrderSaveNew = UserAccess.None;
                this.OrderSaveChanges = UserAccess.None;
                this.OrderDelete = UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = UserAccess.None;
                this.BillSaveNew = UserAccess.None;
                this.BillSaveChanges = UserAccess.None;
                this.BillDelete = UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = UserAccess.None;
                this.PaymentSaveNew = UserAccess.None;
                this.PaymentSaveChanges = UserAccess.None;
                this.PaymentDelete = UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = UserAccess.None;
                this.VerificationSaveNew = UserAccess.None;
                this.VerificationSaveChanges = UserAccess.None;
                this.VerificationDelete = UserAccess.None;
                this.CompanyRead = UserAccess.None;
                this.CompanySaveNew = UserAccess.None;
                this.CompanySaveChanges = UserAccess.None;
                this.CompanyDelete = UserAccess.None;
                this.TicketRead = UserAccess.None;
                this.TicketSaveNew = UserAccess.None;
                this.TicketSaveChanges = UserAccess.None;
                this.TicketDelete = UserAccess.None;
                this.DocumentRead = UserAccess.None;
                this.DocumentSaveNew = UserAccess.None;
                this.DocumentSaveChanges = UserAccess.None;
                this.DocumentDelete = UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = UserAccess.None;
                this.OfferSaveNew = UserAccess.None;
                this.OfferSaveChanges = UserAccess.None;
                this.OfferDelete = UserAccess.None;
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
            /// Overwrites this record from another Users2 one field at a time. A null argument
            /// throws. A field added to the class needs a matching line here, in the constructor,
            /// and in SaveUsers2 if it is to be saved.
            /// </summary>
            public void Copy(Users2 copy)
            {
                // Obs! Om Var Int User ändras så måste sökfunktionen kollas både i klassen Users, rutinen för att spara till fil och rutinen för att läsa från fil.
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
        /// A named payment term measured in whole days as a short; a new term is 0 days with an
        /// empty name.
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
            public void Copy(Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }
        /// <summary>
        /// A unit's full name and its abbreviation, both starting empty.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string strEmpty = "";
                this.Name = strEmpty;
                this.Abbreviation = strEmpty;
            }
            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }
        /// <summary>
        /// This is the only data class here declared public, so code outside UserSettings can
        /// create and copy Currencies values.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            /// <summary>
            /// Defaults to true in the constructor; the other display switches default to false
            /// except UseAbbreviation.
            /// </summary>
            public bool Suffix;
            /// <summary>
            /// Defaults to 2 decimals; a short, so it holds values up to 32767.
            /// </summary>
            public short Decimals;
            /// <summary>
            /// A double that defaults to 1, while RoundUp and RoundDown both default to false.
            /// </summary>
            public double Round;
            public bool RoundUp;
            public bool RoundDown;
            public bool Default;
            public bool Divider;
            /// <summary>
            /// Defaults to a single space and is kept together with the Divider flag, which
            /// defaults to false.
            /// </summary>
            public string StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            /// <summary>
            /// Ignore and Redebit are doubles that both start at 0.
            /// </summary>
            public double Ignore;
            public double Redebit;

            public Currencies()
            {
                string strEmpty = "";
                this.International = strEmpty;
                this.Name = strEmpty;
                this.Abbreviation = strEmpty;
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
                // Obs! Om något funktionsoberoende Var Int tillkommer eller något annat ändras så måste alla rader för denna klassen kollas igenom. 
                // Detta inkluderar funktionen som läser från fil och funktionen som sparar till fil.
                this.Ignore = 0;
                this.Redebit = 0;
            }
            /// <summary>
            /// Copies the fields one by one, including the Default flag. Copying the settings of a
            /// default currency therefore also carries its default status to the target.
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
        /// A named VAT rate stored as a float percentage, starting at 0.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;
            public Vats()
            {
                this.Name = "";
                this.Percentage = 0F;
            }
            public void Copy(Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }
        /// <summary>
        /// A price group carries only a name, which starts empty.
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
        /// A stored set of database connection details. SaveUsers2 writes some of these fields to
        /// the user file.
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
            /// <summary>
            /// A short number of seconds that defaults to 30; SaveUsers2 writes it as decimal text.
            /// </summary>
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// A new connection defaults to WindowsAuthentication, IntegratedSecurity, UserInstance
            /// and UseUserForSQLAuth all true, with empty credentials and a 30-second timeout.
            /// </summary>
            public DatabaseConnections()
            {
                string strEmpty = "";
                this.Name = strEmpty;
                this.FileName = strEmpty;
                this.DataSource = strEmpty;
                this.WindowsAuthentication = true;
                this.Username = strEmpty;
                this.Password = strEmpty;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }
            /// <summary>
            /// Overwrites every field from the source, including the Username and Password strings;
            /// a null source throws.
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
        /// A country name paired with a currency string; the code here does not link that string to
        /// any Currencies entry.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string strEmpty = "";
                this.Name = strEmpty;
                this.Currency = strEmpty;
            }
            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }
        /// <summary>
        /// One backup job. SaveUsers2 writes all nine of its fields, in declaration order.
        /// </summary>
        private class Backups
        {
            public string Name;
            public string Folder;
            public short Frequency; // 0 Aldrig, 1 Daglig, 2 Veckovis, 3 Månadsvis, 4 Delvis, 5 Vissa dagar
            public bool Overwrite; // Ska nya ersätta/skriva över gammal
            /// <summary>
            /// A short that starts at 0; it is saved as decimal text like Frequency and
            /// DatabaseNumber.
            /// </summary>
            public short Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public short DatabaseNumber;

            /// <summary>
            /// A new backup job has Frequency 0 and no content flags set, so Database, Settings and
            /// Users are all false.
            /// </summary>
            public Backups()
            {
                string strEmpty = "";
                this.Name = strEmpty;
                this.Folder = strEmpty;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }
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
        /// A title entry made of a name only, starting empty.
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
        /// A discount held only as a float percentage, starting at 0.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;
            public StandardDiscounts()
            {
                this.Percent = 0F;
            }
            public void Copy(StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Uses short as the underlying type, with values 0 through 10. The Multi variants sit
        /// directly after their single-row operation (Select 1, MultiSelect 2, and so on).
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
        /// Access level for a Users2 right, stored as a short. SaveUsers2 writes the numeric value
        /// (0, 1 or 2) as text, so renumbering these members would change what existing saved files
        /// mean.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2,
        }

        /// <summary>
        /// Dispose saves the settings, then releases resources. The parameter is the standard
        /// disposing flag: true for an explicit Dispose, false when called from a finalizer.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool VB_Yes)
        {
            // The save runs only on the explicit path. From a finalizer, managed objects such as
            // arrays and the timer may already be finalized, so only the base class is told to
            // clean up.
            if (VB_Yes)
            {
                // SaveAll runs before base.Dispose so the form's fields and controls are still
                // intact while it reads them. If SaveAll throws, the finally blocks still run and
                // the exception then propagates to the caller.
                try
                {
                    this.SaveAll();
                }
                finally
                {
                    // The nested finally means timerWait is disposed even if base.Dispose(true)
                    // throws.
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        this.timerWait.Dispose();
                    }
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Writes the user file and returns true on success. If ten attempts all fail it returns
        /// false, with about two seconds of blocking sleep after each failure. Any exception counts
        /// as a failure, not only I/O errors, so a null array also causes retries.
        /// </summary>
        bool SaveUsers2()
        {
            int retry = 0;
            FileStream file = null;
            BinaryWriter writetotext;
            short tempShort;
            string text;

            // The form caption is saved so it can be restored after the retry loop has added a
            // status suffix to it.
            text = Text;

            while (retry < 10)
            {
                try
                {
                    // FileMode.Create truncates an existing file to zero length. If an attempt
                    // fails partway through, the file holds only what was written before the
                    // failure until a later attempt rewrites it from the start.
                    file = new FileStream(GetUsersFileName(), FileMode.Create); // Create file if don't exist
                    writetotext = new BinaryWriter(file);

                    {
                        // withBlock is just another name for the writer; every Write below goes to
                        // the same stream in sequence, so the order of the calls is the file
                        // format.
                        var withBlock = writetotext;
                        // BinaryWriter.Write(string) writes a length prefix and then the text, so
                        // a reader must read strings back in this same order. The file starts with
                        // this marker, followed by the user count.
                        withBlock.Write("Users");
                        int tempInt = this.user2.Length;
                        // Counts are written as plain decimal text, not passed through
                        // EnCryptString. For example, three users give the text "3" after the
                        // "Users" marker.
                        withBlock.Write(tempInt.ToString());
                        // The bound is Length - 1 inclusive, so an empty array writes the count
                        // "0" and no records. Each user record written here has 44 values: five
                        // identity values, then the Customer through Ticket rights, then the
                        // Print, Settings and Backup flags.
                        for (int tempForVarUser = 0, loopTo = this.user2.Length - 1; tempForVarUser <= loopTo; tempForVarUser++)
                        {
                            withBlock.Write(this.EnCryptString(this.user2[tempForVarUser].UserName));
                            withBlock.Write(this.EnCryptString(this.user2[tempForVarUser].FullName));
                            withBlock.Write(this.EnCryptString(this.user2[tempForVarUser].Password));
                            // The short is turned into text before encryption, so a criteria value
                            // of 3 becomes the encrypted text "3".
                            withBlock.Write(this.EnCryptString(this.user2[tempForVarUser].PasswordCriteria.ToString()));
                            withBlock.Write(this.EnCryptBool(this.user2[tempForVarUser].Admin));
                            // Convert.ToInt16 on the enum yields its underlying value; for
                            // example, UserAccess.Full becomes 2 and is written as the encrypted
                            // text "2".
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].CustomerRead);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].CustomerSaveNew);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].CustomerSaveChanges);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].CustomerDelete);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            // tempInt is reused here: the user count it held has already been
                            // written, so overwriting it with the search limit loses nothing.
                            tempInt = this.user2[tempForVarUser].CustomerMaxSearchResults;
                            withBlock.Write(this.EnCryptString(tempInt.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].TemplateRead);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].TemplateSaveNew);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].TemplateSaveChanges);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].TemplateDelete);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].OrderRead);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].OrderSaveNew);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].OrderSaveChanges);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].OrderDelete);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempInt = this.user2[tempForVarUser].OrderMaxSearchResults;
                            withBlock.Write(this.EnCryptString(tempInt.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].BillRead);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].BillSaveNew);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].BillSaveChanges);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].BillDelete);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempInt = this.user2[tempForVarUser].BillMaxSearchResults;
                            withBlock.Write(this.EnCryptString(tempInt.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].PaymentRead);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].PaymentSaveNew);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].PaymentSaveChanges);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].PaymentDelete);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempInt = this.user2[tempForVarUser].PaymentMaxSearchResults;
                            withBlock.Write(this.EnCryptString(tempInt.ToString()));
                            // The Verification, Company and Ticket groups have no search-limit
                            // field, so each writes exactly four values.
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].VerificationRead);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].VerificationSaveNew);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].VerificationSaveChanges);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].VerificationDelete);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].CompanyRead);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].CompanySaveNew);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].CompanySaveChanges);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].CompanyDelete);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].TicketRead);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].TicketSaveNew);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].TicketSaveChanges);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            tempShort = System.Convert.ToInt16(this.user2[tempForVarUser].TicketDelete);
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            // Three EnCryptBool values end each user record; the next Write after
                            // the loop starts the connection section.
                            withBlock.Write(this.EnCryptBool(this.user2[tempForVarUser].Print));
                            withBlock.Write(this.EnCryptBool(this.user2[tempForVarUser].Settings));
                            withBlock.Write(this.EnCryptBool(this.user2[tempForVarUser].Backup));
                        }

                        // The connection section follows right after the last user record. It has
                        // its own plain-text count, then six values for each connection: Name,
                        // FileName, DataSource, IntegratedSecurity, UserInstance and
                        // ConnectTimeOut.
                        tempInt = this.databaseConnection.Length;
                        withBlock.Write(tempInt.ToString());
                        for (int tempForVar1 = 0, loopTo1 = this.databaseConnection.Length - 1; tempForVar1 <= loopTo1; tempForVar1++)
                        {
                            withBlock.Write(this.EnCryptString(this.databaseConnection[tempForVar1].Name));
                            withBlock.Write(this.EnCryptString(this.databaseConnection[tempForVar1].FileName));
                            withBlock.Write(this.EnCryptString(this.databaseConnection[tempForVar1].DataSource));
                            withBlock.Write(this.EnCryptBool(this.databaseConnection[tempForVar1].IntegratedSecurity));
                            withBlock.Write(this.EnCryptBool(this.databaseConnection[tempForVar1].UserInstance));
                            // ConnectTimeOut is already a short, so no conversion is needed before
                            // turning it into text; the default of 30 is written as the encrypted
                            // text "30".
                            tempShort = this.databaseConnection[tempForVar1].ConnectTimeOut;
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                        }

                        // The backup section comes last: a plain-text count, then nine values per
                        // job in the order Name, Folder, Frequency, Overwrite, Message, Database,
                        // Settings, Users, DatabaseNumber.
                        tempInt = this.backup.Length;
                        withBlock.Write(tempInt.ToString());
                        for (int tempForVar2 = 0, loopTo2 = this.backup.Length - 1; tempForVar2 <= loopTo2; tempForVar2++)
                        {
                            withBlock.Write(this.EnCryptString(this.backup[tempForVar2].Name));
                            withBlock.Write(this.EnCryptString(this.backup[tempForVar2].Folder));
                            tempShort = this.backup[tempForVar2].Frequency;
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            withBlock.Write(this.EnCryptBool(this.backup[tempForVar2].Overwrite));
                            tempShort = this.backup[tempForVar2].Message;
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                            withBlock.Write(this.EnCryptBool(this.backup[tempForVar2].Database));
                            withBlock.Write(this.EnCryptBool(this.backup[tempForVar2].Settings));
                            withBlock.Write(this.EnCryptBool(this.backup[tempForVar2].Users));
                            tempShort = this.backup[tempForVar2].DatabaseNumber;
                            withBlock.Write(this.EnCryptString(tempShort.ToString()));
                        }
                    }
                    // Closing the FileStream flushes its buffer to disk and releases the handle,
                    // so the next save or a reader can open the file. The caption is restored
                    // because an earlier failed attempt may have added the status suffix.
                    file.Close();
                    Text = text;
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // file is null if the very first FileStream constructor threw. The
                        // resulting NullReferenceException is swallowed here. On later attempts
                        // file may still refer to an earlier stream, and closing an already closed
                        // FileStream does not throw.
                        file.Close();
                    }
                    catch (Exception exx)
                    {
                    }
                    // The caption shows that saving is still in progress. Thread.Sleep blocks the
                    // calling thread for two seconds, so with ten failures a caller on the UI
                    // thread waits about twenty seconds.
                    Text = text + " (Sparar Användare...)";
                    Thread.Sleep(2000);
                }
                // The counter is reached only after a failure, because a successful attempt
                // returns from inside the try; the loop allows attempts 0 through 9.
                retry += 1;
            }

            // After the last failure the most recent stream, or null, is closed once more, and any
            // exception from that close is ignored.
            try
            {
                file.Close();
            }
            catch (Exception ex)
            {
            }
            // The original caption is put back before reporting failure, so the status suffix does
            // not remain on the window.
            Text = text;
            return false;
        }
        /// <summary>
        /// The handler calls SaveUsers2 and discards its result, so this handler shows no message
        /// and takes no other action when all ten attempts fail.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.SaveUsers2();
        }
    }
}
