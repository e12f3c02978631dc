/*
 * Sets every shared field of the ServerSelection form to its starting value in one pass. This
 * covers program identity, folder paths built from mainDirectory, retry limits, text colours,
 * connection and TCP defaults, blank file names and PDF properties, the current culture's decimal
 * symbol, and the UI texts for the selected language. It then builds a 49-entry array that pairs
 * each database table name with a display name in that language. The steps depend on their order:
 * mainDirectory must already hold a path ending in a backslash, and display names are copied from
 * the language texts only after those texts are filled.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Media;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Ekonomi {
    public partial class ServerSelection : Form {
	#region ***** Eksport av variabler *****

        /// <summary>
        /// Writes starting values into the form's fields and returns nothing; the only inputs it
        /// reads are mainDirectory, the current culture, the Environment properties and
        /// GetSelectedLanguage. Call it before any code that reads these fields, since paths, texts
        /// and the table array are not ready until it finishes. Calling it again resets every field
        /// it touches, including counters such as connectionAttempt, and creates a new ToolTip and
        /// a new table array.
        /// </summary>
        private void DeclareCommonParameters() {
            // Setter programvariabler
            thisProgramName = "EconExact";
            // The name and version are plain literals, so they take effect on every call; nothing
            // here reads them back from a file or the database.
            thisProgramVersion = "1.2.5.6";
            try {
                // Convert.ToInt32 on int literals returns the same numbers, so this is an ordinary
                // DateTime constructor call. That constructor throws ArgumentOutOfRangeException
                // when the year, month and day do not form a real calendar date. Any exception
                // lands in the catch below rather than stopping the rest of the initialisation.
                thisProgramVersionDate = new DateTime(Convert.ToInt32(2021), Convert.ToInt32(3), Convert.ToInt32(12));
            } catch (Exception) {
                // DateTime.Now is read at the moment of the failure. The fallback date therefore
                // moves with the clock, but it always lies ten years in the past.
                thisProgramVersionDate = DateTime.Now.AddYears(-10);    // Dersom versjonsdatoen er "ugyldig" skal den på ingen måte vise som en versjonsoppdatering.
            }
            // Assigned unconditionally; any difference between release and non-release behaviour
            // is decided by code that reads this flag.
            releaseVersion = true;

            // Setter programnøkkel som benyttes i de forskjellige klassene.
            serverKey = "SERVER_KEY_PLACEHOLDER";
            // serverKey and serverPipe are fixed literals that are reassigned on every call.
            // userDefinedServerKey, by contrast, starts empty, so any user-supplied key must be
            // set after this method runs.
            serverPipe = "EconExact1";
            userDefinedServerKey = "";

            // Settter programmapper
            formDirectory = mainDirectory + @"Form\";           // Mappe for formatoppsett
            // Each folder is built by plain string concatenation, so mainDirectory must end with a
            // backslash. For example, a mainDirectory of "Eko\" gives formDirectory "Eko\Form\"
            // and tempDirectory "Eko\Temp\", but "Eko" without the backslash would give
            // "EkoForm\". Every folder here also ends with a backslash, so file names can be
            // appended the same way. Nothing here checks or creates the folders on disk.
            tempDirectory = mainDirectory + @"Temp\";           // Mappe for midlertidige filer
            serverDirectory = mainDirectory + @"Server\";       // Mappe for serverfiler
            binDirectory = mainDirectory + @"BIN\";             // Mappe for programbibliotek
            resourcesDirectory = mainDirectory + @"Resources\"; // Mappe for programressurser
            exeDirectory = mainDirectory + @"EXE\";             // Mappe for utførbare filer
            databaseDirectory = mainDirectory + @"Databases\";  // Mappe for databaser
            backupDirectory = mainDirectory + @"Backups\";      // Mappe for sikkerhetskopier
            templateDirectory = mainDirectory + @"Templates\";  // Mappe for maler
            webDirectory = mainDirectory + @"COM\";             // Mappe for COM / Nettinformasjon

            // Antall forsøk ved lagring og lasting av data.
            maxLoadAttempts = 3;
            // Load and save share the same limit of three tries. timeBetweenSaveLoad holds the
            // value 500 that goes with them; its unit is set by the code that waits on it.
            maxSaveAttempts = 3;
            timeBetweenSaveLoad = 500;

            // Setter farge for endret tekst
            colorChangedText = Color.DarkGreen;
            // Three distinct colours let an edited field show its state: changed but not stored,
            // stored, or rejected. The code that sets a control's colour picks one of these fields
            // instead of naming a colour directly.
            colorSavedText = Color.Black;
            colorInvalidText = Color.DarkRed;

            // For bytte av tilknytningen til en annen database (Ikke internt bytte)
            boolLocalServer = false;
            // These values describe a connection to another database. They start empty and false,
            // so code that checks them sees "no external connection chosen" until something
            // assigns a server, connection name and user.
            currentServer = "";
            currentConnectionName = "";
            currentUserName = "";
            currentUserPassword = "";

            // For TCP-tilkobling
            boolTcpClient = false;
            // A port of 0 and an empty address stand for "no TCP endpoint set"; boolTcpClient
            // stays false until another part of the form switches to a TCP connection.
            currentTcpIPAdress = "";
            currentTcpPort = 0;

            // Generelle toolTips
            toolTipListView = new ToolTip();

            // Sql historikk i tekstformat.
            strHistorySqlQuery = "";

            // Nummer som forteller hvor mange tilkoblingsforsøk som er foretatt mot databasene.
            // Vi har valgt å ha maks 6 forsøk totalt.
            connectionAttempt = 0;
            // The counter restarts at zero on every call to this method, so re-running the
            // initialisation also clears any earlier failed connection attempts against the limit
            // of six.
            maxConnectionAttempt = 6;

            // Brukes for å sette opp filsøkebanen i InputFileSettings og vise riktig informasjon i menyen
            useAdvancedFileSettings = false;

            // Statiske variabler brukt i prosjektet
            fileNameFileSettings = "";
            // Both file names start empty; code that loads settings or users must fill them before
            // use, since an empty name does not point to any file.
            fileNameFileUsers = "";


            // **************************************************************** //
            //                     Passordbeskyttdel av PDF                     //
            // **************************************************************** //
            // Variabler for å sette passord i pdfbiblioteket
            pdfUserPassword = "";       // Brukes ved lesing av dokumentet
            // Both PDF passwords start empty; whether an empty password means "no protection" is
            // decided by the PDF code that reads them.
            pdfOwnerPassword = "";      // Brukes ved overstyr de forskjellige rettighetene til dokumentet som f eks print, endring, kopi etc.

            // Informasjon som man setter i PDFfilens egenskaper.
            pdfTitle = "";
            // The four document properties start empty, so a PDF created before any of them is set
            // carries blank title, author, subject and keywords.
            pdfAuthor = "";
            pdfSubject = "";
            pdfKeywords = "";


            // **************************************************************** //
            //                     Tilkoblingsinformasjon                       //
            // **************************************************************** //
            localIpAddress = "";
            // Machine name and user name are read from the process environment at the moment this
            // runs. The local IP address above is left empty and must be looked up separately.
            localMachineName = Environment.MachineName;
            localUserName = Environment.UserName;


            // Values formatted for SQL use the invariant culture, so they do not follow the user's
            // regional settings. For example, 1.2 formats as "1.2" even when the UI culture writes
            // it as "1,2", which keeps decimal numbers in queries in one form.
            cultureSql = System.Globalization.CultureInfo.InvariantCulture;


            // Bestemmer decimalsymbol
            strDecimal = "";    // Tom dersom ingen av tegnene finnes
            // Convert.ToString(double) formats with the current culture, so the decimal symbol can
            // be read off a known value. Under a culture that writes "1,2" the first test sets
            // ",". Under one that writes "1.2" the second test sets ".". If the text held neither
            // character, strDecimal would stay empty.
            string strTempDec = Convert.ToString(1.2);
            if (strTempDec.Contains(",")) {     // Hvis dette er inneholdt så er vi inne i språk som kjører med komma
                strDecimal = ",";
            }
            // This test runs after the comma test and is not an else branch, so if a culture's
            // text ever contained both characters, "." would win.
            if (strTempDec.Contains(".")) {     // Hvis dette er inneholdt så er vi inne i språk som kjører med punktum
                strDecimal = ".";
            }

            // Henter valgt programspråk
            selectedLanguage = GetSelectedLanguage();


            // Filnavn for filer som skal skrives
            saveFileNameBill = "";
            // Name and path fields for invoices, reminders and credit invoices start empty in
            // pairs; whatever writes these documents fills both halves before building a full
            // path.
            saveFileNameBillRemind = "";
            saveFileNameCreditBill = "";
            saveFilePathBill = "";
            saveFilePathBillRemind = "";
            saveFilePathCreditBill = "";

            // The same empty name and path pairs for customer, agreement and cancellation
            // documents.
            saveFileNameDocumentCustomer = "";
            saveFileNameDocumentAgreement = "";
            saveFileNameDocumentCancel = "";
            saveFilePathDocumentCustomer = "";
            saveFilePathDocumentAgreement = "";
            saveFilePathDocumentCancel = "";

            // Offers get one name and path pair of their own, reset like the other document kinds.
            saveFileNameOffer = "";
            saveFilePathOffer = "";


            // **************************************************************** //
            //               Andre variabler definert i prosjektet              //
            // **************************************************************** //
            sqlOrderResults = "";


            // **************************************************************** //
            //                      Variabler som leses                         //
            // **************************************************************** //
            emailSmptServer = "";
            // The port is kept as a string, not a number, so it must be converted wherever a
            // numeric port is needed; all mail settings start empty until they are read in.
            emailPort = "";
            emailPickupDirectoryLocation = "";
            emailFileName = "";
            emailUsername = "";
            emailPassword = "";
            cultureName = "";


            // **************************************************************** //
            //                Filbane til forskjellige dokumenter               //
            // **************************************************************** //
            noteFileFolder = "";
            // Both folders start empty, so no note or customer files are located until these are
            // set.
            customerFileFolder = "";


            // **************************************************************** //
            //                   Tekstdokument til utskrift                     //
            // **************************************************************** //
            saveFileNameTextDocument = "";
            // Text-document output starts with no name and no path, like the other document kinds
            // above.
            saveFilePathTextDocument = "";


            // **************************************************************** //
            //         Språkrelaterte standardvariabler som lastes skal sjekkes vha av språk.
            // **************************************************************** //
            strStandard_CustomerName = "";
            // Every language text is first cleared to an empty string. Any field that the language
            // block below does not assign therefore stays empty, rather than keeping text from a
            // previous call.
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


            // Setter språkvariabler
            if (selectedLanguage == "en") {
                // Engelsk
                strStandard_CustomerName = "Customer name";
                // The language blocks are chosen with the string == operator, which is an exact,
                // case-sensitive comparison. Only "en", "no", "de" and "fi" reach their own block.
                // A value such as "EN", "en-US", an empty string or null goes to the final else
                // block.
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

                // Message texts such as this one and the criteria text are stored as separate
                // fragments, so the code that shows a "nothing found" message joins them with
                // other words at run time.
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
                // Texts wrapped in # or dashes are marker entries meant to stand apart from real
                // names in lists. Because they differ between languages, code that recognises them
                // should compare against these fields rather than against fixed literals.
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

            } else if (selectedLanguage == "no") {
                // Norsk
                strStandard_CustomerName = "Kundenavn";
                // Selected only when selectedLanguage is exactly "no". Each language block assigns
                // the same set of text fields, so switching language changes wording but not which
                // fields hold text.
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

            } else if (selectedLanguage == "de") {
                // Tysk
                strStandard_CustomerName = "Kundenavn";
                // Selected only when selectedLanguage is exactly "de"; like the other blocks, it
                // assigns every text field that was cleared above.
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

            } else if (selectedLanguage == "fi") {
                // Finsk
                strStandard_CustomerName = "Asiakkaan nimi";
                // Selected only when selectedLanguage is exactly "fi"; the texts assigned here
                // also feed the table display names further down, through the copies made after
                // this chain.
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


            } else {
                // Svensk
                strStandard_CustomerName = "Kundnamn";
                // Every value not matched above lands here, including an empty or null result from
                // GetSelectedLanguage, so this block is the fallback language of the program.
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


            // Setter databasetabellen som skal sjekkes ved eventuell endring som kan gi "konfliktbrudd".
            mainDatabaseTable = new MainDatabaseTables[49];
            // new MainDatabaseTables[49] holds only null references at first. This loop creates an
            // object for each slot, so the index assignments below can set Name and ShowName
            // without a NullReferenceException. The loop bound is taken from Length, so it follows
            // the array size if 49 is changed.
            int intTemp = 0;
            while (intTemp < mainDatabaseTable.Length) {
                mainDatabaseTable[intTemp] = new MainDatabaseTables();
                ++intTemp;
            }

            // Basert på denne nevnes tabell skal vi finne ut hvem som peker på hvem.
            mainDatabaseTable[0].Name = "AgreementPost";                // Avtaleitem
            // Name holds the fixed table identifier and is the same in every language; only
            // ShowName is translated. Entries 0 to 47 run in alphabetical order of Name, and Offer
            // is appended at 48, outside that order.
            mainDatabaseTable[1].Name = "Bill";                         // Faktura
            mainDatabaseTable[2].Name = "BillRemind";                   // Faktura purring
            mainDatabaseTable[3].Name = "Campaign";                     // Kampanje
            mainDatabaseTable[4].Name = "Company";                      // Firma
            mainDatabaseTable[5].Name = "CreditAgreementPost";          // Kreditfaktura Avtale item
            mainDatabaseTable[6].Name = "CreditBill";                   // Kredittfaktura
            mainDatabaseTable[7].Name = "CreditFeePost";                // Kredittfaktura avgift item
            mainDatabaseTable[8].Name = "CreditServicePost";            // Kredittfaktura tjeneste item
            mainDatabaseTable[9].Name = "Customer";                     // Kunde
            mainDatabaseTable[10].Name = "CustomerGroup";               // Kundegruppe
            mainDatabaseTable[11].Name = "CustomerGroupPost";           // Kundegruppe items
            mainDatabaseTable[12].Name = "CustomerTransaction";         // Kundetransaksjon for å holde kjent for utestående beløp
            mainDatabaseTable[13].Name = "DocumentAgreement";           // Avtaledokument
            mainDatabaseTable[14].Name = "DocumentAgreementPost";       // Avtaledokument Item
            mainDatabaseTable[15].Name = "DocumentCancel";              // Oppsigelsebekreftelse
            mainDatabaseTable[16].Name = "DocumentCancelPost";          // Oppsigelsebekreftelse Items
            mainDatabaseTable[17].Name = "DocumentCustomer";            // Kundedokument
            mainDatabaseTable[18].Name = "FeePost";                     // Avgift item
            mainDatabaseTable[19].Name = "FileLink";                    // Fillenk for alle dokumenter som skrives og dermed må sjekkes
            mainDatabaseTable[20].Name = "Log";                         // Log
            mainDatabaseTable[21].Name = "Note";                        // Saksnotat
            mainDatabaseTable[22].Name = "OCRfile";                     // OCR fil som leses inn
            mainDatabaseTable[23].Name = "OCRProfile";                  // OCR Profil
            mainDatabaseTable[24].Name = "OCRProfileCompany";           // OCR Profilreferanse
            mainDatabaseTable[25].Name = "OCRProfileCurrency";          // OCR Profilreferanse for valuta
            mainDatabaseTable[26].Name = "OrderAgreement";              // Avtaleordre
            mainDatabaseTable[27].Name = "OrderFee";                    // Avgiftsordre
            mainDatabaseTable[28].Name = "OrderService";                // Produktordre
            mainDatabaseTable[29].Name = "OurReference";                // Vår referanse
            mainDatabaseTable[30].Name = "Payment";                     // Innbetaling
            mainDatabaseTable[31].Name = "SearchOrderAgreement";        // Søk avtaleordre
            mainDatabaseTable[32].Name = "SearchOrderAgreementResult";  // Søkeresultat Avtaleordre
            mainDatabaseTable[33].Name = "ServicePost";                 // Produkt item
            mainDatabaseTable[34].Name = "SqlTransactionLog";           // SQl logging
            mainDatabaseTable[35].Name = "Supplier";                    // Leverandør
            mainDatabaseTable[36].Name = "TableNote";                   // Notat i tabellen
            mainDatabaseTable[37].Name = "TemplateAgreement";           // Avtalmal
            mainDatabaseTable[38].Name = "TemplateFee";                 // Avgiftmal
            mainDatabaseTable[39].Name = "TemplateService";             // Produktmal
            mainDatabaseTable[40].Name = "Ticket";                      // Sak
            mainDatabaseTable[41].Name = "Vat";                         // Mva
            mainDatabaseTable[42].Name = "Verification";                // Verifikasjon
            mainDatabaseTable[43].Name = "VerificationAccount";         // Bokføringskonto
            mainDatabaseTable[44].Name = "VerificationPost";            // Verifikasjonitem
            mainDatabaseTable[45].Name = "VerificationTemplate";        // Bilagsmal
            mainDatabaseTable[46].Name = "VerificationTemplatePost";    // Bilagsmal Items
            mainDatabaseTable[47].Name = "YourReference";               // Deres referanse
            // Adding a table means raising the array size, adding its Name here, and giving it a
            // ShowName below, either by a copied text or in every language block. An entry left
            // without a ShowName keeps whatever the MainDatabaseTables constructor sets.
            mainDatabaseTable[48].Name = "Offer";                       // Tilbud


            // Visningsnavn som hentes fra de språkrelaterte standardvariablene
            mainDatabaseTable[1].ShowName = strStandard_Bill;                   // Faktura
            mainDatabaseTable[2].ShowName = strStandard_BillRemind;             // Faktura purring
            mainDatabaseTable[4].ShowName = strStandard_Company;                // Firma
            mainDatabaseTable[6].ShowName = strStandard_CreditBill;             // Kredittfaktura
            mainDatabaseTable[9].ShowName = strStandard_Customer;               // Kunde
            mainDatabaseTable[13].ShowName = strStandard_DocumentAgreement;     // Avtaledokument
            mainDatabaseTable[15].ShowName = strStandard_DocumentCancel;        // Oppsigelsebekreftelse
            mainDatabaseTable[17].ShowName = strStandard_DocumentCustomer;      // Kundedokument
            mainDatabaseTable[22].ShowName = strStandard_OCRfile;               // OCR fil som leses inn
            mainDatabaseTable[26].ShowName = strStandard_OrderAgreement;        // Avtaleordre
            mainDatabaseTable[27].ShowName = strStandard_OrderFee;              // Avgiftsordre
            mainDatabaseTable[28].ShowName = strStandard_OrderService;          // Produktordre
            mainDatabaseTable[29].ShowName = strStandard_OurReference;          // Vår referanse
            mainDatabaseTable[30].ShowName = strStandard_Payment;               // Innbetaling
            mainDatabaseTable[36].ShowName = strStandard_TableNote;             // Notat i tabell
            mainDatabaseTable[37].ShowName = strStandard_TemplateAgreement;     // Avtalmal
            mainDatabaseTable[38].ShowName = strStandard_TemplateFee;           // Avgiftmal
            mainDatabaseTable[39].ShowName = strStandard_TemplateService;       // Produktmal
            mainDatabaseTable[40].ShowName = strStandard_Ticket;                // Sak
            mainDatabaseTable[42].ShowName = strStandard_Verification;          // Verifikasjon
            mainDatabaseTable[47].ShowName = strStandard_YourReference;         // Deres referanse
            mainDatabaseTable[48].ShowName = strStandard_Offer;                 // Tilbud



            // Hvis språket er "en" engelsk, kjør dette programmet
            if (selectedLanguage == "en") {
                // The language chain uses the same exact-match rule as the text chain above, so
                // both chains always pick the same language. Each branch sets the same 27 indices:
                // 0, 3, 5, 7, 8, 10-12, 14, 16, 18-21, 23-25, 31-35, 41 and 43-46.
                mainDatabaseTable[0].ShowName = "Contract item";                    // Avtaleitem
                mainDatabaseTable[3].ShowName = "Campaign";                         // Kampanje
                mainDatabaseTable[5].ShowName = "Credit invoice item";              // Kreditfaktura Avtale item
                // Entries 5, 7 and 8 are different credit-invoice item tables but share one
                // display name. A user therefore cannot tell them apart by ShowName, though Name
                // still differs.
                mainDatabaseTable[7].ShowName = "Credit invoice item";              // Kredittfaktura avgift item
                mainDatabaseTable[8].ShowName = "Credit invoice item";              // Kredittfaktura tjeneste item
                mainDatabaseTable[10].ShowName = "Customer group";                  // Kundegruppe
                mainDatabaseTable[11].ShowName = "Customer group item";             // Kundegruppe items
                mainDatabaseTable[12].ShowName = "Customer transaction";            // Kundetransaksjon for å holde kjent for utestående beløp
                mainDatabaseTable[14].ShowName = "Contract document item";          // Avtaledokument Item
                mainDatabaseTable[16].ShowName = "Termination document item";       // Oppsigelsebekreftelse Items
                // Entries 18 and 33 also share a display name even though their Names differ, so
                // any lookup that has to tell tables apart must use Name.
                mainDatabaseTable[18].ShowName = "Invoice item";                    // Avgift item
                mainDatabaseTable[19].ShowName = "File path";                       // Fillenk for alle dokumenter som skrives og dermed må sjekkes
                mainDatabaseTable[20].ShowName = "Log";                             // Log
                mainDatabaseTable[21].ShowName = "Ticket note";                     // Saksnotat
                mainDatabaseTable[23].ShowName = "OCR profile";                     // OCR Profil
                mainDatabaseTable[24].ShowName = "OCR profile item";                // OCR Profilreferanse
                mainDatabaseTable[25].ShowName = "OCR Profile item";                // OCR Profilreferanse for valuta
                mainDatabaseTable[31].ShowName = "Search profile";                  // Søk avtaleordre
                mainDatabaseTable[32].ShowName = "Search results";                  // Søkeresultat Avtaleordre
                mainDatabaseTable[33].ShowName = "Invoice item";                    // Produkt item
                mainDatabaseTable[34].ShowName = "Database log";                    // SQl logging
                mainDatabaseTable[35].ShowName = "Supplier";                        // Leverandør
                mainDatabaseTable[41].ShowName = "VAT";                             // Mva
                mainDatabaseTable[43].ShowName = "Account";                         // Bokføringskonto
                mainDatabaseTable[44].ShowName = "Verification item";               // Verifikasjonitem
                mainDatabaseTable[45].ShowName = "Verification template";           // Bilagsmal
                mainDatabaseTable[46].ShowName = "Verification template item";      // Bilagsmal Items
            }


            // Hvis språket er "no" norsk, kjør dette programmet
            else if (selectedLanguage == "no") {
                // Same 27 indices as the English branch. Display names are literals here, not
                // taken from the strStandard fields, so these texts have to be changed here rather
                // than in the language text blocks.
                mainDatabaseTable[0].ShowName = "Avtaleoppføring";                  // Avtaleitem
                mainDatabaseTable[3].ShowName = "Kampanje";                         // Kampanje
                mainDatabaseTable[5].ShowName = "Kredittfakturaoppføring";          // Kreditfaktura Avtale item
                mainDatabaseTable[7].ShowName = "Kredittfakturaoppføring";          // Kredittfaktura avgift item
                mainDatabaseTable[8].ShowName = "Kredittfakturaoppføring";          // Kredittfaktura tjeneste item
                mainDatabaseTable[10].ShowName = "Klientgruppe";                    // Kundegruppe
                mainDatabaseTable[11].ShowName = "Kundegruppereferanse";            // Kundegruppe items
                mainDatabaseTable[12].ShowName = "Kundetransaksjon";                // Kundetransaksjon for å holde kjent for utestående beløp
                mainDatabaseTable[14].ShowName = "Avtaledokumentreferanse";         // Avtaledokument Item
                mainDatabaseTable[16].ShowName = "Oppsigelsebekreftelsereferanse";  // Oppsigelsebekreftelse Items
                mainDatabaseTable[18].ShowName = "Fakturaoppføring";                // Avgift item
                mainDatabaseTable[19].ShowName = "Filbane";                         // Fillenk for alle dokumenter som skrives og dermed må sjekkes
                mainDatabaseTable[20].ShowName = "Logg";                            // Log
                mainDatabaseTable[21].ShowName = "Saksnotat";                       // Saksnotat
                mainDatabaseTable[23].ShowName = "OCR-profil";                      // OCR Profil
                mainDatabaseTable[24].ShowName = "OCR-profilreferanse";             // OCR Profilreferanse
                mainDatabaseTable[25].ShowName = "OCR-profilreferanse";             // OCR Profilreferanse for valuta
                mainDatabaseTable[31].ShowName = "Søkprofil";                       // Søk avtaleordre
                mainDatabaseTable[32].ShowName = "Søkeresultater";                  // Søkeresultat Avtaleordre
                mainDatabaseTable[33].ShowName = "Fakturaoppføring";                // Produkt item
                mainDatabaseTable[34].ShowName = "Databaselogg";                    // SQl logging
                mainDatabaseTable[35].ShowName = "Leverandør";                      // Leverandør
                mainDatabaseTable[41].ShowName = "MVA";                             // Mva
                mainDatabaseTable[43].ShowName = "Bokføringskonto";                 // Bokføringskonto
                mainDatabaseTable[44].ShowName = "Verifikasjonsreferanse";          // Verifikasjonitem
                mainDatabaseTable[45].ShowName = "Verifikasjonsmal";                // Bilagsmal
                mainDatabaseTable[46].ShowName = "Verifikasjonsmalreferanse";       // Bilagsmal Items
            }

            // Hvis språket er "de", kjør dette programmet
            else if (selectedLanguage == "de") {
                // Same 27 indices and the same rule: the entries copied from strStandard earlier
                // are not touched here.
                mainDatabaseTable[0].ShowName = "Kontraktselement";                  // Avtaleitem
                mainDatabaseTable[3].ShowName = "Kampagne";                          // Kampanje
                mainDatabaseTable[5].ShowName = "Kreditfakturaelement";              // Kreditfaktura Avtale item
                mainDatabaseTable[7].ShowName = "Kreditfakturaelement";              // Kredittfaktura avgift item
                mainDatabaseTable[8].ShowName = "Kreditfakturaelement";              // Kredittfaktura tjeneste item
                mainDatabaseTable[10].ShowName = "Kundegruppe";                      // Kundegruppe
                mainDatabaseTable[11].ShowName = "Kundegruppereferance";             // Kundegruppe items
                mainDatabaseTable[12].ShowName = "Kundetransaktion";                 // Kundetransaksjon for å holde kjent for utestående beløp
                mainDatabaseTable[14].ShowName = "Avtaledokumentreference";          // Avtaledokument Item
                mainDatabaseTable[16].ShowName = "Opsigelsebekræftelsereference";    // Oppsigelsebekreftelse Items
                mainDatabaseTable[18].ShowName = "Fakturaelement";                   // Avgift item
                mainDatabaseTable[19].ShowName = "Filsti";                           // Fillenk for alle dokumenter som skrives og dermed må sjekkes
                mainDatabaseTable[20].ShowName = "Log";                              // Log
                mainDatabaseTable[21].ShowName = "Sag note";                         // Saksnotat
                mainDatabaseTable[23].ShowName = "OCR-profil";                       // OCR Profil
                mainDatabaseTable[24].ShowName = "OCR-profilreference";              // OCR Profilreferanse
                mainDatabaseTable[25].ShowName = "OCR-profilreference";              // OCR Profilreferanse for valuta
                mainDatabaseTable[31].ShowName = "Søgeprofil";                       // Søk avtaleordre
                mainDatabaseTable[32].ShowName = "Søgeresultater";                   // Søkeresultat Avtaleordre
                mainDatabaseTable[33].ShowName = "Fakturaelement";                   // Produkt item
                mainDatabaseTable[34].ShowName = "Databaselog";                      // SQl logging
                mainDatabaseTable[35].ShowName = "Leverandør";                       // Leverandør
                mainDatabaseTable[41].ShowName = "Moms";                             // Mva
                mainDatabaseTable[43].ShowName = "Konto";                            // Bokføringskonto
                mainDatabaseTable[44].ShowName = "Verifikationsreference";           // Verifikasjonitem
                mainDatabaseTable[45].ShowName = "Verifikationsskabelon";            // Bilagsmal
                mainDatabaseTable[46].ShowName = "Verifikationsskabelonreference";   // Bilagsmal Items
            }


            // Hvis språket er "fi" finsk, kjør dette programmet
            else if (selectedLanguage == "fi") {
                // Same 27 indices as every other branch. Together with the 22 copied names, this
                // completes all 49 entries when the language is "fi".
                mainDatabaseTable[0].ShowName = "Sopimusosa";                        // Avtaleitem
                mainDatabaseTable[3].ShowName = "Kampanja";                          // Kampanje
                mainDatabaseTable[5].ShowName = "Luotto laskuerä";                   // Kreditfaktura Avtale item
                mainDatabaseTable[7].ShowName = "Luotto laskuerä";                   // Kredittfaktura avgift item
                mainDatabaseTable[8].ShowName = "Luotto laskuerä";                   // Kredittfaktura tjeneste item
                mainDatabaseTable[10].ShowName = "Asiakasryhmä";                     // Kundegruppe
                mainDatabaseTable[11].ShowName = "Asiakasryhmän kohde";              // Kundegruppe items
                mainDatabaseTable[12].ShowName = "Asiakkaan tapahtuma";              // Kundetransaksjon for å holde kjent for utestående beløp
                mainDatabaseTable[14].ShowName = "Sopimusasiakirjan kohde";          // Avtaledokument Item
                mainDatabaseTable[16].ShowName = "Lopetusasiakirjan kohde";          // Oppsigelsebekreftelse Items
                mainDatabaseTable[18].ShowName = "Laskuosa";                         // Avgift item
                mainDatabaseTable[19].ShowName = "Tiedostopolku";                    // Fillenk for alle dokumenter som skrives og dermed må sjekkes
                mainDatabaseTable[20].ShowName = "Kirjaudu";                         // Log
                mainDatabaseTable[21].ShowName = "Lipputiedot";                      // Saksnotat
                mainDatabaseTable[23].ShowName = "OCR-profiili";                     // OCR Profil
                mainDatabaseTable[24].ShowName = "OCR-profiilin kohde";              // OCR Profilreferanse
                mainDatabaseTable[25].ShowName = "OCR-profiilin kohde";              // OCR Profilreferanse for valuta
                mainDatabaseTable[31].ShowName = "Etsi profiili";                    // Søk avtaleordre
                mainDatabaseTable[32].ShowName = "Hakutulokset";                     // Søkeresultat Avtaleordre
                mainDatabaseTable[33].ShowName = "Laskun kohde";                     // Produkt item
                mainDatabaseTable[34].ShowName = "Tietokantalogi";                   // SQl logging
                mainDatabaseTable[35].ShowName = "Toimittaja";                       // Leverandør
                mainDatabaseTable[41].ShowName = "ALV";                              // Mva
                mainDatabaseTable[43].ShowName = "Tili";                             // Bokføringskonto
                mainDatabaseTable[44].ShowName = "Vahvistuskoodi";                   // Verifikasjonitem
                mainDatabaseTable[45].ShowName = "Vertailumalli";                    // Bilagsmal
                mainDatabaseTable[46].ShowName = "Vertailumallin kohde";             // Bilagsmal Items
            }


            // Ellers svensk (når et språk ikke er valgt, defineres det som svensk)
            else {
                // Runs for any language value not matched above, which matches the fallback of the
                // text chain. So when no language matches, the texts and the display names fall
                // back to the same branch together.
                mainDatabaseTable[0].ShowName = "Avtalspost";                        // Avtaleitem
                mainDatabaseTable[3].ShowName = "Kampanj";                           // Kampanje
                mainDatabaseTable[5].ShowName = "Kreditfakturapost";                 // Kreditfaktura Avtale item
                mainDatabaseTable[7].ShowName = "Kreditfakturapost";                 // Kredittfaktura avgift item
                mainDatabaseTable[8].ShowName = "Kreditfakturapost";                 // Kredittfaktura tjeneste item
                mainDatabaseTable[10].ShowName = "Kundgrupp";                        // Kundegruppe
                mainDatabaseTable[11].ShowName = "Kundgruppspost";                   // Kundegruppe items
                mainDatabaseTable[12].ShowName = "Kundtransaktion";                  // Kundetransaksjon for å holde kjent for utestående beløp
                mainDatabaseTable[14].ShowName = "Avtalsdokumentspost";              // Avtaledokument Item
                mainDatabaseTable[16].ShowName = "Uppsägningsbekräftelsespost";      // Oppsigelsebekreftelse Items
                mainDatabaseTable[18].ShowName = "Fakturapost";                      // Avgift item
                mainDatabaseTable[19].ShowName = "Fillänk";                          // Fillenk for alle dokumenter som skrives og dermed må sjekkes
                mainDatabaseTable[20].ShowName = "Logg";                             // Log
                mainDatabaseTable[21].ShowName = "Ärendenotering";                   // Saksnotat
                mainDatabaseTable[23].ShowName = "OCR Profil";                       // OCR Profil
                mainDatabaseTable[24].ShowName = "OCR Profilspost";                  // OCR Profilreferanse
                mainDatabaseTable[25].ShowName = "OCR Profilspost";                  // OCR Profilreferanse for valuta
                mainDatabaseTable[31].ShowName = "Sökprofil";                        // Søk avtaleordre
                mainDatabaseTable[32].ShowName = "Sökresultat";                      // Søkeresultat Avtaleordre
                mainDatabaseTable[33].ShowName = "Fakturapost";                      // Produkt item
                mainDatabaseTable[34].ShowName = "Databaslogg";                      // SQl logging
                mainDatabaseTable[35].ShowName = "Leverantör";                       // Leverandør
                mainDatabaseTable[41].ShowName = "Moms";                             // Mva
                mainDatabaseTable[43].ShowName = "Bokföringskonto";                  // Bokføringskonto
                mainDatabaseTable[44].ShowName = "Verifikationspost";                // Verifikasjonitem
                mainDatabaseTable[45].ShowName = "Verifikationsmall";                // Bilagsmal
                mainDatabaseTable[46].ShowName = "Verifikationsmallspost";           // Bilagsmal Items
            }
        }
        #endregion
    }
}
