/*
 * Puts the DocumentSearch form's shared state into its starting condition in one pass. It sets the
 * program identity, folder paths, retry limits, blank connection, print, PDF and e-mail settings,
 * the decimal separator, a full set of interface labels and a catalogue of database tables. Folder
 * paths are built from mainDirectory, so that field has to hold its value before
 * DeclareCommonParameters runs. The language code from GetSelectedLanguage is read once and
 * chooses one of five label sets, and those labels are then copied into the table catalogue, so
 * the label block has to come before the catalogue. Calling the method again overwrites every
 * field it touches with these same starting values.
 */
namespace Ekonomi
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Drawing.Printing;
	using System.IO;
	using System.Net.Mail;
	using System.Windows.Forms;
	
	using System.Management;
	using System.Net.NetworkInformation;
	using Microsoft.Win32;
	
	public partial class DocumentSearch : Form
	{
		/// <summary>
		/// Takes no arguments and returns nothing; its whole effect is field assignments, and later
		/// steps read what earlier steps wrote. Nothing checks mainDirectory or the language code:
		/// a bad folder gives odd paths, and an unknown code gives the default label set.
		/// </summary>
		private void DeclareCommonParameters()
		{
			// Fix for decimal culture conversions (eg. number 1,2 can be converted to 12 in SE)
			bool isCultureDecimalOK = true;
			
			// The version string and the version date below are separate literals, and nothing
			// ties one to the other.
			thisProgramName = ("EconExact");
			thisProgramVersion = ("1.2.5.6");
			
			// Set program version date
			try
			{
				// Each Convert.ToInt32 on an int literal returns the same number, so the
				// constructor gets a plain year, month and day. A combination the DateTime
				// constructor rejects, such as month 13 or day 31 in a 30-day month, throws
				// ArgumentOutOfRangeException and lands in the catch.
				thisProgramVersionDate = (new DateTime(Convert.ToInt32(2021), Convert.ToInt32(03), Convert.ToInt32(12)));
			}
			catch (Exception)
			{
				// Fallback used only if the literal date is rejected: the current local time minus
				// ten years. The field is then filled rather than left at default(DateTime), but
				// its value changes from run to run.
				thisProgramVersionDate = (DateTime.Now.AddYears(-10));
			}
			
			releaseVersion = true;
			
			// Server connection
			serverKey = "SERVER_KEY_PLACEHOLDER"; // Do not change this value!
			serverPipe = "EconExact1";
			userDefinedServerKey = "";
			
			// Program folders and other directories
			formDirectory = mainDirectory + "Form\\";
			// Each folder is plain concatenation onto mainDirectory plus a trailing backslash, so
			// mainDirectory must itself end in a separator. With mainDirectory = "C:\Econ\" this
			// gives "C:\Econ\Temp\", but "C:\Econ" would give "C:\EconTemp\". A null mainDirectory
			// concatenates as an empty string and leaves relative paths such as "Temp\".
			tempDirectory = mainDirectory + "Temp\\";
			serverDirectory = mainDirectory + "Server\\";
			binDirectory = mainDirectory + "BIN\\";
			resourcesDirectory = mainDirectory + "Resources\\";
			// Only strings are built here; no folder is created or checked for existence.
			exeDirectory = mainDirectory + "EXE\\";
			databaseDirectory = mainDirectory + "Databases\\";
			backupDirectory = mainDirectory + "Backups\\";
			templateDirectory = mainDirectory + "Templates\\";
			webDirectory = mainDirectory + "COM\\";
			
			// Retry counts and the pause between attempts are set as plain numbers. This method
			// reads none of them and enforces no range on them.
			maxLoadAttempts = 3;
			maxSaveAttempts = 3;
			timeBetweenSaveLoad = 500;
			
			// Changes to dataGridView cells
			colorChangedText = Color.DarkGreen;
			colorSavedText = Color.Black;
			colorInvalidText = Color.DarkRed;
			
			// Connection state is reset to a no-connection default: empty server, connection and
			// user names, an empty password, both mode flags false, an empty address and port 0.
			// Re-running the method clears any details already held in these fields.
			boolLocalServer = false;
			currentServer = "";
			currentConnectionName = "";
			currentUserName = "";
			currentUserPassword = "";
			boolTcpClient = false;
			currentTcpIPAdress = "";
			currentTcpPort = 0;
			
			// A new ToolTip is created on every call and replaces whatever instance the field held
			// before.
			toolTipListView = new ToolTip();
			
			strHistorySqlQuery = "";
			
			// The attempt counter starts at zero against a ceiling of six. Because this method
			// sets it, every re-run also resets the count.
			connectionAttempt = 0;
			maxConnectionAttempt = 6;
			
			useAdvancedFileSettings = false;
			
			fileNameFileSettings = "";
			fileNameFileUsers = "";
			
			// Get information about the local computer
			localIpAddress = "";
			// Both names come from the process environment: MachineName is this computer's NetBIOS
			// name, and UserName is the account the process runs under. localIpAddress stays
			// empty, because nothing here resolves it.
			localMachineName = System.Environment.MachineName;
			localUserName = System.Environment.UserName;
			
			// Get culture for SQL queries
			cultureSql = System.Globalization.CultureInfo.InvariantCulture;
            
			// Get decimal separator
			strDecimal = "";
			
			// Convert.ToString(1.2) formats with the current thread culture, unlike cultureSql,
			// which is fixed to the invariant culture. The printed text therefore shows the local
			// decimal mark. Under a culture that writes "1,2", this test is true and strDecimal
			// becomes ","; under one that writes "1.2", only the next test is true and it becomes
			// ".".
			if (Convert.ToString(1.2).Contains(",") == isCultureDecimalOK)
			{
				strDecimal = ",";
			}
			// The two tests run independently rather than as else-if, so if both characters ever
			// appeared, the later "." would win, and if neither appears, strDecimal stays empty.
			// Comparing with isCultureDecimalOK, which is true here, gives the same result as
			// using Contains on its own.
			if (Convert.ToString(1.2).Contains(".") == isCultureDecimalOK)
			{
				strDecimal = ".";
			}
            
			// Set language
			selectedLanguage = GetSelectedLanguage();
			
			// Printed file names (the path and file name will be set within the print function)
			saveFileNameBill = "";
			// Bill, reminder and credit-bill names and paths are blanked on every call, so an
			// earlier value does not survive a re-run of this method.
			saveFileNameBillRemind = "";
			saveFileNameCreditBill = "";
			saveFilePathBill = "";
			saveFilePathBillRemind = "";
			saveFilePathCreditBill = "";
			
			saveFileNameDocumentCustomer = "";
			saveFileNameDocumentAgreement = "";
			saveFileNameDocumentCancel = "";
			// Customer, agreement and cancel document names and paths get the same reset.
			saveFilePathDocumentCustomer = "";
			saveFilePathDocumentAgreement = "";
			saveFilePathDocumentCancel = "";
			
			saveFileNameOffer = "";
			saveFilePathOffer = "";
			
			// PDF password protection setup
			pdfUserPassword = "";
			// PDF passwords and metadata all start empty, and this method itself applies no
			// protection.
			pdfOwnerPassword = "";
			pdfTitle = "";
			pdfAuthor = "";
			pdfSubject = "";
			pdfKeywords = "";
			
			// Save / open SQL search results
			sqlOrderResults = "";
			
			// Send email
			emailSmptServer = "";
			// The e-mail port is stored as a string, so any numeric use of it needs a conversion;
			// it starts empty like the other mail settings.
			emailPort = "";
			emailPickupDirectoryLocation = "";
			emailFileName = "";
			emailUsername = "";
			emailPassword = "";
			
			// Culture name
            cultureName = "";

			// File storage folder
			noteFileFolder = "";
            // Both storage folder fields start empty and, unlike the program folders above, are
            // not derived from mainDirectory.
            customerFileFolder = "";


			// Create document actions
            saveFileNameTextDocument = "";
            saveFilePathTextDocument = "";


			// -- LANGUAGE VARIABLES START --
			
			strStandard_CustomerName = "";
			// Every label is blanked first, and then the language chain below overwrites each one.
			// The final else guarantees that exactly one branch runs, and each branch assigns
			// every one of these fields, so the blank values never survive the method. A new label
			// needs a blank line here and an assignment in all five branches.
			strStandard_CustomerNumber = "";
			strStandard_OrgNr = "";
			
			strStandard_Order = "";
			strStandard_OrderAgreement = "";
			strStandard_OrderService = "";
			strStandard_OrderFee = "";
			strStandard_Bill = "";
			strStandard_BillRemind = "";
			strStandard_CreditBill = "";
			strStandard_Payment = "";
			strStandard_Customer = "";
			strStandard_OCRfile = "";
			
			strStandard_All = "";
			strStandard_Yes = "";
			strStandard_No = "";
			strStandard_UnknownFormat = "";
			
			strStandard_Message = "";
			strStandard_ErrorMessage = "";
			strStandard_QuestionMessage = "";
			strStandard_CouldNotFindAny = "";
			strStandard_ThatMatchesCriteria = "";
			
			strStandard_Bills = "";
			strStandard_BillReminds = "";
			strStandard_CreditBills = "";
			
			strStandard_Document = "";
			strStandard_Documents = "";
			strStandard_DocumentAgreement = "";
			strStandard_DocumentsAgreement = "";
			strStandard_DocumentCustomer = "";
			strStandard_DocumentsCustomer = "";
			strStandard_DocumentCancel = "";
			strStandard_DocumentsCancel = "";
			
			strStandard_Offer = "";
			strStandard_Offers = "";
			strStandard_Template = "";
			strStandard_TemplateService = "";
			strStandard_TemplateAgreement = "";
			strStandard_TemplateFee = "";
			
			strStandard_CancelConfirm = "";
			
			strStandard_Ticket = "";
			strStandard_Tickets = "";
			
			strStandard_Note = "";
			strStandard_TableNote = "";
			
			strStandard_Email = "";
			strStandard_EmailTemplate = "";
			
			strStandard_NewName = "";
			strStandard_Search = "";
			strStandard_PrimaryConnection = "";
			
			strStandard_Company = "";
			strStandard_OurReference = "";
			strStandard_YourReference = "";
			strStandard_Verification = "";
			
			strStandard_SearchString = "";
			
			strStandard_Terminated = "";
			
			strStandard_StockTransaction = "";
			
			strStandard_Custom = "";
			
			strStandard_Files = "";
            strStandard_TextDocument = "";
            strStandard_PrintedFile = "";
            strStandard_StoredFileDatabase = "";
            strStandard_StoredFileDirectory = "";
            strStandard_CreatedFiles = "";
			
			strStandard_None = "";
			
			// String == is an ordinal, case-sensitive match, so only the exact codes "en", "no",
			// "de" and "fi" pick a branch. "EN", "en-US", an empty string and null all fall
			// through to the final else.
			if (selectedLanguage == "en")
			{
				// Singular and plural forms are separate fields (Bill and Bills, Document and
				// Documents, Ticket and Tickets), so each branch supplies both.
				strStandard_CustomerName = "Customer name";
				strStandard_CustomerNumber = "Customer number";
				strStandard_OrgNr = "Org. number";
				
				strStandard_Order = "Order";
				strStandard_OrderAgreement = "Contract order";
				strStandard_OrderService = "Product order";
				strStandard_OrderFee = "Fee order";
				strStandard_Bill = "Invoice";
				strStandard_BillRemind = "Reminder";
				strStandard_CreditBill = "Credit invoice";
				strStandard_Payment = "Payment";
				strStandard_Customer = "Customer";
				strStandard_OCRfile = "OCR file";
				
				strStandard_All = "All";
				strStandard_Yes = "Yes";
				strStandard_No = "No";
				strStandard_UnknownFormat = "Invalid format";
				
				strStandard_Message = "Message";
				strStandard_ErrorMessage = "Error message";
				strStandard_QuestionMessage = "Request";
				strStandard_CouldNotFindAny = "Could not find any ";
				strStandard_ThatMatchesCriteria = "based on selected criteria";
				
				strStandard_Bills = "Invoices";
				strStandard_BillReminds = "Reminders";
				strStandard_CreditBills = "Credit invoices";
				
				strStandard_Document = "Document";
				strStandard_Documents = "Documents";
				strStandard_DocumentAgreement = "Contract document";
				strStandard_DocumentsAgreement = "Agreement documents";
				strStandard_DocumentCustomer = "Customer document";
				strStandard_DocumentsCustomer = "Customer documents";
				strStandard_DocumentCancel = "Termination confirmation";
				strStandard_DocumentsCancel = "Termination confirmations";
				
				strStandard_Offer = "Offer / Order";
				strStandard_Offers = "Offers / Orders";
				strStandard_Template = "Article";
				strStandard_TemplateService = "Product template";
				strStandard_TemplateAgreement = "Contract template";
				strStandard_TemplateFee = "Fee template";
				
				strStandard_CancelConfirm = "Termination confirmation";
				
				strStandard_Ticket = "Ticket";
				strStandard_Tickets = "Tickets";
				
				strStandard_Note = "Note";
				strStandard_TableNote = "Note";
				
				strStandard_Email = "E-mail";
				strStandard_EmailTemplate = "E-mail template";
				
				// NewName, PrimaryConnection and None are marker entries set off with dashes or
				// hash signs. Every branch keeps that pattern, so they stand apart from ordinary
				// names in any list they appear in.
				strStandard_NewName = "---New---";
				strStandard_Search = "Search";
				strStandard_PrimaryConnection = "#Primary Connection#";
				
				strStandard_Company = "Company";
				strStandard_OurReference = "Our reference";
				strStandard_YourReference = "Your reference";
				strStandard_Verification = "Verification";
				
				strStandard_SearchString = "Search ...";
				
				strStandard_Terminated = "Canceled";
				
				strStandard_StockTransaction = "Transaction";
				
				strStandard_Custom = "Custom";
				
				strStandard_Files = "Files";
                strStandard_TextDocument = "Text document";
                strStandard_PrintedFile = "Created";
                strStandard_StoredFileDatabase = "Stored in database";
                strStandard_StoredFileDirectory = "Stored file system";
                strStandard_CreatedFiles = "Created files";

                strStandard_None = "--None---";
			}
			else if (selectedLanguage == "no")
			{
				// Branch for the code "no"; it assigns the same fields in the same order as the
				// first branch, so branches can be compared line by line.
				strStandard_CustomerName = "Kundenavn";
				strStandard_CustomerNumber = "Kundenummer";
				strStandard_OrgNr = "Org. nummer";
				
				strStandard_Order = "Ordre";
				strStandard_OrderAgreement = "Avtalsordre";
				strStandard_OrderService = "Produktordre";
				strStandard_OrderFee = "Avgiftsordre";
				strStandard_Bill = "Faktura";
				strStandard_BillRemind = "Påminnelse";
				strStandard_CreditBill = "Kredittfaktura";
				strStandard_Payment = "Betaling";
				strStandard_Customer = "Kunde";
				strStandard_OCRfile = "OCR fil";
				
				strStandard_All = "Alle";
				strStandard_Yes = "Ja";
				strStandard_No = "Nei";
				strStandard_UnknownFormat = "Ugyldig format";
				
				strStandard_Message = "Melding";
				strStandard_ErrorMessage = "Feilmelding";
				strStandard_QuestionMessage = "Request";
				strStandard_CouldNotFindAny = "Fant ingen";
				strStandard_ThatMatchesCriteria = "Basert på utvalgte kriterier";
				
				strStandard_Bills = "Fakturaer";
				strStandard_BillReminds = "Påminnelser";
				strStandard_CreditBills = "Kredittfakturaer";
				
				strStandard_Document = "Dokument";
				strStandard_Documents = "Dokumenter";
				strStandard_DocumentAgreement = "Avtaledokument";
				strStandard_DocumentsAgreement = "Avtaledokumenter";
				strStandard_DocumentCustomer = "Kundedokument";
				strStandard_DocumentsCustomer = "Kundedokumenter";
				strStandard_DocumentCancel = "Oppsigelsebekreftelse";
				strStandard_DocumentsCancel = "Oppsigelsebekreftelser";
				
				strStandard_Offer = "Ordre / Tilbud";
				strStandard_Offers = "Ordrer / Tilbud";
				strStandard_Template = "Artikkel";
				strStandard_TemplateService = "Produktartikkel";
				strStandard_TemplateAgreement = "Avtaleartikkel";
				strStandard_TemplateFee = "Avgiftartikkel";
				
				strStandard_CancelConfirm = "Oppsigelsebekreftelse";
				
				strStandard_Ticket = "Sak";
				strStandard_Tickets = "Saker";
				
				strStandard_Note = "Notat";
				strStandard_TableNote = "Notat";
				
				strStandard_Email = "E-post";
				strStandard_EmailTemplate = "E-postmal";
				
				strStandard_NewName = "--Ny--";
				strStandard_Search = "Søk";
				strStandard_PrimaryConnection = "#Primær tilkobling#";
				
				strStandard_Company = "Bedrift";
				strStandard_OurReference = "Vår referanse";
				strStandard_YourReference = "Deres referanse";
				strStandard_Verification = "Verifikasjon";
				
				strStandard_SearchString = "Søk ...";
				
				strStandard_Terminated = "Avlyst";
				
				strStandard_StockTransaction = "Transaksjon";
				
				strStandard_Custom = "Egen";
				
				strStandard_Files = "Filer";
                strStandard_TextDocument = "Tekstdokument";
                strStandard_PrintedFile = "Opprettet";
                strStandard_StoredFileDatabase = "Lagret i database";
                strStandard_StoredFileDirectory = "Lagret i filsystem";
                strStandard_CreatedFiles = "Opprettede filer";
				
				strStandard_None = "---Ingen---";
			}
			else if (selectedLanguage == "de")
			{
				// Branch for the code "de", with the same fields and field order as the other
				// branches.
				strStandard_CustomerName = "Kundenavn";
				strStandard_CustomerNumber = "Kundenummer";
				strStandard_OrgNr = "Org. nummer";
				
				strStandard_Order = "Ordre";
				strStandard_OrderAgreement = "Aftaleordre";
				strStandard_OrderService = "Produktordre";
				strStandard_OrderFee = "Gebyrordre";
				strStandard_Bill = "Faktura";
				strStandard_BillRemind = "Påmindelse";
				strStandard_CreditBill = "Kreditfaktura";
				strStandard_Payment = "Betaling";
				strStandard_Customer = "Kunde";
				strStandard_OCRfile = "OCR fil";
				
				strStandard_All = "Alle";
				strStandard_Yes = "Ja";
				strStandard_No = "Nei";
				strStandard_UnknownFormat = "Ugyldigt format";
				
				strStandard_Message = "Meddelelse";
				strStandard_ErrorMessage = "Fejlmeddelelse";
				strStandard_QuestionMessage = "Anmodning";
				strStandard_CouldNotFindAny = "Kunne ikke finde";
				strStandard_ThatMatchesCriteria = "baseret på udvalgte kriterier";
				
				strStandard_Bills = "Fakturaer";
				strStandard_BillReminds = "Påmindelser";
				strStandard_CreditBills = "Kreditfakturaer";
				
				strStandard_Document = "Dokument";
				strStandard_Documents = "Dokumenter";
				strStandard_DocumentAgreement = "Aftaledokument";
				strStandard_DocumentsAgreement = "Aftaledokumenter";
				strStandard_DocumentCustomer = "Kundedokument";
				strStandard_DocumentsCustomer = "Kundedokumenter";
				strStandard_DocumentCancel = "Opsigelsesbekræftelse";
				strStandard_DocumentsCancel = "Opsigelsesbekræftelser";
				
				strStandard_Offer = "Ordre / Tilbud";
				strStandard_Offers = "Ordrer / Tilbud";
				strStandard_Template = "Artikel";
				strStandard_TemplateService = "Produktartikel";
				strStandard_TemplateAgreement = "Aftaleartikel";
				strStandard_TemplateFee = "Gebyrartikel";
				
				strStandard_CancelConfirm = "Opsigelsesbekræftelse";
				
				strStandard_Ticket = "Sag";
				strStandard_Tickets = "Sager";
				
				strStandard_Note = "Note";
				strStandard_TableNote = "Note";
				
				strStandard_Email = "E-mail";
				strStandard_EmailTemplate = "E-mailskabelon";
				
				strStandard_NewName = "---Ny---";
				strStandard_Search = "Søg";
				strStandard_PrimaryConnection = "#Primær forbindelse#";
				
				strStandard_Company = "Selskab";
				strStandard_OurReference = "Vores reference";
				strStandard_YourReference = "Deres reference";
				strStandard_Verification = "Verifikation";
				
				strStandard_SearchString = "Søg ...";
				
				strStandard_Terminated = "Annuleret";
				
				strStandard_StockTransaction = "Transaktion";
				
				strStandard_Custom = "Egen";
				
				strStandard_Files = "Filer";
                strStandard_TextDocument = "Tekstdokument";
                strStandard_PrintedFile = "Oprettet";
                strStandard_StoredFileDatabase = "Gemt i database";
                strStandard_StoredFileDirectory = "Gemt i filsystem";
                strStandard_CreatedFiles = "Oprettede filer";
				
				strStandard_None = "---Ingen---";
			}
			else if (selectedLanguage == "fi")
			{
				// Branch for the code "fi", again covering every label field.
				strStandard_CustomerName = "Asiakkaan nimi";
				strStandard_CustomerNumber = "Asiakasnumero";
				strStandard_OrgNr = "Org. numero";
				
				strStandard_Order = "Tilaus";
				strStandard_OrderAgreement = "Sopimusjärjestys";
				strStandard_OrderService = "Tuotteen tilaus";
				strStandard_OrderFee = "Maksutilaus";
				strStandard_Bill = "Lasku";
				strStandard_BillRemind = "Muistutus";
				strStandard_CreditBill = "Luottolaskutus";
				strStandard_Payment = "Maksu";
				strStandard_Customer = "Asiakas";
				strStandard_OCRfile = "OCR-tiedosto";
				
				strStandard_All = "Kaikki";
				strStandard_Yes = "Kyllä";
				strStandard_No = "Ei";
				strStandard_UnknownFormat = "Virheellinen muoto";
				
				strStandard_Message = "Viesti";
				strStandard_ErrorMessage = "Virheilmoitus";
				strStandard_QuestionMessage = "Request";
				strStandard_CouldNotFindAny = "Ei löydy mitään";
				strStandard_ThatMatchesCriteria = "valittujen kriteerien perusteella";
				
				strStandard_Bills = "Laskut";
				strStandard_BillReminds = "Muistutukset";
				strStandard_CreditBills = "Luottolaskut";
				
				strStandard_Document = "Asiakirja";
				strStandard_Documents = "Dokumentit";
				strStandard_DocumentAgreement = "Sopimusasiakirja";
				strStandard_DocumentsAgreement = "Sopimusasiakirjat";
				strStandard_DocumentCustomer = "Asiakastieto";
				strStandard_DocumentsCustomer = "Asiakastiedostot";
				strStandard_DocumentCancel = "Lopetuksen vahvistus";
				strStandard_DocumentsCancel = "Lopetuksen vahvistaminen";
				
				strStandard_Offer = "Tarjous / tilaus";
				strStandard_Offers = "Tarjoukset / tilaukset";
				strStandard_Template = "Artikkeli";
				strStandard_TemplateService = "Tuotemalli";
				strStandard_TemplateAgreement = "Sopimusmalli";
				strStandard_TemplateFee = "Maksumallit";
				
				strStandard_CancelConfirm = "Lopetuksen vahvistus";
				
				strStandard_Ticket = "Lippu";
				strStandard_Tickets = "Liput";
				
				strStandard_Note = "Huomaa";
				strStandard_TableNote = "Huomaa";
				
				strStandard_Email = "Sähköposti";
				strStandard_EmailTemplate = "Sähköpostimalli";
				
				strStandard_NewName = "---Uusi---";
				strStandard_Search = "Haku";
				strStandard_PrimaryConnection = "#Primäärinen yhteys#";
				
				strStandard_Company = "Yritys";
				strStandard_OurReference = "Referenssimme";
				strStandard_YourReference = "Viitisi";
				strStandard_Verification = "Vahvistus";
				
				strStandard_SearchString = "Etsi ...";
				
				strStandard_Terminated = "Peruutettu";
				
				strStandard_StockTransaction = "Tapahtuma";
				
				strStandard_Custom = "Mukautettu";
			
				strStandard_Files = "Tiedostot";
                strStandard_TextDocument = "Tekstitiedosto";
                strStandard_PrintedFile = "Luotu";
                strStandard_StoredFileDatabase = "Tallennettu tietokantaan";
                strStandard_StoredFileDirectory = "Tallennettu tiedostojärjestelmä";
                strStandard_CreatedFiles = "Luotu tiedosto";

				strStandard_None = "---Ei mitään---";
			}
			else
			{
				// Default branch, taken for any code not matched above, including empty and null.
				// These are the labels the program shows when the language setting is absent or
				// unrecognised.
				strStandard_CustomerName = "Kundnamn";
				strStandard_CustomerNumber = "Kundnummer";
				strStandard_OrgNr = "Organisationsnummer";
				
				strStandard_Order = "Order";
				strStandard_OrderAgreement = "Avtalsorder";
				strStandard_OrderService = "Produktorder";
				strStandard_OrderFee = "Avgift";
				strStandard_Bill = "Faktura";
				strStandard_BillRemind = "Påminnelse";
				strStandard_CreditBill = "Kreditfaktura";
				strStandard_Payment = "Inbetalning";
				strStandard_Customer = "Kund";
				strStandard_OCRfile = "OCR-fil";
				
				strStandard_All = "Alla";
				strStandard_Yes = "Ja";
				strStandard_No = "Nej";
				strStandard_UnknownFormat = "Ogiltigt format";
				
				strStandard_Message = "Meddelande";
				strStandard_ErrorMessage = "Felmeddelande";
				strStandard_QuestionMessage = "Förfrågan";
				strStandard_CouldNotFindAny = "Fann inga";
				strStandard_ThatMatchesCriteria = "utifrån valda kriteria";
				
				strStandard_Bills = "Fakturor";
				strStandard_BillReminds = "Påminnelser";
				strStandard_CreditBills = "Kreditfakturor";
				
				strStandard_Document = "Dokument";
				strStandard_Documents = "Dokument";
				strStandard_DocumentAgreement = "Avtalsdokument";
				strStandard_DocumentsAgreement = "Avtalsdokument";
				strStandard_DocumentCustomer = "Kunddokument";
				strStandard_DocumentsCustomer = "Kunddokument";
				strStandard_DocumentCancel = "Uppsägningsbekräftelse";
				strStandard_DocumentsCancel = "Uppsägningsbekräftelser";
				
				strStandard_Offer = "Offert / Order";
				strStandard_Offers = "Offerter / Order";
				strStandard_Template = "Artikel";
				strStandard_TemplateService = "Produktartikel";
				strStandard_TemplateAgreement = "Avtalsartikel";
				strStandard_TemplateFee = "Avgiftsartikel";
				
				strStandard_CancelConfirm = "Uppsägningsbekräftelse";
				
				strStandard_Ticket = "Ärende";
				strStandard_Tickets = "Ärenden";
				
				// In this branch Note and TableNote get different texts, while the other branches
				// give both the same text. TableNote feeds the ShowName of table 36, whereas table
				// 21 takes its display name from the per-language block further down.
				strStandard_Note = "Ärendenotering";
				strStandard_TableNote = "Notering";
				
				strStandard_Email = "E-post";
				strStandard_EmailTemplate = "E-postmall";
				
				strStandard_NewName = "--Ny--";
				strStandard_Search = "Sök";
				strStandard_PrimaryConnection = "#Primär anslutning#";
				
				strStandard_Company = "Företag";
				strStandard_OurReference = "Vår referens";
				strStandard_YourReference = "Er referens";
				strStandard_Verification = "Verifikation";
				
				strStandard_SearchString = "Sök...";
				
				strStandard_Terminated = "Makulerad";
				
				strStandard_StockTransaction = "Manuell";
				
				strStandard_Custom = "Egen";
				
				strStandard_Files = "Filer";
                strStandard_TextDocument = "Textdokument";
                strStandard_PrintedFile = "Skapad";
                strStandard_StoredFileDatabase = "Lagrad i databas";
                strStandard_StoredFileDirectory = "Lagrad på filsystem";
                strStandard_CreatedFiles = "Skapade filer";
				
				strStandard_None = "--Ingen--";
			}
			
			
			// Fixed tables (linked to the SQL database)
			mainDatabaseTable = new MainDatabaseTables[49];
			
			// Creating the array of 49 gives only default entries; the loop puts a fresh
			// MainDatabaseTables in every slot, so each Name and ShowName write below has an
			// instance to land on. The size must match the Name lines: index 48 is the highest
			// used, and adding a table without growing the array throws IndexOutOfRangeException.
			for (int i = 0; i < mainDatabaseTable.Length; i++)
			{
				mainDatabaseTable[i] = new MainDatabaseTables();
			}
			
			// The rest of this method refers to tables only by index. Names run in alphabetical
			// order, ignoring case, from 0 to 47, with Offer added at 48, so inserting a table
			// anywhere but the end shifts every index used in the ShowName blocks below.
			mainDatabaseTable[0].Name = "AgreementPost";
			mainDatabaseTable[1].Name = "Bill";
			mainDatabaseTable[2].Name = "BillRemind";
			mainDatabaseTable[3].Name = "Campaign";
			mainDatabaseTable[4].Name = "Company";
			mainDatabaseTable[5].Name = "CreditAgreementPost";
			mainDatabaseTable[6].Name = "CreditBill";
			mainDatabaseTable[7].Name = "CreditFeePost";
			mainDatabaseTable[8].Name = "CreditServicePost";
			mainDatabaseTable[9].Name = "Customer";
			mainDatabaseTable[10].Name = "CustomerGroup";
			mainDatabaseTable[11].Name = "CustomerGroupPost";
			mainDatabaseTable[12].Name = "CustomerTransaction";
			mainDatabaseTable[13].Name = "DocumentAgreement";
			mainDatabaseTable[14].Name = "DocumentAgreementPost";
			mainDatabaseTable[15].Name = "DocumentCancel";
			mainDatabaseTable[16].Name = "DocumentCancelPost";
			mainDatabaseTable[17].Name = "DocumentCustomer";
			mainDatabaseTable[18].Name = "FeePost";
			mainDatabaseTable[19].Name = "FileLink";
			mainDatabaseTable[20].Name = "Log";
			mainDatabaseTable[21].Name = "Note";
			mainDatabaseTable[22].Name = "OCRfile";
			mainDatabaseTable[23].Name = "OCRProfile";
			mainDatabaseTable[24].Name = "OCRProfileCompany";
			mainDatabaseTable[25].Name = "OCRProfileCurrency";
			mainDatabaseTable[26].Name = "OrderAgreement";
			mainDatabaseTable[27].Name = "OrderFee";
			mainDatabaseTable[28].Name = "OrderService";
			mainDatabaseTable[29].Name = "OurReference";
			mainDatabaseTable[30].Name = "Payment";
			mainDatabaseTable[31].Name = "SearchOrderAgreement";
			mainDatabaseTable[32].Name = "SearchOrderAgreementResult";
			mainDatabaseTable[33].Name = "ServicePost";
			mainDatabaseTable[34].Name = "SqlTransactionLog";
			mainDatabaseTable[35].Name = "Supplier";
			mainDatabaseTable[36].Name = "TableNote";
			mainDatabaseTable[37].Name = "TemplateAgreement";
			mainDatabaseTable[38].Name = "TemplateFee";
			mainDatabaseTable[39].Name = "TemplateService";
			mainDatabaseTable[40].Name = "Ticket";
			mainDatabaseTable[41].Name = "Vat";
			mainDatabaseTable[42].Name = "Verification";
			mainDatabaseTable[43].Name = "VerificationAccount";
			mainDatabaseTable[44].Name = "VerificationPost";
			mainDatabaseTable[45].Name = "VerificationTemplate";
			mainDatabaseTable[46].Name = "VerificationTemplatePost";
			mainDatabaseTable[47].Name = "YourReference";
			mainDatabaseTable[48].Name = "Offer";
			
			
			// Common tables that need a unique name
			mainDatabaseTable[1].ShowName = strStandard_Bill;
			mainDatabaseTable[2].ShowName = strStandard_BillRemind;
			mainDatabaseTable[4].ShowName = strStandard_Company;
			mainDatabaseTable[6].ShowName = strStandard_CreditBill;
			mainDatabaseTable[9].ShowName = strStandard_Customer;
			mainDatabaseTable[13].ShowName = strStandard_DocumentAgreement;
			mainDatabaseTable[15].ShowName = strStandard_DocumentCancel;
			mainDatabaseTable[17].ShowName = strStandard_DocumentCustomer;
			mainDatabaseTable[22].ShowName = strStandard_OCRfile;
			mainDatabaseTable[26].ShowName = strStandard_OrderAgreement;
			mainDatabaseTable[27].ShowName = strStandard_OrderFee;
			mainDatabaseTable[28].ShowName = strStandard_OrderService;
			mainDatabaseTable[29].ShowName = strStandard_OurReference;
			mainDatabaseTable[30].ShowName = strStandard_Payment;
			mainDatabaseTable[36].ShowName = strStandard_TableNote;
			mainDatabaseTable[37].ShowName = strStandard_TemplateAgreement;
			mainDatabaseTable[38].ShowName = strStandard_TemplateFee;
			mainDatabaseTable[39].ShowName = strStandard_TemplateService;
			mainDatabaseTable[40].ShowName = strStandard_Ticket;
			mainDatabaseTable[42].ShowName = strStandard_Verification;
			mainDatabaseTable[47].ShowName = strStandard_YourReference;
			mainDatabaseTable[48].ShowName = strStandard_Offer;
			
			
			// Other tables
			if (selectedLanguage == "en")
			{
				// Both if-chains test the same codes in the same order, so the branch taken here
				// always matches the one chosen for the labels. Each branch sets the same 27
				// indices that the block above skips, using literal text. In every branch, entries
				// 5, 7 and 8 share one display name, so ShowName does not single out a table,
				// while Name does.
				mainDatabaseTable[0].ShowName = "Contract item";
				mainDatabaseTable[3].ShowName = "Campaign";
				mainDatabaseTable[5].ShowName = "Credit invoice item";
				mainDatabaseTable[7].ShowName = "Credit invoice item";
				mainDatabaseTable[8].ShowName = "Credit invoice item";
				mainDatabaseTable[10].ShowName = "Customer group";
				mainDatabaseTable[11].ShowName = "Customer group item";
				mainDatabaseTable[12].ShowName = "Customer transaction";
				mainDatabaseTable[14].ShowName = "Contract document item";
				mainDatabaseTable[16].ShowName = "Termination document item";
				mainDatabaseTable[18].ShowName = "Invoice item";
				mainDatabaseTable[19].ShowName = "File path";
				mainDatabaseTable[20].ShowName = "Log";
				mainDatabaseTable[21].ShowName = "Ticket note";
				mainDatabaseTable[23].ShowName = "OCR profile";
				mainDatabaseTable[24].ShowName = "OCR profile item";
				mainDatabaseTable[25].ShowName = "OCR Profile item";
				mainDatabaseTable[31].ShowName = "Search profile";
				mainDatabaseTable[32].ShowName = "Search results";
				mainDatabaseTable[33].ShowName = "Invoice item";
				mainDatabaseTable[34].ShowName = "Database log";
				mainDatabaseTable[35].ShowName = "Supplier";
				mainDatabaseTable[41].ShowName = "VAT";
				mainDatabaseTable[43].ShowName = "Account";
				mainDatabaseTable[44].ShowName = "Verification item";
				mainDatabaseTable[45].ShowName = "Verification template";
				mainDatabaseTable[46].ShowName = "Verification template item";
			}
			else if (selectedLanguage == "no")
			{
				// Branch for "no", covering the same 27 indices as the first branch.
				mainDatabaseTable[0].ShowName = "Avtaleoppføring";
				mainDatabaseTable[3].ShowName = "Kampanje";
				mainDatabaseTable[5].ShowName = "Kredittfakturaoppføring";
				mainDatabaseTable[7].ShowName = "Kredittfakturaoppføring";
				mainDatabaseTable[8].ShowName = "Kredittfakturaoppføring";
				mainDatabaseTable[10].ShowName = "Klientgruppe";
				mainDatabaseTable[11].ShowName = "Kundegruppereferanse";
				mainDatabaseTable[12].ShowName = "Kundetransaksjon";
				mainDatabaseTable[14].ShowName = "Avtaledokumentreferanse";
				mainDatabaseTable[16].ShowName = "Oppsigelsebekreftelsereferanse";
				mainDatabaseTable[18].ShowName = "Fakturaoppføring";
				mainDatabaseTable[19].ShowName = "Filbane";
				mainDatabaseTable[20].ShowName = "Logg";
				mainDatabaseTable[21].ShowName = "Saksnotat";
				mainDatabaseTable[23].ShowName = "OCR-profil";
				mainDatabaseTable[24].ShowName = "OCR-profilreferanse";
				mainDatabaseTable[25].ShowName = "OCR-profilreferanse";
				mainDatabaseTable[31].ShowName = "Søkprofil";
				mainDatabaseTable[32].ShowName = "Søkeresultater";
				mainDatabaseTable[33].ShowName = "Fakturaoppføring";
				mainDatabaseTable[34].ShowName = "Databaselogg";
				mainDatabaseTable[35].ShowName = "Leverandør";
				mainDatabaseTable[41].ShowName = "MVA";
				mainDatabaseTable[43].ShowName = "Bokføringskonto";
				mainDatabaseTable[44].ShowName = "Verifikasjonsreferanse";
				mainDatabaseTable[45].ShowName = "Verifikasjonsmal";
				mainDatabaseTable[46].ShowName = "Verifikasjonsmalreferanse";
			}
			else if (selectedLanguage == "de")
			{
				// Branch for "de", covering the same 27 indices.
				mainDatabaseTable[0].ShowName = "Kontraktselement";
				mainDatabaseTable[3].ShowName = "Kampagne";
				mainDatabaseTable[5].ShowName = "Kreditfakturaelement";
				mainDatabaseTable[7].ShowName = "Kreditfakturaelement";
				mainDatabaseTable[8].ShowName = "Kreditfakturaelement";
				mainDatabaseTable[10].ShowName = "Kundegruppe";
				mainDatabaseTable[11].ShowName = "Kundegruppereferance";
				mainDatabaseTable[12].ShowName = "Kundetransaktion";
				mainDatabaseTable[14].ShowName = "Avtaledokumentreference";
				mainDatabaseTable[16].ShowName = "Opsigelsebekræftelsereference";
				mainDatabaseTable[18].ShowName = "Fakturaelement";
				mainDatabaseTable[19].ShowName = "Filsti";
				mainDatabaseTable[20].ShowName = "Log";
				mainDatabaseTable[21].ShowName = "Sag note";
				mainDatabaseTable[23].ShowName = "OCR-profil";
				mainDatabaseTable[24].ShowName = "OCR-profilreference";
				mainDatabaseTable[25].ShowName = "OCR-profilreference";
				mainDatabaseTable[31].ShowName = "Søgeprofil";
				mainDatabaseTable[32].ShowName = "Søgeresultater";
				mainDatabaseTable[33].ShowName = "Fakturaelement";
				mainDatabaseTable[34].ShowName = "Databaselog";
				mainDatabaseTable[35].ShowName = "Leverandør";
				mainDatabaseTable[41].ShowName = "Moms";
				mainDatabaseTable[43].ShowName = "Konto";
				mainDatabaseTable[44].ShowName = "Verifikationsreference";
				mainDatabaseTable[45].ShowName = "Verifikationsskabelon";
				mainDatabaseTable[46].ShowName = "Verifikationsskabelonreference";
			}
			else if (selectedLanguage == "fi")
			{
				// Branch for "fi", covering the same 27 indices.
				mainDatabaseTable[0].ShowName = "Sopimusosa";
				mainDatabaseTable[3].ShowName = "Kampanja";
				mainDatabaseTable[5].ShowName = "Luotto laskuerä";
				mainDatabaseTable[7].ShowName = "Luotto laskuerä";
				mainDatabaseTable[8].ShowName = "Luotto laskuerä";
				mainDatabaseTable[10].ShowName = "Asiakasryhmä";
				mainDatabaseTable[11].ShowName = "Asiakasryhmän kohde";
				mainDatabaseTable[12].ShowName = "Asiakkaan tapahtuma";
				mainDatabaseTable[14].ShowName = "Sopimusasiakirjan kohde";
				mainDatabaseTable[16].ShowName = "Lopetusasiakirjan kohde";
				mainDatabaseTable[18].ShowName = "Laskuosa";
				mainDatabaseTable[19].ShowName = "Tiedostopolku";
				mainDatabaseTable[20].ShowName = "Kirjaudu";
				mainDatabaseTable[21].ShowName = "Lipputiedot";
				mainDatabaseTable[23].ShowName = "OCR-profiili";
				mainDatabaseTable[24].ShowName = "OCR-profiilin kohde";
				mainDatabaseTable[25].ShowName = "OCR-profiilin kohde";
				mainDatabaseTable[31].ShowName = "Etsi profiili";
				mainDatabaseTable[32].ShowName = "Hakutulokset";
				mainDatabaseTable[33].ShowName = "Laskun kohde";
				mainDatabaseTable[34].ShowName = "Tietokantalogi";
				mainDatabaseTable[35].ShowName = "Toimittaja";
				mainDatabaseTable[41].ShowName = "ALV";
				mainDatabaseTable[43].ShowName = "Tili";
				mainDatabaseTable[44].ShowName = "Vahvistuskoodi";
				mainDatabaseTable[45].ShowName = "Vertailumalli";
				mainDatabaseTable[46].ShowName = "Vertailumallin kohde";
			}
			else
			{
				// Fallback branch for any other code. It fills the same 27 indices, so together
				// with the shared block above, every table has a ShowName whatever language value
				// arrives.
				mainDatabaseTable[0].ShowName = "Avtalspost";
				mainDatabaseTable[3].ShowName = "Kampanj";
				mainDatabaseTable[5].ShowName = "Kreditfakturapost";
				mainDatabaseTable[7].ShowName = "Kreditfakturapost";
				mainDatabaseTable[8].ShowName = "Kreditfakturapost";
				mainDatabaseTable[10].ShowName = "Kundgrupp";
				mainDatabaseTable[11].ShowName = "Kundgruppspost";
				mainDatabaseTable[12].ShowName = "Kundtransaktion";
				mainDatabaseTable[14].ShowName = "Avtalsdokumentspost";
				mainDatabaseTable[16].ShowName = "Uppsägningsbekräftelsespost";
				mainDatabaseTable[18].ShowName = "Fakturapost";
				mainDatabaseTable[19].ShowName = "Fillänk";
				mainDatabaseTable[20].ShowName = "Logg";
				mainDatabaseTable[21].ShowName = "Ärendenotering";
				mainDatabaseTable[23].ShowName = "OCR Profil";
				mainDatabaseTable[24].ShowName = "OCR Profilspost";
				mainDatabaseTable[25].ShowName = "OCR Profilspost";
				mainDatabaseTable[31].ShowName = "Sökprofil";
				mainDatabaseTable[32].ShowName = "Sökresultat";
				mainDatabaseTable[33].ShowName = "Fakturapost";
				mainDatabaseTable[34].ShowName = "Databaslogg";
				mainDatabaseTable[35].ShowName = "Leverantör";
				mainDatabaseTable[41].ShowName = "Moms";
				mainDatabaseTable[43].ShowName = "Bokföringskonto";
				mainDatabaseTable[44].ShowName = "Verifikationspost";
				mainDatabaseTable[45].ShowName = "Verifikationsmall";
				mainDatabaseTable[46].ShowName = "Verifikationsmallspost";
			}
		}
	}
}
