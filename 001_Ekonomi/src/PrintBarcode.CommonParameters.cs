/*
 * Sets up the starting state of the PrintBarcode form in one method. It fixes the program
 * identity, builds folder paths under mainDirectory, sets retry limits and text colours, clears
 * the connection, user, file, PDF and e-mail fields, and finds the decimal separator of the
 * current culture. It then asks GetSelectedLanguage for a language code and fills the strStandard_
 * fields with user-facing texts for that code; any code it does not recognise gets one default
 * set. Finally it builds the mainDatabaseTable array, giving each of its 49 entries an internal
 * table Name and a translated ShowName, partly copied from the strStandard_ texts. Order matters:
 * mainDirectory must be set before the call, and the texts must be chosen before the table display
 * names are copied from them.
 */
namespace Ekonomi
{
    using System;
    using System.Windows.Forms;

    public partial class PrintBarcode : Form
    {
        /// <summary>
        /// Assigns the form's shared fields in one pass and keeps no state of its own apart from
        /// the local s. Everything is rebuilt from scratch on each call, so a repeat call
        /// re-applies whatever GetSelectedLanguage returns at that moment. A repeat call also
        /// resets connectionAttempt, the current server and user fields and all save paths,
        /// dropping any connection or file state set in between.
        /// </summary>
        private void DeclareCommonParameters()
        {
            thisProgramName = "EconExact";
            // The version is kept as text here, while the release date is held separately as a
            // DateTime in thisProgramVersionDate below.
            thisProgramVersion = "1.2.5.6";
            try
            {
                // Builds the date from year 2021, month 3, day 12. Each Convert.ToInt32 call
                // receives an int literal and returns it unchanged. The DateTime constructor
                // throws ArgumentOutOfRangeException for a day or month outside the calendar, and
                // the catch below takes any exception.
                this.thisProgramVersionDate = new DateTime(Convert.ToInt32(2021), Convert.ToInt32(3), Convert.ToInt32(12));
            }
            catch (Exception)
            {
                // Fallback when construction throws: ten years before the moment of the call.
                // Unlike the fixed date above, this value depends on the clock and differs from
                // run to run.
                this.thisProgramVersionDate = DateTime.Now.AddYears(-10);
            }
            // Set to true on every call, so code that branches on releaseVersion sees true unless
            // something assigns it after this method.
            this.releaseVersion = true;
            serverKey = "SERVER_KEY_PLACEHOLDER";
            // The pipe name is a literal that equals thisProgramName with 1 appended; changing
            // thisProgramName above does not change it.
            serverPipe = "EconExact1";
            userDefinedServerKey = "";
            // Each folder is built by plain concatenation with no separator added, so
            // mainDirectory must already end with a backslash and must be assigned before this
            // method runs. For example, a mainDirectory ending in \App\ gives ...\App\Form\ here.
            // Every folder built this way ends in a backslash itself, so a file name can be
            // appended directly.
            formDirectory = mainDirectory + @"Form\";
            tempDirectory = mainDirectory + @"Temp\";
            serverDirectory = mainDirectory + @"Server\";
            binDirectory = mainDirectory + @"BIN\";
            resourcesDirectory = mainDirectory + @"Resources\";
            exeDirectory = mainDirectory + @"EXE\";
            databaseDirectory = mainDirectory + @"Databases\";
            backupDirectory = mainDirectory + @"Backups\";
            templateDirectory = mainDirectory + @"Templates\";
            webDirectory = mainDirectory + @"COM\";
            // Three attempts each for loading and saving. timeBetweenSaveLoad holds 500, in
            // whatever unit the code that waits on it uses.
            this.maxLoadAttempts = 3;
            this.maxSaveAttempts = 3;
            this.timeBetweenSaveLoad = 500;
            // Text colours for the three edit states, going by the field names: dark green for
            // changed, black for saved, dark red for invalid.
            this.colorChangedText = System.Drawing.Color.DarkGreen;
            this.colorSavedText = System.Drawing.Color.Black;
            this.colorInvalidText = System.Drawing.Color.DarkRed;
            // Connection state starts blank: local server off, no server, connection name, user or
            // password, and TCP mode off with an empty address and port 0. Code that reads these
            // before a connection is set up therefore sees blank values rather than leftovers from
            // a previous call.
            this.boolLocalServer = false;
            this.currentServer = "";
            this.currentConnectionName = "";
            this.currentUserName = "";
            this.currentUserPassword = "";
            this.boolTcpClient = false;
            this.currentTcpIPAdress = "";
            this.currentTcpPort = 0;
            // A new ToolTip is created on every call, and toolTipListView refers only to the
            // latest one.
            this.toolTipListView = new ToolTip();
            strHistorySqlQuery = "";
            // The connection attempt counter starts at 0 with a ceiling of 6.
            connectionAttempt = 0;
            maxConnectionAttempt = 6;
            useAdvancedFileSettings = false;
            fileNameFileSettings = "";
            fileNameFileUsers = "";
            localIpAddress = "";
            // Both values come from the process environment at call time: the computer's NetBIOS
            // name and the name of the user running the process.
            localMachineName = Environment.MachineName;
            localUserName = Environment.UserName;
            // SQL text uses the invariant culture, whose number format always writes a point as
            // the decimal separator. This is independent of the user's regional settings, which
            // strDecimal below reflects.
            cultureSql = System.Globalization.CultureInfo.InvariantCulture;
            strDecimal = "";
            // Finds the current culture's decimal separator by formatting 1.2 with
            // Convert.ToString, which uses the thread's current culture. Under a comma culture
            // such as Swedish, s is 1,2 and strDecimal becomes a comma; under a point culture, s
            // is 1.2 and strDecimal becomes a point. If s held both characters the later check
            // would win with a point; if it holds neither, strDecimal stays empty.
            string s = Convert.ToString(1.2);
            if (s.Contains(","))
            {
                strDecimal = ",";
            }
            if (s.Contains("."))
            {
                strDecimal = ".";
            }
            // The returned code picks the language branch below. Only en, no, de and fi have their
            // own branches; any other value, including null or empty, takes the final else. The
            // string comparison is ordinal and case-sensitive, so EN also falls to the default
            // texts.
            selectedLanguage = GetSelectedLanguage();
            // Output file names and folders for invoices, reminders, credit invoices, the three
            // document kinds and offers are cleared, so a repeat call forgets any earlier choice.
            saveFileNameBill = "";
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
            // PDF passwords and metadata, SQL ordering, e-mail settings and the text document
            // paths are cleared in the same way.
            pdfUserPassword = "";
            pdfOwnerPassword = "";
            pdfTitle = "";
            pdfAuthor = "";
            pdfSubject = "";
            pdfKeywords = "";
            sqlOrderResults = "";
            emailSmptServer = "";
            emailPort = "";
            emailPickupDirectoryLocation = "";
            emailFileName = "";
            emailUsername = "";
            emailPassword = "";
            // cultureName is only cleared here; the culture-dependent values in this method come
            // from the thread culture and from cultureSql, not from this field.
            cultureName = "";
            noteFileFolder = "";
            customerFileFolder = "";
            saveFileNameTextDocument = "";
            saveFilePathTextDocument = "";
            // All 64 strStandard_ texts are first cleared, then the language branch below
            // overwrites them. A text that some branch did not assign would show as empty in that
            // language rather than keep a value from an earlier call.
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
            // English texts. Each of the five branches assigns the same 64 fields in the same
            // order, so a new text must be added to all five branches and to the clearing block
            // above. A branch missing it would leave that text empty in its language.
            if (selectedLanguage == "en")
            {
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
                // The # marks are part of the stored text in every branch.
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
            // Fixed table of 49 entries. The size must be at least the highest index used below
            // plus one (48 + 1); otherwise the write to index 48 throws IndexOutOfRangeException.
            // The loop puts a newly constructed MainDatabaseTables into each slot before any Name
            // or ShowName write reaches it.
            this.mainDatabaseTable = new MainDatabaseTables[49];
            for (int i = 0; i < this.mainDatabaseTable.Length; i++)
            {
                this.mainDatabaseTable[i] = new MainDatabaseTables();
            }
            // Internal table names sit at fixed positions: indices 0 to 47 follow alphabetical
            // order ignoring case, and Offer comes after them at 48. Both ShowName passes below
            // address entries by these same numbers, so inserting or moving a table means
            // renumbering every later index in all three places.
            this.mainDatabaseTable[0].Name = "AgreementPost";
            this.mainDatabaseTable[1].Name = "Bill";
            this.mainDatabaseTable[2].Name = "BillRemind";
            this.mainDatabaseTable[3].Name = "Campaign";
            this.mainDatabaseTable[4].Name = "Company";
            this.mainDatabaseTable[5].Name = "CreditAgreementPost";
            this.mainDatabaseTable[6].Name = "CreditBill";
            this.mainDatabaseTable[7].Name = "CreditFeePost";
            this.mainDatabaseTable[8].Name = "CreditServicePost";
            this.mainDatabaseTable[9].Name = "Customer";
            this.mainDatabaseTable[10].Name = "CustomerGroup";
            this.mainDatabaseTable[11].Name = "CustomerGroupPost";
            this.mainDatabaseTable[12].Name = "CustomerTransaction";
            this.mainDatabaseTable[13].Name = "DocumentAgreement";
            this.mainDatabaseTable[14].Name = "DocumentAgreementPost";
            this.mainDatabaseTable[15].Name = "DocumentCancel";
            this.mainDatabaseTable[16].Name = "DocumentCancelPost";
            this.mainDatabaseTable[17].Name = "DocumentCustomer";
            this.mainDatabaseTable[18].Name = "FeePost";
            this.mainDatabaseTable[19].Name = "FileLink";
            this.mainDatabaseTable[20].Name = "Log";
            this.mainDatabaseTable[21].Name = "Note";
            this.mainDatabaseTable[22].Name = "OCRfile";
            this.mainDatabaseTable[23].Name = "OCRProfile";
            this.mainDatabaseTable[24].Name = "OCRProfileCompany";
            this.mainDatabaseTable[25].Name = "OCRProfileCurrency";
            this.mainDatabaseTable[26].Name = "OrderAgreement";
            this.mainDatabaseTable[27].Name = "OrderFee";
            this.mainDatabaseTable[28].Name = "OrderService";
            this.mainDatabaseTable[29].Name = "OurReference";
            this.mainDatabaseTable[30].Name = "Payment";
            this.mainDatabaseTable[31].Name = "SearchOrderAgreement";
            this.mainDatabaseTable[32].Name = "SearchOrderAgreementResult";
            this.mainDatabaseTable[33].Name = "ServicePost";
            this.mainDatabaseTable[34].Name = "SqlTransactionLog";
            this.mainDatabaseTable[35].Name = "Supplier";
            this.mainDatabaseTable[36].Name = "TableNote";
            this.mainDatabaseTable[37].Name = "TemplateAgreement";
            this.mainDatabaseTable[38].Name = "TemplateFee";
            this.mainDatabaseTable[39].Name = "TemplateService";
            this.mainDatabaseTable[40].Name = "Ticket";
            this.mainDatabaseTable[41].Name = "Vat";
            this.mainDatabaseTable[42].Name = "Verification";
            this.mainDatabaseTable[43].Name = "VerificationAccount";
            this.mainDatabaseTable[44].Name = "VerificationPost";
            this.mainDatabaseTable[45].Name = "VerificationTemplate";
            this.mainDatabaseTable[46].Name = "VerificationTemplatePost";
            this.mainDatabaseTable[47].Name = "YourReference";
            this.mainDatabaseTable[48].Name = "Offer";
            // Display names of these 22 entries are copied from the strStandard_ texts, so this
            // must run after the language branch above. A string assignment copies the reference
            // to an immutable string, so each ShowName keeps the text current at this moment and
            // does not follow a later change to the field. For example, with code en, entry 1
            // (Bill) shows Invoice and entry 48 (Offer) shows Offer / Order.
            this.mainDatabaseTable[1].ShowName = strStandard_Bill;
            this.mainDatabaseTable[2].ShowName = strStandard_BillRemind;
            this.mainDatabaseTable[4].ShowName = strStandard_Company;
            this.mainDatabaseTable[6].ShowName = strStandard_CreditBill;
            this.mainDatabaseTable[9].ShowName = strStandard_Customer;
            this.mainDatabaseTable[13].ShowName = strStandard_DocumentAgreement;
            this.mainDatabaseTable[15].ShowName = strStandard_DocumentCancel;
            this.mainDatabaseTable[17].ShowName = strStandard_DocumentCustomer;
            this.mainDatabaseTable[22].ShowName = strStandard_OCRfile;
            this.mainDatabaseTable[26].ShowName = strStandard_OrderAgreement;
            this.mainDatabaseTable[27].ShowName = strStandard_OrderFee;
            this.mainDatabaseTable[28].ShowName = strStandard_OrderService;
            this.mainDatabaseTable[29].ShowName = strStandard_OurReference;
            this.mainDatabaseTable[30].ShowName = strStandard_Payment;
            // Entry 36 (TableNote) takes strStandard_TableNote, while entry 21 (Note) gets its own
            // literal below. The two note tables can therefore read differently, as Note and
            // Ticket note do in English.
            this.mainDatabaseTable[36].ShowName = strStandard_TableNote;
            this.mainDatabaseTable[37].ShowName = strStandard_TemplateAgreement;
            this.mainDatabaseTable[38].ShowName = strStandard_TemplateFee;
            this.mainDatabaseTable[39].ShowName = strStandard_TemplateService;
            this.mainDatabaseTable[40].ShowName = strStandard_Ticket;
            this.mainDatabaseTable[42].ShowName = strStandard_Verification;
            this.mainDatabaseTable[47].ShowName = strStandard_YourReference;
            this.mainDatabaseTable[48].ShowName = strStandard_Offer;

            // The remaining 27 entries have no matching strStandard_ text and get literal display
            // names here. Every branch sets the same 27 indices, so together with the 22 above
            // each of the 49 entries gets a ShowName in every language. Display names are not
            // unique: with en, entries 5, 7 and 8 all read Credit invoice item and 18 and 33 both
            // read Invoice item, so only Name identifies a table.
            if (selectedLanguage == "en")
            {
                this.mainDatabaseTable[0].ShowName = "Contract item";
                this.mainDatabaseTable[3].ShowName = "Campaign";
                this.mainDatabaseTable[5].ShowName = "Credit invoice item";
                this.mainDatabaseTable[7].ShowName = "Credit invoice item";
                this.mainDatabaseTable[8].ShowName = "Credit invoice item";
                this.mainDatabaseTable[10].ShowName = "Customer group";
                this.mainDatabaseTable[11].ShowName = "Customer group item";
                this.mainDatabaseTable[12].ShowName = "Customer transaction";
                this.mainDatabaseTable[14].ShowName = "Contract document item";
                this.mainDatabaseTable[16].ShowName = "Termination document item";
                this.mainDatabaseTable[18].ShowName = "Invoice item";
                this.mainDatabaseTable[19].ShowName = "File path";
                this.mainDatabaseTable[20].ShowName = "Log";
                this.mainDatabaseTable[21].ShowName = "Ticket note";
                this.mainDatabaseTable[23].ShowName = "OCR profile";
                this.mainDatabaseTable[24].ShowName = "OCR profile item";
                this.mainDatabaseTable[25].ShowName = "OCR Profile item";
                this.mainDatabaseTable[31].ShowName = "Search profile";
                this.mainDatabaseTable[32].ShowName = "Search results";
                this.mainDatabaseTable[33].ShowName = "Invoice item";
                this.mainDatabaseTable[34].ShowName = "Database log";
                this.mainDatabaseTable[35].ShowName = "Supplier";
                this.mainDatabaseTable[41].ShowName = "VAT";
                this.mainDatabaseTable[43].ShowName = "Account";
                this.mainDatabaseTable[44].ShowName = "Verification item";
                this.mainDatabaseTable[45].ShowName = "Verification template";
                this.mainDatabaseTable[46].ShowName = "Verification template item";
            }
            else if (selectedLanguage == "no")
            {
                this.mainDatabaseTable[0].ShowName = "Avtaleoppføring";
                this.mainDatabaseTable[3].ShowName = "Kampanje";
                this.mainDatabaseTable[5].ShowName = "Kredittfakturaoppføring";
                this.mainDatabaseTable[7].ShowName = "Kredittfakturaoppføring";
                this.mainDatabaseTable[8].ShowName = "Kredittfakturaoppføring";
                this.mainDatabaseTable[10].ShowName = "Klientgruppe";
                this.mainDatabaseTable[11].ShowName = "Kundegruppereferanse";
                this.mainDatabaseTable[12].ShowName = "Kundetransaksjon";
                this.mainDatabaseTable[14].ShowName = "Avtaledokumentreferanse";
                this.mainDatabaseTable[16].ShowName = "Oppsigelsebekreftelsereferanse";
                this.mainDatabaseTable[18].ShowName = "Fakturaoppføring";
                this.mainDatabaseTable[19].ShowName = "Filbane";
                this.mainDatabaseTable[20].ShowName = "Logg";
                this.mainDatabaseTable[21].ShowName = "Saksnotat";
                this.mainDatabaseTable[23].ShowName = "OCR-profil";
                this.mainDatabaseTable[24].ShowName = "OCR-profilreferanse";
                this.mainDatabaseTable[25].ShowName = "OCR-profilreferanse";
                this.mainDatabaseTable[31].ShowName = "Søkprofil";
                this.mainDatabaseTable[32].ShowName = "Søkeresultater";
                this.mainDatabaseTable[33].ShowName = "Fakturaoppføring";
                this.mainDatabaseTable[34].ShowName = "Databaselogg";
                this.mainDatabaseTable[35].ShowName = "Leverandør";
                this.mainDatabaseTable[41].ShowName = "MVA";
                this.mainDatabaseTable[43].ShowName = "Bokføringskonto";
                this.mainDatabaseTable[44].ShowName = "Verifikasjonsreferanse";
                this.mainDatabaseTable[45].ShowName = "Verifikasjonsmal";
                this.mainDatabaseTable[46].ShowName = "Verifikasjonsmalreferanse";
            }
            else if (selectedLanguage == "de")
            {
                this.mainDatabaseTable[0].ShowName = "Kontraktselement";
                this.mainDatabaseTable[3].ShowName = "Kampagne";
                this.mainDatabaseTable[5].ShowName = "Kreditfakturaelement";
                this.mainDatabaseTable[7].ShowName = "Kreditfakturaelement";
                this.mainDatabaseTable[8].ShowName = "Kreditfakturaelement";
                this.mainDatabaseTable[10].ShowName = "Kundegruppe";
                this.mainDatabaseTable[11].ShowName = "Kundegruppereferance";
                this.mainDatabaseTable[12].ShowName = "Kundetransaktion";
                this.mainDatabaseTable[14].ShowName = "Avtaledokumentreference";
                this.mainDatabaseTable[16].ShowName = "Opsigelsebekræftelsereference";
                this.mainDatabaseTable[18].ShowName = "Fakturaelement";
                this.mainDatabaseTable[19].ShowName = "Filsti";
                this.mainDatabaseTable[20].ShowName = "Log";
                this.mainDatabaseTable[21].ShowName = "Sag note";
                this.mainDatabaseTable[23].ShowName = "OCR-profil";
                this.mainDatabaseTable[24].ShowName = "OCR-profilreference";
                this.mainDatabaseTable[25].ShowName = "OCR-profilreference";
                this.mainDatabaseTable[31].ShowName = "Søgeprofil";
                this.mainDatabaseTable[32].ShowName = "Søgeresultater";
                this.mainDatabaseTable[33].ShowName = "Fakturaelement";
                this.mainDatabaseTable[34].ShowName = "Databaselog";
                this.mainDatabaseTable[35].ShowName = "Leverandør";
                this.mainDatabaseTable[41].ShowName = "Moms";
                this.mainDatabaseTable[43].ShowName = "Konto";
                this.mainDatabaseTable[44].ShowName = "Verifikationsreference";
                this.mainDatabaseTable[45].ShowName = "Verifikationsskabelon";
                this.mainDatabaseTable[46].ShowName = "Verifikationsskabelonreference";
            }
            else if (selectedLanguage == "fi")
            {
                this.mainDatabaseTable[0].ShowName = "Sopimusosa";
                this.mainDatabaseTable[3].ShowName = "Kampanja";
                this.mainDatabaseTable[5].ShowName = "Luotto laskuerä";
                this.mainDatabaseTable[7].ShowName = "Luotto laskuerä";
                this.mainDatabaseTable[8].ShowName = "Luotto laskuerä";
                this.mainDatabaseTable[10].ShowName = "Asiakasryhmä";
                this.mainDatabaseTable[11].ShowName = "Asiakasryhmän kohde";
                this.mainDatabaseTable[12].ShowName = "Asiakkaan tapahtuma";
                this.mainDatabaseTable[14].ShowName = "Sopimusasiakirjan kohde";
                this.mainDatabaseTable[16].ShowName = "Lopetusasiakirjan kohde";
                this.mainDatabaseTable[18].ShowName = "Laskuosa";
                this.mainDatabaseTable[19].ShowName = "Tiedostopolku";
                this.mainDatabaseTable[20].ShowName = "Kirjaudu";
                this.mainDatabaseTable[21].ShowName = "Lipputiedot";
                this.mainDatabaseTable[23].ShowName = "OCR-profiili";
                this.mainDatabaseTable[24].ShowName = "OCR-profiilin kohde";
                this.mainDatabaseTable[25].ShowName = "OCR-profiilin kohde";
                this.mainDatabaseTable[31].ShowName = "Etsi profiili";
                this.mainDatabaseTable[32].ShowName = "Hakutulokset";
                this.mainDatabaseTable[33].ShowName = "Laskun kohde";
                this.mainDatabaseTable[34].ShowName = "Tietokantalogi";
                this.mainDatabaseTable[35].ShowName = "Toimittaja";
                this.mainDatabaseTable[41].ShowName = "ALV";
                this.mainDatabaseTable[43].ShowName = "Tili";
                this.mainDatabaseTable[44].ShowName = "Vahvistuskoodi";
                this.mainDatabaseTable[45].ShowName = "Vertailumalli";
                this.mainDatabaseTable[46].ShowName = "Vertailumallin kohde";
            }
            else
            {
                this.mainDatabaseTable[0].ShowName = "Avtalspost";
                this.mainDatabaseTable[3].ShowName = "Kampanj";
                this.mainDatabaseTable[5].ShowName = "Kreditfakturapost";
                this.mainDatabaseTable[7].ShowName = "Kreditfakturapost";
                this.mainDatabaseTable[8].ShowName = "Kreditfakturapost";
                this.mainDatabaseTable[10].ShowName = "Kundgrupp";
                this.mainDatabaseTable[11].ShowName = "Kundgruppspost";
                this.mainDatabaseTable[12].ShowName = "Kundtransaktion";
                this.mainDatabaseTable[14].ShowName = "Avtalsdokumentspost";
                this.mainDatabaseTable[16].ShowName = "Uppsägningsbekräftelsespost";
                this.mainDatabaseTable[18].ShowName = "Fakturapost";
                this.mainDatabaseTable[19].ShowName = "Fillänk";
                this.mainDatabaseTable[20].ShowName = "Logg";
                this.mainDatabaseTable[21].ShowName = "Ärendenotering";
                this.mainDatabaseTable[23].ShowName = "OCR Profil";
                this.mainDatabaseTable[24].ShowName = "OCR Profilspost";
                this.mainDatabaseTable[25].ShowName = "OCR Profilspost";
                this.mainDatabaseTable[31].ShowName = "Sökprofil";
                this.mainDatabaseTable[32].ShowName = "Sökresultat";
                this.mainDatabaseTable[33].ShowName = "Fakturapost";
                this.mainDatabaseTable[34].ShowName = "Databaslogg";
                this.mainDatabaseTable[35].ShowName = "Leverantör";
                this.mainDatabaseTable[41].ShowName = "Moms";
                this.mainDatabaseTable[43].ShowName = "Bokföringskonto";
                this.mainDatabaseTable[44].ShowName = "Verifikationspost";
                this.mainDatabaseTable[45].ShowName = "Verifikationsmall";
                this.mainDatabaseTable[46].ShowName = "Verifikationsmallspost";
            }
        }
    }
}
