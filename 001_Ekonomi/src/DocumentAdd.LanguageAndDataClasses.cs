/*
 * Sets the captions of the document-adding form for a chosen language, sets the order of its
 * disposal, and declares the small data classes and enums nested in that form. SetSelectedLanguage
 * matches the code it is given against three fixed values and writes one of four caption sets onto
 * the form's controls and title. Dispose chains its cleanup through nested finally blocks, so each
 * step still runs when an earlier one throws. All but one of the nested classes pair a constructor
 * that sets defaults with a Copy method that overwrites the fields from another instance.
 */
using System.Windows.Forms;

namespace Ekonomi
{
	/// <summary>
	/// DocumentAdd.
	/// </summary>
	public partial class DocumentAdd : Form
	{
		/// <summary>
		/// SetSelectedLanguage.
		/// </summary>
		/// <param name="selectedLanguage">selectedLanguage string.</param>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			// The match is exact and case-sensitive, so a code such as "EN" or " en" misses every
			// named branch. Each branch sets the same thirteen captions. A control added to the
			// form needs a line in all four branches, or it keeps whatever text it had before in
			// the languages that lack one.
			if (selectedLanguage == "en")
			{
				labelDate.Text = "Date";
				labelCurrency.Text = "Currency";
				labelTitle.Text = "Title";
				labelText.Text = "Text";
				buttonOK.Text = "OK";
				buttonCancel.Text = "Cancel";
				checkBoxYourReference.Text = "Include your reference from customer data";
				groupBoxOurReference.Text = "Our reference";
				radioButtonOurReferenceCustom.Text = "Custom";
				radioButtonOurReferenceCustomer.Text = "From customer details";
				radioButtonOurReferenceNone.Text = "None";
				buttonTemplate.Text = "Template";
				// The unqualified Text is the form's own caption, shown in its title bar, not a
				// control's label.
				Text = "Add document";
			}
			else if (selectedLanguage == "no")
			{
				labelDate.Text = "Dato";
				labelCurrency.Text = "Valuta";
				labelTitle.Text = "Titel";
				labelText.Text = "Tekst";
				buttonOK.Text = "OK";
				buttonCancel.Text = "Avbryt";
				checkBoxYourReference.Text = "Inkludere deres referanse fra kundedata";
				groupBoxOurReference.Text = "Vår referanse";
				radioButtonOurReferenceCustom.Text = "Egen";
				radioButtonOurReferenceCustomer.Text = "Fra kundeopplysninger";
				radioButtonOurReferenceNone.Text = "Ingen";
				buttonTemplate.Text = "Mal";
				Text = "Legg til dokument";
			}
			else if (selectedLanguage == "de")
			{
				labelDate.Text = "Dato";
				labelCurrency.Text = "Valuta";
				labelTitle.Text = "Titel";
				labelText.Text = "Tekst";
				buttonOK.Text = "OK";
				buttonCancel.Text = "Afbryd";
				checkBoxYourReference.Text = "Inkludere din reference fra kundedata";
				groupBoxOurReference.Text = "Vor reference";
				radioButtonOurReferenceCustom.Text = "Egen";
				radioButtonOurReferenceCustomer.Text = "Fra kundeoplysninger";
				radioButtonOurReferenceNone.Text = "Ingen";
				buttonTemplate.Text = "Skabelon";
				Text = "Tilføj dokument";
			}
			else
			{
				labelDate.Text = "Datum";
				labelCurrency.Text = "Valuta";
				labelTitle.Text = "Titel";
				labelText.Text = "Text";
				buttonOK.Text = "OK";
				buttonCancel.Text = "Avbryt";
				checkBoxYourReference.Text = "Inkludera er referens från kunduppgifter";
				groupBoxOurReference.Text = "Vår referens";
				radioButtonOurReferenceCustom.Text = "Egen";
				radioButtonOurReferenceCustomer.Text = "Från kunduppgifter";
				radioButtonOurReferenceNone.Text = "Ingen";
				buttonTemplate.Text = "Mall";
				Text = "Lägg till dokument";
			}
		}

		/// <summary>
		/// Dispose.
		/// </summary>
		/// <param name="disposing">disposing bool.</param>
		protected override void Dispose(bool disposing)
		{
			// The true path runs from an explicit Dispose call, where managed objects may still be
			// touched. The false path runs from finalization and leaves them alone.
			if (disposing)
			{
				try
				{
					// This runs first so the form's own managed resources are released while the
					// base form is still intact.
					DisposeManagedResources();
				}
				finally
				{
					try
					{
						// Placed in a finally block, so the base form is disposed even when
						// DisposeManagedResources throws. It passes true explicitly, matching the
						// branch already taken.
						base.Dispose(true);
					}
					finally
					{
						// The field is read once into a local so that the null check and the
						// Dispose call act on the same reference. Being in the innermost finally,
						// the timer is disposed even if base.Dispose throws. If more than one step
						// throws, the later exception replaces the earlier one.
						var disposable = timerWait;
						if (disposable != null)
							disposable.Dispose();
					}
				}
			}
			else
			{
				// On the finalizer path only the base class is told to clean up.
				// DisposeManagedResources and the timer are not called here.
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Holds two strings, both set to empty by the constructor. Unlike the other nested classes
		/// it has no Copy method, so a duplicate has to be made by assigning the fields directly.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;
			public string ShowName;

			public MainDatabaseTables()
			{
				var empty = "";
				Name = empty;
				ShowName = empty;
			}
		}

		/// <summary>
		/// X and Y are doubles starting at 0 and Name starts empty. A new instance therefore
		/// describes a nameless size of zero by zero until it is filled or copied into.
		/// </summary>
		private class DocumentSize
		{
			public double X;
			public double Y;
			public string Name;

			public DocumentSize()
			{
				X = 0;
				Y = 0;
				Name = "";
			}

			/// <summary>
			/// Overwrites all three fields from the argument. A null argument throws
			/// NullReferenceException on its first line, before any field changes. The string is
			/// shared by reference, which is harmless because strings are immutable.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				X = copy.X;
				Y = copy.Y;
				Name = copy.Name;
			}
		}

