/*
 * Sets up the shared settings of a form in one method that assigns a long run of instance fields:
 * program identity, folder paths under mainDirectory, retry limits, text colours, blank connection
 * and document settings, and the decimal separator of the current culture. It then asks
 * GetSelectedLanguage for a language code and fills the strStandard_ display strings from one of
 * five branches, with Swedish as the fallback. Last it builds a 49-slot mainDatabaseTable array
 * indexed by tSys values, giving each entry a table Name and a localized ShowName. Part of each
 * ShowName is copied from the strStandard_ strings, so those must be filled first.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class PrintTextEditor : Form
    {
        /// <summary>
        /// Returns nothing and works only by assigning fields. Apart from mainDirectory, the
        /// current culture, Environment and GetSelectedLanguage, it reads only fields it has just
        /// set itself. Calling it a second time therefore resets every field listed here, including
        /// paths, connection values and strings changed since the first call, and it replaces the
        /// ToolTip and the table array with new objects.
        /// </summary>
        private void DeclareCommonParameters()
        {
            thisProgramName = "EconExact";
            thisProgramVersion = "1.2.5.6";
            // Builds the version date from separate year, month and day integers. Convert.ToInt32
            // on an int returns the same value, so the wrappers leave the numbers unchanged. The
            // DateTime constructor throws ArgumentOutOfRangeException if the three numbers do not
            // form a real calendar date.
            thisProgramVersionDate = new DateTime(Convert.ToInt32(2021), Convert.ToInt32(3), Convert.ToInt32(12));
            releaseVersion = true; // If the release is regarded as a final release by the programmer (or distributor)
            serverKey = "YOUR_SERVER_KEY"; // Hardcoded encrypting key for all working databases
            serverPipe = "EconExact1"; // Specific name for a program running on the local computer
            userDefinedServerKey = "";
            // Each folder path is plain string concatenation onto mainDirectory, so mainDirectory
            // must be set before this method runs and must end with a backslash. For example, a
            // mainDirectory of Ekonomi\ gives Ekonomi\Form\ here. Every result also ends in a
            // backslash, so a file name can be appended directly. If mainDirectory is null, C#
            // concatenation treats it as empty and the paths become relative, such as Form\.
            formDirectory = mainDirectory + "Form\\";
            tempDirectory = mainDirectory + "Temp\\";
            serverDirectory = mainDirectory + "Server\\";
            binDirectory = mainDirectory + "BIN\\";
            resourcesDirectory = mainDirectory + "Resources\\";
            exeDirectory = mainDirectory + "EXE\\";
            databaseDirectory = mainDirectory + "Databases\\";
            backupDirectory = mainDirectory + "Backups\\";
            templateDirectory = mainDirectory + "Templates\\";
            // webDirectory points at the COM subfolder. The folder names in this block do not
            // always match the field names, so compare this line and the field's readers before
            // renaming either.
            webDirectory = mainDirectory + "COM\\";

            // Only the limits for load and save attempts and the pause between them are set here;
            // the counting and waiting happen wherever these fields are read. timeBetweenSaveLoad
            // is an int in milliseconds, so 500 is half a second.
            maxLoadAttempts = 3;
            maxSaveAttempts = 3;
            timeBetweenSaveLoad = 500; // In milliseconds
            colorChangedText = Color.DarkGreen; // Green text indicates that the text is unsaved
            // Black is the colour for saved text. Together with the green and red above, it lets a
            // control show the unsaved, saved and invalid states by text colour alone.
            colorSavedText = Color.Black;
            colorInvalidText = Color.DarkRed; // Red text indicates that the text is invalid

            // Connection fields start cleared: the local server flag is off, and the server,
            // connection name, user name and password are empty strings. Any connection setup has
            // to fill these before it uses them.
            boolLocalServer = false;
            currentServer = "";
            currentConnectionName = "";
            currentUserName = "";
            currentUserPassword = "";

            // TCP client mode starts off, with an empty address and port 0. These stay that way
            // until other code assigns a real address and port.
            boolTcpClient = false;
            currentTcpIPAdress = "";
            currentTcpPort = 0;

            // A new ToolTip is created on every call, so a second call drops the previous instance
            // along with any tip texts it held.
            toolTipListView = new ToolTip();

            strHistorySqlQuery = ""; // Stored here temporarily for log purposes
            // connectionAttempt starts at 0 and maxConnectionAttempt is its ceiling of 6. Because
            // this method resets the count, calling it mid-session restarts any attempt counting.
            connectionAttempt = 0;
            maxConnectionAttempt = 6;
            // Advanced file settings are off and both file names are blank; they keep these values
            // until assigned elsewhere.
            useAdvancedFileSettings = false;
            fileNameFileSettings = "";
            fileNameFileUsers = "";

            // The IP address starts blank. Machine name and user name are read from Environment at
            // the moment of the call, so they describe the Windows account running the process,
            // not the database user held in currentUserName.
            localIpAddress = "";
            localMachineName = Environment.MachineName;
            localUserName = Environment.UserName;

            // Culture
            cultureSql = CultureInfo.InvariantCulture;

            // strDecimal is reset to empty and then set from a probe of the current culture. If
            // neither test below matches, it stays empty.
            strDecimal = "";
            // Convert.ToString(double) formats with the current culture, so the number 1.2 reveals
            // that culture's decimal separator. Under Swedish or Norwegian settings the result is
            // "1,2" and strDecimal becomes ","; under US English it is "1.2" and strDecimal
            // becomes ".". This differs from cultureSql, which as the invariant culture always
            // uses a period.
            string strTestDecimal = Convert.ToString(1.2);
            if (strTestDecimal.Contains(",") == true)
            {
                strDecimal = ",";
            }
            // The period test is a separate if, not an else branch, and it runs second. If a
            // culture ever produced both characters, the period would win.
            if (strTestDecimal.Contains(".") == true)
            {
                strDecimal = ".";
            }


            // Select Language 
            selectedLanguage = GetSelectedLanguage();

            // PDF / Document Parameters
            saveFileNameBill = "";
            // Document, PDF, email and folder settings all start as empty strings and get no real
            // values in this method. Code that reads them before they are filled sees "" rather
            // than null.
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
            // Both PDF passwords and the PDF metadata texts start empty; this method sets no
            // protection or metadata values of its own.
            pdfUserPassword = "";
            pdfOwnerPassword = "";
            pdfTitle = "";
            pdfAuthor = "";
            pdfSubject = "";
            pdfKeywords = "";
            sqlOrderResults = "";
            emailSmptServer = "";
            // emailPort is held as a string, so any code needing a number has to parse it. At this
            // point it is empty, and int.Parse on an empty string throws FormatException.
            emailPort = "";
            emailPickupDirectoryLocation = "";
            emailFileName = "";
            emailUsername = "";
            emailPassword = "";
            cultureName = "";
            // The note and customer file folders start blank rather than under mainDirectory like
            // the folders at the top, so they have no usable value until set elsewhere.
            noteFileFolder = "";
            customerFileFolder = "";
            saveFileNameTextDocument = "";
            saveFilePathTextDocument = "";

            // Standard Control Strings
            strStandard_CustomerName = "";
            // Every display string is first reset to empty. Each language branch below then
            // assigns 64 values, the same count as these defaults. A field added here must also be
            // added to all five branches, or it shows as empty in each language that lacks it.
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

            // The code from GetSelectedLanguage picks one of five branches by exact,
            // case-sensitive string comparison: "en", "no", "de", "fi", or anything else, which
            // lands in the Swedish branch. So "EN", an empty string or a null code all get Swedish
            // text. The same four codes are tested again for the extra ShowName values at the end,
            // so adding a language means adding a branch to both chains.
            if (selectedLanguage == "en")
            {
                // These are the texts the user sees for record types and messages. Some are copied
                // into ShowName of the table array further down, so changing one here also changes
                // that table's display name in English.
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
                // Branch for code "no". It assigns the same fields, in the same order, as the
                // English branch, so comparing the two side by side shows quickly whether a line
                // is missing.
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
                // Branch for code "de". Its texts are used as they stand, and the remaining
                // ShowName entries for this code are set in the matching branch at the end of the
                // method.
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
                // Branch for code "fi". Like the other branches, it also sets the texts that are
                // later copied into ShowName for 22 of the tables.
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
            else // Swedish
            {
                // Fallback branch: any code not matched above, including empty or null, gets
                // Swedish text. Some Swedish texts are identical for singular and plural, such as
                // Dokument for both Document and Documents. Those field pairs therefore cannot be
                // told apart by value in this language.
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

            // The table array has a fixed length of 49. Each index below comes from casting a tSys
            // value to int, so every tSys value used must lie between 0 and 48, or the assignment
            // throws IndexOutOfRangeException. A tSys value of 49 or more needs a longer array.
            mainDatabaseTable = new MainDatabaseTables[49];
            // Fills each slot before any Name or ShowName is written. If MainDatabaseTables is a
            // class, a new array holds only null references, and writing .Name through a null slot
            // would throw NullReferenceException. The loop runs to Length, so it still fits if the
            // 49 changes.
            for (int i = 0; i < mainDatabaseTable.Length; ++i)
            {
                mainDatabaseTable[i] = new MainDatabaseTables();
            }

            // Define table names
            mainDatabaseTable[(int)tSys.AgreementPost].Name = "AgreementPost";
            // Name holds the table name as a plain string, spelled like the tSys member. Each
            // statement indexes by enum value, so the order of these lines does not matter, and
            // Offer coming last does not change its slot. There are 49 assignments here, which
            // covers all 49 slots provided the tSys values used are distinct.
            mainDatabaseTable[(int)tSys.Bill].Name = "Bill";
            mainDatabaseTable[(int)tSys.BillRemind].Name = "BillRemind";
            mainDatabaseTable[(int)tSys.Campaign].Name = "Campaign";
            mainDatabaseTable[(int)tSys.Company].Name = "Company";
            mainDatabaseTable[(int)tSys.CreditAgreementPost].Name = "CreditAgreementPost";
            mainDatabaseTable[(int)tSys.CreditBill].Name = "CreditBill";
            mainDatabaseTable[(int)tSys.CreditFeePost].Name = "CreditFeePost";
            mainDatabaseTable[(int)tSys.CreditServicePost].Name = "CreditServicePost";
            mainDatabaseTable[(int)tSys.Customer].Name = "Customer";
            mainDatabaseTable[(int)tSys.CustomerGroup].Name = "CustomerGroup";
            mainDatabaseTable[(int)tSys.CustomerGroupPost].Name = "CustomerGroupPost";
            mainDatabaseTable[(int)tSys.CustomerTransaction].Name = "CustomerTransaction";
            mainDatabaseTable[(int)tSys.DocumentAgreement].Name = "DocumentAgreement";
            mainDatabaseTable[(int)tSys.DocumentAgreementPost].Name = "DocumentAgreementPost";
            mainDatabaseTable[(int)tSys.DocumentCancel].Name = "DocumentCancel";
            mainDatabaseTable[(int)tSys.DocumentCancelPost].Name = "DocumentCancelPost";
            mainDatabaseTable[(int)tSys.DocumentCustomer].Name = "DocumentCustomer";
            mainDatabaseTable[(int)tSys.FeePost].Name = "FeePost";
            mainDatabaseTable[(int)tSys.FileLink].Name = "FileLink";
            mainDatabaseTable[(int)tSys.Log].Name = "Log";
            mainDatabaseTable[(int)tSys.Note].Name = "Note";
            mainDatabaseTable[(int)tSys.OCRfile].Name = "OCRfile";
            mainDatabaseTable[(int)tSys.OCRProfile].Name = "OCRProfile";
            mainDatabaseTable[(int)tSys.OCRProfileCompany].Name = "OCRProfileCompany";
            mainDatabaseTable[(int)tSys.OCRProfileCurrency].Name = "OCRProfileCurrency";
            mainDatabaseTable[(int)tSys.OrderAgreement].Name = "OrderAgreement";
            mainDatabaseTable[(int)tSys.OrderFee].Name = "OrderFee";
            mainDatabaseTable[(int)tSys.OrderService].Name = "OrderService";
            mainDatabaseTable[(int)tSys.OurReference].Name = "OurReference";
            mainDatabaseTable[(int)tSys.Payment].Name = "Payment";
            mainDatabaseTable[(int)tSys.SearchOrderAgreement].Name = "SearchOrderAgreement";
            mainDatabaseTable[(int)tSys.SearchOrderAgreementResult].Name = "SearchOrderAgreementResult";
            mainDatabaseTable[(int)tSys.ServicePost].Name = "ServicePost";
            mainDatabaseTable[(int)tSys.SqlTransactionLog].Name = "SqlTransactionLog";
            mainDatabaseTable[(int)tSys.Supplier].Name = "Supplier";
            mainDatabaseTable[(int)tSys.TableNote].Name = "TableNote";
            mainDatabaseTable[(int)tSys.TemplateAgreement].Name = "TemplateAgreement";
            mainDatabaseTable[(int)tSys.TemplateFee].Name = "TemplateFee";
            mainDatabaseTable[(int)tSys.TemplateService].Name = "TemplateService";
            mainDatabaseTable[(int)tSys.Ticket].Name = "Ticket";
            mainDatabaseTable[(int)tSys.Vat].Name = "Vat";
            mainDatabaseTable[(int)tSys.Verification].Name = "Verification";
            mainDatabaseTable[(int)tSys.VerificationAccount].Name = "VerificationAccount";
            mainDatabaseTable[(int)tSys.VerificationPost].Name = "VerificationPost";
            mainDatabaseTable[(int)tSys.VerificationTemplate].Name = "VerificationTemplate";
            mainDatabaseTable[(int)tSys.VerificationTemplatePost].Name = "VerificationTemplatePost";
            mainDatabaseTable[(int)tSys.YourReference].Name = "YourReference";
            mainDatabaseTable[(int)tSys.Offer].Name = "Offer";

            // Standard show names
            mainDatabaseTable[(int)tSys.Bill].ShowName = strStandard_Bill;
            // ShowName for these 22 tables is copied from the strStandard_ strings chosen above,
            // so it follows the selected language without a second branch. The field takes the
            // string reference current at this point, and strings are immutable, so later changes
            // to a strStandard_ field do not update ShowName. This block must stay after the
            // language branches, or every entry here would be empty.
            mainDatabaseTable[(int)tSys.BillRemind].ShowName = strStandard_BillRemind;
            mainDatabaseTable[(int)tSys.Company].ShowName = strStandard_Company;
            mainDatabaseTable[(int)tSys.CreditBill].ShowName = strStandard_CreditBill;
            mainDatabaseTable[(int)tSys.Customer].ShowName = strStandard_Customer;
            mainDatabaseTable[(int)tSys.DocumentAgreement].ShowName = strStandard_DocumentAgreement;
            mainDatabaseTable[(int)tSys.DocumentCancel].ShowName = strStandard_DocumentCancel;
            mainDatabaseTable[(int)tSys.DocumentCustomer].ShowName = strStandard_DocumentCustomer;
            mainDatabaseTable[(int)tSys.OCRfile].ShowName = strStandard_OCRfile;
            mainDatabaseTable[(int)tSys.OrderAgreement].ShowName = strStandard_OrderAgreement;
            mainDatabaseTable[(int)tSys.OrderFee].ShowName = strStandard_OrderFee;
            mainDatabaseTable[(int)tSys.OrderService].ShowName = strStandard_OrderService;
            mainDatabaseTable[(int)tSys.OurReference].ShowName = strStandard_OurReference;
            mainDatabaseTable[(int)tSys.Payment].ShowName = strStandard_Payment;
            mainDatabaseTable[(int)tSys.TableNote].ShowName = strStandard_TableNote;
            mainDatabaseTable[(int)tSys.TemplateAgreement].ShowName = strStandard_TemplateAgreement;
            mainDatabaseTable[(int)tSys.TemplateFee].ShowName = strStandard_TemplateFee;
            mainDatabaseTable[(int)tSys.TemplateService].ShowName = strStandard_TemplateService;
            mainDatabaseTable[(int)tSys.Ticket].ShowName = strStandard_Ticket;
            mainDatabaseTable[(int)tSys.Verification].ShowName = strStandard_Verification;
            mainDatabaseTable[(int)tSys.YourReference].ShowName = strStandard_YourReference;
            mainDatabaseTable[(int)tSys.Offer].ShowName = strStandard_Offer;

            // Additional show names based on language
            if (selectedLanguage == "en")
            {
                // The other 27 tables have no matching strStandard_ field, so their display names
                // are written out per language. Together with the 22 above, this covers each of
                // the 49 tables named earlier, in every branch including the Swedish fallback.
                mainDatabaseTable[(int)tSys.AgreementPost].ShowName = "Contract item";
                mainDatabaseTable[(int)tSys.Campaign].ShowName = "Campaign";
                // The three credit item tables share one display text, as do FeePost and
                // ServicePost. ShowName is therefore not unique, and Name is the field that tells
                // these tables apart.
                mainDatabaseTable[(int)tSys.CreditAgreementPost].ShowName = "Credit invoice item";
                mainDatabaseTable[(int)tSys.CreditFeePost].ShowName = "Credit invoice item";
                mainDatabaseTable[(int)tSys.CreditServicePost].ShowName = "Credit invoice item";
                mainDatabaseTable[(int)tSys.CustomerGroup].ShowName = "Customer group";
                mainDatabaseTable[(int)tSys.CustomerGroupPost].ShowName = "Customer group item";
                mainDatabaseTable[(int)tSys.CustomerTransaction].ShowName = "Customer transaction";
                mainDatabaseTable[(int)tSys.DocumentAgreementPost].ShowName = "Contract document item";
                mainDatabaseTable[(int)tSys.DocumentCancelPost].ShowName = "Termination document item";
                mainDatabaseTable[(int)tSys.FeePost].ShowName = "Invoice item";
                mainDatabaseTable[(int)tSys.FileLink].ShowName = "File path";
                mainDatabaseTable[(int)tSys.Log].ShowName = "Log";
                // Note gets its own text here, while TableNote took strStandard_TableNote above.
                // Both strStandard_ texts read "Note" in English, so the two tables differ in
                // display name only through this line.
                mainDatabaseTable[(int)tSys.Note].ShowName = "Ticket note";
                mainDatabaseTable[(int)tSys.OCRProfile].ShowName = "OCR profile";
                mainDatabaseTable[(int)tSys.OCRProfileCompany].ShowName = "OCR profile item";
                mainDatabaseTable[(int)tSys.OCRProfileCurrency].ShowName = "OCR Profile item";
                mainDatabaseTable[(int)tSys.SearchOrderAgreement].ShowName = "Search profile";
                mainDatabaseTable[(int)tSys.SearchOrderAgreementResult].ShowName = "Search results";
                mainDatabaseTable[(int)tSys.ServicePost].ShowName = "Invoice item";
                mainDatabaseTable[(int)tSys.SqlTransactionLog].ShowName = "Database log";
                mainDatabaseTable[(int)tSys.Supplier].ShowName = "Supplier";
                mainDatabaseTable[(int)tSys.Vat].ShowName = "VAT";
                mainDatabaseTable[(int)tSys.VerificationAccount].ShowName = "Account";
                mainDatabaseTable[(int)tSys.VerificationPost].ShowName = "Verification item";
                mainDatabaseTable[(int)tSys.VerificationTemplate].ShowName = "Verification template";
                mainDatabaseTable[(int)tSys.VerificationTemplatePost].ShowName = "Verification template item";
            }
            else if (selectedLanguage == "no")
            {
                // Norwegian display names for the same 27 tables as the English branch. The three
                // credit tables and the two OCR profile item tables again share texts.
                mainDatabaseTable[(int)tSys.AgreementPost].ShowName = "Avtaleoppføring";
                mainDatabaseTable[(int)tSys.Campaign].ShowName = "Kampanje";
                mainDatabaseTable[(int)tSys.CreditAgreementPost].ShowName = "Kredittfakturaoppføring";
                mainDatabaseTable[(int)tSys.CreditFeePost].ShowName = "Kredittfakturaoppføring";
                mainDatabaseTable[(int)tSys.CreditServicePost].ShowName = "Kredittfakturaoppføring";
                mainDatabaseTable[(int)tSys.CustomerGroup].ShowName = "Klientgruppe";
                mainDatabaseTable[(int)tSys.CustomerGroupPost].ShowName = "Kundegruppereferanse";
                mainDatabaseTable[(int)tSys.CustomerTransaction].ShowName = "Kundetransaksjon";
                mainDatabaseTable[(int)tSys.DocumentAgreementPost].ShowName = "Avtaledokumentreferanse";
                mainDatabaseTable[(int)tSys.DocumentCancelPost].ShowName = "Oppsigelsebekreftelsereferanse";
                mainDatabaseTable[(int)tSys.FeePost].ShowName = "Fakturaoppføring";
                mainDatabaseTable[(int)tSys.FileLink].ShowName = "Filbane";
                mainDatabaseTable[(int)tSys.Log].ShowName = "Logg";
                mainDatabaseTable[(int)tSys.Note].ShowName = "Saksnotat";
                mainDatabaseTable[(int)tSys.OCRProfile].ShowName = "OCR-profil";
                mainDatabaseTable[(int)tSys.OCRProfileCompany].ShowName = "OCR-profilreferanse";
                mainDatabaseTable[(int)tSys.OCRProfileCurrency].ShowName = "OCR-profilreferanse";
                mainDatabaseTable[(int)tSys.SearchOrderAgreement].ShowName = "Søkprofil";
                mainDatabaseTable[(int)tSys.SearchOrderAgreementResult].ShowName = "Søkeresultater";
                mainDatabaseTable[(int)tSys.ServicePost].ShowName = "Fakturaoppføring";
                mainDatabaseTable[(int)tSys.SqlTransactionLog].ShowName = "Databaselogg";
                mainDatabaseTable[(int)tSys.Supplier].ShowName = "Leverandør";
                mainDatabaseTable[(int)tSys.Vat].ShowName = "MVA";
                mainDatabaseTable[(int)tSys.VerificationAccount].ShowName = "Bokføringskonto";
                mainDatabaseTable[(int)tSys.VerificationPost].ShowName = "Verifikasjonsreferanse";
                mainDatabaseTable[(int)tSys.VerificationTemplate].ShowName = "Verifikasjonsmal";
                mainDatabaseTable[(int)tSys.VerificationTemplatePost].ShowName = "Verifikasjonsmalreferanse";
            }
            else if (selectedLanguage == "de")
            {
                // Display names for code "de", covering the same 27 tables. Keep this list in step
                // with the "de" branch of the strStandard_ texts above.
                mainDatabaseTable[(int)tSys.AgreementPost].ShowName = "Kontraktselement";
                mainDatabaseTable[(int)tSys.Campaign].ShowName = "Kampagne";
                mainDatabaseTable[(int)tSys.CreditAgreementPost].ShowName = "Kreditfakturaelement";
                mainDatabaseTable[(int)tSys.CreditFeePost].ShowName = "Kreditfakturaelement";
                mainDatabaseTable[(int)tSys.CreditServicePost].ShowName = "Kreditfakturaelement";
                mainDatabaseTable[(int)tSys.CustomerGroup].ShowName = "Kundegruppe";
                mainDatabaseTable[(int)tSys.CustomerGroupPost].ShowName = "Kundegruppereferance";
                mainDatabaseTable[(int)tSys.CustomerTransaction].ShowName = "Kundetransaktion";
                mainDatabaseTable[(int)tSys.DocumentAgreementPost].ShowName = "Avtaledokumentreference";
                mainDatabaseTable[(int)tSys.DocumentCancelPost].ShowName = "Opsigelsebekræftelsereference";
                mainDatabaseTable[(int)tSys.FeePost].ShowName = "Fakturaelement";
                mainDatabaseTable[(int)tSys.FileLink].ShowName = "Filsti";
                mainDatabaseTable[(int)tSys.Log].ShowName = "Log";
                mainDatabaseTable[(int)tSys.Note].ShowName = "Sag note";
                mainDatabaseTable[(int)tSys.OCRProfile].ShowName = "OCR-profil";
                mainDatabaseTable[(int)tSys.OCRProfileCompany].ShowName = "OCR-profilreference";
                mainDatabaseTable[(int)tSys.OCRProfileCurrency].ShowName = "OCR-profilreference";
                mainDatabaseTable[(int)tSys.SearchOrderAgreement].ShowName = "Søgeprofil";
                mainDatabaseTable[(int)tSys.SearchOrderAgreementResult].ShowName = "Søgeresultater";
                mainDatabaseTable[(int)tSys.ServicePost].ShowName = "Fakturaelement";
                mainDatabaseTable[(int)tSys.SqlTransactionLog].ShowName = "Databaselog";
                mainDatabaseTable[(int)tSys.Supplier].ShowName = "Leverandør";
                mainDatabaseTable[(int)tSys.Vat].ShowName = "Moms";
                mainDatabaseTable[(int)tSys.VerificationAccount].ShowName = "Konto";
                mainDatabaseTable[(int)tSys.VerificationPost].ShowName = "Verifikationsreference";
                mainDatabaseTable[(int)tSys.VerificationTemplate].ShowName = "Verifikationsskabelon";
                mainDatabaseTable[(int)tSys.VerificationTemplatePost].ShowName = "Verifikationsskabelonreference";
            }
            else if (selectedLanguage == "fi")
            {
                // Finnish display names for the same 27 tables. A new table added to the other
                // branches has to be added here too, or its ShowName stays unset for this code.
                mainDatabaseTable[(int)tSys.AgreementPost].ShowName = "Sopimusosa";
                mainDatabaseTable[(int)tSys.Campaign].ShowName = "Kampanja";
                mainDatabaseTable[(int)tSys.CreditAgreementPost].ShowName = "Luotto laskuerä";
                mainDatabaseTable[(int)tSys.CreditFeePost].ShowName = "Luotto laskuerä";
                mainDatabaseTable[(int)tSys.CreditServicePost].ShowName = "Luotto laskuerä";
                mainDatabaseTable[(int)tSys.CustomerGroup].ShowName = "Asiakasryhmä";
                mainDatabaseTable[(int)tSys.CustomerGroupPost].ShowName = "Asiakasryhmän kohde";
                mainDatabaseTable[(int)tSys.CustomerTransaction].ShowName = "Asiakkaan tapahtuma";
                mainDatabaseTable[(int)tSys.DocumentAgreementPost].ShowName = "Sopimusasiakirjan kohde";
                mainDatabaseTable[(int)tSys.DocumentCancelPost].ShowName = "Lopetusasiakirjan kohde";
                mainDatabaseTable[(int)tSys.FeePost].ShowName = "Laskuosa";
                mainDatabaseTable[(int)tSys.FileLink].ShowName = "Tiedostopolku";
                mainDatabaseTable[(int)tSys.Log].ShowName = "Kirjaudu";
                mainDatabaseTable[(int)tSys.Note].ShowName = "Lipputiedot";
                mainDatabaseTable[(int)tSys.OCRProfile].ShowName = "OCR-profiili";
                mainDatabaseTable[(int)tSys.OCRProfileCompany].ShowName = "OCR-profiilin kohde";
                mainDatabaseTable[(int)tSys.OCRProfileCurrency].ShowName = "OCR-profiilin kohde";
                mainDatabaseTable[(int)tSys.SearchOrderAgreement].ShowName = "Etsi profiili";
                mainDatabaseTable[(int)tSys.SearchOrderAgreementResult].ShowName = "Hakutulokset";
                mainDatabaseTable[(int)tSys.ServicePost].ShowName = "Laskun kohde";
                mainDatabaseTable[(int)tSys.SqlTransactionLog].ShowName = "Tietokantalogi";
                mainDatabaseTable[(int)tSys.Supplier].ShowName = "Toimittaja";
                mainDatabaseTable[(int)tSys.Vat].ShowName = "ALV";
                mainDatabaseTable[(int)tSys.VerificationAccount].ShowName = "Tili";
                mainDatabaseTable[(int)tSys.VerificationPost].ShowName = "Vahvistuskoodi";
                mainDatabaseTable[(int)tSys.VerificationTemplate].ShowName = "Vertailumalli";
                mainDatabaseTable[(int)tSys.VerificationTemplatePost].ShowName = "Vertailumallin kohde";
            }
            else // Swedish
            {
                // Swedish fallback for the same 27 tables, used for every code other than the four
                // tested above. Here Note gets the same text as strStandard_Note, while TableNote
                // shows strStandard_TableNote's different text.
                mainDatabaseTable[(int)tSys.AgreementPost].ShowName = "Avtalspost";
                mainDatabaseTable[(int)tSys.Campaign].ShowName = "Kampanj";
                mainDatabaseTable[(int)tSys.CreditAgreementPost].ShowName = "Kreditfakturapost";
                mainDatabaseTable[(int)tSys.CreditFeePost].ShowName = "Kreditfakturapost";
                mainDatabaseTable[(int)tSys.CreditServicePost].ShowName = "Kreditfakturapost";
                mainDatabaseTable[(int)tSys.CustomerGroup].ShowName = "Kundgrupp";
                mainDatabaseTable[(int)tSys.CustomerGroupPost].ShowName = "Kundgruppspost";
                mainDatabaseTable[(int)tSys.CustomerTransaction].ShowName = "Kundtransaktion";
                mainDatabaseTable[(int)tSys.DocumentAgreementPost].ShowName = "Avtalsdokumentspost";
                mainDatabaseTable[(int)tSys.DocumentCancelPost].ShowName = "Uppsägningsbekräftelsespost";
                mainDatabaseTable[(int)tSys.FeePost].ShowName = "Fakturapost";
                mainDatabaseTable[(int)tSys.FileLink].ShowName = "Fillänk";
                mainDatabaseTable[(int)tSys.Log].ShowName = "Logg";
                mainDatabaseTable[(int)tSys.Note].ShowName = "Ärendenotering";
                mainDatabaseTable[(int)tSys.OCRProfile].ShowName = "OCR Profil";
                mainDatabaseTable[(int)tSys.OCRProfileCompany].ShowName = "OCR Profilspost";
                mainDatabaseTable[(int)tSys.OCRProfileCurrency].ShowName = "OCR Profilspost";
                mainDatabaseTable[(int)tSys.SearchOrderAgreement].ShowName = "Sökprofil";
                mainDatabaseTable[(int)tSys.SearchOrderAgreementResult].ShowName = "Sökresultat";
                mainDatabaseTable[(int)tSys.ServicePost].ShowName = "Fakturapost";
                mainDatabaseTable[(int)tSys.SqlTransactionLog].ShowName = "Databaslogg";
                mainDatabaseTable[(int)tSys.Supplier].ShowName = "Leverantör";
                mainDatabaseTable[(int)tSys.Vat].ShowName = "Moms";
                mainDatabaseTable[(int)tSys.VerificationAccount].ShowName = "Bokföringskonto";
                mainDatabaseTable[(int)tSys.VerificationPost].ShowName = "Verifikationspost";
                mainDatabaseTable[(int)tSys.VerificationTemplate].ShowName = "Verifikationsmall";
                // This is the last assignment in the method. After it, every table entry has both
                // a Name and a ShowName, and any table can be looked up by casting its tSys value
                // to an array index.
                mainDatabaseTable[(int)tSys.VerificationTemplatePost].ShowName = "Verifikationsmallspost";
            }
        }
    }
}
