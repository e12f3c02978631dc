/*
 * Defines the plain data holders nested in the EmailList form: a user record with per-area access
 * levels and logging switches, plus smaller records for terms, units, currencies, VAT rates, price
 * groups, database connections, countries, backups, titles and discounts. Each record class sets
 * its defaults in its parameterless constructor. Each also has a Copy method that overwrites every
 * field of the instance with the matching field of another instance, so an existing object can be
 * refreshed in place instead of replaced. StreamString frames strings on a stream as a two-byte
 * big-endian length followed by UTF-16 bytes, and ReadString and WriteString are the matching
 * halves of that format. Three short-backed enums name edit actions, SQL transaction kinds and the
 * three user access levels.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net.Mail;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
namespace Ekonomi
{
	/// <summary>
	/// Summary description for EmailList.
	/// </summary>
	public partial class EmailList : System.Windows.Forms.Form
	{

		/// <summary>
		/// Holds one user's login data and permissions: a UserAccess level for each operation in
		/// each data area, optional per-area search limits, global feature switches and logging
		/// switches.
		/// </summary>
		private class Users2
		{
			public string UserName;
			public string FullName;
			public string Password;
			public bool Admin;
			public System.Int16 PasswordCriteria;
			/// <summary>
			/// Each area (Customer, Template, Order, Bill, Payment, Verification, Company, Ticket,
			/// Document, Offer) has the same four levels: Read, SaveNew, SaveChanges and Delete.
			/// </summary>
			public EmailList.UserAccess CustomerRead;
			public EmailList.UserAccess CustomerSaveNew;
			public EmailList.UserAccess CustomerSaveChanges;
			public EmailList.UserAccess CustomerDelete;
			/// <summary>
			/// Only Customer, Order, Bill, Payment, Document and Offer carry a MaxSearchResults
			/// limit; Template, Verification, Company and Ticket have none.
			/// </summary>
			public System.Int32 CustomerMaxSearchResults;
			public EmailList.UserAccess TemplateRead;
			public EmailList.UserAccess TemplateSaveNew;
			public EmailList.UserAccess TemplateSaveChanges;
			public EmailList.UserAccess TemplateDelete;
			public EmailList.UserAccess OrderRead;
			public EmailList.UserAccess OrderSaveNew;
			public EmailList.UserAccess OrderSaveChanges;
			public EmailList.UserAccess OrderDelete;
			public System.Int32 OrderMaxSearchResults;
			public EmailList.UserAccess BillRead;
			public EmailList.UserAccess BillSaveNew;
			public EmailList.UserAccess BillSaveChanges;
			public EmailList.UserAccess BillDelete;
			public System.Int32 BillMaxSearchResults;
			public EmailList.UserAccess PaymentRead;
			public EmailList.UserAccess PaymentSaveNew;
			public EmailList.UserAccess PaymentSaveChanges;
			public EmailList.UserAccess PaymentDelete;
			public System.Int32 PaymentMaxSearchResults;
			public EmailList.UserAccess VerificationRead;
			public EmailList.UserAccess VerificationSaveNew;
			public EmailList.UserAccess VerificationSaveChanges;
			public EmailList.UserAccess VerificationDelete;
			public EmailList.UserAccess CompanyRead;
			public EmailList.UserAccess CompanySaveNew;
			public EmailList.UserAccess CompanySaveChanges;
			public EmailList.UserAccess CompanyDelete;
			public EmailList.UserAccess TicketRead;
			public EmailList.UserAccess TicketSaveNew;
			public EmailList.UserAccess TicketSaveChanges;
			public EmailList.UserAccess TicketDelete;
			public EmailList.UserAccess DocumentRead;
			public EmailList.UserAccess DocumentSaveNew;
			public EmailList.UserAccess DocumentSaveChanges;
			public EmailList.UserAccess DocumentDelete;
			public System.Int32 DocumentMaxSearchResults;
			public EmailList.UserAccess OfferRead;
			public EmailList.UserAccess OfferSaveNew;
			public EmailList.UserAccess OfferSaveChanges;
			public EmailList.UserAccess OfferDelete;
			public System.Int32 OfferMaxSearchResults;
			/// <summary>
			/// Plain on/off feature permissions, independent of the per-area UserAccess levels
			/// above.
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
			/// The Log flags mirror the names of the SqlTransactionType members Select through
			/// MultiDelete, then add Export, Print and Email.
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
			/// A new user starts with nothing granted: empty strings, Admin false, every access
			/// level None, every search limit 1 and every flag false.
			/// </summary>
			public Users2()
			{
				UserName = FullName = Password = "";
				Admin = false;
				PasswordCriteria = (short)0;
				CustomerRead = EmailList.UserAccess.None;
				CustomerSaveNew = EmailList.UserAccess.None;
				CustomerSaveChanges = EmailList.UserAccess.None;
				CustomerDelete = EmailList.UserAccess.None;
				CustomerMaxSearchResults = 1;
				TemplateRead = EmailList.UserAccess.None;
				TemplateSaveNew = EmailList.UserAccess.None;
				TemplateSaveChanges = EmailList.UserAccess.None;
				TemplateDelete = EmailList.UserAccess.None;
				OrderRead = EmailList.UserAccess.None;
				OrderSaveNew = EmailList.UserAccess.None;
				OrderSaveChanges = EmailList.UserAccess.None;
				OrderDelete = EmailList.UserAccess.None;
				OrderMaxSearchResults = 1;
				BillRead = EmailList.UserAccess.None;
				BillSaveNew = EmailList.UserAccess.None;
				BillSaveChanges = EmailList.UserAccess.None;
				BillDelete = EmailList.UserAccess.None;
				BillMaxSearchResults = 1;
				PaymentRead = EmailList.UserAccess.None;
				PaymentSaveNew = EmailList.UserAccess.None;
				PaymentSaveChanges = EmailList.UserAccess.None;
				PaymentDelete = EmailList.UserAccess.None;
				PaymentMaxSearchResults = 1;
				VerificationRead = EmailList.UserAccess.None;
				VerificationSaveNew = EmailList.UserAccess.None;
				VerificationSaveChanges = EmailList.UserAccess.None;
				VerificationDelete = EmailList.UserAccess.None;
				CompanyRead = EmailList.UserAccess.None;
				CompanySaveNew = EmailList.UserAccess.None;
				CompanySaveChanges = EmailList.UserAccess.None;
				CompanyDelete = EmailList.UserAccess.None;
				TicketRead = EmailList.UserAccess.None;
				TicketSaveNew = EmailList.UserAccess.None;
				TicketSaveChanges = EmailList.UserAccess.None;
				TicketDelete = EmailList.UserAccess.None;
				DocumentRead = EmailList.UserAccess.None;
				DocumentSaveNew = EmailList.UserAccess.None;
				DocumentSaveChanges = EmailList.UserAccess.None;
				DocumentDelete = EmailList.UserAccess.None;
				DocumentMaxSearchResults = 1;
				OfferRead = EmailList.UserAccess.None;
				OfferSaveNew = EmailList.UserAccess.None;
				OfferSaveChanges = EmailList.UserAccess.None;
				OfferDelete = EmailList.UserAccess.None;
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
			/// Overwrites every field from copy by assignment; copy must not be null, or the first
			/// read throws NullReferenceException. All fields are value types or immutable strings,
			/// so the two instances stay independent after the call.
			/// </summary>
			public void Copy(EmailList.Users2 copy)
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
		/// Pairs a name with a day count held as Int16, which limits Days to at most 32767.
		/// </summary>
		private class Terms
		{
			public System.Int16 Days;
			public string Name;
			public Terms()
			{
				Days = (short)0;
				Name = "";
			}
			public void Copy(EmailList.Terms copy)
			{
				Days = copy.Days;
				Name = copy.Name;
			}
		}

		/// <summary>
		/// Name plus its short form; both start empty.
		/// </summary>
		private class Units
		{
			public string Name;
			public string Abbreviation;
			public Units()
			{
				Name = Abbreviation = "";
			}
			public void Copy(EmailList.Units copy)
			{
				Name = copy.Name;
				Abbreviation = copy.Abbreviation;
			}
		}

		/// <summary>
		/// Public, unlike its sibling records, so it can appear in members visible outside
		/// EmailList; it holds a currency's naming and number-formatting settings.
		/// </summary>
		public class Currencies
		{
			public string International;
			public string Name;
			public string Abbreviation;
			public bool Suffix;
			public System.Int16 Decimals;
			public System.Double Round;
			public bool RoundUp;
			public bool RoundDown;
			public bool Default;
			public bool Divider;
			public string StringDivider;
			public bool UseInternational;
			public bool UseAbbreviation;
			public System.Double Ignore;
			public System.Double Redebit;
			/// <summary>
			/// Defaults: suffix placement, 2 decimals, Round 1, a single space as StringDivider,
			/// abbreviation shown rather than the international code, and Ignore and Redebit at 0.
			/// </summary>
			public Currencies()
			{
				International = Name = Abbreviation = "";
				Suffix = true;
				Decimals = (short)2;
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
			public void Copy(EmailList.Currencies copy)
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
		/// Percentage is a float; the default of 0 means a new entry has no rate until one is set.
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
			public void Copy(EmailList.Vats copy)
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
			public void Copy(EmailList.PriceGroup copy)
			{
				Name = copy.Name;
			}
		}

		/// <summary>
		/// Connection settings; the constructor turns on all four boolean options and sets a
		/// 30-second ConnectTimeOut.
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
			public System.Int16 ConnectTimeOut;
			public bool UseUserForSQLAuth;
			public DatabaseConnections()
			{
				Name = FileName = DataSource = Username = Password = "";
				WindowsAuthentication = IntegratedSecurity = UserInstance = UseUserForSQLAuth = true;
				ConnectTimeOut = (short)30;
			}
			public void Copy(EmailList.DatabaseConnections copy)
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
			public string Name;
			public string Currency;
			public Countries()
			{
				Name = "";
				Currency = "";
			}
			public void Copy(EmailList.Countries copy)
			{
				Name = copy.Name;
				Currency = copy.Currency;
			}
		}

		/// <summary>
		/// Frequency, Message and DatabaseNumber are Int16 values whose meaning is set by the code
		/// that reads them; all start at 0 with every flag off.
		/// </summary>
		private class Backups
		{
			public string Name;
			public string Folder;
			public System.Int16 Frequency;
			public bool Overwrite;
			public System.Int16 Message;
			public bool Database;
			public bool Settings;
			public bool Users;
			public System.Int16 DatabaseNumber;
			public Backups()
			{
				Name = Folder = "";
				Frequency = (short)0;
				Overwrite = false;
				Message = (short)0;
				Database = false;
				Settings = false;
				Users = false;
				DatabaseNumber = (short)0;
			}
			public void Copy(EmailList.Backups copy)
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
			public void Copy(EmailList.Titles copy)
			{
				Name = copy.Name;
			}
		}

		/// <summary>
		/// Percent is a single-precision value starting at 0.
		/// </summary>
		private class StandardDiscounts
		{
			public System.Single Percent;
			public StandardDiscounts()
			{
				Percent = 0f;
			}
			public void Copy(EmailList.StandardDiscounts copy)
			{
				Percent = copy.Percent;
			}
		}
		/// <summary>
		/// Wraps a caller-owned stream to exchange length-prefixed strings; it never closes or
		/// disposes ioStream.
		/// </summary>
		public class StreamString
		{
			public System.IO.Stream ioStream;
			/// <summary>
			/// UnicodeEncoding's parameterless form is little-endian UTF-16, and GetBytes emits no
			/// byte-order mark, so each UTF-16 code unit takes exactly 2 bytes on the wire.
			/// </summary>
			public System.Text.UnicodeEncoding streamEncoding;
			public StreamString(System.IO.Stream ioStream)
			{
				this.ioStream = ioStream;
				streamEncoding = new System.Text.UnicodeEncoding();
			}
			/// <summary>
			/// Reads the high length byte, then the low one, and combines them as high*256+low. It
			/// then fills a buffer of that many bytes and decodes it as UTF-16.
			/// </summary>
			public string ReadString()
			{
				int i1 = ioStream.ReadByte() * 256;
				i1 = ioStream.ReadByte() + i1;
				byte[] buffer = new byte[i1];
				int offset = 0, read;
				// Read may return fewer bytes than requested, as on pipes and sockets, so the loop
				// repeats until the buffer is full or Read returns 0.
				while (offset < i1 && (read = ioStream.Read(buffer, offset, i1 - offset)) > 0)
				{
					offset += read;
				}
				return streamEncoding.GetString(buffer);
			}
			/// <summary>
			/// Encodes the string, writes a two-byte big-endian length, then the payload, and
			/// returns the byte count.
			/// </summary>
			public int WriteString(string outString)
			{
				byte[] outBuffer = streamEncoding.GetBytes(outString);
				int len = outBuffer.Length;
				// The prefix has only 16 bits, so the written payload is capped at 65535 bytes.
				if (len > UInt16.MaxValue)
				{
					len = (int)UInt16.MaxValue;
				}
				// Example: a 300-byte payload gives 300/256 = 1 and 300&255 = 44, and ReadString
				// rebuilds 1*256+44 = 300.
				ioStream.WriteByte((byte)(len / 256));
				ioStream.WriteByte((byte)(len & 255));
				ioStream.Write(outBuffer, 0, len);
				// Flushing pushes each framed string out at once, so a reader on the other end can
				// process it without waiting for more writes.
				ioStream.Flush();

				// Counts the two prefix bytes plus the encoded length; "Hi" encodes to 4 bytes and
				// returns 6.
				return outBuffer.Length + 2;
			}
		}

		/// <summary>
		/// Names the edit states with stable Int16 values 0 to 4; None is the zero default of an
		/// unassigned field.
		/// </summary>
		private enum Action : short
		{
			None = 0,
			NewEmail = 1,
			ChangeEmail = 2,
			NewTemplate = 3,
			ChangeTemplate = 4
		}

		/// <summary>
		/// The Int16 values 1 to 8 pair single and multi forms of select, update, insert and
		/// delete; 9 and 10 combine a select with export or print.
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
		/// Used by every per-area permission field in Users2; the values rise with the level
		/// granted, from None (0) through Limited (1) to Full (2).
		/// </summary>
		public enum UserAccess : short
		{
			None = 0,
			Limited = 1,
			Full = 2
		}
	}
}
