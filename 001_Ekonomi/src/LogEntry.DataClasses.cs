/*
 * Declares the nested data types that the LogEntry form keeps its settings and user rights in.
 * There are two short-backed enums and small classes for users, terms, units, currencies, VAT
 * rates, price groups, database connections, countries, backups, titles and standard discounts.
 * Each class follows one pattern: a parameterless constructor puts every member it names into a
 * known default, and a Copy method overwrites the same members from another instance of the same
 * type. Copy is an instance method that assigns into the receiver, so every holder of that
 * reference sees the new values. A null argument to any Copy throws NullReferenceException at its
 * first read.
 */
using System;
using System.DirectoryServices;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Management;
using System.Management.Instrumentation;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using ZXing;

namespace Ekonomi
{
	public partial class LogEntry : Form
	{
		/// <summary>
		/// Kinds of database operation, stored as short. The values are set explicitly, so
		/// reordering or inserting members does not change the number an existing member casts to.
		/// An uninitialized field of this type holds 0, which is None.
		/// </summary>
		private enum SqlTransactionType : short
		{
			None = 0,
			/// <summary>
			/// Single and multi kinds come in pairs, with the multi kind one above the single one:
			/// Select 1 and MultiSelect 2, up to Delete 7 and MultiDelete 8.
			/// </summary>
			Select = 1,
			MultiSelect = 2,
			Update = 3,
			MultiUpdate = 4,
			Insert = 5,
			MultiInsert = 6,
			Delete = 7,
			MultiDelete = 8,
			SelectAndExport = 9,
			SelectAndPrint = 10,
		}

		/// <summary>
		/// Rights level for one access member of Users2. The values rise with the amount of access,
		/// so a numeric test such as level &gt;= Limited holds for both Limited and Full. A new
		/// field of this type starts at None (0).
		/// </summary>
		public enum UserAccess : short
		{
			/// <summary>No level of user rights is used for this access variable.</summary>
			None = 0,
			/// <summary>The user has limited rights for this access variable.</summary>
			Limited = 1,
			/// <summary>The user has full access rights for this access variable.</summary>
			Full = 2
		}

