/*
 * Drives the backup-log and restore form's captions in several languages and handles deleting a
 * backup entry. It also holds the plain settings records the form uses (users, currencies,
 * connections, backups and more), a helper that moves length-prefixed UTF-16 strings over a
 * stream, and two enums. Deleting reads the shared fields currentBackupFile, selectedLanguage and
 * databaseConnection2. It asks the user what to remove, optionally deletes the file on disk, and
 * marks the matching BackupLog rows inactive. It then rebuilds the list through
 * UpdateBackupFileList and ValidateForm. Each settings class pairs a constructor that sets default
 * values with a Copy method that overwrites every field from another instance.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Data.SqlClient;

namespace Ekonomi {
	public partial class BackupFiles : System.Windows.Forms.Form {
		
		/// <summary>
		/// Rewrites the seven column headers, the four button captions and the window title. The
		/// code is matched exactly and case-sensitively against "en", "no" and "de". Any other
		/// value, including null, an upper-case code or "fi", gets the final branch. Calling it
		/// again simply overwrites the captions, so the language can be switched while the form is
		/// open.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage) {
			
			if(selectedLanguage == "en") {
				columnHeader1.Text = "File";
				columnHeader6.Text = "Name";
				columnHeader5.Text = "Status";
				columnHeader2.Text = "Position";
				columnHeader3.Text = "Date / Time";
				columnHeader4.Text = "Type";
				columnHeader7.Text = "Active";
				this.buttonClose.Text = "Close";
				this.buttonRestore.Text = "Restore";
				this.buttonRestoreFromFile.Text = "Restore from file";
				this.buttonDelete.Text = "Delete";
				this.Text = "Backup log and restore";
			}
			else if(selectedLanguage == "no") {
				columnHeader1.Text = "Fil";
				columnHeader6.Text = "Navn";
				columnHeader5.Text = "Status";
				columnHeader2.Text = "Posisjon";
				columnHeader3.Text = "Dato / Tid";
				columnHeader4.Text = "Type";
				columnHeader7.Text = "Aktiv";
				this.buttonClose.Text = "Lukk";
				this.buttonRestore.Text = "Tilbakestill";
				this.buttonRestoreFromFile.Text = "Tilbakestill fra fil";
				this.buttonDelete.Text = "Slett";
				this.Text = "Backuplogg og tilbakestilling";
			} 
			else if(selectedLanguage == "de") {
				columnHeader1.Text = "Fil";
				columnHeader6.Text = "Navn";
				columnHeader5.Text = "Status";
				columnHeader2.Text = "Position";
				columnHeader3.Text = "Dato / Tid";
				columnHeader4.Text = "Type";
				columnHeader7.Text = "Aktiv";
				this.buttonClose.Text = "Lukk";
				this.buttonRestore.Text = "Genoprette";
				this.buttonRestoreFromFile.Text = "Genoprette fra fil";
				this.buttonDelete.Text = "Slet";
				this.Text = "Backuplog og genopretting";
			}
			else {
				columnHeader1.Text = "Fil";
				columnHeader6.Text = "Namn";
				columnHeader5.Text = "Status";
				columnHeader2.Text = "Position";
				columnHeader3.Text = "Datum / Tid";
				columnHeader4.Text = "Typ";
				columnHeader7.Text = "Aktiv";
				this.buttonClose.Text = "Stäng";
				this.buttonRestore.Text = "Återställ";
				this.buttonRestoreFromFile.Text = "Återställ Från Fil";
				this.buttonDelete.Text = "Ta Bort";
				this.Text = "Backuplogg och återställning";
			}
		}

		/// <summary>
		/// Removes the selected backup from the log and, if the user agrees, deletes its file from
		/// disk. Nothing happens unless a file is selected in currentBackupFile.
		/// </summary>
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			string question;
			
			System.Windows.Forms.DialogResult result;

			// An empty string means no entry is selected, so the click is ignored entirely.
			if(currentBackupFile != "") {
				// The dialog depends on whether the file still exists: a present file gets a
				// three-way question, a missing one only a confirmation.
				if(System.IO.File.Exists(currentBackupFile)) {
					// Question text is chosen by selectedLanguage; unlike SetSelectedLanguage,
					// this chain also has a "fi" branch before the fallback.
					if (selectedLanguage == "en") { question = "The log to the backup file will be deleted. Should the backup file also be deleted?"; }
					else if(selectedLanguage == "no") { question = "Loggen til sikkerhetskopifilen vil bli slettet. Skal backupfilen også slettes?"; }
					else if(selectedLanguage == "de") { question = "Logfilen til backupfilen slettes. Skal backupfilen også slettes?"; }
					else if(selectedLanguage == "fi") { question = "Varmuuskopiotiedoston loki poistetaan. Pitäisikö myös varmuuskopiotiedosto poistaa?"; }
					else { question = "Loggen till backupfilen kommer att tas bort. Ska backupfilen också tas bort?"; }
					
					// Cancel aborts everything. Yes deletes the file and then deactivates the log.
					// No keeps the file but still deactivates the log.
					result = System.Windows.Forms.MessageBox.Show(this, question, GetMessageTitle(question), System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
					if(result == System.Windows.Forms.DialogResult.Cancel) {
						return;
					}
					else if(result == System.Windows.Forms.DialogResult.Yes) {
						// A failed delete (locked file, missing rights) is swallowed, and the log
						// is still deactivated below. When Yes was chosen, the file is already
						// gone by the time the database update runs.
						try {
							System.IO.File.Delete(currentBackupFile);
						}
						catch(Exception) {
						}
					}
				}
				else {
					// Here the file is already missing from disk, so only the log entry is at
					// stake.
					if (selectedLanguage == "en") { question = "The log to the backup file will be deleted. Do you want to continue?"; }
					else if(selectedLanguage == "no") { question = "Loggen til sikkerhetskopifilen vil bli slettet. Vil du fortsette?"; }
					else if(selectedLanguage == "de") { question = "Logfilen til backupfilen slettes. Vil du fortsætte?"; }
					else if(selectedLanguage == "fi") { question = "Varmuuskopiotiedoston loki poistetaan. Haluatko jatkaa?"; }
					else { question = "Loggen till backupfilen kommer att tas bort. Vill du fortsätta?"; }
					
					// Answering No leaves both the log and the selection untouched.
					if(System.Windows.Forms.MessageBox.Show(this, question, GetMessageTitle(question), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.No) {
						return;
					}
				}

				System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();
				// The connection used is the one returned by ConnectToDatabase for
				// databaseConnection2; it is opened only just before the command runs.
				connection = ConnectToDatabase(databaseConnection2);
				try {
					System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
					command.Connection = connection;
					command.CommandType = System.Data.CommandType.Text;
					int result2;
					DateTime currentDateTime;
					currentDateTime = DateTime.Now;
					string SqlString = "";
					// Rows are not deleted; every BackupLog row whose FileName equals the selected
					// path is set inactive. No matching row is not an error.
					SqlString = @"UPDATE BackupLog SET Active = 'False' WHERE FileName = @FileName";
					// The statement has no numbered placeholders, so the format call returns it
					// unchanged; the file name enters only through the parameter.
					command.CommandText = String.Format(SqlString, this.Name);
					// The file name is passed as a parameter rather than spliced into the SQL
					// text.
					command.Parameters.AddWithValue("@FileName", currentBackupFile);
					connection.Open();
					result2 = command.ExecuteNonQuery();
				}
				catch(System.Data.SqlClient.SqlException petSqlException) {
					SqlExceptionError(petSqlException);
					return;
				}
				finally {
					// Closing in finally releases the connection on success, on a reported
					// SqlException and on any other exception.
					connection.Close();
				}

				// The selection is cleared before the list is rebuilt and the form revalidated, so
				// both run with no file selected.
				currentBackupFile = "";
				
				UpdateBackupFileList();
				ValidateForm();
			}
		}

		/// <summary>
		/// Standard dispose pattern. With disposing true, managed parts are released in a fixed
		/// order. With false (finalizer path), only the base class is told.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				try {
					DisposeComponents();
				}
				finally {
					// Nested finally blocks make sure base.Dispose and then timerWait.Dispose both
					// run even if an earlier step throws.
					try {
						base.Dispose(true);
					}
					finally {
						timerWait.Dispose();
					}
				}
			}
			else {
				// The finalizer path must not touch other managed objects, so only the base class
				// is notified.
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Pairs an internal table name with the name shown to the user; both start empty. Unlike
		/// the other records here, it has no Copy method.
		/// </summary>
		private class MainDatabaseTables {
			public string Name;
			public string ShowName;

			public MainDatabaseTables() {
				Name = "";
				ShowName = "";
			}
		}

		/// <summary>
		/// Named document size. X and Y are doubles starting at 0, and the name starts empty.
		/// </summary>
		private class DocumentSize {
			public double X;
			public double Y;
			public string Name;

			public DocumentSize() {
				X = 0;
				Y = 0;
				Name = "";
			}

			/// <summary>
			/// Overwrites this instance field by field from another instance; a null argument
			/// throws NullReferenceException.
			/// </summary>
			public void Copy(DocumentSize copy) {
				X = copy.X;
				Y = copy.Y;
				Name = copy.Name;
			}
		}

		/// <summary>
		/// Simple user record: name, password, short levels per area and boolean rights. A new
		/// instance has every level 0 and every right false.
		/// </summary>
		private class Users {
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

			public Users() {
				Name = "";
				Password = "";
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
			/// Copies all ten fields. The order differs from the declarations (Customer before
			/// Administrator), but that has no effect.
			/// </summary>
			public void Copy(Users copy) {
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
		/// Detailed user record with a UserAccess level for read, save new, save changes and delete
		/// in each business area. Some areas also carry a search-result limit, and there are
		/// feature and logging flags.
		/// </summary>
		private class Users2 {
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

			public Users2() {
				UserName = "";
				FullName = "";
				Password = "";
				Admin = false;
				PasswordCriteria = 0;

				// A new user starts with no access anywhere, no features and no logging, so rights
				// must be granted explicitly.
				CustomerRead = UserAccess.None;
				CustomerSaveNew = UserAccess.None;
				CustomerSaveChanges = UserAccess.None;
				CustomerDelete = UserAccess.None;
				// Each MaxSearchResults field defaults to 1, not 0, so a fresh user is limited to
				// a single result where the limit applies.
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
			/// Copies every field, area by area, in declaration order. When a field is added to the
			/// class, it must be added here and to the constructor too.
			/// </summary>
			public void Copy(Users2 copy) {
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

		private class Terms {
			public short Days;
			public string Name;

			public Terms() {
				Days = 0;
				Name = "";
			}

			public void Copy(Terms copy) {
				Days = copy.Days;
				Name = copy.Name;
			}
		}

		private class Units {
			public string Name;
			public string Abbreviation;

			public Units() {
				Name = "";
				Abbreviation = "";
			}

			public void Copy(Units copy) {
				Name = copy.Name;
				Abbreviation = copy.Abbreviation;
			}
		}

		/// <summary>
		/// Currency display and rounding settings. Unlike most records here, it is public.
		/// </summary>
		public class Currencies {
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
			/// Defaults are: symbol after the amount, 2 decimals, rounding step 1, a space as the
			/// divider string, and the abbreviation used instead of the international code.
			/// </summary>
			public Currencies() {
				International = "";
				Name = "";
				Abbreviation = "";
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

			public void Copy(Currencies copy) {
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

		private class Vats {
			public string Name;
			public float Percentage;

			public Vats() {
				Name = "";
				Percentage = 0;
			}

			/// <summary>
			/// Copies the name and the float percentage.
			/// </summary>
			public void Copy(Vats copy) {
				Name = copy.Name;
				Percentage = copy.Percentage;
			}
		}

		private class PriceGroup {
			public string Name;

			public PriceGroup() {
				Name = "";
			}

			public void Copy(PriceGroup copy) {
				Name = copy.Name;
			}
		}

		/// <summary>
		/// Settings for one SQL Server connection: a data source or file, an authentication choice,
		/// credentials and a timeout.
		/// </summary>
		private class DatabaseConnections {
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

			public DatabaseConnections() {
				Name = "";
				FileName = "";
				DataSource = "";
				// A new connection defaults to Windows authentication, integrated security and a
				// user instance, with empty credentials.
				WindowsAuthentication = true;
				Username = "";
				Password = "";
				IntegratedSecurity = true;
				UserInstance = true;
				// Timeout defaults to 30, stored as a short.
				ConnectTimeOut = 30;
				UseUserForSQLAuth = true;
			}

			public void Copy(DatabaseConnections copy) {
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

		private class Countries {
			public string Name;
			public string Currency;

			public Countries() {
				Name = "";
				Currency = "";
			}

			public void Copy(Countries copy) {
				Name = copy.Name;
				Currency = copy.Currency;
			}
		}

		/// <summary>
		/// One backup job: target folder, frequency, an overwrite flag, a message setting, and
		/// which parts (database, settings, users) are included. Everything starts off or empty.
		/// </summary>
		private class Backups {
			public string Name;
			public string Folder;
			public short Frequency;
			public bool Overwrite;
			public short Message;
			public bool Database;
			public bool Settings;
			public bool Users;
			public short DatabaseNumber;

			public Backups() {
				Name = "";
				Folder = "";
				Frequency = 0;
				Overwrite = false;
				Message = 0;
				Database = false;
				Settings = false;
				Users = false;
				DatabaseNumber = 0;
			}

			public void Copy(Backups copy) {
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

		private class Titles {
			public string Name;

			public Titles() {
				Name = "";
			}

			public void Copy(Titles copy) {
				Name = copy.Name;
			}
		}

		/// <summary>
		/// A standard discount is only a float percentage, starting at 0.
		/// </summary>
		private class StandardDiscounts {
			public float Percent;

			public StandardDiscounts() {
				Percent = 0;
			}

			public void Copy(StandardDiscounts copy) {
				Percent = copy.Percent;
			}
		}

		/// <summary>
		/// Reads and writes strings on a stream as a two-byte big-endian length followed by that
		/// many bytes of UTF-16 little-endian text. The stream is supplied by the caller and is not
		/// disposed here.
		/// </summary>
		public class StreamString {
			public System.IO.Stream ioStream;
			public System.Text.UnicodeEncoding streamEncoding;

			public StreamString(System.IO.Stream ioStream) {
				this.ioStream = ioStream;
				streamEncoding = new System.Text.UnicodeEncoding();
			}

			/// <summary>
			/// Reads the two header bytes and then loops until the whole body has arrived, since a
			/// single Read may return fewer bytes than asked.
			/// </summary>
			public string ReadString() {
				int high = ioStream.ReadByte();
				int low = ioStream.ReadByte();
				// ReadByte returns -1 at end of stream, so a header cut short raises
				// EndOfStreamException.
				if(high < 0 || low < 0) {
					throw new System.IO.EndOfStreamException();
				}
				// Example: header bytes 1 and 4 give 1*256+4 = 260 bytes, which decode to 130
				// UTF-16 characters. A length of 0 returns an empty string.
				int length = high * 256;
				length += low;
				byte[] inBuffer = new byte[length];
				int offset = 0;
				while(offset < length) {
					int read = ioStream.Read(inBuffer, offset, length - offset);
					// A read of 0 before the body is complete means the stream ended early, and
					// that is treated as an error.
					if(read <= 0) {
						throw new System.IO.EndOfStreamException();
					}
					offset += read;
				}
				return streamEncoding.GetString(inBuffer);
			}

			/// <summary>
			/// Encodes the string as UTF-16, writes the length header and body, and flushes so the
			/// reader sees the data at once. Example: "Hi" encodes to 4 bytes, writes 0x00 0x04 and
			/// then the 4 bytes, and returns 6.
			/// </summary>
			public int WriteString(string outString) {
				byte[] outBuffer = streamEncoding.GetBytes(outString);
				int length = outBuffer.Length;
				// The header can hold at most 65535, so longer encodings are clamped and only
				// their first 65535 bytes are written.
				if(length > UInt16.MaxValue) {
					length = (int)UInt16.MaxValue;
				}
				// High byte first, then low byte, which is the order ReadString expects.
				ioStream.WriteByte((byte)(length / 256));
				ioStream.WriteByte((byte)(length & 255));
				ioStream.Write(outBuffer, 0, length);
				ioStream.Flush();
				// The return value is the full encoded length plus the 2 header bytes, taken
				// before clamping.
				return outBuffer.Length + 2;
			}
		}

		/// <summary>
		/// Kinds of SQL operation, stored as a short with explicit values 0 to 10, so reordering
		/// the names does not change their numbers.
		/// </summary>
		private enum SqlTransactionType : short {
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
		/// Access level for each permission in Users2, stored as a short: 0 none, 1 limited, 2
		/// full. New users get None everywhere.
		/// </summary>
		public enum UserAccess : short {
			None = 0,
			Limited = 1,
			Full = 2
		}
	}
}
