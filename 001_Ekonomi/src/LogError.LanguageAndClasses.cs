/*
 * Supplies the error log window's visible texts in five languages, lets the user wipe the stored
 * log after a confirmation, and declares a set of nested record classes and two enums.
 * SetSelectedLanguage rewrites every caption from the code it is given, while buttonClear_Click
 * picks its question from the form's selectedLanguage field, so both need the same code to show
 * one language. Clearing deletes ErrorLog.bin under binDirectory first, and only empties the list
 * when that succeeds. All record classes except MainDatabaseTables pair a constructor that sets
 * defaults with a Copy method that overwrites every field from another instance.
 */
using System;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Net.Mail;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.Win32;

namespace Ekonomi
{
	public partial class LogError : Form
	{
		/// <summary>
		/// Overwrites the three column headers, the two labels, both buttons and the window caption
		/// from a language code. The code is compared exactly and case-sensitively, so "EN", an
		/// unknown code or null all land in the final branch. The parameter hides the form's
		/// selectedLanguage field of the same name and is not stored here, so the question in
		/// buttonClear_Click follows that field rather than this argument.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			if (selectedLanguage == "en")
			{
				columnHeader1.Text = "Date / Time";
				columnHeader2.Text = "Title";
				columnHeader3.Text = "Error message";
				labelDate.Text = "Time";
				labelTitle.Text = "Title";
				buttonClose.Text = "Close";
				buttonClear.Text = "Clear";
				this.Text = "Error log";
			}
			else if (selectedLanguage == "no")
			{
				columnHeader1.Text = "Dato / Tid";
				columnHeader2.Text = "Titel";
				columnHeader3.Text = "Feilmelding";
				labelDate.Text = "Tid";
				labelTitle.Text = "Titel";
				buttonClose.Text = "Lukk";
				buttonClear.Text = "Tøm";
				this.Text = "Feillogg";
			}
			else if (selectedLanguage == "de")
			{
				columnHeader1.Text = "Dato / Tid";
				columnHeader2.Text = "Titel";
				columnHeader3.Text = "Fejlmeddelelse";
				labelDate.Text = "Tid";
				labelTitle.Text = "Titel";
				buttonClose.Text = "Lukk";
				buttonClear.Text = "Tøm";
				this.Text = "Fejllog";
			}
			else if (selectedLanguage == "fi")
			{
				columnHeader1.Text = "Treffiaika";
				columnHeader2.Text = "Titel";
				columnHeader3.Text = "Virheviesti";
				labelDate.Text = "Tid";
				labelTitle.Text = "Titel";
				buttonClose.Text = "Kiinni";
				buttonClear.Text = "Tyhjentää";
				this.Text = "Fellogg";
			}
			else // sv
			{
				// Fallback branch: any code other than the four matched above gets these texts,
				// which makes this the default language of the window.
				columnHeader1.Text = "Datum / Tid";
				columnHeader2.Text = "Titel";
				columnHeader3.Text = "Felmeddelande";
				labelDate.Text = "Tid";
				labelTitle.Text = "Titel";
				buttonClose.Text = "Stäng";
				buttonClear.Text = "Rensa";
				this.Text = "Fellogg";
			}
		}

		/// <summary>
		/// Asks for confirmation in the current language, then deletes the stored error log file
		/// and resets the on-screen log. Answering No leaves both the file and the list untouched.
		/// </summary>
		private void buttonClear_Click(object sender, EventArgs e)
		{
			string              strQuestionTitle;

			// Same exact string comparison as SetSelectedLanguage, but against the
			// selectedLanguage field; every unmatched value, null included, gets the last
			// question.
			if(selectedLanguage == "en") // English
			{
				strQuestionTitle = "All saved error messages will be permanently deleted. Do you want to continue?";
			}
			else if(selectedLanguage == "no") // Norwegian
			{
				strQuestionTitle = "Alle lagrede feilmeldinger blir slettet permanent. Vil du fortsette?";
			}
			else if(selectedLanguage == "de")
			{
				strQuestionTitle = "Alle gemte fejlmeddelelser slettes permanent. Vil du fortsætte";
			}
			else if(selectedLanguage == "fi") // Finnish
			{
				strQuestionTitle = "Kaikki tallennetut virheilmoitukset poistetaan pysyvästi. Haluatko jatkaa?";
			}
			else // Swedish
			{
				strQuestionTitle = "Alla sparade felmeddelanden kommer att raderas permanent. Vill du fortsätta?";
			}

			// The dialog is owned by this form, its caption comes from GetMessageTitle given the
			// question text, and only an explicit Yes goes on to delete anything.
			if(MessageBox.Show(this, strQuestionTitle, GetMessageTitle(strQuestionTitle), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				//Delete ErrorLog.bin
				try
				{
					// The path is joined by plain concatenation, so binDirectory has to end with a
					// directory separator. File.Delete does not throw when the file is already
					// gone, so clearing an empty log still reaches the reset below; a missing
					// directory, a file in use or denied access throws instead.
					File.Delete(binDirectory + "ErrorLog.bin");
				}
				catch(Exception ex)
				{
					// On failure the error is shown and the method returns before touching the
					// list, so the screen keeps showing entries that still exist on disk.
					MessageBox.Show(ex.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// Only reached after the delete succeeded, so the list is emptied exactly when the
				// file is gone and the two stay in step.
				ClearTextBoxes();

				listViewLogList.Items.Clear();
			}

		}

		/// <summary>
		/// Pairs Name with ShowName, both starting as empty strings; unlike the other record
		/// classes here it has no Copy method.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;
			public string ShowName;

			public MainDatabaseTables()
			{
				string strEmpty = "";
				
				Name = strEmpty;
				ShowName = strEmpty;
			}
		}

		/// <summary>
		/// Holds an X and Y value with a Name, all zero or empty until set.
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
			/// Overwrites this instance's three fields from copy; afterwards the two objects are
			/// independent because doubles are values and strings are immutable. A null argument
			/// throws NullReferenceException.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				X = copy.X;
				Y = copy.Y;
				Name = copy.Name;
			}
		}

