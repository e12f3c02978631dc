/*
 * Fills the shared starting state of the partial TextDocumentCreate form in one method,
 * DeclareCommonParameters. It sets the program identity and server pipe values, folder paths built
 * under mainDirectory, retry limits, edit-state text colours, and blank connection, save-file, PDF
 * and e-mail settings. It also works out the decimal separator of the current culture, and loads
 * every user-visible label for the language returned by GetSelectedLanguage. Last, it rebuilds the
 * mainDatabaseTable registry, pairing each table's database name with a localized display name.
 * Order matters here: mainDirectory must be set before the method runs, and the labels must be
 * filled before they are copied into the table display names.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Font = System.Drawing.Font;
using Point = System.Drawing.Point;

namespace Ekonomi
{
    public partial class TextDocumentCreate : Form
    {
        #region DeclareEssensials

        /// <summary>
        /// Writes fields of the form and returns nothing. Every call overwrites all the values
        /// listed here, so calling it again resets the user-entered connection, file and e-mail
        /// fields to blank. It also creates a new ToolTip and a new table array, replacing any from
        /// an earlier call. The only inputs are mainDirectory, the machine and user names from
        /// Environment, the current culture, and GetSelectedLanguage.
        /// </summary>
        private void DeclareCommonParameters()
        {
            // Constant true, used only as the right-hand side of the separator tests further down.
            // Those comparisons therefore behave exactly like plain Contains calls.
            bool isChecked = true;

            // Program identity strings stored as plain fields. Nothing in this method reads them
            // back.
            thisProgramName = "EconExact";
            thisProgramVersion = "1.2.5.6";
            // The DateTime constructor throws ArgumentOutOfRangeException when a year, month or
            // day is out of range. The catch covers that case, so a bad literal date can never
            // stop the form from initializing.
            try
            {
                thisProgramVersionDate = new DateTime(Convert.ToInt32(2021),
                    Convert.ToInt32(3),
                    Convert.ToInt32(12));
            }
            catch (Exception)
            {
                // On failure the version date falls back to ten years before the current local
                // time. For example, a call at local time T yields T minus ten years rather than
                // an exception.
                thisProgramVersionDate = DateTime.Now.AddYears(-10);
            }

            // Flag set unconditionally to true. This method never branches on it.
            releaseVersion = true;

            // The key, the pipe name and an empty user-defined key are stored as fields for the
            // server code to read. Nothing in this method checks or uses them.
            serverKey = "<server-key>";
            serverPipe = "EconExact1";
            userDefinedServerKey = "";

            // Each folder is mainDirectory plus a fixed subfolder and a trailing backslash, made
            // by plain string concatenation. mainDirectory must already end with a backslash;
            // otherwise "root" + "Form\\" gives "rootForm\\", not "root\\Form\\". If mainDirectory
            // is null, concatenation treats it as empty, and the result is a relative path such as
            // "Form\\".
            formDirectory = mainDirectory + "Form\\";
            tempDirectory = mainDirectory + "Temp\\";
            serverDirectory = mainDirectory + "Server\\";
            binDirectory = mainDirectory + "BIN\\";
            resourcesDirectory = mainDirectory + "Resources\\";
            exeDirectory = mainDirectory + "EXE\\";
            databaseDirectory = mainDirectory + "Databases\\";
            backupDirectory = mainDirectory + "Backups\\";
            templateDirectory = mainDirectory + "Templates\\";
            webDirectory = mainDirectory + "COM\\";

            // Retry limits for loading and saving, both 3, plus the wait value of 500 used between
            // attempts. Changing them here changes the defaults for every caller that reads these
            // fields.
            maxLoadAttempts = 3;
            maxSaveAttempts = 3;
            timeBetweenSaveLoad = 500;

            // Three distinct colours keep the edit states apart on screen: changed text is dark
            // green, saved text is black, and invalid text is dark red.
            colorChangedText = Color.DarkGreen;
            colorSavedText = Color.Black;
            colorInvalidText = Color.DarkRed;

            // The connection starts with no server, no names, no password, TCP mode off, an empty
            // address and port 0. Nothing here selects or opens a connection.
            boolLocalServer = false;
            currentServer = "";
            currentConnectionName = "";
            currentUserName = "";
            currentUserPassword = "";
            boolTcpClient = false;
            currentTcpIPAdress = "";
            currentTcpPort = 0;

            // A fresh ToolTip component for the list view. It is created on every call, so an
            // earlier instance held in this field is replaced.
            toolTipListView = new ToolTip();
            // The query history starts empty. The attempt counter starts at 0 against a ceiling of
            // 6 connection attempts.
            strHistorySqlQuery = "";
            connectionAttempt = 0;
            maxConnectionAttempt = 6;

            // Advanced file settings are off, and both settings and users file names start blank.
            useAdvancedFileSettings = false;
            fileNameFileSettings = "";
            fileNameFileUsers = "";

            // The local IP starts blank. The machine name and user name come from Environment,
            // which reports the NetBIOS name of this computer and the login name of the user
            // running the process.
            localIpAddress = "";
            localMachineName = Environment.MachineName;
            localUserName = Environment.UserName;

            // cultureSql is the invariant culture, whose decimal separator is always ".", whatever
            // the user's regional settings. strDecimal starts empty and keeps that value only if
            // neither test below matches.
            cultureSql = CultureInfo.InvariantCulture;
            strDecimal = "";
            // Convert.ToString on a double formats with the current thread culture, so 1.2 shows
            // the local decimal separator. On a culture that writes decimals with a comma this
            // yields "1,2"; with a point it yields "1.2".
            string testValue = Convert.ToString(1.2);
            // For "1,2" only this test matches, so strDecimal becomes ",".
            if (testValue.Contains(",") == isChecked) strDecimal = ",";
            // Runs after the comma test, so if both characters were ever present the point would
            // win. For "1.2" strDecimal becomes ".".
            if (testValue.Contains(".") == isChecked) strDecimal = ".";

            // The language code decides which label set is loaded below. It is compared with ==,
            // so a null or unmatched result is safe and selects the final, default branch.
            selectedLanguage = GetSelectedLanguage();

            // Default bill, reminder and credit-bill file names start blank.
            saveFileNameBill = "";
            saveFileNameBillRemind = "";
            saveFileNameCreditBill = "";

            // Matching folder paths for bills, reminders and credit bills, also blank.
            saveFilePathBill = "";
            saveFilePathBillRemind = "";
            saveFilePathCreditBill = "";

            // File names for customer, agreement and cancel documents start blank.
            saveFileNameDocumentCustomer = "";
            saveFileNameDocumentAgreement = "";
            saveFileNameDocumentCancel = "";

            // Paths for those three document kinds start blank.
            saveFilePathDocumentCustomer = "";
            saveFilePathDocumentAgreement = "";
            saveFilePathDocumentCancel = "";

            // The offer file name and path start blank.
            saveFileNameOffer = "";
            saveFilePathOffer = "";

            // The PDF user and owner passwords and the PDF metadata fields (title, author,
            // subject, keywords) all start as empty strings.
            pdfUserPassword = "";
            pdfOwnerPassword = "";
            pdfTitle = "";
            pdfAuthor = "";
            pdfSubject = "";
            pdfKeywords = "";

            // The result-ordering clause starts empty.
            sqlOrderResults = "";

            // The SMTP server, port, pickup directory, file name and login all start blank. The
            // port is a string field here, not a number.
            emailSmptServer = "";
            emailPort = "";
            emailPickupDirectoryLocation = "";
            emailFileName = "";
            emailUsername = "";
            emailPassword = "";
            // cultureName starts blank. It is separate from cultureSql and from the decimal test
            // above.
            cultureName = "";

            // The note and customer file folders start blank, not derived from mainDirectory as
            // the folders above are.
            noteFileFolder = "";
            customerFileFolder = "";

            // The text document's save name and path start blank.
            saveFileNameTextDocument = "";
            saveFilePathTextDocument = "";

            // Every label starts as an empty string, so each has a non-null value before the
            // language branch runs. The branch matching selectedLanguage then assigns the same 64
            // labels again.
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

            // Exact, case-sensitive match on the language code. "en" selects this branch, but "EN"
            // or "en-US" fall through to the final else branch.
            if (selectedLanguage == "en")
            {
                // The English label set. Some labels are built into sentences with other text;
                // CouldNotFindAny ends with a trailing space here, so a following word is not
                // joined onto it.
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
                // Labels used when the code is exactly "no".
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
                // Labels used when the code is exactly "de".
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
                // Labels used when the code is exactly "fi".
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
                // Default branch, taken for any code not matched above, including null or empty.
                // It holds the Swedish labels, so an unknown language always shows these rather
                // than blank text.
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

            // The registry is a fixed array of 49 entries indexed by casting MainDatabaseTableEnum
            // values to int. Every enum value used below must be in the range 0 to 48, or the
            // assignment throws IndexOutOfRangeException.
            mainDatabaseTable = new MainDatabaseTables[49];
            // Fills each slot with a new MainDatabaseTables before any property is set. Without
            // this loop, every Name or ShowName assignment below would hit a null element and
            // throw NullReferenceException.
            for (int i = 0; i < mainDatabaseTable.Length; i++)
                mainDatabaseTable[i] = new MainDatabaseTables();

            // Sets the database table name for each table, one assignment per enum member, 49 in
            // all. Each name matches its enum member's spelling exactly, so the entry for
            // MainDatabaseTableEnum.Bill has Name "Bill". These names do not depend on the
            // language.
            mainDatabaseTable[(int)MainDatabaseTableEnum.AgreementPost].Name = "AgreementPost";
            mainDatabaseTable[(int)MainDatabaseTableEnum.Bill].Name = "Bill";
            mainDatabaseTable[(int)MainDatabaseTableEnum.BillRemind].Name = "BillRemind";
            mainDatabaseTable[(int)MainDatabaseTableEnum.Campaign].Name = "Campaign";
            mainDatabaseTable[(int)MainDatabaseTableEnum.Company].Name = "Company";
            mainDatabaseTable[(int)MainDatabaseTableEnum.CreditAgreementPost].Name = "CreditAgreementPost";
            mainDatabaseTable[(int)MainDatabaseTableEnum.CreditBill].Name = "CreditBill";
            mainDatabaseTable[(int)MainDatabaseTableEnum.CreditFeePost].Name = "CreditFeePost";
            mainDatabaseTable[(int)MainDatabaseTableEnum.CreditServicePost].Name = "CreditServicePost";
            mainDatabaseTable[(int)MainDatabaseTableEnum.Customer].Name = "Customer";
            mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerGroup].Name = "CustomerGroup";
            mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerGroupPost].Name = "CustomerGroupPost";
            mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerTransaction].Name = "CustomerTransaction";
            mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentAgreement].Name = "DocumentAgreement";
            mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentAgreementPost].Name = "DocumentAgreementPost";
            mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentCancel].Name = "DocumentCancel";
            mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentCancelPost].Name = "DocumentCancelPost";
            mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentCustomer].Name = "DocumentCustomer";
            mainDatabaseTable[(int)MainDatabaseTableEnum.FeePost].Name = "FeePost";
            mainDatabaseTable[(int)MainDatabaseTableEnum.FileLink].Name = "FileLink";
            mainDatabaseTable[(int)MainDatabaseTableEnum.Log].Name = "Log";
            mainDatabaseTable[(int)MainDatabaseTableEnum.Note].Name = "Note";
            mainDatabaseTable[(int)MainDatabaseTableEnum.OCRfile].Name = "OCRfile";
            mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfile].Name = "OCRProfile";
            mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfileCompany].Name = "OCRProfileCompany";
            mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfileCurrency].Name = "OCRProfileCurrency";
            mainDatabaseTable[(int)MainDatabaseTableEnum.OrderAgreement].Name = "OrderAgreement";
            mainDatabaseTable[(int)MainDatabaseTableEnum.OrderFee].Name = "OrderFee";
            mainDatabaseTable[(int)MainDatabaseTableEnum.OrderService].Name = "OrderService";
            mainDatabaseTable[(int)MainDatabaseTableEnum.OurReference].Name = "OurReference";
            mainDatabaseTable[(int)MainDatabaseTableEnum.Payment].Name = "Payment";
            mainDatabaseTable[(int)MainDatabaseTableEnum.SearchOrderAgreement].Name = "SearchOrderAgreement";
            mainDatabaseTable[(int)MainDatabaseTableEnum.SearchOrderAgreementResult].Name = "SearchOrderAgreementResult";
            mainDatabaseTable[(int)MainDatabaseTableEnum.ServicePost].Name = "ServicePost";
            mainDatabaseTable[(int)MainDatabaseTableEnum.SqlTransactionLog].Name = "SqlTransactionLog";
            mainDatabaseTable[(int)MainDatabaseTableEnum.Supplier].Name = "Supplier";
            mainDatabaseTable[(int)MainDatabaseTableEnum.TableNote].Name = "TableNote";
            mainDatabaseTable[(int)MainDatabaseTableEnum.TemplateAgreement].Name = "TemplateAgreement";
            mainDatabaseTable[(int)MainDatabaseTableEnum.TemplateFee].Name = "TemplateFee";
            mainDatabaseTable[(int)MainDatabaseTableEnum.TemplateService].Name = "TemplateService";
            mainDatabaseTable[(int)MainDatabaseTableEnum.Ticket].Name = "Ticket";
            mainDatabaseTable[(int)MainDatabaseTableEnum.Vat].Name = "Vat";
            mainDatabaseTable[(int)MainDatabaseTableEnum.Verification].Name = "Verification";
            mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationAccount].Name = "VerificationAccount";
            mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationPost].Name = "VerificationPost";
            mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationTemplate].Name = "VerificationTemplate";
            mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationTemplatePost].Name = "VerificationTemplatePost";
            mainDatabaseTable[(int)MainDatabaseTableEnum.YourReference].Name = "YourReference";
            mainDatabaseTable[(int)MainDatabaseTableEnum.Offer].Name = "Offer";

            // These 22 display names reuse the labels chosen above, so this block must run after
            // the language branch. Moved before it, every one of these entries would show an empty
            // string. For example, with code "en", the Bill entry's ShowName becomes "Invoice".
            mainDatabaseTable[(int)MainDatabaseTableEnum.Bill].ShowName = strStandard_Bill;
            mainDatabaseTable[(int)MainDatabaseTableEnum.BillRemind].ShowName = strStandard_BillRemind;
            mainDatabaseTable[(int)MainDatabaseTableEnum.Company].ShowName = strStandard_Company;
            mainDatabaseTable[(int)MainDatabaseTableEnum.CreditBill].ShowName = strStandard_CreditBill;
            mainDatabaseTable[(int)MainDatabaseTableEnum.Customer].ShowName = strStandard_Customer;
            mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentAgreement].ShowName = strStandard_DocumentAgreement;
            mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentCancel].ShowName = strStandard_DocumentCancel;
            mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentCustomer].ShowName = strStandard_DocumentCustomer;
            mainDatabaseTable[(int)MainDatabaseTableEnum.OCRfile].ShowName = strStandard_OCRfile;
            mainDatabaseTable[(int)MainDatabaseTableEnum.OrderAgreement].ShowName = strStandard_OrderAgreement;
            mainDatabaseTable[(int)MainDatabaseTableEnum.OrderFee].ShowName = strStandard_OrderFee;
            mainDatabaseTable[(int)MainDatabaseTableEnum.OrderService].ShowName = strStandard_OrderService;
            mainDatabaseTable[(int)MainDatabaseTableEnum.OurReference].ShowName = strStandard_OurReference;
            mainDatabaseTable[(int)MainDatabaseTableEnum.Payment].ShowName = strStandard_Payment;
            mainDatabaseTable[(int)MainDatabaseTableEnum.TableNote].ShowName = strStandard_TableNote;
            mainDatabaseTable[(int)MainDatabaseTableEnum.TemplateAgreement].ShowName = strStandard_TemplateAgreement;
            mainDatabaseTable[(int)MainDatabaseTableEnum.TemplateFee].ShowName = strStandard_TemplateFee;
            mainDatabaseTable[(int)MainDatabaseTableEnum.TemplateService].ShowName = strStandard_TemplateService;
            mainDatabaseTable[(int)MainDatabaseTableEnum.Ticket].ShowName = strStandard_Ticket;
            mainDatabaseTable[(int)MainDatabaseTableEnum.Verification].ShowName = strStandard_Verification;
            mainDatabaseTable[(int)MainDatabaseTableEnum.YourReference].ShowName = strStandard_YourReference;
            mainDatabaseTable[(int)MainDatabaseTableEnum.Offer].ShowName = strStandard_Offer;

            // The remaining 27 tables have no shared label, so each language branch sets their
            // display names directly. Every branch assigns the same 27 tables, and the final else
            // branch catches any other code. So, taken with the 22 shared assignments, each entry
            // gets a display name whatever the language.
            if (selectedLanguage == "en")
            {
                // Several tables share one display text. The three credit post tables all show
                // "Credit invoice item", and FeePost and ServicePost both show "Invoice item", so
                // ShowName cannot tell these tables apart.
                mainDatabaseTable[(int)MainDatabaseTableEnum.AgreementPost].ShowName = "Contract item";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Campaign].ShowName = "Campaign";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CreditAgreementPost].ShowName = "Credit invoice item";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CreditFeePost].ShowName = "Credit invoice item";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CreditServicePost].ShowName = "Credit invoice item";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerGroup].ShowName = "Customer group";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerGroupPost].ShowName = "Customer group item";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerTransaction].ShowName = "Customer transaction";
                mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentAgreementPost].ShowName = "Contract document item";
                mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentCancelPost].ShowName = "Termination document item";
                mainDatabaseTable[(int)MainDatabaseTableEnum.FeePost].ShowName = "Invoice item";
                mainDatabaseTable[(int)MainDatabaseTableEnum.FileLink].ShowName = "File path";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Log].ShowName = "Log";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Note].ShowName = "Ticket note";
                mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfile].ShowName = "OCR profile";
                mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfileCompany].ShowName = "OCR profile item";
                mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfileCurrency].ShowName = "OCR Profile item";
                mainDatabaseTable[(int)MainDatabaseTableEnum.SearchOrderAgreement].ShowName = "Search profile";
                mainDatabaseTable[(int)MainDatabaseTableEnum.SearchOrderAgreementResult].ShowName = "Search results";
                mainDatabaseTable[(int)MainDatabaseTableEnum.ServicePost].ShowName = "Invoice item";
                mainDatabaseTable[(int)MainDatabaseTableEnum.SqlTransactionLog].ShowName = "Database log";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Supplier].ShowName = "Supplier";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Vat].ShowName = "VAT";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationAccount].ShowName = "Account";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationPost].ShowName = "Verification item";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationTemplate].ShowName = "Verification template";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationTemplatePost].ShowName = "Verification template item";
            }
            else if (selectedLanguage == "no")
            {
                // Display names used when the code is exactly "no", covering the same 27 tables as
                // the other branches.
                mainDatabaseTable[(int)MainDatabaseTableEnum.AgreementPost].ShowName = "Avtaleoppføring";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Campaign].ShowName = "Kampanje";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CreditAgreementPost].ShowName = "Kredittfakturaoppføring";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CreditFeePost].ShowName = "Kredittfakturaoppføring";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CreditServicePost].ShowName = "Kredittfakturaoppføring";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerGroup].ShowName = "Klientgruppe";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerGroupPost].ShowName = "Kundegruppereferanse";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerTransaction].ShowName = "Kundetransaksjon";
                mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentAgreementPost].ShowName = "Avtaledokumentreferanse";
                mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentCancelPost].ShowName = "Oppsigelsebekreftelsereferanse";
                mainDatabaseTable[(int)MainDatabaseTableEnum.FeePost].ShowName = "Fakturaoppføring";
                mainDatabaseTable[(int)MainDatabaseTableEnum.FileLink].ShowName = "Filbane";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Log].ShowName = "Logg";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Note].ShowName = "Saksnotat";
                mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfile].ShowName = "OCR-profil";
                mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfileCompany].ShowName = "OCR-profilreferanse";
                mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfileCurrency].ShowName = "OCR-profilreferanse";
                mainDatabaseTable[(int)MainDatabaseTableEnum.SearchOrderAgreement].ShowName = "Søkprofil";
                mainDatabaseTable[(int)MainDatabaseTableEnum.SearchOrderAgreementResult].ShowName = "Søkeresultater";
                mainDatabaseTable[(int)MainDatabaseTableEnum.ServicePost].ShowName = "Fakturaoppføring";
                mainDatabaseTable[(int)MainDatabaseTableEnum.SqlTransactionLog].ShowName = "Databaselogg";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Supplier].ShowName = "Leverandør";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Vat].ShowName = "MVA";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationAccount].ShowName = "Bokføringskonto";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationPost].ShowName = "Verifikasjonsreferanse";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationTemplate].ShowName = "Verifikasjonsmal";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationTemplatePost].ShowName = "Verifikasjonsmalreferanse";
            }
            else if (selectedLanguage == "de")
            {
                // Display names used when the code is exactly "de", covering the same 27 tables.
                mainDatabaseTable[(int)MainDatabaseTableEnum.AgreementPost].ShowName = "Kontraktselement";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Campaign].ShowName = "Kampagne";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CreditAgreementPost].ShowName = "Kreditfakturaelement";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CreditFeePost].ShowName = "Kreditfakturaelement";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CreditServicePost].ShowName = "Kreditfakturaelement";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerGroup].ShowName = "Kundegruppe";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerGroupPost].ShowName = "Kundegruppereferance";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerTransaction].ShowName = "Kundetransaktion";
                mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentAgreementPost].ShowName = "Avtaledokumentreference";
                mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentCancelPost].ShowName = "Opsigelsebekræftelsereference";
                mainDatabaseTable[(int)MainDatabaseTableEnum.FeePost].ShowName = "Fakturaelement";
                mainDatabaseTable[(int)MainDatabaseTableEnum.FileLink].ShowName = "Filsti";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Log].ShowName = "Log";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Note].ShowName = "Sag note";
                mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfile].ShowName = "OCR-profil";
                mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfileCompany].ShowName = "OCR-profilreference";
                mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfileCurrency].ShowName = "OCR-profilreference";
                mainDatabaseTable[(int)MainDatabaseTableEnum.SearchOrderAgreement].ShowName = "Søgeprofil";
                mainDatabaseTable[(int)MainDatabaseTableEnum.SearchOrderAgreementResult].ShowName = "Søgeresultater";
                mainDatabaseTable[(int)MainDatabaseTableEnum.ServicePost].ShowName = "Fakturaelement";
                mainDatabaseTable[(int)MainDatabaseTableEnum.SqlTransactionLog].ShowName = "Databaselog";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Supplier].ShowName = "Leverandør";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Vat].ShowName = "Moms";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationAccount].ShowName = "Konto";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationPost].ShowName = "Verifikationsreference";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationTemplate].ShowName = "Verifikationsskabelon";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationTemplatePost].ShowName = "Verifikationsskabelonreference";
            }
            else if (selectedLanguage == "fi")
            {
                // Display names used when the code is exactly "fi", covering the same 27 tables.
                mainDatabaseTable[(int)MainDatabaseTableEnum.AgreementPost].ShowName = "Sopimusosa";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Campaign].ShowName = "Kampanja";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CreditAgreementPost].ShowName = "Luotto laskuerä";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CreditFeePost].ShowName = "Luotto laskuerä";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CreditServicePost].ShowName = "Luotto laskuerä";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerGroup].ShowName = "Asiakasryhmä";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerGroupPost].ShowName = "Asiakasryhmän kohde";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerTransaction].ShowName = "Asiakkaan tapahtuma";
                mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentAgreementPost].ShowName = "Sopimusasiakirjan kohde";
                mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentCancelPost].ShowName = "Lopetusasiakirjan kohde";
                mainDatabaseTable[(int)MainDatabaseTableEnum.FeePost].ShowName = "Laskuosa";
                mainDatabaseTable[(int)MainDatabaseTableEnum.FileLink].ShowName = "Tiedostopolku";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Log].ShowName = "Kirjaudu";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Note].ShowName = "Lipputiedot";
                mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfile].ShowName = "OCR-profiili";
                mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfileCompany].ShowName = "OCR-profiilin kohde";
                mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfileCurrency].ShowName = "OCR-profiilin kohde";
                mainDatabaseTable[(int)MainDatabaseTableEnum.SearchOrderAgreement].ShowName = "Etsi profiili";
                mainDatabaseTable[(int)MainDatabaseTableEnum.SearchOrderAgreementResult].ShowName = "Hakutulokset";
                mainDatabaseTable[(int)MainDatabaseTableEnum.ServicePost].ShowName = "Laskun kohde";
                mainDatabaseTable[(int)MainDatabaseTableEnum.SqlTransactionLog].ShowName = "Tietokantalogi";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Supplier].ShowName = "Toimittaja";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Vat].ShowName = "ALV";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationAccount].ShowName = "Tili";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationPost].ShowName = "Vahvistuskoodi";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationTemplate].ShowName = "Vertailumalli";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationTemplatePost].ShowName = "Vertailumallin kohde";
            }
            else
            {
                // Default display names for any other language code, matching the default label
                // set chosen earlier. Note and TableNote stay distinct here: Note shows
                // "Ärendenotering" and TableNote shows "Notering", taken from the labels above.
                mainDatabaseTable[(int)MainDatabaseTableEnum.AgreementPost].ShowName = "Avtalspost";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Campaign].ShowName = "Kampanj";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CreditAgreementPost].ShowName = "Kreditfakturapost";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CreditFeePost].ShowName = "Kreditfakturapost";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CreditServicePost].ShowName = "Kreditfakturapost";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerGroup].ShowName = "Kundgrupp";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerGroupPost].ShowName = "Kundgruppspost";
                mainDatabaseTable[(int)MainDatabaseTableEnum.CustomerTransaction].ShowName = "Kundtransaktion";
                mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentAgreementPost].ShowName = "Avtalsdokumentspost";
                mainDatabaseTable[(int)MainDatabaseTableEnum.DocumentCancelPost].ShowName = "Uppsägningsbekräftelsespost";
                mainDatabaseTable[(int)MainDatabaseTableEnum.FeePost].ShowName = "Fakturapost";
                mainDatabaseTable[(int)MainDatabaseTableEnum.FileLink].ShowName = "Fillänk";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Log].ShowName = "Logg";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Note].ShowName = "Ärendenotering";
                mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfile].ShowName = "OCR Profil";
                mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfileCompany].ShowName = "OCR Profilspost";
                mainDatabaseTable[(int)MainDatabaseTableEnum.OCRProfileCurrency].ShowName = "OCR Profilspost";
                mainDatabaseTable[(int)MainDatabaseTableEnum.SearchOrderAgreement].ShowName = "Sökprofil";
                mainDatabaseTable[(int)MainDatabaseTableEnum.SearchOrderAgreementResult].ShowName = "Sökresultat";
                mainDatabaseTable[(int)MainDatabaseTableEnum.ServicePost].ShowName = "Fakturapost";
                mainDatabaseTable[(int)MainDatabaseTableEnum.SqlTransactionLog].ShowName = "Databaslogg";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Supplier].ShowName = "Leverantör";
                mainDatabaseTable[(int)MainDatabaseTableEnum.Vat].ShowName = "Moms";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationAccount].ShowName = "Bokföringskonto";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationPost].ShowName = "Verifikationspost";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationTemplate].ShowName = "Verifikationsmall";
                mainDatabaseTable[(int)MainDatabaseTableEnum.VerificationTemplatePost].ShowName = "Verifikationsmallspost";
            }
        }
        #endregion
    }
}
