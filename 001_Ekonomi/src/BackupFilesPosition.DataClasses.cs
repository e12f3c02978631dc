/*
 * Nested data holders for the form: each class starts in a default state through its constructor
 * and has a Copy method that overwrites every one of its own fields from another instance. Copy
 * updates an existing object in place, so code holding a reference to it sees the new values
 * without the object being swapped. Copy reads the argument at once, so passing null throws a
 * NullReferenceException before any field changes. Two short-backed enums describe access levels
 * and kinds of SQL operation.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using System.Web.UI;
using System.Net.Mail;

namespace Ekonomi {
	public partial class BackupFilesPosition : System.Windows.Forms.Form {

		/// <summary>
		/// Backed by short with values 0 to 2; casting any other short to this type gives a value
		/// that matches no named member.
		/// </summary>
		public enum UserAccess : short { None = 0, Limited = 1, Full = 2 };

		private partial class Users2 {
			/// <summary>
			/// Assigns each listed member from the argument in place, so the target ends up with
			/// the argument's login data, its per-area rights, its extra permissions and its log
			/// flags.
			/// </summary>
			public void Copy(Users2 copy) {
				//LOGIN INFO
				UserName = copy.UserName;
				FullName = copy.FullName;
				Password = copy.Password;
				Admin = copy.Admin;
				PasswordCriteria = copy.PasswordCriteria;
				//ACCESS LEVEL
				CustomerRead = copy.CustomerRead;
				CustomerSaveNew = copy.CustomerSaveNew;
				CustomerSaveChanges = copy.CustomerSaveChanges;
				CustomerDelete = copy.CustomerDelete;
				// The MaxSearchResults members are copied only for the areas that declare one; the
				// Template, Verification, Company and Ticket areas have read and save flags but no
				// such limit here.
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
				//custom
				Print = copy.Print;
				Settings = copy.Settings;
				Backup = copy.Backup;
				BackupRemote = copy.BackupRemote;
				PrintTemplate = copy.PrintTemplate;
				MassUpdate = copy.MassUpdate;
				Export = copy.Export;
				Email = copy.Email;
				ChangePassword = copy.ChangePassword;
				//LOG ACCESS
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
	    private class Terms {
	        public Int16 Days;
	        public string Name;
	        /// <summary>
	        /// Starts with zero days and an empty name, so a new instance never has a null Name.
	        /// </summary>
	        public Terms() {
	            Days = 0;
	            Name = "";
	        }
	        public void Copy(Terms copy) {
	            Days = copy.Days;
	            Name = copy.Name;
	        }
	    }
		private class Units {
			public string Name;
			public string Abbreviation;
			public Units() {
				// One empty string is assigned to both fields, so both start as "" rather than
				// null.
				string text = "";
				Name = text;
				Abbreviation = text;
			}
			public void Copy(Units copy) {
				Name = copy.Name;
				Abbreviation = copy.Abbreviation;
			}
		}
		public class Currencies {
			public string International;
			public string Name;
			public string Abbreviation;
			public bool Suffix;
			public Int16 Decimals;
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
			/// Default state: empty text fields, Suffix and UseAbbreviation on, two decimals, Round
			/// of 1, and no rounding direction. StringDivider holds a space while Divider is off,
			/// and Ignore and Redebit are 0.
			/// </summary>
			public Currencies() {
				string text = "";
				International = text;
				Name = text;
				Abbreviation = text;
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
			/// Copies all fifteen fields. Every field is a value type or a string, and strings
			/// can't change, so the target shares no state with the argument that could be altered
			/// later.
			/// </summary>
			public void Copy(Currencies copy) {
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
		private class Vats {
			public string Name;
			/// <summary>
			/// Stored as float, so a value such as 12.5 is kept exactly, while many decimal
			/// fractions are only approximated.
			/// </summary>
			public float Percentage;
			public Vats() {
				Name = "";
				Percentage = 0;
			}
			public void Copy(Vats copy) {
				Name = copy.Name;
				Percentage = copy.Percentage;
			}
		}
		private class PriceGroup {
			public string Name;
			public PriceGroup() {
				Name = "";
			}
			public void Copy(PriceGroup copy) {
				Name = copy.Name;
			}
		}
		private class DatabaseConnections {
			public string Name;
			public string FileName;
			public string DataSource;
			public bool WindowsAuthentication;
			public string Username;
			public string Password;
			public bool IntegratedSecurity;
			public bool UserInstance;
			public Int16 ConnectTimeOut;
			public bool UseUserForSQLAuth;
			/// <summary>
			/// Default state turns on WindowsAuthentication, IntegratedSecurity, UserInstance and
			/// UseUserForSQLAuth, leaves Username and Password empty, and sets ConnectTimeOut to
			/// 30.
			/// </summary>
			public DatabaseConnections() {
				string text = "";
				Name = text;
				FileName = text;
				DataSource = text;
				WindowsAuthentication = true;
				Username = text;
				Password = text;
				IntegratedSecurity = true;
				UserInstance = true;
				ConnectTimeOut = 30;
				UseUserForSQLAuth = true;
			}
			/// <summary>
			/// Password is copied with the other fields, so the target gets the argument's stored
			/// credentials as well as its connection settings.
			/// </summary>
			public void Copy(DatabaseConnections copy) {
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
		private class Countries {
			public string Name;
			public string Currency;
			public Countries() {
				string text = "";
				Name = text;
				Currency = text;
			}
			public void Copy(Countries copy) {
				Name = copy.Name;
				Currency = copy.Currency;
			}
		}
		/// <summary>
		/// Frequency, Message and DatabaseNumber are Int16 values, so each holds a number from
		/// -32768 to 32767.
		/// </summary>
		private class Backups {
			public string Name;
			public string Folder;
			public Int16 Frequency;
			public bool Overwrite;
			public Int16 Message;
			public bool Database;
			public bool Settings;
			public bool Users;
			public Int16 DatabaseNumber;
			/// <summary>
			/// Every field starts empty, zero or false, so Database, Settings and Users are all
			/// off.
			/// </summary>
			public Backups() {
				string text = "";
				Name = text;
				Folder = text;
				Frequency = 0;
				Overwrite = false;
				Message = 0;
				Database = false;
				Settings = false;
				Users = false;
				DatabaseNumber = 0;
			}
			/// <summary>
			/// Copies all nine fields, so the target takes on the argument's folder, its three
			/// flags and its numeric settings.
			/// </summary>
			public void Copy(Backups copy) {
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
		private class Titles {
			public string Name;
			public Titles() {
				Name = "";
			}
			public void Copy(Titles copy) {
				Name = copy.Name;
			}
		}
		/// <summary>
		/// Holds a single float Percent that starts at 0. Copy takes only that value.
		/// </summary>
		private class StandardDiscounts {
			public float Percent;
			public StandardDiscounts() {
				Percent = 0;
			}
			public void Copy(StandardDiscounts copy) {
				Percent = copy.Percent;
			}
		}
		/// <summary>
		/// Values run 0 to 10. Where an operation has a Multi form (Select, Update, Insert,
		/// Delete), that form's value is the single form's value plus one, as with Update 3 and
		/// MultiUpdate 4. The last two values add export or print to a select.
		/// </summary>
		private enum SqlTransactionType : short { None = 0, Select = 1, MultiSelect = 2, Update = 3, MultiUpdate = 4, Insert = 5, MultiInsert = 6, Delete = 7, MultiDelete = 8, SelectAndExport = 9, SelectAndPrint = 10};

	}
}
