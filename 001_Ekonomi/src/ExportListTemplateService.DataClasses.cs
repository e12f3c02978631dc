/*
 * Holds in-memory settings records, such as currencies, VAT rates, payment terms, backup jobs and
 * database connections, together with a user-permission copier, a length-framed string channel and
 * two short-backed enums. The record classes set defaults in their constructors and offer Copy,
 * which overwrites the receiver's fields one by one from another instance. Other code can
 * therefore edit a separate instance and then write the result into an object it already holds,
 * and existing references see the change. StreamString frames each UTF-16 string with a two-byte
 * big-endian length so that a reader on the same stream knows where one message ends.
 */
using System.Windows.Forms;
using System.IO;
using System.Data.Sql;
using Microsoft.Win32;
using System.Text;
using System.DirectoryServices;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Net.Mail;
using System.Data.SqlClient;
using System.Data;
using BarcodeLib;
using ZXing;

namespace Ekonomi
{
    public partial class ExportListTemplateService : Form
    {
        private partial class Users2
        {
            /// <summary>
            /// Assigns each listed field from the source onto this instance, so the receiver keeps
            /// its identity while taking on the other user's name, password, admin flag, per-area
            /// permissions, search limits and logging flags. Strings and value types are assigned
            /// directly, so no objects are shared that could later change under the receiver. A
            /// null argument throws NullReferenceException on the first read.
            /// </summary>
            public void Copy(Users2 copy)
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

        private class Terms
        {
            public short Days;
            public string Name;

            public Terms()
            {
                // Starts at zero days with an empty name, so an unfilled entry is never null when
                // displayed or compared.
                Days = 0;
                Name = "";
            }

            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                // A single empty string is assigned to both fields, so neither starts out null.
                string empty = "";
                Name = empty;
                Abbreviation = empty;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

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

            public Currencies()
            {
                string empty = "";
                International = empty;
                Name = empty;
                Abbreviation = empty;
                // Defaults describe a currency placed after the amount, with two decimals, a Round
                // value of 1, neither rounding flag set, and the abbreviation used instead of the
                // international code.
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                // A single space is the default separator, which takes effect only where Divider
                // is true.
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0;
                Redebit = 0;
            }

            /// <summary>
            /// Copies every field this class declares, including the rounding, divider and display
            /// flags, so that the copy formats amounts the same way the source does.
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

        private class Vats
        {
            public string Name;
            public float Percentage;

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

        private class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                Name = "";
            }

            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }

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

            public DatabaseConnections()
            {
                string empty = "";
                Name = empty;
                FileName = empty;
                DataSource = empty;
                // Windows authentication, integrated security and user instance all start out
                // true, with empty credentials, so a new entry leans on the current Windows
                // account until SQL login details are entered.
                WindowsAuthentication = true;
                Username = empty;
                Password = empty;
                IntegratedSecurity = true;
                UserInstance = true;
                // The timeout is stored as a short, so any value set here or copied in must fit in
                // that range.
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Credentials are copied along with the rest of the connection settings, so the
            /// receiver can connect exactly as the source does.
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

        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string empty = "";
                Name = empty;
                Currency = empty;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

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
            /// A new backup entry starts with no folder, a frequency and message setting of zero,
            /// and none of the database, settings or users parts selected.
            /// </summary>
            public Backups()
            {
                string empty = "";
                Name = empty;
                Folder = empty;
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

        public class StreamString
        {
            /// <summary>
            /// The caller owns this stream. The class never closes or disposes it, and ReadString
            /// and WriteString use it in turn for framing.
            /// </summary>
            public Stream ioStream;
            /// <summary>
            /// UnicodeEncoding with default settings is UTF-16 little-endian, so each char takes
            /// two bytes and GetBytes adds no byte-order mark.
            /// </summary>
            public UnicodeEncoding streamEncoding;
            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new UnicodeEncoding();
            }
            /// <summary>
            /// Reads one frame: a two-byte big-endian length, then that many bytes decoded as
            /// UTF-16.
            /// </summary>
            public string ReadString()
            {
                // The high byte comes first. For example, bytes 1 and 44 give 1*256 + 44 = 300
                // bytes, or 150 chars.
                int len = ioStream.ReadByte() * 256;
                len += ioStream.ReadByte();
                var inBuffer = new byte[len];
                int offset = 0, read;
                // A single Read may return fewer bytes than requested, so the loop keeps reading
                // until the frame is full. It stops early if Read returns 0 at end of stream, and
                // the unfilled tail of the buffer stays zero.
                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }
                // The whole buffer is decoded, so a frame cut short by end of stream yields
                // trailing '\0' chars.
                return streamEncoding.GetString(inBuffer);
            }
            /// <summary>
            /// Writes one frame that ReadString on the other end can split back out. The frame is a
            /// two-byte length followed by the encoded bytes.
            /// </summary>
            public int WriteString(string outString)
            {
                // "Hi" encodes to 4 bytes, so its frame is 0x00 0x04 followed by those 4 bytes.
                var outBuffer = streamEncoding.GetBytes(outString);
                int len = outBuffer.Length;
                int k;
                // Two length bytes can express at most 65535, so longer payloads are cut to that
                // many bytes. A 70000-byte string is written as its first 65535 bytes with the
                // prefix 255, 255.
                if (len <= 65535)
                {
                    k = len;
                }
                else
                {
                    k = 65535;
                }
                len = k;
                // The length is split high byte first to match ReadString. For 300, 300/256 = 1
                // and (byte)300 = 44.
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)(len));
                ioStream.Write(outBuffer, 0, len);
                // The flush pushes the frame out immediately, so a reader blocked on the other end
                // of the stream does not wait on buffered bytes.
                ioStream.Flush();

                // The return value is computed from the full encoded size plus the two prefix
                // bytes. For "Hi" it is 4 + 2 = 6.
                return outBuffer.Length + 2;
            }
        }

        /// <summary>
        /// Explicit short values keep each member's number fixed, so casts to and from short give
        /// the same results even if members are reordered.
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
        /// The levels rise from 0 for None to 2 for Full, so their numeric values can be compared
        /// in order.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }
    }
}
