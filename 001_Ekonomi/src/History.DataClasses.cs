/*
 * Holds the History form's nested record types for document sizes, users and their permissions,
 * payment terms, units, currencies, VAT rates, price groups, database connections, countries,
 * backups, titles and standard discounts, plus a length-prefixed string reader and writer and
 * three short-backed enums. Each record class has a parameterless constructor that sets every
 * field to a default, and a Copy method that overwrites the receiving instance field by field from
 * another one. Callers can therefore keep one instance and refresh it in place instead of swapping
 * references. StreamString frames each string as a two-byte big-endian byte count followed by
 * UTF-16 bytes, so ReadString only works on data written by WriteString or laid out the same way.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class History : Form
    {
        /// <summary>
        /// Width, height and name of a document format. The constructor starts every value at zero
        /// or an empty string.
        /// </summary>
        private class DocumentSize
        {
            public double X, Y;
            public String Name;

            public DocumentSize()
            {
                X = 0;
                Y = 0;
                Name = "";
            }

            /// <summary>
            /// Overwrites this instance's three fields with those of the argument, so code holding
            /// a reference to this object sees the new values. Passing null throws when the first
            /// field is read.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Simpler user record: name, password, five Int16 values and three boolean flags, all
        /// zero, empty or false by default.
        /// </summary>
        private class Users
        {
            public string Name,
                Password;

            public Int16
                Administrator,
                Customer,
                Product,
                Order,
                Bill;

            public bool
                Print,
                Settings,
                Backup;

            /// <summary>
            /// A single empty string is assigned to both string fields. Strings are immutable, so
            /// sharing it has no side effects.
            /// </summary>
            public Users()
            {
                string tmp = "";
                Name = tmp;
                Password = tmp;
                Administrator = 0;
                Customer = 0;
                Product = 0;
                Order = 0;
                Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }

            /// <summary>
            /// Assigns every field from the argument, in a different order from the declarations.
            /// The order does not matter because each assignment stands alone.
            /// </summary>
            public void Copy(Users copy)
            {
                Name = copy.Name;
                Password = copy.Password;
                Customer = copy.Customer;
                Administrator = copy.Administrator;
                Product = copy.Product;
                Order = copy.Order;
                Bill = copy.Bill;
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
            }
        }

        /// <summary>
        /// Detailed user record. Each of ten record kinds carries four UserAccess levels for read,
        /// save new, save changes and delete; six kinds also carry a search-result limit. Twenty
        /// boolean flags complete the record. A new instance grants nothing: levels are None, flags
        /// are false and limits are 1.
        /// </summary>
        private class Users2
        {
            public String UserName, FullName, Password;
            public Boolean Admin;
            public Int16 PasswordCriteria;

            /// <summary>
            /// The four levels per kind are independent fields, so granting Full read does not by
            /// itself grant any save or delete level.
            /// </summary>
            public UserAccess CustomerRead,
                CustomerSaveNew,
                CustomerSaveChanges,
                CustomerDelete,
                TemplateRead,
                TemplateSaveNew,
                TemplateSaveChanges,
                TemplateDelete,
                OrderRead,
                OrderSaveNew,
                OrderSaveChanges,
                OrderDelete,
                BillRead,
                BillSaveNew,
                BillSaveChanges,
                BillDelete,
                PaymentRead,
                PaymentSaveNew,
                PaymentSaveChanges,
                PaymentDelete,
                VerificationRead,
                VerificationSaveNew,
                VerificationSaveChanges,
                VerificationDelete,
                CompanyRead,
                CompanySaveNew,
                CompanySaveChanges,
                CompanyDelete,
                TicketRead,
                TicketSaveNew,
                TicketSaveChanges,
                TicketDelete,
                DocumentRead,
                DocumentSaveNew,
                DocumentSaveChanges,
                DocumentDelete,
                OfferRead,
                OfferSaveNew,
                OfferSaveChanges,
                OfferDelete;

            /// <summary>
            /// Only Customer, Order, Bill, Payment, Document and Offer have a limit; Template,
            /// Verification, Company and Ticket have none.
            /// </summary>
            public Int32
                CustomerMaxSearchResults,
                OrderMaxSearchResults,
                BillMaxSearchResults,
                PaymentMaxSearchResults,
                DocumentMaxSearchResults,
                OfferMaxSearchResults;

            /// <summary>
            /// The Log flags share their names with the SqlTransactionType members Select through
            /// MultiDelete, while LogExport and LogPrint sit beside SelectAndExport and
            /// SelectAndPrint.
            /// </summary>
            public bool Print,
                Settings,
                Backup,
                BackupRemote,
                PrintTemplate,
                MassUpdate,
                Export,
                Email,
                ChangePassword,
                LogSelect,
                LogMultiSelect,
                LogUpdate,
                LogMultiUpdate,
                LogInsert,
                LogMultiInsert,
                LogDelete,
                LogMultiDelete,
                LogExport,
                LogPrint,
                LogEmail;

            /// <summary>
            /// Every search limit starts at 1 rather than 0, while every access level starts at
            /// UserAccess.None, the zero value of that enum.
            /// </summary>
            public Users2()
            {
                String tmp = "";
                UserName = tmp;
                FullName = tmp;
                Password = tmp;
                Admin = false;
                PasswordCriteria = 0;
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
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
            /// Copies all 5 identity fields, 40 access levels, 6 search limits and 20 flags. A
            /// field added to the class must also be added here, or Copy will leave it unchanged on
            /// the target.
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
        /// Payment term: a name and a number of days held as Int16, so values above 32767 cannot be
        /// stored.
        /// </summary>
        private class Terms
        {
            public Int16 Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = "";
            }

            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Unit of measure with a full name and an abbreviation, both empty by default.
        /// </summary>
        private class Units
        {
            public string Name, Abbreviation;

            public Units()
            {
                String tmp = "";
                Name = tmp;
                Abbreviation = tmp;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Currency settings record and, unlike most of its siblings, a public class. It holds the
        /// international code, name and abbreviation, display switches, rounding values and a
        /// separator string.
        /// </summary>
        public class Currencies
        {
            public string International, Name, Abbreviation;
            public Boolean Suffix, RoundUp, RoundDown, Default, Divider, UseInternational, UseAbbreviation;
            public Int16 Decimals;
            public double Round, Ignore, Redebit;
            public string StringDivider;

            /// <summary>
            /// Defaults: suffix on, two decimals, a Round value of 1, a single-space separator
            /// string with Divider off, the abbreviation used and the international code not used,
            /// and Ignore and Redebit at 0.
            /// </summary>
            public Currencies()
            {
                String tmp = "";
                International = tmp;
                Name = tmp;
                Abbreviation = tmp;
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
            /// Copies all fifteen fields, including StringDivider, which the constructor sets to a
            /// space instead of an empty string.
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
        /// VAT rate: a name and a single-precision percentage that starts at 0.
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

            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Stored settings for one database connection: name, file name, data source, credentials
        /// and four boolean switches.
        /// </summary>
        private class DatabaseConnections
        {
            public string Name,
                FileName,
                DataSource,
                Username,
                Password;

            public Boolean WindowsAuthentication,
                IntegratedSecurity,
                UserInstance,
                UseUserForSQLAuth;

            public Int16 ConnectTimeOut;

            /// <summary>
            /// Username and Password start empty. All four switches start true and ConnectTimeOut
            /// starts at 30, so a new instance is not in a neutral "all off" state.
            /// </summary>
            public DatabaseConnections()
            {
                string tmp = "";
                Name = tmp;
                FileName = tmp;
                DataSource = tmp;
                WindowsAuthentication = true;
                Username = tmp;
                Password = tmp;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies the credentials together with the other settings, so the target ends up
            /// holding the same password string as the source.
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
        /// Country name paired with a currency, stored as a string rather than as a Currencies
        /// object.
        /// </summary>
        private class Countries
        {
            public string Name, Currency;

            public Countries()
            {
                String tmp = "";
                Name = tmp;
                Currency = tmp;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Backup job: name, target folder, three Int16 values and four inclusion flags. It
        /// defaults to empty strings, zeros and false.
        /// </summary>
        private class Backups
        {
            public string Name, Folder;
            public Int16 Frequency, Message, DatabaseNumber;
            public Boolean Overwrite, Database, Settings, Users;

            public Backups()
            {
                String tmp = "";
                Name = tmp;
                Folder = tmp;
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
        /// Title entry holding only a name.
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
        /// Discount rate stored as a float Percent, starting at 0.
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
        /// Writes and reads strings on any Stream using a two-byte length prefix in big-endian
        /// order (high byte first), followed by that many bytes of UTF-16 text. Both sides must use
        /// the same framing, and the prefix caps one message at 65535 bytes.
        /// </summary>
        public class StreamString
        {
            // The stream in which the data are to be stored
            public Stream ioStream;

            // Tool that we can use to encode (or decode) the strings
            public System.Text.UnicodeEncoding streamEncoding;

            /// <summary>
            /// The caller supplies the stream and keeps ownership of it; this class never closes or
            /// disposes it.
            /// </summary>
            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new System.Text.UnicodeEncoding();
            }

            /// <summary>
            /// Reads the two prefix bytes, high then low, to get the byte count p, then fills a
            /// buffer of that size. For prefix bytes 1 and 44, p = 1*256 + 44 = 300 bytes, which is
            /// 150 UTF-16 characters.
            /// </summary>
            public string ReadString()
            {
                int p = ioStream.ReadByte()*256;
                p = ioStream.ReadByte() + p;
                var inBuffer = new byte[p];
                int offset = 0, read;
                // Stream.Read may return fewer bytes than requested, as pipes and network streams
                // often do, so this loop repeats until p bytes have arrived or Read returns 0 at
                // end of stream.
                while (offset < p && (read = ioStream.Read(inBuffer, offset, p - offset)) > 0)
                {
                    offset += read;
                }

                // Decodes the whole buffer of length p. If the loop ended early, the unfilled tail
                // is still zero bytes and is decoded as well.
                return streamEncoding.GetString(inBuffer);
            }

            /// <summary>
            /// Encodes the string as UTF-16, writes the length prefix, then the payload, and
            /// flushes. For "Hi" the encoding gives 4 bytes, so the stream receives 0, 4, then the
            /// four text bytes.
            /// </summary>
            public int WriteString(string outString)
            {
                int len;
                // UnicodeEncoding.GetBytes emits two bytes per UTF-16 code unit with no byte-order
                // mark, so ReadString's GetString round-trips the text.
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                len = outBuffer.Length;

                int i;
                // Clamps the count to 65535, the largest value two bytes can hold. A longer
                // encoding is cut to its first 65535 bytes, so the prefix never wraps around.
                if (len <= UInt16.MaxValue)
                {
                    i = len;
                }
                else
                {
                    i = UInt16.MaxValue;
                }

                len = i;
                // High byte first, then low byte, matching ReadString. For a count of 300: 300 /
                // 256 = 1 and 300 & 255 = 44.
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)(len & 255));

                ioStream.Write(outBuffer, 0, len);
                // Flushing after each string pushes the bytes to the underlying stream at once, so
                // a reader on the other side is not left waiting on buffered data.
                ioStream.Flush();

                // Returns the encoded byte count plus the two prefix bytes. "Hi" gives 4 + 2 = 6.
                return outBuffer.Length + 2;
            }
        }

        /// <summary>
        /// Column data types stored as short values 0 to 5, with None as 0 and therefore as the
        /// default of an uninitialised field.
        /// </summary>
        public enum DataTypes : short
        {
            None,
            Nvarchar,
            Int,
            Date,
            Float,
            Boolean
        }

        /// <summary>
        /// Kinds of SQL operation as short values 0 to 10: single and multi-row variants of select,
        /// update, insert and delete, plus select-and-export and select-and-print, with None at 0.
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
        /// Access level per operation as a short: None = 0, Limited = 1, Full = 2. The numeric
        /// order rises with the level of access, and the zero default equals None.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }
    }
}
