/*
 * Holds the plain data records that the MassUpdateDate form uses: users and their access levels,
 * terms, units, currencies, VAT rates, price groups, database connections, countries, backup jobs,
 * titles and standard discounts. Each record class follows the same pattern. It has public fields,
 * a parameterless constructor that fills in default values, and a Copy method that overwrites the
 * receiver's fields one by one from another instance of the same class. Copy assigns values and
 * references, so both objects end up sharing the same string instances, which is harmless because
 * strings are immutable. Two enums backed by short close the file: UserAccess, which Users2 uses
 * for its access levels, and SqlTransactionType.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class MassUpdateDate : System.Windows.Forms.Form
	{
		private partial class Users2
		{
			/// <summary>
			/// Builds a user with no rights. The name and password fields are empty, Admin is off,
			/// each access level set here is None, each switch and log flag is false, and the
			/// MaxSearchResults limits are 1.
			/// </summary>
			public Users2()
			{
				// One empty literal is shared by the three text fields, so none of them starts out
				// null and string members can be called on a fresh user without a null check.
				string empty = "";
				this.UserName = empty;
				this.FullName = empty;
				this.Password = empty;
				this.Admin = false;
				this.PasswordCriteria = 0;
				// None is the 0 member of UserAccess, so it also equals the field's default value.
				// Setting it explicitly still shows that a new user may do nothing until rights
				// are given.
				this.CustomerRead = MassUpdateDate.UserAccess.None;
				this.CustomerSaveNew = MassUpdateDate.UserAccess.None;
				this.CustomerSaveChanges = MassUpdateDate.UserAccess.None;
				this.CustomerDelete = MassUpdateDate.UserAccess.None;
				// The search limit starts at 1, not 0. Only Customer, Order, Bill, Payment,
				// Document and Offer get such a limit here; Template, Verification, Company and
				// Ticket only get the four access levels.
				this.CustomerMaxSearchResults = 1;
				this.TemplateRead = MassUpdateDate.UserAccess.None;
				this.TemplateSaveNew = MassUpdateDate.UserAccess.None;
				this.TemplateSaveChanges = MassUpdateDate.UserAccess.None;
				this.TemplateDelete = MassUpdateDate.UserAccess.None;
				this.OrderRead = MassUpdateDate.UserAccess.None;
				this.OrderSaveNew = MassUpdateDate.UserAccess.None;
				this.OrderSaveChanges = MassUpdateDate.UserAccess.None;
				this.OrderDelete = MassUpdateDate.UserAccess.None;
				this.OrderMaxSearchResults = 1;
				this.BillRead = MassUpdateDate.UserAccess.None;
				this.BillSaveNew = MassUpdateDate.UserAccess.None;
				this.BillSaveChanges = MassUpdateDate.UserAccess.None;
				this.BillDelete = MassUpdateDate.UserAccess.None;
				this.BillMaxSearchResults = 1;
				this.PaymentRead = MassUpdateDate.UserAccess.None;
				this.PaymentSaveNew = MassUpdateDate.UserAccess.None;
				this.PaymentSaveChanges = MassUpdateDate.UserAccess.None;
				this.PaymentDelete = MassUpdateDate.UserAccess.None;
				this.PaymentMaxSearchResults = 1;
				this.VerificationRead = MassUpdateDate.UserAccess.None;
				this.VerificationSaveNew = MassUpdateDate.UserAccess.None;
				this.VerificationSaveChanges = MassUpdateDate.UserAccess.None;
				this.VerificationDelete = MassUpdateDate.UserAccess.None;
				this.CompanyRead = MassUpdateDate.UserAccess.None;
				this.CompanySaveNew = MassUpdateDate.UserAccess.None;
				this.CompanySaveChanges = MassUpdateDate.UserAccess.None;
				this.CompanyDelete = MassUpdateDate.UserAccess.None;
				this.TicketRead = MassUpdateDate.UserAccess.None;
				this.TicketSaveNew = MassUpdateDate.UserAccess.None;
				this.TicketSaveChanges = MassUpdateDate.UserAccess.None;
				this.TicketDelete = MassUpdateDate.UserAccess.None;
				this.DocumentRead = MassUpdateDate.UserAccess.None;
				this.DocumentSaveNew = MassUpdateDate.UserAccess.None;
				this.DocumentSaveChanges = MassUpdateDate.UserAccess.None;
				this.DocumentDelete = MassUpdateDate.UserAccess.None;
				this.DocumentMaxSearchResults = 1;
				this.OfferRead = MassUpdateDate.UserAccess.None;
				this.OfferSaveNew = MassUpdateDate.UserAccess.None;
				this.OfferSaveChanges = MassUpdateDate.UserAccess.None;
				this.OfferDelete = MassUpdateDate.UserAccess.None;
				this.OfferMaxSearchResults = 1;
				// The remaining rights and log switches are plain booleans, all off for a new
				// user.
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
			/// Overwrites this user with the values of copy, in the same order the constructor sets
			/// them. A field added to the constructor must also be added here, or Copy leaves it at
			/// its old value. A null copy raises NullReferenceException on the first read. This
			/// updates the existing object rather than creating a new one, so every reference to
			/// this instance sees the new values.
			/// </summary>
			public void Copy(MassUpdateDate.Users2 copy)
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
		/// Terms record made of a name and a number of days. Days is a short, so values above 32767
		/// cannot be stored.
		/// </summary>
		private class Terms
		{
			public short Days;

			public string Name;

			/// <summary>
			/// Starts at 0 days with an empty name.
			/// </summary>
			public Terms()
			{
				this.Days = 0;
				this.Name = "";
			}

			/// <summary>
			/// Replaces both fields from copy, sharing the same Name string.
			/// </summary>
			public void Copy(MassUpdateDate.Terms copy)
			{
				this.Days = copy.Days;
				this.Name = copy.Name;
			}
		}

		/// <summary>
		/// Unit record that pairs a name with its abbreviation.
		/// </summary>
		private class Units
		{
			public string Name;

			public string Abbreviation;

			public Units()
			{
				// Both strings start empty rather than null.
				string empty = "";
				this.Name = empty;
				this.Abbreviation = empty;
			}

			public void Copy(MassUpdateDate.Units copy)
			{
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
			}
		}

		/// <summary>
		/// Currency record holding the display and rounding settings of one currency. It is the
		/// only record class here declared public, so code outside the form can create and copy it.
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

			public Currencies()
			{
				string empty = "";
				this.International = empty;
				this.Name = empty;
				this.Abbreviation = empty;
				// A new currency starts with Suffix and UseAbbreviation on, Decimals 2, Round 1,
				// and RoundUp and RoundDown both off. StringDivider already holds one space while
				// Divider is off, so switching Divider on needs no divider text to be supplied.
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
				// Ignore and Redebit both start at 0.
				this.Ignore = 0;
				this.Redebit = 0;
			}

			/// <summary>
			/// Copies all fifteen fields, including Default, so the caller must decide which record
			/// keeps the Default flag after copying.
			/// </summary>
			public void Copy(MassUpdateDate.Currencies copy)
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
		/// VAT rate record: a name and a float Percentage.
		/// </summary>
		private class Vats
		{
			public string Name;

			public float Percentage;

			public Vats()
			{
				this.Name = "";
				// Percentage starts at 0 and the name starts empty.
				this.Percentage = 0f;
			}

			public void Copy(MassUpdateDate.Vats copy)
			{
				this.Name = copy.Name;
				this.Percentage = copy.Percentage;
			}
		}

		/// <summary>
		/// Price group record that holds only a name.
		/// </summary>
		private class PriceGroup
		{
			public string Name;

			public PriceGroup()
			{
				this.Name = "";
			}

			public void Copy(MassUpdateDate.PriceGroup copy)
			{
				this.Name = copy.Name;
			}
		}

		/// <summary>
		/// Database connection record holding a file name, data source, credentials, authentication
		/// switches and a connect timeout.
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
				// A new connection has WindowsAuthentication, IntegratedSecurity, UserInstance and
				// UseUserForSQLAuth all true, with empty Username and Password.
				this.WindowsAuthentication = true;
				this.Username = empty;
				this.Password = empty;
				this.IntegratedSecurity = true;
				this.UserInstance = true;
				// ConnectTimeOut is a short and starts at 30.
				this.ConnectTimeOut = 30;
				this.UseUserForSQLAuth = true;
			}

			/// <summary>
			/// Copies all ten fields, Password included, so the target holds the same password text
			/// as the source.
			/// </summary>
			public void Copy(MassUpdateDate.DatabaseConnections copy)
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
		/// Country record. It links a name to a currency held as a plain string, not a Currencies
		/// object, so nothing in this class ties it to an existing currency record.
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

			public void Copy(MassUpdateDate.Countries copy)
			{
				this.Name = copy.Name;
				this.Currency = copy.Currency;
			}
		}

		/// <summary>
		/// Backup job record: a name and folder, three short codes and three boolean switches.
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

			/// <summary>
			/// Frequency, Message and DatabaseNumber start at 0, Overwrite is off, and the
			/// Database, Settings and Users switches all start false.
			/// </summary>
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

			/// <summary>
			/// Replaces all nine fields from copy.
			/// </summary>
			public void Copy(MassUpdateDate.Backups copy)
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
		/// Title record that holds only a name, empty on creation.
		/// </summary>
		private class Titles
		{
			public string Name;

			public Titles()
			{
				this.Name = "";
			}

			public void Copy(MassUpdateDate.Titles copy)
			{
				this.Name = copy.Name;
			}
		}

		/// <summary>
		/// Standard discount record holding one float Percent, which starts at 0.
		/// </summary>
		private class StandardDiscounts
		{
			public float Percent;

			public StandardDiscounts()
			{
				this.Percent = 0f;
			}

			public void Copy(MassUpdateDate.StandardDiscounts copy)
			{
				this.Percent = copy.Percent;
			}
		}

		/// <summary>
		/// Kinds of SQL work, stored as short and numbered from None = 0 up to SelectAndPrint = 10.
		/// The values are consecutive numbers, not bit flags, so OR-ing two of them gives another
		/// member: Select | MultiSelect is 1 | 2 = 3, which is Update.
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
		/// Access level stored as short: None 0, Limited 1, Full 2. Because the numbers rise with
		/// the level, checks such as level &gt;= Limited keep their meaning only while this order
		/// is kept.
		/// </summary>
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}
	}
}
