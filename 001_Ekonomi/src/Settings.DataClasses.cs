/*
 * Holds the settings form's dispose logic and the small record types it uses: database table
 * names, document sizes, two user and permission layouts, payment terms, units, currencies, VAT
 * rates, price groups, database connection details, countries, backup jobs, titles, discounts,
 * machine fingerprints and OS details. Each record class sets every field to a default in its
 * constructor, so a fresh instance has no null strings. Most also have a Copy method that
 * overwrites this instance field by field from another. The two enums at the end, both stored as
 * short, list SQL operation kinds and the three user access levels.
 */
using System;
using System.Management;
using System.IO.Compression;
using System.Xml.Serialization;
using System.Security;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing.Imaging;

namespace Ekonomi
{
    public partial class Settings : Form
    {
        //dispose
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // True means the call came through the public Dispose(), so managed objects can still
            // be touched. False means the finalizer is running and other managed objects may
            // already be gone.
            if (disposing)
            {
                // The nested try/finally blocks make each later step run even if an earlier one
                // throws. If DisposeManagedResources() fails, the base form and timerWait are still disposed, and the
                // first exception still propagates.
                try
                {
                    // Runs first so the form's own resources are released while the base form is
                    // still intact.
                    this.DisposeManagedResources();
                }
                finally
                {
                    try
                    {
                        // Passing true lets the base form release its components and child
                        // controls. This happens before timerWait is disposed, and timerWait must
                        // be non-null by then or the cast-and-call throws a
                        // NullReferenceException.
                        base.Dispose(true);
                    }
                    finally
                    {
                        ((System.IDisposable)(this.timerWait)).Dispose();
                    }
                }
            }
            else
            {
                // The finalizer path skips DisposeManagedResources() and timerWait and leaves only the base class to
                // clean up.
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Pairs a table's Name with a ShowName. Both start empty, and there is no Copy method,
        /// unlike most records below.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            /// <summary>
            /// One shared empty string fills both fields, so neither is null until a caller assigns
            /// one.
            /// </summary>
            public MainDatabaseTables()
            {
                string s = "";
                this.Name = s;
                this.ShowName = s;
            }
        }

        /// <summary>
        /// A document size given as an X/Y pair of doubles plus a Name. This class attaches no unit
        /// to X and Y.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            /// <summary>
            /// Defaults to a 0 by 0 size with an empty name.
            /// </summary>
            public DocumentSize()
            {
                this.X = 0;
                this.Y = 0;
                this.Name = "";
            }

            /// <summary>
            /// Overwrites all three fields from copy, and afterwards the two instances share no
            /// mutable state. A null argument throws NullReferenceException before any field
            /// changes, because the first read dereferences it.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// The simpler user layout: name, password, five short-valued rights and three on/off
        /// rights.
        /// </summary>
        private class Users
        {
            public string Name;
            public string Password;
            /// <summary>
            /// Administrator, Customer, Product, Order and Bill are plain shorts, not UserAccess
            /// values. Nothing here limits their range, and every one defaults to 0.
            /// </summary>
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;

