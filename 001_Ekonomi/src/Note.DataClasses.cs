/*
 * Holds the field-only records that the Note form works with: users, terms, units, currencies,
 * connections, backups and the like. It also holds two short-backed enums and a helper that frames
 * strings over a stream. Each record class follows one pattern: the parameterless constructor
 * gives every field a default, and Copy overwrites the receiver's fields from another instance.
 * Copy changes the existing object rather than returning a new one, so every reference to that
 * object sees the new values. StreamString sends and receives strings over any Stream as a
 * two-byte big-endian length followed by UTF-16 bytes, and both ends must use it for the framing
 * to line up.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Note : Form
	{
		#region DB Classes
		/// <summary>
		/// Permission record using one short value per area plus three boolean flags. Users2, by
		/// contrast, splits each area into separate read, save and delete levels.
		/// </summary>
		private class Users {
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
			
			/// <summary>
			/// Every level starts at 0 and every flag at false, so a fresh Users grants nothing
			/// until values are assigned. Name and Password start empty rather than null.
			/// </summary>
			public Users() {
				string nullstr = "";
				this.Name = nullstr;
				this.Password = nullstr;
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
			/// Overwrites all ten fields of this instance from copy. A null copy throws
			/// NullReferenceException at the first read. Any field added to the class must also be
			/// added here, or Copy will leave it at its previous value.
			/// </summary>
			public void Copy(Note.Users copy) {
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
		/// Explicit numbers fix each member's short value, so converting to or from short gives 0
		/// through 10 exactly as listed, whatever the member order. Changing a number changes what
		/// an existing numeric value maps to.
		/// </summary>
		private enum SqlTransactionType : short {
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
		/// The numbers order the levels None &lt; Limited &lt; Full, so comparisons such as access
		/// &gt;= UserAccess.Limited work. default(UserAccess) is None because None is 0.
		/// </summary>
		public enum UserAccess : short {
            None = 0,
            Limited = 1,
            Full = 2
        }
		
		/// <summary>
		/// Finer permission record. Each area gets separate UserAccess levels for read, save new,
		/// save changes and delete, and some areas also get a result cap. After these come feature
		/// flags and eleven Log flags.
		/// </summary>
		private class Users2 {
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
			/// Only Customer, Order, Bill, Payment, Document and Offer have a MaxSearchResults
			/// field; Template, Verification, Company and Ticket have none.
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
			/// Defaults deny everything: every UserAccess field is None and every bool is false,
			/// including Admin. The six MaxSearchResults caps start at 1, not 0, and
			/// PasswordCriteria starts at 0.
			/// </summary>
			public Users2() {
				string nullstr = "";
				this.UserName = nullstr;
				this.FullName = nullstr;
				this.Password = nullstr;
				this.Admin = false;
				this.PasswordCriteria = 0;
				this.CustomerRead = UserAccess.None;
				this.CustomerSaveNew = UserAccess.None;
				this.CustomerSaveChanges = UserAccess.None;
				this.CustomerDelete = UserAccess.None;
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
			/// Copies every field declared in Users2 onto this instance, in declaration order. When
			/// adding a permission, add it to the field list, the constructor and here, since a
			/// field missing from Copy keeps its previous value.
			/// </summary>
			public void Copy(Note.Users2 copy) {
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
		/// Pairs a short day count with a name; both start at 0 or empty, and Copy copies both.
		/// </summary>
		private class Terms {
			public short Days;
			public string Name;

			public Terms() {
				Days = 0;
				Name = "";
			}

			public void Copy(Note.Terms copy) {
				this.Days = copy.Days;
				this.Name = copy.Name;
			}
		}
		
		/// <summary>
		/// Name and abbreviation pair; both start empty, and Copy copies both.
		/// </summary>
		private class Units {
			public string Name;
			public string Abbreviation;

			public Units() {
				string nullstr = "";
				this.Name = nullstr;
				this.Abbreviation = nullstr;
			}

			public void Copy(Note.Units copy) {
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
			}
		}

		/// <summary>
		/// The only public record class in this group; the others are private to Note. It holds
		/// display and rounding settings as plain fields.
		/// </summary>
		public class Currencies {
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
			/// These defaults differ from a zeroed object: Suffix true, Decimals 2, Round 1,
			/// StringDivider a single space and UseAbbreviation true. Every other field is false,
			/// empty or 0.
			/// </summary>
			public Currencies() {
				string nullstr = "";
				this.International = nullstr;
				this.Name = nullstr;
				this.Abbreviation = nullstr;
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
			/// Copies all fifteen fields. Default is assigned between Decimals and Round here, not
			/// in declaration order, so check the whole list when adding a field.
			/// </summary>
			public void Copy(Note.Currencies copy) {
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
		/// Name plus a float Percentage, which starts at 0F.
		/// </summary>
		private class Vats {
			public string Name;
			public float Percentage;
			
			public Vats() {
				this.Name = "";
				this.Percentage = 0F;
			}

			public void Copy(Note.Vats copy) {
				this.Name = copy.Name;
				this.Percentage = copy.Percentage;
			}
		}
		
		/// <summary>
		/// Single Name field, empty by default; Copy copies it.
		/// </summary>
		private class PriceGroup {
			public string Name;

			public PriceGroup() {
				this.Name = "";
			}

			public void Copy(Note.PriceGroup copy) {
				this.Name = copy.Name;
			}
		}

		private class DatabaseConnections {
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
			/// Four flags start true (WindowsAuthentication, IntegratedSecurity, UserInstance and
			/// UseUserForSQLAuth), and ConnectTimeOut starts at 30. The text fields start empty.
			/// </summary>
			public DatabaseConnections() {
				string nullstr = "";
				this.Name = nullstr;
				this.FileName = nullstr;
				this.DataSource = nullstr;
				this.WindowsAuthentication = true;
				this.Username = nullstr;
				this.Password = nullstr;
				this.IntegratedSecurity = true;
				this.UserInstance = true;
				this.ConnectTimeOut = 30;
				this.UseUserForSQLAuth = true;
			}

			/// <summary>
			/// Copies all ten fields, including Username and Password, onto this instance.
			/// </summary>
			public void Copy(Note.DatabaseConnections copy) {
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
		/// Currency is held as a plain string here, not as a Currencies object.
		/// </summary>
		private class Countries {
			public string Name;
			public string Currency;

			public Countries() {
				string nullstr = "";
				this.Name = nullstr;
				this.Currency = nullstr;
			}

			public void Copy(Note.Countries copy) {
				this.Name = copy.Name;
				this.Currency = copy.Currency;
			}
		}
		
		private class Backups {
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
			/// Frequency, Message and DatabaseNumber start at 0, every flag starts false, and Name
			/// and Folder start empty.
			/// </summary>
			public Backups() {
				string nullstr = "";
				this.Name = nullstr;
				this.Folder = nullstr;
				this.Frequency = 0;
				this.Overwrite = false;
				this.Message = 0;
				this.Database = false;
				this.Settings = false;
				this.Users = false;
				this.DatabaseNumber = 0;
			}

			public void Copy(Note.Backups copy) {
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
		/// Single Name field, empty by default; Copy copies it.
		/// </summary>
		private class Titles {
			public string Name;

			public Titles() {
				this.Name = "";
			}

			public void Copy(Note.Titles copy) {
				this.Name = copy.Name;
			}
		}
		
		/// <summary>
		/// One float Percent, starting at 0F; Copy copies it.
		/// </summary>
		private class StandardDiscounts {
			public float Percent;

			public StandardDiscounts() {
				this.Percent = 0F;
			}

			public void Copy(Note.StandardDiscounts copy) {
				this.Percent = copy.Percent;
			}
		}
		#endregion

		/// <summary>
		/// Length-prefixed string channel over one Stream. A single instance can both read and
		/// write, and both directions use the same ioStream and encoding.
		/// </summary>
		public class StreamString {
			public Stream ioStream;
			/// <summary>
			/// UnicodeEncoding built with its default constructor is little-endian UTF-16, and
			/// GetBytes emits no byte order mark, so each char takes exactly two bytes.
			/// </summary>
			public UnicodeEncoding streamEncoding;
			
			public StreamString(Stream ioStream) {
				this.ioStream = ioStream;
				this.streamEncoding = new UnicodeEncoding();
			}
			
			/// <summary>
			/// Reads one message in the format WriteString produces: a high byte and a low byte
			/// giving the payload length, then that many bytes decoded as UTF-16.
			/// </summary>
			public string ReadString() {
				int Len;
				// Example: prefix bytes 0x01 then 0x04 give 1 * 256 + 4 = 260 bytes, which decode
				// to 130 chars.
				Len = this.ioStream.ReadByte() * 256;
				Len = Len + this.ioStream.ReadByte();

				byte[] inBuffer = new byte[Len];
				int offset = 0, read;
				// Stream.Read may return fewer bytes than requested, so the loop advances offset
				// until Len bytes have arrived or Read returns 0 at end of stream. A zero length
				// skips the loop and yields an empty string.
				while (offset < Len && (read = this.ioStream.Read(inBuffer, offset, Len - offset)) > 0) {
					offset += read;
				}

				// Decodes the whole buffer of Len bytes as UTF-16.
				return this.streamEncoding.GetString(inBuffer);
			}

			/// <summary>
			/// Writes outString as a two-byte length prefix followed by the payload, then reports
			/// how many bytes the message takes.
			/// </summary>
			public int WriteString(string outString) {
				int Len;
				Len = 0;

				// Each UTF-16 code unit becomes two bytes, so "abc" gives 6 bytes. A null string
				// makes GetBytes throw ArgumentNullException before anything is written.
				byte[] outBuffer = this.streamEncoding.GetBytes(outString);
				Len = outBuffer.Length;
				// Two bytes can express at most 65535, so longer payloads are cut to that many
				// bytes. For example, 40000 chars encode to 80000 bytes, and only the first 65535
				// are sent.
				if (Len > UInt16.MaxValue) {
					Len = UInt16.MaxValue;
				}
				// High byte first: a 6-byte payload gets the prefix 0x00 then 0x06, the order
				// ReadString expects.
				this.ioStream.WriteByte((byte)(Len / 256));
				this.ioStream.WriteByte((byte)Len);
				this.ioStream.Write(outBuffer, 0, Len);
				// Pushes the prefix and payload to the underlying stream as soon as each message
				// is written.
				this.ioStream.Flush();

				// Returns the encoded length before any cap plus the two prefix bytes, for example
				// 6 + 2 = 8 for "abc".
				return outBuffer.Length + 2;
			}
		}
	}
}
