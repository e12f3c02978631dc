/*
 * Declares enumerations and small record classes nested inside the ListViewPicker form, each
 * record pairing a parameterless constructor that fills in defaults with a Copy method that
 * overwrites the current instance from another one. A caller creates a blank record and then calls
 * Copy to take over an existing record's values into a separate object, so later edits to one
 * object do not touch the other. All three enumerations are backed by short and declare None
 * first, so it is 0 and a field that is never assigned reads as None. Users2 uses UserAccess for
 * its permission fields; the other records hold only strings, numbers and flags and do not call
 * one another.
 */
namespace Ekonomi {
	public partial class ListViewPicker : System.Windows.Forms.Form {
		#region Enumerations
		/// <summary>
		/// Members take the values 0 to 10 in declaration order, and each single operation is
		/// followed by its Multi variant, for example Update is 3 and MultiUpdate is 4; inserting
		/// or reordering members shifts every later value, so any code that compares or stores the
		/// numbers would then see a different member.
		/// </summary>
		private enum SqlTransactionType : short {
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
			SelectAndPrint,
		}
		/// <summary>
		/// Declaration order gives None 0, Limited 1 and Full 2.
		/// </summary>
		public enum UserAccess : short {
			None,
			Limited,
			Full,
		}
		/// <summary>
		/// Values run from None at 0 to MobileSms at 4 in declaration order.
		/// </summary>
		public enum CommandType : short {
			None,
			DesktopEmail,
			MobileEmail,
			MobilePhone,
			MobileSms,
		}
		#endregion Enumerations

