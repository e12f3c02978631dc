/*
 * Plain data holders nested in the DatabaseBackup form: user rights, payment terms, units,
 * currencies, VAT rates, price groups, database connection settings, countries, backup jobs,
 * titles and standard discounts. Each of these eleven classes has a constructor that fills in
 * defaults and a Copy method that overwrites the members the constructor sets with another
 * instance's values, so callers build an object with defaults and then fill it by assignment or by
 * Copy. Two short-backed enums give codes for access levels and SQL transaction kinds.
 * StreamString frames each string on a stream as a two-byte big-endian length followed by UTF-16
 * bytes, and ReadString reverses what WriteString writes.
 */
using System;

using System.Text;
using System.Data;
using System.Data.SqlClient;

using System.Windows.Forms;
using System.IO;
using System.IO.Compression;

using System.Management;

using System.Security; 
using System.Security.Cryptography; 
using System.Security.Cryptography.X509Certificates; 

namespace Ekonomi
{
    public partial class DatabaseBackup : Form
    {
                private partial class Users2
                {
                        /// <summary>
                        /// A new user starts with no rights at all: every area's access is None,
                        /// every yes/no permission and every log flag is false, and every search
                        /// limit is 1, so nothing is granted until values are assigned or copied
                        /// in.
                        /// </summary>
                        public Users2()
                        {
                                // Strings start empty rather than null, so callers can compare or
                                // concatenate them without a null check.
                                UserName = "";
                                FullName = "";
                                Password = "";
                                Admin = false;
                                // Zero is the starting value for the password rule setting; the
                                // code here gives no other meaning to the number.
                                PasswordCriteria = 0;
                                CustomerRead = UserAccess.None;
                                CustomerSaveNew = UserAccess.None;
                                CustomerSaveChanges = UserAccess.None;
                                CustomerDelete = UserAccess.None;
                                // Only six areas carry a search limit: Customer, Order, Bill,
                                // Payment, Document and Offer; Template, Verification, Company and
                                // Ticket have read, save and delete rights but no limit.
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
                                // These are plain yes/no switches for actions outside the per-area
                                // rights, all off by default.
                                Print = false;
                                Settings = false;
                                Backup = false;
                                BackupRemote = false;
                                PrintTemplate = false;
                                MassUpdate = false;
                                Export = false;
                                Email = false;
                                ChangePassword = false;

                                // The log switches are kept apart from the rights above and are
                                // also all off by default.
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
                        /// Overwrites this user's members one by one with those of copy, in the
                        /// same order as the constructor sets them. A null copy throws
                        /// NullReferenceException on the first read. A member that is added to the
                        /// constructor but not here is silently kept at its old value after a Copy.
                        /// </summary>
                        public void Copy(Users2 copy)
                        {
                                UserName = copy.UserName;
                                FullName = copy.FullName;
                                // The password value is copied as it is, with no transformation.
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

                                // The log switches are copied together with the rights, so a
                                // copied user logs the same operations as its source.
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
                /// Payment term: a number of days and a display name, private to the form.
                /// </summary>
                private class Terms
                {
                    	/// <summary>
                    	/// Days is a short, so values above 32767 cannot be stored.
                    	/// </summary>
                    	public short Days;
                        public string Name;
                        
                        public Terms()
                        {
                                Days = 0;
                                Name = "";
                        }
                        
                        /// <summary>
                        /// Copies both members; strings are immutable, so sharing the Name
                        /// reference with copy cannot let a later change on one side show on the
                        /// other.
                        /// </summary>
                        public void Copy(Terms copy)
                        {
                                Days = copy.Days;
                                Name = copy.Name;
                        }
                }
                
                /// <summary>
                /// Unit of measure with a full name and a short form, both empty by default.
                /// </summary>
                private class Units
                {
                    	public string Name;
                        public string Abbreviation;
                        
                        public Units()
                        {
                                Name = "";
                                Abbreviation = "";
                        }
                        
                        /// <summary>
                        /// Overwrites both names from copy; a null copy throws
                        /// NullReferenceException.
                        /// </summary>
                        public void Copy(Units copy)
                        {
                                Name = copy.Name;
                                Abbreviation = copy.Abbreviation;
                        }
                }
                
                /// <summary>
                /// Currency formatting settings; unlike its sibling classes this one is public, so
                /// it can be used outside the form.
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
                        
                        /// <summary>
                        /// These two doubles are not set by any other member here, so their meaning
                        /// comes only from the code that reads them; both start at 0.
                        /// </summary>
                        public double Ignore;
                        public double Redebit;
                    
                        /// <summary>
                        /// Defaults describe a currency shown with its abbreviation after the
                        /// amount, two decimals, a rounding step of 1, no forced rounding direction
                        /// and no divider, with a single space ready as the divider text.
                        /// </summary>
                        public Currencies()
                        {
                                International = "";
                                Name = "";
                                Abbreviation = "";
                                // Suffix true places the symbol after the amount by default.
                                Suffix = true;
                                Decimals = 2;
                                Default = false;
                                // Round starts at 1 rather than 0, so a rounding step of zero is
                                // never the default.
                                Round = 1;
                                RoundUp = false;
                                RoundDown = false;
                                Divider = false;
                                // StringDivider holds text even while Divider is false, so turning
                                // Divider on later has a space to use without another assignment.
                                StringDivider = " ";
                                UseInternational = false;
                                UseAbbreviation = true;
                                
                                Ignore = 0;
                                Redebit = 0;
                        }
                        
                        /// <summary>
                        /// Copies all fifteen members, including Default, so copying a currency
                        /// that is marked as default produces a second one also marked as default.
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
                /// VAT rate with a display name; Percentage is a float and starts at 0.
                /// </summary>
                private class Vats
                {
                        public string Name;
                        public float Percentage;
                        
                        public Vats()
                        {
                                Name = "";
                                Percentage = 0;
                        }
                        
                        /// <summary>
                        /// Overwrites name and percentage from copy.
                        /// </summary>
                        public void Copy(Vats copy)
                        {
                                Name = copy.Name;
                                Percentage = copy.Percentage;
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
                                Name = "";
                        }
                        
                        /// <summary>
                        /// Copies the single Name member.
                        /// </summary>
                        public void Copy(PriceGroup copy)
                        {
                                Name = copy.Name;
                        }
                }
                
                /// <summary>
                /// Settings for one database connection: a display name, a file, a data source,
                /// sign-in choices and a connect timeout.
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
                        /// ConnectTimeOut is a short and defaults to 30.
                        /// </summary>
                        public short ConnectTimeOut;
                        public bool UseUserForSQLAuth;
                        
                        /// <summary>
                        /// Defaults select Windows sign-in with integrated security and a user
                        /// instance, with empty user name and password, so a fresh entry does not
                        /// depend on stored SQL credentials.
                        /// </summary>
                        public DatabaseConnections()
                        {
                                Name = "";
                                FileName = "";
                                DataSource = "";
                                WindowsAuthentication = true;
                                Username = "";
                                Password = "";
                                IntegratedSecurity = true;
                                UserInstance = true;
                                ConnectTimeOut = 30;
                                UseUserForSQLAuth = true;
                        }
                        
                        /// <summary>
                        /// Copies all ten members, including Username and Password, so the copy can
                        /// connect exactly as the source does.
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
                /// Country with a name and the currency attached to it, both kept as plain strings.
                /// </summary>
                private class Countries
                {
                    	public string Name;
                        public string Currency;
                        
                        public Countries()
                        {
                                Name = "";
                                Currency = "";
                        }
                        
                        /// <summary>
                        /// Overwrites both members from copy.
                        /// </summary>
                        public void Copy(Countries copy)
                        {
                                Name = copy.Name;
                                Currency = copy.Currency;
                        }
                }
                
                /// <summary>
                /// Settings for one backup job: where it writes, how often, whether it overwrites,
                /// which message setting it uses and which of database, settings and users it
                /// includes.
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
                        /// <summary>
                        /// DatabaseNumber is a short and starts at 0, like Frequency and Message.
                        /// </summary>
                        public short DatabaseNumber;
                        
                        /// <summary>
                        /// A fresh job includes nothing and has an empty folder, so it must be
                        /// filled in before it has anything to back up.
                        /// </summary>
                        public Backups()
                        {
                                Name = "";
                                Folder = "";
                                Frequency = 0;
                                Overwrite = false;
                                Message = 0;
                                Database = false;
                                Settings = false;
                                Users = false;
                                DatabaseNumber = 0;
                        }
                        
                        /// <summary>
                        /// Copies all nine members from copy in the same order as the constructor.
                        /// </summary>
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
                /// Title with a single Name member, empty by default.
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
                /// Standard discount holding only a float percentage, 0 by default.
                /// </summary>
                private class StandardDiscounts
                {
                    	public float Percent;
    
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
                /// Access level stored as a short: None 0, Limited 1, Full 2, so the numbers rise
                /// with the access granted.
                /// </summary>
                public enum UserAccess : short
                {
                        None = 0,
                        Limited = 1,
                        Full = 2
                }

                /// <summary>
                /// SQL operation kinds as shorts: values 1 to 8 alternate between a single-row kind
                /// and its Multi form, 9 and 10 pair a select with export or print, and 0 means
                /// none.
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
                /// Length-prefixed string framing on any Stream, with the length in bytes of the
                /// UTF-16 text.
                /// </summary>
                public class StreamString
                {
                        public Stream ioStream;
                        /// <summary>
                        /// UnicodeEncoding with its default constructor is UTF-16 little-endian,
                        /// and GetBytes adds no byte order mark, so both sides must use this same
                        /// encoding.
                        /// </summary>
                        public UnicodeEncoding streamEncoding;

                        /// <summary>
                        /// The stream is stored, not opened or owned here; the caller keeps
                        /// responsibility for closing it.
                        /// </summary>
                        public StreamString(Stream ioStream)
                        {
                                this.ioStream = ioStream;
                                streamEncoding = new UnicodeEncoding();
                        }

                        /// <summary>
                        /// Reads a two-byte big-endian length, then that many bytes, and decodes
                        /// them as UTF-16.
                        /// </summary>
                        public string ReadString()
                        {
                                int len;
                                // The first byte is the high byte: bytes 0x01 and 0x2C give 1 *
                                // 256 + 44 = 300 bytes, which is 150 UTF-16 code units.
                                len = ioStream.ReadByte() * 256;
                                len += ioStream.ReadByte();
                                byte[] inBuffer = new byte[len];
                                int offset = 0, read;
                                // Read may return fewer bytes than asked for, so the loop keeps
                                // reading into the rest of the buffer until len bytes have arrived
                                // or Read returns 0.
                                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
                                {
                                        offset += read;
                                }

                                // A length of zero gives an empty buffer, which decodes to an
                                // empty string.
                                return streamEncoding.GetString(inBuffer);
                        }

                        /// <summary>
                        /// Writes the two-byte length header, then the encoded bytes, and flushes.
                        /// </summary>
                        public int WriteString(string outString)
                        {
                                int len;
                                // Each UTF-16 code unit takes two bytes, so "abc" encodes to 6
                                // bytes.
                                byte[] outBuffer = streamEncoding.GetBytes(outString);
                                len = outBuffer.Length;
                                // Two header bytes can hold at most 65535, so the byte count
                                // written is capped at UInt16.MaxValue.
                                if (len > UInt16.MaxValue)
                                {
                                        len = (int)UInt16.MaxValue;
                                }
                                // High byte first, then low byte: for 6 bytes the header is 0x00
                                // then 0x06, the order ReadString expects.
                                ioStream.WriteByte((byte)(len / 256));
                                ioStream.WriteByte((byte)(len & 255));
                                ioStream.Write(outBuffer, 0, len);
                                // Flushing sends the whole frame at once, so a reader on the other
                                // end is not left waiting on bytes still held in a buffer.
                                ioStream.Flush();

                                // Returns the encoded byte count plus the two header bytes: "abc"
                                // gives 6 + 2 = 8.
                                return outBuffer.Length + 2;
                        }
                }
    }
}
