/*
 * Holds part of the ChangeBillPost form, which edits or removes one item on a bill. The nested
 * classes are plain settings records: each has a constructor that sets defaults and a Copy method
 * that overwrites its fields from another instance. StreamString reads and writes UTF-16 strings
 * on a stream, each framed by a two-byte length prefix. The OK and Delete handlers log an Update
 * for the bill, pick a save or delete routine from currentPostType, and then close the form.
 * DeleteFeePost asks the user whether the fee should be billed again or its order cancelled,
 * updates the linked OrderFee row to match, and then deactivates the FeePost row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.IO.Ports;

namespace Ekonomi
{
    public partial class ChangeBillPost : Form
    {
        /// <summary>
        /// Kind of bill item the form is editing. buttonOK_Click and buttonDelete_Click switch on
        /// it, and None matches no branch, so nothing is saved or deleted for it.
        /// </summary>
        public enum PostType : short
        {
            None = 0,
            Service = 1,
            Agreement = 2,
            Fee = 3,
            BillRemindFee = 4,
        }
        /// <summary>
        /// Kind of database operation written to the log. Both button handlers pass Update to
        /// InsertLogEntry.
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
        /// Access level with implicit values None = 0, Limited = 1 and Full = 2. Users2 stores one
        /// of these for each read, save-new, save-changes and delete permission.
        /// </summary>
        public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}
        /// <summary>
        /// Pairs a table's Name with the ShowName to display for it. Both start as empty strings,
        /// never null.
        /// </summary>
        private class MainDatabaseTables
		{
			public string Name;
			public string ShowName;

			public MainDatabaseTables()
			{
                string empty = "";
                this.Name = empty;
                this.ShowName = empty;
			}
		}

		/// <summary>
		/// Named document size with two numeric dimensions. The constructor starts both at zero and
		/// the name empty.
		/// </summary>
		private class DocumentSize
		{
			public double X;

			public double Y;

			public string Name;

			public DocumentSize()
			{
				this.X = 0;
				this.Y = 0;
				this.Name = "";
			}

            /// <summary>
            /// Overwrites this instance's fields in place rather than replacing the object, so any
            /// code holding a reference to it sees the new values. A null argument throws a
            /// NullReferenceException.
            /// </summary>
            public void Copy(ChangeBillPost.DocumentSize copy)
			{
				this.X = copy.X;
				this.Y = copy.Y;
				this.Name = copy.Name;
			}
		}

		/// <summary>
		/// User record whose area permissions are stored as short codes, with booleans for print,
		/// settings and backup rights. The constructor starts every code at 0 and every flag at
		/// false.
		/// </summary>
		private class Users
		{
			public string Name;

			public string Password;

			public short Administrator;

			public short Customer;

			public short Product;

			public short Order;

			public short Bill;

			public bool Print;

			public bool Settings;

			public bool Backup;

			public Users()
			{
				string empty = "";
                this.Name = empty;
				this.Password = empty;
                this.Administrator = 0;
                this.Customer = 0;
                this.Product = 0;
                this.Order = 0;
                this.Bill = 0;
				this.Print = false;
				this.Settings = false;
				this.Backup = false;
			}

			/// <summary>
			/// Assigns the same ten fields the constructor sets. Assignment order does not matter
			/// because none of them depends on another.
			/// </summary>
			public void Copy(ChangeBillPost.Users copy)
			{
				this.Name = copy.Name;
				this.Password = copy.Password;
				this.Customer = copy.Customer;
				this.Administrator = copy.Administrator;
				this.Product = copy.Product;
				this.Order = copy.Order;
				this.Bill = copy.Bill;
				this.Print = copy.Print;
				this.Settings = copy.Settings;
				this.Backup = copy.Backup;
			}
		}

		/// <summary>
		/// Detailed user record with a UserAccess level for each operation in each area, a result
		/// cap for some areas' searches, and flags for extra rights and for which operation kinds
		/// are logged.
		/// </summary>
		private class Users2
		{
			public string UserName;

			public string FullName;

			public string Password;

			public bool Admin;

			public short PasswordCriteria;

			public ChangeBillPost.UserAccess CustomerRead;

			public ChangeBillPost.UserAccess CustomerSaveNew;

			public ChangeBillPost.UserAccess CustomerSaveChanges;

			public ChangeBillPost.UserAccess CustomerDelete;

			public int CustomerMaxSearchResults;

			public ChangeBillPost.UserAccess TemplateRead;

			public ChangeBillPost.UserAccess TemplateSaveNew;

			public ChangeBillPost.UserAccess TemplateSaveChanges;

			public ChangeBillPost.UserAccess TemplateDelete;

			public ChangeBillPost.UserAccess OrderRead;

			public ChangeBillPost.UserAccess OrderSaveNew;

			public ChangeBillPost.UserAccess OrderSaveChanges;

			public ChangeBillPost.UserAccess OrderDelete;

			public int OrderMaxSearchResults;

			public ChangeBillPost.UserAccess BillRead;

			public ChangeBillPost.UserAccess BillSaveNew;

			public ChangeBillPost.UserAccess BillSaveChanges;

			public ChangeBillPost.UserAccess BillDelete;

			public int BillMaxSearchResults;

			public ChangeBillPost.UserAccess PaymentRead;

			public ChangeBillPost.UserAccess PaymentSaveNew;

			public ChangeBillPost.UserAccess PaymentSaveChanges;

			public ChangeBillPost.UserAccess PaymentDelete;

			public int PaymentMaxSearchResults;

			public ChangeBillPost.UserAccess VerificationRead;

			public ChangeBillPost.UserAccess VerificationSaveNew;

			public ChangeBillPost.UserAccess VerificationSaveChanges;

			public ChangeBillPost.UserAccess VerificationDelete;

			public ChangeBillPost.UserAccess CompanyRead;

			public ChangeBillPost.UserAccess CompanySaveNew;

			public ChangeBillPost.UserAccess CompanySaveChanges;

			public ChangeBillPost.UserAccess CompanyDelete;

			public ChangeBillPost.UserAccess TicketRead;

			public ChangeBillPost.UserAccess TicketSaveNew;

			public ChangeBillPost.UserAccess TicketSaveChanges;

			public ChangeBillPost.UserAccess TicketDelete;

			public ChangeBillPost.UserAccess DocumentRead;

			public ChangeBillPost.UserAccess DocumentSaveNew;

			public ChangeBillPost.UserAccess DocumentSaveChanges;

			public ChangeBillPost.UserAccess DocumentDelete;

			public int DocumentMaxSearchResults;

            public ChangeBillPost.UserAccess OfferRead;

            public ChangeBillPost.UserAccess OfferSaveNew;

            public ChangeBillPost.UserAccess OfferSaveChanges;

            public ChangeBillPost.UserAccess OfferDelete;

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
			/// New users start with no access in every area, a search cap of 1 for each capped
			/// area, and every right and logging flag off. Permissions have to be granted
			/// explicitly afterwards.
			/// </summary>
			public Users2()
			{
				string empty = "";
                this.UserName = empty;
                this.FullName = empty;
				this.Password = empty;
				this.Admin = false;
                this.PasswordCriteria = 0;
				this.CustomerRead = ChangeBillPost.UserAccess.None;
				this.CustomerSaveNew = ChangeBillPost.UserAccess.None;
				this.CustomerSaveChanges = ChangeBillPost.UserAccess.None;
				this.CustomerDelete = ChangeBillPost.UserAccess.None;
				// The search caps default to 1, not 0.
				this.CustomerMaxSearchResults = 1;
				this.TemplateRead = ChangeBillPost.UserAccess.None;
				this.TemplateSaveNew = ChangeBillPost.UserAccess.None;
				this.TemplateSaveChanges = ChangeBillPost.UserAccess.None;
				this.TemplateDelete = ChangeBillPost.UserAccess.None;
				this.OrderRead = ChangeBillPost.UserAccess.None;
				this.OrderSaveNew = ChangeBillPost.UserAccess.None;
				this.OrderSaveChanges = ChangeBillPost.UserAccess.None;
				this.OrderDelete = ChangeBillPost.UserAccess.None;
				this.OrderMaxSearchResults = 1;
				this.BillRead = ChangeBillPost.UserAccess.None;
				this.BillSaveNew = ChangeBillPost.UserAccess.None;
				this.BillSaveChanges = ChangeBillPost.UserAccess.None;
				this.BillDelete = ChangeBillPost.UserAccess.None;
				this.BillMaxSearchResults = 1;
				this.PaymentRead = ChangeBillPost.UserAccess.None;
				this.PaymentSaveNew = ChangeBillPost.UserAccess.None;
				this.PaymentSaveChanges = ChangeBillPost.UserAccess.None;
				this.PaymentDelete = ChangeBillPost.UserAccess.None;
				this.PaymentMaxSearchResults = 1;
				this.VerificationRead = ChangeBillPost.UserAccess.None;
				this.VerificationSaveNew = ChangeBillPost.UserAccess.None;
				this.VerificationSaveChanges = ChangeBillPost.UserAccess.None;
				this.VerificationDelete = ChangeBillPost.UserAccess.None;
				this.CompanyRead = ChangeBillPost.UserAccess.None;
				this.CompanySaveNew = ChangeBillPost.UserAccess.None;
				this.CompanySaveChanges = ChangeBillPost.UserAccess.None;
				this.CompanyDelete = ChangeBillPost.UserAccess.None;
				this.TicketRead = ChangeBillPost.UserAccess.None;
				this.TicketSaveNew = ChangeBillPost.UserAccess.None;
				this.TicketSaveChanges = ChangeBillPost.UserAccess.None;
				this.TicketDelete = ChangeBillPost.UserAccess.None;
				this.DocumentRead = ChangeBillPost.UserAccess.None;
				this.DocumentSaveNew = ChangeBillPost.UserAccess.None;
				this.DocumentSaveChanges = ChangeBillPost.UserAccess.None;
				this.DocumentDelete = ChangeBillPost.UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = ChangeBillPost.UserAccess.None;
                this.OfferSaveNew = ChangeBillPost.UserAccess.None;
                this.OfferSaveChanges = ChangeBillPost.UserAccess.None;
                this.OfferDelete = ChangeBillPost.UserAccess.None;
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
			/// Overwrites this user's fields one by one from the other instance, so existing
			/// references to this object pick up the copied permissions. A new field has to be
			/// added here and in the constructor, or copies will keep their old value for it.
			/// </summary>
			public void Copy(ChangeBillPost.Users2 copy)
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
		/// Payment term: a day count stored as a short, together with its display name.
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

            public void Copy(ChangeBillPost.Terms copy)
			{
                this.Days = copy.Days;
                this.Name = copy.Name;
			}
		}

		private class Units
		{
			public string Name;

			public string Abbreviation;

			public Units()
			{
				string empty = "";
                this.Name = empty;
                this.Abbreviation = empty;
			}

            public void Copy(ChangeBillPost.Units copy)
			{
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
			}
		}

		/// <summary>
		/// Currency display and rounding settings. Unlike most of the nested classes here it is
		/// public.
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
			/// Defaults: the symbol is a suffix, 2 decimals, round step 1, neither round-up nor
			/// round-down, divider off with a single space as the divider string, and the
			/// abbreviation used instead of the international code.
			/// </summary>
			public Currencies()
			{
				string empty = "";
                this.International = empty;
                this.Name = empty;
                this.Abbreviation = empty;
                this.Suffix = true;
                this.Decimals = 2;
				this.Default = false;
                this.Round = 1;
				this.RoundUp = false;
				this.RoundDown = false;
				this.Divider = false;
                this.StringDivider = " ";
				this.UseInternational = false;
				this.UseAbbreviation = true;
                this.Ignore = 0;
                this.Redebit = 0;
			}

			/// <summary>
			/// Copies all fifteen fields, including Ignore and Redebit, which the constructor sets
			/// to zero.
			/// </summary>
			public void Copy(ChangeBillPost.Currencies copy)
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
		/// Named VAT rate. Percentage is a float that starts at 0.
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

            public void Copy(ChangeBillPost.Vats copy)
			{
				this.Name = copy.Name;
				this.Percentage = copy.Percentage;
			}
		}

		/// <summary>
		/// Price group, identified only by its name.
		/// </summary>
		private class PriceGroup
		{
			public string Name;

			public PriceGroup()
			{
                this.Name = "";
			}

            public void Copy(ChangeBillPost.PriceGroup copy)
			{
				this.Name = copy.Name;
			}
		}

		/// <summary>
		/// Database connection profile. By default it uses Windows authentication, integrated
		/// security and a user instance, with a 30-second connect timeout.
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

			public DatabaseConnections()
			{
				string empty = "";
                this.Name = empty;
                this.FileName = empty;
                this.DataSource = empty;
				this.WindowsAuthentication = true;
                this.Username = empty;
				this.Password = empty;
				this.IntegratedSecurity = true;
				this.UserInstance = true;
                // Short value, so it holds at most 32767.
                this.ConnectTimeOut = 30;
				this.UseUserForSQLAuth = true;
			}

            /// <summary>
            /// Copies the stored Username and Password together with the other connection fields.
            /// </summary>
            public void Copy(ChangeBillPost.DatabaseConnections copy)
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
		/// Country name paired with a currency, both kept as strings.
		/// </summary>
		private class Countries
		{
			public string Name;

			public string Currency;

			public Countries()
			{
                string empty = "";
                this.Name = empty;
                this.Currency = empty;
			}

            public void Copy(ChangeBillPost.Countries copy)
			{
                this.Name = copy.Name;
                this.Currency = copy.Currency;
			}
		}

		/// <summary>
		/// Backup job definition: a target folder, short codes for frequency and message, and flags
		/// for what to include. Everything starts empty, zero or false.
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
				string empty = "";
                this.Name = empty;
                this.Folder = empty;
                this.Frequency = 0;
				this.Overwrite = false;
                this.Message = 0;
				this.Database = false;
				this.Settings = false;
				this.Users = false;
                this.DatabaseNumber = 0;
			}

            public void Copy(ChangeBillPost.Backups copy)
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
			public string Name;

			public Titles()
			{
				this.Name = "";
			}

            public void Copy(ChangeBillPost.Titles copy)
			{
				this.Name = copy.Name;
			}
		}

		/// <summary>
		/// Standard discount percentage stored as a float, starting at 0.
		/// </summary>
		private class StandardDiscounts
		{
			public float Percent;

			public StandardDiscounts()
			{
				this.Percent = 0f;
			}

            public void Copy(ChangeBillPost.StandardDiscounts copy)
			{
				this.Percent = copy.Percent;
			}
		}

		/// <summary>
		/// Reads and writes strings over a stream using a two-byte big-endian length prefix
		/// followed by UTF-16 little-endian bytes from UnicodeEncoding. The prefix counts bytes,
		/// not characters.
		/// </summary>
		public class StreamString
		{
			public Stream ioStream;

			public UnicodeEncoding streamEncoding;

			public StreamString(Stream ioStream)
			{
				this.ioStream = ioStream;
				this.streamEncoding = new UnicodeEncoding();
			}

			/// <summary>
			/// Reads the high byte, then the low byte, to get the payload length. For example,
			/// prefix bytes 0x01 and 0x02 give 1*256 + 2 = 258 bytes, which is 129 UTF-16
			/// characters.
			/// </summary>
			public string ReadString()
			{
				// Needs at least two readable bytes. ReadByte returns -1 at end of stream, which
				// would make the computed length wrong.
				int byte1 = this.ioStream.ReadByte() * 256;
				byte1 = this.ioStream.ReadByte() + byte1;
				byte[] numArray = new byte[byte1];
				int offset = 0;
				// Read may return fewer bytes than asked for, so the loop keeps reading until the
				// buffer is full. It stops early if the stream ends, leaving any unread tail as
				// zero bytes.
				while (offset < byte1)
				{
					int read = this.ioStream.Read(numArray, offset, byte1 - offset);
					if (read <= 0)
					{
						break;
					}
					offset += read;
				}
				// Decodes the whole buffer at once. An odd byte count leaves a trailing partial
				// character for the decoder to handle.
				return this.streamEncoding.GetString(numArray);
			}

			/// <summary>
			/// Encodes the string, writes the length prefix and payload, and flushes the stream so
			/// the reader can see the data right away.
			/// </summary>
			public int WriteString(string outString)
			{
				int num;
				byte[] bytes = this.streamEncoding.GetBytes(outString);
				int length = bytes.Length;
				// Caps the payload at 65535 bytes, the most two bytes can express. For example, a
				// 70000-byte encoding writes the prefix 0xFF 0xFF followed by only its first 65535
				// bytes.
				int num1 = (length <= 65535 ? length : 65535);
				num = num1;
				// High byte first, then the low byte; the cast keeps only the low eight bits. For
				// "Hi", which is 4 bytes, this writes 0x00 and then 0x04.
				this.ioStream.WriteByte((byte)(num / 256));
				this.ioStream.WriteByte((byte)num);
				this.ioStream.Write(bytes, 0, num);
				this.ioStream.Flush();
				// Returns the full encoded length plus the two prefix bytes, using bytes.Length
				// rather than the capped count.
				return (int)bytes.Length + 2;
			}
		}

        /// <summary>
        /// The nested finally blocks make sure each step is attempted even if an earlier one
        /// throws. The components go first, then the base form, then timerWait.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        this.timerWait.Dispose();
                    }
                }
            }
            else
            {
                // On the finalizer path only the base class is called, and the managed components
                // and timer are left alone.
                base.Dispose(false);
            }
        }
        /// <summary>
        /// Does nothing for a null or empty post id. Otherwise it shows a Yes/No/Cancel prompt in
        /// the current language. Yes sets the linked OrderFee back to unbilled, No marks it
        /// terminated, and Cancel exits with no changes. After Yes or No the FeePost row itself is
        /// deactivated.
        /// </summary>
        private void DeleteFeePost(string postID)
		{
			if (!string.IsNullOrEmpty(postID))
			{
				SqlConnection sqlConnection = new SqlConnection();
				// A single connection is reused for all three commands, and each command opens it
				// and closes it in its own finally block.
				SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
				string str = "";
				// The prompt text is chosen from the language codes en, no, de and fi. Any other
				// value, including null, falls through to the Swedish text.
				if (this.selectedLanguage == "en")
				{
					str = "Should the order be changed so that this item is billed again?\r\n\r\nIf not, the order will be canceled.";
				}
				else if (this.selectedLanguage == "no")
				{
					str = "Skal ordren endres slik at denne oppf\x00F8ringen faktureres p\x00E5 nytt?\r\n\r\nHvis ikke, vil ordren bli avlyses.";
				}
				else if (this.selectedLanguage == "de")
				{
					str = "Skal ordren \x00E6ndres, s\x00E5 dette elemenet faktureres igen?\r\n\r\nHvis ikke, vil ordren blive annuleret.";
				}
				else if (this.selectedLanguage == "fi")
				{
					str = "Pit\x00E4isik\x00F6 tilaus muuttua, jotta t\x00E4m\x00E4 esine laskutetaan uudelleen?\r\n\r\nJos ei, tilaus peruutetaan.";
				}
				else
				{
					str = "Ska ordern \x00E4ndras s\x00E5 att denna post faktureras igen?\r\n\r\nOm inte kommer ordern att makuleras.";
				}
				SqlCommand sqlCommand;
				SqlCommand sqlCommand1;
				SqlCommand sqlCommand2;
				// GetMessageTitle builds the dialog title from the same message text.
				DialogResult dialogResult = MessageBox.Show(this, str, this.GetMessageTitle(str), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
				if (dialogResult != DialogResult.Cancel)
				{
					// ProcessStart is called before the update runs, and ProcessStop at the end of
					// the method, after the FeePost update.
					if (dialogResult == DialogResult.Yes)
					{
						this.ProcessStart();
						try
						{
							try
							{
								sqlCommand = new SqlCommand()
								{
									Connection = sqlConnection1,
									CommandType = CommandType.Text
								};
								string str1 = "";
								// The modification time is placed into the SQL text as a literal
								// produced by ConvertToSqlDateTime, while the user name and post
								// id are passed as parameters. The join to FeePost finds the
								// OrderFee row that the post came from.
								object[] objArray = new object[] { "UPDATE OrderFee SET OrderFee.Billed = 'False', OrderFee.DateModified = '", this.ConvertToSqlDateTime(DateTime.Now), "',OrderFee.UserModified = @UserModified  FROM FeePost, OrderFee WHERE FeePost.OrderFeeID = OrderFee.OrderFeeID AND FeePostID = @FeePostID" };
								str1 = string.Concat(objArray);
								sqlCommand.CommandText = string.Format(str1, this.Name);
								// A null user name is stored as an empty string.
								sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
								sqlCommand.Parameters.AddWithValue("@FeePostID", postID);
								sqlConnection1.Open();
								int num = sqlCommand.ExecuteNonQuery();
							}
							catch (SqlException sqlException)
							{
                                // On a database error the exception is reported and the method
                                // returns at once, so the FeePost is not deactivated and
                                // ProcessStop is not called.
                                this.SqlExceptionError(sqlException);
                                return;
							}
						}
						finally
						{
							sqlConnection1.Close();
						}
					}
					else if (dialogResult == DialogResult.No)
					{
						// Same pattern as the Yes branch, but it sets Terminated to true instead
						// of resetting Billed.
						this.ProcessStart();
						try
						{
							try
							{
								sqlCommand1 = new SqlCommand()
								{
									Connection = sqlConnection1,
									CommandType = CommandType.Text
								};
								string str2 = "";
								object[] objArray1 = new object[] { "UPDATE OrderFee SET OrderFee.Terminated = 'True', OrderFee.DateModified = '", this.ConvertToSqlDateTime(DateTime.Now), "',OrderFee.UserModified = @UserModified  FROM FeePost, OrderFee WHERE FeePost.OrderFeeID = OrderFee.OrderFeeID AND FeePostID = @FeePostID" };
								str2 = string.Concat(objArray1);
								sqlCommand1.CommandText = string.Format(str2, this.Name);
								sqlCommand1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
								sqlCommand1.Parameters.AddWithValue("@FeePostID", postID);
								sqlConnection1.Open();
								int num1 = sqlCommand1.ExecuteNonQuery();
							}
							catch (SqlException sqlException1)
							{
                                this.SqlExceptionError(sqlException1);
                                return;
							}
						}
						finally
						{
							sqlConnection1.Close();
						}
					}
					// Runs after either Yes or No. It soft-deletes the item by setting Active to
					// false and stamping the modification time and user, rather than removing the
					// row.
					try
					{
						try
						{
							sqlCommand2 = new SqlCommand()
							{
								Connection = sqlConnection1,
								CommandType = CommandType.Text
							};
							string str3 = "";
							object[] objArray2 = new object[] { "UPDATE FeePost SET Active = 'False', DateModified = '", this.ConvertToSqlDateTime(DateTime.Now), "',UserModified = @UserModified  WHERE FeePostID = @FeePostID" };
							str3 = string.Concat(objArray2);
							sqlCommand2.CommandText = string.Format(str3, this.Name);
							sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
							sqlCommand2.Parameters.AddWithValue("@FeePostID", postID);
							sqlConnection1.Open();
							int num2 = sqlCommand2.ExecuteNonQuery();
						}
						catch (SqlException sqlException2)
						{
                            // Returns before ProcessStop, just like the two earlier catch blocks.
                            this.SqlExceptionError(sqlException2);
                            return;
						}
					}
					finally
					{
						sqlConnection1.Close();
					}
					// Reached only when all of the executed updates succeeded.
					this.ProcessStop();
				}
			}
		}

		/// <summary>
		/// Sets the text of the form's labels, buttons and title for en, no and de. Any other code,
		/// including fi, gets the Swedish texts in the final branch.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			if (selectedLanguage == "en")
			{
				this.labelAmount.Text = "Number";
				this.labelPrice.Text = "Price";
				this.labelDiscount.Text = "Discount (%)";
				this.labelVat.Text = "VAT (%)";
				this.labelBillPeriod.Text = "Invoice period";
				this.label1.Text = "Start contract";
				this.labelBillPeriodTo.Text = "to";
				this.labelDescription.Text = "Description";
				this.buttonOK.Text = "OK";
				this.buttonCancel.Text = "Cancel";
				this.buttonDelete.Text = "Delete";
				this.Text = "Change item";
			}
			else if (selectedLanguage == "no")
			{
				this.labelAmount.Text = "Antall";
				this.labelPrice.Text = "Pris";
				this.labelDiscount.Text = "Rabatt (%)";
				this.labelVat.Text = "Moms (%)";
				this.labelBillPeriod.Text = "Fakturaperiode";
				this.label1.Text = "Start avtalsperiode";
				this.labelBillPeriodTo.Text = "til";
				this.labelDescription.Text = "Beskrivelse";
				this.buttonOK.Text = "OK";
				this.buttonCancel.Text = "Avbryt";
				this.buttonDelete.Text = "Slett";
				this.Text = "Endre oppf\x00F8ring";
			}
			else if (selectedLanguage == "de")
			{
				this.labelAmount.Text = "Antal";
				this.labelPrice.Text = "Pris";
				this.labelDiscount.Text = "Rabat (%)";
				this.labelVat.Text = "Moms (%)";
				this.labelBillPeriod.Text = "Fakturaperiode";
				this.label1.Text = "Start aftalsperiode";
				this.labelBillPeriodTo.Text = "til";
				this.labelDescription.Text = "Beskrivelse";
				this.buttonOK.Text = "OK";
				this.buttonCancel.Text = "Afbryd";
				this.buttonDelete.Text = "Slet";
				this.Text = "\x00C6ndre element";
			}
			else
			{
				this.labelAmount.Text = "Antal";
				this.labelPrice.Text = "Pris";
				this.labelDiscount.Text = "Rabatt (%)";
				this.labelVat.Text = "Moms (%)";
				this.labelBillPeriod.Text = "Fakturaperiod";
				this.label1.Text = "Start avtalsperiod";
				this.labelBillPeriodTo.Text = "till";
				this.labelDescription.Text = "Beskrivning";
				this.buttonOK.Text = "OK";
				this.buttonCancel.Text = "Avbryt";
				this.buttonDelete.Text = "Ta Bort";
				this.Text = "\x00C4ndra fakturapost";
			}
		}

        /// <summary>
        /// Any edit to the description is passed to ValueChanged.
        /// </summary>
        private void textBoxDescription_TextChanged(object sender, EventArgs e)
        {
            this.ValueChanged();
        }

        /// <summary>
        /// Clicking the price box hands it to SelectValueInTextBox.
        /// </summary>
        private void textBoxPrice_MouseClick(object sender, MouseEventArgs e)
        {
            this.SelectValueInTextBox(this.textBoxPrice);
        }

        /// <summary>
        /// Logs an Update for the bill before saving, so the entry is written even if the save that
        /// follows fails. Then it runs the save routine that matches the post type and closes the
        /// form.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A reminder-fee item is logged under BillRemind, and every other type under Bill.
            // Both use billID.
            if (this.currentPostType == ChangeBillPost.PostType.BillRemindFee)
            {
                this.InsertLogEntry(ChangeBillPost.SqlTransactionType.Update, "BillRemind", this.billID);
            }
            else
            {
                this.InsertLogEntry(ChangeBillPost.SqlTransactionType.Update, "Bill", this.billID);
            }
            PostType postType = this.currentPostType;
            if (postType == ChangeBillPost.PostType.Service)
            {
                this.SaveService();
            }
            else if (postType == ChangeBillPost.PostType.Agreement)
            {
                this.SaveAgreement();
            }
            else if (postType == ChangeBillPost.PostType.Fee || postType == ChangeBillPost.PostType.BillRemindFee)
            {
                this.SaveFee();
            }
            // Runs for every post type, including None, where nothing was saved.
            this.CloseForm();
        }

        /// <summary>
        /// Logs an Update under Bill, for every post type including reminder fees. Then it runs the
        /// delete routine that matches the type using postID, and closes the form.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            this.InsertLogEntry(ChangeBillPost.SqlTransactionType.Update, "Bill", this.billID);
            PostType postType = this.currentPostType;
            if (postType == ChangeBillPost.PostType.Service)
            {
                this.DeleteServicePost(this.postID);
            }
            else if (postType == ChangeBillPost.PostType.Agreement)
            {
                this.DeleteAgreementPost(this.postID);
            }
            else if (postType == ChangeBillPost.PostType.Fee || postType == ChangeBillPost.PostType.BillRemindFee)
            {
                // A reminder fee is removed the same way as an ordinary fee, through the prompt
                // and updates in DeleteFeePost.
                this.DeleteFeePost(this.postID);
            }
            // The form closes after the delete routine returns, whether the user cancelled the
            // prompt or an update failed.
            this.CloseForm();
        }
	}
}
