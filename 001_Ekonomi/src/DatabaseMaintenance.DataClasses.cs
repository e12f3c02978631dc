/*
 * Nested types of the DatabaseMaintenance form that hold its settings records as public fields:
 * users with per-area access rights, payment terms, units, currencies, VAT rates, price groups,
 * database connections, countries, backups, titles and standard discounts. Each record class sets
 * its defaults in its constructor and has a Copy method that overwrites the current instance field
 * by field from another one, rather than creating a new object. StreamString reads and writes
 * strings on a stream, each framed by a two-byte length prefix. Three further classes hold machine
 * and OS details as plain strings, and two short-based enums classify SQL operations and access
 * levels.
 */
namespace Ekonomi
{
    using BarcodeLib;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing.Imaging;
    using System.IO;
    using System.IO.Compression;
    using System.Management;
    using System.Net.Mail;
    using System.Security.Cryptography;
    using System.Text;
    using System.Web;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using ZXing;
    using ZXing.Common;

    public partial class DatabaseMaintenance : Form
    {
        private partial class Users2
        {
            /// <summary>
            /// A new user starts with no rights: every per-area access level is UserAccess.None,
            /// every feature and logging flag is false, and the name, full name and password are
            /// empty strings.
            /// </summary>
            public Users2()
            {
                // The chained assignment sets str to "" and UserName to the same value, and str is
                // then reused. All three strings therefore share one empty-string reference, which
                // is harmless because strings are immutable.
                string str;
                this.UserName = str = "";
                this.FullName = str;
                this.Password = str;
                this.Admin = false;
                this.PasswordCriteria = 0;

                this.CustomerRead = DatabaseMaintenance.UserAccess.None;
                this.CustomerSaveNew = DatabaseMaintenance.UserAccess.None;
                this.CustomerSaveChanges = DatabaseMaintenance.UserAccess.None;
                this.CustomerDelete = DatabaseMaintenance.UserAccess.None;
                // Each MaxSearchResults default is 1, not 0. A fresh user keeps this value until
                // Copy or other code replaces it.
                this.CustomerMaxSearchResults = 1;

                this.TemplateRead = DatabaseMaintenance.UserAccess.None;
                this.TemplateSaveNew = DatabaseMaintenance.UserAccess.None;
                this.TemplateSaveChanges = DatabaseMaintenance.UserAccess.None;
                this.TemplateDelete = DatabaseMaintenance.UserAccess.None;

                this.OrderRead = DatabaseMaintenance.UserAccess.None;
                this.OrderSaveNew = DatabaseMaintenance.UserAccess.None;
                this.OrderSaveChanges = DatabaseMaintenance.UserAccess.None;
                this.OrderDelete = DatabaseMaintenance.UserAccess.None;
                this.OrderMaxSearchResults = 1;

                this.BillRead = DatabaseMaintenance.UserAccess.None;
                this.BillSaveNew = DatabaseMaintenance.UserAccess.None;
                this.BillSaveChanges = DatabaseMaintenance.UserAccess.None;
                this.BillDelete = DatabaseMaintenance.UserAccess.None;
                this.BillMaxSearchResults = 1;

                this.PaymentRead = DatabaseMaintenance.UserAccess.None;
                this.PaymentSaveNew = DatabaseMaintenance.UserAccess.None;
                this.PaymentSaveChanges = DatabaseMaintenance.UserAccess.None;
                this.PaymentDelete = DatabaseMaintenance.UserAccess.None;
                this.PaymentMaxSearchResults = 1;

                this.VerificationRead = DatabaseMaintenance.UserAccess.None;
                this.VerificationSaveNew = DatabaseMaintenance.UserAccess.None;
                this.VerificationSaveChanges = DatabaseMaintenance.UserAccess.None;
                this.VerificationDelete = DatabaseMaintenance.UserAccess.None;

                this.CompanyRead = DatabaseMaintenance.UserAccess.None;
                this.CompanySaveNew = DatabaseMaintenance.UserAccess.None;
                this.CompanySaveChanges = DatabaseMaintenance.UserAccess.None;
                this.CompanyDelete = DatabaseMaintenance.UserAccess.None;

                this.TicketRead = DatabaseMaintenance.UserAccess.None;
                this.TicketSaveNew = DatabaseMaintenance.UserAccess.None;
                this.TicketSaveChanges = DatabaseMaintenance.UserAccess.None;
                this.TicketDelete = DatabaseMaintenance.UserAccess.None;

                this.DocumentRead = DatabaseMaintenance.UserAccess.None;
                this.DocumentSaveNew = DatabaseMaintenance.UserAccess.None;
                this.DocumentSaveChanges = DatabaseMaintenance.UserAccess.None;
                this.DocumentDelete = DatabaseMaintenance.UserAccess.None;
                this.DocumentMaxSearchResults = 1;

                this.OfferRead = DatabaseMaintenance.UserAccess.None;
                this.OfferSaveNew = DatabaseMaintenance.UserAccess.None;
                this.OfferSaveChanges = DatabaseMaintenance.UserAccess.None;
                this.OfferDelete = DatabaseMaintenance.UserAccess.None;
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
            /// Overwrites this user with every value from copy, including Password and all access
            /// levels and flags, so the two objects end up equal but remain separate instances. The
            /// string fields share references with copy, which is harmless since strings are
            /// immutable. A null argument throws a NullReferenceException on the first line. A new
            /// field added to this class must be added here too, or copying a user will silently
            /// keep the old value.
            /// </summary>
            public void Copy(DatabaseMaintenance.Users2 copy)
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
        /// Payment-terms record: a day count stored as a short, plus a display name.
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

            /// <summary>
            /// Copies both fields from copy. Like every Copy in this file, it dereferences copy
            /// without a null check.
            /// </summary>
            public void Copy(DatabaseMaintenance.Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Unit record with a name and an abbreviation, both empty by default.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string str;
                this.Name = str = "";
                this.Abbreviation = str;
            }

            public void Copy(DatabaseMaintenance.Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Currency record and the only settings class here that is public. Its fields describe how
        /// the currency is named and formatted (symbol placement, decimals, rounding, divider
        /// text); no formatting logic is shown here.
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
            /// Defaults: the symbol comes after the amount (Suffix true), two decimals, a rounding
            /// step of 1.0 with neither round-up nor round-down set, a single-space divider string
            /// with the divider turned off, and the abbreviation used instead of the international
            /// code.
            /// </summary>
            public Currencies()
            {
                string str;
                this.International = str = "";
                this.Name = str;
                this.Abbreviation = str;
                // Suffix defaults to true while the strings default to empty, so a fresh currency
                // has a placement set but no symbol text yet.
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
            /// Copies all fifteen fields, including Default, so copying a record marked as default
            /// makes this instance default too.
            /// </summary>
            public void Copy(DatabaseMaintenance.Currencies copy)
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
        /// VAT record: a name and a percentage held as a float, 0 by default.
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

            /// <summary>
            /// Copies name and percentage; float assignment copies the value exactly.
            /// </summary>
            public void Copy(DatabaseMaintenance.Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Price-group record with only a name.
        /// </summary>
        private class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                this.Name = "";
            }

            public void Copy(DatabaseMaintenance.PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Connection settings record for a database. The credentials are kept as plain string
        /// fields, and Copy passes them on unchanged.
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
            /// Defaults favour Windows authentication: WindowsAuthentication, IntegratedSecurity,
            /// UserInstance and UseUserForSQLAuth all start true, the user name and password are
            /// empty, and ConnectTimeOut is 30.
            /// </summary>
            public DatabaseConnections()
            {
                string str;
                this.Name = str = "";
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
            /// Copies all ten fields, including Username and Password.
            /// </summary>
            public void Copy(DatabaseMaintenance.DatabaseConnections copy)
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
        /// Country record pairing a name with a currency, both held as strings.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string str;
                this.Name = str = "";
                this.Currency = str;
            }

            public void Copy(DatabaseMaintenance.Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Backup job record. Frequency and Message are short codes whose meaning is not defined
        /// here. Database, Settings and Users are booleans, and DatabaseNumber is a short index,
        /// all zero or false by default.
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

            public Backups()
            {
                string str;
                this.Name = str = "";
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
            /// Copies all nine fields; Folder and Name are shared string references.
            /// </summary>
            public void Copy(DatabaseMaintenance.Backups copy)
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
        /// Title record with only a name.
        /// </summary>
        private class Titles
        {
            public string Name;

            public Titles()
            {
                this.Name = "";
            }

            public void Copy(DatabaseMaintenance.Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Standard-discount record with one float percentage, 0 by default.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                this.Percent = 0f;
            }

            /// <summary>
            /// Copies the single percentage value.
            /// </summary>
            public void Copy(DatabaseMaintenance.StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Frames strings on a stream. Each message is a two-byte big-endian byte count followed by
        /// that many bytes of UTF-16 text. Reader and writer must both use this class or this exact
        /// layout, because nothing else marks where a message ends.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            /// <summary>
            /// The UnicodeEncoding default constructor gives little-endian UTF-16, and GetBytes
            /// emits no byte-order mark, so the payload is only the text's code units.
            /// </summary>
            public UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                this.streamEncoding = new UnicodeEncoding();
            }

            /// <summary>
            /// Rebuilds the length from the high byte and then the low byte. For example, the bytes
            /// 0x01 and 0x02 give 1 * 256 + 2 = 258 bytes, which decode to 129 UTF-16 characters.
            /// The prefix counts bytes, not characters.
            /// </summary>
            public string ReadString()
            {
                int num = this.ioStream.ReadByte() * 0x100;
                num = this.ioStream.ReadByte() + num;
                byte[] buffer = new byte[num];
                int offset = 0, read;
                // Stream.Read may return fewer bytes than requested, so the loop keeps reading
                // until the buffer is full or Read returns 0. If the stream ends early, the
                // unfilled tail of the buffer stays zero and is still decoded.
                while (offset < num && (read = this.ioStream.Read(buffer, offset, num - offset)) > 0)
                {
                    offset += read;
                }
                return this.streamEncoding.GetString(buffer);
            }

            /// <summary>
            /// Encodes the whole string, then writes a two-byte length and the payload. For "Hej",
            /// the 3 characters encode to 6 bytes, so the stream gets 0x00 0x06 followed by the 6
            /// bytes.
            /// </summary>
            public int WriteString(string outString)
            {
                byte[] bytes = this.streamEncoding.GetBytes(outString);
                int length = bytes.Length;
                // The prefix can express at most 0xFFFF (65535), so larger payloads are capped.
                // For example, a 40000-character string encodes to 80000 bytes, and only the first
                // 65535 bytes are written.
                int count = (length > 0xffff) ? 0xffff : length;
                // The high byte is written first to match ReadString. The cast on the next line
                // keeps only the low 8 bits of count.
                this.ioStream.WriteByte((byte)(count / 0x100));
                this.ioStream.WriteByte((byte)count);
                this.ioStream.Write(bytes, 0, count);
                // Flushing after each message pushes it to the stream at once, so a reader blocked
                // in ReadString can go on without waiting for more writes.
                this.ioStream.Flush();
                // The result is the full encoded length plus the two prefix bytes; for "Hej" that
                // is 6 + 2 = 8.
                return (bytes.Length + 2);
            }
        }

        /// <summary>
        /// Holds machine details as strings: processor counts, system type, memory size, board
        /// vendor, video caption and processor id. All default to empty, and unlike the settings
        /// records it has no Copy method.
        /// </summary>
        private class ComputerSoftFingerPrint
        {

            public string NumberOfLogicalProcessors;
            public string NumberOfProcessors;
            public string SystemType;
            public string TotalPhysicalMemory;

            public string MBVendor;
            public string VideoCaption;
            public string ProcessorId;

            public ComputerSoftFingerPrint()
            {
                string str;
                this.NumberOfLogicalProcessors = str = "";
                this.NumberOfProcessors = str;
                this.SystemType = str;
                this.TotalPhysicalMemory = str;
                this.MBVendor = str;
                this.VideoCaption = str;
                this.ProcessorId = str;
            }
        }

        /// <summary>
        /// Holds install date, serial number and OS caption as strings, empty by default.
        /// </summary>
        private class ComputerHardFingerPrint
        {
            public string InstallDate;
            public string SerialNumber;
            public string OSCaption;

            public ComputerHardFingerPrint()
            {
                string str;
                this.InstallDate = str = "";
                this.SerialNumber = str;
                this.OSCaption = str;
            }
        }

        /// <summary>
        /// Holds operating-system details such as caption, code set, service-pack text, last boot
        /// time, architecture, version and system folders, all as strings. Even time and version
        /// values are text here, so any parsing happens wherever they are used.
        /// </summary>
        private class OSInformation
        {
            public string Caption;
            public string CodeSet;
            public string CSDVersion;
            public string LastBootUpTime;
            public string OSArchitecture;
            public string Version;
            public string SystemDirectory;
            public string WindowsDirectory;

            public OSInformation()
            {
                string str;
                this.Caption = str = "";
                this.CodeSet = str;
                this.CSDVersion = str;
                this.LastBootUpTime = str;
                this.OSArchitecture = str;
                this.Version = str;
                this.SystemDirectory = str;
                this.WindowsDirectory = str;
            }
        }

        /// <summary>
        /// Kinds of SQL operation, stored as short. The explicit values fix each member's number,
        /// so reordering the members does not change the numbers. None is 0 and is therefore the
        /// value of an unassigned field of this type.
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
            SelectAndPrint = 10,
        }

        /// <summary>
        /// Access level for each area of a user's rights. None is 0, so it is both the default of
        /// the type and the value the Users2 constructor assigns, and the levels rise from None
        /// through Limited to Full.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2,
        }
    }
}
