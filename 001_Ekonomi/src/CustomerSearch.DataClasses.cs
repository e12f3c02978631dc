/*
 * Defines plain data records that are nested in the CustomerSearch form, plus a helper that frames
 * strings on a stream. Each record class follows one pattern: its constructor puts every field
 * into a known starting state, with no null strings, and its Copy method overwrites every field of
 * an existing instance from another one, so callers can reuse one object instead of swapping
 * references. The records keep no shared or static state and do not call one another. StreamString
 * is separate from them: WriteString sends a two-byte big-endian length followed by UTF-16 bytes,
 * and ReadString expects exactly that framing back on the same kind of stream.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerSearch : Form
    {
        /// <summary>
        /// The underlying type is short and None is 0, so a default or zeroed value reads as None.
        /// The other members take 1 through 10 in declaration order, so inserting or reordering
        /// members changes the number behind every later name, including any number that has
        /// already been stored or cast.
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
        /// A record with two text fields, five short fields and three flags. A new instance holds
        /// empty strings, zeros and false until values are assigned to it or copied into it with
        /// Copy.
        /// </summary>
        private class Users
        {
            public string Name;
            public string Password;
            /// <summary>
            /// These fields are short, not bool, so they can hold more than two values. The
            /// constructor sets each of them to 0.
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
            /// One empty string is shared by both text fields so that neither starts as null. Code
            /// that reads Name or Password right after construction gets "" rather than a null
            /// reference.
            /// </summary>
            public Users()
            {
                string text = "";
                Name = text;
                Password = text;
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
            /// Overwrites all ten fields of this instance with the values from copy. The two
            /// objects stay separate afterwards, so changing a field on one does not change the
            /// other. Strings are shared between them, but strings are immutable. A null copy
            /// throws NullReferenceException on the first field read. A field added to the class
            /// must also be added here, or copies will keep its old value.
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
        /// This enum is public and short-backed, with three ordered levels: None=0, Limited=1 and
        /// Full=2. A zeroed field therefore means None, and the numeric order allows levels to be
        /// compared with &lt; or &gt;.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }

        /// <summary>
        /// A wider permission record. Each record kind has four UserAccess levels: read, save new,
        /// save changes and delete. Some kinds also have an int result cap. After those come the
        /// feature flags and a group of Log flags whose names match the SqlTransactionType members,
        /// plus Export, Print and Email.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// This field starts at 1, like every other MaxSearchResults field, so a new instance
            /// holds a cap of 1 rather than 0.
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
            /// Starts in the most restricted state. Every UserAccess field is None, Admin and every
            /// flag are false, PasswordCriteria is 0, every MaxSearchResults field is 1, and all
            /// three text fields are "". An instance that never receives values therefore holds no
            /// granted levels at all.
            /// </summary>
            public Users2()
            {
                string text = "";
                UserName = text;
                FullName = text;
                Password = text;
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
            /// Assigns every field declared in Users2 from copy, one by one, in declaration order.
            /// A field added to the class must be added here and in the constructor as well, or it
            /// will silently keep its old value through a copy. Afterwards the two instances are
            /// independent. A null copy throws NullReferenceException.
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
        /// A day count paired with a name. A new instance holds 0 and "".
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
            /// Overwrites both fields from copy. A null argument throws NullReferenceException.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Two text fields, both starting as "" so that neither is null before it is assigned.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string text = "";
                Name = text;
                Abbreviation = text;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Unlike most records in this file, this class is public. The constructor's defaults are:
        /// a suffix placement, 2 decimals, a Round step of 1.0, a single-space StringDivider with
        /// Divider off, the abbreviation used rather than the international code, and Ignore and
        /// Redebit both at 0.0.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            public short Decimals;
            /// <summary>
            /// Round is a double, while Decimals is a short count. The two are stored independently
            /// and nothing here keeps them consistent with each other.
            /// </summary>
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
            /// RoundUp and RoundDown both start false. Nothing in this class stops both from being
            /// set to true later.
            /// </summary>
            public Currencies()
            {
                string text = "";
                International = text;
                Name = text;
                Abbreviation = text;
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
            /// Copies all fifteen fields, including Default. Copying a record over another
            /// therefore also transfers its Default flag, so two instances can end up both marked
            /// as default.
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
        /// Percentage is a float, so stored values pass through single precision. A new instance
        /// holds "" and 0.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0f;
            }

            /// <summary>
            /// Overwrites both fields from copy.
            /// </summary>
            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Holds only a name, which starts as "". Copy replaces it.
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
        /// Connection settings. Password is kept as a plain string field, exactly as it is
        /// assigned.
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
            /// WindowsAuthentication, IntegratedSecurity, UserInstance and UseUserForSQLAuth all
            /// start true, ConnectTimeOut starts at 30, and every text field starts as "".
            /// </summary>
            public DatabaseConnections()
            {
                string text = "";
                Name = text;
                FileName = text;
                DataSource = text;
                WindowsAuthentication = true;
                Username = text;
                Password = text;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, including Username and Password, so the target ends up with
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

        /// <summary>
        /// Currency is a string, not a reference to a Currencies instance. A new instance holds ""
        /// for both fields.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string text = "";
                Name = text;
                Currency = text;
            }

            /// <summary>
            /// Overwrites both fields from copy.
            /// </summary>
            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Frequency and Message are short codes that start at 0. Database, Settings and Users are
        /// independent flags that all start false, and DatabaseNumber starts at 0.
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
                string text = "";
                Name = text;
                Folder = text;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies all nine fields. Name and Folder are shared as string references, which is
            /// harmless because strings are immutable.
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
        /// A single name that starts as "". Copy replaces it.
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
        /// A single float percentage that starts at 0. Copy replaces it.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0f;
            }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Wraps a stream that the caller supplies. StreamString never closes or disposes that
        /// stream, so the caller still owns it. Because ioStream is a public field, it can be
        /// replaced between calls. Both methods use the same framing, so one side of a stream
        /// should use WriteString and the other ReadString.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;

            /// <summary>
            /// The default UnicodeEncoding is UTF-16 little-endian, which uses two bytes for each
            /// character in the basic plane. Length prefixes therefore count bytes, not characters.
            /// </summary>
            public UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new UnicodeEncoding();
            }

            public string ReadString()
            {
                // The first byte read is the high byte of the length and the second byte is the
                // low byte. For example, bytes 0x01 then 0x02 give 1*256+2 = 258 bytes, which is
                // 129 UTF-16 characters.
                int num = ioStream.ReadByte() * 256;
                num = ioStream.ReadByte() + num;
                byte[] array = new byte[num];
                int offset = 0, read;
                // Stream.Read may return fewer bytes than were asked for, so the loop keeps
                // reading until num bytes have arrived or Read returns 0. If the stream ends
                // early, the unfilled tail of the array stays zero bytes and is decoded along with
                // the rest.
                while (offset < num && (read = ioStream.Read(array, offset, num - offset)) > 0)
                {
                    offset += read;
                }
                // A length prefix of 0 gives an empty array, which decodes to "".
                return streamEncoding.GetString(array);
            }

            public int WriteString(string outString)
            {
                int num;
                // All of outString is encoded before any clamping. A null outString makes GetBytes
                // throw ArgumentNullException before anything is written.
                byte[] bytes = streamEncoding.GetBytes(outString);
                num = bytes.Length;
                int num2;
                // The prefix has only two bytes, so the byte count is capped at 65535. For
                // example, a 70000-byte payload gives num = 65535, and only those first 65535
                // bytes are written.
                if (num <= ushort.MaxValue)
                {
                    num2 = num;
                }
                else
                {
                    num2 = ushort.MaxValue;
                }
                num = num2;
                // The high byte is written first, then the low byte, matching the order in which
                // ReadString reads them. The byte cast keeps only the low 8 bits. For example,
                // "Hi" encodes to 4 bytes, so the prefix is 0x00 then 0x04, and 65535 becomes 0xFF
                // then 0xFF.
                ioStream.WriteByte((byte)(num / 256));
                ioStream.WriteByte((byte)num);
                ioStream.Write(bytes, 0, num);
                // Flushes so that the prefix and payload are passed on from any buffering in the
                // stream before the method returns.
                ioStream.Flush();
                // The return value is built from bytes.Length, not from the clamped num, so it
                // counts the whole encoded string plus the two prefix bytes. "Hi" returns 6. A
                // 70000-byte payload returns 70002 even though 65537 bytes were written.
                return bytes.Length + 2;
            }
        }
    }
}
