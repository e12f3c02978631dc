/*
 * Adds disposal, nested data-holder classes, a length-prefixed string reader/writer, two enums,
 * and the search filter and language handlers to the DocumentSearch form. Each holder class sets
 * defaults in its constructor and has a Copy method that overwrites every field from another
 * instance, so one object can be refilled without a new reference. StreamString frames strings on
 * a shared Stream as a two-byte length followed by UTF-16 bytes, and both ends must use that
 * framing. The handlers keep the Yes/No filter checkboxes apart, tie the due-date pickers to their
 * checkbox, and relabel the controls for a language code.
 */
using BarcodeLib;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.IO.Ports;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.ExceptionServices;
using ZXing;
namespace Ekonomi
{
	public partial class DocumentSearch : Form
	{
		#region protected override void Dispose(bool disposing)
		#pragma warning disable 1591
		/// <summary>
		/// The attribute lets exceptions that the runtime treats as corrupted process state reach
		/// the try/finally blocks below instead of bypassing them, so the cleanup chain still runs.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		#pragma warning restore 1591
		{
			// Managed members are released only when disposing is true; on the finalizer path
			// (false) only the base class is told, and timerWait is not touched because it may
			// already have been finalized.
			if (disposing)
			{
				try
				{
					#region Free managed resources.
					// Runs first; whether or not it throws, the finally blocks below still dispose
					// the base form and timerWait.
					DisposeComponents();
					#endregion
				}
				finally
				{
					// The nested try/finally makes timerWait.Dispose run even if
					// base.Dispose(true) throws, so a failure in one step never skips the other.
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
		#endregion

		#region Structures

		/// <summary>
		/// Pairs a table Name with ShowName; both start as empty strings, never null, so callers
		/// can read them without null checks. It has no Copy method.
		/// </summary>
		class MainDatabaseTables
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
		/// X, Y and Name all start empty (0, 0, ""), so a new instance holds no size until filled.
		/// </summary>
		class DocumentSize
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
			/// Field-by-field overwrite from another instance; passing null throws
			/// NullReferenceException, and the same holds for every Copy method here.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				X = copy.X;
				Y = copy.Y;
				Name = copy.Name;
			}

		}

		/// <summary>
		/// Every permission starts off: the short levels at 0 and the bool flags at false, so a new
		/// Users grants nothing until assigned.
		/// </summary>
		class Users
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
			/// Copies all ten fields; Customer is copied before Administrator, but the order has no
			/// effect because each assignment is independent.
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
		/// Per-area rights use UserAccess, and the areas with search lists also carry a
		/// MaxSearchResults count.
		/// </summary>
		class Users2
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
			/// Defaults deny everything: every UserAccess field is None, every bool is false, Admin
			/// is false and PasswordCriteria is 0.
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
				// Each MaxSearchResults count starts at 1, not 0, so an object that was never
				// filled still allows one result rather than none.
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
			/// Copies every field declared above, so a field added to Users2 must also be added
			/// here or copies will silently keep the old value.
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
		/// Days starts at 0 and Name at "", and Copy moves both.
		/// </summary>
		class Terms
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
		/// Name and Abbreviation both start as empty strings.
		/// </summary>
		class Units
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
		/// Public, unlike most of the holder classes here, so it can be used outside the form.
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
			/// Defaults: Suffix true, Decimals 2, Round 1, UseAbbreviation true, StringDivider a
			/// single space; the other bools are false and Ignore and Redebit are 0.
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
			/// Copies all fifteen fields, including StringDivider and both double values.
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
		/// Percentage is a float starting at 0; Copy moves it together with Name.
		/// </summary>
		class Vats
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
		/// Holds only a Name, starting as "".
		/// </summary>
		class PriceGroup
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
		/// Connection settings with non-empty defaults: WindowsAuthentication, IntegratedSecurity,
		/// UserInstance and UseUserForSQLAuth are true and ConnectTimeOut is 30.
		/// </summary>
		class DatabaseConnections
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
			/// Copies all ten settings, Username and Password included.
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
		/// Name and Currency start as empty strings; Currency is plain text, not a Currencies
		/// reference.
		/// </summary>
		class Countries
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
		/// Every option starts off or zero: Frequency, Message and DatabaseNumber at 0, the bools
		/// at false, Name and Folder at "".
		/// </summary>
		class Backups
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
		/// Holds only a Name, starting as "".
		/// </summary>
		class Titles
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
		/// Percent is a float starting at 0.
		/// </summary>
		class StandardDiscounts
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
		/// Reads and writes framed strings: two bytes of big-endian length, then that many bytes of
		/// UTF-16 little-endian text, with no byte-order mark.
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
			/// Blocks until the full frame has arrived, because the loop keeps calling Read until
			/// length bytes are in the buffer.
			/// </summary>
			public string ReadString()
			{
				// High byte first: bytes 0x01 then 0x2C give 1*256 + 44 = 300.
				int length = ioStream.ReadByte() * 256;
				length += ioStream.ReadByte();

				byte[] buffer = new byte[length];
				int offset = 0, read;
				// Read may return fewer bytes than asked for, so the offset advances by each
				// count; if Read returns 0 the loop stops and any unfilled tail of the buffer,
				// still zero, is decoded as well.
				while (offset < length && (read = ioStream.Read(buffer, offset, length - offset)) > 0)
				{
					offset += read;
				}

				// A length of 0 yields an empty string.
				return streamEncoding.GetString(buffer);
			}

			/// <summary>
			/// Sends one frame and flushes it at once, so the reader gets the data without waiting
			/// for a later write.
			/// </summary>
			public int WriteString(string outString)
			{
				byte[] buffer = streamEncoding.GetBytes(outString);
				// Two bytes can only express 0 to 65535, so an encoded string longer than that has
				// only its first 65535 bytes written.
				int length = Math.Min(buffer.Length, 65535);

				// Splits the length into high and low bytes: 300 becomes 300/256 = 1 and 300 & 255
				// = 44.
				ioStream.WriteByte((byte)(length / 256));
				ioStream.WriteByte((byte)(length & 255));
				ioStream.Write(buffer, 0, length);
				ioStream.Flush();

				// Gives the encoded size plus the two prefix bytes: "Hi" encodes to 4 bytes, so
				// the prefix is 0x00 0x04 and the result is 6.
				return buffer.Length + 2;
			}
		}

