/*
 * Holds the plain data records and enums that the TextSearch form uses: user accounts and per-area
 * permission sets, payment terms, units, currencies, VAT rates, price groups, database connection
 * settings, countries, backup jobs, titles and standard discounts. Most record classes pair a
 * parameterless constructor that sets defaults with a Copy method. Copy overwrites every field of
 * the current instance from another instance, one field at a time. Because Copy changes an
 * existing object in place, any other reference to that object sees the new values at once. Each
 * Copy reads from its argument without a check, so passing null throws a NullReferenceException.
 */
using System.Windows.Forms;
namespace Ekonomi
{
	public partial class TextSearch : Form
	{
		private partial class Users
		{
			/// <summary>
			/// Copies the ten named members from copy into this instance. Any member not listed
			/// here keeps its old value, so a member added to Users must also be added here or it
			/// will not be copied.
			/// </summary>
			public void Copy(Users copy)
			{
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
		/// Holds one account's profile and permissions. There are ten record areas (Customer,
		/// Template, Order, Bill, Payment, Verification, Company, Ticket, Document, Offer), and
		/// each has read, save-new, save-changes and delete access levels. Six of them also cap
		/// their search results. After these come the feature flags and the logging flags.
		/// </summary>
		private class Users2
		{
			public string UserName;
			public string FullName;
			public string Password;
			public bool Admin;
			public short PasswordCriteria;

			/// <summary>
			/// Each access field takes one of the three UserAccess levels. Because the enum is
			/// backed by short, the stored values are 0, 1 or 2.
			/// </summary>
			public UserAccess CustomerRead;
			public UserAccess CustomerSaveNew;
			public UserAccess CustomerSaveChanges;
			public UserAccess CustomerDelete;
			/// <summary>
			/// Only Customer, Order, Bill, Payment, Document and Offer have a MaxSearchResults cap.
			/// Template, Verification, Company and Ticket have none.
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


			/// <summary>
			/// Feature switches with no access level. Each one is simply allowed or not.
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
			/// Eleven logging switches. The first eight pair single and multi variants of select,
			/// update, insert and delete, which mirror names in SqlTransactionType. The last three
			/// cover export, print and email.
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
			/// Builds an account with no rights at all. Every access level is None, every flag is
			/// false and the three strings are empty. Admin is false and PasswordCriteria is 0.
			/// </summary>
			public Users2()
			{
				// The single local empty string is shared by the three string fields. Strings are
				// immutable, so assigning a new value to one field later does not affect the
				// others.
				string Blank = "";

				this.UserName = Blank;
				this.FullName = Blank;
				this.Password = Blank;
				this.Admin = false;
				this.PasswordCriteria = 0;

				this.CustomerRead = UserAccess.None;
				this.CustomerSaveNew = UserAccess.None;
				this.CustomerSaveChanges = UserAccess.None;
				this.CustomerDelete = UserAccess.None;
				// Each search cap starts at 1, not 0. A fresh account therefore begins with a cap
				// of one result in each of the six capped areas.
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
				this.PrintTemplate = false;
				this.MassUpdate = false;
				this.Export = false;
				this.Email = false;
				this.ChangePassword = false;
				this.BackupRemote = false;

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
			/// Overwrites every field of this account from copy, so this account takes on the same
			/// name, password, admin flag and permission set as copy. Enum, bool, short and int
			/// values are copied by value. Each string field ends up referring to the same
			/// immutable string as in copy.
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
				this.PrintTemplate = copy.PrintTemplate;
				this.MassUpdate = copy.MassUpdate;
				this.Export = copy.Export;
				this.Email = copy.Email;
				this.ChangePassword = copy.ChangePassword;
				// BackupRemote is assigned after ChangePassword, out of declaration order. Each
				// line sets an independent field, so the order has no effect.
				this.BackupRemote = copy.BackupRemote;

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
		/// Holds a payment term as a name plus a day count. Days is a short, so it holds values up
		/// to 32767. The defaults are 0 days and an empty name.
		/// </summary>
		private class Terms
		{
			public short Days;
			public string Name;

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
		/// Holds a unit of measure as a full name and an abbreviation. Both default to empty
		/// strings.
		/// </summary>
		private class Units
		{
			public string Name;
			public string Abbreviation;

			public Units()
			{
				string Blank = "";
				this.Name = Blank;
				this.Abbreviation = Blank;
			}

			public void Copy(Units copy)
			{
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
			}
		}

		/// <summary>
		/// Holds currency display and rounding settings. Unlike most types here it is public, so
		/// code outside the form can name it as TextSearch.Currencies.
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
			/// The defaults are a suffix placement, two decimals, a Round value of 1, both RoundUp
			/// and RoundDown off, and a single space as StringDivider with Divider off.
			/// UseAbbreviation starts true and UseInternational false. Ignore and Redebit start at
			/// 0.
			/// </summary>
			public Currencies()
			{
				string Blank = "";

				this.International = Blank;
				this.Name = Blank;
				this.Abbreviation = Blank;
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
			/// Copies all fifteen settings, including the Default flag. Copying a currency that is
			/// marked Default makes this instance Default as well.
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

		/// <summary>
		/// Holds a named VAT rate. Percentage is a float and defaults to 0.
		/// </summary>
		private class Vats
		{
			public string Name;
			public float Percentage;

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
		/// Holds only a name. Copy replaces that name.
		/// </summary>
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

		/// <summary>
		/// Holds the settings for one database connection. These cover a file name, a data source,
		/// the authentication choices, a user name and password, and a connection timeout stored as
		/// a short.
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
			/// A new connection starts with WindowsAuthentication, IntegratedSecurity, UserInstance
			/// and UseUserForSQLAuth all true, and ConnectTimeOut set to 30. Username and Password
			/// start empty.
			/// </summary>
			public DatabaseConnections()
			{
				string Blank = "";

				this.Name = Blank;
				this.FileName = Blank;
				this.DataSource = Blank;
				this.WindowsAuthentication = true;
				this.Username = Blank;
				this.Password = Blank;
				this.IntegratedSecurity = true;
				this.UserInstance = true;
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

		/// <summary>
		/// Currency is stored as plain text, not as a Currencies object. Copy therefore duplicates
		/// only that string and keeps no link to any currency record.
		/// </summary>
		private class Countries
		{
			public string Name;
			public string Currency;

			public Countries()
			{
				string Blank = "";

				this.Name = Blank;
				this.Currency = Blank;
			}

			public void Copy(Countries copy)
			{
				this.Name = copy.Name;
				this.Currency = copy.Currency;
			}
		}

		/// <summary>
		/// Holds one backup job's settings. Frequency, Message and DatabaseNumber are shorts that
		/// default to 0. The Database, Settings and Users flags all default to false, as does
		/// Overwrite.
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

			public Backups()
			{
				string Blank = "";

				this.Name = Blank;
				this.Folder = Blank;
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
		/// Three ordered access levels backed by short: None is 0, Limited is 1 and Full is 2.
		/// Because None is 0, an unassigned UserAccess field also reads as None. It is public, like
		/// Currencies.
		/// </summary>
		public enum UserAccess : short
		{
			None = 0,
			Limited = 1,
			Full = 2
		}

		/// <summary>
		/// Eleven kinds of SQL operation numbered 0 to 10, backed by short. The Multi values and
		/// the two SelectAnd values are separate members, not flag combinations.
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
		/// Holds only a title name, which starts empty.
		/// </summary>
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

		/// <summary>
		/// Holds one discount percentage as a float, defaulting to 0.
		/// </summary>
		private class StandardDiscounts
		{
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
	}
}
