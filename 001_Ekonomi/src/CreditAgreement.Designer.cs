using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Runtime.ExceptionServices;
using System.Globalization;
using System.Data.SqlClient;
using System.Data;

namespace Ekonomi
{
	public partial class CreditAgreement : Form
	{
		/// <summary>
		/// Holds a name with two coordinates. Copy overwrites all three fields.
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
         
			public void Copy(CreditAgreement.DocumentSize copy)
			{
				this.X = copy.X;
				this.Y = copy.Y;
				this.Name = copy.Name;
			}
		}

		/// <summary>
		/// Reads and writes strings as a two-byte length followed by UTF-16 bytes on a stream the
		/// caller owns. This class never closes that stream.
		/// </summary>
		public class StreamString
		{
			public Stream ioStream;

			public UnicodeEncoding streamEncoding;

			public StreamString(Stream ioStream)
			{
				this.ioStream = ioStream;
				this.streamEncoding = new UnicodeEncoding();
			}
         
			public string ReadString()
			{
				// The length is a two-byte big-endian prefix as written by WriteString. A
				// 3-character string encodes to 6 bytes, so the prefix bytes are 0x00 and 0x06.
				int num = this.ioStream.ReadByte() * 256;
				num = this.ioStream.ReadByte() + num;
				byte[] array = new byte[num];
				int offset = 0, read;
				while (offset < num && (read = this.ioStream.Read(array, offset, num - offset)) > 0)
				{
					offset += read;
				}
				// Bytes are decoded as UTF-16 little-endian without a byte order mark, which
				// matches what WriteString emits.
				return this.streamEncoding.GetString(array);
			}
         
