/*
 * Sets the form's shared startup state in one pass and depends on mainDirectory being set
 * beforehand. It builds the folder paths from mainDirectory and fixes the retry limits, pause and
 * text colours. It clears the connection, user, file, PDF and e-mail fields, reads the machine and
 * user names from the environment, and takes the decimal separator from how the current culture
 * formats a number. It then asks GetSelectedLanguage for a language code, resets every interface
 * text and refills them in one of five branches. Last, it builds the 49-entry table list, whose
 * display names are partly copied from those texts, so the steps must run in this order.
 */
using System;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Web;
using System.Windows.Forms;

namespace Ekonomi {
	public partial class Form1 : System.Windows.Forms.Form {
		#region Common Parameters
		/// <summary>
		/// Fills every startup field of the form in one pass: program identity, folders, retry
		/// limits, colours, connection defaults, the decimal separator, interface texts for the
		/// selected language and the table name list. The folder paths are built from
		/// mainDirectory, so it must already be set when this runs.
		/// </summary>
		private void DeclareCommonParameters() {
			//Program name and version
			bool languageContainsCommaSeparator = true;
			// The program name and version are fixed literals in code. Nothing here reads them
			// from assembly metadata, so a new release needs these lines edited by hand.
			thisProgramName = "EconExact";

			#region Program version
			thisProgramVersion = "1.2.5.6";
				// The try block wraps only the date construction. thisProgramVersion is assigned
				// before it, so the version text is set even when the fallback date is used.
				try {
					// If building the version date throws, the date falls back to ten years before
					// the current time instead of stopping startup.
					thisProgramVersionDate = new DateTime(Convert.ToInt32(2021), Convert.ToInt32(3), Convert.ToInt32(12));
				} catch (Exception) {
					// DateTime.Now is read at the moment this runs, so the fallback differs
					// between runs and between calls. Code that compares dates with
					// thisProgramVersionDate sees a value about ten years older than the clock.
					thisProgramVersionDate = DateTime.Now.AddYears(-10);
				}
			#endregion

			// releaseVersion is set to true unconditionally, so every run takes whichever path
			// checks for a release build.
			releaseVersion = true;
			serverKey = "SERVER_KEY_PLACEHOLDER";
			// The pipe name is a fixed text. userDefinedServerKey is cleared here, so a value the
			// user entered earlier is lost if this method runs again. Any such value has to be
			// applied after this call.
			serverPipe = "EconExact1";
			userDefinedServerKey = "";

			#region Path settings

			// Each folder is mainDirectory with a fixed name and a trailing backslash appended, so
			// mainDirectory must itself end with a backslash. For example, "X\\" gives
			// "X\\Form\\".
			formDirectory = mainDirectory + "Form\\";
			tempDirectory = mainDirectory + "Temp\\";
			serverDirectory = mainDirectory + "Server\\";
			// These lines only build path text. No folder is created or checked for existence
			// here, so code that uses a path still meets a missing folder as an I/O error.
			binDirectory = mainDirectory + "BIN\\";
			resourcesDirectory = mainDirectory + "Resources\\";
			exeDirectory = mainDirectory + "EXE\\";
			databaseDirectory = mainDirectory + "Databases\\";
			backupDirectory = mainDirectory + "Backups\\";
			templateDirectory = mainDirectory + "Templates\\";
			// The field webDirectory points at a folder named COM, not one named after the field.
			webDirectory = mainDirectory + "COM\\";
			#endregion

			#region Common settings
			// Load and save are limited to three attempts each. timeBetweenSaveLoad is the pause
			// between them, in the unit expected by the code that reads it.
			maxLoadAttempts = 3;
			maxSaveAttempts = 3;
			timeBetweenSaveLoad = 500;
			// Field text is shown green once changed, black once saved and red when invalid.
			colorChangedText = System.Drawing.Color.DarkGreen;
			colorSavedText = System.Drawing.Color.Black;
			colorInvalidText = System.Drawing.Color.DarkRed;

			// The connection state starts with no server, connection or user chosen. These values
			// are expected to be filled later from settings or user input.
			boolLocalServer = false;
			// The server, connection name, user name and password are all cleared together. A
			// second call therefore drops any login details set since the first.
			currentServer = "";
			currentConnectionName = "";
			currentUserName = "";
			currentUserPassword = "";

			// The TCP client is off by default, and port 0 stands for no port chosen.
			boolTcpClient = false;
			currentTcpIPAdress = "";
			currentTcpPort = 0;

			// A new ToolTip is created on every call, so calling this method again replaces the
			// earlier instance.
			toolTipListView = new ToolTip();

			// The stored SQL history text is cleared on every call, not only on the first.
			strHistorySqlQuery = "";
			// The connection attempt counter starts at zero. It is limited to six attempts by
			// maxConnectionAttempt.
			connectionAttempt = 0;
			maxConnectionAttempt = 6;
			// Advanced file settings start switched off, and both settings file names start empty.
			// Nothing in this method sets them again.
			useAdvancedFileSettings = false;
			fileNameFileSettings = "";
			fileNameFileUsers = "";
			#endregion

			#region Machine user parameters
			// No address lookup happens in this method. localIpAddress stays empty until other
			// code assigns it.
			localIpAddress = "";
			// The machine and user names are read from the environment once, at startup. The local
			// IP address starts empty.
			localMachineName = Environment.MachineName;
			// Environment.UserName is the account running the process. It is kept apart from
			// currentUserName, which was cleared above and is not filled from it.
			localUserName = Environment.UserName;
			#endregion

			#region Culture and decimal separator parameters
			// Text sent to SQL uses the invariant culture, so it does not depend on the separator
			// picked below.
			cultureSql = CultureInfo.InvariantCulture;
			// strDecimal is cleared first, so a culture whose text holds neither character leaves
			// it empty rather than keeping a separator from an earlier call.
			strDecimal = "";
			// Convert.ToString on a double formats with the current thread culture. A culture with
			// a decimal comma gives "1,2", and the invariant culture gives "1.2".
			string languageValueOneAndHalf = Convert.ToString(1.2);
			// The separator is found by formatting 1.2 with the current culture. A culture that
			// gives "1,2" yields ",", and one that gives "1.2" yields ".". If the text holds
			// neither character, strDecimal stays empty.
			if (languageValueOneAndHalf.Contains(",") == languageContainsCommaSeparator) {
				// languageContainsCommaSeparator is set to true at the top of the method and never
				// changed, so this comparison only tests whether the character is present. For
				// "1,2" the test passes and strDecimal becomes ",".
				strDecimal = ",";
			}
			if (languageValueOneAndHalf.Contains(".") == languageContainsCommaSeparator) {
				// This test runs second, so it would win if both characters were present. With
				// "1.2" only one separator appears, and the point is chosen.
				strDecimal = ".";
			}
			#endregion

			// The language must be known before the text branches below, because they test only
			// this value.
			selectedLanguage = GetSelectedLanguage();

			// All output file names and paths start empty, so later code can treat an empty value
			// as not yet chosen.
			saveFileNameBill = "";
			// The bill, reminder and credit bill outputs each have a separate file name and path
			// field. Both are cleared, so neither keeps an earlier choice.
			saveFileNameBillRemind = "";
			saveFileNameCreditBill = "";
			saveFilePathBill = "";
			saveFilePathBillRemind = "";
			saveFilePathCreditBill = "";
			saveFileNameDocumentCustomer = "";
			saveFileNameDocumentAgreement = "";
			saveFileNameDocumentCancel = "";
			saveFilePathDocumentCustomer = "";
			saveFilePathDocumentAgreement = "";
			saveFilePathDocumentCancel = "";
			saveFileNameOffer = "";
			saveFilePathOffer = "";

			// The PDF passwords and the four document properties are cleared on every call, just
			// like the output names above.
			pdfUserPassword = "";
			pdfOwnerPassword = "";
			pdfTitle = "";
			pdfAuthor = "";
			pdfSubject = "";
			pdfKeywords = "";

			// sqlOrderResults starts empty on each call.
			sqlOrderResults = "";

			// emailPort is held as text, unlike currentTcpPort, which is an int. Any use of it as
			// a port number needs a conversion first.
			emailSmptServer = "";
			emailPort = "";
			emailPickupDirectoryLocation = "";
			emailFileName = "";
			emailUsername = "";
			emailPassword = "";
			// cultureName is separate from cultureSql and from the thread culture used for the
			// separator. Clearing it does not change either of them.
			cultureName = "";

			// These two folders start empty and are not built from mainDirectory like the folders
			// at the top of the method.
			noteFileFolder = "";
			customerFileFolder = "";

			// The text document output gets the same empty name and path as the other outputs.
			saveFileNameTextDocument = "";
			saveFilePathTextDocument = "";

			// Every text is reset to empty before the language branch runs. Any text a branch does
			// not assign is then empty rather than null or left over from an earlier call.
			strStandard_CustomerName = "";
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
			// The reset list and each language branch cover the same 68 fields. A field added to
			// one and forgotten in the others stays empty in the languages that lack it.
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
			// The four search mode labels are reset with the other texts. They carry no
			// strStandard_ prefix but are filled by the same branches.
			strSearchContainsAll = "";
			strSearchContainsPart = "";
			strSearchStartsWith = "";
			strSearchEndsWith = "";

			#region Language parameters
			// Only "en", "no", "de" and "fi" are matched. Any other value, including an empty one,
			// falls through to the last branch, which holds the Swedish texts.
			if (selectedLanguage == "en") {
				// The comparison is an ordinal, case-sensitive string test, so "EN" or "en-US"
				// does not match and falls to the last branch. Each branch assigns all 68 texts
				// cleared above, so a second call with another language overwrites every one.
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
				// This text ends with a space, unlike the other languages.
				strStandard_CouldNotFindAny = "Could not find any ";
				// This text starts in lower case, as do the matching texts in some other branches,
				// while the texts around it are capitalised.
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
				// The offer texts join two words with " / ", so they contain a slash. Keep this in
				// mind if a text is used in a file name.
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
				// The marker texts for a new entry, the primary connection and no choice are
				// compared or shown as list entries. Each language spells them differently, so
				// they must not be matched as a fixed text.
				strStandard_NewName = "---New---";
				strStandard_Search = "Search";
				// Each branch spells this marker differently. Code that checks for it must compare
				// against the field, not against one language's wording.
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
				// The "none" marker uses uneven runs of dashes, and the count differs between
				// languages. Only a comparison against the field itself matches in every branch.
				strStandard_None = "--None---";
				strSearchContainsAll = "Contains all words";
				strSearchContainsPart = "Contains any word";
				strSearchStartsWith = "Starts with";
				strSearchEndsWith = "Ends with";
			} else if (selectedLanguage == "no") {
				// The "no" branch assigns the same fields in the same order as the English branch,
				// so the lists can be compared line by line when a text is added.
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
				// This marker has two dashes on each side, while the English one has three. A
				// fixed text would match in only some languages.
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
				strSearchContainsAll = "Inneholder alle ord";
				strSearchContainsPart = "Inneholder noen av ordene";
				strSearchStartsWith = "Starter med";
				strSearchEndsWith = "Slutter med";
			} else if (selectedLanguage == "de") {
				// The "de" branch assigns the same fields in the same order as the branches before
				// it.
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
				// Like the other branches, the new entry and "none" markers here are plain text.
				// Their only link to other code is through strStandard_NewName and
				// strStandard_None.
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
				strSearchContainsAll = "Indeholder alle ord";
				strSearchContainsPart = "Indeholder et af ordene";
				strSearchStartsWith = "Starter med";
				strSearchEndsWith = "Slutter med";
			} else if (selectedLanguage == "fi") {
				// The "fi" branch follows the same field order. Several of its texts, such as the
				// note texts, are equal to each other.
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
				// Note and TableNote hold the same text here, so a shown value cannot tell which
				// of the two was meant.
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
				strSearchContainsAll = "Sisältää kaikki sanat";
				strSearchContainsPart = "Sisältää jonkin sanoista";
				strSearchStartsWith = "Alkaa";
				strSearchEndsWith = "Päättyy";
			} else {
				// Any code not matched above lands here, empty included. Several singular and
				// plural fields hold equal text in this branch, for example Document and
				// Documents, so comparing shown text cannot tell them apart.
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
				// In this branch Note and TableNote differ. In the other branches they are equal,
				// so code must not rely on either outcome.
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
				// StockTransaction gets a wording here unlike the "transaction" wording of the
				// other branches. Only the field, not its text, is the same across languages.
				strStandard_StockTransaction = "Manuell";
				strStandard_Custom = "Egen";
				strStandard_Files = "Filer";
				strStandard_TextDocument = "Textdokument";
				strStandard_PrintedFile = "Skapad";
				strStandard_StoredFileDatabase = "Lagrad i databas";
				strStandard_StoredFileDirectory = "Lagrad på filsystem";
				strStandard_CreatedFiles = "Skapade filer";
				strStandard_None = "--Ingen--";
				strSearchContainsAll = "Innehåller alla ord";
				strSearchContainsPart = "Innehåller något ord";
				strSearchStartsWith = "Börjar med";
				strSearchEndsWith = "Slutar med";
			}
			#endregion

			#region Database name list
			// The table list has a fixed size of 49, indexes 0 to 48. The index of each table is
			// set only by the assignments below, so adding a table means raising this size and
			// giving the new entry its own index.
			mainDatabaseTable = new MainDatabaseTables[49];
			// Every slot gets its own instance before Name and ShowName are assigned, so none of
			// the assignments below reach an empty slot.
			for (int indexDatabaseTable = 0; indexDatabaseTable < mainDatabaseTable.Length; indexDatabaseTable++) {
				// The loop bound is the array's own Length, so it follows the size given above
				// without a second literal. Without this loop, the Name assignments below would
				// reach empty slots.
				mainDatabaseTable[indexDatabaseTable] = new MainDatabaseTables();
			}

			// Name holds the fixed table name and is the same in every language. All 49 Name
			// values are distinct, unlike ShowName, so Name is the value that identifies a table.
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
			// Indexes 0 to 47 follow alphabetical order of Name, but Offer sits at 48 after
			// YourReference. Code must use the index given here and not assume the list is sorted.
			mainDatabaseTable[48].Name = "Offer";

			// These display names are copied from the language texts, so this block must come
			// after the language branches above. A string is copied by value here, so changing a
			// strStandard_ text later does not change these names.
			mainDatabaseTable[1].ShowName = strStandard_Bill;
			// Only indexes that have a matching strStandard_ text get their display name here. For
			// example, with "en" selected, index 1 gets "Invoice" from strStandard_Bill.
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

			#region Language parameters
			// The tables that have no strStandard_ text get their display names here. Together
			// with the block above, every index from 0 to 48 receives a display name in every
			// language branch.
			if (selectedLanguage == "en") {
				// Each language branch here sets the same 27 indexes. With the 22 set above, that
				// makes 49, one per slot. ShowName is not unique: in English, 5, 7 and 8 all read
				// "Credit invoice item", and 18 and 33 both read "Invoice item".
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
				// Indexes 24 and 25 differ only in the case of one letter in English and are equal
				// in the other branches, so ShowName cannot pick one of them.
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
			} else if (selectedLanguage == "no") {
				// This branch covers the same 27 indexes as the English one, so no slot is left
				// without a display name for this language.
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
			} else if (selectedLanguage == "de") {
				// Same 27 indexes again. Here too 5, 7 and 8 share one text, as do 18 and 33, and
				// 24 and 25.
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
			} else if (selectedLanguage == "fi") {
				// The "fi" display names cover the same 27 indexes. Here 18 and 33 receive
				// different texts, unlike most other branches.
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
			} else {
				// This fallback matches the text fallback above, so any unmatched language code
				// gets both the texts and the display names from the last branches. A language
				// added to one if-chain must be added to both, or its table names fall back while
				// its texts do not.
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
				// The texts for index 20 and index 34 differ, so the two log tables stay apart in
				// lists even though both are logs.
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
				// Index 41 gets the same text in this branch and in the "de" branch. That is
				// harmless, because each run takes only one branch.
				mainDatabaseTable[41].ShowName = "Moms";
				mainDatabaseTable[43].ShowName = "Bokföringskonto";
				mainDatabaseTable[44].ShowName = "Verifikationspost";
				mainDatabaseTable[45].ShowName = "Verifikationsmall";
				mainDatabaseTable[46].ShowName = "Verifikationsmallspost";
			}
			#endregion
			#endregion
		}
		#endregion
	}
}