		/// <summary>
		/// A user record with short values for Administrator and four further areas plus booleans
		/// for Print, Settings and Backup, all starting at zero or false.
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
				string strEmpty = "";

				Name = strEmpty;
				Password = strEmpty;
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
			/// Field-by-field assignment; a field added to the class must also be added here and in
			/// the constructor, or copies keep their old value for it without any error.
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
		/// A wider user record covering ten areas, each with Read, SaveNew, SaveChanges and Delete
		/// levels as UserAccess, a MaxSearchResults count for six of those areas, and boolean
		/// switches for features and for the Log flags.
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

			/// <summary>
			/// A new instance grants nothing: Admin false, every access level None and every
			/// boolean switch false.
			/// </summary>
			public Users2()
			{
				string strEmpty = "";

				UserName = strEmpty;
				FullName = strEmpty;
				Password = strEmpty;
				Admin = false;
				PasswordCriteria = 0;
				CustomerRead = UserAccess.None;
				CustomerSaveNew = UserAccess.None;
				CustomerSaveChanges = UserAccess.None;
				CustomerDelete = UserAccess.None;
				// The search limits start at 1 rather than 0, and the same default is used for all
				// six limit fields.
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
			/// Copies all fields in declaration order, grouped by area; because every field is a
			/// value type or an immutable string, later edits to the source do not show up in this
			/// copy.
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
		/// Pairs a short day count with a Name, starting at 0 and empty.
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
		/// Name with Abbreviation, both empty until set; Copy overwrites both from another
		/// instance.
		/// </summary>
		private class Units
		{
			public string Name;
			public string Abbreviation;

			public Units()
			{
				string strEmpty = "";

				Name = strEmpty;
				Abbreviation = strEmpty;
			}

			public void Copy(Units copy)
			{
				Name = copy.Name;
				Abbreviation = copy.Abbreviation;
			}
		}

		/// <summary>
		/// Formatting and rounding settings for one currency; declared public, unlike the other
		/// nested classes here, so code outside this form can hold instances.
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
			/// Defaults give an unnamed currency with Decimals 2, Round 1, Suffix and
			/// UseAbbreviation true, and a single space as StringDivider while Divider itself is
			/// off; Ignore and Redebit start at 0.
			/// </summary>
			public Currencies()
			{
				string strEmpty = "";

				International = strEmpty;
				Name = strEmpty;
				Abbreviation = strEmpty;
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
			/// Overwrites all fifteen fields from copy, so a copy matches its source exactly,
			/// including the Default flag.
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
		/// Name with a float Percentage, 0 by default; a float keeps about seven significant
		/// digits, so a percentage with many decimals is stored rounded.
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
		/// Holds a single Name, empty by default; Copy overwrites it from another instance.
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
		/// Connection settings for one database; new instances default to WindowsAuthentication,
		/// IntegratedSecurity, UserInstance and UseUserForSQLAuth all true and a ConnectTimeOut of
		/// 30.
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
				string strEmpty = "";

				Name = strEmpty;
				FileName = strEmpty;
				DataSource = strEmpty;
				WindowsAuthentication = true;
				Username = strEmpty;
				Password = strEmpty;
				IntegratedSecurity = true;
				UserInstance = true;
				ConnectTimeOut = 30;
				UseUserForSQLAuth = true;
			}

			/// <summary>
			/// Copies all ten fields, including Username and Password, so a copy carries the same
			/// credentials as its source.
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
		/// Name with Currency, both strings and empty by default.
		/// </summary>
		private class Countries
		{
			public string Name;
			public string Currency;

			public Countries()
			{
				string strEmpty = "";

				Name = strEmpty;
				Currency = strEmpty;
			}

			public void Copy(Countries copy)
			{
				Name = copy.Name;
				Currency = copy.Currency;
			}
		}

		/// <summary>
		/// A backup job with Name, Folder, short Frequency and Message values, three include flags
		/// and a DatabaseNumber; a new job includes nothing and every number is 0.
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
				string strEmpty = "";

				Name = strEmpty;
				Folder = strEmpty;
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
		/// Holds a single Name, empty by default, with Copy overwriting it.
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
		/// Holds one float Percent, 0 by default, with Copy overwriting it.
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
		/// Short-backed operation kinds numbered 0 to 10; the explicit values keep each number
		/// fixed if members are reordered, and a cast from any other short still compiles and
		/// yields an unnamed value.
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
		/// Three access levels stored as short, with None as 0, the level Users2 starts from;
		/// casting a short outside 0 to 2 gives an unnamed value rather than an error.
		/// </summary>
		public enum UserAccess : short
		{
			None = 0,
			Limited = 1,
			Full = 2
		}
	}
}
