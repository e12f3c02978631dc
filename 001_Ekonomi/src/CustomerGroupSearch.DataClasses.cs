/*
 * Holds the customer group search form's small record types for settings, users, currencies,
 * database connections and lookup lists, together with the search box's Enter handler and the
 * form's disposal. Most record classes pair a constructor that sets every field to a default with
 * a Copy method that overwrites every field from another instance of the same class. A caller can
 * therefore build a blank record and then fill it from an existing one in place, with no new
 * object. The records share no state with each other or with the form. The two enums give typed
 * short codes in place of bare numbers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Timers;
using System.DirectoryServices;
using Microsoft.Win32;
using System.Management;
using System.Runtime.InteropServices;
using BarcodeLib;
using System.IO.Compression;
using System.Management.Instrumentation;
using System.Runtime.ExceptionServices;

namespace Ekonomi
{
	public partial class CustomerGroupSearch : Form
	{
		/// <summary>
		/// Codes are backed by short and numbered 0 to 10 with no gaps. Each single operation is
		/// followed by its Multi variant, so Update is 3 and MultiUpdate is 4. None is 0, which is
		/// also the value of a default field of this type.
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
		/// Access levels rise from None (0) to Full (2), so ordering comparisons on the short
		/// values follow the level. The enum is public because the Users2 fields that use it are
		/// public.
		/// </summary>
		public enum UserAccess : short
		{
			None = 0,
			Limited = 1,
			Full = 2
		}

		/// <summary>
		/// Copy assigns both fields from the argument. A null argument throws
		/// NullReferenceException before either field changes.
		/// </summary>
		private class Countries
		{
			public string Name;

			public string Currency;

			public Countries()
			{
				string empty = string.Empty;
				Name = empty;
				Currency = empty;
			}

			/// <summary>
			/// Copies both fields. Strings are immutable, so sharing the references cannot let a
			/// later change to one record show up in the other.
			/// </summary>
			public void Copy(Countries copy)
			{
				Name = copy.Name;
				Currency = copy.Currency;
			}
		}

		/// <summary>
		/// The constructor starts every flag false and every number 0. The record therefore begins
		/// with all three content switches, Database, Settings and Users, off.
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
				string empty = string.Empty;
				Name = empty;
				Folder = empty;
				Frequency = 0;
				Overwrite = false;
				Message = 0;
				Database = false;
				Settings = false;
				Users = false;
				DatabaseNumber = 0;
			}

			/// <summary>
			/// Copies all nine fields one by one. A field added to the class must be added here as
			/// well, or Copy will leave it at its old value.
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

		/// <summary>
		/// Single-field record. The constructor sets Name to an empty string rather than null, so
		/// string calls on a new instance do not throw.
		/// </summary>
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
		/// Percent is a float and starts at 0. The scale is not fixed by this code, so 10 could
		/// mean ten percent or a factor, depending on the caller.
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
		/// The only public record class here. Its defaults are not all zero: Suffix and
		/// UseAbbreviation start true, Decimals starts at 2, Round at 1.0 and StringDivider at a
		/// single space. A new instance is therefore a usable two-decimal format, not an empty one.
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
				string empty = string.Empty;
				International = empty;
				Name = empty;
				Abbreviation = empty;
				Suffix = true;
				Decimals = 2;
				Default = false;
				Round = 1.0;
				RoundUp = false;
				RoundDown = false;
				Divider = false;
				StringDivider = " ";
				UseInternational = false;
				UseAbbreviation = true;
				Ignore = 0.0;
				Redebit = 0.0;
			}

			/// <summary>
			/// Copies all fifteen fields, in an order that differs from the declaration order.
			/// Every field is a value type or an immutable string, so the copy keeps no link to the
			/// source.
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

		/// <summary>
		/// Percentage is a float that starts at 0. Its scale, for example 25 or 0.25, is left to
		/// the callers.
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

			public void Copy(Vats copy)
			{
				Name = copy.Name;
				Percentage = copy.Percentage;
			}
		}

		/// <summary>
		/// Days is a short, so it holds at most 32767. It starts at 0.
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

			public void Copy(Terms copy)
			{
				Days = copy.Days;
				Name = copy.Name;
			}
		}

		/// <summary>
		/// Name and Abbreviation both start as empty strings, so a new unit has no null text.
		/// </summary>
		private class Units
		{
			public string Name;

			public string Abbreviation;

			public Units()
			{
				string empty = string.Empty;
				Name = empty;
				Abbreviation = empty;
			}

			public void Copy(Units copy)
			{
				Name = copy.Name;
				Abbreviation = copy.Abbreviation;
			}
		}

		/// <summary>
		/// A one-field record like Titles. Copy replaces the name only.
		/// </summary>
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
		/// The defaults select Windows authentication, integrated security and user-instance mode,
		/// with a ConnectTimeOut of 30. Username and Password start empty. ConnectTimeOut is a
		/// short, so it cannot exceed 32767.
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
				string empty = string.Empty;
				Name = empty;
				FileName = empty;
				DataSource = empty;
				WindowsAuthentication = true;
				Username = empty;
				Password = empty;
				IntegratedSecurity = true;
				UserInstance = true;
				ConnectTimeOut = 30;
				UseUserForSQLAuth = true;
			}

			/// <summary>
			/// Copies all ten fields, Password included, so the target ends up holding the same
			/// credentials as the source.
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

		/// <summary>
		/// X and Y are doubles that start at 0.0. Their unit is not fixed by this class.
		/// </summary>
		private class DocumentSize
		{
			public double X;

			public double Y;

			public string Name;

			public DocumentSize()
			{
				X = 0.0;
				Y = 0.0;
				Name = "";
			}

			public void Copy(DocumentSize copy)
			{
				X = copy.X;
				Y = copy.Y;
				Name = copy.Name;
			}
		}

		/// <summary>
		/// The only record class here without a Copy method. It pairs a Name with a ShowName, and
		/// both start empty.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;

			public string ShowName;

			public MainDatabaseTables()
			{
				string empty = string.Empty;
				Name = empty;
				ShowName = empty;
			}
		}

		/// <summary>
		/// The five permission fields are shorts, not the UserAccess enum, and all start at 0. The
		/// three feature flags start false, so a new user has no rights until values are copied in.
		/// </summary>
		private class Users
		{
			public string Name;

			public string Password;

			public short Administrator;

			public short Customer;

			public short Product;

			public short Order;

			public short Bill;

			public bool Print;

			public bool Settings;

			public bool Backup;

			public Users()
			{
				string empty = string.Empty;
				Name = empty;
				Password = empty;
				Administrator = 0;
				Customer = 0;
				Product = 0;
				Order = 0;
				Bill = 0;
				Print = false;
				Settings = false;
				Backup = false;
			}

			/// <summary>
			/// Assigns all ten fields. Customer is set before Administrator here, but each
			/// assignment stands alone, so the order does not change the result.
			/// </summary>
			public void Copy(Users copy)
			{
				Name = copy.Name;
				Password = copy.Password;
				Customer = copy.Customer;
				Administrator = copy.Administrator;
				Product = copy.Product;
				Order = copy.Order;
				Bill = copy.Bill;
				Print = copy.Print;
				Settings = copy.Settings;
				Backup = copy.Backup;
			}
		}

		/// <summary>
		/// The constructor leaves every access field at UserAccess.None and every flag false. Each
		/// MaxSearchResults field starts at 1, not 0, so a fresh user's searches are capped at one
		/// result rather than none. The Log flags from LogSelect to LogMultiDelete use the same
		/// names as SqlTransactionType's Select through MultiDelete.
		/// </summary>
		private class Users2
		{
			public string UserName;

			public string FullName;

			public string Password;

			public bool Admin;

			public short PasswordCriteria;

			public UserAccess CustomerRead;

			public UserAccess CustomerSaveNew;

			public UserAccess CustomerSaveChanges;

			public UserAccess CustomerDelete;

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

			public bool Print;

			public bool Settings;

			public bool Backup;

			public bool BackupRemote;

			public bool PrintTemplate;

			public bool MassUpdate;

			public bool Export;

			public bool Email;

			public bool ChangePassword;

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

			public Users2()
			{
				string empty = string.Empty;
				UserName = empty;
				FullName = empty;
				Password = empty;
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
			/// Copies all 72 fields one by one. A field added to Users2 has to be added here too,
			/// or Copy will keep its old value.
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

		/// <summary>
		/// Focuses the box and selects its text, then clears it only when the font is italic. The
		/// clearing branch switches the font to Regular, so it runs once. After that, later entries
		/// keep the typed text and only select it, so typing replaces it.
		/// </summary>
		private void textBoxSearch_Enter(object sender, EventArgs e)
		{
			bool italic = true;
			textBoxSearch.Focus();
			textBoxSearch.SelectAll();
			if (textBoxSearch.Font.Italic == italic)
			{
				// Builds a new Font from the current one with the Regular style. Resetting the
				// style this way is what stops the clearing branch from running again on the next
				// Enter.
				textBoxSearch.Font = new Font(textBoxSearch.Font, FontStyle.Regular);
				Color foreColor = Color.Black;
				((TextBoxBase)textBoxSearch).ForeColor = foreColor;
				// The text is cleared after SelectAll. The selection made just above therefore
				// covers empty text once this branch has run.
				textBoxSearch.Text = "";
			}
		}

		/// <summary>
		/// Disposal runs DisposeComponents, then the base form, then timerWait. Each later step sits in a finally,
		/// so a throw from an earlier step still lets the later ones run. If more than one step
		/// throws, the caller sees only the last exception.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeComponents();
				}
				finally
				{
					try
					{
						base.Dispose(true);
					}
					finally
					{
						((IDisposable)timerWait).Dispose();
					}
				}
			}
			else
			{
				// On the finalizer path only the base is called. DisposeComponents and timerWait are left alone,
				// because other managed objects must not be touched from a finalizer.
				base.Dispose(false);
			}
		}
	}
}