		/// <summary>
		/// The five short fields start at 0 and the three bools at false, so a fresh instance
		/// grants nothing until it is filled in.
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
				var empty = "";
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
			/// Customer is assigned before Administrator here, unlike the declaration order. Every
			/// assignment is independent, so the order does not change the result.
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
		/// Every UserAccess field starts at None and every bool at false. A fresh instance
		/// therefore denies each operation until it is copied into or filled in.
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
				var empty = "";
				UserName = empty;
				FullName = empty;
				Password = empty;
				Admin = false;
				PasswordCriteria = 0;
				CustomerRead = UserAccess.None;
				CustomerSaveNew = UserAccess.None;
				CustomerSaveChanges = UserAccess.None;
				CustomerDelete = UserAccess.None;
				// The search-result limits start at 1, not 0, so a default instance still allows a
				// single result wherever these limits are applied.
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
			/// Copies field by field. The enum, int, short and bool fields are value copies, and
			/// the strings share references. Passing null throws at the first assignment and leaves
			/// this instance unchanged.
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
		/// Days is a short, so it can hold values from -32768 to 32767. It starts at 0 and Name
		/// starts empty.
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
		/// A name paired with a shorter text. Both start empty and Copy replaces both.
		/// </summary>
		private class Units
		{
			public string Name;
			public string Abbreviation;

			public Units()
			{
				var empty = "";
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
		/// Currencies.
		/// </summary>
		public class Currencies
		{
			/// <summary>
			/// Public, unlike most of its sibling classes, so code outside the form can see its
			/// instances. The fields are plain public fields with no validation; for example, a
			/// negative Decimals is stored as given.
			/// </summary>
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
			/// Currencies.
			/// </summary>
			public Currencies()
			{
				var empty = "";
				International = empty;
				Name = empty;
				Abbreviation = empty;
				// The defaults describe two decimals with the symbol placed after the amount.
				// Abbreviation is in use rather than the international code, and a single space is
				// stored as the divider text, while Divider itself is off.
				Suffix = true;
				Decimals = 2;
				Default = false;
				// Round starts at 1 while Ignore and Redebit start at 0. RoundUp and RoundDown
				// both start false, and nothing here stops both from being set true together.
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
			/// Copy.
			/// </summary>
			/// <param name="copy">copy Currencies.</param>
			public void Copy(Currencies copy)
			{
				// Overwrites all fifteen fields, including Default. A copy made from a currency
				// that is flagged as default is flagged the same way.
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
		/// Percentage is a float. Values such as 12.5 are stored in binary floating point, so some
		/// decimal inputs are held only approximately.
		/// </summary>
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

		/// <summary>
		/// A single-name class. Copy just replaces Name.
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
		/// The defaults turn WindowsAuthentication, IntegratedSecurity, UserInstance and
		/// UseUserForSQLAuth on and set ConnectTimeOut to 30. Username and Password start empty,
		/// and Password is a plain string field.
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
				var empty = "";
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
			/// Copies all ten fields, credentials included, so the copied instance holds the same
			/// Password string as the source.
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
		/// Name and Currency are both plain strings that start empty, and Copy replaces both.
		/// </summary>
		private class Countries
		{
			public string Name;
			public string Currency;

			public Countries()
			{
				var empty = "";
				Name = empty;
				Currency = empty;
			}

			public void Copy(Countries copy)
			{
				Name = copy.Name;
				Currency = copy.Currency;
			}
		}

		/// <summary>
		/// All numeric fields start at 0 and all flags at false. A default backup entry therefore
		/// has no folder and selects neither database, settings nor users.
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
				var empty = "";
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
		/// Copy just replaces the single Name string.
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
		/// Percent is a float starting at 0. Copy overwrites it without any range check.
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

		/// <summary>
		/// Each member has an explicit short value from 0 to 10, so adding or reordering members
		/// does not shift the numbers of the existing ones.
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
		/// Public while Users2 is private, so the enum is visible outside the form. Its values rise
		/// from None at 0 to Full at 2. Because None is 0, it is also what default(UserAccess) and
		/// an uninitialized field of this type hold.
		/// </summary>
		public enum UserAccess : short
		{
			None = 0,
			Limited = 1,
			Full = 2
		}
	}
}
