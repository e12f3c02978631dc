	/*
	 * Runs part of a Windows Forms dialog for editing import profiles. It translates control
	 * captions and prompts for five language codes, falling back to Swedish for any other code. It
	 * lets the user pick a log folder, keeps the scheduled import interval at five minutes or
	 * more, and sorts the data list view by whichever column header was clicked. The
	 * selectedLanguage field picks the text used by the event handlers, and currentColumnData with
	 * currentSortAscendingData carry the sort state from one click to the next. It also sets the
	 * disposal order for the form and timerWait, and declares nested data classes whose
	 * constructors set defaults; most of them also have a Copy method.
	 */
	using System;
	using System.ComponentModel;
	using System.Data.SqlClient;
	using System.Drawing.Imaging;
	using System.IO;
	using System.IO.Compression;
	using System.Net.Mail;
	using System.Net.NetworkInformation;
	using System.Resources;
	using System.Windows.Forms;
	using System.Windows.Forms.DataVisualization.Charting;
	using BarcodeLib;

	namespace Ekonomi
	{
		public partial class ImportProfiles : Form
		{
			//BUTTONS
			private void buttonLog_Click(object sender, EventArgs e) 
			{ 
				// The folder dialog's prompt is set on every click from the current
				// selectedLanguage, so a language change takes effect the next time the dialog
				// opens. The string == comparison is ordinal and case-sensitive, so "EN", null or
				// any unlisted code gets the Swedish text in the final else.
				if (selectedLanguage == "en") { folderBrowserDialog.Description = "Select folder"; }
				else if (selectedLanguage == "no") { folderBrowserDialog.Description = "Velg mappe"; }
				else if (selectedLanguage == "de") { folderBrowserDialog.Description = "Vælg mappe"; }
				else if (selectedLanguage == "fi") { folderBrowserDialog.Description = "Valitse kansio"; }
				else { folderBrowserDialog.Description = "Välj katalog"; }
				// Both conditions must hold: Cancel, or an OK with an empty path, leaves
				// textBoxLog exactly as it was, so an earlier choice is never wiped out.
				if (folderBrowserDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(folderBrowserDialog.SelectedPath))
				{
					// Only the path text is stored here; the dialog does not check whether the
					// folder can be written to.
					textBoxLog.Text = folderBrowserDialog.SelectedPath;
				}
			}
			
			//OTHERS
			private void dateTimePickerScheduled_Leave(object sender, EventArgs e) 
			{
				// Runs when focus leaves the picker, so the minimum is enforced after editing
				// rather than on each keystroke.
				string infoMessage;
				DateTime interval = dateTimePickerScheduled.Value;
				// Only the time of day counts; the picker's date part is ignored. Example:
				// 00:04:30 gives 0*3600 + 4*60 + 30 = 270 seconds, and 01:00:00 gives 3600.
				int inSeconds  = (dateTimePickerScheduled.Value.Hour * 60) * 60;
                inSeconds += (dateTimePickerScheduled.Value.Minute * 60);
                inSeconds += dateTimePickerScheduled.Value.Second;
				// 300 seconds is the floor. 270 is caught and reset below, while exactly 00:05:00
				// (300) passes unchanged.
				if (inSeconds < 300) //5 minutes
				{
					// Only the 00:05:00 time part of this value matters, since the check above
					// reads just hours, minutes and seconds. Writing it back to the picker makes
					// the visible value match the enforced minimum before the message is shown.
					interval = new DateTime(2018,1,1,0,5,0);
					dateTimePickerScheduled.Value = interval;
					if (selectedLanguage == "en") { infoMessage = "The time interval between imports can not be less than 5 minutes."; }
					else if (selectedLanguage == "no") { infoMessage = "Tidsintervallet mellom importen kan ikke være mindre enn 5 minutter."; }
					else if (selectedLanguage == "de") { infoMessage = "Tidsintervallet mellem importen må ikke være mindre end 5 minutter."; }
					else if (selectedLanguage == "fi") { infoMessage = "Tuonnin välinen aika ei saa olla alle 5 minuuttia."; }
					else { infoMessage = "Tidsintervallet mellan importer kan inte understiga 5 minuter."; }
					// The message text is chosen in the same language order as elsewhere, with
					// Swedish as the fallback, and the title comes from GetMessageTitle based on
					// that text.
					MessageBox.Show(infoMessage, GetMessageTitle(infoMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}	
			}
			
			/// <summary>
			/// Clicking the same column again flips the sort direction, and clicking a different
			/// column always starts ascending. Example: click column 2 (ascending), click 2 again
			/// (descending), click 2 again (ascending), then click column 0 (ascending).
			/// </summary>
			private void listViewData_ColumnClick(object sender, ColumnClickEventArgs e)
           	{
           		bool asc = true;
           		// if it is column Data column is clicked
           		if (e.Column == currentColumnData)
           		{
               		// For the same column, this toggles the stored direction: false becomes true
               		// and true becomes false.
               		if (currentSortAscendingData==false) currentSortAscendingData = asc; else if (currentSortAscendingData==true) currentSortAscendingData = false;
           		}
           		else { currentSortAscendingData = asc; }

           		// The clicked column is remembered only after the direction is decided, so the
           		// comparison above sees the previously sorted column.
           		currentColumnData = e.Column;

           		// The column index is narrowed to short for SortListView, which receives the
           		// direction just computed.
           		SortListView(listViewData, (short)e.Column, currentSortAscendingData);
			}
			
			/// <summary>
			/// The parameter shadows the selectedLanguage field, so this method reads only its
			/// argument and does not update the field that the other handlers use for their
			/// prompts. Each of the five branches assigns the same set of controls plus the form
			/// caption, so a new control needs a line in all five branches or it keeps its old text
			/// for some languages.
			/// </summary>
			public void SetSelectedLanguage(string selectedLanguage)
	        {
	            // "en", "no", "de" and "fi" are matched exactly; anything else, including
	            // different casing, falls through to the final Swedish branch.
	            if (selectedLanguage == "en") //ENGLISH*************************************************************************
	            {
	                buttonProfileDelete.Text = "Delete";
					buttonProfileNew.Text = "New";
					columnHeader3.Text = "Name";
					radioButtonFromFile.Text = "From file";
					radioButtonFromFtp.Text = "Via FTP";
					groupBoxFtp.Text = "FTP Server";
					buttonFtpTest.Text = "Test";
					checkBoxFtpUseBinary.Text = "Binary";
					checkBoxFtpUsePassive.Text = "Passive";
					labelFtpPassword.Text = "Password";
					labelFtpUserName.Text = "User name";
					labelName.Text = "Name";
					radioButtonSourceFile.Text = "File";
					radioButtonSourceFolder.Text = "Folder";
					groupBoxSource.Text = "Source";
					groupBoxMeasure.Text = "Action after import";
					labelMeasureChangeTo.Text = "to";
					radioButtonMeasureChange.Text = "Change value in column";
					radioButtonMeasureMove.Text = "Change name / move file to";
					radioButtonMeasureNone.Text = "None";
					radioButtonMeasureDelete.Text = "Delete the file";
					checkBoxLog.Text = "Save the log file in folder";
					groupBoxData.Text = "Data";
					buttonAdd.Text = "Add";
					labelData.Text = "Data field";
					labelColumn.Text = "Column";
					columnHeader1.Text = "Column";
					columnHeader2.Text = "Data field";
					buttonLog.Text = "Open";
			    	buttonCancel.Text = "Cancel";
					buttonOK.Text = "Close";
					labelScheduled.Text = "Perform with the specified time interval";
					buttonDoImport.Text = "Perform Now";
					radioButtonInactive.Text = "Inactive";
					// The form caption is set last, alongside the controls, so the title always
					// matches the chosen language.
					this.Text = "Profiles";
	            }
	            else if (selectedLanguage == "no") //NORSK*************************************************************************
	            {
	                buttonProfileDelete.Text = "Slette";
					buttonProfileNew.Text = "Ny";
					columnHeader3.Text = "Navn";
					radioButtonFromFile.Text = "Fra fil";
					radioButtonFromFtp.Text = "Via FTP";
					groupBoxFtp.Text = "FTP Server";
					buttonFtpTest.Text = "Test";
					checkBoxFtpUseBinary.Text = "Binær";
					checkBoxFtpUsePassive.Text = "Passiv";
					labelFtpPassword.Text = "Passord";
					labelFtpUserName.Text = "Brukernavn";
					labelName.Text = "Navn";
					radioButtonSourceFile.Text = "Fil";
					radioButtonSourceFolder.Text = "Mappe";
					groupBoxSource.Text = "Kilde";
					groupBoxMeasure.Text = "Handling etter import";
					labelMeasureChangeTo.Text = "til";
					radioButtonMeasureChange.Text = "Endre verdi i kolonne";
					radioButtonMeasureMove.Text = "Gi nytt navn / flytt filen til";
					radioButtonMeasureNone.Text = "Ingen";
					radioButtonMeasureDelete.Text = "Slett filen";
					checkBoxLog.Text = "Lagre loggfilen til mappe";
					groupBoxData.Text = "Data";
					buttonAdd.Text = "Legg til";
					labelData.Text = "Datafelt";
					labelColumn.Text = "Kolonne";
					columnHeader1.Text = "Kolonne";
					columnHeader2.Text = "Datafelt";
					buttonLog.Text = "Åpne";
			    	buttonCancel.Text = "Avbryt";
					buttonOK.Text = "Lukk";
					labelScheduled.Text = "Utfør med det angitte tidsintervallet";
					buttonDoImport.Text = "Utfør Nå";
					radioButtonInactive.Text = "Inaktiv";
					this.Text = "Profiler";
	            }
	            else if (selectedLanguage == "de") //DANSK*************************************************************************
	            {
	                buttonProfileDelete.Text = "Slet";
					buttonProfileNew.Text = "Ny";
					columnHeader3.Text = "Navn";
					radioButtonFromFile.Text = "Fra fil";
					radioButtonFromFtp.Text = "Via FTP";
					groupBoxFtp.Text = "FTP Server";
					buttonFtpTest.Text = "Test";
					checkBoxFtpUseBinary.Text = "Binær";
					checkBoxFtpUsePassive.Text = "Passiv";
					labelFtpPassword.Text = "Adgangskode";
					labelFtpUserName.Text = "Brugernavn";
					labelName.Text = "Navn";
					radioButtonSourceFile.Text = "Fil";
					radioButtonSourceFolder.Text = "Mappe";
					groupBoxSource.Text = "Kilde";
					groupBoxMeasure.Text = "Handling efter import";
					labelMeasureChangeTo.Text = "til";
					radioButtonMeasureChange.Text = "Skift værdi i kolonne";
					radioButtonMeasureMove.Text = "Omdøb / flyt filen til";
					radioButtonMeasureNone.Text = "Ingen";
					radioButtonMeasureDelete.Text = "Slet filen";
					checkBoxLog.Text = "Gem logfil til mappe";
					groupBoxData.Text = "Data";
					buttonAdd.Text = "Tilføj";
					labelData.Text = "Datafelt";
					labelColumn.Text = "Kolonne";
					columnHeader1.Text = "Kolonne";
					columnHeader2.Text = "Datafelt";
					buttonLog.Text = "Åbne";
			    	buttonCancel.Text = "Afbryd";
					buttonOK.Text = "Lukk";
					labelScheduled.Text = "Udfør med det angivne tidsinterval";
					buttonDoImport.Text = "Udfør Nå";
					radioButtonInactive.Text = "Inaktiv";
					this.Text = "Profiler";
	            }
	            else if (selectedLanguage == "fi") //SUOMI*************************************************************************
	            {
	                buttonProfileDelete.Text = "Poistaa";
					buttonProfileNew.Text = "Uusi";
					columnHeader3.Text = "Nimi";
					radioButtonFromFile.Text = "Tiedostosta";
					radioButtonFromFtp.Text = "Via FTP";
					groupBoxFtp.Text = "FTP Server";
					buttonFtpTest.Text = "Test";
					checkBoxFtpUseBinary.Text = "Binääri";
					checkBoxFtpUsePassive.Text = "Passiivinen";
					labelFtpPassword.Text = "Lösenord";
					labelFtpUserName.Text = "Användarnamn";
					labelName.Text = "Nimi";
					radioButtonSourceFile.Text = "Tiedosto";
					radioButtonSourceFolder.Text = "Tiedostokansio";
					groupBoxSource.Text = "Lähde";
					groupBoxMeasure.Text = "Toimet tuonnin jälkeen";
					labelMeasureChangeTo.Text = "että";
					radioButtonMeasureChange.Text = "Muuta arvo sarakkeessa";
					radioButtonMeasureMove.Text = "Vaihtaa nimeä / siirrä tiedosto kohteeseen";
					radioButtonMeasureNone.Text = "Ei mitään";
					radioButtonMeasureDelete.Text = "Poista tiedosto";
					checkBoxLog.Text = "Tallenna lokitiedosto kansioon";
					groupBoxData.Text = "Data";
					buttonAdd.Text = "Lisätä";
					labelData.Text = "Tietokenttä";
					labelColumn.Text = "Sarake";
					columnHeader1.Text = "Sarake";
					columnHeader2.Text = "Tietokenttä";
					buttonLog.Text = "Öppna";
			    	buttonCancel.Text = "Peruuttaa";
					buttonOK.Text = "Kiinni";
					labelScheduled.Text = "Suorita määritetty aikaväli";
					buttonDoImport.Text = "Suorita Nyt";
					radioButtonInactive.Text = "Inaktiv";
					this.Text = "Profiilit";
	            }
	            else //SVENSKA*************************************************************************
	            {
	                // This branch is the fallback for every unmatched code, so it must stay
	                // complete even though no code selects it by name.
	                buttonProfileDelete.Text = "Ta Bort";
					buttonProfileNew.Text = "Ny";
					columnHeader3.Text = "Namn";
					radioButtonFromFile.Text = "Från fil";
					radioButtonFromFtp.Text = "Via FTP";
					groupBoxFtp.Text = "FTP Server";
					buttonFtpTest.Text = "Test";
					checkBoxFtpUseBinary.Text = "Binär";
					checkBoxFtpUsePassive.Text = "Passiv";
					labelFtpPassword.Text = "Lösenord";
					labelFtpUserName.Text = "Användarnamn";
					labelName.Text = "Namn";
					radioButtonSourceFile.Text = "Fil";
					radioButtonSourceFolder.Text = "Katalog";
					groupBoxSource.Text = "Källa";
					groupBoxMeasure.Text = "Åtgärd efter import";
					labelMeasureChangeTo.Text = "till";
					radioButtonMeasureChange.Text = "Ändra värde i kolonn";
					radioButtonMeasureMove.Text = "Byt namn / flytta filen till";
					radioButtonMeasureNone.Text = "Ingen";
					radioButtonMeasureDelete.Text = "Ta bort filen";
					checkBoxLog.Text = "Spara loggfil i katalog";
					groupBoxData.Text = "Data";
					buttonAdd.Text = "Lägg Till";
					labelData.Text = "Datafält";
					labelColumn.Text = "Kolumn";
					columnHeader1.Text = "Kolumn";
					columnHeader2.Text = "Datafält";
					buttonLog.Text = "Öppna";
			    	buttonCancel.Text = "Avbryt";
					buttonOK.Text = "Stäng";
					labelScheduled.Text = "Utför med angett tidsintervall";
					buttonDoImport.Text = "Utför Nu";
					radioButtonInactive.Text = "Inaktiv";
					this.Text = "Schemaprofiler";
	            }
	        }
			
			private void buttonDoImport_Click(object sender, EventArgs e)
			{
				
			}
			
			//SUBS AND OBJECTS
			[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
			protected override void Dispose(bool disposing)
			{
				// The disposing branch runs from an explicit Dispose call. The other branch runs
				// from finalization, where only the base class is told to clean up and no managed
				// members are touched.
				if(disposing)
				{
					// The nested try/finally blocks fix the order DisposeManaged, then
					// base.Dispose(true), then timerWait.Dispose. The later steps still run if an
					// earlier step throws, although the first exception still propagates.
					try
					{
						this.DisposeManaged();
					}
					finally
					{
						try
						{
							base.Dispose(true);					
						}
						finally
						{
							// timerWait is disposed last, after the base form, inside the
							// innermost finally, so it is released even if both earlier steps
							// fail.
							this.timerWait.Dispose();
						}
					}
				}
				else
				{
					// In this path only base.Dispose(false) runs, and neither DisposeManaged nor
					// timerWait is called.
					base.Dispose(false);
				}
			}
			
			/// <summary>
			/// Holds a Name and a ShowName, both starting as empty strings rather than null, so
			/// string operations on a fresh instance do not throw.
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
			/// Holds two double values and a name; a new instance starts at 0, 0 with an empty
			/// name.
			/// </summary>
			private class DocumentSize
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
				/// Overwrites all three fields from the argument, so this instance becomes equal in
				/// value without sharing the object itself. A null argument throws
				/// NullReferenceException when its first field is read.
				/// </summary>
				public void Copy(DocumentSize copy)
				{
					X = copy.X;
					Y = copy.Y;
					Name = copy.Name;
				}
	        }

			/// <summary>
			/// A new instance starts with empty strings, zero for every short field and false for
			/// every bool field.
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
				/// Assigns all ten fields from the argument. A field added to the class must also
				/// be added here and to the constructor, or copies will silently keep the old
				/// value.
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
			/// The constructor starts every UserAccess field at UserAccess.None, every bool field
			/// at false and every MaxSearchResults field at 1, not 0.
			/// </summary>
			private class Users2
	        {
	            public string UserName;
				public string FullName;
				public string Password;
				public bool Admin;
				/// <summary>
				/// Stored as a short; its meaning is set by code outside this class.
				/// </summary>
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
					// Each MaxSearchResults field defaults to 1, so a fresh instance is not left
					// with a limit of zero.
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
				/// Copies every field one by one, in the same order as the declarations, so the
				/// instance mirrors the argument. Keep the constructor, this method and the field
				/// list in step when adding a field.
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
			/// Pairs a short day count with a name, starting from 0 and an empty string.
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

				/// <summary>
				/// Overwrites both fields from the argument, and throws if the argument is null.
				/// </summary>
				public void Copy(Terms copy)
				{
					Days = copy.Days;
					Name = copy.Name;
				}
	        }
			
			/// <summary>
			/// Holds a name and an abbreviation, both empty strings on a new instance.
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
			/// Unlike the other nested classes, this one is public, so it can be used outside
			/// ImportProfiles.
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
	            /// The defaults are Suffix true, two decimals, Round 1.00, a single space as
	            /// StringDivider, UseAbbreviation true, and all other flags false with Ignore and
	            /// Redebit at 0.00. A new currency therefore has working defaults even before any
	            /// fields are set.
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
					Round = 1.00;
					RoundUp = false;
					RoundDown = false;
					Divider = false;
					StringDivider = " ";
					UseInternational = false;
					UseAbbreviation = true;
                    Ignore = 0.00;
                    Redebit = 0.00;
	            }

				/// <summary>
				/// Assigns all fifteen fields from the argument, including the defaults-sensitive
				/// ones such as Decimals and StringDivider. A partially filled source therefore
				/// overwrites this instance's defaults.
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
			/// Percentage is a float that starts at 0, and the name starts empty.
			/// </summary>
			private class Vats
	        {
	            public string Name;
				public float Percentage;

	            public Vats()
	            {
					Name = "";
					Percentage = 0;
	            }

				/// <summary>
				/// Overwrites both fields from the argument.
				/// </summary>
				public void Copy(Vats copy)
				{
					Name = copy.Name;
					Percentage = copy.Percentage;
				}
	        }

			/// <summary>
			/// Holds only a name, which starts empty; Copy below overwrites it from another
			/// instance.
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
			
			private partial class DatabaseConnections
	        {
	            /// <summary>
	            /// There is no Copy method here, unlike the sibling classes, so duplicating an
	            /// instance means copying each field by hand.
	            /// </summary>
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
				/// The defaults are empty strings for names, paths and credentials, with
				/// WindowsAuthentication, IntegratedSecurity, UserInstance and UseUserForSQLAuth
				/// all true.
				/// </summary>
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
					// ConnectTimeOut starts at 30 as a short.
					ConnectTimeOut = 30;
					UseUserForSQLAuth = true;
	            }
	        }
		}
	}
