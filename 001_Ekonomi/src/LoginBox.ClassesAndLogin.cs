/*
 * Defines the record classes the login form uses for users, currencies, connections and settings,
 * and runs the login dialog itself. Login_Load calls LoadAtFirstRun once, which restores the last
 * user name, the last connection name and the window placement from small binary files. Each
 * activation while formOpen is false rebuilds the connection list. Enter in either text box, or
 * the OK button, calls TryLogin, which checks the credentials through LoadUserSettings; on success
 * it saves the placement and UI files and hides the form with loginOK set. A close by the user is
 * turned into hiding, and formOpen, loginOK and loadedDatabaseName are the state these handlers
 * share.
 */
using System;
using System.Data;
using System.IO.Pipes;
using System.Text;
using System.Runtime.ExceptionServices;
using System.Drawing;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.IO;
using System.Threading;
using System.Management;
using System.Net.Mail;
using System.Windows.Forms;
using System.Data.Sql;
using System.Data.SqlClient;

namespace Ekonomi
{
	public partial class LoginBox : Form
	{
		/// <summary>
		/// Pairs an internal table name with the text shown for it; the constructor starts both as
		/// empty strings through one chained assignment.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;
			public string ShowName;

			public MainDatabaseTables()
			{
				string text;
				this.ShowName = (text = "");
				this.Name = text;
			}
		}

