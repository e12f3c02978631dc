using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Runtime.ExceptionServices;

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
				this.ioStream.Read(array, 0, num);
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
					// fh runs before the base form is disposed. If it throws, the nested finally
					// blocks still dispose the form and then timerWait.
					this.fh();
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
					fileStream = new FileStream(this.formDirectory + "CreditAgr.frm", FileMode.Open);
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
	}
}