		#endregion

		#region Enums

		/// <summary>
		/// Each member has an explicit number, so reordering or inserting members does not change
		/// the value of existing ones.
		/// </summary>
		enum SqlTransactionType : short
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
		/// Values rise from None (0) through Limited (1) to Full (2); None is also the default
		/// value of any field of this type.
		/// </summary>
		public enum UserAccess : short
		{
			None = 0,
			Limited = 1,
			Full = 2
		}

		#endregion

		#region Event handlers

		#pragma warning disable 1591

		/// <summary>
		/// Acts only while this checkbox has focus, so a change made from code, including the
		/// partner handler unchecking it, does not cascade back; Yes and No can both be left
		/// unchecked.
		/// </summary>
		private void checkBoxTerminatedYes_CheckedChanged(object sender, EventArgs e)
		{
			bool state = true;
			if (checkBoxTerminatedYes.Focused == state && checkBoxTerminatedYes.Checked == state)
			{
				checkBoxTerminatedNo.Checked = false;
			}
		}

		/// <summary>
		/// Same focus rule: checking No with the user's focus clears Yes.
		/// </summary>
		private void checkBoxFinalisedNo_CheckedChanged(object sender, EventArgs e)
		{
			bool state = true;
			if (checkBoxFinalisedNo.Focused == state && checkBoxFinalisedNo.Checked == state)
			{
				checkBoxFinalisedYes.Checked = false;
			}
		}

