/*
 * Holds the PrintLabel form's nested data classes, a length-prefixed string reader and writer over
 * a Stream, the alignment and text-change handlers for label rows 5 to 10, caption localization
 * and disposal. Most of the data classes follow one pattern: public fields, a constructor that
 * sets defaults, and a Copy method that overwrites every field from another instance. The row
 * handlers all end in PrintLabelTextBoxChanged, so editing any row goes through that single
 * method. Dispose runs Remove, then the base disposal, then disposes timerWait, and each step runs
 * even if the one before it throws.
 */
using BarcodeLib;
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Management.Instrumentation;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ZXing;

namespace Ekonomi
{
	public partial class PrintLabel : Form
	{
		/// <summary>
		/// The members have no explicit values, so they are numbered 0 to 10 in declaration order
		/// with None as 0. Inserting a member in the middle renumbers every member after it, which
		/// matters anywhere these values are stored or compared as numbers.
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
		/// A pair of table names. Unlike the other holders here, it has no Copy method.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;

			public string ShowName;

			public MainDatabaseTables()
			{
				// Chained assignment: ShowName is set to "" and the result is assigned to Name, so
				// both fields start empty instead of null.
				Name = (ShowName = "");
			}
		}

		/// <summary>
		/// Two double coordinates and a name. The constructor starts both coordinates at zero and
		/// the name empty.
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
			/// Overwrites all three fields from copy. A null copy throws NullReferenceException
			/// before any field changes, because the first line already dereferences it.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				X = copy.X;
				Y = copy.Y;
				Name = copy.Name;
			}
		}

		/// <summary>
		/// Per-area levels are stored as short and three features as booleans. A new instance has
		/// every level at 0 and every flag false.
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
				Name = (Password = "");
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
			/// Copy assigns Customer before Administrator, unlike the declaration order. The order
			/// has no effect because each field is assigned on its own.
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
		/// Underlying short values are None = 0, Limited = 1 and Full = 2. The type is public
		/// because public fields of Users2 use it.
		/// </summary>
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}

		/// <summary>
		/// A per-user permission set. Each business area has Read, SaveNew, SaveChanges and Delete
		/// levels. Customer, Order, Bill, Payment, Document and Offer also have a MaxSearchResults
		/// count, while Verification, Company, Ticket and Template do not. Feature flags and Log
		/// flags follow; the Log flag names parallel the SqlTransactionType members.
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
			/// A fresh instance grants nothing: every access level is None and every flag is false.
			/// The MaxSearchResults fields are the exception, starting at 1 rather than 0.
			/// </summary>
			public Users2()
			{
				// The nested chained assignment sets Password, FullName and UserName all to "".
				UserName = (FullName = (Password = ""));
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
			/// Copies field by field. When a field is added to Users2, it must also be added here.
			/// Otherwise Copy silently leaves that field at the target's old value.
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
		/// A day count with a name. A new instance has zero days and an empty name.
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
		/// A unit name with its abbreviation, both starting empty.
		/// </summary>
		private class Units
		{
			public string Name;

			public string Abbreviation;

			public Units()
			{
				Name = (Abbreviation = "");
			}

			public void Copy(Units copy)
			{
				Name = copy.Name;
				Abbreviation = copy.Abbreviation;
			}
		}

		/// <summary>
		/// Currency formatting settings. Unlike most holders here it is public, and its defaults
		/// are not all zero or false (see the constructor).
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
			/// Non-trivial defaults: Suffix true, Decimals 2, Round 1.0, UseAbbreviation true and
			/// StringDivider a single space. International, Name and Abbreviation start empty; the
			/// remaining flags start false and the doubles at zero.
			/// </summary>
			public Currencies()
			{
				International = (Name = (Abbreviation = ""));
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
			/// Copies all fifteen fields. Round, Ignore and Redebit are copied as doubles without
			/// conversion.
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
		/// A named rate stored as a float percentage, starting at zero.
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
		/// Holds a single name. Copy replaces only that name.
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
		/// Connection settings for a database entry. Four of the booleans default to true, and
		/// ConnectTimeOut defaults to 30.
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
				// Nested chained assignment: Password is set to "", and the result flows outward
				// to Username, DataSource, FileName and Name.
				Name = (FileName = (DataSource = (Username = (Password = ""))));
				WindowsAuthentication = true;
				IntegratedSecurity = true;
				UserInstance = true;
				ConnectTimeOut = 30;
				UseUserForSQLAuth = true;
			}

			/// <summary>
			/// Copies all ten fields, including the credentials, into this instance.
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
		/// A country name with a currency string, both starting empty.
		/// </summary>
		private class Countries
		{
			public string Name;

			public string Currency;

			public Countries()
			{
				Name = (Currency = "");
			}

			public void Copy(Countries copy)
			{
				Name = copy.Name;
				Currency = copy.Currency;
			}
		}

		/// <summary>
		/// Backup job settings. Numeric fields start at 0, flags at false, and Name and Folder
		/// empty.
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
				Name = (Folder = "");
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
		/// Holds a single name, starting empty.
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
		/// A single float percent, starting at zero.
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
		/// Frames strings on a Stream as a two-byte big-endian length followed by UTF-16 bytes. The
		/// length counts bytes, not characters, so both ends of the stream must use this same
		/// format.
		/// </summary>
		public class StreamString
		{
			public Stream ioStream;

			public UnicodeEncoding streamEncoding;

			public StreamString(Stream ioStream)
			{
				this.ioStream = ioStream;
				// The parameterless UnicodeEncoding is little-endian UTF-16, and GetBytes emits no
				// byte-order mark. Each char therefore costs exactly two bytes.
				streamEncoding = new UnicodeEncoding();
			}

			public string ReadString()
			{
				// The high byte is read first, then the low byte. For example, the bytes 1 and 4
				// give 1*256 + 4 = 260 bytes to read, which is 130 chars.
				int num = (ioStream.ReadByte() * 256) + ioStream.ReadByte();
				byte[] array = new byte[num];
				// The offset tracks how many of the num bytes have been filled so far.
				int offset = 0, read;
				// Stream.Read may return fewer bytes than requested, so the loop keeps reading
				// until num bytes arrive. If Read returns 0 at end of stream, the loop stops early
				// and the unfilled tail of the array stays zero.
				while (offset < num && (read = ioStream.Read(array, offset, num - offset)) > 0)
				{
					offset += read;
				}
				// Decodes the whole array, including any unfilled zero bytes left by an early end
				// of stream.
				return streamEncoding.GetString(array);
			}

			public int WriteString(string outString)
			{
				// Each char of outString becomes two bytes, so a 130-char string encodes to 260
				// bytes.
				byte[] bytes = streamEncoding.GetBytes(outString);
				int num = bytes.Length;
				// The prefix can express at most 65535, so longer encodings are cut to their first
				// 65535 bytes. For example, 70000 bytes writes a prefix of 65535 followed by only
				// 65535 bytes.
				int num2 = ((num <= 65535) ? num : 65535);
				num = num2;
				// Writes num / 256 as the high byte, then the cast keeps only the low eight bits.
				// For 260 that writes 1 then 4, matching what ReadString expects.
				ioStream.WriteByte((byte)(num / 256));
				ioStream.WriteByte((byte)num);
				ioStream.Write(bytes, 0, num);
				// Flushes so the frame reaches the underlying stream now rather than waiting in a
				// buffer.
				ioStream.Flush();
				// Returns the full encoded length plus the two prefix bytes, even when the body
				// was cut to 65535. The result can therefore exceed the number of bytes actually
				// written.
				return bytes.Length + 2;
			}
		}

		/// <summary>
		/// Applies the alignment named in the row's combo box to the current selection of the
		/// matching rich text box. It then reports the change through PrintLabelTextBoxChanged. The
		/// handlers for rows 6 to 10 below follow the same pattern, each pairing one combo box with
		/// one row.
		/// </summary>
		private void comboBoxPosition5_SelectionChangeCommitted(object sender, EventArgs e)
		{
			richTextBoxRow5.SelectionAlignment = SetAlignmentFromString(comboBoxPosition5.Text);
			PrintLabelTextBoxChanged();
		}

		private void comboBoxPosition6_SelectionChangeCommitted(object sender, EventArgs e)
		{
			richTextBoxRow6.SelectionAlignment = SetAlignmentFromString(comboBoxPosition6.Text);
			PrintLabelTextBoxChanged();
		}

		private void comboBoxPosition7_SelectionChangeCommitted(object sender, EventArgs e)
		{
			richTextBoxRow7.SelectionAlignment = SetAlignmentFromString(comboBoxPosition7.Text);
			PrintLabelTextBoxChanged();
		}

		private void comboBoxPosition8_SelectionChangeCommitted(object sender, EventArgs e)
		{
			richTextBoxRow8.SelectionAlignment = SetAlignmentFromString(comboBoxPosition8.Text);
			PrintLabelTextBoxChanged();
		}

		private void comboBoxPosition9_SelectionChangeCommitted(object sender, EventArgs e)
		{
			richTextBoxRow9.SelectionAlignment = SetAlignmentFromString(comboBoxPosition9.Text);
			PrintLabelTextBoxChanged();
		}

		private void comboBoxPosition10_SelectionChangeCommitted(object sender, EventArgs e)
		{
			richTextBoxRow10.SelectionAlignment = SetAlignmentFromString(comboBoxPosition10.Text);
			PrintLabelTextBoxChanged();
		}

		/// <summary>
		/// A shared handler, so sender must be a RichTextBox or the cast throws. It reacts only
		/// while the sender has focus. Text set in code while the box is unfocused therefore does
		/// not call PrintLabelTextBoxChanged.
		/// </summary>
		private void richTextBoxRow_TextChanged(object sender, EventArgs e)
		{
			bool focused = true;
			if (((RichTextBox)sender).Focused == focused)
			{
				PrintLabelTextBoxChanged();
			}
		}

		/// <summary>
		/// Sets captions for the codes "en", "no", "de" and "fi". Any other value, including null,
		/// falls through to the final branch. The comparison is exact and case-sensitive, so "EN"
		/// also gets the final branch. All five branches set the same twenty-one captions, so a new
		/// control needs a line in every branch.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			if (selectedLanguage == "en")
			{
				buttonFont1.Text = "Font";
				buttonFont2.Text = "Font";
				buttonFont3.Text = "Font";
				buttonFont4.Text = "Font";
				buttonFont5.Text = "Font";
				buttonFont6.Text = "Font";
				buttonFont7.Text = "Font";
				buttonFont8.Text = "Font";
				buttonFont9.Text = "Font";
				buttonFont10.Text = "Font";
				labelCompany.Text = "Not used (Company)";
				labelName.Text = "Name";
				buttonClear.Text = "Clear";
				buttonDelete.Text = "Delete";
				buttonSaveChanges.Text = "Save Changes";
				buttonSaveNew.Text = "Save New";
				columnHeaderName.Text = "Name";
				groupBoxLabel.Text = "Label profile";
				buttonClose.Text = "Close";
				Text = "Label template";
			}
			else if (selectedLanguage == "no")
			{
				buttonFont1.Text = "Font";
				buttonFont2.Text = "Font";
				buttonFont3.Text = "Font";
				buttonFont4.Text = "Font";
				buttonFont5.Text = "Font";
				buttonFont6.Text = "Font";
				buttonFont7.Text = "Font";
				buttonFont8.Text = "Font";
				buttonFont9.Text = "Font";
				buttonFont10.Text = "Font";
				labelCompany.Text = "Not used (Bedrift)";
				labelName.Text = "Navn";
				buttonClear.Text = "Tøm";
				buttonDelete.Text = "Slette";
				buttonSaveChanges.Text = "Lagre Endring";
				buttonSaveNew.Text = "Lagre Ny";
				columnHeaderName.Text = "Navn";
				groupBoxLabel.Text = "Etikettprofil";
				buttonClose.Text = "Lukk";
				Text = "Etikettmal";
			}
			else if (selectedLanguage == "de")
			{
				buttonFont1.Text = "Skrifttype";
				buttonFont2.Text = "Skrifttype";
				buttonFont3.Text = "Skrifttype";
				buttonFont4.Text = "Skrifttype";
				buttonFont5.Text = "Skrifttype";
				buttonFont6.Text = "Skrifttype";
				buttonFont7.Text = "Skrifttype";
				buttonFont8.Text = "Skrifttype";
				buttonFont9.Text = "Skrifttype";
				buttonFont10.Text = "Skrifttype";
				labelCompany.Text = "Not used (Selskab)";
				labelName.Text = "Navn";
				buttonClear.Text = "Tøm";
				buttonDelete.Text = "Slet";
				buttonSaveChanges.Text = "Gem Ændring";
				buttonSaveNew.Text = "Gem Ny";
				columnHeaderName.Text = "Navn";
				groupBoxLabel.Text = "Etikettprofil";
				buttonClose.Text = "Lukk";
				Text = "Etikettskabelon";
			}
			else if (selectedLanguage == "fi")
			{
				buttonFont1.Text = "XXXX";
				buttonFont2.Text = "XXXX";
				buttonFont3.Text = "XXXX";
				buttonFont4.Text = "XXXX";
				buttonFont5.Text = "XXXX";
				buttonFont6.Text = "XXXX";
				buttonFont7.Text = "XXXX";
				buttonFont8.Text = "XXXX";
				buttonFont9.Text = "XXXX";
				buttonFont10.Text = "XXXX";
				labelCompany.Text = "Not used (Företag)";
				labelName.Text = "Nimi";
				buttonClear.Text = "Tyhjentää";
				buttonDelete.Text = "Poistaa";
				buttonSaveChanges.Text = "Säästä Muutos";
				buttonSaveNew.Text = "Säästä Uusi";
				columnHeaderName.Text = "Nimi";
				groupBoxLabel.Text = "XXXX";
				buttonClose.Text = "Kiinni";
				Text = "XXXX";
			}
			else
			{
				buttonFont1.Text = "Teckensnitt";
				buttonFont2.Text = "Teckensnitt";
				buttonFont3.Text = "Teckensnitt";
				buttonFont4.Text = "Teckensnitt";
				buttonFont5.Text = "Teckensnitt";
				buttonFont6.Text = "Teckensnitt";
				buttonFont7.Text = "Teckensnitt";
				buttonFont8.Text = "Teckensnitt";
				buttonFont9.Text = "Teckensnitt";
				buttonFont10.Text = "Teckensnitt";
				labelCompany.Text = "Not used (Företag)";
				labelName.Text = "Namn";
				buttonClear.Text = "Rensa";
				buttonDelete.Text = "Ta Bort";
				buttonSaveChanges.Text = "Spara Ändring";
				buttonSaveNew.Text = "Spara Ny";
				columnHeaderName.Text = "Namn";
				groupBoxLabel.Text = "Etikettprofil";
				buttonClose.Text = "Stäng";
				Text = "Etikettmall";
			}
		}

		/// <summary>
		/// This attribute lets the method handle exceptions that signal corrupted process state,
		/// which the runtime would otherwise keep from it.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool inheritedDispose)
		{
			// True means an explicit Dispose call, where managed members such as timerWait may
			// still be touched. False comes from finalization, where only the base class cleanup
			// runs.
			if (inheritedDispose)
			{
				try
				{
					// Remove runs first, before any of the form's own resources are released.
					Remove();
				}
				finally
				{
					// The nested finally blocks make base disposal run even if Remove throws. They
					// also make timerWait get disposed even if base.Dispose throws.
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
				// On the finalizer path timerWait is left alone, and only the base class releases
				// its own resources.
				base.Dispose(false);
			}
		}
	}
}
