/*
 * Holds part of a Windows Forms dialog: a method that relabels its controls for a chosen language,
 * a set of small nested data classes, three short-backed enums, and the form's disposal override.
 * SetSelectedLanguage writes fixed captions to one label, two buttons, five check boxes and the
 * window title, choosing one of four caption sets from a language code. Each nested class follows
 * one pattern: a parameterless constructor fills every field with a default, and a Copy method
 * overwrites every field from another instance of the same class. Dispose releases the form's
 * components, then the base form, then the wait timer.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class MassUpdateString : Form
	{
		/// <summary>
		/// Picks one caption set by comparing the code against three literals in turn, and uses the
		/// last set for anything else. It only assigns Text properties, so calling it again with
		/// another code fully replaces the earlier captions. It must run after the controls have
		/// been created, or the first assignment throws.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			// String == is an exact, case-sensitive ordinal comparison, so "EN" or "en-US" does
			// not match here and falls through to the final else branch.
			if (selectedLanguage == "en")
			{
				// The label caption is the same literal in all four branches, so only the buttons,
				// check boxes and title change with the language.
				this.label.Text = "Column";
				this.buttonCancel.Text = "Cancel";
				this.buttonOK.Text = "OK";
				this.checkBoxAdd.Text = "Add to current text";
				this.checkBoxAddition.Text = "Add";
				this.checkBoxMultiply.Text = "Multiply";
				this.checkBoxDivide.Text = "Divide";
				this.checkBoxReplace.Text = "Replace text";
				// Assigning this.Text sets the form's own title bar caption, not a control's.
				this.Text = "Bulk update value";
			}
			else if (selectedLanguage == "no")
			{
				this.label.Text = "Column";
				this.buttonCancel.Text = "Avbryt";
				this.buttonOK.Text = "OK";
				this.checkBoxAdd.Text = "Legg til eksisterende tekst";
				this.checkBoxAddition.Text = "Legg til";
				this.checkBoxMultiply.Text = "Multipliser";
				this.checkBoxDivide.Text = "Dividere";
				this.checkBoxReplace.Text = "Erstatt tekst";
				this.Text = "Masseoppdatere verdi";
			}
			else if (selectedLanguage == "de")
			{
				this.label.Text = "Column";
				this.buttonCancel.Text = "Afbryd";
				this.buttonOK.Text = "OK";
				this.checkBoxAdd.Text = "Tilføj til eksisterende tekst";
				this.checkBoxAddition.Text = "Tilføj";
				this.checkBoxMultiply.Text = "Multiplicer";
				this.checkBoxDivide.Text = "Dividere";
				this.checkBoxReplace.Text = "Udskifte tekst";
				this.Text = "Bulkopdatering værdi";
			}
			else
			{
				// This branch is the fallback for every code not matched above, including null and
				// the empty string. Comparing null with == returns false rather than throwing.
				this.label.Text = "Column";
				this.buttonCancel.Text = "Avbryt";
				this.buttonOK.Text = "OK";
				this.checkBoxAdd.Text = "Lägg till befintlig text";
				this.checkBoxAddition.Text = "Addera";
				this.checkBoxMultiply.Text = "Multiplicera";
				this.checkBoxDivide.Text = "Dividera";
				this.checkBoxReplace.Text = "Ersätt text";
				this.Text = "Massuppdatera värde";
			}
		}
		/// <summary>
		/// A name paired with a separate display name. The constructor sets both to empty strings.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;
			public string ShowName;
			public MainDatabaseTables()
			{
				// Both fields start as empty strings rather than null, so callers can compare or
				// concatenate them before any value is assigned.
				string defaultValue = "";
				this.Name = defaultValue;
				this.ShowName = defaultValue;
			}
		}
		/// <summary>
		/// Two double dimensions plus a name. A new instance is 0.0 by 0.0 with an empty name.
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
			/// Overwrites all three fields from the argument. Passing null throws
			/// NullReferenceException on the first read. Strings are immutable, so sharing the
			/// reference with the source is harmless.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				this.X = copy.X;
				this.Y = copy.Y;
				this.Name = copy.Name;
			}
		}
		/// <summary>
		/// A user record whose five area permissions are short values and whose three feature flags
		/// are bools. A new instance has empty name and password, all shorts at 0 and all flags
		/// false.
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
				string defaultValue = "";
				this.Name = defaultValue;
				this.Password = defaultValue;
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
			/// Assigns all ten fields from the argument. Customer is written before Administrator,
			/// but each field is independent, so the order has no effect on the result.
			/// </summary>
			public void Copy(Users copy)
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
		/// A user record with a read, save-new, save-changes and delete UserAccess level for each
		/// of ten areas. Six areas also carry a MaxSearchResults count, and a run of bool flags
		/// follows for features and for each kind of logged transaction.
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
			/// Every UserAccess field starts at UserAccess.None (0), every bool at false, and every
			/// string at empty. The six MaxSearchResults counts start at 1, so a new instance
			/// differs from a zeroed one only in those counts.
			/// </summary>
			public Users2()
			{
				string defaultValue = "";
				this.UserName = defaultValue;
				this.FullName = defaultValue;
				this.Password = defaultValue;
				this.Admin = false;
				this.PasswordCriteria = 0;
				this.CustomerRead = UserAccess.None;
				this.CustomerSaveNew = UserAccess.None;
				this.CustomerSaveChanges = UserAccess.None;
				this.CustomerDelete = UserAccess.None;
				// The MaxSearchResults defaults are 1 rather than 0. Code that treats these counts
				// as limits gets one result per search for a user never loaded from storage.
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
			/// Copies every field from the argument in declaration order, so the target ends equal
			/// to the source field for field. A field added to the class must also be added here
			/// and to the constructor, or Copy will leave it unchanged.
			/// </summary>
			public void Copy(Users2 copy)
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
		/// A day count held as a short, paired with a name. The default is 0 days and an empty
		/// name.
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
			public void Copy(Terms copy)
			{
				this.Days = copy.Days;
				this.Name = copy.Name;
			}
		}
		/// <summary>
		/// A unit name with its abbreviation, both empty by default.
		/// </summary>
		private class Units
		{
			public string Name;
			public string Abbreviation;
			public Units()
			{
				string defaultValue = "";
				this.Name = defaultValue;
				this.Abbreviation = defaultValue;
			}
			public void Copy(Units copy)
			{
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
			}
		}
		/// <summary>
		/// Unlike the other nested classes this one is public, so code outside the form can create
		/// and copy it. It holds naming, formatting and rounding settings for a currency.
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
			/// Defaults are 2 decimals, a Round step of 1.0, suffix placement on, a single space as
			/// StringDivider and UseAbbreviation on. All other bools are false, and Ignore and
			/// Redebit are 0.0.
			/// </summary>
			public Currencies()
			{
				string defaultValue = "";
				this.International = defaultValue;
				this.Name = defaultValue;
				this.Abbreviation = defaultValue;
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
			/// Overwrites all fifteen fields from the argument. Default is copied too, so the copy
			/// also takes over whatever default flag the source carries.
			/// </summary>
			public void Copy(Currencies copy)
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
		/// A named rate stored as a float percentage, starting at 0 with an empty name.
		/// </summary>
		private class Vats
		{
			public string Name;
			public float Percentage;
			public Vats()
			{
				this.Name = "";
				this.Percentage = 0;
			}
			public void Copy(Vats copy)
			{
				this.Name = copy.Name;
				this.Percentage = copy.Percentage;
			}
		}
		private class PriceGroup
		{
			public string Name;
			public PriceGroup()
			{
				this.Name = "";
			}
			public void Copy(PriceGroup copy)
			{
				this.Name = copy.Name;
			}
		}
		/// <summary>
		/// Connection settings. Name, FileName, DataSource, Username and Password are strings, and
		/// the rest are authentication flags and a timeout.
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
			/// Four of the bools default to true: WindowsAuthentication, IntegratedSecurity,
			/// UserInstance and UseUserForSQLAuth. ConnectTimeOut defaults to 30. The string fields
			/// start empty.
			/// </summary>
			public DatabaseConnections()
			{
				string defaultValue = "";
				this.Name = defaultValue;
				this.FileName = defaultValue;
				this.DataSource = defaultValue;
				this.WindowsAuthentication = true;
				this.Username = defaultValue;
				this.Password = defaultValue;
				this.IntegratedSecurity = true;
				this.UserInstance = true;
				this.ConnectTimeOut = 30;
				this.UseUserForSQLAuth = true;
			}
			public void Copy(DatabaseConnections copy)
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
		private class Countries
		{
			public string Name;
			public string Currency;
			public Countries()
			{
				string defaultValue = "";
				this.Name = defaultValue;
				this.Currency = defaultValue;
			}
			public void Copy(Countries copy)
			{
				this.Name = copy.Name;
				this.Currency = copy.Currency;
			}
		}
		/// <summary>
		/// Backup job settings: a name, a folder, short codes for Frequency, Message and
		/// DatabaseNumber, and flags for what to include. A new instance has all shorts at 0 and
		/// all bools false.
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
				string defaultValue = "";
				this.Name = defaultValue;
				this.Folder = defaultValue;
				this.Frequency = 0;
				this.Overwrite = false;
				this.Message = 0;
				this.Database = false;
				this.Settings = false;
				this.Users = false;
				this.DatabaseNumber = 0;
			}
			public void Copy(Backups copy)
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
		/// Holds a single name, empty by default.
		/// </summary>
		private class Titles
		{
			public string Name;
			public Titles()
			{
				this.Name = "";
			}
			public void Copy(Titles copy)
			{
				this.Name = copy.Name;
			}
		}
		/// <summary>
		/// Holds a single float percent, 0 by default.
		/// </summary>
		private class StandardDiscounts
		{
			public float Percent;
			public StandardDiscounts()
			{
				this.Percent = 0;
			}
			public void Copy(StandardDiscounts copy)
			{
				this.Percent = copy.Percent;
			}
		}
		/// <summary>
		/// Backed by short, so each member fits a 16-bit value: None is 0, and the members count up
		/// to MultiString at 6.
		/// </summary>
		public enum DataTypes : short
		{
			None,
			Int16,
			Int32,
			Int64,
			Double,
			String,
			MultiString
		}
		/// <summary>
		/// Short-backed values run from None at 0 to SelectAndPrint at 10. The Multi variants sit
		/// right after their single forms, so Update is 3 and MultiUpdate is 4.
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
		/// None 0, Limited 1, Full 2. Because the enum is short-backed, casting a stored short
		/// gives these members, and any other number gives an unnamed value that matches none of
		/// them.
		/// </summary>
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}
		/// <summary>
		/// The attribute lets this method's exception handling see corrupted-state exceptions under
		/// the .NET Framework. MarshalAs U1 marks the bool parameter as a one-byte value for
		/// interop.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The true path runs when Dispose is called explicitly. Only that path touches managed
			// members, and the false path only forwards to the base class.
			if (disposing)
			{
				try
				{
					// Runs first inside try, so the finally chain below still disposes the base
					// form and the timer if this call throws.
					this.DisposeComponents();
				}
				finally
				{
					try
					{
						// The nested try guarantees the timer is still disposed if the base
						// disposal throws. With both finally blocks, all three steps are attempted
						// in this order regardless of failures.
						base.Dispose(true);
					}
					finally
					{
						// Disposed last. If timerWait is null at this point, this line throws
						// after the other two steps have already run.
						this.timerWait.Dispose();
					}
				}
			}
			else
			{
				// Forwards false so the base class performs only its own unmanaged cleanup. The
				// components and the timer are left alone on this path.
				base.Dispose(false);
			}
		}
	}
}