		private void checkBoxTerminatedNo_CheckedChanged(object sender, EventArgs e)
		{
			bool state = true;
			if (checkBoxTerminatedNo.Focused == state && checkBoxTerminatedNo.Checked == state)
			{
				checkBoxTerminatedYes.Checked = false;
			}
		}

		/// <summary>
		/// The clear and close buttons delegate all their work to ClearForm and CloseForm.
		/// </summary>
		private void buttonClear_Click(object sender, EventArgs e)
		{
			ClearForm();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			CloseForm();
		}

		/// <summary>
		/// Same focus-guarded exclusion for the Accepted pair.
		/// </summary>
		private void checkBoxAcceptedYes_CheckedChanged(object sender, EventArgs e)
		{
			bool state = true;
			if (checkBoxAcceptedYes.Focused == state && checkBoxAcceptedYes.Checked == state)
			{
				checkBoxAcceptedNo.Checked = false;
			}
		}

		private void checkBoxAcceptedNo_CheckedChanged(object sender, EventArgs e)
		{
			bool state = true;
			if (checkBoxAcceptedNo.Focused == state && checkBoxAcceptedNo.Checked == state)
			{
				checkBoxAcceptedYes.Checked = false;
			}
		}

		/// <summary>
		/// Both due-date pickers follow the checkbox, so the range can only be edited while the
		/// filter is on.
		/// </summary>
		private void checkBoxDueDate_CheckedChanged(object sender, EventArgs e)
		{
			bool state = true;
			if (checkBoxDueDate.Checked == state)
			{
				dateTimePickerDueDateFrom.Enabled = true;
				dateTimePickerDueDateTo.Enabled = true;
			}
			else
			{
				dateTimePickerDueDateFrom.Enabled = false;
				dateTimePickerDueDateTo.Enabled = false;
			}
		}

		/// <summary>
		/// Keeps the range ordered: the To picker cannot be set earlier than the From date.
		/// </summary>
		private void dateTimePickerDueDateFrom_ValueChanged(object sender, EventArgs e)
		{
			DateTime selection = dateTimePickerDueDateFrom.Value;
			// Raising MinDate above the To picker's current Value moves that Value up to the new
			// MinDate, so an earlier To date is pulled forward.
			dateTimePickerDueDateTo.MinDate = selection;
		}