            /// <summary>
            /// A new user has empty name and password, every short right at 0 and every bool right
            /// off. A caller must set rights explicitly.
            /// </summary>
            public Users()
            {
                string s = "";
                this.Name = s;
                this.Password = s;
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
            /// Assigns all ten fields, with Customer before Administrator. The order has no effect
            /// because each assignment is independent. A null copy throws NullReferenceException on
            /// its first read.
            /// </summary>
            public void Copy(Users copy)
            {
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
        /// The detailed user layout. Each business area (customer, template, order, bill, payment,
        /// verification, company, ticket, document, offer) gets separate Read, SaveNew, SaveChanges
        /// and Delete levels as UserAccess. Some areas also get a MaxSearchResults cap. Separate
        /// bools cover single features and Log flags.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            /// <summary>
            /// A short with default 0. Its meaning is not fixed in this class.
            /// </summary>
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// Cap on customer search results. The constructor starts it at 1, as it does every
            /// other MaxSearchResults field, so a new user sees one hit per search until it is
            /// raised.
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
            /// Sets the most restrictive profile. Admin is false, every access field is
            /// UserAccess.None, every search cap is 1 and every feature and Log flag is false.
            /// Strings start empty, not null.
            /// </summary>
            public Users2()
            {
                string s = "";
                this.UserName = s;
                this.FullName = s;
                this.Password = s;
                this.Admin = false;
                this.PasswordCriteria = 0;
                // UserAccess.None is 0, the enum's default, so these lines state the value
                // explicitly rather than change it.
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
            /// Copies every field listed in the class in declaration order. A field added to the
            /// class must also be added here and to the constructor, or copies keep the target's
            /// old value without any error. A null copy throws NullReferenceException.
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
        /// A payment term: a Name and a day count.
        /// </summary>
        private class Terms
        {
            /// <summary>
            /// A short, so the field holds at most 32767 days. It defaults to 0.
            /// </summary>
            public short Days;
            public string Name;

            public Terms()
            {
                this.Days = 0;
                this.Name = "";
            }

            /// <summary>
            /// Overwrites Days and Name from copy. A null copy throws NullReferenceException.
            /// </summary>
            public void Copy(Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// A unit of measure with a full Name and an Abbreviation, both empty by default.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string s = "";
                this.Name = s;
                this.Abbreviation = s;
            }

            /// <summary>
            /// Copies both strings, which are immutable, so later edits to either instance never
            /// show in the other.
            /// </summary>
            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Currency display and rounding settings. This record is public while the others here are
        /// private, so it can be used outside Settings.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            /// <summary>
            /// Defaults to true, and UseAbbreviation also defaults to true, so a new currency is
            /// set up with its abbreviation after the amount.
            /// </summary>
            public bool Suffix;
            /// <summary>
            /// Defaults to 2 decimals. A short keeps the value small, and nothing here rejects
            /// negatives.
            /// </summary>
            public short Decimals;
            /// <summary>
            /// Defaults to 1. RoundUp and RoundDown both default to false, and nothing in this
            /// class stops both from being true at once.
            /// </summary>
            public double Round;
            public bool RoundUp;
            public bool RoundDown;
            public bool Default;
            /// <summary>
            /// Divider is a switch and StringDivider holds the text. StringDivider defaults to a
            /// single space while Divider starts false.
            /// </summary>
            public bool Divider;
            public string StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            /// <summary>
            /// Ignore and Redebit are doubles that default to 0. This class defines no meaning for
            /// them.
            /// </summary>
            public double Ignore;
            public double Redebit;

            /// <summary>
            /// Defaults: empty names, suffix on, 2 decimals, Round 1, no rounding direction, not
            /// Default, divider off with a space as its text, abbreviation on and international
            /// code off.
            /// </summary>
            public Currencies()
            {
                string s = "";
                this.International = s;
                this.Name = s;
                this.Abbreviation = s;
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
            /// Copies all fifteen fields, including Default. Copying from the default currency
            /// therefore yields a second record with Default true unless the caller resets it.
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
        /// A named VAT rate.
        /// </summary>
        private class Vats
        {
            public string Name;
            /// <summary>
            /// A float that defaults to 0. This class doesn't say whether 25 or 0.25 means
            /// twenty-five percent.
            /// </summary>
            public float Percentage;

            public Vats()
            {
                this.Name = "";
                this.Percentage = 0;
            }

            public void Copy(Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// A price group identified only by Name, empty by default.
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
        /// Settings for one SQL database connection. Several field names match SQL Server
        /// connection string keywords: Data Source, Integrated Security, User Instance and Connect
        /// Timeout.
        /// </summary>
        private class DatabaseConnections
        {
            public string Name;
            public string FileName;
            public string DataSource;
            /// <summary>
            /// WindowsAuthentication and IntegratedSecurity are separate flags that both default to
            /// true. This class doesn't keep them in step.
            /// </summary>
            public bool WindowsAuthentication;
            public string Username;
            public string Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            /// <summary>
            /// A short number of seconds, defaulting to 30, which is also SqlConnection's own
            /// default timeout.
            /// </summary>
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// A new connection uses Windows or integrated login with UserInstance on, a 30 second
            /// timeout and UseUserForSQLAuth on. Name, file, source, username and password start
            /// empty.
            /// </summary>
            public DatabaseConnections()
            {
                string s = "";
                this.Name = s;
                this.FileName = s;
                this.DataSource = s;
                this.WindowsAuthentication = true;
                this.Username = s;
                this.Password = s;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, password included, so the copy holds the same credentials as
            /// the source.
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
        /// A country name and its currency, both stored as strings. Currency is text here, not a
        /// reference to a Currencies record.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string s = "";
                this.Name = s;
                this.Currency = s;
            }

            /// <summary>
            /// Copies both strings. A null copy throws NullReferenceException.
            /// </summary>
            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// A backup job: target Folder, how often it runs, whether it overwrites, which message
        /// mode it uses, and which parts (database, settings, users) it includes.
        /// </summary>
        private class Backups
        {
            public string Name;
            public string Folder;
            /// <summary>
            /// Frequency, Message and DatabaseNumber are shorts that default to 0. This class gives
            /// no meaning to their values.
            /// </summary>
            public short Frequency;
            public bool Overwrite;
            public short Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public short DatabaseNumber;

            /// <summary>
            /// A new job has empty name and folder, all counts at 0, overwrite off, and none of
            /// database, settings or users selected. It backs up nothing until at least one part is
            /// turned on.
            /// </summary>
            public Backups()
            {
                string s = "";
                this.Name = s;
                this.Folder = s;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }

            /// <summary>
            /// Overwrites all nine fields from copy.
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
        /// A title entry holding only a Name, empty by default.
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
        /// One discount percentage.
        /// </summary>
        private class StandardDiscounts
        {
            /// <summary>
            /// A float defaulting to 0, so a new discount takes nothing off.
            /// </summary>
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
        /// Machine traits kept as strings: processor counts, system type, memory, board vendor,
        /// video caption and processor id. System.Management is imported above, but no value is
        /// read in this file, and there is no Copy method.
        /// </summary>
        private class ComputerSoftFingerPrint
        {
            public string NumberOfLogicalProcessors;
            public string NumberOfProcessors;
            public string SystemType;
            public string TotalPhysicalMemory;
            public string MBVendor;
            public string VideoCaption;
            /// <summary>
            /// Numeric traits such as processor counts and memory are text too, so comparing two
            /// fingerprints compares strings, and "8" and "08" would not match.
            /// </summary>
            public string ProcessorId;

            public ComputerSoftFingerPrint()
            {
                string s = "";
                this.NumberOfLogicalProcessors = s;
                this.NumberOfProcessors = s;
                this.SystemType = s;
                this.TotalPhysicalMemory = s;
                this.MBVendor = s;
                this.VideoCaption = s;
                this.ProcessorId = s;
            }
        }

        /// <summary>
        /// A second set of machine traits: install date, serial number and OS caption. All are
        /// strings that start empty.
        /// </summary>
        private class ComputerHardFingerPrint
        {
            public string InstallDate;
            public string SerialNumber;
            public string OSCaption;

            public ComputerHardFingerPrint()
            {
                string s = "";
                this.InstallDate = s;
                this.SerialNumber = s;
                this.OSCaption = s;
            }
        }

        /// <summary>
        /// Descriptive operating system fields: caption, code set, service pack text, last boot
        /// time, architecture, version and the system and Windows folders.
        /// </summary>
        private class OSInformation
        {
            public string Caption;
            public string CodeSet;
            public string CSDVersion;
            /// <summary>
            /// Kept as a string, not a DateTime, so any parsing is left to the code that reads it.
            /// </summary>
            public string LastBootUpTime;
            public string OSArchitecture;
            public string Version;
            public string SystemDirectory;
            public string WindowsDirectory;

            public OSInformation()
            {
                string s = "";
                this.Caption = s;
                this.CodeSet = s;
                this.CSDVersion = s;
                this.LastBootUpTime = s;
                this.OSArchitecture = s;
                this.Version = s;
                this.SystemDirectory = s;
                this.WindowsDirectory = s;
            }
        }

        //enumerations
        private enum SqlTransactionType : short
        {
            /// <summary>
            /// Members have no explicit values, so they number from 0 in order: None 0, Select 1,
            /// and so on up to SelectAndPrint 10. Inserting a member in the middle renumbers every
            /// later one, which changes any number already stored.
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
            SelectAndExport,
            /// <summary>
            /// Last member, with value 10. It fits easily in the short base type.
            /// </summary>
            SelectAndPrint
        }

        /// <summary>
        /// Explicitly numbered access levels stored as short, so their stored numbers stay fixed if
        /// members are reordered.
        /// </summary>
        public enum UserAccess : short
        {
            /// <summary>
            /// None is 0, the value of default(UserAccess), so an unset field of this type always
            /// means no access.
            /// </summary>
            None = 0,
            Limited = 1,
            Full = 2
        }
    }
}
