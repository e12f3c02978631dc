/*
 * Defines the plain record types that the Supplier form uses for users and their rights, payment
 * terms, units, currencies, VAT rates, price groups, database connections, countries, backups,
 * titles and standard discounts, plus two enums and a helper for sending strings over a stream.
 * Each record has a constructor that sets defaults and a Copy method that overwrites its own
 * fields from another instance, one field at a time. Because Copy assigns into an existing object,
 * references already held elsewhere see the new values without being replaced. StreamString frames
 * each string with a two-byte length so that writer and reader agree on where each message ends.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.IO;
using System.Net.Mail;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using System.Management;
namespace Ekonomi
{
	public partial class Supplier : Form
	{
		private partial class Users2
		{
			/// <summary>
			/// Starts a user with no rights: every listed access level is UserAccess.None, every
			/// flag is false, and each MaxSearchResults limit is 1 rather than 0.
			/// </summary>
			public Users2()
			{
				string EmptyString = "";
				UserName = EmptyString;
				FullName = EmptyString;
				Password = EmptyString;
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
			/// Overwrites the members listed here with the values from copy, and leaves this
			/// instance's identity unchanged. copy must not be null, because its first member is
			/// read at once. Strings and enum values are assigned directly; since strings are
			/// immutable, sharing them between the two objects is harmless.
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

		private class Terms
		{
			public short Days;
			public string Name;
			/// <summary>
			/// Defaults to zero days and an empty name.
			/// </summary>
			public Terms()
			{
				Days = 0;
				Name = "";
			}

			/// <summary>
			/// Copies both fields from copy into this instance, which keeps its identity.
			/// </summary>
			public void Copy(Terms copy)
			{
				Days = copy.Days;
				Name = copy.Name;
			}
		}

		private class Units
		{
			public string Name, Abbreviation;
			/// <summary>
			/// Both strings start empty rather than null, so callers can use them without a null
			/// check.
			/// </summary>
			public Units()
			{
				string EmptyString = "";
				Name = EmptyString;
				Abbreviation = EmptyString;
			}

			public void Copy(Units copy)
			{
				Name = copy.Name;
				Abbreviation = copy.Abbreviation;
			}
		}

		/// <summary>
		/// Unlike most of the records here, this one is public, so it can be used outside the
		/// Supplier form.
		/// </summary>
		public class Currencies
		{
			public string International, Name, Abbreviation;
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
			/// The defaults are a suffix placement, 2 decimals, a Round value of 1, a single space
			/// in StringDivider, and UseAbbreviation on. Ignore and Redebit start at 0.
			/// </summary>
			public Currencies()
			{
				string EmptyString = "";
				International = EmptyString;
				Name = EmptyString;
				Abbreviation = EmptyString;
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
			/// Copies every field that the constructor sets, Default included, so after the call
			/// this instance is an exact duplicate of copy.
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

		private class Vats
		{
			public string Name;
			public float Percentage;
			/// <summary>
			/// Name starts empty and Percentage starts at 0.
			/// </summary>
			public Vats()
			{
				Name = "";
				Percentage = 0;
			}

			/// <summary>
			/// Copies the name and the percentage from copy.
			/// </summary>
			public void Copy(Vats copy)
			{
				Name = copy.Name;
				Percentage = copy.Percentage;
			}
		}

		private class PriceGroup
		{
			public string Name;
			public PriceGroup()
			{
				Name = "";
			}

			/// <summary>
			/// Copies the single Name field.
			/// </summary>
			public void Copy(PriceGroup copy)
			{
				Name = copy.Name;
			}
		}

		private class DatabaseConnections
		{
			public string Name, FileName, DataSource;
			public bool WindowsAuthentication;
			public string Username, Password;
			public bool IntegratedSecurity, UserInstance;
			public short ConnectTimeOut;
			public bool UseUserForSQLAuth;
			/// <summary>
			/// The defaults turn on WindowsAuthentication, IntegratedSecurity, UserInstance and
			/// UseUserForSQLAuth, leave Username and Password empty, and set ConnectTimeOut to 30.
			/// </summary>
			public DatabaseConnections()
			{
				string EmptyString = "";
				Name = EmptyString;
				FileName = EmptyString;
				DataSource = EmptyString;
				WindowsAuthentication = true;
				Username = EmptyString;
				Password = EmptyString;
				IntegratedSecurity = true;
				UserInstance = true;
				ConnectTimeOut = 30;
				UseUserForSQLAuth = true;
			}

			/// <summary>
			/// Copies every connection field, the stored Password included, from copy.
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

		private class Countries
		{
			public string Name, Currency;
			/// <summary>
			/// Name and Currency both start as empty strings.
			/// </summary>
			public Countries()
			{
				string EmptyString = "";
				Name = EmptyString;
				Currency = EmptyString;
			}

			public void Copy(Countries copy)
			{
				Name = copy.Name;
				Currency = copy.Currency;
			}
		}

		private class Backups
		{
			public string Name, Folder;
			public short Frequency;
			public bool Overwrite;
			public short Message;
			public bool Database, Settings, Users;
			public short DatabaseNumber;
			/// <summary>
			/// The defaults are all off: no folder, Frequency and Message at 0, Overwrite false,
			/// nothing chosen for backup, and DatabaseNumber 0.
			/// </summary>
			public Backups()
			{
				string EmptyString = "";
				Name = EmptyString;
				Folder = EmptyString;
				Frequency = 0;
				Overwrite = false;
				Message = 0;
				Database = false;
				Settings = false;
				Users = false;
				DatabaseNumber = 0;
			}

			/// <summary>
			/// Copies every backup field from copy, including the three bool choices Database,
			/// Settings and Users.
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

		private class Titles
		{
			public string Name;
			public Titles()
			{
				Name = "";
			}

			/// <summary>
			/// Copies the single Name field.
			/// </summary>
			public void Copy(Titles copy)
			{
				Name = copy.Name;
			}
		}

		private class StandardDiscounts
		{
			public float Percent;
			public StandardDiscounts()
			{
				// Percent starts at 0.
				Percent = 0;
			}

			public void Copy(StandardDiscounts copy)
			{
				Percent = copy.Percent;
			}
		}

		/// <summary>
		/// The values rise from None through Limited to Full, so a stored short of 0, 1 or 2 maps
		/// straight to a level, and the levels can be compared numerically.
		/// </summary>
		public enum UserAccess : short
		{
			None = 0,
			Limited = 1,
			Full = 2
		}

		/// <summary>
		/// Sends strings over any Stream as a two-byte big-endian length followed by UTF-16 bytes.
		/// The reader and the writer must use this same framing.
		/// </summary>
		public class StreamString
		{
			public Stream ioStream;
			public System.Text.UnicodeEncoding streamEncoding;

			/// <summary>
			/// The stream is kept but not owned, so the caller must open and close it.
			/// </summary>
			public StreamString(Stream ioStream)
			{
				this.ioStream = ioStream;
				streamEncoding = new System.Text.UnicodeEncoding();
			}

			public string ReadString()
			{
				int len;
				// Builds the length from the high byte first. For example, the bytes 1 and 44 give
				// 1*256 + 44 = 300.
				len = ioStream.ReadByte() * 256;
				len = Convert.ToInt32(len + ioStream.ReadByte());
				var inBuffer = new byte[len];
				// A single Read call may return fewer than len bytes, so it is called until the
				// buffer is full or the stream ends.
				int offset = 0, read;
				while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
				{
					offset += read;
				}

				// Decodes the whole buffer as UTF-16. If the stream ended early, the unread tail
				// stays zero bytes.
				return streamEncoding.GetString(inBuffer);
			}

			/// <summary>
			/// Encodes the string as UTF-16, writes the length header and the payload, then flushes
			/// so the reader can see the message right away.
			/// </summary>
			public int WriteString(string outString)
			{
				int len;

				byte[] outBuffer = streamEncoding.GetBytes(outString);
				len = outBuffer.Length;
				// The header holds at most 65535, so a longer encoding is cut to its first 65535
				// bytes.
				if (len > 65535)
				{
					len = 65535;
				}
				// Writes the length high byte first, matching ReadString. For example, 300 becomes
				// 300/256 = 1 and 300&255 = 44.
				ioStream.WriteByte((byte)(len / 256));
				ioStream.WriteByte((byte)(len & 255));
				ioStream.Write(outBuffer, 0, len);
				ioStream.Flush();

				// Returns the full encoded length plus 2 for the header. For a 150-character
				// string this is 300 + 2 = 302.
				return outBuffer.Length + 2;
			}
		}

		/// <summary>
		/// Lists the kinds of database operation as short values from 0 to 10. The Multi values and
		/// the two combined kinds, select-and-export and select-and-print, are separate from their
		/// single forms.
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
	}
}
