/*
 * Nested types for the LogTransaction form. Two short-backed enums classify SQL transactions and
 * user access levels. Small record classes hold settings such as terms, units, currencies, VAT
 * rates, database connections and backups, and each has a Copy method that overwrites its listed
 * fields from another instance of the same type. StreamString reads and writes strings on a Stream
 * as a two-byte big-endian byte count followed by UTF-16 bytes, so both ends of a stream must use
 * this class to stay in step.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class LogTransaction : Form
	{
		/// <summary>
		/// Members take short values in declaration order starting at 0 (None = 0 up to
		/// SelectAndPrint = 10), so inserting a member shifts the number of every later one.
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
		/// Numbered None = 0, Limited = 1, Full = 2 by declaration order.
		/// </summary>
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}

		private partial class Users2
		{
			/// <summary>
			/// Assigns each listed field from copy onto this instance, so copy must not be null.
			/// Any field of the partial class left out of this list keeps its current value.
			/// </summary>
			public void Copy(LogTransaction.Users2 copy)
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
			/// Starts with zero days and an empty name rather than null, so Copy and readers never
			/// see a null Name from a fresh instance.
			/// </summary>
			public Terms()
			{
				this.Days = 0;
				this.Name = "";
			}

			/// <summary>
			/// Copy methods in these classes assign field by field, and string fields end up
			/// referring to the same string objects as the source.
			/// </summary>
			public void Copy(LogTransaction.Terms copy)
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
				string text = "";
				this.Name = text;
				this.Abbreviation = text;
			}

			public void Copy(LogTransaction.Units copy)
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
			/// Defaults are two decimals, Round of 1.0 with neither RoundUp nor RoundDown set,
			/// Suffix on, abbreviation used instead of the international code, a single space in
			/// StringDivider with Divider off, and zero for Ignore and Redebit.
			/// </summary>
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
			/// Copies all fifteen fields, including Default, so the target takes over the source's
			/// Default flag as well.
			/// </summary>
			public void Copy(LogTransaction.Currencies copy)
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

			public void Copy(LogTransaction.Vats copy)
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

			public void Copy(LogTransaction.PriceGroup copy)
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
			/// A new connection defaults to Windows authentication with integrated security and a
			/// user instance, a ConnectTimeOut of 30, and empty name, file, data source and
			/// credential strings.
			/// </summary>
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
			/// Copies Username and Password along with the rest, so the target holds the same
			/// credential strings as the source.
			/// </summary>
			public void Copy(LogTransaction.DatabaseConnections copy)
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
				string text = "";
				this.Name = text;
				this.Currency = text;
			}

			public void Copy(LogTransaction.Countries copy)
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
			/// Every flag starts false and every number starts at 0, so a fresh instance selects
			/// nothing to back up until its fields are set.
			/// </summary>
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

			public void Copy(LogTransaction.Backups copy)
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

			public void Copy(LogTransaction.Titles copy)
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

			public void Copy(LogTransaction.StandardDiscounts copy)
			{
				this.Percent = copy.Percent;
			}
		}

		/// <summary>
		/// The stream is used as given and never closed here, so the caller owns its lifetime.
		/// UnicodeEncoding with no arguments is little-endian UTF-16 and GetBytes adds no byte
		/// order mark.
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
			/// Reads a length header and then that many payload bytes, and decodes them as UTF-16.
			/// For header bytes 1 and 44, the length is 1 * 256 + 44 = 300 bytes, which decodes to
			/// 150 UTF-16 code units.
			/// </summary>
			public string ReadString()
			{
				// The high byte comes first, matching the order WriteString uses.
				int num = this.ioStream.ReadByte() * 256;
				num = this.ioStream.ReadByte() + num;
				byte[] array = new byte[num];
				int offset = 0, read;
				// Read can return fewer bytes than asked, so the loop keeps reading until the full
				// count has arrived or Read returns 0. If the stream ends early, the unfilled tail
				// of the array stays zero and is still decoded.
				while (offset < num && (read = this.ioStream.Read(array, offset, num - offset)) > 0)
				{
					offset += read;
				}
				return this.streamEncoding.GetString(array);
			}

			/// <summary>
			/// Writes the header and payload, then flushes so the other end of a pipe or socket can
			/// read the string at once.
			/// </summary>
			public int WriteString(string outString)
			{
				int num = 0;
				byte[] bytes = this.streamEncoding.GetBytes(outString);
				num = bytes.Length;
				int num2;
				// The header holds at most 65535, so a longer encoding is cut to its first 65535
				// bytes. That count is odd, which splits the last UTF-16 code unit.
				if (num <= 65535)
				{
					num2 = num;
				}
				else
				{
					num2 = 65535;
				}
				num = num2;
				// For 300 bytes this writes 300 / 256 = 1, then (byte)300 = 44, because the byte
				// cast keeps only the low eight bits.
				this.ioStream.WriteByte((byte)(num / 256));
				this.ioStream.WriteByte((byte)num);
				this.ioStream.Write(bytes, 0, num);
				this.ioStream.Flush();
				// Returns the full encoded length plus the two header bytes. When the string was
				// cut, this is more than the 65537 bytes actually written.
				return bytes.Length + 2;
			}
		}
	}
}
