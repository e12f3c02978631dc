/*
 * Supplies the export dialog's translated captions and a set of plain record classes used
 * alongside the form. SetSelectedLanguage picks one branch by language code and rewrites the
 * caption of each listed control, so it only works once those controls exist. Most record classes
 * pair a constructor that sets defaults with a Copy method that overwrites each field from another
 * instance. StreamString frames strings on a stream as a two-byte length followed by UTF-16 bytes.
 * Dispose tears down components, the base form and a timer in a fixed order.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi {
	
	public partial class ExportListCustomer : Form {
		
		/// <summary>
		/// Sets the form title and the captions of the file-format group, the labels, the field
		/// check boxes and the two buttons. Matching is exact and case-sensitive. "en", "no" and
		/// "de" select their own branches, and any other value, including null or "EN", falls to
		/// the final branch. Each branch assigns the same controls, so a control added to one
		/// branch must be added to all four. Otherwise it keeps whatever text it had before the
		/// call.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage) {
			
			 if (selectedLanguage == "en") {
				
                this.groupBoxFile.Text = "File format";
                this.labelTextType.Text = "Delineate";
                this.label1.Text = "File type";
                this.labelDataType.Text = "Type";
                this.checkBoxCompany.Text = "Company";
                this.checkBoxCustomerNumber.Text = "Customer number";
                this.checkBoxOrganisationNumber.Text = "Organisation number";
                this.checkBoxName.Text = "Name";
                this.checkBoxAddress1.Text = "Address 1";
                this.checkBoxAddress2.Text = "Address 2";
                this.checkBoxZipCode.Text = "Zip code";
                this.checkBoxCity.Text = "City";
                this.checkBoxCountry.Text = "Country";
                this.checkBoxPhone.Text = "Phone";
                this.checkBoxFax.Text = "Fax";
                this.checkBoxWeb.Text = "Webpage";
                this.checkBoxEmail.Text = "E-mail";
                this.checkBoxTermDays.Text = "Payment Terms (days)";
                this.checkBoxYourReference.Text = "Your reference";
                this.checkBoxOurReference.Text = "Our reference";
                this.checkBoxInterest.Text = "Interest";
                this.checkBoxOther.Text = "Notes";
                this.checkBoxPostCountry.Text = "Country (Invoicing address)";
                this.checkBoxPostCity.Text = "City (Invoicing address)";
                this.checkBoxPostZipCode.Text = "Itemnowmmer (Invoicing address)";
                this.checkBoxPostAddress2.Text = "Address 2 (Invoicing address)";
                this.checkBoxPostAddress1.Text = "Address 1 (Invoicing address)";
                this.buttonCancel.Text = "Cancel";
                this.buttonOK.Text = "OK";
                // this.Text is the caption in the form's own title bar, not a child control.
                this.Text = "Export list";

            }else if (selectedLanguage == "no") {

                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Avgrense";
                this.label1.Text = "Filtype";
                this.labelDataType.Text = "Type";
                this.checkBoxCompany.Text = "Bedrift";
                this.checkBoxCustomerNumber.Text = "Kundenummer";
                this.checkBoxOrganisationNumber.Text = "Organisasjonsnummer";
                this.checkBoxName.Text = "Navn";
                this.checkBoxAddress1.Text = "Adresse 1";
                this.checkBoxAddress2.Text = "Adresse 2";
                this.checkBoxZipCode.Text = "Postnummer";
                this.checkBoxCity.Text = "By";
                this.checkBoxCountry.Text = "Land";
                this.checkBoxPhone.Text = "Telefon";
                this.checkBoxFax.Text = "Faks";
                this.checkBoxWeb.Text = "Nettsted";
                this.checkBoxEmail.Text = "E-post";
                this.checkBoxTermDays.Text = "Betalingsvilkår (dager)";
                this.checkBoxYourReference.Text = "Deres referanse";
                this.checkBoxOurReference.Text = "Vår referanse";
                this.checkBoxInterest.Text = "Rente";
                this.checkBoxOther.Text = "Noteringer";
                this.checkBoxPostCountry.Text = "Land (fakturaadresse)";
                this.checkBoxPostCity.Text = "By (fakturaadresse)";
                this.checkBoxPostZipCode.Text = "Elementnåmmer (fakturaadresse)";
                this.checkBoxPostAddress2.Text = "Adresse 2 (fakturaadresse)";
                this.checkBoxPostAddress1.Text = "Adresse 1 (fakturaadresse)";
                this.buttonCancel.Text = "Avbryt";
                this.buttonOK.Text = "OK";
                this.Text = "Eksporter liste";

            }else if (selectedLanguage == "de") {

                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Afgrænse";
                this.label1.Text = "Filtype";
                this.labelDataType.Text = "Type";
                this.checkBoxCompany.Text = "Selskab";
                this.checkBoxCustomerNumber.Text = "kundenummer";
                this.checkBoxOrganisationNumber.Text = "Organisationsnummer";
                this.checkBoxName.Text = "Navn";
                this.checkBoxAddress1.Text = "Adresse 1";
                this.checkBoxAddress2.Text = "Adresse 2";
                this.checkBoxZipCode.Text = "Postnummer";
                this.checkBoxCity.Text = "By";
                this.checkBoxCountry.Text = "Land";
                this.checkBoxPhone.Text = "Telefon";
                this.checkBoxFax.Text = "Fax";
                this.checkBoxWeb.Text = "Websted";
                this.checkBoxEmail.Text = "E-mail";
                this.checkBoxTermDays.Text = "Betalingsbetingelser (dage)";
                this.checkBoxYourReference.Text = "Deres reference";
                this.checkBoxOurReference.Text = "Vores reference";
                this.checkBoxInterest.Text = "Rente";
                this.checkBoxOther.Text = "Notes";
                this.checkBoxPostCountry.Text = "Land (fakturaadresse)";
                this.checkBoxPostCity.Text = "By (fakturaadresse)";
                this.checkBoxPostZipCode.Text = "Elementnummer (fakturaadresse)";
                this.checkBoxPostAddress2.Text = "Adresse 2 (fakturaadresse)";
                this.checkBoxPostAddress1.Text = "Adresse 1 (fakturaadresse)";
                this.buttonCancel.Text = "Afbryd";
                this.buttonOK.Text = "OK";
                this.Text = "Eksport liste";

            } else {

                // These captions apply whenever the code matches none of the three branches above.
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Avgränsa";
                this.label1.Text = "Filtyp";
                this.labelDataType.Text = "Typ";
                this.checkBoxCompany.Text = "Företag";
                this.checkBoxCustomerNumber.Text = "Kundnummer";
                this.checkBoxOrganisationNumber.Text = "Organisationsnummer";
                this.checkBoxName.Text = "Namn";
                this.checkBoxAddress1.Text = "Adress 1";
                this.checkBoxAddress2.Text = "Adress 2";
                this.checkBoxZipCode.Text = "Postnummer";
                this.checkBoxCity.Text = "Ort";
                this.checkBoxCountry.Text = "Land";
                this.checkBoxPhone.Text = "Telefonnummer";
                this.checkBoxFax.Text = "Faxnummer";
                this.checkBoxWeb.Text = "Hemsida";
                this.checkBoxEmail.Text = "E-post";
                this.checkBoxTermDays.Text = "Betalningsvillkor (dagar)";
                this.checkBoxYourReference.Text = "Er Referens";
                this.checkBoxOurReference.Text = "Vår Referens";
                this.checkBoxInterest.Text = "Ränta";
                this.checkBoxOther.Text = "Övrigt";
                this.checkBoxPostCountry.Text = "Land (fakturaadress)";
                this.checkBoxPostCity.Text = "Ort (fakturaadress)";
                this.checkBoxPostZipCode.Text = "Postnummer (fakturaadress)";
                this.checkBoxPostAddress2.Text = "Adress 2 (fakturaadress)";
                this.checkBoxPostAddress1.Text = "Adress 1 (fakturaadress)";
                this.buttonCancel.Text = "Avbryt";
                this.buttonOK.Text = "OK";
                this.Text = "Exportera lista";

            }

		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool Resource )
		{
			// With true, three cleanups run in nested try/finally blocks, so each later step still
			// runs if an earlier one throws: DisposeComponents first, then the base Form disposal,
			// then timerWait. If more than one step throws, the exception from the last one to
			// throw is the one that propagates.
			if(Resource) {
                try {
                    DisposeComponents();
                }
                finally {
                    try {
                        base.Dispose(Resource);
                    }
                    finally {
                        // timerWait is disposed last, after the base form has already been
                        // disposed.
                        timerWait.Dispose();
                    }
                }
			} else {
				// With false, only the base disposal runs. DisposeComponents and timerWait are not
				// touched, because the dispose pattern leaves managed objects alone on this path.
				base.Dispose(Resource);
			}
		}
		
        /// <summary>
        /// Pairs a Name with a ShowName, both starting empty. Unlike the other record classes here
        /// it has no Copy method.
        /// </summary>
        class MainDatabaseTables {
			
			public string Name;
            public string ShowName;
			
			public MainDatabaseTables() {
				String Empty=String.Empty;
				Name=Empty;
                ShowName=Empty;
            }
			
		}
		
		/// <summary>
		/// X and Y start at 0 and Name starts empty. Copy overwrites all three fields. Since they
		/// are two doubles and an immutable string, the two instances share nothing that one could
		/// change under the other.
		/// </summary>
		class DocumentSize {
			
			public Double X;
			public Double Y;
            public string Name;
			
			public DocumentSize() {
                X = 0;
                Y = 0;
                Name = "";
			}
			
			public void Copy(ExportListCustomer.DocumentSize copy) {
				X=copy.X;
				Y=copy.Y;
                Name = copy.Name;
			}
			
		}
		
		/// <summary>
		/// All Int16 access fields start at 0 and all Boolean flags start at false.
		/// </summary>
		class Users {
			
			public string Name;
			public string Password;
			public Int16 Administrator;
			public Int16 Customer;
			public Int16 Product;
			public Int16 Order;
			public Int16 Bill;
			public Boolean Print;
			public Boolean Settings;
			public Boolean Backup;
			
			public Users() {
				String Empty=String.Empty;
				Name=Empty;
				Password=Empty;
				Administrator=0;
				Customer=0;
				Product=0;
				Order=0;
				Bill=0;
				Print=false;
				Settings=false;
				Backup=false;
			}
			
			/// <summary>
			/// Assigns every field from the source in a different order from the declarations, with
			/// the same result. A null source throws on the first assignment.
			/// </summary>
			public void Copy(ExportListCustomer.Users copy) {
				Name=copy.Name;
				Password=copy.Password;
				Customer=copy.Customer;
				Administrator=copy.Administrator;
				Product=copy.Product;
				Order=copy.Order;
				Bill=copy.Bill;
				Print=copy.Print;
				Settings=copy.Settings;
				Backup=copy.Backup;
			}
			
		}
		
		/// <summary>
		/// Holds one UserAccess value per module for each of read, save new, save changes and
		/// delete. Only Customer, Order, Bill, Payment, Document and Offer also carry a
		/// MaxSearchResults int. Template, Verification, Company and Ticket have no such cap.
		/// </summary>
		class Users2 {
			
			public string UserName;
			public string FullName;
			public string Password;
            public Boolean Admin;
            public Int16 PasswordCriteria;
			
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
			
			public Boolean Print;
			public Boolean Settings;
			public Boolean Backup;
			public Boolean BackupRemote;
			public Boolean PrintTemplate;
			public Boolean MassUpdate;
			public Boolean Export;
			public Boolean Email;
			public Boolean ChangePassword;
			public Boolean LogSelect;
            public Boolean LogMultiSelect;
            public Boolean LogUpdate;
            public Boolean LogMultiUpdate;
			public Boolean LogInsert;
            public Boolean LogMultiInsert;
            public Boolean LogDelete;
            public Boolean LogMultiDelete;
            public Boolean LogExport;
			public Boolean LogPrint;
            public Boolean LogEmail;

			/// <summary>
			/// Every UserAccess starts at None, every Boolean at false and PasswordCriteria at 0.
			/// Each MaxSearchResults starts at 1 rather than 0.
			/// </summary>
			public Users2() {
                String Empty= String.Empty;
				UserName=Empty;
				FullName=Empty;
				Password=Empty;
				Admin=false;
				PasswordCriteria=0;
				
				CustomerRead=UserAccess.None;
				CustomerSaveNew=UserAccess.None;
				CustomerSaveChanges=UserAccess.None;
				CustomerDelete=UserAccess.None;
				CustomerMaxSearchResults=1;
				
				TemplateRead=UserAccess.None;
				TemplateSaveNew=UserAccess.None;
				TemplateSaveChanges=UserAccess.None;
				TemplateDelete=UserAccess.None;
				
				OrderRead=UserAccess.None;
				OrderSaveNew=UserAccess.None;
				OrderSaveChanges=UserAccess.None;
				OrderDelete=UserAccess.None;
				OrderMaxSearchResults=1;
				
				BillRead=UserAccess.None;
				BillSaveNew=UserAccess.None;
				BillSaveChanges=UserAccess.None;
				BillDelete=UserAccess.None;
				BillMaxSearchResults=1;
				
				PaymentRead=UserAccess.None;
				PaymentSaveNew=UserAccess.None;
				PaymentSaveChanges=UserAccess.None;
				PaymentDelete=UserAccess.None;
				PaymentMaxSearchResults=1;
				
				VerificationRead=UserAccess.None;
				VerificationSaveNew=UserAccess.None;
				VerificationSaveChanges=UserAccess.None;
				VerificationDelete=UserAccess.None;
				
				CompanyRead=UserAccess.None;
				CompanySaveNew=UserAccess.None;
				CompanySaveChanges=UserAccess.None;
				CompanyDelete=UserAccess.None;

				TicketRead=UserAccess.None;
				TicketSaveNew=UserAccess.None;
				TicketSaveChanges=UserAccess.None;
				TicketDelete=UserAccess.None;
				
				DocumentRead=UserAccess.None;
				DocumentSaveNew=UserAccess.None;
				DocumentSaveChanges=UserAccess.None;
				DocumentDelete=UserAccess.None;
				DocumentMaxSearchResults=1;
				
				OfferRead=UserAccess.None;
				OfferSaveNew=UserAccess.None;
				OfferSaveChanges=UserAccess.None;
				OfferDelete=UserAccess.None;
				OfferMaxSearchResults=1;
				
				Print=false;
				Settings=false;
				Backup=false;
				BackupRemote=false;
				PrintTemplate=false;
				MassUpdate=false;
				Export=false;
				Email=false;
				ChangePassword=false;
				LogSelect=false;
	            LogMultiSelect=false;
	            LogUpdate=false;
	            LogMultiUpdate=false;
				LogInsert=false;
	            LogMultiInsert=false;
	            LogDelete=false;
	            LogMultiDelete=false;
	            LogExport=false;

				LogPrint=false;
	            LogEmail=false;
			}
			
			/// <summary>
			/// Assigns every field one by one from the source. A field added to Users2 must also be
			/// added here and in the constructor, or a copy leaves it at its own prior value.
			/// </summary>
			public void Copy(ExportListCustomer.Users2 copy) {
				UserName=copy.UserName;
				FullName=copy.FullName;
				Password=copy.Password;
				Admin=copy.Admin;
				PasswordCriteria=copy.PasswordCriteria;
				
				CustomerRead=copy.CustomerRead;
				CustomerSaveNew=copy.CustomerSaveNew;
				CustomerSaveChanges=copy.CustomerSaveChanges;
				CustomerDelete=copy.CustomerDelete;
				CustomerMaxSearchResults=copy.CustomerMaxSearchResults;
				
				TemplateRead=copy.TemplateRead;
				TemplateSaveNew=copy.TemplateSaveNew;
				TemplateSaveChanges=copy.TemplateSaveChanges;
				TemplateDelete=copy.TemplateDelete;
				
				OrderRead=copy.OrderRead;
				OrderSaveNew=copy.OrderSaveNew;
				OrderSaveChanges=copy.OrderSaveChanges;
				OrderDelete=copy.OrderDelete;
				OrderMaxSearchResults=copy.OrderMaxSearchResults;
				
				BillRead=copy.BillRead;
				BillSaveNew=copy.BillSaveNew;
				BillSaveChanges=copy.BillSaveChanges;
				BillDelete=copy.BillDelete;
				BillMaxSearchResults=copy.BillMaxSearchResults;
				
				PaymentRead=copy.PaymentRead;
				PaymentSaveNew=copy.PaymentSaveNew;
				PaymentSaveChanges=copy.PaymentSaveChanges;
				PaymentDelete=copy.PaymentDelete;
				PaymentMaxSearchResults=copy.PaymentMaxSearchResults;
				
				VerificationRead=copy.VerificationRead;
				VerificationSaveNew=copy.VerificationSaveNew;
				VerificationSaveChanges=copy.VerificationSaveChanges;
				VerificationDelete=copy.VerificationDelete;
				
				CompanyRead=copy.CompanyRead;
				CompanySaveNew=copy.CompanySaveNew;
				CompanySaveChanges=copy.CompanySaveChanges;
				CompanyDelete=copy.CompanyDelete;

				TicketRead=copy.TicketRead;
				TicketSaveNew=copy.TicketSaveNew;
				TicketSaveChanges=copy.TicketSaveChanges;
				TicketDelete=copy.TicketDelete;
				
				DocumentRead=copy.DocumentRead;
				DocumentSaveNew=copy.DocumentSaveNew;
				DocumentSaveChanges=copy.DocumentSaveChanges;
				DocumentDelete=copy.DocumentDelete;
				DocumentMaxSearchResults=copy.DocumentMaxSearchResults;
				
				OfferRead=copy.OfferRead;
				OfferSaveNew=copy.OfferSaveNew;
				OfferSaveChanges=copy.OfferSaveChanges;
				OfferDelete=copy.OfferDelete;
				OfferMaxSearchResults=copy.OfferMaxSearchResults;
				
				Print=copy.Print;
				Settings=copy.Settings;
				Backup=copy.Backup;
				BackupRemote=copy.BackupRemote;
				PrintTemplate=copy.PrintTemplate;
				MassUpdate=copy.MassUpdate;
				Export=copy.Export;
				Email=copy.Email;
				ChangePassword=copy.ChangePassword;
				LogSelect=copy.LogSelect;
	            LogMultiSelect=copy.LogMultiSelect;
	            LogUpdate=copy.LogUpdate;
	            LogMultiUpdate=copy.LogMultiUpdate;
				LogInsert=copy.LogInsert;
	            LogMultiInsert=copy.LogMultiInsert;
	            LogDelete=copy.LogDelete;
	            LogMultiDelete=copy.LogMultiDelete;
	            LogExport=copy.LogExport;
				LogPrint=copy.LogPrint;
	            LogEmail=copy.LogEmail;
			}
			
		}
		
		/// <summary>
		/// Days is an Int16 and starts at 0, and Name starts empty. Copy overwrites both.
		/// </summary>
		class Terms {
			
			public Int16 Days;
			public string Name;
			
			public Terms() {
				Days=0;
				Name="";
			}
			
			public void Copy(ExportListCustomer.Terms copy) {
				Days=copy.Days;
				Name=copy.Name;
			}
			
		}
		
		/// <summary>
		/// Name and Abbreviation both start empty, and Copy overwrites both.
		/// </summary>
		class Units {
			
			public string Name;
			public string Abbreviation;
			
			public Units() {
				String Empty=String.Empty;
				Name=Empty;
				Abbreviation=Empty;
			}
			
			public void Copy(ExportListCustomer.Units copy) {
				Name=copy.Name;
				Abbreviation=copy.Abbreviation;
			}
			
		}
		
		/// <summary>
		/// Declared public, unlike most of the other record classes. Defaults: Suffix true,
		/// Decimals 2, Round 1, both rounding flags false and Divider false. StringDivider is a
		/// single space, UseAbbreviation is true while UseInternational is false, and Ignore and
		/// Redebit are 0.
		/// </summary>
		public class Currencies {
			
			public string International;
			public string Name;
			public string Abbreviation;
            public Boolean Suffix;
			public Int16 Decimals;
			public Double Round;
			public Boolean RoundUp;
			public Boolean RoundDown;
			public Boolean Default;
			public Boolean Divider;
			public string StringDivider;
			public Boolean UseInternational;
			public Boolean UseAbbreviation;
			public Double Ignore;
			public Double Redebit;
			
			public Currencies() {
				String Empty=String.Empty;
				International=Empty;
				Name=Empty;
				Abbreviation=Empty;
				Suffix=true;
				Decimals=2;
				Default=false;
				Round=1;
				RoundUp=false;
				RoundDown=false;
				Divider=false;
				StringDivider=" ";
				UseInternational=false;
				UseAbbreviation=true;
				Ignore=0;
				Redebit=0;
			}
			
			/// <summary>
			/// Overwrites all fifteen fields from the source, including the rounding and divider
			/// settings.
			/// </summary>
			public void Copy(ExportListCustomer.Currencies copy) {
				International=copy.International;
				Name=copy.Name;
				Abbreviation=copy.Abbreviation;
				Suffix=copy.Suffix;
				Decimals=copy.Decimals;
				Default=copy.Default;
				Round=copy.Round;
				RoundUp=copy.RoundUp;
				RoundDown=copy.RoundDown;
				Divider=copy.Divider;
				StringDivider=copy.StringDivider;
				UseInternational=copy.UseInternational;
				UseAbbreviation=copy.UseAbbreviation;
				Ignore=copy.Ignore;
				Redebit=copy.Redebit;
			}
			
		}
		
		/// <summary>
		/// Percentage is a float starting at 0, and Name starts empty.
		/// </summary>
		class Vats {
			
			public string Name;
			public float Percentage;
			
			public Vats() {
				Name="";
				Percentage=0;
			}
			
			public void Copy(ExportListCustomer.Vats copy) {
				Name=copy.Name;
				Percentage=copy.Percentage;
			}
			
		}
		
		/// <summary>
		/// Holds only a Name, which starts empty.
		/// </summary>
		class PriceGroup {
			
			public string Name;
			
			public PriceGroup() {
				Name="";
			}
			
			public void Copy(ExportListCustomer.PriceGroup copy) {
				Name=copy.Name;
			}
			
		}
		
		 /// <summary>
		 /// WindowsAuthentication, IntegratedSecurity, UserInstance and UseUserForSQLAuth all
		 /// default to true. ConnectTimeOut defaults to 30, and every string starts empty.
		 /// </summary>
		 class DatabaseConnections {
			
			public string Name;
			public string FileName;
			public string DataSource;
            public Boolean WindowsAuthentication;
			public string Username;
			public string Password;
			public Boolean IntegratedSecurity;
			public Boolean UserInstance;
			public Int16 ConnectTimeOut;
			public Boolean UseUserForSQLAuth;
			
			public DatabaseConnections() {
				String Empty=String.Empty;
				Name=Empty;
				FileName=Empty;
				DataSource=Empty;
				WindowsAuthentication=true;
				Username=Empty;
				Password=Empty;
				IntegratedSecurity=true;
				UserInstance=true;
				ConnectTimeOut=30;
				UseUserForSQLAuth=true;
			}
			
			/// <summary>
			/// Copies all ten fields, the Username and Password strings included.
			/// </summary>
			public void Copy(ExportListCustomer.DatabaseConnections copy) {
				Name=copy.Name;
				FileName=copy.FileName;
				DataSource=copy.DataSource;
				WindowsAuthentication=copy.WindowsAuthentication;
				Username=copy.Username;
				Password=copy.Password;
				IntegratedSecurity=copy.IntegratedSecurity;
				UserInstance=copy.UserInstance;
				ConnectTimeOut=copy.ConnectTimeOut;
				UseUserForSQLAuth=copy.UseUserForSQLAuth;
			}
			
		}
		
		/// <summary>
		/// Name and Currency are both strings starting empty, and Copy overwrites both.
		/// </summary>
		class Countries {
			
			public string Name;
			public string Currency;
			
			public Countries() {
				String Empty=String.Empty;
				Name=Empty;
				Currency=Empty;
			}
			
			public void Copy(ExportListCustomer.Countries copy) {
				Name=copy.Name;
				Currency=copy.Currency;
			}
			
		}
		
		/// <summary>
		/// Frequency, Message and DatabaseNumber are Int16 values starting at 0. Overwrite,
		/// Database, Settings and Users start false, and Name and Folder start empty.
		/// </summary>
		class Backups {
			
			public string Name;
			public string Folder;
			public Int16 Frequency;
            public Boolean Overwrite;
			public Int16 Message;
			public Boolean Database;
			public Boolean Settings;
			public Boolean Users;
			public Int16 DatabaseNumber;
			
			public Backups() {
				String Empty=String.Empty;
				Name=Empty;
				Folder=Empty;
				Frequency=0;
				Overwrite=false;
				Message=0;
				Database=false;
				Settings=false;
				Users=false;
				DatabaseNumber=0;
			}
			
			public void Copy(ExportListCustomer.Backups copy) {
				Name=copy.Name;
				Folder=copy.Folder;
				Frequency=copy.Frequency;
				Overwrite=copy.Overwrite;
				Message=copy.Message;
				Database=copy.Database;
				Settings=copy.Settings;
				Users=copy.Users;
				DatabaseNumber=copy.DatabaseNumber;
			}
			
		}
		
		/// <summary>
		/// Holds only a Name, which starts empty.
		/// </summary>
		class Titles {
			
			public string Name;
			
			public Titles() {
				Name="";
			}
			
			public void Copy(ExportListCustomer.Titles copy) {
				Name=copy.Name;
			}
			
		}
		
		/// <summary>
		/// Percent is a float starting at 0.
		/// </summary>
		class StandardDiscounts {
			
			public float Percent;
			
			public StandardDiscounts() {
				Percent=0;
			}
			
			public void Copy(ExportListCustomer.StandardDiscounts copy) {
				Percent=copy.Percent;
			}
			
		}

        /// <summary>
        /// Wraps a stream supplied by the caller and never closes or disposes it. Each message is a
        /// two-byte length, high byte first, followed by that many bytes of encoded text.
        /// ReadString and WriteString use the same framing, so both ends of a stream must go
        /// through this format.
        /// </summary>
        public class StreamString {
	
	        public System.IO.Stream ioStream;
	        /// <summary>
	        /// The parameterless UnicodeEncoding is little-endian, and GetBytes adds no byte order
	        /// mark, so each UTF-16 code unit takes exactly two bytes.
	        /// </summary>
	        public UnicodeEncoding streamEncoding;

	        public StreamString(System.IO.Stream ioStream)
	        {
		        this.ioStream = ioStream;
		        streamEncoding = new UnicodeEncoding();
	        }

	        /// <summary>
	        /// Reads the two header bytes, then fills a buffer of that length and decodes it as
	        /// UTF-16.
	        /// </summary>
	        public string ReadString() {
		        int len=0;
		        // The high byte comes first. Header bytes 0x01 0x2C give 1*256 + 44 = 300 bytes,
		        // which decode to 150 characters. At end of stream ReadByte returns -1, so len
		        // turns negative and the array allocation throws.
		        len=ioStream.ReadByte()*256;
		        len+=ioStream.ReadByte();
		        byte[] inBuffer=new byte[len];
		        int offset = 0, read;
		        // Read may return fewer bytes than requested, so the loop repeats until len bytes
		        // are in or Read returns 0. If the stream ends early, the unfilled tail stays zero
		        // and decodes as NUL characters.
		        while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0) {
		            offset += read;
		        }
                return streamEncoding.GetString(inBuffer);
	        }

	        /// <summary>
	        /// Encodes the string, writes the two-byte length header and then the bytes, and
	        /// flushes after each message.
	        /// </summary>
	        public int WriteString(string outString) {
		        int len=0;
		        byte[] outBuffer = streamEncoding.GetBytes(outString);
		        len = outBuffer.Length;
                int MaxLength = len;
		        // Two header bytes can express at most 65535 (UInt16.MaxValue), so longer payloads
		        // are cut. For example, 70000 encoded bytes are written as header 0xFF 0xFF
		        // followed by only the first 65535 bytes.
		        if (len>UInt16.MaxValue) {
			        MaxLength=(int)UInt16.MaxValue;
                } else {
			        MaxLength=len;
                }
		        len=MaxLength;
                // For len 300 this writes 300/256 = 1 and 300 & 255 = 44, the same high-then-low
                // order ReadString expects.
                ioStream.WriteByte((byte)(len / 256));
		        ioStream.WriteByte((byte)(len & 255));
		        ioStream.Write(outBuffer,0,len);
			
                // Flushing after each message pushes it out right away, instead of leaving it in a
                // buffer until later writes.
                ioStream.Flush();

                // Returns the full encoded length plus the two header bytes, not the capped count.
                // A 70000-byte payload reports 70002, while 65537 bytes actually went to the
                // stream.
                return outBuffer.Length + 2;
	        }
        }
		
		/// <summary>
		/// Backed by Int16, with implicit values from None = 0 to SelectAndPrint = 10 in
		/// declaration order. Inserting or reordering members shifts the number of every member
		/// after the change.
		/// </summary>
		private enum SqlTransactionType : Int16 {None,Select,MultiSelect,Update,MultiUpdate,Insert,MultiInsert,Delete,MultiDelete,SelectAndExport,SelectAndPrint}
		//The following enum defines the level of access a user has like None,Limited,Full.
		public enum UserAccess : short {None,Limited,Full}
	}
}