		/// <summary>
		/// A named page size held as two doubles, starting at zero by zero with an empty name.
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
			/// Copies field by field into this instance, so a caller can refill an existing object
			/// instead of replacing the reference; the string is shared, which is harmless because
			/// strings are immutable.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				this.X = copy.X;
				this.Y = copy.Y;
				this.Name = copy.Name;
			}
		}

		/// <summary>
		/// A user record with short-valued levels per area and three boolean rights; all rights
		/// start at zero or false, so a new instance grants nothing until filled.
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

			/// <summary>
			/// The chained assignments set Settings, Print and Backup to false, and Password and
			/// Name to the same empty string.
			/// </summary>
			public Users()
			{
				string text;
				this.Password = (text = "");
				this.Settings = (this.Print = (this.Backup = false));
				this.Order = 0;
				this.Product = 0;
				this.Administrator = 0;
				this.Bill = 0;
				this.Customer = 0;
				this.Name = text;
			}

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
		/// The user record the login flow works with: a UserAccess level for read, save new, save
		/// changes and delete on each business area, a result cap for some areas, and boolean
		/// rights and logging flags. EnsureFullRightsForAdmin raises most of these for admins after
		/// they are loaded.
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
			/// Starts from the least access: every UserAccess field is None, every boolean is false
			/// and the names and password are empty strings.
			/// </summary>
			public Users2()
			{
				string text;
				this.Password = (this.FullName = (this.UserName = text = ""));
				this.Admin = false;
				this.PasswordCriteria = 0;
				this.CustomerRead = UserAccess.None;
				this.CustomerSaveNew = UserAccess.None;
				this.CustomerSaveChanges = UserAccess.None;
				this.CustomerDelete = UserAccess.None;
				// Each MaxSearchResults field starts at 1 rather than 0, so a user whose values
				// are never loaded still has a cap of one result instead of none.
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
				// The nested assignments run from the innermost outward, so ChangePassword is set
				// first and its false value flows out to Print; the log flags below work the same
				// way.
				this.Print = (this.Settings = (this.Backup = (this.BackupRemote = (this.PrintTemplate = (this.MassUpdate = (this.Export = (this.Email = (this.ChangePassword = false))))))));
				this.LogSelect = (this.LogMultiSelect = (this.LogUpdate = (this.LogMultiUpdate = (this.LogInsert = (this.LogMultiInsert = (this.LogDelete = (this.LogMultiDelete = (this.LogExport = (this.LogPrint = (this.LogEmail = false))))))))));
			}

			/// <summary>
			/// A full field-wise copy of all the rights; a field added to the class must also be
			/// added here, or copies will keep the value from this instance's own constructor.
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
		/// A named term counted in days, starting at zero days with an empty name.
		/// </summary>
		private class Terms
		{
			public short Days;
			public string Name;

			public Terms()
			{
				this.Name = "";
				this.Days = 0;
			}

			public void Copy(Terms copy)
			{
				this.Days = copy.Days;
				this.Name = copy.Name;
			}
		}

		/// <summary>
		/// A unit name with its abbreviation, both starting as empty strings.
		/// </summary>
		private class Units
		{
			public string Name;
			public string Abbreviation;

			public Units()
			{
				string text;
				this.Abbreviation = (text = "");
				this.Name = text;
			}

			public void Copy(Units copy)
			{
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
			}
		}

		/// <summary>
		/// Currency display and rounding settings; unlike most classes here it is public, so code
		/// outside LoginBox can create and copy it.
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
			/// Defaults give a suffixed symbol, two decimals, a rounding step of 1.0 with neither
			/// RoundUp nor RoundDown set, a single space as the divider text with Divider off, and
			/// the abbreviation rather than the international code.
			/// </summary>
			public Currencies()
			{
				string text;
				this.Abbreviation = (this.Name = (this.International = text = ""));
				this.Suffix = true;
				this.Decimals = 2;
				this.Default = false;
				this.Round = 1.0;
				this.RoundUp = (this.RoundDown = (this.Divider = (this.UseInternational = false)));
				this.StringDivider = " ";
				this.UseAbbreviation = true;
				this.Ignore = 0.0;
				this.Redebit = 0.0;
			}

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
		/// A named VAT rate stored as a float percentage, starting at zero.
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
		/// Connection settings for one database entry, holding a data source or file name with its
		/// authentication options and timeout.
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
			/// New entries default to Windows authentication, integrated security and user instance
			/// on, a 30 second connect timeout, and empty name, file, source and credentials.
			/// </summary>
			public DatabaseConnections()
			{
				string text;
				this.Username = (this.Password = (this.FileName = (this.DataSource = (this.Name = text = ""))));
				this.WindowsAuthentication = true;
				this.IntegratedSecurity = (this.UserInstance = true);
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

		/// <summary>
		/// Links a country name to a currency string; both start empty.
		/// </summary>
		private class Countries
		{
			public string Name;
			public string Currency;

			public Countries()
			{
				string text;
				this.Currency = (text = "");
				this.Name = text;
			}

			public void Copy(Countries copy)
			{
				this.Name = copy.Name;
				this.Currency = copy.Currency;
			}
		}

		/// <summary>
		/// One backup job: target folder, frequency and message codes, what to include, and a
		/// database number.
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
			/// A new job includes nothing and does not overwrite, with zero frequency, message code
			/// and database number.
			/// </summary>
			public Backups()
			{
				string text;
				this.Users = (this.Settings = (this.Database = false));
				this.Folder = (this.Name = text = "");
				this.Overwrite = false;
				this.Frequency = (this.Message = (this.DatabaseNumber = 0));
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
		/// A single name used as a title entry, starting empty.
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
		/// One standard discount percentage as a float, starting at zero.
		/// </summary>
		private class StandardDiscounts
		{
			public float Percent;

			public StandardDiscounts()
			{
				this.Percent = 0f;
			}

			public void Copy(StandardDiscounts copy)
			{
				this.Percent = copy.Percent;
			}
		}

		public partial class StreamString
		{
			/// <summary>
			/// The stream this wrapper reads from; it is stored as given, and the wrapper never
			/// closes it.
			/// </summary>
			public Stream ioStream;

			public UnicodeEncoding streamEncoding;

			/// <summary>
			/// UnicodeEncoding here is UTF-16, so every character on the wire takes two bytes.
			/// </summary>
			public StreamString(Stream ioStream)
			{
				this.ioStream = ioStream;
				this.streamEncoding = new UnicodeEncoding();
			}

			/// <summary>
			/// Reads one length-prefixed message: a two-byte count, high byte first, then that many
			/// bytes decoded as UTF-16. Bytes 0x00 0x0A give a length of 10 and a five-character
			/// string. This framing differs from the BinaryWriter strings used in the .frm files
			/// further down.
			/// </summary>
			public string ReadString()
			{
				// The first byte is the high half of the length; for bytes 0x01 0x02 this line
				// gives 256 and the next line adds 2, for 258 bytes.
				int num = this.ioStream.ReadByte() * 256;
				num = this.ioStream.ReadByte() + num;
				byte[] array = new byte[num];
				int offset = 0, read;
				// Read may return fewer bytes than asked, as pipes often do, so the loop keeps
				// reading until the full length arrives or Read returns 0 at end of stream; in
				// that case the unread tail of the array stays zero bytes.
				while (offset < num && (read = this.ioStream.Read(array, offset, num - offset)) > 0)
				{
					offset += read;
				}
				// The whole buffer is decoded, so an odd byte count leaves a trailing half
				// character for the encoding to handle.
				return this.streamEncoding.GetString(array);
			}
		}

		/// <summary>
		/// Acts only when loggedInUser.Admin is true, replacing the loaded rights with Full on
		/// every area, raising the result caps and turning on most feature rights. A non-admin
		/// user's loaded rights are not touched.
		/// </summary>
		private void EnsureFullRightsForAdmin()
		{
			bool flag = true;
			Users2 users = this.loggedInUser;
			bool admin = users.Admin;
			if (admin == flag)
			{
				this.loggedInUser.CustomerRead = UserAccess.Full;
				this.loggedInUser.CustomerSaveNew = UserAccess.Full;
				this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
				this.loggedInUser.CustomerDelete = UserAccess.Full;
				// Every MaxSearchResults cap for an admin is set to the same 32766.
				this.loggedInUser.CustomerMaxSearchResults = 32766;
				this.loggedInUser.TemplateRead = UserAccess.Full;
				this.loggedInUser.TemplateSaveNew = UserAccess.Full;
				this.loggedInUser.TemplateSaveChanges = UserAccess.Full;
				this.loggedInUser.TemplateDelete = UserAccess.Full;
				this.loggedInUser.OrderRead = UserAccess.Full;
				this.loggedInUser.OrderSaveNew = UserAccess.Full;
				this.loggedInUser.OrderSaveChanges = UserAccess.Full;
				this.loggedInUser.OrderDelete = UserAccess.Full;
				this.loggedInUser.OrderMaxSearchResults = 32766;
				this.loggedInUser.BillRead = UserAccess.Full;
				this.loggedInUser.BillSaveNew = UserAccess.Full;
				this.loggedInUser.BillSaveChanges = UserAccess.Full;
				this.loggedInUser.BillDelete = UserAccess.Full;
				this.loggedInUser.BillMaxSearchResults = 32766;
				this.loggedInUser.PaymentRead = UserAccess.Full;
				this.loggedInUser.PaymentSaveNew = UserAccess.Full;
				this.loggedInUser.PaymentSaveChanges = UserAccess.Full;
				this.loggedInUser.PaymentDelete = UserAccess.Full;
				this.loggedInUser.PaymentMaxSearchResults = 32766;
				this.loggedInUser.VerificationRead = UserAccess.Full;
				this.loggedInUser.VerificationSaveNew = UserAccess.Full;
				this.loggedInUser.VerificationSaveChanges = UserAccess.Full;
				this.loggedInUser.VerificationDelete = UserAccess.Full;
				this.loggedInUser.CompanyRead = UserAccess.Full;
				this.loggedInUser.CompanySaveNew = UserAccess.Full;
				this.loggedInUser.CompanySaveChanges = UserAccess.Full;
				this.loggedInUser.CompanyDelete = UserAccess.Full;
				this.loggedInUser.TicketRead = UserAccess.Full;
				this.loggedInUser.TicketSaveNew = UserAccess.Full;
				this.loggedInUser.TicketSaveChanges = UserAccess.Full;
				this.loggedInUser.TicketDelete = UserAccess.Full;
				this.loggedInUser.DocumentRead = UserAccess.Full;
				this.loggedInUser.DocumentSaveNew = UserAccess.Full;
				this.loggedInUser.DocumentSaveChanges = UserAccess.Full;
				this.loggedInUser.DocumentDelete = UserAccess.Full;
				this.loggedInUser.DocumentMaxSearchResults = 32766;
				this.loggedInUser.OfferRead = UserAccess.Full;
				this.loggedInUser.OfferSaveNew = UserAccess.Full;
				this.loggedInUser.OfferSaveChanges = UserAccess.Full;
				this.loggedInUser.OfferDelete = UserAccess.Full;
				this.loggedInUser.OfferMaxSearchResults = 32766;
				// Only these seven feature rights are turned on; BackupRemote, ChangePassword and
				// all the Log flags keep whatever was loaded for the user.
				this.loggedInUser.Print = true;
				this.loggedInUser.Settings = true;
				this.loggedInUser.Backup = true;
				this.loggedInUser.PrintTemplate = true;
				this.loggedInUser.MassUpdate = true;
				this.loggedInUser.Export = true;
				this.loggedInUser.Email = true;
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			this.TryLogin();
		}

		/// <summary>
		/// Resets loginOK first so a failed attempt never leaves an earlier success standing. The
		/// typed name and password go to LoadUserSettings, whose boolean decides the outcome.
		/// </summary>
		private void TryLogin()
		{
			bool flag = true;
			this.loginOK = false;
			bool flag2 = this.LoadUserSettings(this.textBoxUserName.Text, this.textBoxPassword.Text);
			if (flag2 == flag)
			{
				this.loginOK = true;
				// Saves the placement and UI state only after a successful check, so a failed
				// attempt never overwrites the remembered user name and connection. The password
				// is not part of what SaveUI writes.
				this.SaveLoginBoxForm();
				this.SaveUI();
				// Success hides the form without clearing formOpen, so a later activation does not
				// rebuild the connection list unless cancel or closing has reset that flag.
				this.Visible = false;
			}
			else
			{
				string text;
				// Chooses the error text by selectedLanguage; any code other than the four listed,
				// including an empty one, falls through to the Swedish message.
				if (this.selectedLanguage == "en")
				{
					text = "Incorrect username or password.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Feil brukernavn eller passord.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Forkert brugernavn eller kodeord.";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "Väärä käyttäjätunnus tai salasana.";
				}
				else
				{
					text = "Fel användarnamn eller lösenord.";
				}
				string text2 = this.GetMessageTitle(text);
				MessageBox.Show(text, text2, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Cancel leaves loginOK as it is and clears formOpen, so the next activation refreshes the
		/// connection list.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.formOpen = false;
			this.Visible = false;
		}

		private void textBoxUserName_TextChanged(object sender, EventArgs e)
		{
			this.ValidateForm();
		}

		/// <summary>
		/// OK is enabled only when both the user name and the connection name are non-empty; the
		/// password may be blank. Only the user name box's TextChanged and Login_Activated call
		/// this.
		/// </summary>
		private void ValidateForm()
		{
			bool flag = string.IsNullOrEmpty(this.textBoxUserName.Text);
			bool flag2 = string.IsNullOrEmpty(this.comboBoxDatabase.Text);
			bool enabled = !flag && !flag2;
			this.buttonOK.Enabled = enabled;
		}

		/// <summary>
		/// boolLoadFinished stops the one-time setup from running again if the Load event fires a
		/// second time.
		/// </summary>
		private void Login_Load(object sender, EventArgs e)
		{
			if (!this.boolLoadFinished)
			{
				this.LoadAtFirstRun();
			}
		}

		/// <summary>
		/// Sets boolLoadFinished before any loading, so an exception inside these steps still does
		/// not cause a rerun on a later Load. loadedDatabaseName is cleared before LoadUI, which
		/// may overwrite it from the saved file; if the file is missing it stays empty.
		/// </summary>
		private void LoadAtFirstRun()
		{
			this.boolLoadFinished = true;
			this.loginOK = false;
			this.formOpen = false;
			this.loadedDatabaseName = "";
			this.DeclareCommonParameters();
			this.LoadUI();
			this.LoadLoginBoxForm();
			this.ResizeFormOnce(this);
			this.CheckFormValues(this);
		}

		/// <summary>
		/// Runs the refresh only on the first activation after formOpen was cleared, so switching
		/// focus back to an open dialog does not query the server again.
		/// </summary>
		private void Login_Activated(object sender, EventArgs e)
		{
			bool flag = true;
			bool flag2 = this.formOpen != flag;
			if (flag2 == flag)
			{
				this.formOpen = true;
				this.localIpAddress = this.GetInformationIpAddress();
				this.LoadCurrentServer();
				this.UpdateDatabaseConnections();
				// The saved connection name is put back after the list is rebuilt, because
				// UpdateDatabaseConnections clears the combo box first.
				this.comboBoxDatabase.Text = this.loadedDatabaseName;
				this.ValidateForm();
			}
		}

		/// <summary>
		/// Rebuilds the connection list: the standard primary connection always comes first, then
		/// each usable name from GetDatabasesFromServer, trimmed. A null result leaves only the
		/// primary entry.
		/// </summary>
		private void UpdateDatabaseConnections()
		{
			this.comboBoxDatabase.Items.Clear();
			this.comboBoxDatabase.Items.Add(this.strStandard_PrimaryConnection);
			string[] databasesFromServer = this.GetDatabasesFromServer();
			if (databasesFromServer != null)
			{
				short num = 0;
				while ((int)num < databasesFromServer.Length)
				{
					string text = databasesFromServer[(int)num];
					bool flag = text != null;
					if (flag)
					{
						string a = databasesFromServer[(int)num].Trim();
						// Null entries, entries that trim to nothing, and the separator strings
						// "!" and ";" are skipped. Given {" Sales ", "!", "  ", ";"}, only "Sales"
						// is added.
						bool flag2 = a != "!";
						if (flag2)
						{
							string a2 = databasesFromServer[(int)num].Trim();
							bool flag3 = !string.IsNullOrEmpty(a2);
							if (flag3)
							{
								string a3 = databasesFromServer[(int)num].Trim();
								bool flag4 = a3 != ";";
								if (flag4)
								{
									this.comboBoxDatabase.Items.Add(databasesFromServer[(int)num].Trim());
								}
							}
						}
					}
					num += 1;
				}
			}
		}

		/// <summary>
		/// A close requested by the user is cancelled and turned into hiding, so the form can be
		/// shown again; closes for other reasons, such as application exit, go ahead. In both cases
		/// the placement is saved and formOpen is cleared.
		/// </summary>
		private void Login_FormClosing(object sender, FormClosingEventArgs e)
		{
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
			this.formOpen = false;
			this.SaveLoginBoxForm();
			this.Visible = false;
		}

		/// <summary>
		/// Writes the window placement to LoginB.frm in formDirectory and returns whether a write
		/// succeeded. It makes up to two attempts with a 500 ms pause between them.
		/// </summary>
		private bool SaveLoginBoxForm()
		{
			bool flag = false;
			FileStream fileStream = null;
			// The loop stops early once flag is true, so a successful first write is not repeated.
			for (int index = 0; index < 2; index = checked(index + 1))
			{
				bool flag2 = flag;
				if (flag2)
				{
					break;
				}
				try
				{
					// FileMode.Create truncates any existing file, so the file never keeps stale
					// bytes from a longer earlier write.
					fileStream = new FileStream(string.Concat(this.formDirectory, "LoginB.frm"), FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					// BinaryWriter writes each string with a length prefix; the "LoginB" header
					// and the four numbers as decimal text must stay in the order LoadLoginBoxForm
					// reads them.
					binaryWriter.Write("LoginB");
					int x = this.Location.X;
					binaryWriter.Write(x.ToString());
					int y = this.Location.Y;
					binaryWriter.Write(y.ToString());
					int width = this.Size.Width;
					binaryWriter.Write(width.ToString());
					int height = this.Size.Height;
					binaryWriter.Write(height.ToString());
					fileStream.Close();
					flag = true;
				}
				catch (Exception)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					// The pause gives another holder of the file time to release it before the
					// second attempt.
					Thread.Sleep(500);
				}
			}
			// A last close in case the loop ended with the stream still open; if fileStream was
			// never created, the resulting exception is swallowed.
			try
			{
				fileStream.Close();
			}
			catch (Exception)
			{
			}
			return flag;
		}

		/// <summary>
		/// Restores the location and size from LoginB.frm and returns whether it succeeded; on
		/// failure the designer placement stays.
		/// </summary>
		private bool LoadLoginBoxForm()
		{
			bool flag = false;
			FileStream fileStream = null;
			for (int index = 0; index < 2; index = checked(index + 1))
			{
				bool flag2 = flag;
				if (flag2)
				{
					break;
				}
				try
				{
					fileStream = new FileStream(string.Concat(this.formDirectory, "LoginB.frm"), FileMode.Open, FileAccess.Read);
					BinaryReader binaryReader = new BinaryReader(fileStream);
					// The header string is read only to move past it; its value is not checked.
					string text = binaryReader.ReadString();
					// Convert.ToInt16 accepts only -32768 to 32767, so a value outside that range
					// or non-numeric text throws, counts as a failed attempt, and is retried.
					this.Location = new Point((int)Convert.ToInt16(binaryReader.ReadString()), (int)Convert.ToInt16(binaryReader.ReadString()));
					Point point = new Point((int)Convert.ToInt16(binaryReader.ReadString()), (int)Convert.ToInt16(binaryReader.ReadString()));
					// The Point only carries width and height here; new Size(point) takes its X as
					// the width and its Y as the height.
					this.Size = new Size(point);
					fileStream.Close();
					flag = true;
				}
				catch (Exception ex)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					// A missing file, as on first run, ends the retries at once; other errors get
					// one more try after the pause.
					bool flag3 = ex is FileNotFoundException;
					if (flag3)
					{
						break;
					}
					Thread.Sleep(500);
				}
			}
			return flag;
		}

		/// <summary>
		/// Saves the user name and the chosen connection name to LB_UI.frm in binDirectory, each
		/// passed through EnCryptString, with the same two-attempt retry as SaveLoginBoxForm.
		/// </summary>
		private bool SaveUI()
		{
			bool flag = false;
			FileStream fileStream = null;
			for (int index = 0; index < 2; index = checked(index + 1))
			{
				bool flag2 = flag;
				if (flag2)
				{
					break;
				}
				try
				{
					fileStream = new FileStream(string.Concat(this.binDirectory, "LB_UI.frm"), FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write("LB_UI");
					// The order here, header, then user name, then connection name, must match the
					// reads in LoadUI.
					binaryWriter.Write(this.EnCryptString(this.textBoxUserName.Text));
					binaryWriter.Write(this.EnCryptString(this.comboBoxDatabase.Text));
					fileStream.Close();
					flag = true;
				}
				catch (Exception)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep(500);
				}
			}
			try
			{
				fileStream.Close();
			}
			catch (Exception)
			{
			}
			return flag;
		}

		/// <summary>
		/// Reads LB_UI.frm back, putting the decrypted user name straight into the text box and the
		/// connection name into loadedDatabaseName for Login_Activated to apply after the list is
		/// rebuilt.
		/// </summary>
		private bool LoadUI()
		{
			bool flag = false;
			FileStream fileStream = null;
			for (int index = 0; index < 2; index = checked(index + 1))
			{
				bool flag2 = flag;
				if (flag2)
				{
					break;
				}
				try
				{
					fileStream = new FileStream(string.Concat(this.binDirectory, "LB_UI.frm"), FileMode.Open, FileAccess.Read);
					BinaryReader binaryReader = new BinaryReader(fileStream);
					string a = binaryReader.ReadString();
					this.textBoxUserName.Text = this.DeCryptString(binaryReader.ReadString());
					this.loadedDatabaseName = this.DeCryptString(binaryReader.ReadString());
					fileStream.Close();
					flag = true;
				}
				catch (Exception ex)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					// As in LoadLoginBoxForm, a missing file stops the retries and leaves the
					// fields as they were.
					bool flag3 = ex is FileNotFoundException;
					if (flag3)
					{
						break;
					}
					Thread.Sleep(500);
				}
			}
			return flag;
		}

		/// <summary>
		/// Enter in the user name box logs in directly; SuppressKeyPress keeps the key from
		/// reaching the control.
		/// </summary>
		private void textBoxUserName_KeyDown(object sender, KeyEventArgs e)
		{
			bool flag = e.KeyCode == Keys.Return;
			if (flag)
			{
				this.TryLogin();
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// Enter in the password box behaves the same as in the user name box.
		/// </summary>
		private void textBoxPassword_KeyDown(object sender, KeyEventArgs e)
		{
			bool flag = e.KeyCode == Keys.Return;
			if (flag)
			{
				this.TryLogin();
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// Relabels the controls for the language code. "en", "no" and "de" have their own texts,
		/// and any other code, including "fi", gets the Swedish labels. The window title is "Login"
		/// in every branch.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			bool flag = selectedLanguage == "en";
			if (flag)
			{
				this.labelUserName.Text = "Username";
				this.labelPassword.Text = "Password";
				this.buttonOK.Text = "OK";
				this.buttonCancel.Text = "Cancel";
				this.labelDatabase.Text = "Connection";
				this.Text = "Login";
			}
			else
			{
				bool flag2 = selectedLanguage == "no";
				if (flag2)
				{
					this.labelUserName.Text = "Brukernavn";
					this.labelPassword.Text = "Passord";
					this.buttonOK.Text = "OK";
					this.buttonCancel.Text = "Avbryt";
					this.labelDatabase.Text = "Tilkobling";
					this.Text = "Login";
				}
				else
				{
					bool flag3 = selectedLanguage == "de";
					if (flag3)
					{
						this.labelUserName.Text = "Brugernavn";
						this.labelPassword.Text = "Adgangskode";
						this.buttonOK.Text = "OK";
						this.buttonCancel.Text = "Afbryd";
						this.labelDatabase.Text = "Tilslutning";
						this.Text = "Login";
					}
					else
					{
						this.labelUserName.Text = "Användarnamn";
						this.labelPassword.Text = "Lösenord";
						this.buttonOK.Text = "OK";
						this.buttonCancel.Text = "Avbryt";
						this.labelDatabase.Text = "Anslutning";
						this.Text = "Login";
					}
				}
			}
		}

		/// <summary>
		/// The outer try and finally blocks make each later step run even when an earlier one
		/// throws, so timerWait is still disposed if ReleaseComponents or base.Dispose fails.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.ReleaseComponents();
				}
				finally
				{
					try
					{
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
				// On the finalizer path only the base class is told, and managed members such as
				// timerWait are left alone, as the dispose pattern requires.
				base.Dispose(false);
			}
		}
	}
}
