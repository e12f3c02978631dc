namespace Ekonomi
{
    using System;
    using System.Threading;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Management;
    using System.DirectoryServices;
    using System.IO.Compression;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.IO.Ports;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using BarcodeLib;
    using System.Data.SqlTypes;
    using System.Data.SqlClient;
    using System.Data;
    using System.Data.Common;
    using System.Web.UI.DataVisualization.Charting;
    using System.IO;
    using System.Text;

    public partial class Comments : System.Windows.Forms.Form
    {
		private bool SaveCommentsForm()
		{
			BinaryWriter binaryWriter;
			FileStream fileStream = null;
			int saveAttempt = 0;
			while (saveAttempt < this.maxSaveAttempts)
			{
				try
				{
					fileStream = new FileStream(this.formDirectory + "Comments.frm", FileMode.Create);
					binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write("Comments");
					binaryWriter.Write(this.Location.X.ToString());
					binaryWriter.Write(this.Location.Y.ToString());
					binaryWriter.Write(this.Size.Width.ToString());
					binaryWriter.Write(this.Size.Height.ToString());
					fileStream.Close();
					return true;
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
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				saveAttempt = saveAttempt + 1;
			}
			try
			{
				fileStream.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}

		private bool LoadCommentsForm()
		{
			BinaryReader binaryReader;
			FileStream fileStream = null;
			int loadAttempt = 0;
			while (loadAttempt < this.maxLoadAttempts)
			{
				try
				{
					fileStream = new FileStream(this.formDirectory + "Comments.frm", FileMode.Open, FileAccess.Read);
					binaryReader = new BinaryReader(fileStream);
					binaryReader.ReadString();
					this.Location = new Point((int)Convert.ToInt16(binaryReader.ReadString()), (int)Convert.ToInt16(binaryReader.ReadString()));
					this.Size = new Size(new Point((int)Convert.ToInt16(binaryReader.ReadString()), (int)Convert.ToInt16(binaryReader.ReadString())));
					fileStream.Close();
					return true;
				}
				catch (Exception exception)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					if (exception is FileNotFoundException)
					{
						return false;
					}
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				loadAttempt = loadAttempt + 1;
			}
			return false;
		}

		public void SetSelectedLanguage(string selectedLanguage)
        {
            if(selectedLanguage == "en")
            {
                this.buttonSave.Text = "OK";
                this.buttonCancel.Text = "Cancel";
                this.Text = "Comment";
            }
            else if(selectedLanguage == "no")
			{
                this.buttonSave.Text = "OK";
                this.buttonCancel.Text = "Avbryt";
                this.Text = "Kommentar";
            }
			else if (selectedLanguage == "de")
			{
				this.buttonSave.Text = "OK";
				this.buttonCancel.Text = "Afbryd";
				this.Text = "Kommentar";
			}
			else
			{
                this.buttonSave.Text = "OK";
                this.buttonCancel.Text = "Avbryt";
                this.Text = "Kommentar";
            }
        }

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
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
						base.Dispose(true);
					}
					finally
					{
						this.timerWait.Dispose();
					}
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		private class MainDatabaseTables
		{
			public string Name;

			public string ShowName;

			public MainDatabaseTables()
			{
				string name = "";
				this.Name = name;
				this.ShowName = name;
			}
		}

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

			public void Copy(DocumentSize copy)
			{
				this.X = copy.X;
				this.Y = copy.Y;
				this.Name = copy.Name;
			}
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

			public Users()
			{
				string name = "";
				this.Name = name;
				this.Password = name;
				this.Administrator = 0;
				this.Customer = 0;
				this.Product = 0;
				this.Order = 0;
				this.Bill = 0;
				this.Print = false;
				this.Settings = false;
				this.Backup = false;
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
				string userName = "";
				this.UserName = userName;
				this.FullName = userName;
				this.Password = userName;
				this.Admin = false;
				this.PasswordCriteria = 0;
				this.CustomerRead = UserAccess.None;
				this.CustomerSaveNew = UserAccess.None;
				this.CustomerSaveChanges = UserAccess.None;
				this.CustomerDelete = UserAccess.None;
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

		private class Units
		{
			public string Name;

			public string Abbreviation;

			public Units()
			{
				string name = "";
				this.Name = name;
				this.Abbreviation = name;
			}

			public void Copy(Units copy)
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

			public Currencies()
			{
				string international = "";
				this.International = international;
				this.Name = international;
				this.Abbreviation = international;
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
				string name = "";
				this.Name = name;
				this.FileName = name;
				this.DataSource = name;
				this.WindowsAuthentication = true;
				this.Username = name;
				this.Password = name;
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
				string name = "";
				this.Name = name;
				this.Currency = name;
			}

			public void Copy(Countries copy)
			{
				this.Name = copy.Name;
				this.Currency = copy.Currency;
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
				string name = "";
				this.Name = name;
				this.Folder = name;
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

		public class StreamString
		{
			public Stream ioStream;

			public UnicodeEncoding streamEncoding;

			public StreamString(Stream ioStream)
			{
				this.ioStream = ioStream;
				streamEncoding = new UnicodeEncoding();
			}

			public string ReadString()
			{
				checked
				{
					int len = 0;
					int highByte = ioStream.ReadByte();
					int lowByte = ioStream.ReadByte();
					if (highByte < 0 || lowByte < 0)
					{
						throw new EndOfStreamException();
					}
					len = highByte * 256;
					len = lowByte + len;
					byte[] inBuffer = new byte[len];
					int offset = 0;
					while (offset < len)
					{
						int bytesRead = ioStream.Read(inBuffer, offset, len - offset);
						if (bytesRead <= 0)
						{
							throw new EndOfStreamException();
						}
						offset = offset + bytesRead;
					}
					return streamEncoding.GetString(inBuffer);
				}
			}

			public int WriteString(string outString)
			{
				checked
				{
					byte[] outBuffer = streamEncoding.GetBytes(outString);
					int len = outBuffer.Length;
					if (len > (short.MaxValue * 2) + 1)
					{
						len = (short.MaxValue * 2) + 1;
					}
					ioStream.WriteByte((byte)(len / 256));
					ioStream.WriteByte((byte)(len & 255));
					ioStream.Write(outBuffer, 0, len);
					ioStream.Flush();
					return outBuffer.Length + 2;
				}
			}
		}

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

		public enum UserAccess : short
		{
			None = 0,
			Limited = 1,
			Full = 2
		}
	}
}
