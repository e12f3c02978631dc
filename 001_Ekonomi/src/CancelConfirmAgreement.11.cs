using System;
using System.IO;
using System.Data;
using System.IO.Ports;
using System.Text;
using System.Management;
using System.Xml.Serialization;
using System.DirectoryServices;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Xml.Schema;

using System.Windows.Forms;

using System.Net.Mail;
using Microsoft.Win32;

using System.Net.NetworkInformation;

using System.Runtime.Serialization.Formatters.Binary;

using System.Management.Instrumentation;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

using Ekonomi;

namespace Ekonomi
{
	// Cancel Confirm Agreement
	public partial class CancelConfirmAgreement : Form
	{
		/// <summary>
		/// Stored as short; the member order sets the numeric values, so keep it if these values
		/// are saved or compared as numbers.
		/// </summary>
		public enum Post : short
		{
			None,
			CancelConfirm,
			Agreement
		}

		#region enum SqlTransactionType

		/// <summary>
		/// Underlying values follow declaration order starting at None = 0. Inserting a member
		/// shifts every value after it.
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

		#endregion

		#region enum UserAccess

		/// <summary>
		/// None is the default value 0, which is also what an unset field of this type holds.
		/// </summary>
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}

		#endregion

		#region class Users2

		private partial class Users2
		{
			/// <summary>
			/// A new user starts with every permission set to None or false, so nothing is allowed
			/// until it is granted. Each search-result limit starts at 1, not 0.
			/// </summary>
			public Users2()
			{
				string stringEmpty = "";
				this.UserName = stringEmpty;
				this.FullName = stringEmpty;
				this.Password = stringEmpty;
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
			/// Overwrites this instance field by field instead of replacing it, so other references
			/// to this object see the new values. A null argument throws NullReferenceException.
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

		#endregion

		#region class Terms

		private class Terms
		{
			public short Days;
			public string Name;
			
			public Terms()
			{
				this.Days = 0;
				this.Name = "";
			}
			
			/// <summary>
			/// Copies into the existing object. The same pattern is used by every Copy below, and
			/// each one throws on a null argument.
			/// </summary>
			public void Copy(Terms copy)
			{
				this.Days = copy.Days;
				this.Name = copy.Name;
			}
		}

		#endregion

		#region class Units

		private class Units
		{
			public string Name;
			public string Abbreviation;
			
			public Units()
			{
				string stringEmpty = "";
				this.Name = stringEmpty;
				this.Abbreviation = stringEmpty;
			}
			
			public void Copy(Units copy)
			{
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
			}
		}

		#endregion

		#region class Currencies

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
			/// Defaults: symbol after the amount, two decimals, rounding step 1, shown by
			/// abbreviation, and a single space as StringDivider.
			/// </summary>
			public Currencies()
			{
				string stringEmpty = "";
				this.International = stringEmpty;
				this.Name = stringEmpty;
				this.Abbreviation = stringEmpty;
				// Suffix true places the currency text after the amount by default.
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
				this.Ignore = 0.0;
				this.Redebit = 0.0;
			}
			
			/// <summary>
			/// Strings are immutable, so sharing their references with the source is enough to keep
			/// the two objects independent.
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

		#endregion

		#region class Vats

		private class Vats
		{
			public string Name;
			public float Percentage;
		
			public Vats()
			{
				this.Name = "";
				// Percentage is a float, so rates carry float precision. For example, 0.1 is not
				// exact.
				this.Percentage = (float) 0;
			}
		
			public void Copy(Vats copy)
			{
				this.Name = copy.Name;
				this.Percentage = copy.Percentage;
			}
		}

		#endregion

		#region class PriceGroup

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

		#endregion

		#region class DatabaseConnections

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
			/// Defaults to Windows authentication with integrated security and a 30-second connect
			/// timeout.
			/// </summary>
			public DatabaseConnections()
			{
				string stringEmpty = "";
				this.Name = stringEmpty;
				this.FileName = stringEmpty;
				this.DataSource = stringEmpty;
				this.WindowsAuthentication = true;
				this.Username = stringEmpty;
				this.Password = stringEmpty;
				this.IntegratedSecurity = true;
				this.UserInstance = true;
				// ConnectTimeOut is a short, so values above 32767 cannot be stored.
				this.ConnectTimeOut = 30;
				this.UseUserForSQLAuth = true;
			}
			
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

		#endregion

		#region class Countries

		private class Countries
		{
			public string Name;
			public string Currency;
			
			public Countries()
			{
				string stringEmpty = "";
				this.Name = stringEmpty;
				this.Currency = stringEmpty;
			}
			
			public void Copy(Countries copy)
			{
				this.Name = copy.Name;
				this.Currency = copy.Currency;
			}
		}

		#endregion

		#region class Backups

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
			/// Every option starts off, with zero frequency, message and database number, so a new
			/// entry does nothing until configured.
			/// </summary>
			public Backups()
			{
				string stringEmpty = "";
				this.Name = stringEmpty;
				this.Folder = stringEmpty;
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

		#endregion

		#region class Titles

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

		#endregion

		#region class StandardDiscounts

		private class StandardDiscounts
		{
			/// <summary>
			/// A float holding a percentage; zero means no discount.
			/// </summary>
			public float Percent;

			public StandardDiscounts()
			{
				this.Percent = 0;
			}
		
			public void Copy(StandardDiscounts copy)
			{
				this.Percent = copy.Percent;
			}
		}

		#endregion

		public class StreamString
{
    /// <summary>
    /// The stream is used as given and is never closed or disposed here; the caller keeps ownership
    /// of it.
    /// </summary>
    public Stream ioStream;
    /// <summary>
    /// UnicodeEncoding with default settings is UTF-16 little-endian, so every char takes at least
    /// two bytes and GetBytes writes no byte-order mark.
    /// </summary>
    public UnicodeEncoding streamEncoding;
    
    public StreamString(Stream ioStream)
    {
        this.ioStream = ioStream;
        this.streamEncoding = new UnicodeEncoding();
    }
    
    /// <summary>
    /// Reads one frame: a two-byte length, high byte first, followed by that many UTF-16 bytes.
    /// Example: prefix 0x00 0x06 followed by six bytes decodes to a three-character string.
    /// </summary>
    public string ReadString()
    {
        int len = 0;
        
        // ReadByte returns -1 at end of stream, so a closed stream gives a negative length and the
        // array allocation below throws.
        len = this.ioStream.ReadByte() * 256;
        len += this.ioStream.ReadByte();
        
        byte[] inBuffer = new byte[len];
        this.ioStream.Read(inBuffer, 0, len);

        return this.streamEncoding.GetString(inBuffer);
    }

    /// <summary>
    /// Writes one frame in the layout ReadString expects. The length field is only 16 bits, so at
    /// most 65535 bytes of text are sent and any bytes beyond that are dropped.
    /// </summary>
    public int WriteString(string outString)
    {
        int lenTest;
        byte[] outBuffer = this.streamEncoding.GetBytes(outString);
        lenTest = outBuffer.Length;
        
        int len;
        
        // Example: a 70000-byte string is cut to 65535 and gets the prefix 0xFF 0xFF.
        if (lenTest <= UInt16.MaxValue)
        {
            len = lenTest;
        }
        else
        {
            len = UInt16.MaxValue;
        }
        
        // High byte goes first to match ReadString. Example: 300 gives 0x01 then 0x2C, because the
        // byte cast on the next line keeps only the low 8 bits.
        this.ioStream.WriteByte((byte) (len / 256));
        this.ioStream.WriteByte((byte) len);
        
        this.ioStream.Write(outBuffer, 0, len);
        // Flush so the whole frame leaves any stream buffer before the method returns.
        this.ioStream.Flush();
        
        // The count includes the two prefix bytes.
        return outBuffer.Length + 2;
    }
}
	}
}
