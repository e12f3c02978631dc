/*
 * Fills the shared settings of the StatisticsData form in one pass and leaves every result in
 * fields. It sets the program identity and version date, and it builds each folder path by
 * appending a fixed name to mainDirectory. It sets retry and connection limits and text box
 * colours, clears the network, PDF, e-mail and file name values, and reads the machine name, user
 * name and number format. It then chooses the interface words from selectedLanguage and builds the
 * 49-slot mainDatabaseTable array, pairing each table Name with a ShowName. Both language chains
 * test the same codes in the same order, so one language value lands in matching branches of each.
 */
using System;
using System.IO;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using System.Media;
using System.Security;
using System.Net.Sockets;
using System.Web;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Diagnostics.Eventing.Reader;

using Microsoft.Win32;

using ZXing;
using ZXing.QrCode;

namespace Ekonomi
{
    public partial class StatisticsData : Form
    {
        /// <summary>
        /// Sets the program identity, folders, retry limits, colours, network and e-mail defaults,
        /// the decimal separator, the interface wording for the chosen language and the database
        /// table names. It must run after mainDirectory is set, because every folder path is built
        /// from it. The language strings must be filled in before the table display names, because
        /// those names are copied from them.
        /// </summary>
        private void DeclareCommonParameters()
        {
            // Holds only the result of the latest separator test. The second test overwrites it,
            // so its final value says whether "." was found, not whether "," was found.
            bool boolGetDecimal;

            // The name and the version are literal text. The version date set just below is not
            // derived from this string, so a new release has to update both by hand.
            thisProgramName = "EconExact";
            thisProgramVersion = "1.2.5.6";
            
            // Convert.ToInt32 on an int literal returns the same number, so the three arguments
            // are just year, month and day. Only DateTime's own range check can throw inside this
            // block.
            try
            {
                // The date parts are fixed numbers, so the constructor takes the normal path here.
                // The catch only matters if those numbers are changed to an invalid date, such as
                // month 13.
                thisProgramVersionDate = new DateTime(Convert.ToInt32(2021), Convert.ToInt32(3), Convert.ToInt32(12));
            }
            catch (Exception)
            {
                // The fallback is ten years before the current time. Any check that compares
                // against the version date would then treat this build as old.
                thisProgramVersionDate = DateTime.Now.AddYears(-10);
            }
            // releaseVersion is set to true on every call, with no condition. Nothing in this
            // method reads it.
            releaseVersion = true;

            serverKey = "SERVER_KEY_PLACEHOLDER"; // default
            serverPipe = "EconExact1";
            // userDefinedServerKey is cleared on every call, so a value given before a second run
            // of this method does not survive it.
            userDefinedServerKey = "";
            // Folders
            formDirectory = mainDirectory + "Form\\";
            // Paths are joined by plain string concatenation with no separator check. With
            // mainDirectory "C:\App\" the result is "C:\App\Temp\", but with "C:\App" it would be
            // "C:\AppTemp\". Every folder value ends in a backslash, so a file name can be
            // appended directly.
            tempDirectory = mainDirectory + "Temp\\";
            serverDirectory = mainDirectory + "Server\\";
            binDirectory = mainDirectory + "BIN\\";
            resourcesDirectory = mainDirectory + "Resources\\";
            exeDirectory = mainDirectory + "EXE\\";
            databaseDirectory = mainDirectory + "Databases\\";
            // Databases and backups are sibling folders under mainDirectory, so a different
            // mainDirectory moves both of them together.
            backupDirectory = mainDirectory + "Backups\\";
            templateDirectory = mainDirectory + "Templates\\";
            webDirectory = mainDirectory + "COM\\";
            // Auto load/save
            maxLoadAttempts = 3;
            // Load and save each allow three attempts. The single pause value on the next line is
            // shared by both, so changing timeBetweenSaveLoad alters the wait in either direction.
            maxSaveAttempts = 3;
            timeBetweenSaveLoad = 500;
            // textbox colors
            colorChangedText = Color.DarkGreen;
            // Changed, saved and invalid text each get a distinct colour, so a text box's state
            // can be told from its ForeColor alone. Keep the three values different if any of them
            // is changed.
            colorSavedText = Color.Black;
            colorInvalidText = Color.DarkRed;

            // Network settings
            boolLocalServer = false;
            // Every connection field starts empty or false. Until other code assigns them, no
            // server, connection name, user or password is selected, and neither local server mode
            // nor TCP client mode is on.
            currentServer = "";
            currentConnectionName = "";
            currentUserName = "";
            // The password is cleared together with the user name, so neither carries over from an
            // earlier call of this method.
            currentUserPassword = "";
            boolTcpClient = false;
            currentTcpIPAdress = "";
            // In TCP, port 0 is reserved and cannot be connected to. Together with the empty
            // address, it marks that no TCP endpoint has been chosen yet.
            currentTcpPort = 0;

            // A new ToolTip is created on every call and replaces the previous reference. Tool tip
            // texts that were registered on an earlier instance are not carried over to this one.
            toolTipListView = new ToolTip();

            strHistorySqlQuery = "";

            // connectionAttempt counts upward from 0 and is compared with maxConnectionAttempt,
            // which is 6.
            connectionAttempt = 0;
            maxConnectionAttempt = 6;

            // Advanced settings
            useAdvancedFileSettings = false;
            // The advanced file option starts switched off, and both of its file names start
            // empty, so the three related values are reset together.
            fileNameFileSettings = "";
            fileNameFileUsers = "";
			
			// Determine if number presented in text has ',' or '.' as decimalsperator.
            localIpAddress = "";
            // Environment.MachineName and Environment.UserName are read once, when this method
            // runs, so a later change to either is not seen until it runs again. localIpAddress,
            // by contrast, is only cleared here and not looked up.
            localMachineName = System.Environment.MachineName;
            localUserName = System.Environment.UserName;
            // The invariant culture is kept for SQL text, so numbers written into queries do not
            // depend on strDecimal or the user's locale.
            cultureSql = System.Globalization.CultureInfo.InvariantCulture;
            // Convert.ToString(1.2) formats with the current thread culture. Under a Swedish
            // culture it yields "1,2", so strDecimal becomes ","; under an English culture it
            // yields "1.2", so it becomes ".". Resetting to empty first means a repeated call
            // reflects the culture at that moment.
            strDecimal = "";
            // Detect which decimal separator is used
            boolGetDecimal = (Convert.ToString(1.2)).Contains(","); if (boolGetDecimal == true) { strDecimal = ","; }
            // This check runs second, so if both characters were ever found, "." would win. If
            // neither is found, strDecimal stays "". Code that reads strDecimal should be ready
            // for that empty value.
            boolGetDecimal = (Convert.ToString(1.2)).Contains("."); if (boolGetDecimal == true) { strDecimal = "."; }
			
            // Set the user preferred language
            selectedLanguage = GetSelectedLanguage();

            // default filenames
            saveFileNameBill = "";
            // Each document kind keeps its own file name and path pair. The pairs for bills,
            // reminders, credit bills, the three document kinds and offers are independent, and
            // all of them are cleared here.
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

            // Pdf File - User rights
            pdfUserPassword = "";
            // Both PDF passwords and all four PDF metadata fields start empty on each call.
            pdfOwnerPassword = "";
            pdfTitle = "";
            pdfAuthor = "";
            pdfSubject = "";
            pdfKeywords = "";

            sqlOrderResults = "";

            // smtp
            emailSmptServer = "";
            // The port is kept as text, so its unset value is an empty string rather than 0. Code
            // that needs a number has to convert it first.
            emailPort = "";
            // The pickup directory and file name start empty, like the SMTP server and login
            // fields around them.
            emailPickupDirectoryLocation = "";
            emailFileName = "";
            emailUsername = "";
            emailPassword = "";

            // Culture uses - Locale use
            cultureName = "";

            // Notes folder
            noteFileFolder = "";
            // Both folders start empty. Unlike the folder paths near the top, they are not built
            // from mainDirectory.
            customerFileFolder = "";

            // 1.2.1.1
            saveFileNameTextDocument = "";
            // The text document name and path are cleared in the same way as the other document
            // pairs above.
            saveFilePathTextDocument = "";

			// Common words and expressions which are used. Defined here while multi language are coming into use
            strStandard_CustomerName = "";
            // Every shared word is blanked first. Each of the five language branches below then
            // assigns all 64 of them, so none stays blank after the branch has run.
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

            // Each test is an ordinal, case-sensitive string comparison whose bool result is then
            // compared with true. Only the exact codes "en", "no", "de" and "fi" pick a branch;
            // "EN", "en-US", an empty string and null all fall to the final else. A null value
            // does not throw, because string equality accepts null.
            if (selectedLanguage == "en" == true)
            {
                // Each assignment here has a matching line in every other branch. A new shared
                // word has to be added to all five branches and to the blanking list above, or it
                // stays empty for some languages.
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
                // This text is put in front of a noun and strStandard_ThatMatchesCriteria, so the
                // trailing space is part of the phrase.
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
                strStandard_NewName = "---New---";
                strStandard_Search = "Search";
                // The surrounding # characters set this entry apart from real connection names in
                // a list.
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
            else if (selectedLanguage == "no" == true)
            {
                // Chosen only when selectedLanguage is exactly "no". It sets the same 64 fields in
                // the same order as the English branch, so the two blocks can be compared line by
                // line when a word is added.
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
            else if (selectedLanguage == "de" == true)
            {
                // Chosen only when selectedLanguage is exactly "de". Like the other branches it
                // assigns all 64 words, so nothing from the blanking list is left behind.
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
            else if (selectedLanguage == "fi" == true)
            {
                // Chosen only when selectedLanguage is exactly "fi". The field order again matches
                // the English branch line for line.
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
                // Standard language
                strStandard_CustomerName = "Kundnamn";
                // This branch runs for every value not matched above, including null and empty.
                // Its words are therefore what any unlisted language code shows.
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
                // Singular and plural are the same word here, so text built from these two fields
                // reads the same for one item or many.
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
                // Only this branch gives Note and TableNote different words. Table 36 takes
                // TableNote through the shared block, while table 21 gets its own literal in the
                // per-language block.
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

            // Default main database tables
            mainDatabaseTable = new MainDatabaseTables[49];
            // The array size of 49 and the fixed indexes 0 to 48 below must agree. A larger array
            // leaves slots whose Name is never set, and a smaller one makes the assignment to
            // index 48 throw IndexOutOfRangeException.
            for (int ii = 0; ii < mainDatabaseTable.Length; ii++)
            {
                // Each slot needs its own object before Name or ShowName can be set. An unfilled
                // slot would hold null.
                mainDatabaseTable[ii] = new MainDatabaseTables();
            }

            // Indexes 0 to 47 follow the alphabetical order of Name, and Offer sits outside that
            // order at 48. Positions are fixed numbers, not a sort, so appending a new table at
            // the end keeps every existing index unchanged.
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
            // Offer is the only table after YourReference, and its display name comes from
            // strStandard_Offer in the shared block.
            mainDatabaseTable[48].Name = "Offer";

            // These display names reuse the shared words chosen above. They are only correct
            // because the language block has already run.
            mainDatabaseTable[1].ShowName = strStandard_Bill;
            // The shared block covers 22 indexes and the per-language block the other 27. No index
            // is in both, so each slot gets exactly one ShowName assignment.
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
            // Table 36 uses TableNote, while table 21, whose Name is Note, gets a per-language
            // literal further down. The two note tables can therefore show different words.
            mainDatabaseTable[36].ShowName = strStandard_TableNote;
            mainDatabaseTable[37].ShowName = strStandard_TemplateAgreement; // TemplateAgreement
            mainDatabaseTable[38].ShowName = strStandard_TemplateFee; // TemplateFee
            mainDatabaseTable[39].ShowName = strStandard_TemplateService; // TemplateService
            mainDatabaseTable[40].ShowName = strStandard_Ticket; // Ticket
            mainDatabaseTable[42].ShowName = strStandard_Verification;
            mainDatabaseTable[47].ShowName = strStandard_YourReference;  // YourReference
            mainDatabaseTable[48].ShowName = strStandard_Offer;

            // Tables with no shared word get a per-language display name. Every branch sets the
            // same index set: 0, 3, 5, 7, 8, 10, 11, 12, 14, 16, 18 to 21, 23 to 25, 31 to 35, 41
            // and 43 to 46. Together with the shared block, this covers all 49 entries.
            if (selectedLanguage == "en" == true)
            {
                // English names for the 27 slots without a shared word. Some of them, such as
                // "Campaign", "Supplier" and "Log", simply repeat the table Name.
                mainDatabaseTable[0].ShowName = "Contract item"; // AgreementPost
                mainDatabaseTable[3].ShowName = "Campaign"; // Campaign
                mainDatabaseTable[5].ShowName = "Credit invoice item"; // CreditAgreementPost
                // Several post tables share one display name, so ShowName is not unique. Lookups
                // that must tell tables apart should use Name.
                mainDatabaseTable[7].ShowName = "Credit invoice item"; // CreditFeePost
                mainDatabaseTable[8].ShowName = "Credit invoice item"; // CreditServicePost
                mainDatabaseTable[10].ShowName = "Customer group"; // CustomerGroup
                mainDatabaseTable[11].ShowName = "Customer group item"; // CustomerGroupPost
                mainDatabaseTable[12].ShowName = "Customer transaction"; // CustomerTransaction
                mainDatabaseTable[14].ShowName = "Contract document item"; // DocumentAgreementPost
                mainDatabaseTable[16].ShowName = "Termination document item"; // DocumentCancelPost
                mainDatabaseTable[18].ShowName = "Invoice item"; // FeePost
                mainDatabaseTable[19].ShowName = "File path"; // FileLink
                mainDatabaseTable[20].ShowName = "Log"; // Log
                // Table 21 is shown as a ticket note, while strStandard_Note holds just "Note".
                // This literal does not follow the shared word.
                mainDatabaseTable[21].ShowName = "Ticket note"; // Note
                mainDatabaseTable[23].ShowName = "OCR profile"; // OCRProfile
                mainDatabaseTable[24].ShowName = "OCR profile item"; // OCRProfileCompany
                mainDatabaseTable[25].ShowName = "OCR Profile item"; // OCRProfileCurrency
                mainDatabaseTable[31].ShowName = "Search profile"; //SeachOrderAgreement
                mainDatabaseTable[32].ShowName = "Search results"; // SearchOrderAgreementResult
                mainDatabaseTable[33].ShowName = "Invoice item"; // ServicePost
                mainDatabaseTable[34].ShowName = "Database log"; // SqlTransactionLog
                mainDatabaseTable[35].ShowName = "Supplier"; // Supplier
                mainDatabaseTable[41].ShowName = "VAT"; // Vat
                mainDatabaseTable[43].ShowName = "Account"; // VerificationAccount
                mainDatabaseTable[44].ShowName = "Verification item"; // VerificationPost
                mainDatabaseTable[45].ShowName = "Verification template"; // VerificationTemplate
                mainDatabaseTable[46].ShowName = "Verification template item"; // VerificationtTemplatePost
            }
            else if (selectedLanguage == "no" == true)
            {
                // The same 27 indexes as the English branch, used only for exactly "no". An index
                // left out of any branch would get no ShowName assignment in this method.
                mainDatabaseTable[0].ShowName = "Avtaleoppføring"; // AgreementPost
                mainDatabaseTable[3].ShowName = "Kampanje"; // Campaign
                mainDatabaseTable[5].ShowName = "Kredittfakturaoppføring"; // CreditAgreementPost
                mainDatabaseTable[7].ShowName = "Kredittfakturaoppføring"; // CreditFeePost
                mainDatabaseTable[8].ShowName = "Kredittfakturaoppføring"; // CreditServicePost
                mainDatabaseTable[10].ShowName = "Klientgruppe"; // CustomerGroup
                mainDatabaseTable[11].ShowName = "Kundegruppereferanse"; // CustomerGroupPost
                mainDatabaseTable[12].ShowName = "Kundetransaksjon"; // CustomerTransaction
                mainDatabaseTable[14].ShowName = "Avtaledokumentreferanse"; // DocumentAgreementPost
                mainDatabaseTable[16].ShowName = "Oppsigelsebekreftelsereferanse"; // DocumentCancelPost
                mainDatabaseTable[18].ShowName = "Fakturaoppføring"; // FeePost
                mainDatabaseTable[19].ShowName = "Filbane"; // FileLink
                mainDatabaseTable[20].ShowName = "Logg"; // Log
                mainDatabaseTable[21].ShowName = "Saksnotat"; // Note
                mainDatabaseTable[23].ShowName = "OCR-profil"; // OCRProfile
                mainDatabaseTable[24].ShowName = "OCR-profilreferanse"; // OCRProfileCompany
                mainDatabaseTable[25].ShowName = "OCR-profilreferanse"; // OCRProfileCurrency
                mainDatabaseTable[31].ShowName = "Søkprofil"; //SeachOrderAgreement
                mainDatabaseTable[32].ShowName = "Søkeresultater"; // SearchOrderAgreementResult
                mainDatabaseTable[33].ShowName = "Fakturaoppføring"; // ServicePost
                mainDatabaseTable[34].ShowName = "Databaselogg"; // SqlTransactionLog
                mainDatabaseTable[35].ShowName = "Leverandør"; // Supplier
                mainDatabaseTable[41].ShowName = "MVA"; // Vat
                mainDatabaseTable[43].ShowName = "Bokføringskonto"; // VerificationAccount
                mainDatabaseTable[44].ShowName = "Verifikasjonsreferanse"; // VerificationPost
                mainDatabaseTable[45].ShowName = "Verifikasjonsmal"; // VerificationTemplate
                mainDatabaseTable[46].ShowName = "Verifikasjonsmalreferanse"; // VerificationtTemplatePost
            }
            else if (selectedLanguage == "de" == true)
            {
                // The same 27 indexes, used only for exactly "de". Entries 5, 7 and 8 share one
                // word here, as do 24 and 25, and also 18 and 33.
                mainDatabaseTable[0].ShowName = "Kontraktselement"; // AgreementPost
                mainDatabaseTable[3].ShowName = "Kampagne"; // Campaign
                mainDatabaseTable[5].ShowName = "Kreditfakturaelement"; // CreditAgreementPost
                mainDatabaseTable[7].ShowName = "Kreditfakturaelement"; // CreditFeePost
                mainDatabaseTable[8].ShowName = "Kreditfakturaelement"; // CreditServicePost
                mainDatabaseTable[10].ShowName = "Kundegruppe"; // CustomerGroup
                mainDatabaseTable[11].ShowName = "Kundegruppereferance"; // CustomerGroupPost
                mainDatabaseTable[12].ShowName = "Kundetransaktion"; // CustomerTransaction
                mainDatabaseTable[14].ShowName = "Avtaledokumentreference"; // DocumentAgreementPost
                mainDatabaseTable[16].ShowName = "Opsigelsebekræftelsereference"; // DocumentCancelPost
                mainDatabaseTable[18].ShowName = "Fakturaelement"; // FeePost
                mainDatabaseTable[19].ShowName = "Filsti"; // FileLink
                mainDatabaseTable[20].ShowName = "Log"; // Log
                mainDatabaseTable[21].ShowName = "Sag note"; // Note
                mainDatabaseTable[23].ShowName = "OCR-profil"; // OCRProfile
                mainDatabaseTable[24].ShowName = "OCR-profilreference"; // OCRProfileCompany
                mainDatabaseTable[25].ShowName = "OCR-profilreference"; // OCRProfileCurrency
                mainDatabaseTable[31].ShowName = "Søgeprofil"; //SeachOrderAgreement
                mainDatabaseTable[32].ShowName = "Søgeresultater"; // SearchOrderAgreementResult
                mainDatabaseTable[33].ShowName = "Fakturaelement"; // ServicePost
                mainDatabaseTable[34].ShowName = "Databaselog"; // SqlTransactionLog
                mainDatabaseTable[35].ShowName = "Leverandør"; // Supplier
                mainDatabaseTable[41].ShowName = "Moms"; // Vat
                mainDatabaseTable[43].ShowName = "Konto"; // VerificationAccount
                mainDatabaseTable[44].ShowName = "Verifikationsreference"; // VerificationPost
                mainDatabaseTable[45].ShowName = "Verifikationsskabelon"; // VerificationTemplate
                mainDatabaseTable[46].ShowName = "Verifikationsskabelonreference"; // VerificationtTemplatePost
            }
            else if (selectedLanguage == "fi" == true)
            {
                // The same 27 indexes, used only for exactly "fi". As in every branch, the three
                // credit post tables 5, 7 and 8 share one display name.
                mainDatabaseTable[0].ShowName = "Sopimusosa"; // AgreementPost
                mainDatabaseTable[3].ShowName = "Kampanja"; // Campaign
                mainDatabaseTable[5].ShowName = "Luotto laskuerä"; // CreditAgreementPost
                mainDatabaseTable[7].ShowName = "Luotto laskuerä"; // CreditFeePost
                mainDatabaseTable[8].ShowName = "Luotto laskuerä"; // CreditServicePost
                mainDatabaseTable[10].ShowName = "Asiakasryhmä"; // CustomerGroup
                mainDatabaseTable[11].ShowName = "Asiakasryhmän kohde"; // CustomerGroupPost
                mainDatabaseTable[12].ShowName = "Asiakkaan tapahtuma"; // CustomerTransaction
                mainDatabaseTable[14].ShowName = "Sopimusasiakirjan kohde"; // DocumentAgreementPost
                mainDatabaseTable[16].ShowName = "Lopetusasiakirjan kohde"; // DocumentCancelPost
                mainDatabaseTable[18].ShowName = "Laskuosa"; // FeePost
                mainDatabaseTable[19].ShowName = "Tiedostopolku"; // FileLink
                mainDatabaseTable[20].ShowName = "Kirjaudu"; // Log
                mainDatabaseTable[21].ShowName = "Lipputiedot"; // Note
                mainDatabaseTable[23].ShowName = "OCR-profiili"; // OCRProfile
                mainDatabaseTable[24].ShowName = "OCR-profiilin kohde"; // OCRProfileCompany
                mainDatabaseTable[25].ShowName = "OCR-profiilin kohde"; // OCRProfileCurrency
                mainDatabaseTable[31].ShowName = "Etsi profiili"; //SeachOrderAgreement
                mainDatabaseTable[32].ShowName = "Hakutulokset"; // SearchOrderAgreementResult
                mainDatabaseTable[33].ShowName = "Laskun kohde"; // ServicePost
                mainDatabaseTable[34].ShowName = "Tietokantalogi"; // SqlTransactionLog
                mainDatabaseTable[35].ShowName = "Toimittaja"; // Supplier
                mainDatabaseTable[41].ShowName = "ALV"; // Vat
                mainDatabaseTable[43].ShowName = "Tili"; // VerificationAccount
                mainDatabaseTable[44].ShowName = "Vahvistuskoodi"; // VerificationPost
                mainDatabaseTable[45].ShowName = "Vertailumalli"; // VerificationTemplate
                mainDatabaseTable[46].ShowName = "Vertailumallin kohde"; // VerificationtTemplatePost
            }
            else
            {
                // Standard language then means sv
                mainDatabaseTable[0].ShowName = "Avtalspost"; // AgreementPost
                // Fallback names, used for every language code not matched above, including null,
                // empty and unknown codes, just like the fallback words.
                mainDatabaseTable[3].ShowName = "Kampanj"; // Campaign
                mainDatabaseTable[5].ShowName = "Kreditfakturapost"; // CreditAgreementPost
                mainDatabaseTable[7].ShowName = "Kreditfakturapost"; // CreditFeePost
                mainDatabaseTable[8].ShowName = "Kreditfakturapost"; // CreditServicePost
                mainDatabaseTable[10].ShowName = "Kundgrupp"; // CustomerGroup
                mainDatabaseTable[11].ShowName = "Kundgruppspost"; // CustomerGroupPost
                mainDatabaseTable[12].ShowName = "Kundtransaktion"; // CustomerTransaction
                mainDatabaseTable[14].ShowName = "Avtalsdokumentspost"; // DocumentAgreementPost
                mainDatabaseTable[16].ShowName = "Uppsägningsbekräftelsespost"; // DocumentCancelPost
                mainDatabaseTable[18].ShowName = "Fakturapost"; // FeePost
                mainDatabaseTable[19].ShowName = "Fillänk"; // FileLink
                mainDatabaseTable[20].ShowName = "Logg"; // Log
                // This literal equals strStandard_Note in the fallback branch but is written
                // separately, so changing one leaves the other as it is.
                mainDatabaseTable[21].ShowName = "Ärendenotering"; // Note
                mainDatabaseTable[23].ShowName = "OCR Profil"; // OCRProfile
                mainDatabaseTable[24].ShowName = "OCR Profilspost"; // OCRProfileCompany
                mainDatabaseTable[25].ShowName = "OCR Profilspost"; // OCRProfileCurrency
                mainDatabaseTable[31].ShowName = "Sökprofil"; //SeachOrderAgreement
                mainDatabaseTable[32].ShowName = "Sökresultat"; // SearchOrderAgreementResult
                mainDatabaseTable[33].ShowName = "Fakturapost"; // ServicePost
                mainDatabaseTable[34].ShowName = "Databaslogg"; // SqlTransactionLog
                mainDatabaseTable[35].ShowName = "Leverantör"; // Supplier
                mainDatabaseTable[41].ShowName = "Moms"; // Vat
                mainDatabaseTable[43].ShowName = "Bokföringskonto"; // VerificationAccount
                mainDatabaseTable[44].ShowName = "Verifikationspost"; // VerificationPost
                mainDatabaseTable[45].ShowName = "Verifikationsmall"; // VerificationTemplate
                // Index 46 ends every per-language branch. After it, all 49 slots have both a Name
                // and a ShowName set for the chosen language.
                mainDatabaseTable[46].ShowName = "Verifikationsmallspost"; // VerificationtTemplatePost
            }
        }
    }
}
