/*
 * Nested data records for the Accounts form: user permissions, payment terms, units, currencies,
 * VAT rates, price groups, database connections, countries, backup jobs, titles and standard
 * discounts. Each record's constructor sets defaults, and its Copy method overwrites all of its
 * fields from another instance of the same type. Because every field is a value type, an enum or
 * an immutable string, an instance filled by Copy shares no mutable state with its source. Three
 * enums name access levels, SQL operation kinds and an import action. StreamString sends strings
 * over a stream, each preceded by a two-byte length.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.IO.Compression;
    using System.Management;
    using System.Media;
    using System.Net.Mail;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.Xml.Serialization;
    using BarcodeLib;

	public partial class Accounts : Form
	{		private class Users2
        {
            /// <summary>
            /// Users2 holds one user's identity, a UserAccess level for reading, creating, changing
            /// and deleting each kind of record, caps on search results for some of those kinds,
            /// and yes/no grants for general features and for which operations are logged.
            /// </summary>
            public string UserName;
            public string FullName;
            /// <summary>
            /// Password is a plain string field. Whatever form it is kept in is decided by the code
            /// that fills it, not here.
            /// </summary>
            public string Password;
            public bool Admin;
            public Int16 PasswordCriteria;

            /// <summary>
            /// Each entity has four UserAccess fields: Read, SaveNew, SaveChanges and Delete.
            /// Templates, verifications, companies and tickets have no MaxSearchResults field.
            /// Customers, orders, bills, payments, documents and offers do.
            /// </summary>
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// A search-result cap is stored as an Int32. The constructor sets it to 1, not 0.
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

            /// <summary>
            /// These feature grants are plain booleans, not UserAccess levels, so each one is
            /// either allowed or not, with no Limited middle step.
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
            /// The Log flags follow the single and Multi pairs of SqlTransactionType (Select,
            /// Update, Insert, Delete), plus Export, Print and Email.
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
            /// A new Users2 starts with the fewest rights: not Admin, every UserAccess field at
            /// None, every feature and log flag false, and empty strings for name, full name and
            /// password. Each search cap is 1, so a fresh user object allows one result per capped
            /// search, not zero.
            /// </summary>
            public Users2()
            {
                // The constructor lists each field explicitly even where the value equals the C#
                // default. A new field added to the class should get a line here and in Copy, or
                // Copy will leave it unchanged.
                Admin = false;
                PasswordCriteria = 0;
                FullName = "";
                this.Password = "";
                UserName = "";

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
            /// Copy overwrites every field of this instance with the matching field of copy, and it
            /// returns nothing. A null argument throws NullReferenceException on the first
            /// assignment, before any field has changed. UserAccess and the numeric and bool fields
            /// are value types, and strings are immutable. Changing either object later therefore
            /// never affects the other.
            /// </summary>
            public void Copy(Users2 copy)
            {
                this.UserName = copy.UserName;
                this.FullName = copy.FullName;
                this.Password = copy.Password;
                this.Admin = copy.Admin;
                this.PasswordCriteria = copy.PasswordCriteria;

                // The order of assignments here mirrors the declaration order, so a missing field
                // is easy to spot when comparing the two blocks.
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

                // The feature flags and log flags are copied in the same grouping as they are
                // declared.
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
		/// Terms pairs a name with a day count stored as Int16, so Days can hold at most 32767. A
		/// new instance has zero days and an empty name.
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
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

		/// <summary>
		/// Units holds a name and its abbreviation. Both start as empty strings, so neither is ever
		/// null right after construction.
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

            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Currencies is public, unlike most of its sibling records, so code outside Accounts can
        /// hold and pass instances of it.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            /// <summary>
            /// Suffix defaults to true, and UseAbbreviation defaults to true while UseInternational
            /// defaults to false. A new currency is therefore set up to use its abbreviation placed
            /// after the amount.
            /// </summary>
            public bool Suffix;
            /// <summary>
            /// Decimals defaults to 2 and Round to 1. RoundUp and RoundDown both start false, so a
            /// new instance has neither direction chosen.
            /// </summary>
            public Int16 Decimals;
            public bool Default;
            public Double Round;
            public bool RoundUp;
            public bool RoundDown;
            public bool Divider;
            /// <summary>
            /// StringDivider defaults to a single space, and the Divider flag that goes with it
            /// starts false.
            /// </summary>
            public string StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            /// <summary>
            /// Ignore and Redebit are doubles that default to 0.
            /// </summary>
            public double Ignore;
            public double Redebit;

            /// <summary>
            /// The defaults set here are what a currency record holds until the user changes it or
            /// Copy fills it from another instance.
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
            /// Copy sets all fifteen fields from copy, including Default. Copying one currency onto
            /// another therefore also copies whether it is the default.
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

        /// <summary>
        /// Vats stores its rate as a float. A new instance has a 0 rate and an empty name.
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
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// PriceGroup has only a name. Copy is kept in the same pattern as the other records so all
        /// of them can be filled the same way.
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
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// DatabaseConnections holds the settings for one named database connection.
        /// </summary>
        private class DatabaseConnections
        {
            public string Name;
            public string FileName;
            public string DataSource;
            public bool WindowsAuthentication;
            public string Username;
            /// <summary>
            /// Password is held as a plain string next to Username.
            /// </summary>
            public string Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            public Int16 ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// A new connection defaults to Windows authentication, integrated security and user
            /// instance all true, with UseUserForSQLAuth also true. ConnectTimeOut starts at 30 and
            /// is an Int16, so its largest possible value is 32767.
            /// </summary>
            public DatabaseConnections()
            {
                Name = "";
                FileName = "";
                DataSource = "";
                WindowsAuthentication = true;
                Username = "";
                this.Password = "";
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copy moves all ten connection fields, including Password, so the target ends up with
            /// the source's credentials as well.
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

        /// <summary>
        /// Countries links a country name to a currency held as a string. Nothing in this class
        /// ties that string to a Currencies instance.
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

            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Backups describes one backup job: its name, target folder, how often it runs, whether it
        /// overwrites, a message setting, which database it covers, and flags for including the
        /// database, the settings and the users.
        /// </summary>
        private class Backups
        {
            public string Name;
            public string Folder;
            /// <summary>
            /// Frequency and Message are Int16 codes whose meaning is set by the code that reads
            /// them. Both start at 0.
            /// </summary>
            public Int16 Frequency;
            public bool Overwrite;
            public Int16 Message;
            /// <summary>
            /// DatabaseNumber is an Int16 that starts at 0. It is separate from the Database flag,
            /// which says whether the database is part of the backup.
            /// </summary>
            public Int16 DatabaseNumber;
            public bool Database;
            public bool Settings;
            public bool Users;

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
            /// Copy assigns all nine fields. The assignments are not in declaration order, because
            /// DatabaseNumber is set last.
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

        /// <summary>
        /// Titles holds one name string, which starts empty.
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
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// StandardDiscounts holds a single float percentage. It starts at 0f, which gives no
        /// discount until a value is set.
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
                this.Percent = copy.Percent;
            }
        }

        /// <summary>
        /// SqlTransactionType uses short as its underlying type and fixes each number explicitly.
        /// Reordering the members therefore does not change what a member casts to. Values 1 to 8
        /// alternate between a single operation and its Multi form. For example, Update is 3 and
        /// MultiUpdate is 4.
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

            /// <summary>
            /// SelectAndExport is 9 and SelectAndPrint is 10, placed after the Multi pairs so that
            /// the earlier numbers stay the same.
            /// </summary>
            SelectAndExport = 9,
            SelectAndPrint = 10
        }

        /// <summary>
        /// UserAccess is a short enum with three levels numbered 0 to 2. Because None is 0,
        /// default(UserAccess), and any field never assigned, reads as None.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }

        /// <summary>
        /// StreamString writes each string as a two-byte length followed by its UTF-16 bytes, and
        /// reads strings back in the same format. Both sides must use this class, or the same
        /// layout, for the bytes to match up.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            /// <summary>
            /// UnicodeEncoding with its default constructor encodes UTF-16 little-endian, and
            /// GetBytes adds no byte-order mark. So the length prefix counts two bytes for each
            /// UTF-16 code unit.
            /// </summary>
            public UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new UnicodeEncoding();
            }

            /// <summary>
            /// ReadString first builds the byte count from the high byte and then the low byte. It
            /// then reads until that many bytes have arrived and decodes them as UTF-16. For
            /// example, the prefix bytes 1 and 44 give 1*256+44 = 300 bytes, which is 150 UTF-16
            /// code units.
            /// </summary>
            public string ReadString()
            {
                int len = 0;

                len = ioStream.ReadByte() * 256;
                len += ioStream.ReadByte();
                var inBuffer = new byte[len];
                int total = 0;
                // A single Read may return fewer bytes than asked for, so the loop keeps reading
                // into the rest of the buffer. If Read returns 0, the loop stops early, and the
                // unfilled tail of the buffer stays zero and is decoded as well.
                while (total < len)
                {
                    int n = ioStream.Read(inBuffer, total, len - total);
                    if (n <= 0)
                    {
                        break;
                    }
                    total += n;
                }

                return streamEncoding.GetString(inBuffer);
            }

            /// <summary>
            /// WriteString writes the prefix and the bytes, then flushes, so each string reaches
            /// the underlying stream before the call returns.
            /// </summary>
            public int WriteString(string outString)
            {
                var outBuffer = streamEncoding.GetBytes(outString);
                int len = outBuffer.Length;

                // The prefix has only two bytes, so at most 65535 bytes are written, and any bytes
                // after that are not sent.
                if (len > UInt16.MaxValue)
                {
                    len = (int)UInt16.MaxValue;
                }

                // The high byte goes first, the order ReadString expects. For a 300-byte string,
                // 300/256 = 1 is written, then 300 & 255 = 44.
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)(len & 255));
                ioStream.Write(outBuffer, 0, len);
                ioStream.Flush();

                // The return value is the full encoded length plus 2 for the prefix. It is
                // computed from outBuffer.Length, not from the capped len, so it equals the bytes
                // written only when the string fits within 65535 bytes.
                return outBuffer.Length + 2;
            }
        }
              
        /// <summary>
        /// Action is a short enum with None as 0, so an unassigned Action field reads as None.
        /// Import is 1.
        /// </summary>
        private enum Action : short
        {
            None = 0,
            Import = 1
        }
    }
}
