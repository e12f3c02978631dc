/*
 * Nested data classes of the ServerSelection form, plus one stream helper. Most classes are plain
 * records: a user's permission set, terms, units, currencies, VAT rates, price groups, database
 * connection settings, countries, backup jobs, titles and discounts. Each record has a constructor
 * that sets defaults and a Copy method that overwrites every field of an existing instance from
 * another, so callers keep the same object and refresh its contents. StreamString sends strings as
 * UTF-16 bytes behind a two-byte big-endian length, so a ReadString on one side must match each
 * WriteString on the other. The classes share no state with each other.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
	#region ServerSelection

	public partial class ServerSelection : System.Windows.Forms.Form
	{
		/// <summary>
		/// The values are explicit, so adding or reordering members does not change the numbers of
		/// existing ones; with a short underlying type, a cast yields 0 to 10.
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
		/// A user's rights. Each area (Customer, Template, Order, Bill, Payment, Verification,
		/// Company, Ticket, Document, Offer) has four UserAccess levels for read, save new, save
		/// changes and delete; some areas also cap search results. Feature switches and Log flags
		/// are plain bools.
		/// </summary>
		private class Users2
		{
			public string UserName; // 1
			public string FullName; // 2
			public string Password; // 3
			public bool Admin; // +main
			public short PasswordCriteria; // +main
			public UserAccess CustomerRead; // 4
			public UserAccess CustomerSaveNew; // 5
			public UserAccess CustomerSaveChanges; // 6
			public UserAccess CustomerDelete; // 7
			public int CustomerMaxSearchResults; // 8
			public UserAccess TemplateRead; // 9
			public UserAccess TemplateSaveNew; // 10
			public UserAccess TemplateSaveChanges; // 11
			public UserAccess TemplateDelete; // 12
			public UserAccess OrderRead; // 13
			public UserAccess OrderSaveNew; // 14
			public UserAccess OrderSaveChanges; // 15
			public UserAccess OrderDelete; // 16
			public int OrderMaxSearchResults; // 17
			public UserAccess BillRead; // 18
			public UserAccess BillSaveNew; // 19
			public UserAccess BillSaveChanges; // 20
			public UserAccess BillDelete; // 21
			public int BillMaxSearchResults; // 22
			public UserAccess PaymentRead; // 23
			public UserAccess PaymentSaveNew; // 24
			public UserAccess PaymentSaveChanges; // 25
			public UserAccess PaymentDelete; // 26
			public int PaymentMaxSearchResults; // 27
			public UserAccess VerificationRead; // 28
			public UserAccess VerificationSaveNew; // 29
			public UserAccess VerificationSaveChanges; // 30
			public UserAccess VerificationDelete; // 31
			public UserAccess CompanyRead; // 32
			public UserAccess CompanySaveNew; // 33
			public UserAccess CompanySaveChanges; // 34
			public UserAccess CompanyDelete; // 35
			public UserAccess TicketRead; // 36
			public UserAccess TicketSaveNew; // 37
			public UserAccess TicketSaveChanges; // 38
			public UserAccess TicketDelete; // 39
			public UserAccess DocumentRead; // 40
			public UserAccess DocumentSaveNew; // 41
			public UserAccess DocumentSaveChanges; // 42
			public UserAccess DocumentDelete; // 43
			public int DocumentMaxSearchResults; // 44
			public UserAccess OfferRead; // 45
			public UserAccess OfferSaveNew; // 46
			public UserAccess OfferSaveChanges; // 47
			public UserAccess OfferDelete; // 48
			public int OfferMaxSearchResults; // 49
			public bool Print; // 50 - allow the use of printing or not
			public bool Settings; // 51 - allow the user to change the logo, currency, rounding etc, ie the right to affect all users.
			public bool Backup; // 52 - allow the user to veiw the backup tasks and to start backup tasks.
			public bool BackupRemote;
			public bool PrintTemplate; // 54 - allow the user to change the print templates.
			public bool MassUpdate; // 55 - allow the user to perform mass updates.
			public bool Export; // 56 - allow the user to perform exports of tables
			public bool Email; // 57 - allow the use of email or not
			public bool ChangePassword; // 58
			public bool LogSelect; // 59
			public bool LogMultiSelect; // 60
			public bool LogUpdate; // 61
			public bool LogMultiUpdate; // 62
			public bool LogInsert; // 63
			public bool LogMultiInsert; // 64
			public bool LogDelete; // 65
			public bool LogMultiDelete; // 66
			public bool LogExport; // 67
			public bool LogPrint; // 68
			public bool LogEmail; // 69
			/// <summary>
			/// A new instance grants nothing: strings empty, every access level None, every bool
			/// false and PasswordCriteria 0. Each MaxSearchResults field starts at 1, not 0.
			/// </summary>
			public Users2()
			{
				// One empty string is shared by three fields. Strings are immutable, so a later
				// assignment to one field leaves the others unchanged.
				string n = "";
				this.UserName = n;
				this.FullName = n;
				this.Password = n;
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
			/// Overwrites every field of this instance with the values from copy; a null argument
			/// throws at the first line. A field added to the class must also be added here and in
			/// the constructor, or it keeps its old value after a Copy.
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
		/// <summary>
		/// Frames strings on a stream so the reader knows where each one ends: a high length byte,
		/// a low length byte, then that many UTF-16 bytes.
		/// </summary>
		public class StreamString
		{
			public Stream ioStream;
			/// <summary>
			/// A default UnicodeEncoding is little-endian UTF-16 and GetBytes adds no byte-order
			/// mark, so each character in the basic plane takes two bytes.
			/// </summary>
			public UnicodeEncoding streamEncoding;
			public StreamString(Stream ioStream)
			{
				this.ioStream = ioStream;
				streamEncoding = new UnicodeEncoding();
			}
			/// <summary>
			/// Rebuilds the length as high*256 + low, then reads exactly that many bytes. Example:
			/// header bytes 0x01 0x2C give 1*256 + 44 = 300 bytes, which decode to 150 characters.
			/// At end of stream ReadByte returns -1, so the length comes out negative and the array
			/// allocation throws.
			/// </summary>
			public string ReadString()
			{
				int len = 0;
				len = ioStream.ReadByte() * 256;
				len = ioStream.ReadByte() + len;
				var inBuffer = new byte[len];
				int offset = 0, read;
				// Read may return fewer bytes than asked for, so the loop keeps reading until len
				// bytes have arrived. If Read returns 0 first, the rest of the buffer stays zero
				// and decodes as NUL characters.
				while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
				{
					offset += read;
				}
				return streamEncoding.GetString(inBuffer);
			}
			/// <summary>
			/// Encodes the string, writes the length header and the bytes, and flushes. Example:
			/// "abc" encodes to 6 bytes, so it writes 0x00 0x06 and the six bytes, and returns 8.
			/// The header can hold at most 0xFFFF, so for a longer string only the first 65535
			/// bytes are sent.
			/// </summary>
			public int WriteString(string outString)
			{
				int len;
				byte[] outBuffer = streamEncoding.GetBytes(outString);
				len = outBuffer.Length;
				int a;
				// Caps the length at what two bytes can express. An odd cap of 65535 can cut a
				// two-byte character in half.
				if (len > 0xFFFF)
				{
					a = 0xFFFF;
				}
				else
				{
					a = len;
				}
				len = a;
				// len / 256 gives the high byte, and the cast to byte keeps the low 8 bits. For
				// 300 that gives 1 and 44, matching what ReadString recombines.
				ioStream.WriteByte((byte)(len / 256));
				ioStream.WriteByte((byte)len);
				ioStream.Write(outBuffer, 0, len);
				// Flush pushes any buffered bytes to the underlying stream before returning, so
				// the reader is not left waiting for part of a message.
				ioStream.Flush();
				// Returns the full encoded length plus the two header bytes, not the capped count.
				// For a string over 0xFFFF bytes, this is more than was actually written.
				return outBuffer.Length + 2;
			}
		}
		/// <summary>
		/// A payment term: a day count in a short (at most 32767) and a display name, defaulting to
		/// 0 and an empty string.
		/// </summary>
		private class Terms
		{
			public short Days; // 1
			public string Name; // 2
			public Terms()
			{
				this.Days = 0;
				this.Name = "";
			}
			public void Copy(Terms copy)
			{
				this.Days = copy.Days;
				this.Name = copy.Name;
			}
		}
		/// <summary>
		/// A unit of measure with a name and abbreviation, both empty by default.
		/// </summary>
		private class Units
		{
			public string Name; // 1
			public string Abbreviation; // 2
			public Units()
			{
				string n = "";
				this.Name = n;
				this.Abbreviation = n;
			}
			public void Copy(Units copy)
			{
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
			}
		}
		/// <summary>
		/// Formatting and rounding settings for one currency; unlike most records here it is
		/// public.
		/// </summary>
		public class Currencies
		{
			public string International; // 1
			public string Name; // 2
			public string Abbreviation; // 3
			public bool Suffix; // 4
			public short Decimals; // 5
			public bool Default; // 6
			public double Round; // 7
			public bool RoundUp; // 8
			public bool RoundDown; // 9
			public bool Divider; // +extra
			public string StringDivider; // +extra
			public bool UseInternational; // +extra
			public bool UseAbbreviation; // +extra
			public double Ignore; // +extra - Belopp som ignoreras vid rounding.
			public double Redebit; // +extra - Belopp som läggs till/dras ifrån vid rounding.
			/// <summary>
			/// A new currency shows the abbreviation after the amount (Suffix and UseAbbreviation
			/// true), has 2 decimals, and rounds in steps of 1 in neither forced direction. It has
			/// no thousands divider, though StringDivider is preset to a single space, and Ignore
			/// and Redebit are zero.
			/// </summary>
			public Currencies()
			{
				string n = "";
				this.International = n;
				this.Name = n;
				this.Abbreviation = n;
				this.Suffix = true;
				this.Decimals = 2;
				this.Default = false;
				// The float literals 1f and 0f widen exactly to the doubles 1.0 and 0.0.
				this.Round = 1f;
				this.RoundUp = false;
				this.RoundDown = false;
				this.Divider = false;
				this.StringDivider = " ";
				this.UseInternational = false;
				this.UseAbbreviation = true;
				this.Ignore = 0f;
				this.Redebit = 0f;
			}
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
		/// A named VAT rate stored as a float, defaulting to an empty name and 0.
		/// </summary>
		private class Vats
		{
			public string Name; // 1
			public float Percentage; // 2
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
		/// <summary>
		/// A price group identified only by its name.
		/// </summary>
		private class PriceGroup
		{
			public string Name; // 1
			public PriceGroup()
			{
				this.Name = "";
			}
			public void Copy(PriceGroup copy)
			{
				this.Name = copy.Name;
			}
		}
		/// <summary>
		/// Settings for one database connection.
		/// </summary>
		private class DatabaseConnections
		{
			public string Name; // 1
			public string FileName; // 2
			public string DataSource; // 3
			public bool WindowsAuthentication; // 4
			public string Username; // 5
			public string Password; // 6
			public bool IntegratedSecurity; // 7
			public bool UserInstance; // 8
			public short ConnectTimeOut; // 10
			public bool UseUserForSQLAuth; // 11
			/// <summary>
			/// Defaults are Windows authentication, integrated security, user instance and
			/// UseUserForSQLAuth all true, empty credentials and a 30 connection time-out.
			/// ConnectTimeOut is a short, so it cannot exceed 32767.
			/// </summary>
			public DatabaseConnections()
			{
				string n = "";
				this.Name = n;
				this.FileName = n;
				this.DataSource = n;
				this.WindowsAuthentication = true;
				this.Username = n;
				this.Password = n;
				this.IntegratedSecurity = true;
				this.UserInstance = true;
				this.ConnectTimeOut = 30;
				this.UseUserForSQLAuth = true;
			}
			/// <summary>
			/// Copies the password string along with the other settings, so both instances end up
			/// holding the same credentials.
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
		/// A country name paired with a currency name, both held as plain strings.
		/// </summary>
		private class Countries
		{
			public string Name; // 1
			public string Currency; // 2
			public Countries()
			{
				string n = "";
				this.Name = n;
				this.Currency = n;
			}
			public void Copy(Countries copy)
			{
				this.Name = copy.Name;
				this.Currency = copy.Currency;
			}
		}
		/// <summary>
		/// Three access levels whose explicit values put them in numeric order: None 0, Limited 1,
		/// Full 2.
		/// </summary>
		public enum UserAccess : short
		{
			None = 0,
			Limited = 1,
			Full = 2,
		}
		/// <summary>
		/// One backup job definition. Every numeric field starts at 0, every bool at false and both
		/// strings empty, so a new job has no folder and selects no content.
		/// </summary>
		private class Backups
		{
			public string Name; // 1
			public string Folder; // 2
			public short Frequency; // 3
			public bool Overwrite; // 4
			public short Message; // 5
			public bool Database; // 6
			public bool Settings; // 7
			public bool Users; // 8
			public short DatabaseNumber; // 9
			public Backups()
			{
				string n = "";
				this.Name = n;
				this.Folder = n;
				this.Frequency = 0;
				this.Overwrite = false;
				this.Message = 0;
				this.Database = false;
				this.Settings = false;
				this.Users = false;
				this.DatabaseNumber = 0;
			}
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
		/// A title identified only by its name.
		/// </summary>
		private class Titles
		{
			public string Name; // 1
			public Titles()
			{
				this.Name = "";
			}
			public void Copy(Titles copy)
			{
				this.Name = copy.Name;
			}
		}
		/// <summary>
		/// A discount holding only a float percentage, with no name; it defaults to 0.
		/// </summary>
		private class StandardDiscounts
		{
			public float Percent;
			public StandardDiscounts()
			{
				this.Percent = 0;
			}
			/// <summary>
			/// Copies the one field, so the instance's percentage is replaced in place.
			/// </summary>
			public void Copy(StandardDiscounts copy)
			{
				this.Percent = copy.Percent;
			}
		}
	}
	#endregion
}
