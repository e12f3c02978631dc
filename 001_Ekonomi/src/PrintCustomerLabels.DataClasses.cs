/*
 * Nested helper types for the PrintCustomerLabels form: one string framer over a stream, two small
 * enums, and plain value holders. StreamString sends each string as a two-byte big-endian byte
 * count followed by UTF-16 bytes, so both ends must call WriteString and ReadString in matching
 * order. Each value holder class has a parameterless constructor that sets its defaults and a Copy
 * method that overwrites this instance's fields from another instance, field by field. Users2 is
 * partial, and its Copy assigns only the members it names.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Text;
using System.Media;
using System.Security;
using System.Security.AccessControl;
using System.Management;
using System.DirectoryServices;
using System.Windows.Forms.DataVisualization.Charting;
using ZXing;


namespace Ekonomi
{
public partial class PrintCustomerLabels : Form
{
	/// <summary>
	/// Wraps a caller-owned stream. It is not disposed or closed here, and each call reads or
	/// writes exactly one framed string.
	/// </summary>
	public class StreamString
	{
		public System.IO.Stream ioStream;
		public UnicodeEncoding streamEncoding;

		public StreamString(System.IO.Stream ioStream)
		{
			this.ioStream = ioStream;
			streamEncoding = new UnicodeEncoding();
		}
		public string ReadString()
		{
			int len = 0;

			// The prefix is the high byte then the low byte, so the bytes 0x01 0x02 give 256 + 2 =
			// 258. The value is a byte count, not a character count, and tops out at 65535.
			len = ioStream.ReadByte() * 256;
			len = ioStream.ReadByte() + len;

			var inBuffer = new byte[len];
			int offset = 0, read;
			// Read may return fewer bytes than requested, so this loops until len bytes have
			// arrived or Read returns 0.
			while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
			{
				offset += read;
			}

			// UnicodeEncoding here is UTF-16 little-endian with no byte order mark expected, so 6
			// bytes decode to 3 characters.
			return streamEncoding.GetString(inBuffer);
		}
		public int WriteString(string outString)
		{
			int len;
			// Two bytes per UTF-16 code unit, so "ABC" becomes 6 bytes.
			var outBuffer = streamEncoding.GetBytes(outString);

			len = outBuffer.Length;
			// The two-byte prefix cannot express more than 65535, so longer payloads are cut to
			// their first 65535 bytes.
			if (len > UInt16.MaxValue)
			{
				len = (int)UInt16.MaxValue;
			}

			// Big-endian length, matching ReadString: 300 is written as 1 then 44.
			ioStream.WriteByte((byte)(len / 256));
			ioStream.WriteByte((byte)(len & 255));

			ioStream.Write(outBuffer, 0, len);
			// Flush pushes the whole frame to the underlying stream before the method returns.
			ioStream.Flush();
			// Returns the encoded length plus the two prefix bytes, for example 8 for "ABC".
			return outBuffer.Length + 2;
		}
	}

	/// <summary>
	/// Kinds of database operation, stored as short. None is 0 and the rest number upward in
	/// declaration order, so inserting or reordering members shifts their numeric values.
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
	/// Access levels: None is 0, Limited is 1 and Full is 2.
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
		/// Overwrites this user's identity fields, the read, save-new, save-changes and delete
		/// rights and search limits for each record area, the general feature rights, and the
		/// logging flags, all taken from copy. Members not named here keep their current values. A
		/// null copy throws NullReferenceException.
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
		/// Zero days and an empty name, so a fresh instance never holds a null Name.
		/// </summary>
		public Terms()
		{
			Days = 0;
			Name = "";
		}

		public void Copy(Terms copy)
		{
			Days = copy.Days;
			Name = copy.Name;
		}
	}

	private class Units
	{
		public string Name;
		public string Abbreviation;

		/// <summary>
		/// One empty string feeds both fields, so neither starts as null.
		/// </summary>
		public Units()
		{
			string e = "";
			Name = e;
			Abbreviation = e;
		}

		public void Copy(Units copy)
		{
			Name = copy.Name;
			Abbreviation = copy.Abbreviation;
		}
	}

	/// <summary>
	/// Currency display and rounding settings held as plain public fields.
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
		/// The defaults are a suffix placement, 2 decimals, Round of 1, a single space as
		/// StringDivider, UseAbbreviation on, and every other flag off or zero.
		/// </summary>
		public Currencies()
		{
			var emptyString = "";
			International = emptyString;
			Name = emptyString;
			Abbreviation = emptyString;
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
		/// Copies all fifteen fields, including Default, so copying over an entry also carries its
		/// Default flag.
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

		public Vats()
		{
			Name = "";
			Percentage = 0;
		}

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

		public void Copy(PriceGroup copy)
		{
			Name = copy.Name;
		}
	}

	/// <summary>
	/// Connection settings for one database entry, held as plain public fields.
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
		/// The defaults set WindowsAuthentication, IntegratedSecurity, UserInstance and
		/// UseUserForSQLAuth to true, ConnectTimeOut to 30, and every string to empty.
		/// </summary>
		public DatabaseConnections()
		{
			string e = "";
			Name = e;
			FileName = e;
			DataSource = e;
			WindowsAuthentication = true;
			Username = e;
			Password = e;
			IntegratedSecurity = true;
			UserInstance = true;
			ConnectTimeOut = 30;
			UseUserForSQLAuth = true;
		}

		/// <summary>
		/// Copies all ten fields, credentials included, so the target ends up equal to the source
		/// entry.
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
		public string Name;
		public string Currency;

		public Countries()
		{
			string e = "";
			Name = e;
			Currency = e;
		}

		public void Copy(Countries copy)
		{
			Name = copy.Name;
			Currency = copy.Currency;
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
		/// Every flag starts false and every number at 0, so a new entry has no folder and nothing
		/// selected.
		/// </summary>
		public Backups()
		{
			string e = "";
			Name = e;
			Folder = e;
			Frequency = 0;
			Overwrite = false;
			Message = 0;
			Database = false;
			Settings = false;
			Users = false;
			DatabaseNumber = 0;
		}

		/// <summary>
		/// Copies all nine fields from copy, including DatabaseNumber.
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

		public void Copy(Titles copy)
		{
			Name = copy.Name;
		}
	}

	/// <summary>
	/// Holds a single percentage value, defaulting to 0.
	/// </summary>
	private class StandardDiscounts
	{
		public float Percent;

		public StandardDiscounts()
		{
			Percent = 0;
		}

		public void Copy(StandardDiscounts copy)
		{
			Percent = copy.Percent;
		}
	}
}
}
