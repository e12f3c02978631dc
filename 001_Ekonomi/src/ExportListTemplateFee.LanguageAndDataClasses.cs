/*
 * Sets the export-list dialog's captions for a chosen language and disposes the form together with
 * its timer. Its nested classes are plain records whose constructors fill every field with a
 * default and whose Copy methods overwrite every field from another instance. StreamString frames
 * strings on a stream as a two-byte length followed by UTF-16 bytes, and the two enums give
 * short-backed codes for transaction kinds and access levels.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Timers;
namespace Ekonomi
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Drawing.Printing;
	using System.IO;
	using System.IO.Compression;
	using System.Management;
	using System.Runtime.CompilerServices;
	using System.Text;
	using System.Windows.Forms;
	using System.Windows.Forms.DataVisualization.Charting;

	public partial class ExportListTemplateFee : Form
	{
        /// <summary>
        /// Matches the code exactly and case-sensitively against "en", "no" and "de", so "EN",
        /// "en-US", an empty string or null all fall through to the last branch. Every branch
        /// assigns the same fifteen captions, the form title included, so switching language twice
        /// leaves no caption from the earlier language behind. A control added to the dialog needs
        /// its text set in all four branches.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                // No layout work is done here, so a longer caption in one language can be cut off
                // if the control has a fixed size.
                this.checkBoxInterest.Text = "Interest";
                this.checkBoxCurrency.Text = "Currency";
                this.checkBoxVat.Text = "VAT (%)";
                this.buttonCancel.Text = "Cancel";
                this.buttonOK.Text = "OK";
                this.checkBoxDescription.Text = "Description";
                this.checkBoxTemplateNumber.Text = "Product number";
                this.checkBoxTemplateName.Text = "Product name";
                this.checkBoxPrice.Text = "Price";
                this.groupBoxFile.Text = "File format";
                this.labelTextType.Text = "Delineate";
                this.label1.Text = "File type";
                this.labelDataType.Text = "Type";
                this.checkBoxBillFee.Text = "Admin. fee";
                this.Text = "Export list";
            }
            else if (selectedLanguage == "no")
            {
                this.checkBoxInterest.Text = "Rente";
                this.checkBoxCurrency.Text = "Valuta";
                this.checkBoxVat.Text = "Moms (%)";
                this.buttonCancel.Text = "Avbryt";
                this.buttonOK.Text = "OK";
                this.checkBoxDescription.Text = "Beskrivelse";
                this.checkBoxTemplateNumber.Text = "Produktnummer";
                this.checkBoxTemplateName.Text = "Produktnavn";
                this.checkBoxPrice.Text = "Pris";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Avgrense";
                this.label1.Text = "Filtype";
                this.labelDataType.Text = "Type";
                this.checkBoxBillFee.Text = "Admin. gebyr";
                this.Text = "Eksporter liste";
            }
            else if (selectedLanguage == "de")
            {
                this.checkBoxInterest.Text = "Rente";
                this.checkBoxCurrency.Text = "Valuta";
                this.checkBoxVat.Text = "Moms (%)";
                this.buttonCancel.Text = "Afbryd";
                this.buttonOK.Text = "OK";
                this.checkBoxDescription.Text = "Beskrivelse";
                this.checkBoxTemplateNumber.Text = "Produktnummer";
                this.checkBoxTemplateName.Text = "Produktnavn";
                this.checkBoxPrice.Text = "Pris";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Afgrænse";
                this.label1.Text = "Filtype";
                this.labelDataType.Text = "Type";
                this.checkBoxBillFee.Text = "Admin. gebyr";
                this.Text = "Eksport liste";
            }
            else
            {
                // This fallback branch also runs for any unknown code, so this text set acts as
                // the default language.
                this.checkBoxInterest.Text = "Ränta";
                this.checkBoxCurrency.Text = "Valuta";
                this.checkBoxVat.Text = "Moms (%)";
                this.buttonCancel.Text = "Avbryt";
                this.buttonOK.Text = "OK";
                this.checkBoxDescription.Text = "Beskrivning";
                this.checkBoxTemplateNumber.Text = "Produktnummer";
                this.checkBoxTemplateName.Text = "Produktnamn";
                this.checkBoxPrice.Text = "Pris";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Avgränsa";
                this.label1.Text = "Filtyp";
                this.labelDataType.Text = "Typ";
                this.checkBoxBillFee.Text = "Aviavgift";
                this.Text = "Exportera lista";
            }
        }
		/// <summary>
		/// With disposing set, disposal runs in this order: components, then the form, then the timer.
		/// Each later step sits in a finally, so it still runs when an earlier one throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Managed members such as the timer are released only on the explicit disposing path.
			// The finalizer path (false) must not touch other managed objects, so it goes straight
			// to the base.
			if (disposing)
			{
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					try
					{
						// The base Form disposal runs between the two cleanup steps. Because of
						// the nested finally blocks, an exception from DisposeComponents still
						// lets the form and then the timer be disposed before that exception
						// leaves Dispose.
						base.Dispose(true);
					}
					finally
					{
						((IDisposable)this.timerWait).Dispose();
					}
				}
			}
			else
			{
				// When disposing is false only the base runs, and timerWait is left untouched.
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Holds a name and a ShowName for a table, both starting as empty strings. Unlike the
		/// other holders here, it has no Copy method.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;

			public string ShowName;

			public MainDatabaseTables()
			{
				// One empty literal is shared by both fields so neither starts as null, and
				// callers can read Length or compare them without a null check.
				string text = "";
				this.Name = text;
				this.ShowName = text;
			}
		}

		/// <summary>
		/// Holds two size values and a name, all zero or empty at the start. The units of X and Y
		/// are not fixed here.
		/// </summary>
		private class DocumentSize
		{
			public double X;

			public double Y;

			public string Name;

			public DocumentSize()
			{
				this.X = 0.0;
				this.Y = 0.0;
				this.Name = "";
			}

			/// <summary>
			/// Assigns field by field. The string reference is shared, but strings are immutable,
			/// so the two objects stay independent after the copy. A null argument throws
			/// NullReferenceException on the first read.
			/// </summary>
			public void Copy(ExportListTemplateFee.DocumentSize copy)
			{
				this.X = copy.X;
				this.Y = copy.Y;
				this.Name = copy.Name;
			}
		}

		/// <summary>
		/// Holds a name, a password and short-typed rights. Every field starts at empty, 0 or
		/// false, so a new instance grants nothing until it is filled or copied into.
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
				string text = "";
				this.Name = text;
				this.Password = text;
				this.Administrator = 0;
				this.Customer = 0;
				this.Product = 0;
				this.Order = 0;
				this.Bill = 0;
				this.Print = false;
				this.Settings = false;
				this.Backup = false;
			}

			/// <summary>
			/// Copies all ten fields. Customer comes before Administrator, but the fields do not
			/// depend on each other, so the order has no effect.
			/// </summary>
			public void Copy(ExportListTemplateFee.Users copy)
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
		/// Holds account data and per-area permissions, using 71 fields in all. Customer, Order,
		/// Bill, Payment, Document and Offer each have a MaxSearchResults count. Template,
		/// Verification, Company and Ticket have only the four access levels.
		/// </summary>
		private class Users2
		{
			public string UserName;

			public string FullName;

			public string Password;

			public bool Admin;

			public short PasswordCriteria;

			public ExportListTemplateFee.UserAccess CustomerRead;

			public ExportListTemplateFee.UserAccess CustomerSaveNew;

			public ExportListTemplateFee.UserAccess CustomerSaveChanges;

			public ExportListTemplateFee.UserAccess CustomerDelete;

			public int CustomerMaxSearchResults;

			public ExportListTemplateFee.UserAccess TemplateRead;

			public ExportListTemplateFee.UserAccess TemplateSaveNew;

			public ExportListTemplateFee.UserAccess TemplateSaveChanges;

			public ExportListTemplateFee.UserAccess TemplateDelete;

			public ExportListTemplateFee.UserAccess OrderRead;

			public ExportListTemplateFee.UserAccess OrderSaveNew;

			public ExportListTemplateFee.UserAccess OrderSaveChanges;

			public ExportListTemplateFee.UserAccess OrderDelete;

			public int OrderMaxSearchResults;

			public ExportListTemplateFee.UserAccess BillRead;

			public ExportListTemplateFee.UserAccess BillSaveNew;

			public ExportListTemplateFee.UserAccess BillSaveChanges;

			public ExportListTemplateFee.UserAccess BillDelete;

			public int BillMaxSearchResults;

			public ExportListTemplateFee.UserAccess PaymentRead;

			public ExportListTemplateFee.UserAccess PaymentSaveNew;

			public ExportListTemplateFee.UserAccess PaymentSaveChanges;

			public ExportListTemplateFee.UserAccess PaymentDelete;

			public int PaymentMaxSearchResults;

			public ExportListTemplateFee.UserAccess VerificationRead;

			public ExportListTemplateFee.UserAccess VerificationSaveNew;

			public ExportListTemplateFee.UserAccess VerificationSaveChanges;

			public ExportListTemplateFee.UserAccess VerificationDelete;

			public ExportListTemplateFee.UserAccess CompanyRead;

			public ExportListTemplateFee.UserAccess CompanySaveNew;

			public ExportListTemplateFee.UserAccess CompanySaveChanges;

			public ExportListTemplateFee.UserAccess CompanyDelete;

			public ExportListTemplateFee.UserAccess TicketRead;

			public ExportListTemplateFee.UserAccess TicketSaveNew;

			public ExportListTemplateFee.UserAccess TicketSaveChanges;

			public ExportListTemplateFee.UserAccess TicketDelete;

			public ExportListTemplateFee.UserAccess DocumentRead;

			public ExportListTemplateFee.UserAccess DocumentSaveNew;

			public ExportListTemplateFee.UserAccess DocumentSaveChanges;

			public ExportListTemplateFee.UserAccess DocumentDelete;

			public int DocumentMaxSearchResults;

			public ExportListTemplateFee.UserAccess OfferRead;

			public ExportListTemplateFee.UserAccess OfferSaveNew;

			public ExportListTemplateFee.UserAccess OfferSaveChanges;

			public ExportListTemplateFee.UserAccess OfferDelete;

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
			/// Starts with the least access. Every UserAccess is None, every flag is false and
			/// every search limit is 1. A field added to the class must be set here and in Copy, or
			/// new and copied users will differ.
			/// </summary>
			public Users2()
			{
				string text = "";
				this.UserName = text;
				this.FullName = text;
				this.Password = text;
				this.Admin = false;
				this.PasswordCriteria = 0;
				this.CustomerRead = ExportListTemplateFee.UserAccess.None;
				this.CustomerSaveNew = ExportListTemplateFee.UserAccess.None;
				this.CustomerSaveChanges = ExportListTemplateFee.UserAccess.None;
				this.CustomerDelete = ExportListTemplateFee.UserAccess.None;
				// The limits start at 1 rather than 0, so an unconfigured user still has a
				// non-zero limit.
				this.CustomerMaxSearchResults = 1;
				this.TemplateRead = ExportListTemplateFee.UserAccess.None;
				this.TemplateSaveNew = ExportListTemplateFee.UserAccess.None;
				this.TemplateSaveChanges = ExportListTemplateFee.UserAccess.None;
				this.TemplateDelete = ExportListTemplateFee.UserAccess.None;
				this.OrderRead = ExportListTemplateFee.UserAccess.None;
				this.OrderSaveNew = ExportListTemplateFee.UserAccess.None;
				this.OrderSaveChanges = ExportListTemplateFee.UserAccess.None;
				this.OrderDelete = ExportListTemplateFee.UserAccess.None;
				this.OrderMaxSearchResults = 1;
				this.BillRead = ExportListTemplateFee.UserAccess.None;
				this.BillSaveNew = ExportListTemplateFee.UserAccess.None;
				this.BillSaveChanges = ExportListTemplateFee.UserAccess.None;
				this.BillDelete = ExportListTemplateFee.UserAccess.None;
				this.BillMaxSearchResults = 1;
				this.PaymentRead = ExportListTemplateFee.UserAccess.None;
				this.PaymentSaveNew = ExportListTemplateFee.UserAccess.None;
				this.PaymentSaveChanges = ExportListTemplateFee.UserAccess.None;
				this.PaymentDelete = ExportListTemplateFee.UserAccess.None;
				this.PaymentMaxSearchResults = 1;
				this.VerificationRead = ExportListTemplateFee.UserAccess.None;
				this.VerificationSaveNew = ExportListTemplateFee.UserAccess.None;
				this.VerificationSaveChanges = ExportListTemplateFee.UserAccess.None;
				this.VerificationDelete = ExportListTemplateFee.UserAccess.None;
				this.CompanyRead = ExportListTemplateFee.UserAccess.None;
				this.CompanySaveNew = ExportListTemplateFee.UserAccess.None;
				this.CompanySaveChanges = ExportListTemplateFee.UserAccess.None;
				this.CompanyDelete = ExportListTemplateFee.UserAccess.None;
				this.TicketRead = ExportListTemplateFee.UserAccess.None;
				this.TicketSaveNew = ExportListTemplateFee.UserAccess.None;
				this.TicketSaveChanges = ExportListTemplateFee.UserAccess.None;
				this.TicketDelete = ExportListTemplateFee.UserAccess.None;
				this.DocumentRead = ExportListTemplateFee.UserAccess.None;
				this.DocumentSaveNew = ExportListTemplateFee.UserAccess.None;
				this.DocumentSaveChanges = ExportListTemplateFee.UserAccess.None;
				this.DocumentDelete = ExportListTemplateFee.UserAccess.None;
				this.DocumentMaxSearchResults = 1;
				this.OfferRead = ExportListTemplateFee.UserAccess.None;
				this.OfferSaveNew = ExportListTemplateFee.UserAccess.None;
				this.OfferSaveChanges = ExportListTemplateFee.UserAccess.None;
				this.OfferDelete = ExportListTemplateFee.UserAccess.None;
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
			/// Assigns each of the 71 fields one by one. Every field is a string, bool, number or
			/// enum, so the target ends up fully independent of the source with no shared mutable
			/// state.
			/// </summary>
			public void Copy(ExportListTemplateFee.Users2 copy)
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
		/// Pairs a short day count with a name, starting at 0 and empty.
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

			public void Copy(ExportListTemplateFee.Terms copy)
			{
				this.Days = copy.Days;
				this.Name = copy.Name;
			}
		}

		/// <summary>
		/// Holds a name and an abbreviation, both starting empty so neither is null.
		/// </summary>
		private class Units
		{
			public string Name;

			public string Abbreviation;

			public Units()
			{
				string text = "";
				this.Name = text;
				this.Abbreviation = text;
			}

			public void Copy(ExportListTemplateFee.Units copy)
			{
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
			}
		}

		/// <summary>
		/// This is the only public data holder besides StreamString, so code outside this form can
		/// create and copy it.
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
			/// The defaults are a suffix position, 2 decimals, a Round value of 1.0 with neither
			/// RoundUp nor RoundDown set, no divider flag with a single space as the divider text,
			/// and the abbreviation in use rather than the international code. Ignore and Redebit
			/// start at 0.0.
			/// </summary>
			public Currencies()
			{
				string text = "";
				this.International = text;
				this.Name = text;
				this.Abbreviation = text;
				this.Suffix = true;
				this.Decimals = 2;
				this.Default = false;
				this.Round = 1.0;
				this.RoundUp = false;
				this.RoundDown = false;
				this.Divider = false;
				this.StringDivider = " ";
				this.UseInternational = false;
				this.UseAbbreviation = true;
				this.Ignore = 0.0;
				this.Redebit = 0.0;
			}

			/// <summary>
			/// Copies all 15 fields, matching the constructor one for one. Any new field must be
			/// added in both places.
			/// </summary>
			public void Copy(ExportListTemplateFee.Currencies copy)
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
		/// Percentage is a float starting at 0, so a fresh instance is a zero rate with an empty
		/// name.
		/// </summary>
		private class Vats
		{
			public string Name;

			public float Percentage;

			public Vats()
			{
				this.Name = "";
				this.Percentage = 0f;
			}

			public void Copy(ExportListTemplateFee.Vats copy)
			{
				this.Name = copy.Name;
				this.Percentage = copy.Percentage;
			}
		}

		/// <summary>
		/// Holds only a name, starting empty.
		/// </summary>
		private class PriceGroup
		{
			public string Name;

			public PriceGroup()
			{
				this.Name = "";
			}

			public void Copy(ExportListTemplateFee.PriceGroup copy)
			{
				this.Name = copy.Name;
			}
		}

		/// <summary>
		/// Starts with WindowsAuthentication, IntegratedSecurity, UserInstance and
		/// UseUserForSQLAuth set to true, empty credentials and a ConnectTimeOut of 30.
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
				string text = "";
				this.Name = text;
				this.FileName = text;
				this.DataSource = text;
				this.WindowsAuthentication = true;
				this.Username = text;
				this.Password = text;
				this.IntegratedSecurity = true;
				this.UserInstance = true;
				this.ConnectTimeOut = 30;
				this.UseUserForSQLAuth = true;
			}

			/// <summary>
			/// Copies all ten fields, the password string included, so both objects then refer to
			/// the same credential text.
			/// </summary>
			public void Copy(ExportListTemplateFee.DatabaseConnections copy)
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
		/// Pairs a country name with a currency string, both starting empty. The currency is plain
		/// text, not a Currencies object.
		/// </summary>
		private class Countries
		{
			public string Name;

			public string Currency;

			public Countries()
			{
				string text = "";
				this.Name = text;
				this.Currency = text;
			}

			public void Copy(ExportListTemplateFee.Countries copy)
			{
				this.Name = copy.Name;
				this.Currency = copy.Currency;
			}
		}

		/// <summary>
		/// Frequency, Message and DatabaseNumber are short codes that start at 0. The three bool
		/// flags start false, so a new instance selects nothing.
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
				string text = "";
				this.Name = text;
				this.Folder = text;
				this.Frequency = 0;
				this.Overwrite = false;
				this.Message = 0;
				this.Database = false;
				this.Settings = false;
				this.Users = false;
				this.DatabaseNumber = 0;
			}

			/// <summary>
			/// Copies all nine fields, one assignment each.
			/// </summary>
			public void Copy(ExportListTemplateFee.Backups copy)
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
		/// Holds only a name, starting empty.
		/// </summary>
		private class Titles
		{
			public string Name;

			public Titles()
			{
				this.Name = "";
			}

			public void Copy(ExportListTemplateFee.Titles copy)
			{
				this.Name = copy.Name;
			}
		}

		/// <summary>
		/// Percent is a float starting at 0.
		/// </summary>
		private class StandardDiscounts
		{
			public float Percent;

			public StandardDiscounts()
			{
				this.Percent = 0f;
			}

			public void Copy(ExportListTemplateFee.StandardDiscounts copy)
			{
				this.Percent = copy.Percent;
			}
		}

		/// <summary>
		/// Frames strings on any Stream as a two-byte big-endian byte count followed by the UTF-16
		/// bytes. Both sides must use this class or this same format to stay in step.
		/// </summary>
		public class StreamString
		{
			public Stream ioStream;

			public UnicodeEncoding streamEncoding;

			public StreamString(Stream ioStream)
			{
				this.ioStream = ioStream;
				// UnicodeEncoding with no arguments is little-endian UTF-16, and
				// GetBytes/GetString add and expect no byte-order mark. Each character of the
				// basic plane takes two bytes.
				this.streamEncoding = new UnicodeEncoding();
			}

			/// <summary>
			/// Reads one framed message and returns the decoded text, blocking until the stream
			/// yields data or ends.
			/// </summary>
			public string ReadString()
			{
				// The length is the high byte times 256 plus the low byte, for example 0x01 then
				// 0x2C gives 256 + 44 = 300 bytes, or 150 characters. At end of stream ReadByte
				// returns -1, so the sum can become negative and the array allocation then throws.
				int num = this.ioStream.ReadByte() * 256;
				num = this.ioStream.ReadByte() + num;
				byte[] array = new byte[num];
				int offset = 0, read;
				// Read can return fewer bytes than asked for, which is common on pipes and
				// sockets, so it loops until the count is reached. If Read returns 0 first, the
				// rest of the array stays zero and decodes as trailing '\0' characters.
				while (offset < num && (read = this.ioStream.Read(array, offset, num - offset)) > 0)
				{
					offset += read;
				}
				return this.streamEncoding.GetString(array);
			}

			/// <summary>
			/// Encodes, writes the prefix and the payload, then flushes so the other end can read
			/// the message at once.
			/// </summary>
			public int WriteString(string outString)
			{
				int num;
				byte[] bytes = this.streamEncoding.GetBytes(outString);
				num = bytes.Length;
				int num2;
				// Two prefix bytes cannot hold more than 65535, so longer payloads are clamped to
				// that many bytes and the rest is not written.
				if (num <= 65535)
				{
					num2 = num;
				}
				else
				{
					num2 = 65535;
				}
				num = num2;
				// num / 256 is the high byte, and the cast to byte keeps the low 8 bits. For "Hi",
				// 4 bytes give the prefix 0x00 0x04.
				this.ioStream.WriteByte((byte)(num / 256));
				this.ioStream.WriteByte((byte)num);
				this.ioStream.Write(bytes, 0, num);
				this.ioStream.Flush();
				// The result is the full encoded length plus the two prefix bytes, computed before
				// clamping. For "Hi" it returns 6.
				return bytes.Length + 2;
			}
		}

		/// <summary>
		/// Backed by short, with None = 0 through SelectAndPrint = 10 in declaration order.
		/// Inserting a member shifts the numeric value of every member after it.
		/// </summary>
		private enum SqlTransactionType : short
		{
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
			SelectAndPrint
		}

		/// <summary>
		/// None = 0, Limited = 1, Full = 2. Because None is 0, default(UserAccess) and an unset
		/// field both mean no access, which matches what the Users2 constructor sets explicitly.
		/// </summary>
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}
	}
}