		private partial class Users2 {
			/// <summary>
			/// A new instance starts with every Read, SaveNew, SaveChanges and Delete permission at
			/// UserAccess.None, every flag false and its text fields empty. The one empty string s
			/// is shared by the text fields, which is harmless because strings are immutable and
			/// assigning one field later leaves the others unchanged.
			/// </summary>
			public Users2() {
				string s = "";
				this.UserName = s;
				this.FullName = s;
				this.Password = s;
				this.Admin = false;
				this.PasswordCriteria = 0;
				this.CustomerRead = UserAccess.None;
				this.CustomerSaveNew = UserAccess.None;
				this.CustomerSaveChanges = UserAccess.None;
				this.CustomerDelete = UserAccess.None;
				// The search limits start at 1 rather than 0; the same holds for all six
				// MaxSearchResults fields (Customer, Order, Bill, Payment, Document, Offer), while
				// Template, Verification, Company and Ticket have no such limit.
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
			/// Overwrites this instance in place rather than building a new one, reading the same
			/// fields the constructor sets. A null argument throws NullReferenceException on the
			/// first read, before anything has been assigned, so the target is left unchanged;
			/// calling it with the instance itself is a no-op.
			/// </summary>
			public void Copy(Users2 copy) {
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
		/// Days is a short, so it holds at most 32767.
		/// </summary>
		private class Terms {
			public short Days;
			public string Name;

			/// <summary>
			/// Starts at zero days with an empty name.
			/// </summary>
			public Terms() {
				this.Days = 0;
				this.Name = "";
			}
			/// <summary>
			/// Both fields are assigned directly, so afterwards this instance equals the source
			/// until either is edited.
			/// </summary>
			public void Copy(Terms copy) {
				this.Days = copy.Days;
				this.Name = copy.Name;
			}
		}
		/// <summary>
		/// Both text fields of a new instance start empty.
		/// </summary>
		private class Units {
			public string Name;
			public string Abbreviation;

			public Units() {
				string s = "";
				this.Name = s;
				this.Abbreviation = s;
			}
			public void Copy(Units copy) {
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
			}
		}
		/// <summary>
		/// Unlike the other records, this class is public, so code outside ListViewPicker can name
		/// it as ListViewPicker.Currencies.
		/// </summary>
		public class Currencies {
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
			/// Defaults: Suffix true, two decimals, Round 1.00 with both RoundUp and RoundDown
			/// false, UseAbbreviation true and UseInternational false. StringDivider is already a
			/// single space while Divider stays false, so turning Divider on does not also require
			/// a separator to be set. Ignore and Redebit start at 0.
			/// </summary>
			public Currencies() {
				string s = "";
				this.International = s;
				this.Name = s;
				this.Abbreviation = s;
				this.Suffix = true;
				this.Decimals = 2;
				this.Default = false;
				this.Round = 1.00;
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
			/// Copies the same fifteen fields the constructor sets; Default is assigned before
			/// Round, out of declaration order, which has no effect because each assignment stands
			/// alone.
			/// </summary>
			public void Copy(Currencies copy) {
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
		/// Percentage is a float, and Copy transfers the value exactly with no rounding.
		/// </summary>
		private class Vats {
			public string Name;
			public float Percentage;

			public Vats() {
				this.Name = "";
				this.Percentage = 0;
			}
			public void Copy(Vats copy) {
				this.Name = copy.Name;
				this.Percentage = copy.Percentage;
			}
		}
		/// <summary>
		/// Holds only a name, which starts empty.
		/// </summary>
		private class PriceGroup {
			public string Name;

			public PriceGroup() {
				this.Name = "";
			}
			public void Copy(PriceGroup copy) {
				this.Name = copy.Name;
			}
		}
		/// <summary>
		/// Connection settings kept as separate fields rather than one connection string.
		/// </summary>
		private class DatabaseConnections {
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
			/// New instances default to WindowsAuthentication, IntegratedSecurity, UserInstance and
			/// UseUserForSQLAuth all true and ConnectTimeOut 30, with the name, file, source and
			/// credential strings empty.
			/// </summary>
			public DatabaseConnections() {
				string s = "";
				this.Name = s;
				this.FileName = s;
				this.DataSource = s;
				this.WindowsAuthentication = true;
				this.Username = s;
				this.Password = s;
				this.IntegratedSecurity = true;
				this.UserInstance = true;
				this.ConnectTimeOut = 30;
				this.UseUserForSQLAuth = true;
			}
			/// <summary>
			/// Password is copied along with everything else, so after the call both instances hold
			/// the same credential string.
			/// </summary>
			public void Copy(DatabaseConnections copy) {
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
		/// Currency is held as a plain string; nothing in this class ties it to a Currencies
		/// instance.
		/// </summary>
		private class Countries {
			public string Name;
			public string Currency;

			public Countries() {
				string s = "";
				this.Name = s;
				this.Currency = s;
			}
			public void Copy(Countries copy) {
				this.Name = copy.Name;
				this.Currency = copy.Currency;
			}
		}
		/// <summary>
		/// Frequency, Message and DatabaseNumber are short codes that all start at 0, and every
		/// flag starts false, so a new record selects nothing to back up.
		/// </summary>
		private class Backups {
			public string Name;
			public string Folder;
			public short Frequency;
			public bool Overwrite;
			public short Message;
			public bool Database;
			public bool Settings;
			public bool Users;
			public short DatabaseNumber;

			public Backups() {
				string s = "";
				this.Name = s;
				this.Folder = s;
				this.Frequency = 0;
				this.Overwrite = false;
				this.Message = 0;
				this.Database = false;
				this.Settings = false;
				this.Users = false;
				this.DatabaseNumber = 0;
			}
			/// <summary>
			/// All nine fields are copied one for one, so the two records match after the call.
			/// </summary>
			public void Copy(Backups copy) {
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
		/// Holds only a name, which starts empty.
		/// </summary>
		private class Titles {
			public string Name;

			public Titles() {
				this.Name = "";
			}
			public void Copy(Titles copy) {
				this.Name = copy.Name;
			}
		}
		/// <summary>
		/// Percent is a float and starts at 0.
		/// </summary>
		private class StandardDiscounts {
			public float Percent;

			public StandardDiscounts() {
				this.Percent = 0;
			}
			/// <summary>
			/// Overwrites Percent only; a null argument throws before the assignment.
			/// </summary>
			public void Copy(StandardDiscounts copy) {
				this.Percent = copy.Percent;
			}
		}
	}
}