			public int WriteString(string outString)
			{
				byte[] bytes = this.streamEncoding.GetBytes(outString);
				// Two bytes can hold at most 65535, so a longer encoding is cut to that many bytes
				// and the reader gets only the truncated text.
				int num = Math.Min((int)bytes.Length, 65535);
				this.ioStream.WriteByte((byte)(num / 256));
				this.ioStream.WriteByte((byte)(num & 255));
				this.ioStream.Write(bytes, 0, num);
				// A failing flush is ignored, and the return value still counts the prefix and
				// payload as written.
				try
				{
                    this.ioStream.Flush();
				}
				catch (Exception)
				{
				}
				// The result is two prefix bytes plus the payload, for example 8 for a 3-character
				// string.
				return num + 2;
			}
		}
		/// <summary>
		/// The enum is backed by short, and its members take the values 0..10 in declaration order.
		/// Inserting or reordering members changes the numbers they stand for.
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
		/// None is 0, so a zero-initialized field means no access.
		/// </summary>
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}
                		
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
			/// Starts with empty strings, zero levels and every flag off.
			/// </summary>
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
						
			public void Copy(CreditAgreement.Users copy)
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
		
		private class Users2
		{
			public string UserName;
			
			public string FullName;
			
			public string Password;
			
			public bool Admin;
			
			public short PasswordCriteria;
			
			public CreditAgreement.UserAccess CustomerRead;
			
			public CreditAgreement.UserAccess CustomerSaveNew;
			
			public CreditAgreement.UserAccess CustomerSaveChanges;
			
			public CreditAgreement.UserAccess CustomerDelete;
			
			public int CustomerMaxSearchResults;
			
			public CreditAgreement.UserAccess TemplateRead;
			
			public CreditAgreement.UserAccess TemplateSaveNew;
			
			public CreditAgreement.UserAccess TemplateSaveChanges;
			
			public CreditAgreement.UserAccess TemplateDelete;
			
			public CreditAgreement.UserAccess OrderRead;
			
			public CreditAgreement.UserAccess OrderSaveNew;
			
			public CreditAgreement.UserAccess OrderSaveChanges;
			
			public CreditAgreement.UserAccess OrderDelete;
			
			public int OrderMaxSearchResults;
			
			public CreditAgreement.UserAccess BillRead;
			
			public CreditAgreement.UserAccess BillSaveNew;
			
			public CreditAgreement.UserAccess BillSaveChanges;
			
			public CreditAgreement.UserAccess BillDelete;
			
			public int BillMaxSearchResults;
			
			public CreditAgreement.UserAccess PaymentRead;
			
			public CreditAgreement.UserAccess PaymentSaveNew;
			
			public CreditAgreement.UserAccess PaymentSaveChanges;
			
			public CreditAgreement.UserAccess PaymentDelete;
			
			public int PaymentMaxSearchResults;
			
			public CreditAgreement.UserAccess VerificationRead;
			
			public CreditAgreement.UserAccess VerificationSaveNew;
			
			public CreditAgreement.UserAccess VerificationSaveChanges;
			
			public CreditAgreement.UserAccess VerificationDelete;
			
			public CreditAgreement.UserAccess CompanyRead;
			
			public CreditAgreement.UserAccess CompanySaveNew;
			
			public CreditAgreement.UserAccess CompanySaveChanges;
			
			public CreditAgreement.UserAccess CompanyDelete;
			
			public CreditAgreement.UserAccess TicketRead;
			
			public CreditAgreement.UserAccess TicketSaveNew;
			
			public CreditAgreement.UserAccess TicketSaveChanges;
			
			public CreditAgreement.UserAccess TicketDelete;
						
			public CreditAgreement.UserAccess DocumentRead;
			
			public CreditAgreement.UserAccess DocumentSaveNew;
			
			public CreditAgreement.UserAccess DocumentSaveChanges;
			
			public CreditAgreement.UserAccess DocumentDelete;
			
			public int DocumentMaxSearchResults;
			
			public CreditAgreement.UserAccess OfferRead;
			
			public CreditAgreement.UserAccess OfferSaveNew;
			
			public CreditAgreement.UserAccess OfferSaveChanges;
			
			public CreditAgreement.UserAccess OfferDelete;
			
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
			/// Every permission starts at None and every flag at false. The search limits start at
			/// 1, not 0.
			/// </summary>
			public Users2()
			{
				string text = "";
				this.UserName = text;
				this.FullName = text;
				this.Password = text;
				this.Admin = false;
				this.PasswordCriteria = 0;
				this.CustomerRead = CreditAgreement.UserAccess.None;
				this.CustomerSaveNew = CreditAgreement.UserAccess.None;
				this.CustomerSaveChanges = CreditAgreement.UserAccess.None;
				this.CustomerDelete = CreditAgreement.UserAccess.None;
				this.CustomerMaxSearchResults = 1;
				this.TemplateRead = CreditAgreement.UserAccess.None;
				this.TemplateSaveNew = CreditAgreement.UserAccess.None;
				this.TemplateSaveChanges = CreditAgreement.UserAccess.None;
				this.TemplateDelete = CreditAgreement.UserAccess.None;
				this.OrderRead = CreditAgreement.UserAccess.None;
				this.OrderSaveNew = CreditAgreement.UserAccess.None;
				this.OrderSaveChanges = CreditAgreement.UserAccess.None;
				this.OrderDelete = CreditAgreement.UserAccess.None;
				this.OrderMaxSearchResults = 1;
				this.BillRead = CreditAgreement.UserAccess.None;
				this.BillSaveNew = CreditAgreement.UserAccess.None;
				this.BillSaveChanges = CreditAgreement.UserAccess.None;
				this.BillDelete = CreditAgreement.UserAccess.None;
				this.BillMaxSearchResults = 1;
				this.PaymentRead = CreditAgreement.UserAccess.None;
				this.PaymentSaveNew = CreditAgreement.UserAccess.None;
				this.PaymentSaveChanges = CreditAgreement.UserAccess.None;
				this.PaymentDelete = CreditAgreement.UserAccess.None;
				this.PaymentMaxSearchResults = 1;
				this.VerificationRead = CreditAgreement.UserAccess.None;
				this.VerificationSaveNew = CreditAgreement.UserAccess.None;
				this.VerificationSaveChanges = CreditAgreement.UserAccess.None;
				this.VerificationDelete = CreditAgreement.UserAccess.None;
				this.CompanyRead = CreditAgreement.UserAccess.None;
				this.CompanySaveNew = CreditAgreement.UserAccess.None;
				this.CompanySaveChanges = CreditAgreement.UserAccess.None;
				this.CompanyDelete = CreditAgreement.UserAccess.None;
				this.TicketRead = CreditAgreement.UserAccess.None;
				this.TicketSaveNew = CreditAgreement.UserAccess.None;
				this.TicketSaveChanges = CreditAgreement.UserAccess.None;
				this.TicketDelete = CreditAgreement.UserAccess.None;
				this.DocumentRead = CreditAgreement.UserAccess.None;
				this.DocumentSaveNew = CreditAgreement.UserAccess.None;
				this.DocumentSaveChanges = CreditAgreement.UserAccess.None;
				this.DocumentDelete = CreditAgreement.UserAccess.None;
				this.DocumentMaxSearchResults = 1;
				this.OfferRead = CreditAgreement.UserAccess.None;
				this.OfferSaveNew = CreditAgreement.UserAccess.None;
				this.OfferSaveChanges = CreditAgreement.UserAccess.None;
				this.OfferDelete = CreditAgreement.UserAccess.None;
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
			/// Copies field by field. Strings end up shared, which is harmless because they are
			/// immutable.
			/// </summary>
			public void Copy(CreditAgreement.Users2 copy)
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
                        		
		private class MainDatabaseTables
		{
			public string Name;

			public string ShowName;
         
			public MainDatabaseTables()
			{
				string text = "";
				this.Name = text;
				this.ShowName = text;
			}
		}
                		
		private class Terms
		{
			public short Days;
			
			public string Name;
			
			public Terms()
			{
				this.Days = 0;
				this.Name = "";
			}
			
			public void Copy(CreditAgreement.Terms copy)
			{
				this.Days = copy.Days;
				this.Name = copy.Name;
			}
		}
		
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
						
			public void Copy(CreditAgreement.Units copy)
			{
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
			}
		}
                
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
			/// Defaults are two decimals, a rounding step of 1.0, Suffix and UseAbbreviation on,
			/// and a single space as StringDivider.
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
						
			public void Copy(CreditAgreement.Currencies copy)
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

		private class Vats
		{
			public string Name;
			
			public float Percentage;
			
			public Vats()
			{
				this.Name = "";
				this.Percentage = 0f;
			}
			
			public void Copy(CreditAgreement.Vats copy)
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
			
			public void Copy(CreditAgreement.PriceGroup copy)
			{
				this.Name = copy.Name;
			}
		}
                        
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
			/// Defaults are a 30-second ConnectTimeOut, with Windows authentication, integrated
			/// security, user instance and UseUserForSQLAuth all on.
			/// </summary>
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
						
			public void Copy(CreditAgreement.DatabaseConnections copy)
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
				string text = "";
				this.Name = text;
				this.Currency = text;
			}
			
			public void Copy(CreditAgreement.Countries copy)
			{
				this.Name = copy.Name;
				this.Currency = copy.Currency;
			}
		}
		
		private class AgreementPosts
		{
			public string AgreementPostID;

			public string OrderAgreementID;

			public string BillID;

			public string BillNumber;

			public short Length;

			public short BillIntervall;

			public DateTime StartDate;

			public DateTime BillDate;

			public string AgreementPeriod;

			public string BillPeriod;
			
			public bool Payed;
			
			public bool Credit;
			
			public AgreementPosts()
			{
				string text = "";
				this.AgreementPostID = text;
				this.OrderAgreementID = text;
				this.BillID = text;
				this.BillNumber = text;
				this.Length = 0;
				this.BillIntervall = 0;
				// Both dates default to the moment of construction, so two new instances can carry
				// different times.
				this.StartDate = System.DateTime.Now;
				this.BillDate = System.DateTime.Now;
				this.AgreementPeriod = "";
				this.BillPeriod = "";
				this.Payed = false;
				this.Credit = false;
			}

			public void Copy(CreditAgreement.AgreementPosts copy)
			{
				this.AgreementPostID = copy.AgreementPostID;
				this.OrderAgreementID = copy.OrderAgreementID;
				this.BillID = copy.BillID;
				this.BillNumber = copy.BillNumber;
				this.Length = copy.Length;
				this.BillIntervall = copy.BillIntervall;
				this.StartDate = copy.StartDate;
				this.BillDate = copy.BillDate;
				this.AgreementPeriod = copy.AgreementPeriod;
				this.BillPeriod = copy.BillPeriod;
				this.Payed = copy.Payed;
				this.Credit = copy.Credit;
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
						
			public void Copy(CreditAgreement.Backups copy)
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
		
		private class Titles
		{
			public string Name;
			
			public Titles()
			{
				this.Name = "";
			}
			
			public void Copy(CreditAgreement.Titles copy)
			{
				this.Name = copy.Name;
			}
		}
                
		private class StandardDiscounts
		{
			public float Percent;
			
			public StandardDiscounts()
			{
				this.Percent = 0f;
			}
			
			public void Copy(CreditAgreement.StandardDiscounts copy)
			{
				this.Percent = copy.Percent;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// DisposeComponents runs before the base form is disposed. If it throws, the nested finally
					// blocks still dispose the form and then timerWait.
					this.DisposeComponents();
				}
				finally
				{
					try
					{
						base.Dispose(true);
					}
					finally
					{
						// timerWait is disposed last, and it is disposed even when base.Dispose
						// throws.
						this.timerWait.Dispose();
					}
				}
			}
			else
			{
				// On the finalizer path only false is passed to the base, and managed members such
				// as timerWait are left alone.
				base.Dispose(false);
			}
		}
                		
		/// <summary>
		/// Saves the window position, the size and the ten column widths to CreditAgr.frm.
		/// formDirectory is joined by plain concatenation, so it must already end with a path
		/// separator. Returns false only after every attempt has failed.
		/// </summary>
		private bool SaveCreditAgreementForm()
		{
			FileStream fileStream = null;

			// Makes up to maxSaveAttempts tries. With zero the loop never runs and false is
			// returned.
			for (int i = 0; i < (int)this.maxSaveAttempts; i++)
			{
				try
				{
					// FileMode.Create truncates an existing file. A write that fails partway
					// leaves a short file, and the next load then fails on it and retries.
					fileStream = new FileStream(this.formDirectory + "CreditAgr.frm", FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					// The file holds a marker followed by fourteen strings in a fixed order.
					// LoadCreditAgreementForm reads them back by position, so any field added,
					// removed or moved here must be changed there at the same place.
					binaryWriter.Write("CreditAgr");
					// Numbers are stored as text through BinaryWriter's length-prefixed strings,
					// not as integers. They are parsed back with Convert.ToInt16.
					binaryWriter.Write(Convert.ToString(this.Location.X));
					binaryWriter.Write(Convert.ToString(this.Location.Y));
					binaryWriter.Write(Convert.ToString(this.Size.Width));
					binaryWriter.Write(Convert.ToString(this.Size.Height));
					binaryWriter.Write(Convert.ToString(this.columnHeader1.Width));
					binaryWriter.Write(Convert.ToString(this.columnHeader2.Width));
					binaryWriter.Write(Convert.ToString(this.columnHeader3.Width)); 
					binaryWriter.Write(Convert.ToString(this.columnHeader4.Width));
					binaryWriter.Write(Convert.ToString(this.columnHeader5.Width));
					binaryWriter.Write(Convert.ToString(this.columnHeader6.Width));
					binaryWriter.Write(Convert.ToString(this.columnHeader7.Width));
					binaryWriter.Write(Convert.ToString(this.columnHeader8.Width));
					binaryWriter.Write(Convert.ToString(this.columnHeader9.Width));
					binaryWriter.Write(Convert.ToString(this.columnHeader10.Width));
					fileStream.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						// If the constructor threw, fileStream is null or the already closed
						// stream from an earlier attempt. Either way the Close call is harmless
						// here because its exception is swallowed.
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					// Waits timeBetweenSaveLoad milliseconds before the next attempt.
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
			}
			try
			{
				// Reached only after every attempt failed. Closing an already closed stream does
				// nothing, and the exception from a null stream is swallowed.
				fileStream.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}
		
		/// <summary>
		/// Restores what SaveCreditAgreementForm wrote. Returns false when the file is missing or
		/// every attempt failed.
		/// </summary>
		private bool LoadCreditAgreementForm()
		{
			FileStream fileStream = null;

			// Makes up to maxLoadAttempts tries, with the same wait between them as saving.
			for (int i = 0; i < (int)this.maxLoadAttempts; i++)
			{
				try
				{
					fileStream = new FileStream(this.formDirectory + "CreditAgr.frm", FileMode.Open, FileAccess.Read);
					BinaryReader binaryReader = new BinaryReader(fileStream);
					// The marker string is read and discarded without being compared.
					binaryReader.ReadString();
					// Values are applied as they are read, so a failure partway leaves the earlier
					// ones changed. The next attempt reads the file from the start again.
					// Convert.ToInt16 throws for text that is not numeric or lies outside
					// -32768..32767, and that counts as a failed attempt.
					this.Location = new Point((int)Convert.ToInt16(binaryReader.ReadString()), (int)Convert.ToInt16(binaryReader.ReadString()));
					// Size(Point) takes X as the width and Y as the height, which matches the
					// order they were saved in. Setting Size raises SizeChanged, so
					// CreditAgreementResizeForm runs before the column widths below are restored.
					this.Size = new System.Drawing.Size(new Point((int)Convert.ToInt16(binaryReader.ReadString()), (int)Convert.ToInt16(binaryReader.ReadString())));
					this.columnHeader1.Width = (int)Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader2.Width = (int)Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader3.Width = (int)Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader4.Width = (int)Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader5.Width = (int)Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader6.Width = (int)Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader7.Width = (int)Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader8.Width = (int)Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader9.Width = (int)Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader10.Width = (int)Convert.ToInt16(binaryReader.ReadString());
					fileStream.Close();
					return true;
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
					// A missing file will not appear by retrying, so the loop stops at once and
					// the form keeps its current layout.
					if (ex is FileNotFoundException)
					{
						break;
					}
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
			}
			return false;
		}
                
		private void CreditAgreement_SizeChanged(object sender, EventArgs e)
		{
			// Runs on every size change, including the one caused when LoadCreditAgreementForm
			// sets Size.
			this.CreditAgreementResizeForm();
		}
		
		/// <summary>
		/// Sets every visible text on the form for one language code.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			// Codes are compared exactly and case-sensitively. Any other code, including null,
			// falls through to the Swedish texts at the end.
			if (selectedLanguage == "en")
			{
				// In every language, columns 1-5 and columns 6-10 get the same header texts.
				this.columnHeader1.Text = "Invoce date";
				this.columnHeader2.Text = "Invoice number";
				this.columnHeader3.Text = "Contract period";
				this.columnHeader4.Text = "Invoice period";
				this.columnHeader5.Text = "Paid";
				this.columnHeader6.Text = "Invoce date";
				this.columnHeader7.Text = "Invoice number";
				this.columnHeader8.Text = "Contract period";
				this.columnHeader9.Text = "Invoice period";
				this.columnHeader10.Text = "Paid";
				this.buttonAdd.Text = ">>";
				this.buttonRemove.Text = "<<";
				this.buttonOk.Text = "OK";
				this.buttonCancel.Text = "Cancel";
				this.labelDebit.Text = "Debited contract periods";
				this.labelCredit.Text = "Credited contract periods";
				this.Text = "Credit billed contract periods";
				return;
			}
			if (selectedLanguage == "no")
			{
				this.columnHeader1.Text = "Fakturadato";
				this.columnHeader2.Text = "Fakturanummer";
				this.columnHeader3.Text = "Avtalsperiode";
				this.columnHeader4.Text = "Fakturaperiode";
				this.columnHeader5.Text = "Betald";
				this.columnHeader6.Text = "Fakturadato";
				this.columnHeader7.Text = "Fakturanummer";
				this.columnHeader8.Text = "Avtalsperiode";
				this.columnHeader9.Text = "Fakturaperiode";
				this.columnHeader10.Text = "Betald";
				this.buttonAdd.Text = ">>";
				this.buttonRemove.Text = "<<";
				this.buttonOk.Text = "OK";
				this.buttonCancel.Text = "Avbryt";
				this.labelDebit.Text = "Debitert avtalsperioder";
				this.labelCredit.Text = "Kreditert avtalsperioder";
				this.Text = "Kreditere fakturerte avtalsperioder";
				return;
			}
			if (selectedLanguage == "de")
			{
				this.columnHeader1.Text = "Fakturadato";
				this.columnHeader2.Text = "Fakturanummer";
				this.columnHeader3.Text = "Aftalsperiode";
				this.columnHeader4.Text = "Fakturaperiode";
				this.columnHeader5.Text = "Betald";
				this.columnHeader6.Text = "Fakturadato";
				this.columnHeader7.Text = "Fakturanummer";
				this.columnHeader8.Text = "Aftalsperiode";
				this.columnHeader9.Text = "Fakturaperiode";
				this.columnHeader10.Text = "Betald";
				this.buttonAdd.Text = ">>";
				this.buttonRemove.Text = "<<";
				this.buttonOk.Text = "OK";
				this.buttonCancel.Text = "Afbryd";
				this.labelDebit.Text = "Debiteret aftalsperioder";
				this.labelCredit.Text = "Krediteret aftalsperioder";
				this.Text = "Kreditere faktureret aftalsperioder";
				return;
			}
			// Fallback for any code not matched above.
			this.columnHeader1.Text = "Fakturadatum";
			this.columnHeader2.Text = "Fakturanummer";
			this.columnHeader3.Text = "Avtalsperiod";
			this.columnHeader4.Text = "Fakturaperiod";
			this.columnHeader5.Text = "Betald";
			this.columnHeader6.Text = "Fakturadatum";
			this.columnHeader7.Text = "Fakturanummer";
			this.columnHeader8.Text = "Avtalsperiod";
			this.columnHeader9.Text = "Fakturaperiod";
			this.columnHeader10.Text = "Betald";
			this.buttonAdd.Text = ">>";
			this.buttonRemove.Text = "<<";
			this.buttonOk.Text = "OK";
			this.buttonCancel.Text = "Avbryt";
			this.labelDebit.Text = "Debiterade avtalsperioder";
			this.labelCredit.Text = "Krediterade avtalsperioder";
			this.Text = "Kreditera fakturerade avtalsperioder";
		}

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// A boolean in the stored form of EnCryptString ("True" or "False").
        /// </summary>
        private string EnCryptBool(bool value)
        {
            return EnCryptString(value.ToString());
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// The server program is started with its "hide" argument and keeps no window of its own
        /// here, so there is nothing more to hide.
        /// </summary>
        private void HideServer()
        {
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            databaseConnection2 = new DatabaseConnections();
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
            return true;
        }

        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            int i = 0;
            Func<string> next = () => DeCryptString(values[i++]);
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
            user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
            user.CustomerMaxSearchResults = Convert.ToInt32(next());
            user.TemplateRead = access(); user.TemplateSaveNew = access(); user.TemplateSaveChanges = access(); user.TemplateDelete = access();
            user.OrderRead = access(); user.OrderSaveNew = access(); user.OrderSaveChanges = access(); user.OrderDelete = access();
            user.OrderMaxSearchResults = Convert.ToInt32(next());
            user.BillRead = access(); user.BillSaveNew = access(); user.BillSaveChanges = access(); user.BillDelete = access();
            user.BillMaxSearchResults = Convert.ToInt32(next());
            user.PaymentRead = access(); user.PaymentSaveNew = access(); user.PaymentSaveChanges = access(); user.PaymentDelete = access();
            user.PaymentMaxSearchResults = Convert.ToInt32(next());
            user.VerificationRead = access(); user.VerificationSaveNew = access(); user.VerificationSaveChanges = access(); user.VerificationDelete = access();
            user.CompanyRead = access(); user.CompanySaveNew = access(); user.CompanySaveChanges = access(); user.CompanyDelete = access();
            user.TicketRead = access(); user.TicketSaveNew = access(); user.TicketSaveChanges = access(); user.TicketDelete = access();
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }

        private MainDatabaseTables[] mainDatabaseTable;
        public string selectedLanguage;
        private Users2 loggedInUser;
        private DatabaseConnections databaseConnection2;
        public string strHistorySqlQuery;
        public Currencies[] currency;
        private PriceGroup[] priceGroup;
        public string mainDirectory = @"C:\Stockinfo\EconExact\";
        public double autoScaleRatioY = 0;
        public double autoScaleRatioX = 0;
        public string strStandard_Message;
        public string strStandard_YourReference;
        public string strStandard_Yes;
        public string strStandard_Verification;
        public string strStandard_Ticket;
        public string strStandard_TemplateService;
        public string strStandard_TemplateFee;
        public string strStandard_TemplateAgreement;
        public string strStandard_TableNote;
        public string strStandard_QuestionMessage;
        public string strStandard_Payment;
        public string strStandard_OurReference;
        public string strStandard_OrderService;
        public string strStandard_OrderFee;
        public string strStandard_OrderAgreement;
        public string strStandard_Offer;
        public string strStandard_OCRfile;
        public string strStandard_No;
        public string strStandard_DocumentCustomer;
        public string strStandard_DocumentCancel;
        public string strStandard_DocumentAgreement;
        public string strStandard_Customer;
        public string strStandard_CreditBill;
        public string strStandard_Company;
        public string strStandard_BillRemind;
        public string strStandard_Bill;
        public string strDecimal;
        private string strUpdateFeeDescription = "None";
        public string strStandard_UnknownFormat;
        public string strStandard_Tickets;
        public string strStandard_ThatMatchesCriteria;
        public string strStandard_TextDocument;
        public string strStandard_Terminated;
        public string strStandard_Template;
        public string strStandard_StoredFileDirectory;
        public string strStandard_StoredFileDatabase;
        public string strStandard_StockTransaction;
        public string strStandard_SearchString;
        public string strStandard_Search;
        public string strStandard_PrintedFile;
        public string strStandard_PrimaryConnection;
        public string strStandard_OrgNr;
        public string strStandard_Order;
        public string strStandard_Offers;
        public string strStandard_Note;
        public string strStandard_None;
        public string strStandard_NewName;
        public string strStandard_Files;
        public string strStandard_ErrorMessage;
        public string strStandard_EmailTemplate;
        public string strStandard_Email;
        public string strStandard_DocumentsCustomer;
        public string strStandard_DocumentsCancel;
        public string strStandard_DocumentsAgreement;
        public string strStandard_Documents;
        public string strStandard_Document;
        public string strStandard_CustomerNumber;
        public string strStandard_CustomerName;
        public string strStandard_Custom;
        public string strStandard_CreditBills;
        public string strStandard_CreatedFiles;
        public string strStandard_CouldNotFindAny;
        public string strStandard_CancelConfirm;
        public string strStandard_Bills;
        public string strStandard_BillReminds;
        public string strStandard_All;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        public string userDefinedServerKey;
        public int timeBetweenSaveLoad;
        private short serverTimeOutTcp;
        public string serverDirectory;
        private short serverAttemptsTcp;
        private short minimumOcrNumber = 11;
        private bool formOpen;
        public Color colorChangedText;
        public bool boolTcpClient;
        public bool boolLocalServer;
        public bool useAdvancedFileSettings;
        private short serverTimeOut = 300;
        private short ocrOrganisationNumberOrder = 2;
        private short ocrCustomerNumberOrder = 1;
        private short ocrBillNumberOrder = 2;
        public int maxSaveAttempts;
        public string formDirectory;
        private string fillOcrNumber = "Left";
        public string fileNameFileUsers;
        public int currentTcpPort;
        public string currentTcpIPAdress;
        public string currentConnectionName;
        public string tempDirectory;
        private bool separateOrderNumber;
        public string noteFileFolder;
        private long minimumTicketNumber;
        private long minimumOrderNumber;
        private long minimumFeeNumber;
        private long minimumCustomerNumber;
        private long minimumCreditBillNumber;
        private long minimumBillNumber;
        private long minimumAgreementNumber;
        private bool maxOneBillRemind;
        public int maxLoadAttempts;
        private short maxBillRemind = 3;
        public short licenseType = 0;
        private int increamentTicketNumber;
        private int increamentOrderNumber;
        private int increamentFeeNumber;
        private int increamentCustomerNumber;
        private int increamentCreditBillNumber;
        private int increamentBillNumber;
        private int increamentAgreementNumber;
        private bool generateCustomerNumber;
        public string fileNameFileSettings;
        private short feeBillRemind = 0;
        public string customerFileFolder;
        public string currentUserPassword;
        public string currentUserName;
        public string currentServer;
        private bool boolUpdateFeeDescription = false;
        private bool boolRebillRees = false;
        public bool boolLoadFinished = false;
        public string binDirectory;
        public double autoScaleExtraY = 0;
        public double autoScaleExtraX = 0;
        public string webDirectory;
        public System.Windows.Forms.ToolTip toolTipListView;
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
        private DateTime thisProgramVersionDate;
        private string thisProgramVersion;
        public string thisProgramName;
        public string templateDirectory;
        public string sqlOrderResults;
        private int serverTimeOutTcpIncrement;
        public string serverPipe;
        public string serverKey;
        public string saveFilePathTextDocument;
        public string saveFilePathOffer;
        public string saveFilePathDocumentCustomer;
        public string saveFilePathDocumentCancel;
        public string saveFilePathDocumentAgreement;
        public string saveFilePathCreditBill;
        public string saveFilePathBillRemind;
        public string saveFilePathBill;
        public string saveFileNameTextDocument;
        public string saveFileNameOffer;
        public string saveFileNameDocumentCustomer;
        public string saveFileNameDocumentCancel;
        public string saveFileNameDocumentAgreement;
        public string saveFileNameCreditBill;
        public string saveFileNameBillRemind;
        public string saveFileNameBill;
        public string resourcesDirectory;
        private bool releaseVersion;
        public readonly Random randNum = new Random();
        public string pdfUserPassword;
        public string pdfTitle;
        public string pdfSubject;
        public string pdfOwnerPassword;
        public string pdfKeywords;
        public string pdfAuthor;
        private bool ocrUse = false;
        public int noteFileOption;
        private short maximumOcrNumber = 11;
        public int maxConnectionAttempt;
        public string localUserName;
        public string localMachineName;
        public string localIpAddress;
        private short intUnmarkNewDays;
        public string exeDirectory;
        public string emailUsername;
        public string emailSmptServer;
        public string emailPort;
        public string emailPickupDirectoryLocation;
        public string emailPassword;
        public string emailFileName;
        public string databaseDirectory;
        public int customerFileOption;
        public CultureInfo cultureSql;
        public string cultureName;
        public int connectionAttempt;
        public Color colorSavedText;
        public Color colorInvalidText;
        private bool boolUnmarkNewDays;
        private bool boolUnmarkNewAuto;
        public string backupDirectory;

		// Private Methods (3)

		private bool LoadSettings() {
			// Hämtar information om IP-adress
			localIpAddress = GetInformationIpAddress();

			// Läser senaste inställningsfil.
			BinaryReader stream;
			int version = 0;
			// The current window title is kept so it can be restored whatever the outcome.
			string strText = Text;
			ProcessStart();
			FileStream file = null;
			for (int i = 0; i < maxLoadAttempts; i++) {
				try {
					file = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
					stream = new BinaryReader(file);
					string text = stream.ReadString();
					version = 0;
					// Kollar vilken version
					if (text.Length == 9) {
						// The header is "Settings" plus the version number. A 9-character header
						// such as "Settings7" gives a one-digit version.
						version = Convert.ToInt16(text[8].ToString());
					} else if (text.Length == 10) {
						// A 10-character header such as "Settings20" gives a two-digit version,
						// here 20. Any other header length leaves version at 0, so the file is
						// read as the oldest layout.
						version = Convert.ToInt16(text.Substring(8, 2));
					}

					// Blocks guarded by version <= 14 exist only in older files. SaveSettings no
					// longer writes them, so for newer files these arrays and fields keep whatever
					// values they already had.
					if (version <= 14) {
						try { priceGroup = null; } catch (Exception) { }
						priceGroup = new PriceGroup[5];
						for (int ii = 0; ii < priceGroup.Length; ii++) {
							priceGroup[ii] = new PriceGroup();
							priceGroup[ii].Name = stream.ReadString();
						}
					}

					// The count and the pixels-per-cm value come before the size entries. This
					// matches the write order in SaveSettings, and every read here must follow
					// that order or all later fields shift.
					short numberOfSizes = Convert.ToInt16(stream.ReadString());
					floatPixelPerCm = Convert.ToSingle(stream.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
					// Dokumentstorlekar
					try { documentSize = null; } catch (Exception) { }
					// The array is rebuilt at the size stored in the file. A stored count of 0
					// leaves documentSize empty.
					documentSize = new DocumentSize[numberOfSizes];
					for (int ii = 0; ii < documentSize.Length; ii++) {
						documentSize[ii] = new DocumentSize();
					}
					for (int i2 = 0; i2 < numberOfSizes; i2++) {
						documentSize[i2].X = Convert.ToSingle(stream.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
						documentSize[i2].Y = Convert.ToSingle(stream.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
						documentSize[i2].Name = stream.ReadString();
						// Both dimensions are clamped to the range 1 to 99. A stored 150 becomes
						// 99, and a stored 0.5 becomes 1.
						if (documentSize[i2].X > 99) {
							documentSize[i2].X = 99;
						}
						if (documentSize[i2].X < 1) {
							documentSize[i2].X = 1;
						}
						if (documentSize[i2].Y > 99) {
							documentSize[i2].Y = 99;
						}
						if (documentSize[i2].Y < 1) {
							documentSize[i2].Y = 1;
						}
					}

					if (version <= 14) {
						short numberOfTerms = Convert.ToInt16(stream.ReadString());
						try { term = null; } catch (Exception) { }
						term = new Terms[numberOfTerms];
						for (int ii = 0; ii < term.Length; ii++) {
							term[ii] = new Terms();
						}
						for (int i3 = 0; i3 < numberOfTerms; i3++) {
							term[i3].Name = stream.ReadString();
							term[i3].Days = Convert.ToInt16(stream.ReadString());
						}

						if (version <= 14) {
							short units = Convert.ToInt16(stream.ReadString());
							try { unit = null; } catch (Exception) { }
							unit = new Units[units];
							for (int ii = 0; ii < unit.Length; ii++) {
								unit[ii] = new Units();
							}
							for (int i9 = 0; i9 < units; i9++) {
								unit[i9].Name = stream.ReadString();
								unit[i9].Abbreviation = stream.ReadString();
							}
						}
					}

					// This currency block is read only for files up to version 13. Inside it, the
					// rounding fields need version 10 or later and Default needs version 11 or
					// later.
					if (version <= 13) {
						// Valuta
						short numberOfCurr = Convert.ToInt16(stream.ReadString());
						try { currency = null; } catch (Exception) { }
						currency = new Currencies[numberOfCurr];
						for (int ii = 0; ii < currency.Length; ii++) {
							currency[ii] = new Currencies();
						}
						for (int i3 = 0; i3 < numberOfCurr; i3++) {
							currency[i3].International = stream.ReadString();
							currency[i3].Name = stream.ReadString();
							currency[i3].Abbreviation = stream.ReadString();
							currency[i3].Suffix = Convert.ToBoolean(stream.ReadString());
							currency[i3].Decimals = Convert.ToInt16(stream.ReadString());
							currency[i3].Round = Convert.ToDouble(stream.ReadString());
							currency[i3].Divider = Convert.ToBoolean(stream.ReadString());
							currency[i3].StringDivider = stream.ReadString();
							currency[i3].UseInternational = Convert.ToBoolean(stream.ReadString());
							currency[i3].UseAbbreviation = Convert.ToBoolean(stream.ReadString());
							currency[i3].Ignore = Convert.ToDouble(stream.ReadString());
							currency[i3].Redebit = Convert.ToDouble(stream.ReadString());
							// The older layout carried fewer fields per currency, so these reads
							// must stay inside their version guard or the stream falls out of
							// step.
							if (version >= 10) {
								currency[i3].RoundUp = Convert.ToBoolean(stream.ReadString());
								currency[i3].RoundDown = Convert.ToBoolean(stream.ReadString());
							}
							if (version >= 11) {
								currency[i3].Default = Convert.ToBoolean(stream.ReadString());
							}
						}
					}

					if (version <= 14) {
						// Momssatser
						short numberOfVats = Convert.ToInt16(stream.ReadString());
						try { vat = null; } catch (Exception) { }
						vat = new Vats[numberOfVats];
						for (int ii = 0; ii < vat.Length; ii++) {
							vat[ii] = new Vats();
						}
						for (int i3 = 0; i3 < numberOfVats; i3++) {
							vat[i3].Name = stream.ReadString();
							vat[i3].Percentage = Convert.ToSingle(stream.ReadString());
						}

						if (version <= 14) {
							short numberOfFeeTexts = Convert.ToInt16(stream.ReadString());
							try { country = null; } catch (Exception) { }
							country = new Countries[numberOfFeeTexts];
							for (int ii = 0; ii < country.Length; ii++) {
								country[ii] = new Countries();
							}
							for (int i3 = 0; i3 < numberOfFeeTexts; i3++) {
								country[i3].Name = stream.ReadString();
								country[i3].Currency = stream.ReadString();
							}

							if (version <= 14) {
								short numberOfTitles = Convert.ToInt16(stream.ReadString());
								try { title = null; } catch (Exception) { }
								title = new Titles[numberOfTitles];
								for (int ii = 0; ii < title.Length; ii++) {
									title[ii] = new Titles();
								}
								for (int i3 = 0; i3 < numberOfTitles; i3++) {
									title[i3].Name = stream.ReadString();
								}
							}
						}
					}

					// Betalare
					boolMessageValidate = Convert.ToBoolean(stream.ReadString());
					boolMessageDelete = Convert.ToBoolean(stream.ReadString());
					boolMessageHelp = Convert.ToBoolean(stream.ReadString());
					searchMaxResults = Convert.ToInt16(stream.ReadString());

					// Nummer & OCR
					if (version <= 14) {
						minimumOrderNumber = Convert.ToInt32(stream.ReadString());
						separateOrderNumber = Convert.ToBoolean(stream.ReadString());
						increamentOrderNumber = Convert.ToInt32(stream.ReadString());
						minimumTicketNumber = Convert.ToInt32(stream.ReadString());
						increamentTicketNumber = Convert.ToInt32(stream.ReadString());
						minimumAgreementNumber = Convert.ToInt32(stream.ReadString());
						increamentAgreementNumber = Convert.ToInt32(stream.ReadString());
						minimumCustomerNumber = Convert.ToInt32(stream.ReadString());
						increamentCustomerNumber = Convert.ToInt32(stream.ReadString());
						generateCustomerNumber = Convert.ToBoolean(stream.ReadString());
						minimumBillNumber = Convert.ToInt32(stream.ReadString());
						increamentBillNumber = Convert.ToInt32(stream.ReadString());
						minimumCreditBillNumber = Convert.ToInt32(stream.ReadString());
						increamentCreditBillNumber = Convert.ToInt32(stream.ReadString());
						minimumFeeNumber = Convert.ToInt32(stream.ReadString());
						increamentFeeNumber = Convert.ToInt32(stream.ReadString());
						ocrUse = Convert.ToBoolean(stream.ReadString());
						ocrCustomerNumber = Convert.ToBoolean(stream.ReadString());
						ocrBillNumber = Convert.ToBoolean(stream.ReadString());
						ocrOrganisationNumber = Convert.ToBoolean(stream.ReadString());
						ocrCustomerNumberOrder = Convert.ToInt16(stream.ReadString());
						ocrBillNumberOrder = Convert.ToInt16(stream.ReadString());
						ocrOrganisationNumberOrder = Convert.ToInt16(stream.ReadString());
						maximumOcrNumber = Convert.ToInt16(stream.ReadString());
						minimumOcrNumber = Convert.ToInt16(stream.ReadString());
						fillOcrNumber = stream.ReadString();
						// Påminnelser & Rekvisitions
						maxBillRemind = Convert.ToInt16(stream.ReadString());
						feeBillRemind = Convert.ToInt16(stream.ReadString());
						maxOneBillRemind = Convert.ToBoolean(stream.ReadString());
						boolRebillRees = Convert.ToBoolean(stream.ReadString());
						boolUpdateFeeDescription = Convert.ToBoolean(stream.ReadString());
						strUpdateFeeDescription = stream.ReadString();
						// Rabatt
						short numberOfDiscounts = Convert.ToInt16(stream.ReadString());
						try { standardDiscount = null; } catch (Exception) { }
						standardDiscount = new StandardDiscounts[numberOfDiscounts];
						for (int ii = 0; ii < standardDiscount.Length; ii++) {
							standardDiscount[ii] = new StandardDiscounts();
						}
						for (int i2 = 0; i2 < numberOfDiscounts; i2++) {
							standardDiscount[i2].Percent = Convert.ToSingle(stream.ReadString());
						}
					}

					// Spara Faktura mm
					saveFileAuto = Convert.ToBoolean(stream.ReadString());
					saveFileResolution = Convert.ToInt16(stream.ReadString());
					saveFileBit = Convert.ToInt16(stream.ReadString());
					saveFileFormat = stream.ReadString();
					saveFileTransparent = Convert.ToBoolean(stream.ReadString());
					saveFileNameBill = stream.ReadString();
					saveFileNameBillRemind = stream.ReadString();
					saveFileNameCreditBill = stream.ReadString();
					saveFilePathBill = stream.ReadString();
					saveFilePathBillRemind = stream.ReadString();
					saveFilePathCreditBill = stream.ReadString();
					if (version >= 2) {
						saveFileNameDocumentCustomer = stream.ReadString();
						saveFileNameDocumentAgreement = stream.ReadString();
						saveFileNameDocumentCancel = stream.ReadString();
						saveFilePathDocumentCustomer = stream.ReadString();
						saveFilePathDocumentAgreement = stream.ReadString();
						saveFilePathDocumentCancel = stream.ReadString();
					}
					if (version >= 3) {
						saveFileBillPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileBillRemindPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileCreditBillPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCustomerPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentAgreementPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCancelPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileBillDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileBillRemindDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileCreditBillDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCancelDocumentDate = Convert.ToBoolean(stream.ReadString());
					}
					if (version >= 13) {
						saveFileNameOffer = stream.ReadString();
						saveFilePathOffer = stream.ReadString();
						saveFileOfferPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileOfferDocumentDate = Convert.ToBoolean(stream.ReadString());
					}

					// Avancerad Sökning, Okläggor & Optimera rutinerna.
					boolOptimizePerformance = Convert.ToBoolean(stream.ReadString());
					boolAdvancedSearchAuto = Convert.ToBoolean(stream.ReadString());
					boolAdvancedSearchOpen = Convert.ToBoolean(stream.ReadString());
					boolUnmarkNewAuto = Convert.ToBoolean(stream.ReadString());
					boolUnmarkNewDays = Convert.ToBoolean(stream.ReadString());
					intUnmarkNewDays = Convert.ToInt16(stream.ReadString());
					if (version >= 4) {
						boolIncludeAllSubstrings = Convert.ToBoolean(stream.ReadString());
					}

					// Utseende & Sök historik
					maxDropDown = Convert.ToInt16(stream.ReadString());
					fillCustomerComboBoxes = Convert.ToBoolean(stream.ReadString());
					customerSearchHistory = Convert.ToInt16(stream.ReadString());

					// Automatiska Treideringsavtal
					if (version >= 3) {
						boolInsertDocumentAgreement = Convert.ToBoolean(stream.ReadString());
						boolInsertDocumentAgreementAsk = Convert.ToBoolean(stream.ReadString());
						boolInsertDocumentCancel = Convert.ToBoolean(stream.ReadString());
						boolInsertDocumentCancelAsk = Convert.ToBoolean(stream.ReadString());
					}
					// PDF info
					if (version >= 4) {
						pdfTitle = stream.ReadString();
						pdfAuthor = stream.ReadString();
						pdfSubject = stream.ReadString();
						pdfKeywords = stream.ReadString();
						pdfSecurityBill = Convert.ToBoolean(stream.ReadString());
						pdfSecurityBillRemind = Convert.ToBoolean(stream.ReadString());
						pdfSecurityCreditBill = Convert.ToBoolean(stream.ReadString());
						pdfSecurityDocumentAgreement = Convert.ToBoolean(stream.ReadString());
						pdfSecurityDocumentCustomer = Convert.ToBoolean(stream.ReadString());
						pdfSecurityDocumentCancel = Convert.ToBoolean(stream.ReadString());
						pdfUserPassword = stream.ReadString();
						pdfOwnerPassword = stream.ReadString();
						pdfEncrypted40Bit = Convert.ToBoolean(stream.ReadString());
						pdfPermitAccessibilityExtractContent = Convert.ToBoolean(stream.ReadString());
						pdfPermitAnnotations = Convert.ToBoolean(stream.ReadString());
						pdfPermitAssembleDocument = Convert.ToBoolean(stream.ReadString());
						pdfPermitExtractContent = Convert.ToBoolean(stream.ReadString());
						pdfPermitFormsFill = Convert.ToBoolean(stream.ReadString());
						pdfPermitFullQualityPrint = Convert.ToBoolean(stream.ReadString());
						pdfPermitModifyDocument = Convert.ToBoolean(stream.ReadString());
						pdfPermitPrint = Convert.ToBoolean(stream.ReadString());
					}
					if (version >= 6) {
						string strTemp = stream.ReadString();
						// Only "ASC", "DESC" or an empty string is kept. Any other stored text
						// becomes the empty string.
						sqlOrderResults = strTemp;
						if (strTemp != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") {
							sqlOrderResults = "";
						}
					}
					// E-Post
					if (version >= 7) {
						emailSmptServer = stream.ReadString();
						emailPort = stream.ReadString();
						emailTimeOut = Convert.ToInt16(stream.ReadString());
						emailPickupDirectoryLocation = stream.ReadString();
						emailSpecifiedPickupDirectory = Convert.ToBoolean(stream.ReadString());
						emailFileName = stream.ReadString();
					}
					// E-Post
					if (version >= 9) {
						emailWait = Convert.ToInt16(stream.ReadString());
						emailMax = Convert.ToInt16(stream.ReadString());
					}
					// E-Post
					if (version >= 16) {
						emailPreventSleepMode = Convert.ToBoolean(stream.ReadString());
					}
					// E-Post
					if (version >= 17) {
						// The stored credentials pass through DeCryptString, mirroring
						// EnCryptString in SaveSettings. This applies only to version 17 or later.
						emailUsername = DeCryptString(stream.ReadString());
						emailPassword = DeCryptString(stream.ReadString());
						emailSsl = Convert.ToBoolean(stream.ReadString());
					}
					// Språk & Kodsida
					if (version >= 8) {
						cultureName = stream.ReadString();
						encodingCodePage = Convert.ToInt32(stream.ReadString());
					}

					// Maximalt antal träffar i uppdateringslistan
					if (version >= 12) {
						intUpdateCurrentListMax = Convert.ToInt32(stream.ReadString());
					}

					if (version >= 18) {
						saveFileNameTextDocument = stream.ReadString();
						saveFilePathTextDocument = stream.ReadString();
						saveFileDateTextDocument = Convert.ToBoolean(stream.ReadString());
					}

					if (version >= 19) {
						customerSuggestCity = Convert.ToBoolean(stream.ReadString());
						customerAddCitiesCapital = Convert.ToBoolean(stream.ReadString());
						customerAddCities = Convert.ToBoolean(stream.ReadString());
					} else {
						customerSuggestCity = true;
						customerAddCitiesCapital = false;
						customerAddCities = false;
					}

					if (version >= 20) {
						customerSuggestCountry = Convert.ToBoolean(stream.ReadString());
					} else {
						customerSuggestCountry = true;
					}

					// Kontrollerar Timeout
					if (emailTimeOut < 1 || emailTimeOut > 9999) {
						emailTimeOut = 1;
					}
					if (emailWait < 1 || emailWait > 9999) {
						emailWait = 1;
					}
					if (emailMax < 1 || emailMax > 9999) {
						emailMax = 1;
					}
					file.Close();
					// The window title saved in strText is put back on success.
					Text = strText;
					return true;
				} catch (Exception exc) {
					// The file is null when the FileStream constructor itself threw, so the close
					// is wrapped to ignore that case.
					try { file.Close(); } catch (Exception) { }
					// A missing file ends loading at once with false. Other errors, such as a
					// locked file or a value that does not parse, wait and retry up to
					// maxLoadAttempts times.
					if (exc is FileNotFoundException) {
						return false;
					}
					Thread.Sleep((int)timeBetweenSaveLoad);
				} finally {
					ProcessStop();
				}
			}
			// All attempts failed. The title is restored and the caller gets false.
			Text = strText;
			return false;
		}
        /// <summary>
        /// Reads the user name and password from UI.tmp in tempDirectory, in the same order they
        /// were written. A missing file returns false at once. Any other failure, such as the file
        /// being locked, is retried up to 5 times with 500 ms between attempts. After that the
        /// failure is logged and false is returned.
        /// </summary>
        private Boolean LoadCurrentUser()
        {
            // ProcessStart is called once, before the loop. The finally block below calls
            // ProcessStop on every pass, including the pass that returns.
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        // Two encrypted strings are read in a fixed order: the user name, then the
                        // password. A short file throws EndOfStreamException, which is retried
                        // like a lock.
                        this.currentUserName = DeCryptString(br.ReadString());
                        this.currentUserPassword = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // fileStream is null when the constructor itself threw. The resulting
                        // NullReferenceException is swallowed here.
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    // A missing file is the normal "nothing stored" case, so retrying it would
                    // only add a 2.5 second delay.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The user could not be loaded", "");
            return false;
        }
        /// <summary>
        /// Returns the ID of an open credit bill for this customer and currency. If none exists, it
        /// creates one. An open bill is Active, not Billed, not Accounted and not Terminated. It
        /// returns "" on any SqlException. Only the first matching row is used when several are
        /// open.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            string message = "";
            // The same connection object is opened and closed again for each step below. Every
            // finally block closes it, so each Open starts from a closed state.
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(this.databaseConnection2);
            //Creates a credit bill
            string creditBillID = "";
            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = myConnection;
                MyCommand.CommandType = CommandType.Text;
                // Check if there are available credit bills
                message = "";
                message = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                // The SQL has no format placeholders, so Name leaves it unchanged. A literal brace
                // added to the SQL would make string.Format throw.
                MyCommand.CommandText = string.Format(message, Name);
                // A null argument is sent as an empty string, which matches no rows. That forces a
                // new bill to be created.
                MyCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                MyCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myConnection.Open();
                SqlDataReader MyReader2 = MyCommand.ExecuteReader();
                if (MyReader2.HasRows)
                {
                    MyReader2.Read();
                    creditBillID = MyReader2["CreditBillID"].ToString();
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return "";
            }
            finally
            {
                myConnection.Close();
            }
            if (string.IsNullOrEmpty(creditBillID))
            {
                // Create a new bill if no credit bill has been found
                System.DateTime myDateAndTime = DateTime.Now;
                // Get the max bill number + specified incrementation number if BillNumber or IDs has been changed
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + this.increamentCreditBillNumber);
                // Make sure that the BillNumber is larger than minimum number to avoid doubble numbering
                if (Convert.ToInt32(billNumber) < this.minimumCreditBillNumber)
                {
                    billNumber = Convert.ToString(this.minimumCreditBillNumber);
                }

                //Get customer
                string billName = "";
                string billAddress1 = "";
                string billAddress2 = "";
                string billZipCode = "";
                string billCity = "";
                string billCountry = "";

                // The billing address is copied onto the bill at creation time. An unknown
                // customer leaves all address fields empty, and the bill is still inserted.
                try
                {
                    SqlCommand MyCommand = new SqlCommand();
                    MyCommand.Connection = myConnection;
                    MyCommand.CommandType = CommandType.Text;
                    message = "";
                    message = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    MyCommand.CommandText = string.Format(message, Name);
                    MyCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    myConnection.Open();
                    SqlDataReader MyReader2 = MyCommand.ExecuteReader();
                    if (MyReader2.HasRows)
                    {
                        MyReader2.Read();
                        billName = MyReader2["BillName"].ToString();
                        billAddress1 = MyReader2["BillAddress1"].ToString();
                        billAddress2 = MyReader2["BillAddress2"].ToString();
                        billZipCode = MyReader2["BillZipCode"].ToString();
                        billCity = MyReader2["BillCity"].ToString();
                        billCountry = MyReader2["BillCountry"].ToString();
                    }
                }
                catch (SqlException SQLexc)
                {
                    SqlExceptionError(SQLexc);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }

                //Insert into Database
                try
                {
                    SqlCommand MyCommand = new SqlCommand();
                    MyCommand.Connection = myConnection;
                    MyCommand.CommandType = CommandType.Text;
                    message = "";
                    // The flag columns are written as the literal strings 'True' and 'False',
                    // matching the string comparisons used in the SELECT queries.
                    message = string.Concat("INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('", "True", "', ");
                    //ID's
                    message = string.Concat(message, "@BillNumber, @CustomerID, @BillDate, @Billed, @Currency, '");
                    //Flags
                    message = string.Concat(message, "False", "', '", "", "', ");
                    //Customer
                    message = string.Concat(message, "@BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, '");
                    //Loss flags and Terminated
                    message = string.Concat(message, "False", "', '", "False", "', '", "False", "', ");
                    //Date
                    message = string.Concat(message, "@DateCreated, @DateModified, ");
                    //User
                    message = string.Concat(message, "@UserCreated, @UserModified); select @@identity as IdentityNo1");
                    MyCommand.CommandText = string.Format(message, Name);
                    MyCommand.Parameters.AddWithValue("@BillNumber", billNumber ?? "");
                    MyCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    MyCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate) ?? "");
                    // The bool's text "True" or "False" matches how the other flag columns are
                    // stored.
                    MyCommand.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    MyCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    MyCommand.Parameters.AddWithValue("@BillName", billName);
                    MyCommand.Parameters.AddWithValue("@BillAddress1", billAddress1);
                    MyCommand.Parameters.AddWithValue("@BillAddress2", billAddress2);
                    MyCommand.Parameters.AddWithValue("@BillZipCode", billZipCode);
                    MyCommand.Parameters.AddWithValue("@BillCity", billCity);
                    MyCommand.Parameters.AddWithValue("@BillCountry", billCountry);
                    MyCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(myDateAndTime) ?? "");
                    MyCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(myDateAndTime) ?? "");
                    MyCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    MyCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    myConnection.Open();
                    SqlDataReader IdentityReader1 = MyCommand.ExecuteReader();
                    if (IdentityReader1.HasRows)
                    {
                        IdentityReader1.Read();
                        // If no identity row comes back, creditBillID stays "" and that empty
                        // value is returned.
                        creditBillID = IdentityReader1["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException SQLexc)
                {
                    SqlExceptionError(SQLexc);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }

                //Save data to log file
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }
            return creditBillID;
        }


        /// <summary>
        /// Creates a credit bill that stays open, so it is not finalised.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }


        /// <summary>
        /// Uses the current time as the bill date and leaves the bill open.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            System.DateTime myDateAndTime = DateTime.Now;
            return CreateCreditBill(customerID, currency, myDateAndTime, false);
        }

        private DocumentSize[] documentSize;
        private Vats[] vat;
        private Units[] unit;
        private Terms[] term;
        private Countries[] country;
        private Titles[] title;
        private StandardDiscounts[] standardDiscount;
        private short emailWait;
        private short emailTimeOut;
        private short emailMax;
        public bool customerSuggestCountry;
        public bool customerSuggestCity;
        public bool customerAddCitiesCapital;
        public bool customerAddCities;
        private short searchMaxResults;
        private bool saveFileTransparent;
        private short saveFileResolution;
        private bool saveFileOfferPrintDate;
        private bool saveFileOfferDocumentDate;
        private string saveFileFormat;
        private bool saveFileDocumentCustomerPrintDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentAgreementDocumentDate;
        public bool saveFileDateTextDocument;
        private bool saveFileCreditBillPrintDate;
        private bool saveFileCreditBillDocumentDate;
        private short saveFileBit;
        private bool saveFileBillRemindPrintDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileBillPrintDate;
        private bool saveFileBillDocumentDate;
        private bool saveFileAuto;
        private bool pdfSecurityDocumentCustomer;
        private bool pdfSecurityDocumentCancel;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityBill;
        private bool pdfPermitPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitFormsFill;
        private bool pdfPermitExtractContent;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfEncrypted40Bit;
        private bool ocrOrganisationNumber = false;
        private bool ocrCustomerNumber = false;
        private bool ocrBillNumber = true;
        private short maxDropDown;
        public int intUpdateCurrentListMax;
        private float floatPixelPerCm;
        private bool fillCustomerComboBoxes;
        public int encodingCodePage;
        private bool emailSsl;
        private bool emailSpecifiedPickupDirectory;
        private bool emailPreventSleepMode;
        public int customerSearchHistory;
        private bool boolOptimizePerformance;
        private bool boolMessageValidate;
        private bool boolMessageHelp;
        private bool boolMessageDelete;
        private bool boolInsertDocumentCancelAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentAgreement;
        private bool boolIncludeAllSubstrings;
        private bool boolAdvancedSearchOpen;
        private bool boolAdvancedSearchAuto;

        private AgreementPosts[] agreementPost;
        private System.Windows.Forms.Label labelDebit;
        private System.Windows.Forms.Label labelCredit;
        private System.Windows.Forms.ListView listViewDebit;
        private System.Windows.Forms.ListView listViewCredit;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.ComponentModel.IContainer components = null;
        public short showToolTipListView;

        /// <summary>
        /// Creates the form's controls; everything else waits for the first Load.
        /// </summary>
        public CreditAgreement()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer's components (Dispose calls it first).
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// The debited periods on the left, the ones to credit on the right, the buttons that
        /// move them between, and OK and Cancel, as CreditAgreementResizeForm lays them out at a
        /// scale of 1 (an 851 by 213 form).
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDebit = new System.Windows.Forms.Label();
            this.labelCredit = new System.Windows.Forms.Label();
            this.listViewDebit = new System.Windows.Forms.ListView();
            this.listViewCredit = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelDebit.Location = new System.Drawing.Point(12, 9);
            this.labelDebit.Name = "labelDebit";
            this.labelDebit.Size = new System.Drawing.Size(300, 13);
            this.labelCredit.Location = new System.Drawing.Point(442, 9);
            this.labelCredit.Name = "labelCredit";
            this.labelCredit.Size = new System.Drawing.Size(300, 13);
            this.listViewDebit.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3, this.columnHeader4, this.columnHeader5 });
            this.listViewCredit.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader6, this.columnHeader7, this.columnHeader8, this.columnHeader9, this.columnHeader10 });
            foreach (System.Windows.Forms.ListView listView in new System.Windows.Forms.ListView[] { this.listViewDebit, this.listViewCredit })
            {
                listView.FullRowSelect = true;
                listView.HideSelection = false;
                listView.View = System.Windows.Forms.View.Details;
                listView.Size = new System.Drawing.Size(381, 114);
            }
            this.listViewDebit.Location = new System.Drawing.Point(12, 25);
            this.listViewDebit.Name = "listViewDebit";
            this.listViewDebit.ItemActivate += new System.EventHandler(this.listViewDebit_ItemActivate);
            this.listViewCredit.Location = new System.Drawing.Point(445, 25);
            this.listViewCredit.Name = "listViewCredit";
            this.listViewCredit.ItemActivate += new System.EventHandler(this.listViewCredit_ItemActivate);
            this.buttonAdd.Location = new System.Drawing.Point(399, 58);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(40, 23);
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            this.buttonRemove.Location = new System.Drawing.Point(399, 87);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(40, 23);
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            this.buttonOk.Location = new System.Drawing.Point(670, 145);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            this.buttonCancel.Location = new System.Drawing.Point(751, 145);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.ClientSize = new System.Drawing.Size(835, 174);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.labelDebit, this.labelCredit, this.listViewDebit, this.listViewCredit, this.buttonAdd, this.buttonRemove, this.buttonOk, this.buttonCancel });
            this.MinimumSize = new System.Drawing.Size(851, 213);
            this.Name = "CreditAgreement";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.CreditAgreement_Load);
            this.Activated += new System.EventHandler(this.CreditAgreement_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CreditAgreement_FormClosing);
            this.SetSelectedLanguage("");
            this.ResumeLayout(false);
        }
	}
}
