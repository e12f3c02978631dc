/*
 * Declares, inside the TextDocument form, the enums and small nested record classes that hold
 * settings data: users with per-area access levels and flags, payment terms, units, currencies,
 * VAT rates, price groups, database connection settings, countries, backups, titles and standard
 * discounts. Each record class has a constructor that sets a fixed default for every field and a
 * Copy method that overwrites every field of an existing instance from another one, so callers
 * holding the instance see the new values. StreamString reads and writes strings on a stream as a
 * two-byte length followed by UTF-16 bytes, and both ends must use it for the framing to match.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using BarcodeLib;

namespace Ekonomi
{
    public partial class TextDocument : Form
    {
        /// <summary>
        /// Backed by int, with None = 0 and TextEditor = 1 because no explicit values are given.
        /// </summary>
        private enum Action : int
        {
            None,
            TextEditor
        };

        /// <summary>
        /// Backed by short; the values run from None = 0 up to SelectAndPrint = 10 in declaration
        /// order, so reordering members changes any stored or compared numbers.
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
        /// Public so it can appear in public signatures; the implicit values are None = 0, Limited
        /// = 1 and Full = 2.
        /// </summary>
        public enum UserAccess : short
        {
            /// <summary>
            /// Type Of User Access None 
            /// </summary>
            None,
            /// <summary>
            /// Type Of User Access Limited 
            /// </summary>
            Limited,
            /// <summary>
            /// Type Of User Access Full 
            /// </summary>
            Full
        }

        /// <summary>
        /// Holds one user's identity, an access level for each read, save-new, save-changes and
        /// delete action per record area, per-area result limits, and yes/no flags for other
        /// features and for which operations are logged.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            /// <summary>
            /// Defaults to false in the constructor, so a fresh instance is not an administrator.
            /// </summary>
            public bool Admin;
            /// <summary>
            /// Short number that the constructor sets to 0.
            /// </summary>
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// Result limits are int, while access levels are UserAccess values; the constructor
            /// sets each of the six limits to 1, not 0.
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
            /// Builds the most restricted user: empty strings, every UserAccess field None, every
            /// bool false and every max-search-results field 1.
            /// </summary>
            public Users2()
            {
                // One empty string assigned to all three string fields; strings are immutable, so
                // sharing it cannot link the fields.
                String X = "";
                UserName = X;
                FullName = X;
                Password = X;
                Admin = false;
                PasswordCriteria = 0;
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // The limit starts at 1, so an unconfigured user has a non-zero result cap.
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
                Print = false;
                Settings = false;
                Backup = false;
                BackupRemote = false;
                PrintTemplate = false;
                MassUpdate = false;
                Export = false;
                Email = false;
                ChangePassword = false;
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
            /// Overwrites every field with the value from copy, in the same order as the
            /// constructor; a null argument throws NullReferenceException on the first read. All
            /// fields are strings, enums, numbers or bools, so after the call the two instances
            /// share no mutable state.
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

        /// <summary>
        /// Pairs a name with a day count; both are reset by the constructor and replaced together
        /// by Copy.
        /// </summary>
        private class Terms
        {
            public short Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = "";
            }

            /// <summary>
            /// Same field-by-field overwrite as the other record classes; the instance keeps its
            /// identity, only its values change.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Name plus abbreviation, both starting as empty strings.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;
            public Units()
            {
                String X = "";
                Name = X;
                Abbreviation = X;
            }
            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Public, unlike most siblings, so it can be used outside the form; it holds display and
        /// rounding settings for one currency.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            /// <summary>
            /// The constructor sets Suffix true, Decimals 2 and Round 1.
            /// </summary>
            public bool Suffix;
            public short Decimals;
            public double Round;
            public bool RoundUp;
            public bool RoundDown;
            public bool Default;
            public bool Divider;
            /// <summary>
            /// Text used with Divider; defaults to a single space while Divider itself defaults to
            /// false.
            /// </summary>
            public string StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            public double Ignore;
            public double Redebit;
            /// <summary>
            /// Gives a new currency 2 decimals, suffix on, abbreviation use on, international code
            /// off, both rounding direction flags off, and Ignore and Redebit at 0.
            /// </summary>
            public Currencies()
            {
                string X = "";
                International = X;
                Name = X;
                Abbreviation = X;
                // Suffix defaults to true, the only bool besides UseAbbreviation that starts true.
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                // A space, not an empty string, so the only string field not left empty.
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0;
                Redebit = 0;
            }
            /// <summary>
            /// Copies all fifteen fields, including Default, so the target takes on the copied
            /// default flag as well.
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
        /// A named rate stored as float; the constructor starts it at an empty name and 0.
        /// </summary>
        private class Vats
        {
            public string Name;
            /// <summary>
            /// Float holds about seven significant digits.
            /// </summary>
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

        /// <summary>
        /// Holds a single name, empty by default.
        /// </summary>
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

        /// <summary>
        /// Holds the settings for one database connection: name, file, data source, credentials and
        /// flags.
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
            /// Defaults set WindowsAuthentication, IntegratedSecurity, UserInstance and
            /// UseUserForSQLAuth to true and leave Username and Password empty.
            /// </summary>
            public DatabaseConnections()
            {
                String X = "";
                Name = X;
                FileName = X;
                DataSource = X;
                WindowsAuthentication = true;
                Username = X;
                Password = X;
                IntegratedSecurity = true;
                UserInstance = true;
                // Short field, set to 30 in the constructor.
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }
            /// <summary>
            /// Copies all ten fields, including Username and Password, into this instance.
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
        /// Pairs a country name with a currency string, both empty by default.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;
            public Countries()
            {
                string X = "";
                Name = X;
                Currency = X;
            }
            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Describes one backup entry; Frequency, Message and DatabaseNumber are short numbers, all
        /// 0 by default.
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
            /// A new entry has empty name and folder, numeric fields at 0 and the Overwrite,
            /// Database, Settings and Users flags all false.
            /// </summary>
            public Backups()
            {
                string X = "";
                Name = X;
                Folder = X;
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
        /// Holds a single name, empty by default.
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
        /// Holds one float percentage, 0 by default.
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
        /// Frames strings on a stream as a big-endian two-byte byte count followed by that many
        /// UTF-16 bytes, so one string is at most 65535 bytes.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            /// <summary>
            /// UnicodeEncoding with its default settings is little-endian UTF-16, and GetBytes adds
            /// no byte-order mark.
            /// </summary>
            public UnicodeEncoding streamEncoding;
            /// <summary>
            /// Keeps the given stream; this class does not open, close or dispose it.
            /// </summary>
            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                this.streamEncoding = new UnicodeEncoding();
            }
            /// <summary>
            /// Reads the two-byte length, then loops because Read may return fewer bytes than asked
            /// for, and decodes the filled buffer as UTF-16.
            /// </summary>
            public string ReadString()
            {
                int len;
                // High byte first: for a header of 0x01 0x2C, len = 1 * 256 + 44 = 300.
                len = this.ioStream.ReadByte() * 256;
                len += this.ioStream.ReadByte();
                // A zero length yields an empty buffer and so an empty string.
                byte[] inBuffer = new byte[len];
                int offset = 0, read;
                // Stops when len bytes are in or when Read returns 0 at end of stream; in the
                // second case the rest of the buffer stays zero bytes, which are still decoded.
                while (offset < len && (read = this.ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }

                // Decodes the whole buffer, not just offset bytes.
                return this.streamEncoding.GetString(inBuffer);
            }
            /// <summary>
            /// Writes the length header and payload, flushes, and returns the encoded length plus 2
            /// for the header.
            /// </summary>
            public int WriteString(string outString)
            {
                int bytes;
                // Two bytes per UTF-16 code unit: "Hi" becomes 4 bytes.
                byte[] outBuffer = this.streamEncoding.GetBytes(outString);
                bytes = outBuffer.Length;
                int actual;
                // Caps the count at 65535, the largest value two bytes can hold; longer payloads
                // are cut to their first 65535 bytes.
                if (bytes > (65535))
                { actual = 65535; }
                else { actual = bytes; }
                bytes = actual;
                // High byte then low byte; for 300 bytes this writes 1 and 44, matching how
                // ReadString rebuilds the length.
                this.ioStream.WriteByte((byte)(bytes / 256));
                this.ioStream.WriteByte((byte)(bytes));
                // Writes only the capped count, so the payload always agrees with the header.
                this.ioStream.Write(outBuffer, 0, bytes);
                // Flushes so the reader on the other end gets the whole message without waiting
                // for more writes.
                this.ioStream.Flush();

                // Uses the uncapped length, so for "Hi" it returns 6, and for payloads over 65535
                // bytes it returns more than was written.
                return outBuffer.Length + 2;
            }
        }
    }
}
