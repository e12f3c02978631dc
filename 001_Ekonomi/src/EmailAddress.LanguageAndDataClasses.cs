/*
 * Holds the language handling, disposal and nested data types of the EmailAddress form.
 * SetSelectedLanguage picks one of four sets of caption strings from a short language code and
 * writes them onto the form's controls. Dispose releases the form's own resources, then the base
 * form, then the wait timer, each step guarded so that a failure does not skip the later ones. The
 * nested classes are plain field holders whose constructors set defaults and whose Copy methods
 * overwrite every field from another instance. StreamString reads and writes UTF-16 strings on a
 * stream behind a two-byte, high-byte-first length prefix, and the enums give short-backed codes
 * for list selection, SQL operation kind and access level.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Data;
using System.Runtime.ExceptionServices;
using System.Security;

namespace Ekonomi
{
    public partial class EmailAddress : System.Windows.Forms.Form
    {
		/// <summary>
		/// Sets every visible caption on the form, including column headers, the context menu items
		/// and the window title, from the language code. The comparison is exact and
		/// case-sensitive, so "EN", "en-US" or null all fall to the final branch. Each branch
		/// assigns the same controls, so a control added to the form needs a caption in all four
		/// branches or it keeps whatever text it had before.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{

			// Branch for the code "en"; the strings here are English.
			if (selectedLanguage == "en")
			{

				groupBoxSearch.Text = "Search";
				labelCompany.Text = "Company";
				buttonSearch.Text = "Search";
				labelCustomerGroup.Text = "Customer group";
				labelCustomer.Text = "Customer";
				groupBoxCustomer.Text = "Customers";
				buttonCustomerCc.Text = "CC >>";
				buttonCustomerTo.Text = "To >>";
				buttonCustomerBcc.Text = "BCC >>";
				labelEmail.Text = "E-mail address";
				columnHeader1.Text = "Customer number";
				columnHeader2.Text = "Name";
				columnHeader3.Text = "Organisation number";
				groupBoxEmail.Text = "E-mail addresses";
				buttonEmailCc.Text = "CC >>";
				buttonEmailTo.Text = "To >>";
				buttonEmailBcc.Text = "BCC >>";
				columnHeader4.Text = "Name";
				columnHeader5.Text = "E-mail";
				ToolStripMenuItemClear.Text = "Clear";
				ToolStripMenuItemSelectAll.Text = "Select all";
				labelTo.Text = "To";
				groupBoxMain.Text = "E-mail";
				labelBcc.Text = "BCC";
				labelCc.Text = "Copy";
				buttonOK.Text = "OK";
				buttonCancel.Text = "Cancel";
				// Text with no control prefix is the form's own title bar caption.
				Text = "E-mail addresses";

			}
            else if (selectedLanguage == "no")
            {

                groupBoxSearch.Text = "Søk";
				labelCompany.Text = "Bedrift";
				buttonSearch.Text = "Søk";
				labelCustomerGroup.Text = "Kundegruppe";
				labelCustomer.Text = "Kunde";
				groupBoxCustomer.Text = "Kunder";
				buttonCustomerCc.Text = "Kopi >>";
				buttonCustomerTo.Text = "Til >>";
				buttonCustomerBcc.Text = "Blindkopi >>";
				labelEmail.Text = "E-postadresse";
				columnHeader1.Text = "Kundenummer";
				columnHeader2.Text = "Navn";
				columnHeader3.Text = "Organisasjonsnummer";
				groupBoxEmail.Text = "E-postadresser";
				buttonEmailCc.Text = "Kopi >>";
				buttonEmailTo.Text = "Til >>";
				buttonEmailBcc.Text = "Blindkopi >>";
				columnHeader4.Text = "Navn";
				columnHeader5.Text = "E-post";
				ToolStripMenuItemClear.Text = "Tøm";
				ToolStripMenuItemSelectAll.Text = "Velg alle";
				labelTo.Text = "Til";
				groupBoxMain.Text = "E-post";
				labelBcc.Text = "Blindkopi";
				labelCc.Text = "Kopi";
				buttonOK.Text = "OK";
				buttonCancel.Text = "Avbryt";
				Text = "E-postadresser";

			}
            else if (selectedLanguage == "de")
            {

                groupBoxSearch.Text = "Søg";
				labelCompany.Text = "Selskab";
				buttonSearch.Text = "Søg";
				labelCustomerGroup.Text = "Kundegruppe";
				labelCustomer.Text = "Kunde";
				groupBoxCustomer.Text = "Kunder";
				buttonCustomerCc.Text = "Kopi >>";
				buttonCustomerTo.Text = "Til >>";
				buttonCustomerBcc.Text = "Blindkopi >>";
				labelEmail.Text = "E-mailadresse";
				columnHeader1.Text = "kundenummer";
				columnHeader2.Text = "Navn";
				columnHeader3.Text = "Organisationsnummer";
				groupBoxEmail.Text = "E-mailadresser";
				buttonEmailCc.Text = "Kopi >>";
				buttonEmailTo.Text = "Til >>";
				buttonEmailBcc.Text = "Blindkopi >>";
				columnHeader4.Text = "Navn";
				columnHeader5.Text = "E-mail";
				ToolStripMenuItemClear.Text = "Tøm";
				ToolStripMenuItemSelectAll.Text = "Vælg alle";
				labelTo.Text = "Til";
				groupBoxMain.Text = "E-mail";
				labelBcc.Text = "Blindkopi";
				labelCc.Text = "Kopi";
				buttonOK.Text = "OK";
				buttonCancel.Text = "Afbryd";
				Text = "E-mailadresser";

			}
			else
			{

                // Fallback for any code not matched above, including null and an empty string, so
                // the form always receives a full set of captions.
                groupBoxSearch.Text = "Sök";
				labelCompany.Text = "Företag";
				buttonSearch.Text = "Sök";
				labelCustomerGroup.Text = "Kundgrupp";
				labelCustomer.Text = "Kund";
				groupBoxCustomer.Text = "Kunder";
				buttonCustomerCc.Text = "Kopia >>";
				buttonCustomerTo.Text = "Till >>";
				buttonCustomerBcc.Text = "Hemlig kopia >>";
				labelEmail.Text = "E-postadress";
				columnHeader1.Text = "Kundnummer";
				columnHeader2.Text = "Namn";
				columnHeader3.Text = "Organisationsnummer";
				groupBoxEmail.Text = "E-postadresser";
				buttonEmailCc.Text = "Kopia >>";
				buttonEmailTo.Text = "Till >>";
				buttonEmailBcc.Text = "Hemlig kopia >>";
				columnHeader4.Text = "Namn";
				columnHeader5.Text = "E-post";
				ToolStripMenuItemClear.Text = "Rensa";
				ToolStripMenuItemSelectAll.Text = "Välj alla";
				labelTo.Text = "Till";
				groupBoxMain.Text = "E-post";
				labelBcc.Text = "Hemlig kopia";
				labelCc.Text = "Kopia";
				buttonOK.Text = "OK";
				buttonCancel.Text = "Avbryt";
				Text = "E-postadresser";
            }
        }
        /// <summary>
        /// The attribute lets catch blocks in this method see corrupted-state exceptions under the
        /// .NET Framework; the method itself only uses finally blocks.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// Managed cleanup runs only on an explicit Dispose call; when called from a finalizer,
			// only the base class's cleanup with false is run.
			if (disposing)
			{
				// ReleaseResources runs before the base form is disposed, so it can still use the
				// form's controls and fields while they are intact.
				try
				{
                    ReleaseResources();
				}
				finally
				{
					// Nested finally blocks keep the chain going: if ReleaseResources throws, the
					// base form is still disposed, and if that throws too, timerWait is still
					// disposed, with the first exception still propagating.
					try
					{
						base.Dispose(true);
					}
					finally
					{
						timerWait.Dispose();
					}
                }
			}
			else
			{
				base.Dispose(false);
			}
		}
		/// <summary>
		/// Pairs an internal table name with the name shown to the user; both start as empty
		/// strings, never null.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;
            public string ShowName;
			public MainDatabaseTables()
			{
				string empty = "";
				Name = empty;
                ShowName = empty;
            }
		}
		/// <summary>
		/// Holds a named pair of X and Y doubles, starting at 0.0, 0.0 with an empty name.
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
			/// <summary>
			/// Overwrites all three fields from another instance; strings are immutable, so sharing
			/// their references cannot link the two objects. A null argument throws
			/// NullReferenceException on its first field read.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				X = copy.X;
				Y = copy.Y;
				Name = copy.Name;
			}
		}
		/// <summary>
		/// User record with short permission levels per area and boolean flags; a new instance has
		/// empty strings, every level 0 and every flag false.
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
				string empty = "";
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
			/// Copies all ten fields, so after the call this instance matches the argument field
			/// for field, password included.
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
		/// Richer user record: for each area it holds separate access levels for read, save new,
		/// save changes and delete, plus a result limit for some areas, followed by feature flags
		/// and flags named after logged operation kinds.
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
			/// Defaults deny everything: no admin, every access level UserAccess.None, every flag
			/// false. Each MaxSearchResults field starts at 1, not 0.
			/// </summary>
			public Users2()
			{
				string empty = "";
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
			/// Copies every field declared in the class; any field added to Users2 must also be
			/// added here, or copies will keep that field's constructor default.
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
		/// Payment term pairing a day count with a name; a new instance is 0 days with an empty
		/// name.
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
			/// Field-by-field copy of both values from the argument.
			/// </summary>
			public void Copy(Terms copy)
			{
				Days = copy.Days;
				Name = copy.Name;
			}
		}
		/// <summary>
		/// A unit with a full name and an abbreviation, both starting as empty strings.
		/// </summary>
		private class Units
		{
			public string Name;
			public string Abbreviation;
			public Units()
			{
				string empty = "";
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
		/// Currency formatting settings; unlike most nested classes here it is public.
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
			/// Defaults: symbol after the amount (Suffix true), 2 decimals, rounding step 1.0 with
			/// neither RoundUp nor RoundDown set, no divider but a single space ready in
			/// StringDivider, the abbreviation used instead of the international code, and Ignore
			/// and Redebit at 0.0.
			/// </summary>
			public Currencies()
			{
				string empty = "";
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
			/// Copies all fifteen fields, Default included, so a copy also carries over whether the
			/// source was marked as the default currency.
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
		/// A named VAT rate held as a float percentage, starting at 0.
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
        /// A price group identified by name only.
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
        /// Settings for one database connection: a display name, a file name and data source,
        /// authentication choices, credentials and a timeout.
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
			/// A new connection starts with Windows authentication, integrated security and a user
			/// instance all enabled, a 30 second connect timeout, and empty name, file, source and
			/// credentials.
			/// </summary>
			public DatabaseConnections()
			{

				string empty = "";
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
			/// Copies every setting, stored password included, from the argument.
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
		/// A country with the currency name it is linked to; both start empty.
		/// </summary>
		private class Countries
		{
			public string Name;
			public string Currency;
			public Countries()
			{
				string empty = "";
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
		/// Backup job settings: target folder, short codes for frequency and message, flags for
		/// what to include, and a database number.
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
			/// A new job has empty name and folder, frequency, message and database number 0, and
			/// includes nothing.
			/// </summary>
			public Backups()
			{
				string empty = "";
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
			/// Copies all nine fields from the argument.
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
        /// A title, held as a single name string.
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
        /// A single discount percentage held as a float, starting at 0.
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
        /// Frames strings on a stream as a two-byte length followed by UTF-16 bytes; reader and
        /// writer must both use this class's format for the lengths to line up.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            /// <summary>
            /// UnicodeEncoding with its default constructor is UTF-16 little-endian, so each
            /// character in the basic plane takes two bytes.
            /// </summary>
            public UnicodeEncoding streamEncoding;
            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new UnicodeEncoding();
            }
            /// <summary>
            /// Reads the two-byte prefix high byte first, then loops because one Read call may
            /// return fewer bytes than asked. Example: prefix bytes 0x00 0x06 give a length of 6,
            /// and those 6 bytes decode to a 3-character string.
            /// </summary>
            public string ReadString()
            {
                int len = 0;

                // First byte is the high byte: a byte of 1 contributes 256, so bytes 0x01 0x02
                // give a length of 258.
                len = ioStream.ReadByte() * 256;
                len = len + ioStream.ReadByte();
                var inBuffer = new byte[len];
                int offset = 0, read;
                // Stops when the buffer is full or Read returns 0 at end of stream; in the second
                // case the rest of the buffer stays zero and is decoded as well.
                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }

                return streamEncoding.GetString(inBuffer);
            }
            /// <summary>
            /// Encodes the string, writes the length prefix and the bytes, and flushes so the other
            /// end of the stream can read the message at once.
            /// </summary>
            public int WriteString(string outString)
            {
                int len;
                var outBuffer = streamEncoding.GetBytes(outString);
                len = outBuffer.Length;
                // The two-byte prefix cannot hold more than 65535, so longer output is cut to that
                // many bytes.
                if (len > UInt16.MaxValue)
                {
                    len = (int) UInt16.MaxValue;
                }
                // High byte first, matching ReadString: a length of 300 is written as 1 (300 /
                // 256) and 44 (300 & 255).
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)(len & 255));
                ioStream.Write(outBuffer, 0, len);
                ioStream.Flush();

                // Returns the full encoded length plus the two prefix bytes, taken from the buffer
                // rather than the clamped count; for "abc" that is 6 + 2 = 8.
                return outBuffer.Length + 2;
            }
        }
        /// <summary>
        /// Short-backed code for which list view is selected: none, the customer list or the e-mail
        /// list.
        /// </summary>
        private enum SelectedListView : short
        {
            None = 0,
            Customer = 1,
            Email = 2
        }
        /// <summary>
        /// Short-backed code for the kind of SQL operation, with single and multi variants of
        /// select, update, insert and delete plus select combined with export or print; None is 0.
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
        /// Access level stored in the Users2 permission fields, ordered None 0, Limited 1, Full 2.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }
    }
}
