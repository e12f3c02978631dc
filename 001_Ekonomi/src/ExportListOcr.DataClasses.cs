/*
 * Holds the nested data records that the ExportListOcr form works with: a user's access levels and
 * switches, payment terms, units, currencies, VAT rates, price groups, database connection
 * settings, countries, backup jobs, titles and standard discounts. It also holds a helper that
 * frames strings on a stream, and two short-backed enums. Each record class follows one pattern. A
 * parameterless constructor puts every field into a known default, and Copy overwrites the fields
 * of an existing instance from another one, so the object is refilled without replacing the
 * reference. StreamString writes each string as a two-byte length, high byte first, followed by
 * UTF-16 bytes, so the writer and the reader must both use this framing to stay in step.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class ExportListOcr : Form
    {
        /// <summary>
        /// Per-user record. It holds identity strings, an Admin flag, a PasswordCriteria number and
        /// a UserAccess level for read, save-new, save-changes and delete in each area. It also
        /// holds result caps for some areas and plain Boolean switches. All fields are public and
        /// mutable, and nothing in this class checks that the values agree with each other.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public Boolean Admin;
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// Only the customer, order, bill, payment, document and offer areas carry a
            /// MaxSearchResults cap. The template, verification, company and ticket areas have the
            /// four access levels but no cap field.
            /// </summary>
            public Int32 CustomerMaxSearchResults;
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;
            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public Int32 OrderMaxSearchResults;
            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public Int32 BillMaxSearchResults;
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;

            public Int32 PaymentMaxSearchResults;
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
            public Int32 DocumentMaxSearchResults;
            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public Int32 OfferMaxSearchResults;
            public Boolean Print;
            public Boolean Settings;
            public Boolean Backup;
            public Boolean BackupRemote;
            public Boolean PrintTemplate;
            public Boolean MassUpdate;
            public Boolean Export;
            public Boolean Email;
            public Boolean ChangePassword;
            public Boolean LogSelect;
            public Boolean LogMultiSelect;
            public Boolean LogUpdate;
            public Boolean LogMultiUpdate;
            public Boolean LogInsert;
            public Boolean LogMultiInsert;
            public Boolean LogDelete;
            public Boolean LogMultiDelete;
            public Boolean LogExport;
            public Boolean LogPrint;
            public Boolean LogEmail;

            /// <summary>
            /// A new instance starts with nothing granted. Every UserAccess field is None, every
            /// Boolean is false, the strings are empty and PasswordCriteria is 0, so any value not
            /// filled in later stays at no access or off.
            /// </summary>
            public Users2()
            {
                string stringEmpty = string.Empty;
                UserName = stringEmpty;
                FullName = stringEmpty;
                Password = stringEmpty;
                Admin = false;
                PasswordCriteria = 0;
                CustomerRead = ExportListOcr.UserAccess.None;
                CustomerSaveNew = ExportListOcr.UserAccess.None;
                CustomerSaveChanges = ExportListOcr.UserAccess.None;
                CustomerDelete = ExportListOcr.UserAccess.None;
                // Each MaxSearchResults cap starts at 1, not 0, so a default user has a cap of one
                // result rather than none.
                CustomerMaxSearchResults = 1;
                TemplateRead = ExportListOcr.UserAccess.None;
                TemplateSaveNew = ExportListOcr.UserAccess.None;
                TemplateSaveChanges = ExportListOcr.UserAccess.None;
                TemplateDelete = ExportListOcr.UserAccess.None;
                OrderRead = ExportListOcr.UserAccess.None;
                OrderSaveNew = ExportListOcr.UserAccess.None;
                OrderSaveChanges = ExportListOcr.UserAccess.None;
                OrderDelete = ExportListOcr.UserAccess.None;
                OrderMaxSearchResults = 1;
                BillRead = ExportListOcr.UserAccess.None;
                BillSaveNew = ExportListOcr.UserAccess.None;
                BillSaveChanges = ExportListOcr.UserAccess.None;
                BillDelete = ExportListOcr.UserAccess.None;
                BillMaxSearchResults = 1;
                PaymentRead = ExportListOcr.UserAccess.None;
                PaymentSaveNew = ExportListOcr.UserAccess.None;
                PaymentSaveChanges = ExportListOcr.UserAccess.None;
                PaymentDelete = ExportListOcr.UserAccess.None;
                PaymentMaxSearchResults = 1;
                VerificationRead = ExportListOcr.UserAccess.None;
                VerificationSaveNew = ExportListOcr.UserAccess.None;
                VerificationSaveChanges = ExportListOcr.UserAccess.None;
                VerificationDelete = ExportListOcr.UserAccess.None;
                CompanyRead = ExportListOcr.UserAccess.None;
                CompanySaveNew = ExportListOcr.UserAccess.None;
                CompanySaveChanges = ExportListOcr.UserAccess.None;
                CompanyDelete = ExportListOcr.UserAccess.None;
                TicketRead = ExportListOcr.UserAccess.None;
                TicketSaveNew = ExportListOcr.UserAccess.None;
                TicketSaveChanges = ExportListOcr.UserAccess.None;
                TicketDelete = ExportListOcr.UserAccess.None;
                DocumentRead = ExportListOcr.UserAccess.None;
                DocumentSaveNew = ExportListOcr.UserAccess.None;
                DocumentSaveChanges = ExportListOcr.UserAccess.None;
                DocumentDelete = ExportListOcr.UserAccess.None;
                DocumentMaxSearchResults = 1;
                OfferRead = ExportListOcr.UserAccess.None;
                OfferSaveNew = ExportListOcr.UserAccess.None;
                OfferSaveChanges = ExportListOcr.UserAccess.None;
                OfferDelete = ExportListOcr.UserAccess.None;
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
            /// Overwrites the fields of this instance with the values from copy, one by one. The
            /// object keeps its identity, so every holder of this reference sees the new values. A
            /// null copy throws NullReferenceException on the first read. The strings are shared
            /// rather than duplicated, which is harmless because .NET strings are immutable. A
            /// field added to the class must also be added here and in the constructor, or it keeps
            /// its old value after Copy.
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
        /// Payment term holding a Days count as a short and a Name. Both start at 0 and empty, and
        /// Copy replaces both.
        /// </summary>
        private class Terms
        {
            public short Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = string.Empty;
            }

            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Unit record pairing a Name with an Abbreviation. Both start empty, and Copy replaces
        /// both.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string stringEmpty = string.Empty;
                Name = stringEmpty;
                Abbreviation = stringEmpty;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Currency formatting record. Unlike most records here it is public, so code outside the
        /// form can create and copy it.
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
            /// Defaults are Suffix true, 2 decimals, Round 1.0 with neither RoundUp nor RoundDown
            /// set, and Divider false while StringDivider already holds one space. UseAbbreviation
            /// is true, UseInternational is false, and Ignore and Redebit are 0.0. Default starts
            /// false, so a new currency never claims the default role on its own.
            /// </summary>
            public Currencies()
            {
                string stringEmpty = string.Empty;
                International = stringEmpty;
                Name = stringEmpty;
                Abbreviation = stringEmpty;
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1.0;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0.0;
                Redebit = 0.0;
            }

            /// <summary>
            /// Copies all fifteen fields, Default included. Copying into an existing currency
            /// therefore also hands it the source's Default flag, which can leave two entries with
            /// Default set if the caller does not clear one.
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
        /// VAT entry with a Name and a float Percentage, starting at empty and 0.0f. A float keeps
        /// about seven significant digits, so a rate such as 12.5 is stored exactly, while most
        /// decimal fractions are approximations.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;

            public Vats()
            {
                Name = string.Empty;
                Percentage = 0.0f;
            }

            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Price group identified only by its Name. It starts empty, and Copy replaces it.
        /// </summary>
        private class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                Name = string.Empty;
            }

            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Settings for one database connection entry. The record only stores values, and nothing
        /// here builds or opens a connection from them.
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
            /// Defaults turn on WindowsAuthentication, IntegratedSecurity, UserInstance and
            /// UseUserForSQLAuth, set ConnectTimeOut to 30 and leave every string empty. Under
            /// these defaults Username and Password are empty.
            /// </summary>
            public DatabaseConnections()
            {
                string stringEmpty = string.Empty;
                Name = stringEmpty;
                FileName = stringEmpty;
                DataSource = stringEmpty;
                WindowsAuthentication = true;
                Username = stringEmpty;
                Password = stringEmpty;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, Password included, so the target holds the same credential
            /// string as the source.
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
        /// Country entry. Currency is plain text, not a Currencies reference, so any link to a
        /// currency record rests on matching strings.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string stringEmpty = string.Empty;
                Name = stringEmpty;
                Currency = stringEmpty;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Backup job record. Frequency, Message and DatabaseNumber are plain shorts starting at 0.
        /// The three Booleans Database, Settings and Users start false, so a new job has none of
        /// them selected.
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
            /// Every field starts at empty, 0 or false, including Folder.
            /// </summary>
            public Backups()
            {
                string stringEmpty = string.Empty;
                Name = stringEmpty;
                Folder = stringEmpty;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies all nine fields into this instance.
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
        /// Title entry holding a single Name, which starts empty.
        /// </summary>
        private class Titles
        {
            public string Name;

            public Titles()
            {
                Name = string.Empty;
            }

            public void Copy(Titles copy)
            {
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Discount entry holding only a float Percent, starting at 0.0f. Unlike the other records
        /// it has no Name field.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0.0f;
            }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Wraps a stream and exchanges strings as length-prefixed frames. The stream is stored as
        /// given, so the caller keeps ownership and must open and close it.
        /// </summary>
        public class StreamString
        {
            public System.IO.Stream ioStream;
            /// <summary>
            /// UnicodeEncoding built with its default constructor is UTF-16 little-endian, and
            /// GetBytes emits no byte-order mark. A character in the Basic Multilingual Plane
            /// therefore takes two bytes.
            /// </summary>
            public System.Text.UnicodeEncoding streamEncoding;
            public StreamString(System.IO.Stream ioStream)
            {
                this.ioStream = ioStream;
                this.streamEncoding = new System.Text.UnicodeEncoding();
            }
            /// <summary>
            /// Reads one frame: a two-byte header with the high byte first, then exactly that many
            /// payload bytes, decoded as UTF-16. Read is called in a loop because one call may
            /// return fewer bytes than requested, as it does on pipes and network streams.
            /// </summary>
            public string ReadString()
            {
                int length;
                // For example, header bytes 1 and 44 give 1 * 256 = 256, then 256 + 44 = 300 bytes
                // to read.
                length = ioStream.ReadByte() * 256;
                length = ioStream.ReadByte() + length;
                byte[] inBuffer = new byte[length];
                int offset = 0, read;
                // offset grows by each chunk until the frame is full. If Read returns 0 first, the
                // loop stops, the unfilled tail of inBuffer stays zero, and the whole buffer is
                // still decoded.
                while (offset < length && (read = ioStream.Read(inBuffer, offset, length - offset)) > 0)
                {
                    offset += read;
                }

                // Returns the text decoded from the buffer. A zero-length frame gives an empty
                // string.
                return streamEncoding.GetString(inBuffer);
            }
            /// <summary>
            /// Writes one frame: the header, then the payload, then a flush. The return value
            /// counts the payload bytes plus the two header bytes.
            /// </summary>
            public int WriteString(string outString)
            {
                int length;
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                length = outBuffer.Length;
                // Two bytes can express at most 65535, so a longer payload is written only up to
                // that many bytes.
                if (length <= UInt16.MaxValue)
                {
                    length = (int)length;
                }
                else
                {
                    length = UInt16.MaxValue;
                }
                // length / 256 is the high byte, and the cast to byte keeps the low eight bits.
                // For example, "Hej" encodes to 6 bytes, so the header is 0 then 6.
                ioStream.WriteByte((byte)(length / 256));
                ioStream.WriteByte((byte)length);
                ioStream.Write(outBuffer, 0, length);
                // Flush pushes any buffered bytes to the underlying stream before returning, so a
                // reader on the other end can see the complete frame.
                ioStream.Flush();

                // For "Hej" this returns 6 + 2 = 8.
                return outBuffer.Length + 2;
            }
        }

        /// <summary>
        /// Private kind codes with explicit short values from 0 to 10. Because the numbers are
        /// fixed, a value stored or cast to short keeps its meaning if members are reordered. Each
        /// plain kind from Select to Delete is followed by its Multi form.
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
        /// Access levels in ascending numeric order: None 0, Limited 1, Full 2. Relational
        /// comparisons on this enum follow that order, so a check such as level &gt;= Limited also
        /// admits Full.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }
    }
}
