using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;

namespace Ekonomi
{
    public partial class AccountsImport : Form
    {
        /// <summary>
        /// Each member has an explicit number, so reordering or adding members does not change the
        /// values already in use. The short base type keeps them in 16 bits.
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
        };
        /// <summary>
        /// None is 0, so the default value of a UserAccess field means no access.
        /// </summary>
        public enum UserAccess : short { None = 0, Limited = 1, Full = 2 };
        private partial class Users2
        {
            /// <summary>
            /// A new user starts with no access to any area, no extra rights and no logging. Only
            /// explicit settings grant anything.
            /// </summary>
            public Users2()
            {
                String emptyString = "";
                this.UserName = emptyString;
                this.FullName = emptyString;
                this.Password = emptyString;
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                // Search result limits start at 1, not 0, so a new user gets one result rather
                // than none.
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
            /// Copies every field one by one; strings are shared, which is fine because they are
            /// immutable. Any field added to this class must be added here and to the constructor,
            /// or copies will drop it. A null argument throws NullReferenceException.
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
        private class Terms
        {
            /// <summary>
            /// Int16 limits the term to 32767 days.
            /// </summary>
            public Int16 Days;
            public String Name;

            public Terms()
            {
                this.Days = 0;
                this.Name = "";
            }

            /// <summary>
            /// Every Copy method in these classes copies each field one by one from an instance
            /// that must not be null.
            /// </summary>
            public void Copy(Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }
        private class Units
        {
            public String Name;
            public String Abbreviation;

            public Units()
            {
                String emptyString = "";
                this.Name = emptyString;
                this.Abbreviation = emptyString;
            }

            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }
        public class Currencies
        {
            public String International;
            public String Name;
            public String Abbreviation;
            public Boolean Suffix;
            public Int16 Decimals;
            public Double Round;
            public Boolean RoundUp;
            public Boolean RoundDown;
            public Boolean Default;
            public Boolean Divider;
            public String StringDivider;
            public Boolean UseInternational;
            public Boolean UseAbbreviation;
            public Double Ignore;
            public Double Redebit;

            /// <summary>
            /// The defaults are two decimals, a rounding step of 1, the symbol after the amount,
            /// and a space as the divider string. No rounding direction and no default currency are
            /// set.
            /// </summary>
            public Currencies()
            {
                String emptyString = "";
                this.International = emptyString;
                this.Name = emptyString;
                this.Abbreviation = emptyString;
                this.Suffix = true;
                this.Decimals = 2;
                this.Default = false;
                this.Round = 1;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                // Only used when Divider is true, and Divider starts as false.
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0;
                this.Redebit = 0;
            }

            /// <summary>
            /// Copies every field one by one; any new field must be added here and to the
            /// constructor. A null argument throws NullReferenceException.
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
        private class Vats
        {
            public String Name;
            /// <summary>
            /// Kept as Single, so decimal rates such as 12.5 are stored approximately.
            /// </summary>
            public Single Percentage;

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
        private class PriceGroup
        {
            public String Name;

            public PriceGroup()
            {
                this.Name = "";
            }

            public void Copy(PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }
        private class DatabaseConnections
        {
            public String Name;
            public String FileName;
            public String DataSource;
            public Boolean WindowsAuthentication;
            public String Username;
            public String Password;
            public Boolean IntegratedSecurity;
            public Boolean UserInstance;
            public Int16 ConnectTimeOut;
            public Boolean UseUserForSQLAuth;

            /// <summary>
            /// A new connection defaults to Windows authentication with integrated security, a user
            /// instance and a timeout of 30.
            /// </summary>
            public DatabaseConnections()
            {
                String emptyString = "";
                this.Name = emptyString;
                this.FileName = emptyString;
                this.DataSource = emptyString;
                this.WindowsAuthentication = true;
                this.Username = emptyString;
                this.Password = emptyString;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies every field, including the password string, so the copy has the same
            /// credentials as the source.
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
        private class Countries
        {
            public String Name;
            public String Currency;

            public Countries()
            {
                String emptyString = "";
                this.Name = emptyString;
                this.Currency = emptyString;
            }

            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }
        private class Backups
        {
            public String Name;
            public String Folder;
            public Int16 Frequency;
            public Boolean Overwrite;
            public Int16 Message;
            public Boolean Database;
            public Boolean Settings;
            public Boolean Users;
            public Int16 DatabaseNumber;

            /// <summary>
            /// Every option starts off, and the Int16 values start at 0, so a new job backs up
            /// nothing until it is configured.
            /// </summary>
            public Backups()
            {
                String emptyString = "";
                this.Name = emptyString;
                this.Folder = emptyString;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies every field one by one; any new field must be added here and to the
            /// constructor.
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
        private class Titles
        {
            public String Name;

            public Titles()
            {
                this.Name = "";
            }

            public void Copy(Titles copy)
            {
                this.Name = copy.Name;
            }
        }
        private class StandardDiscounts
        {
            /// <summary>
            /// Single, like the VAT percentage, so fractional discounts are approximate.
            /// </summary>
            public Single Percent;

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
        /// Wraps a stream for length-prefixed strings. The caller still owns the stream and must
        /// close it.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            public UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                // UnicodeEncoding with no arguments is little-endian UTF-16, and GetBytes adds no
                // byte order mark. Every character therefore costs 2 bytes, or 4 for a surrogate
                // pair.
                streamEncoding = new UnicodeEncoding();
            }

            /// <summary>
            /// Reads one message written by WriteString: a two-byte length, high byte first, then
            /// that many bytes of UTF-16 text.
            /// </summary>
            public string ReadString()
            {
                // Both header bytes together give the byte count, not the character count. Bytes
                // 0x01 0x2C give 1 * 256 + 44 = 300 bytes, which is 150 UTF-16 characters.
                int len = this.ioStream.ReadByte() * 256;
                len += this.ioStream.ReadByte();
                // A zero length gives an empty buffer, so an empty string comes back.
                var inBuffer = new byte[len];
                this.ioStream.Read(inBuffer, 0, len);

                // Decodes with the same UnicodeEncoding instance the writer uses, so both ends
                // must agree on UTF-16 with the same byte order.
                return this.streamEncoding.GetString(inBuffer);
            }

            /// <summary>
            /// Writes the two-byte length header and then the text bytes, so a matching ReadString
            /// on the other end can find where the message stops.
            /// </summary>
            public int WriteString(string outString)
            {
                byte[] outBuffer = this.streamEncoding.GetBytes(outString);
                int len = outBuffer.Length;

                // The header holds at most two bytes, so the byte count is capped at 32767. Any
                // text past that cap is never written.
                if (len > Int16.MaxValue)
                    len = Int16.MaxValue;

                // High byte first, e.g. 300 bytes gives 300 / 256 = 1, then 300 & 255 = 44. The
                // cap keeps the high byte at 127 or below.
                this.ioStream.WriteByte((byte)(len / 256));
                this.ioStream.WriteByte((byte)(len & 255));
                this.ioStream.Write(outBuffer, 0, len);
                // Pushes buffered bytes to the underlying stream after every message, so a reader
                // waiting for a whole message is not left holding a partial one.
                this.ioStream.Flush();

                // Counts the full encoded length plus the two header bytes, e.g. "abc" gives 6 + 2
                // = 8.
                return outBuffer.Length + 2;
            }
        }
    }
}
