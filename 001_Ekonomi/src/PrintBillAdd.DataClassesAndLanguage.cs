/*
 * Defines the nested data types and a few handlers of the PrintBillAdd form. Small enums track the
 * current action, document type, selected list view, SQL transaction kind and user access level.
 * Plain record classes for users, terms, units, currencies, VAT rates, price groups, database
 * connections, countries, backups, titles and discounts each set defaults in a constructor and
 * have a Copy method that overwrites their fields from another instance. StreamString reads and
 * writes length-prefixed UTF-16 strings on a stream, and the remaining methods handle disposal,
 * customer search, the bill date range and on-screen captions for the chosen language.
 */
using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class PrintBillAdd : Form
	{
		/// <summary>
		/// Backed by short with None = 0, which is also the value an unassigned field of this type
		/// holds, so no action is in progress until buttonSearchCustomer_Click sets CustomerSearch.
		/// </summary>
		private enum Action : short
		{
			None = 0,
			CustomerSearch = 1
		}

		/// <summary>
		/// Each member carries an explicit short value from 0 to 7; None = 0 is what an unassigned
		/// field of this type reads as.
		/// </summary>
		private enum DocumentType : short
		{
			None = 0,
			Bill = 1,
			BillRemind = 2,
			CreditBill = 3,
			DocumentCancel = 4,
			DocumentAgreement = 5,
			DocumentCustomer = 6,
			Offer = 7
		}

		/// <summary>
		/// Explicit values 0 to 2, with None = 0 as the default of an unassigned field.
		/// </summary>
		private enum SelectedListView : short
		{
			None = 0,
			Search = 1,
			Print = 2
		}

		/// <summary>
		/// Single-row kinds and their Multi counterparts have adjacent values, for example Select =
		/// 1 and MultiSelect = 2, and the two combined kinds come last at 9 and 10.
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
		/// Members get implicit values None = 0, Limited = 1, Full = 2; it is the only public enum
		/// here and types every access field of Users2.
		/// </summary>
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}

		/// <summary>
		/// Two display strings per table; the constructor's chained assignment sets both ShowName
		/// and Name to "".
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;

			public string ShowName;

			public MainDatabaseTables()
			{
				var name = (ShowName = "");
				Name = name;
			}
		}

		/// <summary>
		/// A named size with X and Y as doubles; a new instance starts at 0.0 by 0.0 with an empty
		/// name.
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
			/// Overwrites this instance field by field from copy, so the two stay separate objects
			/// afterwards; passing null throws NullReferenceException on the first field read.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				X = copy.X;
				Y = copy.Y;
				Name = copy.Name;
			}
		}

		/// <summary>
		/// Holds a user with short-valued permission fields and bool feature flags; every field
		/// starts empty, zero or false.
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
				string name;
				// The chained assignment gives both name and password the same empty string before
				// they are stored.
				var password = (name = "");
				Name = name;
				Password = password;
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
			/// Copies every field; Customer is assigned before Administrator, unlike the
			/// declaration order, which changes nothing because the assignments are independent.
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
		/// Holds a user with four UserAccess levels (Read, SaveNew, SaveChanges, Delete) for each
		/// area, an int search result limit for Customer, Order, Bill, Payment, Document and Offer,
		/// bool feature flags, and Log flags named after the SqlTransactionType kinds plus export,
		/// print and email.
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
				string name;
				// UserName, FullName and Password all receive the same empty string through the
				// chained assignment.
				var password = (name = "");
				UserName = name;
				FullName = name;
				Password = password;
				Admin = false;
				PasswordCriteria = 0;
				CustomerRead = UserAccess.None;
				CustomerSaveNew = UserAccess.None;
				CustomerSaveChanges = UserAccess.None;
				CustomerDelete = UserAccess.None;
				// Search result limits start at 1 rather than 0, while every access level starts
				// at None and every flag at false.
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
			/// Copies each field listed in the constructor, so a new field added to the class must
			/// be added here too or copies will keep its default.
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
		/// A payment term pairing a day count with a name; both start at zero and empty.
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
		/// A unit with a name and abbreviation; the chained assignment sets both to "".
		/// </summary>
		private class Units
		{
			public string Name;

			public string Abbreviation;

			public Units()
			{
				var abbreviation = (Name = "");
				Abbreviation = abbreviation;
			}

			public void Copy(Units copy)
			{
				Name = copy.Name;
				Abbreviation = copy.Abbreviation;
			}
		}

		/// <summary>
		/// Currency formatting settings; unlike most records here it is public.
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
				string abbreviation;
				// The nested assignment sets International, Abbreviation and Name to the same
				// empty string.
				var name = (abbreviation = (International = ""));
				Name = name;
				Abbreviation = abbreviation;
				// Non-zero defaults: Suffix true, two decimals, Round 1.0, a single-space
				// StringDivider and UseAbbreviation true; all other flags and amounts start false
				// or 0.0.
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
		/// A VAT entry whose Percentage is a float starting at 0.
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
		/// A price group identified only by its name.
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
		/// Connection settings for one database, holding its name, file name, data source,
		/// credentials, auth flags and timeout.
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
				string text;
				// The nested assignment sets Name, DataSource, FileName, Username and, through
				// text, Password to the same empty string.
				var username = (text = (FileName = (DataSource = (Name = ""))));
				Username = username;
				var password = text;
				Password = password;
				// Every bool starts true and ConnectTimeOut starts at 30.
				WindowsAuthentication = true;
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
				Password = copy.Password;
				IntegratedSecurity = copy.IntegratedSecurity;
				UserInstance = copy.UserInstance;
				ConnectTimeOut = copy.ConnectTimeOut;
				UseUserForSQLAuth = copy.UseUserForSQLAuth;
			}
		}

		/// <summary>
		/// A country with its currency kept as a string; both start empty.
		/// </summary>
		private class Countries
		{
			public string Name;

			public string Currency;

			public Countries()
			{
				string name;
				var currency = (name = "");
				Name = name;
				Currency = currency;
			}

			public void Copy(Countries copy)
			{
				Name = copy.Name;
				Currency = copy.Currency;
			}
		}

		/// <summary>
		/// Backup settings with short-valued Frequency, Message and DatabaseNumber, and bools
		/// choosing whether to include database, settings and users; all start empty, zero or
		/// false.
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
				string folder;
				var name = (folder = "");
				Name = name;
				Folder = folder;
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
		/// A title entry holding only its name.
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
		/// A standard discount holding a single float percentage, starting at 0.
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
		/// Sends and receives strings over a stream as a two-byte length header followed by UTF-16
		/// bytes from UnicodeEncoding, so both ends must use this class to agree on the format.
		/// </summary>
		public class StreamString
		{
			public Stream ioStream;

			public UnicodeEncoding streamEncoding;

			public StreamString(Stream ioStream)
			{
				this.ioStream = ioStream;
				streamEncoding = new UnicodeEncoding();
			}

			/// <summary>
			/// Reads the header as high byte then low byte, then fills a buffer of exactly that
			/// size and decodes it; a header of 0 yields an empty string.
			/// </summary>
			public string ReadString()
			{
				// For header bytes 0x01 and 0x2C this gives 1 * 256 + 44 = 300 bytes, that is 150
				// UTF-16 characters.
				int num = ioStream.ReadByte() * 256;
				num = ioStream.ReadByte() + num;
				var array = new byte[num];
				int offset = 0, read;
				// Stream.Read may return fewer bytes than requested, so the loop keeps reading at
				// the advancing offset until the buffer is full or Read returns 0.
				while (offset < num && (read = ioStream.Read(array, offset, num - offset)) > 0)
				{
					offset += read;
				}
				return streamEncoding.GetString(array);
			}

			/// <summary>
			/// Encodes the string as UTF-16, writes the length header and payload, flushes, and
			/// returns the full encoded length plus the two header bytes.
			/// </summary>
			public int WriteString(string outString)
			{
				int num = streamEncoding.GetBytes(outString).Length;
				// The header holds at most 65535, so a longer payload is cut: 40000 characters
				// encode to 80000 bytes, but only 65535 are written.
				num = ((num <= 65535) ? num : 65535);
				byte[] bytes = streamEncoding.GetBytes(outString);
				// High byte first, then the low byte through the cast's truncation; for 300 bytes
				// that is 1 and then 44, matching what ReadString expects.
				ioStream.WriteByte((byte)(num / 256));
				ioStream.WriteByte((byte)num);
				ioStream.Write(bytes, 0, num);
				// Flushing pushes the message through at once, so a reader on the other end can
				// read it without waiting for more writes.
				ioStream.Flush();
				return bytes.Length + 2;
			}
		}

		/// <summary>
		/// On the disposing path the nested finally blocks make each later step run even if an
		/// earlier one throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Order is DisposeManagedResources, then the base form's Dispose(true), then
					// timerWait; timerWait is disposed last, even if either earlier call fails.
					DisposeManagedResources();
				}
				finally
				{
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
				// On the finalizer path only the base class is called, so neither
				// DisposeManagedResources nor timerWait is touched.
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Records the customer search as the current action before showing CustomerSearchForm.
		/// </summary>
		private void buttonSearchCustomer_Click(object sender, EventArgs e)
		{
			currentAction = Action.CustomerSearch;
			CustomerSearchForm.Visible = true;
		}

		/// <summary>
		/// Makes the end picker's MinDate follow the start picker, so the To date cannot be picked
		/// earlier than the From date.
		/// </summary>
		private void dateTimePickerBillDateFrom_ValueChanged(object sender, EventArgs e)
		{
			var value = dateTimePickerBillDateFrom.Value;
			dateTimePickerBillDateTo.MinDate = value;
		}

		/// <summary>
		/// Sets every caption, column header, menu item and the window title for the code "en",
		/// "no" or "de"; matching is exact and case-sensitive, and any other value uses the last
		/// branch.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			// The ?? "" lets a null code be compared like an empty one, so null also reaches the
			// last branch instead of throwing.
			if ((selectedLanguage ?? "") == "en")
			{
				columnHeader1.Text = "Number";
				columnHeader2.Text = "Date";
				columnHeader3.Text = "Customer number";
				columnHeader7.Text = "Customer name";
				groupBoxSearchResults.Text = "Search Results";
				groupBoxSearch.Text = "Search";
				buttonAdvancedSearch.Text = "Advanced Search";
				buttonSearchCustomer.Text = "Search Customer";
				checkBoxCustomerGroup.Text = "Exclude";
				labelCustomerGroup.Text = "Customer group";
				buttonSearch.Text = "Search";
				checkBoxBilled.Text = "Finalised";
				labelBillDate.Text = "to";
				checkBoxBillDate.Text = "Date from";
				checkBoxBillAll.Text = "Not finalised";
				groupBoxPrint.Text = "Print";
				columnHeader4.Text = "Number";
				columnHeader5.Text = "Date";
				columnHeader6.Text = "Customer number";
				columnHeader8.Text = "Customer name";
				ToolStripMenuItemClear.Text = "Clear";
				ToolStripMenuItemAll.Text = "Select all";
				buttonOK.Text = "OK";
				buttonCancel.Text = "Cancel";
				Text = "Add";
			}
			else if ((selectedLanguage ?? "") == "no")
			{
				columnHeader1.Text = "Nummer";
				columnHeader2.Text = "Dato";
				columnHeader3.Text = "Kundenummer";
				columnHeader7.Text = "Kundenavn";
				groupBoxSearchResults.Text = "Søkresultater";
				groupBoxSearch.Text = "Søk";
				buttonAdvancedSearch.Text = "Avansert søk";
				buttonSearchCustomer.Text = "Søk Kunde";
				checkBoxCustomerGroup.Text = "Ekskludere";
				labelCustomerGroup.Text = "Kundegruppe";
				buttonSearch.Text = "Søk";
				checkBoxBilled.Text = "Fullført";
				labelBillDate.Text = "til";
				checkBoxBillDate.Text = "Dato fra";
				checkBoxBillAll.Text = "Ikke fullført";
				groupBoxPrint.Text = "Skriv ut";
				columnHeader4.Text = "Nummer";
				columnHeader5.Text = "Dato";
				columnHeader6.Text = "Kundenummer";
				columnHeader8.Text = "Kundenavn";
				ToolStripMenuItemClear.Text = "Tøm";
				ToolStripMenuItemAll.Text = "Velg alle";
				buttonOK.Text = "OK";
				buttonCancel.Text = "Avbryt";
				Text = "Legg til";
			}
			else if ((selectedLanguage ?? "") == "de")
			{
				columnHeader1.Text = "Nummer";
				columnHeader2.Text = "Dato";
				columnHeader3.Text = "kundenummer";
				columnHeader7.Text = "Kundenavn";
				groupBoxSearchResults.Text = "Søgresultater";
				groupBoxSearch.Text = "Søg";
				buttonAdvancedSearch.Text = "Avanceret søg";
				buttonSearchCustomer.Text = "Søg Kunde";
				checkBoxCustomerGroup.Text = "Ekskludere";
				labelCustomerGroup.Text = "Kundegruppe";
				buttonSearch.Text = "Søg";
				checkBoxBilled.Text = "Afsluttet";
				labelBillDate.Text = "til";
				checkBoxBillDate.Text = "Dato fra";
				checkBoxBillAll.Text = "Ikke afsluttet";
				groupBoxPrint.Text = "Udskrivning";
				columnHeader4.Text = "Nummer";
				columnHeader5.Text = "Dato";
				columnHeader6.Text = "kundenummer";
				columnHeader8.Text = "Kundenavn";
				ToolStripMenuItemClear.Text = "Tøm";
				ToolStripMenuItemAll.Text = "Vælg alle";
				buttonOK.Text = "OK";
				buttonCancel.Text = "Afbryd";
				Text = "Tilføje";
			}
			else
			{
				// Fallback for every unmatched code, including null and empty; since "EN" does not
				// equal "en", it also falls here.
				columnHeader1.Text = "Nummer";
				columnHeader2.Text = "Datum";
				columnHeader3.Text = "Kundnummer";
				columnHeader7.Text = "Kundnamn";
				groupBoxSearchResults.Text = "Sökresultat";
				groupBoxSearch.Text = "Sök";
				buttonAdvancedSearch.Text = "Avancerat Sök";
				buttonSearchCustomer.Text = "Sök Kund";
				checkBoxCustomerGroup.Text = "Exkludera";
				labelCustomerGroup.Text = "Kundgrupp";
				buttonSearch.Text = "Sök";
				checkBoxBilled.Text = "Slutförda";
				labelBillDate.Text = "till";
				checkBoxBillDate.Text = "Datum från";
				checkBoxBillAll.Text = "Ej slutförda";
				groupBoxPrint.Text = "Skriv ut";
				columnHeader4.Text = "Nummer";
				columnHeader5.Text = "Datum";
				columnHeader6.Text = "Kundnummer";
				columnHeader8.Text = "Kundnamn";
				ToolStripMenuItemClear.Text = "Rensa";
				ToolStripMenuItemAll.Text = "Välj alla";
				buttonOK.Text = "OK";
				buttonCancel.Text = "Avbryt";
				Text = "Lägg till";
			}
		}

		private void buttonAdvancedSearch_Click(object sender, EventArgs e)
		{
		}
	}
}
