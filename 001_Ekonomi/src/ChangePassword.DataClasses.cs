/*
 * Defines the plain data holders nested in the ChangePassword form: user rights, payment terms,
 * units, currencies, VAT rates, price groups, database connections, countries, backups, titles and
 * standard discounts, plus two short-backed enums. Each class keeps public fields and a Copy
 * method that overwrites this instance field by field from another instance of the same type. The
 * classes other than Users2 also set defaults in a parameterless constructor, so a fresh instance
 * has empty strings rather than nulls. A typical flow is construct with defaults, then Copy from a
 * source object.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Net.Mail;
using BarcodeLib;

namespace Ekonomi
{
	public partial class ChangePassword : Form
	{
		private partial class Users2
		{
			/// <summary>
			/// Assigns every listed rights, search-limit and logging flag from copy into this
			/// instance. A null argument throws NullReferenceException on the first read. Any field
			/// added to the partial Users2 class must also be added here, or it keeps its previous
			/// value after Copy.
			/// </summary>
			public void Copy(Users2 copy)
			{
				UserName = copy.UserName;
				FullName = copy.FullName;
				// The this. prefix makes clear the Users2 member is meant.
				this.Password = copy.Password;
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
				this.Print = copy.Print;
				this.Settings = copy.Settings;
				Backup = copy.Backup;
				BackupRemote = copy.BackupRemote;
				PrintTemplate = copy.PrintTemplate;
				MassUpdate = copy.MassUpdate;
				Export = copy.Export;
				Email = copy.Email;
				// Written with this. so the Users2 member is not read as the enclosing
				// ChangePassword form type of the same name.
				this.ChangePassword = copy.ChangePassword;
				// The Log flags line up by name with SqlTransactionType members (Select through
				// MultiDelete). LogExport and LogPrint correspond to SelectAndExport and
				// SelectAndPrint, and LogEmail has no enum counterpart.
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
		/// Holds a days count and a name, starting at zero days with an empty name.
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
			/// Both fields are value types or immutable strings, so the two instances can be
			/// changed independently afterwards.
			/// </summary>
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

			public Units()
			{
				// One shared empty string initialises both fields, so neither starts as null.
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
		/// Unlike its sibling classes this one is public, so code outside the form can create and
		/// copy it.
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
			/// A fresh currency has Suffix and UseAbbreviation set to true, 2 decimals, Round 1 and
			/// a single space as StringDivider. Default, RoundUp, RoundDown, Divider and
			/// UseInternational start false, and Ignore and Redebit start at 0.
			/// </summary>
			public Currencies()
			{
				string e = "";
				International = e;
				Name = e;
				Abbreviation = e;
				Suffix = true;
				Decimals = 2;
				Default = false;
				Round = 1d;
				RoundUp = false;
				RoundDown = false;
				Divider = false;
				StringDivider = " ";
				UseInternational = false;
				UseAbbreviation = true;
				Ignore = 0d;
				Redebit = 0d;
			}

			public void Copy(Currencies copy)
			{
				International = copy.International;
				Name = copy.Name;
				Abbreviation = copy.Abbreviation;
				Suffix = copy.Suffix;
				Decimals = copy.Decimals;
				// Assignment order differs from declaration order, which has no effect because
				// each assignment is independent.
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
				Percentage = 0f;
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
		/// Password is kept as a plain string field and is carried over as-is by Copy.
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
			/// and UseUserForSQLAuth true, ConnectTimeOut 30, and all strings empty.
			/// </summary>
			public DatabaseConnections()
			{
				string e = "";
				Name = e;
				FileName = e;
				DataSource = e;
				WindowsAuthentication = true;
				Username = e;
				this.Password = e;
				IntegratedSecurity = true;
				UserInstance = true;
				ConnectTimeOut = 30;
				UseUserForSQLAuth = true;
			}

			public void Copy(DatabaseConnections copy)
			{
				Name = copy.Name;
				FileName = copy.FileName;
				DataSource = copy.DataSource;
				WindowsAuthentication = copy.WindowsAuthentication;
				Username = copy.Username;
				this.Password = copy.Password;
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

		/// <summary>
		/// Frequency, Message and DatabaseNumber are short codes that start at 0. The three bools
		/// choose what a backup includes and all start false.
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
				string e = "";
				Name = e;
				Folder = e;
				Frequency = 0;
				Overwrite = false;
				Message = 0;
				Database = false;
				this.Settings = false;
				this.Users = false;
				DatabaseNumber = 0;
			}

			/// <summary>
			/// Copies every field, including the three inclusion flags, so a copied backup covers
			/// the same content as its source.
			/// </summary>
			public void Copy(Backups copy)
			{
				Name = copy.Name;
				Folder = copy.Folder;
				Frequency = copy.Frequency;
				Overwrite = copy.Overwrite;
				Message = copy.Message;
				Database = copy.Database;
				this.Settings = copy.Settings;
				this.Users = copy.Users;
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
		/// Holds a single percentage that starts at 0.
		/// </summary>
		private class StandardDiscounts
		{
			public float Percent;

			public StandardDiscounts()
			{
				Percent = 0f;
			}

			public void Copy(StandardDiscounts copy)
			{
				Percent = copy.Percent;
			}
		}

		/// <summary>
		/// The values are explicit and backed by short, running 0 to 10. Stored or compared numbers
		/// stay stable only if existing members keep their values, so new members belong after 10.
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
			SelectAndPrint = 10,
		}

		/// <summary>
		/// The numeric order None &lt; Limited &lt; Full lets callers compare levels with
		/// relational operators, such as access &gt;= UserAccess.Limited.
		/// </summary>
		public enum UserAccess : short
		{
			None = 0,
			Limited = 1,
			Full = 2,
		}
	}
}