		private partial class Users2
		{
			/// <summary>
			/// Starts a user with no rights at all. Every access member is None, the Admin, feature
			/// and log flags are false, and PasswordCriteria is 0.
			/// </summary>
			public Users2()
			{
				// One empty string is given to all three text members, so none of them is null
				// after construction.
				string asb1;

				asb1 = "";

				UserName = asb1;
				FullName = asb1;
				Password = asb1;
				Admin = false;
				PasswordCriteria = 0;

				CustomerRead = LogEntry.UserAccess.None;
				CustomerSaveNew = LogEntry.UserAccess.None;
				CustomerSaveChanges = LogEntry.UserAccess.None;
				CustomerDelete = LogEntry.UserAccess.None;
				// In this constructor only customers, orders, bills, payments, documents and
				// offers get a MaxSearchResults value, and each starts at 1, not 0. Templates,
				// verifications, companies and tickets have just the four access levels.
				CustomerMaxSearchResults = 1;

				TemplateRead = LogEntry.UserAccess.None;
				TemplateSaveNew = LogEntry.UserAccess.None;
				TemplateSaveChanges = LogEntry.UserAccess.None;
				TemplateDelete = LogEntry.UserAccess.None;

				OrderRead = LogEntry.UserAccess.None;
				OrderSaveNew = LogEntry.UserAccess.None;
				OrderSaveChanges = LogEntry.UserAccess.None;
				OrderDelete = LogEntry.UserAccess.None;
				OrderMaxSearchResults = 1;

				BillRead = LogEntry.UserAccess.None;
				BillSaveNew = LogEntry.UserAccess.None;
				BillSaveChanges = LogEntry.UserAccess.None;
				BillDelete = LogEntry.UserAccess.None;
				BillMaxSearchResults = 1;

				PaymentRead = LogEntry.UserAccess.None;
				PaymentSaveNew = LogEntry.UserAccess.None;
				PaymentSaveChanges = LogEntry.UserAccess.None;
				PaymentDelete = LogEntry.UserAccess.None;
				PaymentMaxSearchResults = 1;

				VerificationRead = LogEntry.UserAccess.None;
				VerificationSaveNew = LogEntry.UserAccess.None;
				VerificationSaveChanges = LogEntry.UserAccess.None;
				VerificationDelete = LogEntry.UserAccess.None;

				CompanyRead = LogEntry.UserAccess.None;
				CompanySaveNew = LogEntry.UserAccess.None;
				CompanySaveChanges = LogEntry.UserAccess.None;
				CompanyDelete = LogEntry.UserAccess.None;

				TicketRead = LogEntry.UserAccess.None;
				TicketSaveNew = LogEntry.UserAccess.None;
				TicketSaveChanges = LogEntry.UserAccess.None;
				TicketDelete = LogEntry.UserAccess.None;

				DocumentRead = LogEntry.UserAccess.None;
				DocumentSaveNew = LogEntry.UserAccess.None;
				DocumentSaveChanges = LogEntry.UserAccess.None;
				DocumentDelete = LogEntry.UserAccess.None;
				DocumentMaxSearchResults = 1;

				OfferRead = LogEntry.UserAccess.None;
				OfferSaveNew = LogEntry.UserAccess.None;
				OfferSaveChanges = LogEntry.UserAccess.None;
				OfferDelete = LogEntry.UserAccess.None;
				OfferMaxSearchResults = 1;

				// Feature switches start off, so a new user has none of these features until each
				// is set to true.
				Print = false;
				Settings= false;
				Backup = false;
				BackupRemote = false;
				PrintTemplate = false;
				MassUpdate = false;
				Export = false;
				Email = false;
				ChangePassword = false;

				// Log depths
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
			/// Overwrites this user's members with those of copy, in the same groups and order as
			/// the constructor. A member added to the class must also be set here and in the
			/// constructor; otherwise Copy leaves its old value in place and the two users silently
			/// differ. Copying an instance onto itself changes nothing.
			/// </summary>
			public void Copy(LogEntry.Users2 copy)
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
				Settings= copy.Settings;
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
		/// A named term with a day count. The count is a short, so it is limited to -32768 through
		/// 32767. A new instance has an empty name and 0 days.
		/// </summary>
		private class Terms
		{
			public short Days;
			public string Name;

			public Terms()
			{
				Days = 0;
				Name = "";
			}

			/// <summary>
			/// Name is a string, so the reference is shared. Because strings are immutable, later
			/// changes to copy cannot show through here.
			/// </summary>
			public void Copy(LogEntry.Terms copy)
			{
				Days = copy.Days;
				Name = copy.Name;
			}
		}

		/// <summary>
		/// A unit's name and abbreviation. Both start as the same empty string, not null.
		/// </summary>
		private class Units
		{
			public string Name;
			public string Abbreviation;

			public Units()
			{
				string asb1;

				asb1 = "";

				Name = asb1;
				Abbreviation = asb1;
			}

			public void Copy(LogEntry.Units copy)
			{
				Name = copy.Name;
				Abbreviation = copy.Abbreviation;
			}
		}

		/// <summary>
		/// Display and rounding settings for one currency. Unlike most classes here it is public,
		/// so code outside LogEntry can create and copy it. Round, Ignore and Redebit are doubles,
		/// so a value such as 0.1 is held only approximately.
		/// </summary>
		public class Currencies
		{
			public string International;
			public string Name;
			public string Abbreviation;
			public bool Suffix;
			public short Decimals;
			public Double Round;
			public bool RoundUp;
			public bool RoundDown;
			public bool Default;
			public bool Divider;
			public string StringDivider;
			public bool UseInternational;
			public bool UseAbbreviation;
			public Double Ignore;
			public Double Redebit;

			/// <summary>
			/// A fresh currency shows two decimals, with Suffix and UseAbbreviation on and
			/// UseInternational off. Round is 1.00, and both RoundUp and RoundDown are false.
			/// StringDivider is a single space while Divider is off, and Ignore and Redebit are
			/// zero.
			/// </summary>
			public Currencies()
			{
				string asb1;

				asb1 = "";

				International = asb1;
				Name = asb1;
				Abbreviation = asb1;
				Suffix = true;
				Decimals = 2;
				Default = false;
				Round = 1.00;
				RoundUp = false;
				RoundDown = false;
				Divider = false;
				StringDivider = " ";
				UseInternational = false;
				UseAbbreviation = true;
				Ignore = 0.00;
				Redebit = 0.00;
			}

			/// <summary>
			/// Copies all fifteen fields, including Default. Copying a default currency onto
			/// another therefore also marks the target as default.
			/// </summary>
			public void Copy(LogEntry.Currencies copy)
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
		/// A named VAT rate. Percentage is a float that starts at 0.0.
		/// </summary>
		private class Vats
		{
			public string Name;
			public float Percentage;

			public Vats()
			{
				Name = "";
				Percentage = 0.0F;
			}

			public void Copy(LogEntry.Vats copy)
			{
				Name = copy.Name;
				Percentage = copy.Percentage;
			}
		}

		/// <summary>
		/// A price group known only by its name, which starts empty.
		/// </summary>
		private class PriceGroup
		{
			public string Name;

			public PriceGroup()
			{
				Name = "";
			}

			public void Copy(LogEntry.PriceGroup copy)
			{
				Name = copy.Name;
			}
		}

		/// <summary>
		/// Connection settings for one database. The constructor turns on Windows authentication,
		/// integrated security, a user instance and UseUserForSQLAuth, and sets ConnectTimeOut to
		/// 30. Name, file, data source and credentials start empty.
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
				string asb1;

				asb1 = "";

				Name = asb1;
				FileName = asb1;
				DataSource = asb1;
				WindowsAuthentication = true;
				Username = asb1;
				Password = asb1;
				IntegratedSecurity = true;
				UserInstance = true;
				ConnectTimeOut = 30;
				UseUserForSQLAuth = true;
			}

			/// <summary>
			/// Copies every field, including Username and Password, so the target ends up with the
			/// same credentials as copy.
			/// </summary>
			public void Copy(LogEntry.DatabaseConnections copy)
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

		/// <summary>
		/// The currency is held as text, not as a Currencies object. Copy therefore duplicates only
		/// that text and links no currency settings.
		/// </summary>
		private class Countries
		{
			public string Name;
			public string Currency;

			public Countries()
			{
				string asb1;

				asb1 = "";

				Name = asb1;
				Currency = asb1;
			}

			public void Copy(LogEntry.Countries copy)
			{
				Name = copy.Name;
				Currency = copy.Currency;
			}
		}

		/// <summary>
		/// Backup job settings. A new instance has empty Name and Folder, zero Frequency, Message
		/// and DatabaseNumber, and Overwrite, Database, Settings and Users all off.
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
				string asb1;

				asb1 = "";

				Name = asb1;
				Folder = asb1;
				Frequency = 0;
				Overwrite = false;
				Message = 0;
				Database = false;
				Settings = false;
				Users = false;
				DatabaseNumber = 0;
			}

			/// <summary>
			/// Takes all nine fields from copy, so a copied job writes to the same Folder under the
			/// same Name.
			/// </summary>
			public void Copy(LogEntry.Backups copy)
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

		/// <summary>
		/// A title known only by its name, which starts empty.
		/// </summary>
		private class Titles
		{
			public string Name;

			public Titles()
			{
				Name = "";
			}

			public void Copy(LogEntry.Titles copy)
			{
				Name = copy.Name;
			}
		}

		/// <summary>
		/// One standard discount as a float Percent, starting at 0.
		/// </summary>
		private class StandardDiscounts
		{
			public float Percent;

			public StandardDiscounts()
			{
				Percent = 0.00F;
			}

			/// <summary>
			/// Percent is a value type, so later changes to copy do not reach this instance.
			/// </summary>
			public void Copy(LogEntry.StandardDiscounts copy)
			{
				Percent = copy.Percent;
			}
		}
    }
}
