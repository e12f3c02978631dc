/*
 * Holds the small record types that the CustomerTransaction form keeps as nested classes. Each
 * class pairs public fields with a constructor that sets defaults and a Copy method that
 * overwrites every field from another instance, so one record can be refreshed from another
 * without swapping object references. Users2 gets the same kind of Copy for its permission and
 * logging flags. StreamString frames strings on a stream as a two-byte big-endian byte count
 * followed by UTF-16 bytes, so both ends must use ReadString and WriteString as a pair. Two
 * short-backed enums name the kinds of SQL operation and the three levels of register access.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net.Mail;
using System.Management;

namespace Ekonomi
{
    public partial class CustomerTransaction : System.Windows.Forms.Form
    {

        partial class Users2
        {
            /// <summary>
            /// Assigns each member named below from copy onto this instance one by one. Afterwards
            /// the two objects hold equal values but stay separate objects, so setting a field on
            /// one later does not change the other. Passing null throws NullReferenceException on
            /// the first read. A member not listed here keeps its old value, so a new member needs
            /// its own line here to be carried over.
            /// </summary>
            public void Copy(Users2 copy)
            {
                this.UserName = copy.UserName;
                this.FullName = copy.FullName;
                this.Password = copy.Password;
                this.Admin = copy.Admin;
                this.PasswordCriteria = copy.PasswordCriteria;
                // Each register follows the same group of Read, SaveNew, SaveChanges and Delete,
                // and some registers add MaxSearchResults; the groups below repeat that order for
                // templates, orders, bills and the rest.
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
                // The Log flags echo the operation names in SqlTransactionType, single and multi,
                // followed by export, print and email.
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
        /// Pairs a name with a day count; Days is a short, so it holds at most 32767, and a new
        /// instance starts at zero days with an empty name.
        /// </summary>
        class Terms
        {
            public short Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = "";
            }

            /// <summary>
            /// Both fields are overwritten from copy; the Name string is shared rather than
            /// duplicated, which is harmless because .NET strings are immutable.
            /// </summary>
            public void Copy(Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                Name = "";
                Abbreviation = "";
            }

            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Unlike most of its sibling classes this one is public, so code outside the form can
        /// create and copy Currencies records through the form type.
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
            /// A new currency starts with two decimals, a Round step of 1, Suffix and
            /// UseAbbreviation on, a single space in StringDivider with Divider off, and zero for
            /// Ignore and Redebit.
            /// </summary>
            public Currencies()
            {
                International = "";
                Name = "";
                Abbreviation = "";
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
            /// Copies all fifteen fields, Default included, so copying the record that has Default
            /// set makes the target claim Default as well.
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

        class Vats
        {
            public string Name;
            /// <summary>
            /// Percentage is a float, so a rate such as 12.5 is stored exactly while one such as
            /// 0.1 is only approximate.
            /// </summary>
            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0;
            }

            public void Copy(Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                Name = "";
            }
            public void Copy(PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        class DatabaseConnections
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
            /// ConnectTimeOut is a short, so it cannot go above 32767.
            /// </summary>
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// A new entry starts with WindowsAuthentication, IntegratedSecurity, UserInstance and
            /// UseUserForSQLAuth all true and a ConnectTimeOut of 30, with every string empty.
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
            /// Copies all ten fields including Username and Password, so the target ends up holding
            /// the same credentials as the source.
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

        class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                Name = "";
                Currency = "";
            }

            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        class Backups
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
            /// Every flag starts false and every number zero, so a new entry selects none of
            /// Database, Settings or Users until they are set.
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

        class Titles
        {
            public string Name;

            public Titles()
            {
                Name = "";
            }

            public void Copy(Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        class StandardDiscounts
        {
            /// <summary>
            /// Percent is a float and starts at zero for a new instance.
            /// </summary>
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0;
            }

            public void Copy(StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        // Defines the data protocol for reading and writing strings on our stream
        public class StreamString
        {
            /// <summary>
            /// The stream is held by reference and never closed or disposed here; whoever created
            /// it stays responsible for its lifetime.
            /// </summary>
            public Stream ioStream;
            /// <summary>
            /// UnicodeEncoding built with no arguments is UTF-16 little-endian, and GetBytes adds
            /// no byte order mark, so each basic-plane character costs exactly two bytes.
            /// </summary>
            public System.Text.UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new System.Text.UnicodeEncoding();
            }

            /// <summary>
            /// Reads the two-byte length prefix, then fills a buffer of that size before decoding
            /// it.
            /// </summary>
            public string ReadString()
            {
                int len = 0;
                // The first byte is the high byte: bytes 0x01 and 0x02 give 1*256 + 2 = 258 bytes,
                // which decode to 129 UTF-16 characters.
                len = ioStream.ReadByte() * 256;
                len = ioStream.ReadByte() + len; // Variable is first byte, then second byte
                byte[] inBuffer = new byte[len];
                int offset = 0, read;
                // Stream.Read may return fewer bytes than asked for, so this keeps reading into
                // the unfilled part of the buffer until len bytes have arrived or Read returns 0
                // at end of stream; offset counts the bytes filled so far.
                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }

                // Decodes the whole buffer, so the text holds exactly the characters whose bytes
                // were announced by the prefix.
                return streamEncoding.GetString(inBuffer);
            }

            /// <summary>
            /// Encodes the string, writes the two-byte length and the payload, then flushes.
            /// </summary>
            public int WriteString(string outString)
            {
                int len = 0;

                byte[] outBuffer = streamEncoding.GetBytes(outString);
                len = outBuffer.Length;

                // The prefix has only two bytes, so the byte count is capped at 65535 and any
                // bytes beyond that are not written.
                if (len > UInt16.MaxValue)
                {
                    len = (int)UInt16.MaxValue;
                }
                // High byte first, then low byte: for 300 bytes that is 300/256 = 1 and (byte)300
                // = 44, and ReadString rebuilds 1*256 + 44 = 300.
                ioStream.WriteByte((byte)((int)len / 256));
                ioStream.WriteByte((byte)len);
                ioStream.Write(outBuffer, 0, len);
                // Flushing pushes the message out at once, so a reader waiting in ReadString on
                // the other end is not held up by buffered data.
                ioStream.Flush();

                // Returns the encoded length plus the two prefix bytes; "Hi" encodes to 4 bytes,
                // so the result is 6.
                return outBuffer.Length + 2;
            }
        }

        /// <summary>
        /// Backed by short with explicit numbers, so a cast to short always yields the values
        /// written here; each Multi value sits right after its single counterpart.
        /// </summary>
        enum SqlTransactionType : short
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

        // Set up users access to registers
        public enum UserAccess : short
        {
            /// <summary>
            /// Values rise from None at 0 through Limited at 1 to Full at 2.
            /// </summary>
            None = 0,
            Limited = 1,
            Full = 2
        }
    }
}
