/*
 * Holds the data side of the customer template window: its disposal order, a set of small nested
 * record classes, two short-backed enums, a length-prefixed string channel over a Stream, and the
 * routine that sets the window's captions for a language. Each record class has public fields and
 * a parameterless constructor that sets defaults, and every one except MainDatabaseTables has a
 * Copy method that overwrites each field from another instance. StreamString frames text as a
 * two-byte big-endian byte count followed by UTF-16 bytes, and ReadString expects exactly what
 * WriteString writes.
 */
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Ekonomi
{
    public partial class CustomerTemplate : Form
    {
        /// <summary>
        /// Releases the form's resources in a fixed order, with each later step inside a finally so
        /// it still runs when an earlier step throws.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Managed objects are only touched when disposing is true, meaning the call came from
            // Dispose() and not from the finalizer.
            if (disposing)
            {
                // DisposeComponents runs first, and a throw from it does not stop the base class
                // or the timer from being disposed below.
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    // base.Dispose is nested in its own try so that a throw from it still lets
                    // timerWait be disposed.
                    try
                    {
                        base.Dispose(disposing);
                    }
                    finally
                    {
                        // timerWait is released last, after the base class. If both this call and
                        // an earlier step throw, the exception from this finally replaces the
                        // earlier one.
                        this.timerWait.Dispose();
                    }
                }
            }
            else
            {
                // On the finalizer path only the base class is told; fields such as timerWait are
                // left alone because they may already have been finalized.
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Pairs a stored table name with the name to show for it; unlike the other record classes
        /// it has no Copy method.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;

            public string ShowName;

            public MainDatabaseTables()
            {
                // The local Name shadows the field, so both Name and ShowName start as the same
                // empty string rather than null.
                string Name = "";
                this.Name = Name;
                this.ShowName = Name;
            }
        }

        /// <summary>
        /// A named size given as two doubles; both start at 0.0 and the name at an empty string.
        /// </summary>
        private class DocumentSize
        {
            public double X;

            public double Y;

            public string Name;

            public DocumentSize()
            {
                this.X = 0.0;
                this.Y = 0.0;
                this.Name = "";
            }

            /// <summary>
            /// Assigns each field from copy, leaving this instance distinct from copy; a null copy
            /// throws NullReferenceException on the first read.
            /// </summary>
            public void Copy(CustomerTemplate.DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Backed by short, so the members take the values 0 through 10 in declaration order: None
        /// is 0, Select 1, MultiSelect 2, Update 3, up to SelectAndPrint at 10. Inserting a member
        /// in the middle shifts every later value.
        /// </summary>
        private enum SqlTransactionType : short
        {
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
            SelectAndPrint
        }

        /// <summary>
        /// A user with a name, a password, short levels for five areas and three on/off flags.
        /// </summary>
        private class Users
        {
            public string Name;

            public string Password;

            /// <summary>
            /// These five fields are shorts, not UserAccess values, so any range they hold is set
            /// by the code that fills them.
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
            /// A new instance holds empty strings, zero for every level and false for every flag.
            /// </summary>
            public Users()
            {
                string Name = "";
                this.Name = Name;
                this.Password = Name;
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
            /// Copies all ten fields; Customer is assigned before Administrator, but the order has
            /// no effect since each field is independent.
            /// </summary>
            public void Copy(CustomerTemplate.Users copy)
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
        /// A user with a separate UserAccess level for read, save new, save changes and delete in
        /// each of ten areas, search limits for six of them, feature flags and logging flags.
        /// </summary>
        private class Users2
        {
            public string UserName;

            public string FullName;

            public string Password;

            public bool Admin;

            public short PasswordCriteria;

            /// <summary>
            /// Each area has the same four-field pattern; a new area needs its four fields added
            /// here, in the constructor and in Copy, or new instances and copies will leave them at
            /// the enum default.
            /// </summary>
            public CustomerTemplate.UserAccess CustomerRead;

            public CustomerTemplate.UserAccess CustomerSaveNew;

            public CustomerTemplate.UserAccess CustomerSaveChanges;

            public CustomerTemplate.UserAccess CustomerDelete;

            /// <summary>
            /// Only Customer, Order, Bill, Payment, Document and Offer carry a MaxSearchResults
            /// field; Template, Verification, Company and Ticket have none.
            /// </summary>
            public int CustomerMaxSearchResults;

            public CustomerTemplate.UserAccess TemplateRead;

            public CustomerTemplate.UserAccess TemplateSaveNew;

            public CustomerTemplate.UserAccess TemplateSaveChanges;

            public CustomerTemplate.UserAccess TemplateDelete;

            public CustomerTemplate.UserAccess OrderRead;

            public CustomerTemplate.UserAccess OrderSaveNew;

            public CustomerTemplate.UserAccess OrderSaveChanges;

            public CustomerTemplate.UserAccess OrderDelete;

            public int OrderMaxSearchResults;

            public CustomerTemplate.UserAccess BillRead;

            public CustomerTemplate.UserAccess BillSaveNew;

            public CustomerTemplate.UserAccess BillSaveChanges;

            public CustomerTemplate.UserAccess BillDelete;

            public int BillMaxSearchResults;

            public CustomerTemplate.UserAccess PaymentRead;

            public CustomerTemplate.UserAccess PaymentSaveNew;

            public CustomerTemplate.UserAccess PaymentSaveChanges;

            public CustomerTemplate.UserAccess PaymentDelete;

            public int PaymentMaxSearchResults;

            public CustomerTemplate.UserAccess VerificationRead;

            public CustomerTemplate.UserAccess VerificationSaveNew;

            public CustomerTemplate.UserAccess VerificationSaveChanges;

            public CustomerTemplate.UserAccess VerificationDelete;

            public CustomerTemplate.UserAccess CompanyRead;

            public CustomerTemplate.UserAccess CompanySaveNew;

            public CustomerTemplate.UserAccess CompanySaveChanges;

            public CustomerTemplate.UserAccess CompanyDelete;

            public CustomerTemplate.UserAccess TicketRead;

            public CustomerTemplate.UserAccess TicketSaveNew;

            public CustomerTemplate.UserAccess TicketSaveChanges;

            public CustomerTemplate.UserAccess TicketDelete;

            public CustomerTemplate.UserAccess DocumentRead;

            public CustomerTemplate.UserAccess DocumentSaveNew;

            public CustomerTemplate.UserAccess DocumentSaveChanges;

            public CustomerTemplate.UserAccess DocumentDelete;

            public int DocumentMaxSearchResults;

            public CustomerTemplate.UserAccess OfferRead;

            public CustomerTemplate.UserAccess OfferSaveNew;

            public CustomerTemplate.UserAccess OfferSaveChanges;

            public CustomerTemplate.UserAccess OfferDelete;

            public int OfferMaxSearchResults;

            /// <summary>
            /// These flags default to false, so a new instance allows none of these features until
            /// they are set.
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

            /// <summary>
            /// The Log names line up with the SqlTransactionType members Select through
            /// MultiDelete, with LogExport, LogPrint and LogEmail added.
            /// </summary>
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
            /// Every access field starts at UserAccess.None, every flag at false, Admin at false
            /// and each MaxSearchResults at 1 rather than 0.
            /// </summary>
            public Users2()
            {
                string Name = "";
                this.UserName = Name;
                this.FullName = Name;
                this.Password = Name;
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = CustomerTemplate.UserAccess.None;
                this.CustomerSaveNew = CustomerTemplate.UserAccess.None;
                this.CustomerSaveChanges = CustomerTemplate.UserAccess.None;
                this.CustomerDelete = CustomerTemplate.UserAccess.None;
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = CustomerTemplate.UserAccess.None;
                this.TemplateSaveNew = CustomerTemplate.UserAccess.None;
                this.TemplateSaveChanges = CustomerTemplate.UserAccess.None;
                this.TemplateDelete = CustomerTemplate.UserAccess.None;
                this.OrderRead = CustomerTemplate.UserAccess.None;
                this.OrderSaveNew = CustomerTemplate.UserAccess.None;
                this.OrderSaveChanges = CustomerTemplate.UserAccess.None;
                this.OrderDelete = CustomerTemplate.UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = CustomerTemplate.UserAccess.None;
                this.BillSaveNew = CustomerTemplate.UserAccess.None;
                this.BillSaveChanges = CustomerTemplate.UserAccess.None;
                this.BillDelete = CustomerTemplate.UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = CustomerTemplate.UserAccess.None;
                this.PaymentSaveNew = CustomerTemplate.UserAccess.None;
                this.PaymentSaveChanges = CustomerTemplate.UserAccess.None;
                this.PaymentDelete = CustomerTemplate.UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = CustomerTemplate.UserAccess.None;
                this.VerificationSaveNew = CustomerTemplate.UserAccess.None;
                this.VerificationSaveChanges = CustomerTemplate.UserAccess.None;
                this.VerificationDelete = CustomerTemplate.UserAccess.None;
                this.CompanyRead = CustomerTemplate.UserAccess.None;
                this.CompanySaveNew = CustomerTemplate.UserAccess.None;
                this.CompanySaveChanges = CustomerTemplate.UserAccess.None;
                this.CompanyDelete = CustomerTemplate.UserAccess.None;
                this.TicketRead = CustomerTemplate.UserAccess.None;
                this.TicketSaveNew = CustomerTemplate.UserAccess.None;
                this.TicketSaveChanges = CustomerTemplate.UserAccess.None;
                this.TicketDelete = CustomerTemplate.UserAccess.None;
                this.DocumentRead = CustomerTemplate.UserAccess.None;
                this.DocumentSaveNew = CustomerTemplate.UserAccess.None;
                this.DocumentSaveChanges = CustomerTemplate.UserAccess.None;
                this.DocumentDelete = CustomerTemplate.UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = CustomerTemplate.UserAccess.None;
                this.OfferSaveNew = CustomerTemplate.UserAccess.None;
                this.OfferSaveChanges = CustomerTemplate.UserAccess.None;
                this.OfferDelete = CustomerTemplate.UserAccess.None;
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
            /// Assigns every field declared above, one by one; a field added to the class but not
            /// here keeps its old value on the target after a Copy.
            /// </summary>
            public void Copy(CustomerTemplate.Users2 copy)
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
        /// A payment or delivery term given as a name and a number of days, both starting at zero
        /// or empty.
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

            public void Copy(CustomerTemplate.Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// A unit with a full name and an abbreviation, both starting as the same empty string.
        /// </summary>
        private class Units
        {
            public string Name;

            public string Abbreviation;

            public Units()
            {
                string Name = "";
                this.Name = Name;
                this.Abbreviation = Name;
            }

            public void Copy(CustomerTemplate.Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Unlike most of the record classes here, this one is public, so code outside the form can
        /// create and copy it.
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
            /// Defaults: empty names, Suffix true, two decimals, Round 1.0, neither RoundUp nor
            /// RoundDown, Divider off with a single space as StringDivider, abbreviation shown
            /// rather than the international code, and Ignore and Redebit at 0.0.
            /// </summary>
            public Currencies()
            {
                string Name = "";
                this.International = Name;
                this.Name = Name;
                this.Abbreviation = Name;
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
            /// Copies all fifteen fields; StringDivider is copied as a reference, which is enough
            /// because strings cannot be changed in place.
            /// </summary>
            public void Copy(CustomerTemplate.Currencies copy)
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
        /// A VAT entry whose Percentage is a float, so values such as 12.5 are held in single
        /// precision.
        /// </summary>
        private class Vats
        {
            public string Name;

            public float Percentage;

            public Vats()
            {
                this.Name = "";
                this.Percentage = 0f;
            }

            public void Copy(CustomerTemplate.Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// A price group known only by its name.
        /// </summary>
        private class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                this.Name = "";
            }

            public void Copy(CustomerTemplate.PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Connection settings: a display name, a file name, a data source, two authentication
        /// switches, a username and password, a user-instance switch, a timeout and whether the
        /// user's own credentials are used for SQL sign-in.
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
            /// A new instance turns on Windows authentication, integrated security, user instance
            /// and UseUserForSQLAuth, sets ConnectTimeOut to 30, and leaves every string empty.
            /// </summary>
            public DatabaseConnections()
            {
                string Name = "";
                this.Name = Name;
                this.FileName = Name;
                this.DataSource = Name;
                this.WindowsAuthentication = true;
                this.Username = Name;
                this.Password = Name;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            public void Copy(CustomerTemplate.DatabaseConnections copy)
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
        /// Currency is held as a string, not as a Currencies object, so linking a country to its
        /// currency is done by matching text.
        /// </summary>
        private class Countries
        {
            public string Name;

            public string Currency;

            public Countries()
            {
                string Name = "";
                this.Name = Name;
                this.Currency = Name;
            }

            public void Copy(CustomerTemplate.Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// A backup job with a target folder, short codes for frequency, message and database
        /// number, and flags for what it includes.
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
            /// Frequency, Message and DatabaseNumber start at 0; the flags for database, settings
            /// and users start false, so a new job includes nothing.
            /// </summary>
            public Backups()
            {
                string Name = "";
                this.Name = Name;
                this.Folder = Name;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }

            public void Copy(CustomerTemplate.Backups copy)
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
        /// Backed by short with levels in rising order: None is 0, Limited 1 and Full 2.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }

        /// <summary>
        /// A title known only by its name.
        /// </summary>
        private class Titles
        {
            public string Name;

            public Titles()
            {
                this.Name = "";
            }

            public void Copy(CustomerTemplate.Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// A single discount percentage held as a float, starting at zero.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                this.Percent = 0f;
            }

            public void Copy(CustomerTemplate.StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Sends and receives strings over any Stream as a two-byte length header followed by the
        /// text's UTF-16 bytes; both sides must use this class so the framing matches.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;

            /// <summary>
            /// UnicodeEncoding with no arguments is little-endian UTF-16, so most characters take
            /// two bytes and a surrogate pair takes four.
            /// </summary>
            public UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                this.streamEncoding = new UnicodeEncoding();
            }

            /// <summary>
            /// Reads one message: a two-byte length with the high byte first, then that many bytes,
            /// decoded as UTF-16.
            /// </summary>
            public string ReadString()
            {
                // The first byte is the high part of the length. For the header bytes 1 and 44 the
                // length is 1 * 256 + 44 = 300 bytes, or 150 UTF-16 code units.
                int bytes = this.ioStream.ReadByte() * 256;
                // ReadByte returns -1 at end of stream, which gives a negative length here, and
                // the array allocation on the next line then throws.
                bytes = this.ioStream.ReadByte() + bytes;
                byte[] inBuffer = new byte[bytes];
                int offset = 0, read;
                // Read may return fewer bytes than asked for, so the loop keeps reading into the
                // remaining part of the buffer until it is full or Read returns 0 at end of
                // stream.
                while (offset < bytes && (read = this.ioStream.Read(inBuffer, offset, bytes - offset)) > 0)
                {
                    offset += read;
                }
                // If the stream ended early, the unfilled tail of the buffer is still zero and
                // decodes as U+0000 characters.
                return this.streamEncoding.GetString(inBuffer);
            }

            /// <summary>
            /// Writes one message in the framing ReadString expects and returns the byte count of
            /// the encoded text plus the two header bytes; a null string throws from GetBytes.
            /// </summary>
            public int WriteString(string outString)
            {
                byte[] outBuffer = this.streamEncoding.GetBytes(outString);
                int len = outBuffer.Length;
                int i;
                // Two header bytes can express at most 65535, so longer encodings are cut to that
                // many bytes.
                if (len > 65535)
                {
                    i = 65535;
                }
                else
                {
                    i = len;
                }
                len = i;
                // len / 256 gives the high byte and the cast on the next line keeps the low eight
                // bits. For "Hello", 10 bytes, the header is 0 then 10.
                this.ioStream.WriteByte((byte)(len / 256));
                this.ioStream.WriteByte((byte)len);
                this.ioStream.Write(outBuffer, 0, len);
                // Flushing after each message pushes the bytes out to the underlying stream right
                // away instead of leaving them in a buffer.
                this.ioStream.Flush();
                // The return is based on outBuffer.Length rather than the capped len: "Hello"
                // returns 12, while a 70000-byte encoding returns 70002 although 65537 bytes were
                // written.
                return outBuffer.Length + 2;
            }
        }

        /// <summary>
        /// Sets the window title and each listed control's caption for a language code. The same
        /// controls are set in every branch, so a control added to the form needs a line in all
        /// four branches or it keeps the text from the previous call.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // The test is ==, an exact and case-sensitive comparison, so "EN" or " en" do not
            // match and fall through to the last set of captions.
            if (selectedLanguage == "en")
            {
                this.buttonClose.Text = "Close";
                this.buttonClear.Text = "Clear";
                this.buttonDelete.Text = "Delete";
                this.buttonSaveChanges.Text = "Save Changes";
                this.buttonSaveNew.Text = "Save New";
                this.columnHeaderName.Text = "Name";
                this.checkBoxCustomerIgnore.Text = "Except invoicing";
                this.labelCustomerCampaign.Text = "Campaign";
                this.checkBoxPrintFileIgnore.Text = "Except mass printing to file";
                this.checkBoxPrintIgnore.Text = "Except mass printing";
                this.checkBoxBillRemindIgnore.Text = "Except invoice reminder";
                this.groupBoxCustomerBill.Text = "Invoicing";
                this.labelCustomerDeliveryTerms.Text = "Delivery terms";
                this.checkBoxCustomerLateFee.Text = "Late fee";
                this.labelCustomerInterest.Text = "Interest";
                this.checkBoxCustomerBillFee.Text = "Admin. fee";
                this.checkBoxCustomerFee.Text = "Reminder fee";
                this.labelCustomerBillIntervall.Text = "months";
                // Every branch resets the billing interval box to "12", so calling this method
                // after the user has changed that box discards their value.
                this.comboBoxCustomerBillIntervall.Text = "12";
                this.checkBoxCustomerBillScheme.Text = "Bill according to scheme every";
                this.checkBoxCustomerNoVat.Text = "VAT free";
                this.checkBoxCustomerBillSameAddress.Text = "Same address as above";
                this.labelCustomerBillCountry.Text = "Country";
                this.labelCustomerTerms.Text = "Payment terms";
                this.labelCustomerPrice.Text = "Price group";
                this.labelName.Text = "Name";
                this.buttonSelect.Text = "Select";
                // base.Text sets the form's own title bar caption; the return keeps the later
                // branches from overwriting what was just set.
                base.Text = "Customer template";
                return;
            }
            // Reached only when the code is not "en"; like the other branches it sets its captions
            // and returns.
            if (selectedLanguage == "no")
            {
                this.buttonClose.Text = "Lukk";
                this.buttonClear.Text = "Tøm";
                this.buttonDelete.Text = "Slett";
                this.buttonSaveChanges.Text = "Lagre Endring";
                this.buttonSaveNew.Text = "Lagre Ny";
                this.columnHeaderName.Text = "Navn";
                this.checkBoxCustomerIgnore.Text = "Ekskludere fra fakturering";
                this.labelCustomerCampaign.Text = "Kampanje";
                this.checkBoxPrintFileIgnore.Text = "Ekskludere fra utskrift til fil";
                this.checkBoxPrintIgnore.Text = "Ekskludere fra utskrift";
                this.checkBoxBillRemindIgnore.Text = "Ekskludere fra påminnelse";
                this.groupBoxCustomerBill.Text = "Fakturering";
                this.labelCustomerDeliveryTerms.Text = "Leveringsbetingelser";
                this.checkBoxCustomerLateFee.Text = "Sen avgift";
                this.labelCustomerInterest.Text = "Rente";
                this.checkBoxCustomerBillFee.Text = "Admin. gebyr";
                this.checkBoxCustomerFee.Text = "Purregebyr";
                this.labelCustomerBillIntervall.Text = "måneder";
                this.comboBoxCustomerBillIntervall.Text = "12";
                this.checkBoxCustomerBillScheme.Text = "Fakturere iht plan hver";
                this.checkBoxCustomerNoVat.Text = "Momsfri";
                this.checkBoxCustomerBillSameAddress.Text = "Samme adresse som ovenfor";
                this.labelCustomerBillCountry.Text = "Land";
                this.labelCustomerTerms.Text = "Betalingsbetingelser";
                this.labelCustomerPrice.Text = "Prisgruppe";
                this.labelName.Text = "Navn";
                this.buttonSelect.Text = "Velg";
                base.Text = "Kundemal";
                return;
            }
            // Reached only when the code is neither "en" nor "no".
            if (selectedLanguage == "de")
            {
                this.buttonClose.Text = "Lukk";
                this.buttonClear.Text = "Tøm";
                this.buttonDelete.Text = "Slet";
                this.buttonSaveChanges.Text = "Gem Ændring";
                this.buttonSaveNew.Text = "Gem Ny";
                this.columnHeaderName.Text = "Navn";
                this.checkBoxCustomerIgnore.Text = "Udeluk fra fakturering";
                this.labelCustomerCampaign.Text = "Kampagne";
                this.checkBoxPrintFileIgnore.Text = "Udeluk fra udskrivning til fil";
                this.checkBoxPrintIgnore.Text = "Udeluk fra udskrivning";
                this.checkBoxBillRemindIgnore.Text = "Udeluk fra påmindelse";
                this.groupBoxCustomerBill.Text = "Fakturering";
                this.labelCustomerDeliveryTerms.Text = "Leveringsbetingelser";
                this.checkBoxCustomerLateFee.Text = "Sent gebyr";
                this.labelCustomerInterest.Text = "Rente";
                this.checkBoxCustomerBillFee.Text = "Admin. gebyr";
                this.checkBoxCustomerFee.Text = "Rykkergebyr";
                this.labelCustomerBillIntervall.Text = "måneder";
                this.comboBoxCustomerBillIntervall.Text = "12";
                this.checkBoxCustomerBillScheme.Text = "Fakturere planmæssigt hver";
                this.checkBoxCustomerNoVat.Text = "Momsfri";
                this.checkBoxCustomerBillSameAddress.Text = "Samme adresse som ovenfor";
                this.labelCustomerBillCountry.Text = "Land";
                this.labelCustomerTerms.Text = "Betalingsbetingelser";
                this.labelCustomerPrice.Text = "Prisgruppe";
                this.labelName.Text = "Navn";
                this.buttonSelect.Text = "Vælg";
                base.Text = "Kundeskabelon";
                return;
            }
            // Every code other than "en", "no" and "de", including null and an empty string, ends
            // up here and gets these captions.
            this.buttonClose.Text = "Stäng";
            this.buttonClear.Text = "Rensa";
            this.buttonDelete.Text = "Ta Bort";
            this.buttonSaveChanges.Text = "Spara Ändring";
            this.buttonSaveNew.Text = "Spara Ny";
            this.columnHeaderName.Text = "Namn";
            this.checkBoxCustomerIgnore.Text = "Undanta fakturering";
            this.labelCustomerCampaign.Text = "Kampanj";
            this.checkBoxPrintFileIgnore.Text = "Undanta massutskrift till fil";
            this.checkBoxPrintIgnore.Text = "Undanta massutskrift";
            this.checkBoxBillRemindIgnore.Text = "Undanta påminnelser";
            this.groupBoxCustomerBill.Text = "Fakturering";
            this.labelCustomerDeliveryTerms.Text = "Leveransvillkor";
            this.checkBoxCustomerLateFee.Text = "Förseningsavgift";
            this.labelCustomerInterest.Text = "Ränta";
            this.checkBoxCustomerBillFee.Text = "Aviavgift";
            this.checkBoxCustomerFee.Text = "Påminnelseavgift";
            this.labelCustomerBillIntervall.Text = "månader";
            this.comboBoxCustomerBillIntervall.Text = "12";
            this.checkBoxCustomerBillScheme.Text = "Fakturera enligt schema varje";
            this.checkBoxCustomerNoVat.Text = "Momsfritt";
            this.checkBoxCustomerBillSameAddress.Text = "Samma address som ovan";
            this.labelCustomerBillCountry.Text = "Land";
            this.labelCustomerTerms.Text = "Betalningsvillkor";
            this.labelCustomerPrice.Text = "Prisgrupp";
            this.labelName.Text = "Namn";
            this.buttonSelect.Text = "Välj";
            base.Text = "Kundmall";
        }
    }
}
