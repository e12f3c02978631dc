/*
 * Defines plain record classes, an enum pair and a pipe-string helper nested in ExportList, then
 * the form logic that shows a two-dimensional string table in a grid and lets the user choose to
 * export it or not. Each record class sets defaults in its constructor and offers a Copy method
 * that overwrites its fields from another instance. The form runs its one-time setup on the first
 * Load, restoring its saved position and size from ExpLst.frm and laying out its controls. On
 * activation, while formOpen is false, it loads settings, server, connection and user, and fills
 * the grid only if the database and user settings both load. Every way of closing sets Export and
 * goes through CloseForm, which saves the layout, clears formOpen and hides the form so the next
 * activation reloads.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Data;
using System.Text;
using System.Management;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Security.Principal;
using System.DirectoryServices;
using Microsoft.Win32;

namespace Ekonomi
{
	public partial class ExportList : Form
	{
		/// <summary>
		/// Both fields start as the empty string, so a new instance never holds null until a caller
		/// assigns one.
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
		/// X and Y start at 0.0 and Name at the empty string.
		/// </summary>
		private class DocumentSize
		{
			public double X;

			public double Y;

			public string Name;

			public DocumentSize()
			{
				Y = 0.0;
				X = 0.0;
				Name = "";
			}

			/// <summary>
			/// Overwrites each field from the argument; the Name string is shared by reference,
			/// which is harmless because strings are immutable, and a null argument throws
			/// NullReferenceException.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				Y = copy.Y;
				X = copy.X;
				Name = copy.Name;
			}
		}

		/// <summary>
		/// The short levels start at 0 and the bool flags at false, so a new instance grants
		/// nothing until its fields are set.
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
			/// Copies all ten fields; a field added to the class must be added here too, or copies
			/// keep the constructor default for it.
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
		/// Each record area has a UserAccess level for Read, SaveNew, SaveChanges and Delete, some
		/// areas also have an int search limit, and the bool fields switch single features and
		/// logging kinds on or off.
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
			/// Every UserAccess field starts at None, every bool at false and every search limit at
			/// 1 rather than 0.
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
			/// Copies every field in declaration order; it must be kept in step with the field
			/// list, or a copied user silently keeps the default None, false or 1 for a new field.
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
		/// Days starts at 0 and Name at the empty string.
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
		/// Name and Abbreviation both start empty.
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
		/// Unlike the other record classes here it is public, so code outside ExportList can name
		/// it.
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
			/// Several defaults are non-zero: Suffix and UseAbbreviation are true, Decimals is 2,
			/// Round is 1.0 and StringDivider is a single space, while Ignore and Redebit start at
			/// 0.0.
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
			/// Copies all fifteen fields, including the non-zero defaults, so a copy from a fresh
			/// instance resets them.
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
		/// Percentage is a float starting at 0, not a fraction or percent check; any value is
		/// accepted.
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
		/// WindowsAuthentication, IntegratedSecurity, UserInstance and UseUserForSQLAuth all start
		/// true, ConnectTimeOut starts at 30, and the text fields start empty.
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
			/// Copies all ten fields, including Password as stored.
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
		/// Name and Currency both start empty.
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
			/// A new backup entry starts with every number at 0, every flag false and both text
			/// fields empty.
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
		/// Percent starts at 0.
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
		/// Sends and receives strings as frames: a two-byte big-endian length, then that many bytes
		/// of UTF-16 little-endian text without a byte order mark.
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
			/// Builds the length from the high byte then the low byte, so bytes 1 and 44 give 1 *
			/// 256 + 44 = 300, then reads that many bytes.
			/// </summary>
			public string ReadString()
			{
				int length = ioStream.ReadByte() * 256;
				length = ioStream.ReadByte() + length;
				byte[] buffer = new byte[length];
				int offset = 0, read;
				// Read may return fewer bytes than asked, for example on a pipe, so the loop keeps
				// reading until the frame is complete or Read returns 0.
				while (offset < length && (read = ioStream.Read(buffer, offset, length - offset)) > 0)
				{
					offset += read;
				}
				return streamEncoding.GetString(buffer);
			}

			/// <summary>
			/// For "Hi" the text encodes to 4 bytes, so it writes 0, 4, then the 4 bytes and
			/// returns 6, the encoded length plus the two prefix bytes.
			/// </summary>
			public int WriteString(string outString)
			{
				byte[] bytes = streamEncoding.GetBytes(outString);
				int length = bytes.Length;
				// The prefix holds at most 65535, so only that many bytes are written for longer
				// text.
				int limitedLength = ((length <= 65535) ? length : 65535);
				length = limitedLength;
				// The division gives the high byte and the byte cast keeps only the low 8 bits, so
				// 300 is written as 1 then 44, matching ReadString.
				ioStream.WriteByte((byte)(length / 256));
				ioStream.WriteByte((byte)length);
				ioStream.Write(bytes, 0, length);
				// Flushing pushes the frame out at once, so the reader at the other end can
				// receive it without waiting for more writes.
				ioStream.Flush();
				return bytes.Length + 2;
			}
		}

		/// <summary>
		/// Values are implicit, None = 0 up to SelectAndPrint = 10 in declaration order, so
		/// inserting or reordering members changes the numbers behind any stored or compared
		/// values.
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
		/// None = 0, Limited = 1 and Full = 2; Users2 starts every access field at None.
		/// </summary>
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}

		/// <summary>
		/// Only when loggedInUser.Admin is true does this raise every access field to Full, every
		/// search limit to 32766 and seven feature flags to true; BackupRemote, ChangePassword and
		/// the Log flags keep whatever they held, and a non-admin user is left untouched.
		/// </summary>
		private void EnsureFullRightsForAdmin()
		{
			if (loggedInUser.Admin)
			{
				loggedInUser.CustomerRead = UserAccess.Full;
				loggedInUser.CustomerSaveNew = UserAccess.Full;
				loggedInUser.CustomerSaveChanges = UserAccess.Full;
				loggedInUser.CustomerDelete = UserAccess.Full;
				loggedInUser.CustomerMaxSearchResults = 32766;
				loggedInUser.TemplateRead = UserAccess.Full;
				loggedInUser.TemplateSaveNew = UserAccess.Full;
				loggedInUser.TemplateSaveChanges = UserAccess.Full;
				loggedInUser.TemplateDelete = UserAccess.Full;
				loggedInUser.OrderRead = UserAccess.Full;
				loggedInUser.OrderSaveNew = UserAccess.Full;
				loggedInUser.OrderSaveChanges = UserAccess.Full;
				loggedInUser.OrderDelete = UserAccess.Full;
				loggedInUser.OrderMaxSearchResults = 32766;
				loggedInUser.BillRead = UserAccess.Full;
				loggedInUser.BillSaveNew = UserAccess.Full;
				loggedInUser.BillSaveChanges = UserAccess.Full;
				loggedInUser.BillDelete = UserAccess.Full;
				loggedInUser.BillMaxSearchResults = 32766;
				loggedInUser.PaymentRead = UserAccess.Full;
				loggedInUser.PaymentSaveNew = UserAccess.Full;
				loggedInUser.PaymentSaveChanges = UserAccess.Full;
				loggedInUser.PaymentDelete = UserAccess.Full;
				loggedInUser.PaymentMaxSearchResults = 32766;
				loggedInUser.VerificationRead = UserAccess.Full;
				loggedInUser.VerificationSaveNew = UserAccess.Full;
				loggedInUser.VerificationSaveChanges = UserAccess.Full;
				loggedInUser.VerificationDelete = UserAccess.Full;
				loggedInUser.CompanyRead = UserAccess.Full;
				loggedInUser.CompanySaveNew = UserAccess.Full;
				loggedInUser.CompanySaveChanges = UserAccess.Full;
				loggedInUser.CompanyDelete = UserAccess.Full;
				loggedInUser.TicketRead = UserAccess.Full;
				loggedInUser.TicketSaveNew = UserAccess.Full;
				loggedInUser.TicketSaveChanges = UserAccess.Full;
				loggedInUser.TicketDelete = UserAccess.Full;
				loggedInUser.DocumentRead = UserAccess.Full;
				loggedInUser.DocumentSaveNew = UserAccess.Full;
				loggedInUser.DocumentSaveChanges = UserAccess.Full;
				loggedInUser.DocumentDelete = UserAccess.Full;
				loggedInUser.DocumentMaxSearchResults = 32766;
				loggedInUser.OfferRead = UserAccess.Full;
				loggedInUser.OfferSaveNew = UserAccess.Full;
				loggedInUser.OfferSaveChanges = UserAccess.Full;
				loggedInUser.OfferDelete = UserAccess.Full;
				loggedInUser.OfferMaxSearchResults = 32766;
				loggedInUser.Print = true;
				loggedInUser.Settings = true;
				loggedInUser.Backup = true;
				loggedInUser.PrintTemplate = true;
				loggedInUser.MassUpdate = true;
				loggedInUser.Export = true;
				loggedInUser.Email = true;
			}
		}

		/// <summary>
		/// boolLoadFinished keeps LoadAtFirstRun to a single run even if Load fires again.
		/// </summary>
		private void ExportList_Load(object sender, EventArgs e)
		{
			if (!boolLoadFinished)
			{
				LoadAtFirstRun();
			}
		}

		/// <summary>
		/// The flag is set first; the saved position and size are restored before
		/// ExportListResizeForm so the controls are laid out against the restored size, and
		/// formOpen is cleared so the next Activated event runs the data load.
		/// </summary>
		private void LoadAtFirstRun()
		{
			boolLoadFinished = true;
			DeclareCommonParameters();
			formOpen = false;
			LoadExportListForm();
			ExportListResizeForm();
			CheckFormValues(this);
		}

		/// <summary>
		/// Activated fires each time the form gains focus, so formOpen lets the load chain run once
		/// per showing until CloseForm clears it again.
		/// </summary>
		private void ExportList_Activated(object sender, EventArgs e)
		{
			if (!formOpen)
			{
				formOpen = true;
				// Export is reset here so it only becomes true if the export button is pressed
				// during this showing.
				Export = false;
				LoadFileSettings();
				LoadSettings();
				LoadCurrentServer();
				LoadCurrentConnection();
				LoadCurrentUser();
				// The grid is filled only when both the database and the user settings load;
				// either failure shows the same message and leaves the grid as it was.
				if (!GetDatabaseFromServer(currentConnectionName))
				{
					NoConnectionToServerMessage();
				}
				else if (!LoadUserSettings(currentUserName, currentUserPassword))
				{
					NoConnectionToServerMessage();
				}
				else
				{
					FillDataGridView();
				}
			}
		}

		private void ExportList_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A user's close is cancelled so the form is only hidden and can be shown again.
			// Closing from the title bar counts as not exporting.
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
			Export = false;
			// CloseForm runs for every close reason, so the layout is saved whether or not the
			// close was cancelled.
			CloseForm();
		}

		/// <summary>
		/// item is read as a table whose row 0 holds the header texts; bLength is the column count
		/// and aLength counts the header row plus the data rows.
		/// </summary>
		private void FillDataGridView()
		{
			dataGridView.Columns.Clear();
			int columnCount = bLength;
			// With either length below 1 the grid keeps no columns, since they were already
			// cleared above.
			if (columnCount >= 1 && aLength >= 1)
			{
				DataGridViewTextBoxColumn[] columns = new DataGridViewTextBoxColumn[columnCount];
				int lastColumn = columns.Length - 1;
				for (int i = 0; i <= lastColumn; i++)
				{
					columns[i] = new DataGridViewTextBoxColumn();
					columns[i].HeaderText = item[0, i];
					dataGridView.Columns.Add(columns[i]);
				}
				DataGridViewRow[] rows = new DataGridViewRow[aLength];
				int lastRow = rows.Length - 1;
				int itemRow = 1;
				// Data rows start at item row 1 and go into grid row itemRow - 1; with aLength 4
				// and bLength 3, item rows 1 to 3 fill grid rows 0 to 2 across 3 columns.
				while (itemRow <= lastRow)
				{
					int rowIndex = itemRow - 1;
					rows[rowIndex] = new DataGridViewRow();
					dataGridView.Rows.Add(rows[rowIndex]);
					for (int j = 0; j <= lastColumn; j++)
					{
						dataGridView.Rows[rowIndex].Cells[j].Value = item[itemRow, j];
					}
					itemRow++;
				}
				// After sizing to content, each width is clamped to 30..250 pixels, so an
				// autosized 12 becomes 30 and 400 becomes 250.
				dataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
				int lastGridColumn = dataGridView.Columns.Count - 1;
				for (int j = 0; j <= lastGridColumn; j++)
				{
					if (dataGridView.Columns[j].Width < 30)
					{
						dataGridView.Columns[j].Width = 30;
					}
					else if (dataGridView.Columns[j].Width > 250)
					{
						dataGridView.Columns[j].Width = 250;
					}
				}
			}
		}

		/// <summary>
		/// The form is only hidden, so the same instance is shown again later; clearing formOpen
		/// makes the next activation reload.
		/// </summary>
		private void CloseForm()
		{
			SaveExportListForm();
			formOpen = false;
			Visible = false;
		}

		/// <summary>
		/// The offsets are how far the current form size exceeds its scaled design size of 244 by
		/// 153, less half the extra scale values, and they move the buttons down and right and grow
		/// the grid to match.
		/// </summary>
		private void ExportListResizeForm()
		{
			int widthOffset = Size.Width - Convert.ToInt32(autoScaleRatioX * 244.0) - Convert.ToInt32(autoScaleExtraX * 0.5);
			int heightOffset = Size.Height - Convert.ToInt32(autoScaleRatioY * 153.0) - Convert.ToInt32(autoScaleExtraY * 0.5);
			// With ratios 1, extras 0 and a 344 by 203 form, widthOffset is 100 and heightOffset
			// 50, so Export goes to (12, 130), Close to (241, 130) and the grid becomes 304 by
			// 112.
			Point location = new Point(Convert.ToInt32(autoScaleRatioX * 12.0), Convert.ToInt32(autoScaleRatioY * 80.0) + heightOffset);
			buttonExport.Location = location;
			location = new Point(Convert.ToInt32(autoScaleRatioX * 141.0) + widthOffset, Convert.ToInt32(autoScaleRatioY * 80.0) + heightOffset);
			buttonClose.Location = location;
			location = new Point(Convert.ToInt32(autoScaleRatioX * 204.0) + widthOffset, Convert.ToInt32(autoScaleRatioY * 62.0) + heightOffset);
			// The Size(Point) constructor takes X as the width and Y as the height.
			Size size = new Size(location);
			dataGridView.Size = size;
		}

		/// <summary>
		/// Writes a marker string followed by X, Y, width and height as decimal strings, retrying
		/// up to maxSaveAttempts times with a timeBetweenSaveLoad pause after each failure; it
		/// returns true on the first success and false when every attempt fails.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveExportListForm()
		{
			FileStream fileStream = null;
			int attempt = 0;
			while (attempt < maxSaveAttempts)
			{
				try
				{
					// The path is built by plain concatenation, so formDirectory must end with a
					// separator; FileMode.Create truncates any earlier file.
					fileStream = new FileStream(formDirectory + "ExpLst.frm", FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					// BinaryWriter writes each string with a length prefix, which
					// LoadExportListForm reads back with ReadString in the same order.
					binaryWriter.Write("ExpLst");
					binaryWriter.Write(Location.X.ToString());
					binaryWriter.Write(Location.Y.ToString());
					binaryWriter.Write(Size.Width.ToString());
					binaryWriter.Write(Size.Height.ToString());
					fileStream.Close();
					return true;
				}
				catch (Exception)
				{
					// If the FileStream constructor threw, fileStream is null or still refers to
					// an earlier stream, and the inner catch absorbs any failure of this close.
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep(timeBetweenSaveLoad);
				}
				attempt++;
			}
			// A final close attempt after all retries fail; any exception from it is swallowed so
			// the method still returns false.
			try
			{
				fileStream.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Reads the fields in the order SaveExportListForm wrote them and applies them to the
		/// form; a missing file returns false at once, while any other failure is retried up to
		/// maxLoadAttempts times.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadExportListForm()
		{
			FileStream stream = null;
			int attempt = 0;
			while (attempt < maxLoadAttempts)
			{
				try
				{
					stream = new FileStream(formDirectory + "ExpLst.frm", FileMode.Open, FileAccess.Read);
					BinaryReader binaryReader = new BinaryReader(stream);
					// The marker string is read only to move past it; its value is not checked.
					binaryReader.ReadString();
					// Convert.ToInt16 throws for text outside the short range or not numeric,
					// which lands in the catch and is retried.
					Point point = new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
					// Location is applied before the size is read, so a failure while reading the
					// size leaves the new location in place.
					Location = point;
					point = new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
					Size size = new Size(point);
					Size = size;
					stream.Close();
					return true;
				}
				catch (Exception ex)
				{
					try
					{
						stream.Close();
					}
					catch (Exception)
					{
					}
					// A FileNotFoundException means nothing was ever saved, so retrying would not
					// help and the form keeps its designer size and position.
					if (ex is FileNotFoundException)
					{
						return false;
					}
					Thread.Sleep(timeBetweenSaveLoad);
				}
				attempt++;
			}
			return false;
		}

		/// <summary>
		/// Export is set before CloseForm, so it holds the choice once the form is hidden.
		/// </summary>
		private void buttonExport_Click(object sender, EventArgs e)
		{
			Export = true;
			CloseForm();
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			Export = false;
			CloseForm();
		}

		/// <summary>
		/// Setting Size in LoadExportListForm also raises this event, so controls follow every size
		/// change, including the restored one.
		/// </summary>
		private void ExportList_SizeChanged(object sender, EventArgs e)
		{
			ExportListResizeForm();
		}

		/// <summary>
		/// Only "en", "no" and "de" are matched; any other value, including null, gets the texts in
		/// the final branch.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			if (selectedLanguage == "en")
			{
				buttonExport.Text = "Export";
				buttonClose.Text = "Close";
				Text = "List";
			}
			else if (selectedLanguage == "no")
			{
				buttonExport.Text = "Eksportere";
				buttonClose.Text = "Lukk";
				Text = "Liste";
			}
			else if (selectedLanguage == "de")
			{
				buttonExport.Text = "Eksportere";
				buttonClose.Text = "Lukk";
				Text = "Liste";
			}
			else
			{
				buttonExport.Text = "Exportera";
				buttonClose.Text = "Stäng";
				Text = "Lista";
			}
		}

		/// <summary>
		/// The nested finally blocks make sure base.Dispose and then timerWait.Dispose still run if
		/// DisposeComponents throws; the finalizer path calls only base.Dispose(false).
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
						timerWait.Dispose();
					}
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