		/// <summary>
		/// Relabels the same set of controls in the same order in every branch, and the window
		/// title stays "DocumentSearch" in all of them.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			// The comparison is ordinal and case-sensitive, so "EN", null or any unlisted code
			// falls through to the final branch.
			if (selectedLanguage == "en")
			{
				labelCompany.Text = "Company";
				labelCustomerGroup.Text = "Customer group";
				buttonClear.Text = "Clear";
				buttonCancel.Text = "Close";
				buttonSearch.Text = "Search";
				labelDate.Text = "to";
				checkBoxDate.Text = "Date";
				checkBoxFinalisedNo.Text = "No";
				checkBoxFinalisedYes.Text = "Yes";
				labelFinalised.Text = "Finalised";
				checkBoxCurrency.Text = "Currency";
				checkBoxCreated.Text = "Created";
				labelModified.Text = "to";
				checkBoxModified.Text = "Last changed";
				labelCreated.Text = "to";
				labelComment.Text = "Comment";
				labelCustomer.Text = "Customer";
				checkBoxTerminatedNo.Text = "No";
				checkBoxTerminatedYes.Text = "Yes";
				labelTerminated.Text = "Terminated";
				labelTitle.Text = "Title";
				labelText.Text = "Text";
				checkBoxAcceptedNo.Text = "No";
				checkBoxAcceptedYes.Text = "Yes";
				labelAccepted.Text = "Accepted";
				labelDueDate.Text = "to";
				checkBoxDueDate.Text = "Due date";
				this.Text = "DocumentSearch";
			}
			else if (selectedLanguage == "no")
			{
				labelCompany.Text = "Bedrift";
				labelCustomerGroup.Text = "Kundegruppe";
				buttonClear.Text = "Tøm";
				buttonCancel.Text = "Lukk";
				buttonSearch.Text = "Søk";
				labelDate.Text = "til";
				checkBoxDate.Text = "Dato";
				checkBoxFinalisedNo.Text = "Nei";
				checkBoxFinalisedYes.Text = "Ja";
				labelFinalised.Text = "Fullført";
				checkBoxCurrency.Text = "Valuta";
				checkBoxCreated.Text = "Opprettet";
				labelModified.Text = "til";
				checkBoxModified.Text = "Siste endret";
				labelCreated.Text = "til";
				labelComment.Text = "Kommentar";
				labelCustomer.Text = "Kunde";
				checkBoxTerminatedNo.Text = "Nei";
				checkBoxTerminatedYes.Text = "Ja";
				labelTerminated.Text = "Avlyst";
				labelTitle.Text = "Titel";
				labelText.Text = "Tekst";
				checkBoxAcceptedNo.Text = "Nei";
				checkBoxAcceptedYes.Text = "Ja";
				labelAccepted.Text = "Akseptert";
				labelDueDate.Text = "til";
				checkBoxDueDate.Text = "Forfallsdato";
				this.Text = "DocumentSearch";
			}
			else if (selectedLanguage == "de")
			{
				labelCompany.Text = "Selskab";
				labelCustomerGroup.Text = "Kundegruppe";
				buttonClear.Text = "Tøm";
				buttonCancel.Text = "Lukk";
				buttonSearch.Text = "Søg";
				labelDate.Text = "til";
				checkBoxDate.Text = "Dato";
				checkBoxFinalisedNo.Text = "Nej";
				checkBoxFinalisedYes.Text = "Ja";
				labelFinalised.Text = "Afsluttet";
				checkBoxCurrency.Text = "Valuta";
				checkBoxCreated.Text = "Oprettet";
				labelModified.Text = "til";
				checkBoxModified.Text = "Sidst ændret";
				labelCreated.Text = "til";
				labelComment.Text = "Kommentar";
				labelCustomer.Text = "Kunde";
				checkBoxTerminatedNo.Text = "Nej";
				checkBoxTerminatedYes.Text = "Ja";
				labelTerminated.Text = "Annuleret";
				labelTitle.Text = "Titel";
				labelText.Text = "Tekst";
				checkBoxAcceptedNo.Text = "Nej";
				checkBoxAcceptedYes.Text = "Ja";
				labelAccepted.Text = "Accepteret";
				labelDueDate.Text = "til";
				checkBoxDueDate.Text = "Forfaldsdato";
				this.Text = "DocumentSearch";
			}
			else
			{
				// Default branch, used for every code other than "en", "no" and "de".
				labelCompany.Text = "Företag";
				labelCustomerGroup.Text = "Kundgrupp";
				buttonClear.Text = "Rensa";
				buttonCancel.Text = "Stäng";
				buttonSearch.Text = "Sök";
				labelDate.Text = "till";
				checkBoxDate.Text = "Datum";
				checkBoxFinalisedNo.Text = "Nej";
				checkBoxFinalisedYes.Text = "Ja";
				labelFinalised.Text = "Slutförd";
				checkBoxCurrency.Text = "Valuta";
				checkBoxCreated.Text = "Skapad";
				labelModified.Text = "till";
				checkBoxModified.Text = "Senast ändrad";
				labelCreated.Text = "till";
				labelComment.Text = "Kommentar";
				labelCustomer.Text = "Kund";
				checkBoxTerminatedNo.Text = "Nej";
				checkBoxTerminatedYes.Text = "Ja";
				labelTerminated.Text = "Makulerad";
				labelTitle.Text = "Titel";
				labelText.Text = "Text";
				checkBoxAcceptedNo.Text = "Nej";
				checkBoxAcceptedYes.Text = "Ja";
				labelAccepted.Text = "Accepterad";
				labelDueDate.Text = "till";
				checkBoxDueDate.Text = "Förfallodatum";
				this.Text = "DocumentSearch";
			}
		}
		#pragma warning restore 1591
		#endregion
	}
}
