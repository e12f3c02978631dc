using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using Microsoft.Win32;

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
				ioStream.Read(array, 0, num);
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
					stream = new FileStream(formDirectory + "OrderAgrInfo.frm", FileMode.Open);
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
	}
}
