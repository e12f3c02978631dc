/*
 * Holds nested data records for the ProcessButtons form, plus a helper that frames strings on a
 * stream. Each record class has a Copy method that overwrites this instance's fields one by one
 * from another instance, and most also have a constructor that fills every field with a default so
 * none starts out null. Copy does plain assignment, so reference-type members end up shared
 * between the two objects rather than duplicated. StreamString writes and reads strings as a
 * two-byte big-endian length followed by UTF-16 bytes. Two short-backed enums close the file.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class ProcessButtons : Form
	{
		private partial class Users2
		{
			/// <summary>
			/// Overwrites every member listed here with the value from copy, which must be non-null
			/// or the first access throws NullReferenceException; any reference-type member is
			/// shared afterwards, not cloned.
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
			public short Days;

			public string Name;

			/// <summary>
			/// Defaults to zero days and an empty name, so Copy and callers never meet a null Name
			/// on a fresh instance.
			/// </summary>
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

		private class Units
		{
			public string Name;

			public string Abbreviation;

			public Units()
			{
				// One empty string is assigned to both fields; strings are immutable, so sharing
				// the instance has no side effect.
				string str = "";
				this.Name = str;
				this.Abbreviation = str;
			}

			public void Copy(Units copy)
			{
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
			}
		}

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
			/// Defaults are a suffixed symbol, two decimals, Round of 1, a single space as
			/// StringDivider and UseAbbreviation on; every other flag is false and both doubles are
			/// zero.
			/// </summary>
			public Currencies()
			{
				string str = "";
				this.International = str;
				this.Name = str;
				this.Abbreviation = str;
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
			/// Copies all fifteen fields, including the rounding and divider settings; a field
			/// added to the class later must be added here too or copies silently keep their old
			/// value.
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
			public string Name;

			public float Percentage;

			public Vats()
			{
				this.Name = "";
				this.Percentage = 0f;
			}

			public void Copy(Vats copy)
			{
				this.Name = copy.Name;
				this.Percentage = copy.Percentage;
			}
		}

		private class PriceGroup
		{
			public string Name;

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
			/// Starts with all four authentication-related flags set to true, empty name, file,
			/// source and credentials, and a ConnectTimeOut of 30.
			/// </summary>
			public DatabaseConnections()
			{
				string str = "";
				this.Name = str;
				this.FileName = str;
				this.DataSource = str;
				this.WindowsAuthentication = true;
				this.Username = str;
				this.Password = str;
				this.IntegratedSecurity = true;
				this.UserInstance = true;
				this.ConnectTimeOut = 30;
				this.UseUserForSQLAuth = true;
			}

			/// <summary>
			/// Assigns all ten fields from copy, the stored Password included, so the copy carries
			/// the same credentials.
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
			public string Name;

			public string Currency;

			public Countries()
			{
				string str = "";
				this.Name = str;
				this.Currency = str;
			}

			public void Copy(Countries copy)
			{
				this.Name = copy.Name;
				this.Currency = copy.Currency;
			}
		}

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
			/// A new backup entry has every flag false and every numeric field zero until a caller
			/// fills it in.
			/// </summary>
			public Backups()
			{
				string str = "";
				this.Name = str;
				this.Folder = str;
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

		private class Titles
		{
			public string Name;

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
			public float Percent;

			public StandardDiscounts()
			{
				this.Percent = 0f;
			}

			/// <summary>
			/// Percent is a float, so the copy keeps exactly the same binary value with no
			/// rounding.
			/// </summary>
			public void Copy(StandardDiscounts copy)
			{
				this.Percent = copy.Percent;
			}
		}

		/// <summary>
		/// Frames strings on a stream: a two-byte length, high byte first, then that many bytes of
		/// UTF-16 text; ReadString and WriteString must be used as a pair on the same format.
		/// </summary>
		public class StreamString
		{
			/// <summary>
			/// The stream is supplied by the caller and this class never closes or disposes it.
			/// </summary>
			public Stream ioStream;

			/// <summary>
			/// UnicodeEncoding with default settings is little-endian UTF-16, and GetBytes emits no
			/// byte order mark, so each character in the basic plane takes two bytes.
			/// </summary>
			public UnicodeEncoding streamEncoding;

			public StreamString(Stream ioStream)
			{
				this.ioStream = ioStream;
				this.streamEncoding = new UnicodeEncoding();
			}

			public string ReadString()
			{
				// Builds the length from the high byte then the low byte, for example bytes 1 and
				// 44 give 1*256+44 = 300 bytes, which is 150 characters. At end of stream ReadByte
				// returns -1, the length comes out negative and the array allocation throws.
				int num = this.ioStream.ReadByte() * 256;
				num = this.ioStream.ReadByte() + num;
				byte[] numArray = new byte[num];
				int offset = 0, read;
				// Read may return fewer bytes than asked for, so the loop keeps reading until the
				// buffer is full or Read returns 0; if the stream ends early, the unfilled bytes
				// stay zero and decode as NUL characters.
				while (offset < num && (read = this.ioStream.Read(numArray, offset, num - offset)) > 0)
				{
					offset += read;
				}
				return this.streamEncoding.GetString(numArray);
			}

			public int WriteString(string outString)
			{
				int length;
				byte[] bytes = this.streamEncoding.GetBytes(outString);
				length = bytes.Length;
				// The two-byte prefix can express at most 65535, so longer encodings are cut to
				// that many bytes.
				length = (length <= 65535 ? length : 65535);
				// Writes the high byte, then the low byte, which the cast keeps as the lowest 8
				// bits; for "abc" the 6 encoded bytes give prefix 0 and 6, and the method returns
				// 8.
				this.ioStream.WriteByte((byte)(length / 256));
				this.ioStream.WriteByte((byte)length);
				this.ioStream.Write(bytes, 0, length);
				// Flush pushes any buffered bytes down to the underlying stream after each frame.
				this.ioStream.Flush();
				return bytes.Length + 2;
			}
		}

		/// <summary>
		/// Backed by short with implicit sequential values, from None = 0 up to SelectAndPrint =
		/// 10; inserting a member shifts the numbers of every member after it.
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
		/// Implicit values are None = 0, Limited = 1 and Full = 2, stored as short.
		/// </summary>
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}
	}
}
