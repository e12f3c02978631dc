/*
 * Holds the plain data records nested in the ExportListStock form: user permissions, payment
 * terms, units, currencies, VAT rates, price groups, database connection settings, countries,
 * backup jobs, titles and standard discounts. Each record class has a parameterless constructor
 * that gives every field a default, and a Copy method that overwrites every field of the receiver
 * with the matching field of another instance. Copy changes the existing object in place rather
 * than returning a new one. StreamString sends strings over a stream, each preceded by a two-byte
 * length, so ReadString on one side must pair with WriteString on the other.
 */
using System.Text;

namespace Ekonomi
{
    public partial class ExportListStock : System.Windows.Forms.Form
    {
        /// <summary>
        /// Permission record for one user: per-area UserAccess levels, result limits for searches,
        /// feature switches and logging switches, plus the account's name and password fields.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            /// <summary>
            /// Each business area gets four UserAccess levels (Read, SaveNew, SaveChanges, Delete);
            /// Customer, Order, Bill, Payment, Document and Offer also get a MaxSearchResults
            /// count, while Template, Verification, Company and Ticket do not.
            /// </summary>
            public ExportListStock.UserAccess CustomerRead;
            public ExportListStock.UserAccess CustomerSaveNew;
            public ExportListStock.UserAccess CustomerSaveChanges;
            public ExportListStock.UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            public ExportListStock.UserAccess TemplateRead;
            public ExportListStock.UserAccess TemplateSaveNew;
            public ExportListStock.UserAccess TemplateSaveChanges;
            public ExportListStock.UserAccess TemplateDelete;
            public ExportListStock.UserAccess OrderRead;
            public ExportListStock.UserAccess OrderSaveNew;
            public ExportListStock.UserAccess OrderSaveChanges;
            public ExportListStock.UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            public ExportListStock.UserAccess BillRead;
            public ExportListStock.UserAccess BillSaveNew;
            public ExportListStock.UserAccess BillSaveChanges;
            public ExportListStock.UserAccess BillDelete;
            public int BillMaxSearchResults;
            public ExportListStock.UserAccess PaymentRead;
            public ExportListStock.UserAccess PaymentSaveNew;
            public ExportListStock.UserAccess PaymentSaveChanges;
            public ExportListStock.UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            public ExportListStock.UserAccess VerificationRead;
            public ExportListStock.UserAccess VerificationSaveNew;
            public ExportListStock.UserAccess VerificationSaveChanges;
            public ExportListStock.UserAccess VerificationDelete;
            public ExportListStock.UserAccess CompanyRead;
            public ExportListStock.UserAccess CompanySaveNew;
            public ExportListStock.UserAccess CompanySaveChanges;
            public ExportListStock.UserAccess CompanyDelete;
            public ExportListStock.UserAccess TicketRead;
            public ExportListStock.UserAccess TicketSaveNew;
            public ExportListStock.UserAccess TicketSaveChanges;
            public ExportListStock.UserAccess TicketDelete;
            public ExportListStock.UserAccess DocumentRead;
            public ExportListStock.UserAccess DocumentSaveNew;
            public ExportListStock.UserAccess DocumentSaveChanges;
            public ExportListStock.UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            public ExportListStock.UserAccess OfferRead;
            public ExportListStock.UserAccess OfferSaveNew;
            public ExportListStock.UserAccess OfferSaveChanges;
            public ExportListStock.UserAccess OfferDelete;
            public int OfferMaxSearchResults;
            /// <summary>
            /// Simple on/off switches for whole features, independent of the per-area UserAccess
            /// levels above.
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
            /// LogSelect through LogMultiDelete share their names with the SqlTransactionType
            /// members Select through MultiDelete; LogExport, LogPrint and LogEmail have no
            /// matching member.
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
            /// A new record grants nothing: Admin is false, every UserAccess is None and every
            /// switch is false, so a user must be given rights explicitly.
            /// </summary>
            public Users2()
            {
                // One empty string instance is assigned to all three text fields; this is harmless
                // because strings are immutable and later assignments replace the reference.
                string empty = "";
                this.UserName = empty;
                this.FullName = empty;
                this.Password = empty;
                this.Admin = false;
                this.PasswordCriteria = (short)0;
                this.CustomerRead = ExportListStock.UserAccess.None;
                this.CustomerSaveNew = ExportListStock.UserAccess.None;
                this.CustomerSaveChanges = ExportListStock.UserAccess.None;
                this.CustomerDelete = ExportListStock.UserAccess.None;
                // The MaxSearchResults counts start at 1, not 0, for every area that has one.
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = ExportListStock.UserAccess.None;
                this.TemplateSaveNew = ExportListStock.UserAccess.None;
                this.TemplateSaveChanges = ExportListStock.UserAccess.None;
                this.TemplateDelete = ExportListStock.UserAccess.None;
                this.OrderRead = ExportListStock.UserAccess.None;
                this.OrderSaveNew = ExportListStock.UserAccess.None;
                this.OrderSaveChanges = ExportListStock.UserAccess.None;
                this.OrderDelete = ExportListStock.UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = ExportListStock.UserAccess.None;
                this.BillSaveNew = ExportListStock.UserAccess.None;
                this.BillSaveChanges = ExportListStock.UserAccess.None;
                this.BillDelete = ExportListStock.UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = ExportListStock.UserAccess.None;
                this.PaymentSaveNew = ExportListStock.UserAccess.None;
                this.PaymentSaveChanges = ExportListStock.UserAccess.None;
                this.PaymentDelete = ExportListStock.UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = ExportListStock.UserAccess.None;
                this.VerificationSaveNew = ExportListStock.UserAccess.None;
                this.VerificationSaveChanges = ExportListStock.UserAccess.None;
                this.VerificationDelete = ExportListStock.UserAccess.None;
                this.CompanyRead = ExportListStock.UserAccess.None;
                this.CompanySaveNew = ExportListStock.UserAccess.None;
                this.CompanySaveChanges = ExportListStock.UserAccess.None;
                this.CompanyDelete = ExportListStock.UserAccess.None;
                this.TicketRead = ExportListStock.UserAccess.None;
                this.TicketSaveNew = ExportListStock.UserAccess.None;
                this.TicketSaveChanges = ExportListStock.UserAccess.None;
                this.TicketDelete = ExportListStock.UserAccess.None;
                this.DocumentRead = ExportListStock.UserAccess.None;
                this.DocumentSaveNew = ExportListStock.UserAccess.None;
                this.DocumentSaveChanges = ExportListStock.UserAccess.None;
                this.DocumentDelete = ExportListStock.UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = ExportListStock.UserAccess.None;
                this.OfferSaveNew = ExportListStock.UserAccess.None;
                this.OfferSaveChanges = ExportListStock.UserAccess.None;
                this.OfferDelete = ExportListStock.UserAccess.None;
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
            /// Copies all 71 fields one by one in declaration order; a null argument throws
            /// NullReferenceException on the first read. Adding a field means updating the
            /// constructor and this method, or copies silently keep the old value.
            /// </summary>
            public void Copy(ExportListStock.Users2 copy)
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
        /// Payment term: a day count and a display name, both defaulting to zero or empty.
        /// </summary>
        private class Terms
        {
            public short Days;
            public string Name;
            public Terms()
            {
                this.Days = (short)0;
                this.Name = "";
            }
            /// <summary>
            /// Overwrites both fields from the argument; the receiver keeps its identity, so any
            /// list holding it sees the new values.
            /// </summary>
            public void Copy(ExportListStock.Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }


        /// <summary>
        /// Unit of measure with a full name and an abbreviation, both empty by default.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;
            public Units()
            {
                string empty = "";
                this.Name = empty;
                this.Abbreviation = empty;
            }
            public void Copy(ExportListStock.Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Unlike the other records, this class is public, so code outside the form can create and
        /// copy currency settings.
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
            /// Defaults: symbol placed as a suffix, 2 decimals, Round step 1.0, neither RoundUp nor
            /// RoundDown, a single space as StringDivider with Divider off, abbreviation shown
            /// instead of the international code, and Ignore and Redebit both 0.0.
            /// </summary>
            public Currencies()
            {
                string empty = "";
                this.International = empty;
                this.Name = empty;
                this.Abbreviation = empty;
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
            /// Assigns Default before Round, unlike the declaration order, but all 15 fields are
            /// still copied.
            /// </summary>
            public void Copy(ExportListStock.Currencies copy)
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
        /// VAT rate stored as a float percentage with a name; both start at zero or empty.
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
            public void Copy(ExportListStock.Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Price group identified only by its name.
        /// </summary>
        private class PriceGroup
        {
            public string Name;
            public PriceGroup()
            {
                this.Name = "";
            }
            public void Copy(ExportListStock.PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Settings for one database connection: file, data source, credentials, authentication
        /// switches and a timeout.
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
            /// Defaults favour Windows and integrated authentication with a user instance, and a 30
            /// for ConnectTimeOut; username and password start empty.
            /// </summary>
            public DatabaseConnections()
            {
                string empty = "";
                this.Name = empty;
                this.FileName = empty;
                this.DataSource = empty;
                this.WindowsAuthentication = true;
                this.Username = empty;
                this.Password = empty;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = (short)30;
                this.UseUserForSQLAuth = true;
            }
            /// <summary>
            /// Copies all 10 fields, credentials included, into the receiver.
            /// </summary>
            public void Copy(ExportListStock.DatabaseConnections copy)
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
        /// Currency is held as a plain string, not as a Currencies object, so copying a country
        /// copies only that text.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;
            public Countries()
            {
                string empty = "";
                this.Name = empty;
                this.Currency = empty;
            }
            public void Copy(ExportListStock.Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Backup job description; Frequency, Message and DatabaseNumber are short codes whose
        /// meaning is set by the code that reads them.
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
            /// Every switch starts false and every code at 0, so a new job backs up nothing until
            /// configured.
            /// </summary>
            public Backups()
            {
                string empty = "";
                this.Name = empty;
                this.Folder = empty;
                this.Frequency = (short)0;
                this.Overwrite = false;
                this.Message = (short)0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = (short)0;
            }
            public void Copy(ExportListStock.Backups copy)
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
        /// A title held only by its name, empty by default.
        /// </summary>
        private class Titles
        {
            public string Name;
            public Titles()
            {
                this.Name = "";
            }
            public void Copy(ExportListStock.Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Single discount percentage stored as a float, 0 by default.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;
            public StandardDiscounts()
            {
                this.Percent = 0f;
            }
            public void Copy(ExportListStock.StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Wraps a stream supplied by the caller and exchanges length-prefixed strings over it; the
        /// stream is not opened or closed here.
        /// </summary>
        public class StreamString
        {
            public System.IO.Stream ioStream;
            /// <summary>
            /// UnicodeEncoding with default settings is UTF-16 little-endian, so each ordinary
            /// character takes two bytes and GetBytes adds no byte-order mark.
            /// </summary>
            public System.Text.UnicodeEncoding streamEncoding;
            public StreamString(System.IO.Stream ioStream)
            {
                this.ioStream = ioStream;
                this.streamEncoding = new System.Text.UnicodeEncoding();
            }
            /// <summary>
            /// Reads a two-byte length, high byte first, then that many bytes, and decodes them as
            /// UTF-16.
            /// </summary>
            public string ReadString()
            {
                // The first byte is the high half of the length: bytes 0x01 and 0x02 give 1*256 +
                // 2 = 258 bytes of payload.
                int num = this.ioStream.ReadByte() * 256;
                num += this.ioStream.ReadByte();
                byte[] array = new byte[num];
                int offset = 0, read;
                // Read may return fewer bytes than asked for, so the loop keeps reading into the
                // buffer at the running offset until it is full or Read returns 0; in the latter
                // case the unfilled tail stays as zero bytes and is decoded with the rest.
                while (offset < num && (read = this.ioStream.Read(array, offset, num - offset)) > 0)
                {
                    offset += read;
                }
                // A length of 0 yields an empty array and therefore an empty string.
                return this.streamEncoding.GetString(array);
            }
            /// <summary>
            /// Writes the UTF-16 bytes of the string behind a two-byte big-endian length, mirroring
            /// ReadString.
            /// </summary>
            public int WriteString(string outString)
            {
                byte[] bytes = this.streamEncoding.GetBytes(outString);
                int len = bytes.Length;
                int num;
                // Two bytes can express at most 65535, so longer payloads are cut to that many
                // bytes: a 40000-character string encodes to 80000 bytes, of which 65535 are
                // written behind the prefix 255, 255.
                if (len <= 65535)
                {
                    num = len;
                }
                else
                {
                    num = 65535;
                }
                len = num;
                // Integer division gives the high byte and the cast keeps the low eight bits: "Hi"
                // encodes to 4 bytes, written as prefix 0, 4.
                this.ioStream.WriteByte((byte)(len / 256));
                this.ioStream.WriteByte((byte)len);
                this.ioStream.Write(bytes, 0, len);
                // Flushing after every string pushes buffered bytes to the underlying stream
                // before the method returns.
                this.ioStream.Flush();
                // The result is the full encoded length plus the two prefix bytes, not the capped
                // count: "Hi" returns 6, and the 80000-byte example returns 80002.
                return bytes.Length + 2;
            }
        }

        /// <summary>
        /// Kinds of SQL operation, stored as short values from 0 (None) up to 10 (SelectAndPrint)
        /// in declaration order.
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
        /// Three access levels stored as short: None = 0, Limited = 1, Full = 2. Users2 starts
        /// every area at None.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }
    }
}
