/*
 * Plain data holders nested in the VerificationList form, plus a small string-framing helper and
 * two enums. Each holder class follows the same pattern: its constructor puts every member into a
 * known default, and Copy overwrites the same members with another instance's values one
 * assignment at a time. Every member it copies is a string, number, bool or enum, so later
 * reassigning a field on either object does not show through on the other. StreamString sends and
 * receives strings on one shared Stream as a two-byte length followed by UTF-16 bytes, so
 * ReadString on one end expects exactly what WriteString produced on the other.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class VerificationList : Form
	{
		private partial class Users2
		{
			/// <summary>
			/// Starts a user with nothing granted: every UserAccess member is None, every bool
			/// permission and log flag is false, names and password are empty, and each
			/// MaxSearchResults limit is 1 rather than 0. Any right has to be set explicitly
			/// afterwards or brought in through Copy.
			/// </summary>
			public Users2()
			{
				string text = "";
				this.UserName = text;
				this.FullName = text;
				this.Password = text;
				this.Admin = false;
				this.PasswordCriteria = 0;
				this.CustomerRead = VerificationList.UserAccess.None;
				this.CustomerSaveNew = VerificationList.UserAccess.None;
				this.CustomerSaveChanges = VerificationList.UserAccess.None;
				this.CustomerDelete = VerificationList.UserAccess.None;
				this.CustomerMaxSearchResults = 1;
				this.TemplateRead = VerificationList.UserAccess.None;
				this.TemplateSaveNew = VerificationList.UserAccess.None;
				this.TemplateSaveChanges = VerificationList.UserAccess.None;
				this.TemplateDelete = VerificationList.UserAccess.None;
				this.OrderRead = VerificationList.UserAccess.None;
				this.OrderSaveNew = VerificationList.UserAccess.None;
				this.OrderSaveChanges = VerificationList.UserAccess.None;
				this.OrderDelete = VerificationList.UserAccess.None;
				this.OrderMaxSearchResults = 1;
				this.BillRead = VerificationList.UserAccess.None;
				this.BillSaveNew = VerificationList.UserAccess.None;
				this.BillSaveChanges = VerificationList.UserAccess.None;
				this.BillDelete = VerificationList.UserAccess.None;
				this.BillMaxSearchResults = 1;
				this.PaymentRead = VerificationList.UserAccess.None;
				this.PaymentSaveNew = VerificationList.UserAccess.None;
				this.PaymentSaveChanges = VerificationList.UserAccess.None;
				this.PaymentDelete = VerificationList.UserAccess.None;
				this.PaymentMaxSearchResults = 1;
				this.VerificationRead = VerificationList.UserAccess.None;
				this.VerificationSaveNew = VerificationList.UserAccess.None;
				this.VerificationSaveChanges = VerificationList.UserAccess.None;
				this.VerificationDelete = VerificationList.UserAccess.None;
				this.CompanyRead = VerificationList.UserAccess.None;
				this.CompanySaveNew = VerificationList.UserAccess.None;
				this.CompanySaveChanges = VerificationList.UserAccess.None;
				this.CompanyDelete = VerificationList.UserAccess.None;
				this.TicketRead = VerificationList.UserAccess.None;
				this.TicketSaveNew = VerificationList.UserAccess.None;
				this.TicketSaveChanges = VerificationList.UserAccess.None;
				this.TicketDelete = VerificationList.UserAccess.None;
				this.DocumentRead = VerificationList.UserAccess.None;
				this.DocumentSaveNew = VerificationList.UserAccess.None;
				this.DocumentSaveChanges = VerificationList.UserAccess.None;
				this.DocumentDelete = VerificationList.UserAccess.None;
				this.DocumentMaxSearchResults = 1;
				this.OfferRead = VerificationList.UserAccess.None;
				this.OfferSaveNew = VerificationList.UserAccess.None;
				this.OfferSaveChanges = VerificationList.UserAccess.None;
				this.OfferDelete = VerificationList.UserAccess.None;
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
			/// Overwrites this user's members with those of copy, in the same grouping the
			/// constructor uses. A null copy throws on its first member access before anything is
			/// changed. Copying an instance onto itself leaves it unchanged. A member added to
			/// Users2 must be added here too, or Copy will silently keep this object's old value
			/// for it.
			/// </summary>
			public void Copy(VerificationList.Users2 copy)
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
		/// Holds a name and a day count as a short, starting at 0 days with an empty name.
		/// </summary>
		private class Terms
		{
			public Terms()
			{
				this.Days = 0;
				this.Name = "";
			}

			/// <summary>
			/// Takes both fields from copy; a null copy throws before any field changes.
			/// </summary>
			public void Copy(VerificationList.Terms copy)
			{
				this.Days = copy.Days;
				this.Name = copy.Name;
			}

			public short Days;

			public string Name;
		}

		/// <summary>
		/// Name and abbreviation pair; both start as the same empty string.
		/// </summary>
		private class Units
		{
			public Units()
			{
				string text = "";
				this.Name = text;
				this.Abbreviation = text;
			}

			public void Copy(VerificationList.Units copy)
			{
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
			}

			public string Name;

			public string Abbreviation;
		}

		/// <summary>
		/// Currency display and rounding settings. The defaults are 2 decimals, Round 1.0, a single
		/// space in StringDivider, Suffix and UseAbbreviation on, and the remaining flags off with
		/// Ignore and Redebit at 0.0. Unlike most classes here it is public, so it can be passed
		/// outside the form.
		/// </summary>
		public class Currencies
		{
			public Currencies()
			{
				string text = "";
				this.International = text;
				this.Name = text;
				this.Abbreviation = text;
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
			/// Copies all fifteen fields, in a different order from their declarations. The order
			/// does not matter because each assignment is independent.
			/// </summary>
			public void Copy(VerificationList.Currencies copy)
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

			public string International;

			public string Name;

			public string Abbreviation;

			public bool Suffix;

			/// <summary>
			/// A short with a default of 2.
			/// </summary>
			public short Decimals;

			/// <summary>
			/// A double, defaulting to 1.0 rather than 0.
			/// </summary>
			public double Round;

			public bool RoundUp;

			public bool RoundDown;

			public bool Default;

			public bool Divider;

			/// <summary>
			/// Defaults to one space, not to an empty string.
			/// </summary>
			public string StringDivider;

			public bool UseInternational;

			public bool UseAbbreviation;

			public double Ignore;

			public double Redebit;
		}

		/// <summary>
		/// Name with a float percentage; both start empty or zero.
		/// </summary>
		private class Vats
		{
			public Vats()
			{
				this.Name = "";
				this.Percentage = 0f;
			}

			public void Copy(VerificationList.Vats copy)
			{
				this.Name = copy.Name;
				this.Percentage = copy.Percentage;
			}

			public string Name;

			public float Percentage;
		}

		/// <summary>
		/// Holds only a name, defaulting to empty.
		/// </summary>
		private class PriceGroup
		{
			public PriceGroup()
			{
				this.Name = "";
			}

			public void Copy(VerificationList.PriceGroup copy)
			{
				this.Name = copy.Name;
			}

			public string Name;
		}

		/// <summary>
		/// Connection settings. The defaults turn WindowsAuthentication, IntegratedSecurity,
		/// UserInstance and UseUserForSQLAuth on, leave the name, file, data source and credentials
		/// empty, and set ConnectTimeOut to 30.
		/// </summary>
		private class DatabaseConnections
		{
			public DatabaseConnections()
			{
				string text = "";
				this.Name = text;
				this.FileName = text;
				this.DataSource = text;
				this.WindowsAuthentication = true;
				this.Username = text;
				this.Password = text;
				this.IntegratedSecurity = true;
				this.UserInstance = true;
				this.ConnectTimeOut = 30;
				this.UseUserForSQLAuth = true;
			}

			/// <summary>
			/// Copies all ten fields, credentials included, from copy.
			/// </summary>
			public void Copy(VerificationList.DatabaseConnections copy)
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

			public string Name;

			public string FileName;

			public string DataSource;

			public bool WindowsAuthentication;

			public string Username;

			public string Password;

			public bool IntegratedSecurity;

			public bool UserInstance;

			/// <summary>
			/// A short, so the largest value it can hold is 32767.
			/// </summary>
			public short ConnectTimeOut;

			public bool UseUserForSQLAuth;
		}

		/// <summary>
		/// Pairs a name with a currency held as a plain string, not as a Currencies object.
		/// </summary>
		private class Countries
		{
			public Countries()
			{
				string text = "";
				this.Name = text;
				this.Currency = text;
			}

			public void Copy(VerificationList.Countries copy)
			{
				this.Name = copy.Name;
				this.Currency = copy.Currency;
			}

			public string Name;

			public string Currency;
		}

		/// <summary>
		/// Backup job settings. Frequency, Message and DatabaseNumber are shorts starting at 0, and
		/// every bool starts false.
		/// </summary>
		private class Backups
		{
			public Backups()
			{
				string text = "";
				this.Name = text;
				this.Folder = text;
				this.Frequency = 0;
				this.Overwrite = false;
				this.Message = 0;
				this.Database = false;
				this.Settings = false;
				this.Users = false;
				this.DatabaseNumber = 0;
			}

			public void Copy(VerificationList.Backups copy)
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

			public string Name;

			public string Folder;

			public short Frequency;

			public bool Overwrite;

			public short Message;

			public bool Database;

			public bool Settings;

			public bool Users;

			public short DatabaseNumber;
		}

		/// <summary>
		/// Holds only a name, defaulting to empty.
		/// </summary>
		private class Titles
		{
			public Titles()
			{
				this.Name = "";
			}

			public void Copy(VerificationList.Titles copy)
			{
				this.Name = copy.Name;
			}

			public string Name;
		}

		/// <summary>
		/// Holds one float percent, starting at 0.
		/// </summary>
		private class StandardDiscounts
		{
			public StandardDiscounts()
			{
				this.Percent = 0f;
			}

			public void Copy(VerificationList.StandardDiscounts copy)
			{
				this.Percent = copy.Percent;
			}

			public float Percent;
		}

		/// <summary>
		/// Length-prefixed string framing over ioStream. The constructor keeps the stream it is
		/// given rather than opening one, and it uses a default UnicodeEncoding, which is
		/// little-endian UTF-16.
		/// </summary>
		public class StreamString
		{
			public StreamString(Stream ioStream)
			{
				this.ioStream = ioStream;
				this.streamEncoding = new UnicodeEncoding();
			}

			/// <summary>
			/// Reads the high byte and then the low byte of the length, then reads exactly that
			/// many payload bytes. For example, the bytes 0x01 0x2C give 1*256+44 = 300, so 300
			/// bytes are read and decoded into 150 UTF-16 characters.
			/// </summary>
			public string ReadString()
			{
				// At end of stream ReadByte returns -1, which makes num negative; the array
				// allocation on the next lines then throws.
				int num = this.ioStream.ReadByte() * 256;
				num = this.ioStream.ReadByte() + num;
				byte[] array = new byte[num];
				int offset = 0, read;
				// Read may return fewer bytes than requested, so the loop repeats until the buffer
				// is full. It stops early if Read returns 0, and any unfilled bytes stay zero and
				// are decoded as they are.
				while (offset < num && (read = this.ioStream.Read(array, offset, num - offset)) > 0)
				{
					offset += read;
				}
				return this.streamEncoding.GetString(array);
			}

			/// <summary>
			/// Writes one frame in the format that ReadString expects: the high byte, the low byte
			/// and then the payload.
			/// </summary>
			public int WriteString(string outString)
			{
				// GetBytes emits no byte-order mark, so the payload is two bytes per UTF-16 code
				// unit.
				byte[] bytes = this.streamEncoding.GetBytes(outString);
				int num = bytes.Length;
				int num2;
				// Two length bytes can express at most 65535, so a longer payload is cut to its
				// first 65535 bytes.
				if (num <= 65535)
				{
					num2 = num;
				}
				else
				{
					num2 = 65535;
				}
				num = num2;
				// num/256 is the high byte and the (byte) cast of num keeps the low 8 bits. For
				// 300 this writes 1 and then 44.
				this.ioStream.WriteByte((byte)(num / 256));
				this.ioStream.WriteByte((byte)num);
				this.ioStream.Write(bytes, 0, num);
				// Pushes the frame through any buffering so the other end can read it now.
				this.ioStream.Flush();
				// Based on the full encoded length, not the clamped one. An 80000-byte payload
				// returns 80002 even though 65537 bytes were written.
				return bytes.Length + 2;
			}

			public Stream ioStream;

			public UnicodeEncoding streamEncoding;
		}

		/// <summary>
		/// Short-backed transaction kinds with implicit values, from None = 0 to SelectAndPrint =
		/// 10. Inserting a member in the middle renumbers every member after it.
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
		/// Short-backed three-level access, where None = 0, Limited = 1 and Full = 2. None is the
		/// default value of the type and the value the Users2 constructor assigns.
		/// </summary>
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}
	}
}
