using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using System.Globalization;
using System.Data.SqlClient;

namespace Ekonomi
{
	public partial class OrderAgreementInfo : Form
	{
		private class MainDatabaseTables
		{
			public string Name;

			public string ShowName;

			public MainDatabaseTables()
			{
				string text = "";
				Name = text;
				ShowName = text;
			}
		}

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
			/// Copy is a field-by-field copy. The strings are shared references, which is harmless
			/// because strings are immutable.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				X = copy.X;
				Y = copy.Y;
				Name = copy.Name;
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
				string text = "";
				Name = text;
				Password = text;
				Administrator = 0;
				Customer = 0;
				Product = 0;
				Order = 0;
				Bill = 0;
				Print = false;
				Settings = false;
				Backup = false;
			}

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
			/// A new user starts with every access level set to None, every flag off, and each
			/// maximum search result count set to 1.
			/// </summary>
			public Users2()
			{
				string text = "";
				UserName = text;
				FullName = text;
				Password = text;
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
			/// Copy copies every field. A field added to the class must also be added here, or
			/// copies will keep the old value.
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

		private class Units
		{
			public string Name;

			public string Abbreviation;

			public Units()
			{
				string text = "";
				Name = text;
				Abbreviation = text;
			}

			public void Copy(Units copy)
			{
				Name = copy.Name;
				Abbreviation = copy.Abbreviation;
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
			/// The defaults are 2 decimals, a rounding step of 1.0, the abbreviation placed as a
			/// suffix, and a space as the divider string.
			/// </summary>
			public Currencies()
			{
				string text = "";
				International = text;
				Name = text;
				Abbreviation = text;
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
			/// By default a new connection uses Windows authentication, integrated security and a
			/// user instance, with a 30-second connect timeout.
			/// </summary>
			public DatabaseConnections()
			{
				string text = "";
				Name = text;
				FileName = text;
				DataSource = text;
				WindowsAuthentication = true;
				Username = text;
				Password = text;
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

		private class Countries
		{
			public string Name;

			public string Currency;

			public Countries()
			{
				string text = "";
				Name = text;
				Currency = text;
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

			public Backups()
			{
				string text = "";
				Name = text;
				Folder = text;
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
		/// StreamString reads and writes length-prefixed UTF-16 strings on a stream it does not
		/// own. It never closes the stream, but it flushes after each write.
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

			public string ReadString()
			{
				// The length prefix is two bytes, high byte first, followed by that many bytes of
				// UTF-16 text. For example, bytes 1 and 44 give a length of 1 * 256 + 44 = 300
				// bytes, which is 150 characters.
				int num = ioStream.ReadByte() * 256;
				num = ioStream.ReadByte() + num;
				byte[] array = new byte[num];
				int offset = 0, read;
				while (offset < num && (read = ioStream.Read(array, offset, num - offset)) > 0)
				{
					offset += read;
				}
				return streamEncoding.GetString(array);
			}

			public int WriteString(string outString)
			{
				byte[] bytes = streamEncoding.GetBytes(outString);
				int length = bytes.Length;
				int num;
				// The byte count is capped at 65535 so that it fits in the two-byte prefix. Only
				// that many bytes are written.
				if (length <= ushort.MaxValue)
				{
					num = length;
				}
				else
				{
					num = 65535;
				}
				length = num;
				// The prefix is written high byte first so that ReadString can rebuild the length.
				// For example, a length of 300 is written as 1 and then 44.
				ioStream.WriteByte((byte)(length / 256));
				ioStream.WriteByte((byte)length);
				ioStream.Write(bytes, 0, length);
				ioStream.Flush();
				// The return value is the encoded length plus the two prefix bytes, not the number
				// of bytes written after the cap.
				return bytes.Length + 2;
			}
		}

		/// <summary>
		/// UserAccess is stored as a short, with values 0, 1 and 2 in the order listed.
		/// </summary>
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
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

		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveOrderAgreementInfoForm()
		{
			FileStream stream = null;
			int attempt = 0;
			// The save is tried twice with a 500 ms pause between attempts, in case the file is
			// briefly locked. If both attempts fail, the method returns false and the layout is
			// simply not stored.
			while (attempt < 2)
			{
				try
				{
					// FileMode.Create replaces any earlier file. The strings are written in the
					// order that LoadOrderAgreementInfoForm reads them back, so both methods must
					// change together.
					stream = new FileStream(formDirectory + "OrderAgrInfo.frm", FileMode.Create);
					BinaryWriter writer = new BinaryWriter(stream);
					writer.Write("OrderAgrInfo");
					writer.Write(Location.X.ToString());
					writer.Write(Location.Y.ToString());
					writer.Write(Size.Width.ToString());
					writer.Write(Size.Height.ToString());
					writer.Write(columnHeader1.Width.ToString());
					writer.Write(columnHeader2.Width.ToString());
					writer.Write(columnHeader3.Width.ToString());
					stream.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						stream.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep(500);
				}
				attempt++;
			}
			try
			{
				stream.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadOrderAgreementInfoForm()
		{
			FileStream stream = null;
			int attempt = 0;
			while (attempt < 2)
			{
				try
				{
					// FileMode.Open throws FileNotFoundException when no saved layout exists yet.
					// That case is handled below without a retry.
					stream = new FileStream(formDirectory + "OrderAgrInfo.frm", FileMode.Open, FileAccess.Read);
					BinaryReader reader = new BinaryReader(stream);
					// This skips the tag string that SaveOrderAgreementInfoForm writes first. The
					// reads below must stay in the same order as the writes: X, Y, width, height,
					// then the three column widths.
					reader.ReadString();
					// Every value was stored as text and is parsed with Convert.ToInt16. A value
					// outside the short range, or one that is not a number, throws and counts as a
					// failed attempt.
					Point point = new Point((int) Convert.ToInt16(reader.ReadString()), (int) Convert.ToInt16(reader.ReadString()));
					Location = point;
					Point point2 = new Point((int) Convert.ToInt16(reader.ReadString()), (int) Convert.ToInt16(reader.ReadString()));
					Size size = new Size(point2);
					Size = size;
					columnHeader1.Width = Convert.ToInt16(reader.ReadString());
					columnHeader2.Width = Convert.ToInt16(reader.ReadString());
					columnHeader3.Width = Convert.ToInt16(reader.ReadString());
					stream.Close();
					return true;
				}
				catch (Exception exception)
				{
					try
					{
						stream.Close();
					}
					catch (Exception)
					{
					}
					// A missing file returns false at once, so the form keeps its designed layout.
					// Other errors wait 500 ms and try once more.
					if (exception is FileNotFoundException)
					{
						return false;
					}
					Thread.Sleep(500);
				}
				attempt++;
			}
			return false;
		}

		private void OrderAgreementInfoResizeForm()
		{
			// num and num2 are how much the form has grown beyond its designed size of 349 x 227,
			// scaled by the auto-scale ratios, minus half of the auto-scale extras. For example,
			// with ratio 1, extra 0 and width 449, num is 100.
			int num = Size.Width - Convert.ToInt32((double) 349 * autoScaleRatioX) - Convert.ToInt32(autoScaleExtraX * 0.5);
			int num2 = Size.Height - Convert.ToInt32((double) 227 * autoScaleRatioY) - Convert.ToInt32(autoScaleExtraY * 0.5);
			// The list view keeps its designed size of 309 x 58 plus the growth. In the example
			// above, its width becomes 309 + 100 = 409.
			Point point = new Point(Convert.ToInt32((double) 309 * autoScaleRatioX) + num, Convert.ToInt32((double) 58 * autoScaleRatioY) + num2);
			Size size = new Size(point);
			listViewPost.Size = size;
			// The Close button moves by the same growth, so it stays at the same distance from the
			// bottom-right corner.
			Point point2 = new Point(Convert.ToInt32((double) 246 * autoScaleRatioX) + num, Convert.ToInt32((double) 154 * autoScaleRatioY) + num2);
			buttonClose.Location = point2;
		}

		private void OrderAgreementInfo_SizeChanged(object sender, EventArgs e)
		{
			OrderAgreementInfoResizeForm();
		}

		private void listViewPost_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			bool flag = true;
			// Clicking the current sort column again flips the direction. Clicking a different
			// column always starts ascending.
			if (e.Column == currentColumnPost)
			{
				bool flag2 = currentSortAscendingPost;
				if (flag2 == flag)
				{
					currentSortAscendingPost = false;
				}
				else if (!flag2)
				{
					currentSortAscendingPost = true;
				}
			}
			else
			{
				currentSortAscendingPost = true;
			}
			// The column is stored before sorting so that the next click on the same column
			// toggles the direction.
			currentColumnPost = (short)e.Column;
			SortListView(listViewPost, (short)e.Column, currentSortAscendingPost);
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			CloseForm();
		}

		public void SetSelectedLanguage(string selectedLanguage)
		{
			// Each branch sets the same eight texts. A branch that left one out would show that
			// text in the previously selected language. Any language code not matched here falls
			// through to the last branch.
			if (selectedLanguage == "en")
			{
				columnHeader1.Text = "Period";
				columnHeader2.Text = "Amount (excl VAT)";
				columnHeader3.Text = "Amount (incl VAT)";
				labelEndDate.Text = "Closes ";
				labelExcl.Text = "Remaining amount (excl VAT)";
				labelIncl.Text = "Remaining amount (incl VAT)";
				buttonClose.Text = "Close";
				Text = "Remaining amount";
			}
			else if (selectedLanguage == "no")
			{
				columnHeader1.Text = "Period";
				columnHeader2.Text = "Beløp (eks MVA)";
				columnHeader3.Text = "Beløp (ink MVA)";
				labelEndDate.Text = "Lukkes ";
				labelExcl.Text = "Resterende beløp (eks MVA)";
				labelIncl.Text = "Resterende beløp (ink MVA)";
				buttonClose.Text = "Lukk";
				Text = "Resterende beløp";
			}
			else if (selectedLanguage == "de")
			{
				columnHeader1.Text = "Period";
				columnHeader2.Text = "Beløb (eks moms)";
				columnHeader3.Text = "Beløb (ink moms)";
				labelEndDate.Text = "Lukkes ";
				labelExcl.Text = "Resterende beløb (eks moms)";
				labelIncl.Text = "Resterende beløb (ink moms)";
				buttonClose.Text = "Lukk";
				Text = "Resterende beløb";
			}
			else
			{
				columnHeader1.Text = "Period";
				columnHeader2.Text = "Belopp (exkl moms)";
				columnHeader3.Text = "Belopp (inkl moms)";
				labelEndDate.Text = "Avslutas ";
				labelExcl.Text = "Återstående belopp (exkl moms)";
				labelIncl.Text = "Återstående belopp (inkl moms)";
				buttonClose.Text = "Stäng";
				Text = "Återstående belopp";
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// The finally blocks still run after this return, so base.Dispose(true) runs
					// even if DisposeComponents throws. timerWait is disposed even if base.Dispose
					// throws.
					DisposeComponents();
					return;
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
			// This is reached only when disposing is false, so base.Dispose is never called twice.
			base.Dispose(false);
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
        public string strStandard_Message;
        public string strStandard_TextDocument;
        public string strStandard_YourReference;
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
        public string strStandard_ErrorMessage;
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
        public string strStandard_Yes;
        public string strStandard_UnknownFormat;
        public string strStandard_Tickets;
        public string strStandard_ThatMatchesCriteria;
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
        public string strStandard_No;
        public string strStandard_NewName;
        public string strStandard_Files;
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
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        public double autoScaleRatioY = 0;
        public double autoScaleRatioX = 0;
        private System.Windows.Forms.Button buttonClose;
        private short minimumOcrNumber = 11;
        private long minimumCreditBillNumber;
        private bool formOpen;
        public Color colorChangedText;
        public bool useAdvancedFileSettings;
        private short ocrOrganisationNumberOrder = 2;
        private short ocrCustomerNumberOrder = 1;
        private short ocrBillNumberOrder = 2;
        private int increamentCreditBillNumber;
        public string formDirectory;
        private string fillOcrNumber = "Left";
        public string fileNameFileUsers;
        public int timeBetweenSaveLoad;
        private DateTime thisProgramVersionDate;
        private short serverTimeOutTcp;
        public string serverDirectory;
        private short serverAttemptsTcp;
        private bool separateOrderNumber;
        public string noteFileFolder;
        private long minimumTicketNumber;
        private long minimumOrderNumber;
        private long minimumFeeNumber;
        private long minimumCustomerNumber;
        private long minimumBillNumber;
        private long minimumAgreementNumber;
        public int maxSaveAttempts;
        private bool maxOneBillRemind;
        private short maxBillRemind = 3;
        private int increamentTicketNumber;
        private int increamentOrderNumber;
        private int increamentFeeNumber;
        private int increamentCustomerNumber;
        private int increamentBillNumber;
        private int increamentAgreementNumber;
        private bool generateCustomerNumber;
        public string fileNameFileSettings;
        private short feeBillRemind = 0;
        public string customerFileFolder;
        public string currentUserPassword;
        public string currentUserName;
        public string currentConnectionName;
        private bool boolUpdateFeeDescription = false;
        private bool boolRebillRees = false;
        public bool boolLoadFinished = false;
        public string binDirectory;
        public double autoScaleExtraY = 0;
        public double autoScaleExtraX = 0;
        /// <summary>
        /// Shows the "cannot connect" notice in the selected language. Any code not listed here
        /// falls back to the Swedish text.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string message;
            if (selectedLanguage == "en")
            {
                message = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no")
            {
                message = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de")
            {
                message = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                message = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                message = "Det går inte att ansluta till servern.";
            }
            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        public string webDirectory;
        public string userDefinedServerKey;
        public System.Windows.Forms.ToolTip toolTipListView;
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
        private string thisProgramVersion;
        public string thisProgramName;
        public string templateDirectory;
        public string tempDirectory;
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
        public int maxLoadAttempts;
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
        public int currentTcpPort;
        public string currentTcpIPAdress;
        public string currentServer;
        public CultureInfo cultureSql;
        public string cultureName;
        public int connectionAttempt;
        public Color colorSavedText;
        public Color colorInvalidText;
        private bool boolUnmarkNewDays;
        private bool boolUnmarkNewAuto;
        public bool boolTcpClient;
        public bool boolLocalServer;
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
        private Boolean LoadCurrentServer()
        {
            // With licenseType 11, fixed local-server settings are applied and SI.bin is never
            // read. currentServer and the TCP address and port keep whatever values they already
            // had.
            if (licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }

            // ProcessStart is only reached on the file path, so the early return above does no
            // cursor handling.
            ProcessStart();

            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        // The fields are read in exactly the order SaveCurrentServer writes them.
                        // Any change to one side must be made on the other.
                        this.boolLocalServer = DeCryptBool(br.ReadString());

                        // MUST ensure that only the correct serial number can use the local server
                        if (licenseType == 11)
                        {
                            this.boolLocalServer = true;
                        }

                        this.currentServer = DeCryptString(br.ReadString());
                        // Convert.ToInt16 throws FormatException or OverflowException on bad text.
                        // That exception is caught below, logged, and retried like a file lock.
                        this.serverTimeOut = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.userDefinedServerKey = DeCryptString(br.ReadString());
                        
                        this.boolTcpClient = DeCryptBool(br.ReadString());
                        this.currentTcpIPAdress = DeCryptString(br.ReadString());
                        this.currentTcpPort = Convert.ToInt32(DeCryptString(br.ReadString()));
                        this.serverTimeOutTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.serverAttemptsTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        fileStream.Close();
                    }
                    // The TCP timeout increment is derived from the freshly loaded values. It must
                    // run after the reads, not before them.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception ex)
                {
                    // Unlike the other loaders, every failed attempt is logged here, including the
                    // missing-file case. A final summary entry is also written after 5 failed
                    // attempts.
                    System.DateTime ErrorDateAndTime = System.DateTime.Now;
                    SaveErrorLogEntry(ErrorDateAndTime, ex.Message, "");

                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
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
            SaveErrorLogEntry(DateAndTime, "The server information could not be loaded", "");
            return false;
        }
        /// <summary>
        /// This mirrors LoadCurrentUser for CI.tmp. A missing file returns false without retrying,
        /// and other errors are retried 5 times, 500 ms apart.
        /// </summary>
        private Boolean LoadCurrentConnection()
        {
            //Sets the mouse cursor to whait mode
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        this.currentConnectionName = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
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
            SaveErrorLogEntry(DateAndTime, "The connection could not be loaded", "");
            return false;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		private void DisposeComponents()
		{
			// The null check is needed because InitializeComponent never creates components, so
			// without it this call would throw.
			if (components != null) {
				components.Dispose();
			}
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
        private short serverTimeOut = 300;
        public short licenseType = 0;
        public bool customerSuggestCountry;
        public bool customerSuggestCity;
        public bool customerAddCitiesCapital;
        public bool customerAddCities;
        private System.ComponentModel.Container components;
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

        private System.Windows.Forms.ListView listViewPost;
        private System.Windows.Forms.Label labelEndDate;
        private System.Windows.Forms.Label labelExcl;
        private System.Windows.Forms.Label labelIncl;
        private System.Windows.Forms.TextBox textBoxEndDate;
        private System.Windows.Forms.TextBox textBoxExcl;
        private System.Windows.Forms.TextBox textBoxIncl;
        /// <summary>
        /// The agreement whose remaining periods and amounts are shown; the main window sets it
        /// before it shows the form.
        /// </summary>
        public string orderAgreementID;
        public short showToolTipListView;
        private short currentColumnPost;
        private bool currentSortAscendingPost;

        /// <summary>
        /// Creates the form's controls; everything else waits for the first Load.
        /// </summary>
        public OrderAgreementInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The remaining periods above the end date and the remaining amounts, as
        /// OrderAgreementInfoResizeForm lays them out at a scale of 1 (a 349 by 227 form).
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewPost = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.labelEndDate = new System.Windows.Forms.Label();
            this.labelExcl = new System.Windows.Forms.Label();
            this.labelIncl = new System.Windows.Forms.Label();
            this.textBoxEndDate = new System.Windows.Forms.TextBox();
            this.textBoxExcl = new System.Windows.Forms.TextBox();
            this.textBoxIncl = new System.Windows.Forms.TextBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.listViewPost.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3 });
            this.listViewPost.FullRowSelect = true;
            this.listViewPost.View = System.Windows.Forms.View.Details;
            this.listViewPost.Location = new System.Drawing.Point(12, 12);
            this.listViewPost.Name = "listViewPost";
            this.listViewPost.Size = new System.Drawing.Size(309, 58);
            this.listViewPost.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewPost_ColumnClick);
            System.Windows.Forms.Label[] labels = { labelEndDate, labelExcl, labelIncl };
            System.Windows.Forms.TextBox[] textBoxes = { textBoxEndDate, textBoxExcl, textBoxIncl };
            string[] names = { "EndDate", "Excl", "Incl" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Name = "label" + names[i];
                labels[i].Location = new System.Drawing.Point(12, 79 + i * 24);
                labels[i].Size = new System.Drawing.Size(190, 20);
                textBoxes[i].Name = "textBox" + names[i];
                textBoxes[i].ReadOnly = true;
                textBoxes[i].Location = new System.Drawing.Point(208, 76 + i * 24);
                textBoxes[i].Size = new System.Drawing.Size(113, 20);
                this.Controls.Add(labels[i]);
                this.Controls.Add(textBoxes[i]);
            }
            this.buttonClose.Location = new System.Drawing.Point(246, 154);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            this.ClientSize = new System.Drawing.Size(333, 188);
            this.Controls.Add(this.listViewPost);
            this.Controls.Add(this.buttonClose);
            this.MinimumSize = new System.Drawing.Size(349, 227);
            this.Name = "OrderAgreementInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.OrderAgreementInfo_Load);
            this.Activated += new System.EventHandler(this.OrderAgreementInfo_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OrderAgreementInfo_FormClosing);
            this.SizeChanged += new System.EventHandler(this.OrderAgreementInfo_SizeChanged);
            this.SetSelectedLanguage("");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
