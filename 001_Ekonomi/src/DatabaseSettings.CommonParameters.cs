/*
 * Fills the form's shared settings in one pass: program identity, server and connection defaults,
 * working folders built from mainDirectory, retry limits, edit-state colours, the decimal
 * separator of the current culture, and a large set of user-facing texts chosen by the language
 * code from GetSelectedLanguage. It then builds the 49-entry mainDatabaseTable array, pairing each
 * fixed table Name with a localized ShowName. mainDirectory must already hold its final value,
 * ending in a backslash, because every folder is derived from it by plain concatenation. Inside
 * the method the texts must be chosen before the table display names are copied from them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace Ekonomi
{
    public partial class DatabaseSettings : Form
    {
        /// <summary>
        /// Assigns every field it touches rather than filling only unset ones. Calling it again
        /// resets connection state and attempt counters, clears save paths, PDF and email settings,
        /// creates a new ToolTip and rebuilds the whole table array, so any value loaded into these
        /// fields before the call is overwritten.
        /// </summary>
        private void DeclareCommonParameters()
        {
            thisProgramName = "EconExact";
            thisProgramVersion = "1.2.5.6";

            // The version date is built from fixed year, month and day numbers. If the DateTime
            // constructor throws for an out-of-range combination, the catch substitutes a date ten
            // years before the current time, so thisProgramVersionDate always ends up with a value
            // and the method carries on.
            try
            {
                thisProgramVersionDate = new DateTime(Convert.ToInt32(2021), Convert.ToInt32(3), Convert.ToInt32(12));
            }
            catch (Exception)
            {
                thisProgramVersionDate = DateTime.Now.AddYears(-10);
            }

            releaseVersion = true;

            //Global Server variables
            serverKey = "SERVER_KEY_PLACEHOLDER";
            // The pipe name is a fixed value, unlike userDefinedServerKey just below, which starts
            // empty on every call.
            serverPipe = "EconExact1";

            userDefinedServerKey = "";

            //Global program variables
            formDirectory = mainDirectory + "Form\\";
            // Each folder is mainDirectory, a folder name and a trailing backslash, so a file name
            // can be appended directly. With mainDirectory set to C:\App\, tempDirectory becomes
            // C:\App\Temp\ and a file lands at C:\App\Temp\name. If mainDirectory has no trailing
            // separator, the names run together, giving C:\AppTemp\.
            tempDirectory = mainDirectory + "Temp\\";
            serverDirectory = mainDirectory + "Server\\";
            binDirectory = mainDirectory + "BIN\\";
            resourcesDirectory = mainDirectory + "Resources\\";
            exeDirectory = mainDirectory + "EXE\\";
            databaseDirectory = mainDirectory + "Databases\\";
            backupDirectory = mainDirectory + "Backups\\";
            templateDirectory = mainDirectory + "Templates\\";
            webDirectory = mainDirectory + "COM\\";

            // These limits and the pause are only stored here; no loading, saving or retrying
            // happens in this method. timeBetweenSaveLoad is in milliseconds, so the value 500 is
            // half a second.
            maxLoadAttempts = 3; //Maximum number of attempts
            maxSaveAttempts = 3; //Maximum number of attempts
            timeBetweenSaveLoad = 500; //In miliseconds

            //Colors for different action
            colorChangedText = Color.DarkGreen;
            // Three colours mark a field's edit state: dark green after a change, black once the
            // value is saved, and dark red when the value is invalid.
            colorSavedText = Color.Black;
            colorInvalidText = Color.DarkRed;

            // Connection state starts blank: no local server, and empty server, connection, user
            // name and password. Because these are overwritten on every call, running this method
            // after a connection has been chosen wipes that choice.
            boolLocalServer = false;
            currentServer = "";
            currentConnectionName = "";
            currentUserName = "";
            currentUserPassword = "";

            // TCP client mode starts switched off, with an empty address and a port of 0 as the
            // starting value.
            boolTcpClient = false;
            currentTcpIPAdress = "";
            currentTcpPort = 0;

            // A fresh ToolTip object is created each time the method runs and replaces whatever
            // instance the field held before.
            toolTipListView = new ToolTip();
            // The SQL history string is cleared along with the other state.
            strHistorySqlQuery = "";

            // The attempt counter is set back to zero here, so every call starts a new count below
            // the limit of six held in maxConnectionAttempt.
            connectionAttempt = 0;
            maxConnectionAttempt = 6; //Try to connection maximum 6 times

            //Advanced File Settings
            useAdvancedFileSettings = false;
            // Advanced file settings start disabled, with both file name fields empty.
            fileNameFileSettings = "";
            fileNameFileUsers = "";

            //IP adress
            localIpAddress = "";

            // Machine and user names are read from Environment once, when this method runs, and
            // kept in fields; a change to either afterwards is not picked up until the method runs
            // again.
            localMachineName = Environment.MachineName;
            localUserName = Environment.UserName;

            // InvariantCulture formats numbers and dates the same way on every machine, unlike
            // strDecimal below, which follows the regional settings of the current user.
            cultureSql = CultureInfo.InvariantCulture;

            strDecimal = "";
            // strDecimal is found by formatting 1.2 with the current culture through
            // Convert.ToString. A Swedish setup gives "1,2" and yields a comma; an English one
            // gives "1.2" and yields a period. The period test runs second, so it wins if both
            // characters ever appear, and if neither appears the field keeps the empty string set
            // just above.
            if (Convert.ToString(1.2).Contains(",") == true)
            {
                strDecimal = ",";
            }
            if (Convert.ToString(1.2).Contains(".") == true)
            {
                strDecimal = ".";
            }

            // The language code must be read before the text chains below, which compare against
            // it. The comparisons use the string == operator, which is case-sensitive and ordinal,
            // so "EN" would not match "en" and would fall through to the Swedish branch.
            selectedLanguage = GetSelectedLanguage();

            // Save file names and paths for invoices, reminders, credit invoices, documents and
            // offers all start empty; this method chooses none of them.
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

            // PDF passwords and document properties start empty.
            pdfUserPassword = "";
            pdfOwnerPassword = "";
            pdfTitle = "";
            pdfAuthor = "";
            pdfSubject = "";
            pdfKeywords = "";

            // The result ordering string starts empty.
            sqlOrderResults = "";

            // Mail settings start blank; note that the port is held as a string here, not a
            // number.
            emailSmptServer = "";
            emailPort = "";
            emailPickupDirectoryLocation = "";
            emailFileName = "";
            emailUsername = "";
            emailPassword = "";

            // cultureName is a separate string field and starts empty; it is not derived from
            // cultureSql or from the current culture in this method.
            cultureName = "";

            noteFileFolder = "";
            customerFileFolder = "";

            saveFileNameTextDocument = "";
            saveFilePathTextDocument = "";

            // Every text field is set to an empty string before the language chain, so none is
            // left null. A field that a language branch does not assign keeps this empty value and
            // shows blank rather than failing.
            strStandard_CustomerName= "";
            strStandard_CustomerNumber= "";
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

            // Exactly one branch runs. The codes "en", "no", "de" and "fi" each have their own
            // branch, and any other value, including an empty or null code, reaches the final else
            // and gets the Swedish texts. A new language needs a branch here and a matching one in
            // the ShowName chain further down, or the two chains will disagree.
            if (selectedLanguage == "en")
            {
                // Singular and plural forms live in separate fields, such as strStandard_Bill and
                // strStandard_Bills or strStandard_Ticket and strStandard_Tickets, so each branch
                // has to set both.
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
                strStandard_Yes= "Yes";
                strStandard_No= "No";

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

                // The marker text for a new entry differs per language in its dashes as well as
                // its word: "---New---" here, "--Ny--" in Norwegian and Swedish, "---Ny---" in the
                // "de" branch. Compare against the field, not a fixed literal.
                strStandard_NewName = "---New---";
                strStandard_Search = "Search";

                // The hash signs belong to the label itself and the wording changes with the
                // language, so any comparison with this label has to use
                // strStandard_PrimaryConnection.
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
                // Like the new-entry marker, the "none" label uses a different number of dashes in
                // different branches.
                strStandard_None = "--None---";
            }
            else if (selectedLanguage == "no")
            {
                //Norsk
                strStandard_CustomerName = "Kundenavn";
                // Norwegian set, chosen only for the exact code "no".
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
                // Denmark
                strStandard_CustomerName = "Kundenavn";
                // Chosen for the code "de"; the texts assigned in this branch are Danish, so
                // changes to Danish labels belong here.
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
                // Finish
                strStandard_CustomerName = "Asiakkaan nimi";
                // Chosen for the code "fi" and holds the Finnish texts.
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
                //Svensk
                strStandard_CustomerName = "Kundnamn";
                // Besides being the Swedish set, this is the fallback for every code the earlier
                // branches do not match, so these texts appear whenever GetSelectedLanguage
                // returns anything unexpected.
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
                // In Swedish the singular and plural document fields hold the same word, so these
                // pairs cannot be told apart by their text.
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
                // This is the last text assignment; from here on each strStandard_ field holds the
                // text of the chosen language, and the table block below reads several of them.
                strStandard_None = "--Ingen--";
            }

            //Table values
            mainDatabaseTable = new MainDatabaseTables[49];

            //Instantiate each MainDatabaseTables entry
            for (int i = 0; i < mainDatabaseTable.Length; i++)
            {
                // The array has 49 slots and is indexed by hand-written numbers 00 to 48 below.
                // Each slot gets its own object here before any Name or ShowName is set. Adding a
                // table means raising the size and using the next free index; an index of 49 or
                // more with the current size would throw IndexOutOfRangeException.
                mainDatabaseTable[i] = new MainDatabaseTables();
            }

            //Table names that is used in the program
            mainDatabaseTable[00].Name = "AgreementPost";
            // The names run in alphabetical order, ignoring case, from AgreementPost at 00 to
            // YourReference at 47. Because every entry in this method is addressed by its number,
            // inserting a name in the middle would shift every later index and put the ShowName
            // lines out of step.
            mainDatabaseTable[01].Name = "Bill";
            mainDatabaseTable[02].Name = "BillRemind";
            mainDatabaseTable[03].Name = "Campaign";
            mainDatabaseTable[04].Name = "Company";
            mainDatabaseTable[05].Name = "CreditAgreementPost";
            mainDatabaseTable[06].Name = "CreditBill";
            mainDatabaseTable[07].Name = "CreditFeePost";
            mainDatabaseTable[08].Name = "CreditServicePost";
            mainDatabaseTable[09].Name = "Customer";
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
            // Offer sits at 48, outside the alphabetical run, so adding it did not move any
            // earlier index.
            mainDatabaseTable[48].Name = "Offer";

            //Show most used names
            mainDatabaseTable[01].ShowName = strStandard_Bill;
            // These 22 entries copy their display text from the strStandard_ fields chosen above,
            // so this block must run after the language chain. Strings are immutable and only the
            // current reference is copied, so a later change to a strStandard_ field does not
            // alter the ShowName already stored.
            mainDatabaseTable[02].ShowName = strStandard_BillRemind;
            mainDatabaseTable[04].ShowName = strStandard_Company;
            mainDatabaseTable[06].ShowName = strStandard_CreditBill;
            mainDatabaseTable[09].ShowName = strStandard_Customer;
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
            // The copied texts come from the shared fields, so index 42 shows the same word as
            // strStandard_Verification and 36 the same as strStandard_TableNote.
            mainDatabaseTable[42].ShowName = strStandard_Verification;
            mainDatabaseTable[47].ShowName = strStandard_YourReference;
            mainDatabaseTable[48].ShowName = strStandard_Offer;

            // This chain gives the remaining 27 slots their display names. Together with the 22
            // above, each of the 49 entries gets a ShowName in every branch. The codes and the
            // Swedish fallback match the text chain exactly.
            if (selectedLanguage == "en")
            {
                mainDatabaseTable[00].ShowName = "Contract item";
                mainDatabaseTable[03].ShowName = "Campaign";
                // Indexes 5, 7 and 8 all show the same text here, and so do 18 and 33, so ShowName
                // alone cannot tell these tables apart; Name stays distinct for every entry.
                mainDatabaseTable[05].ShowName = "Credit invoice item";
                mainDatabaseTable[07].ShowName = "Credit invoice item";
                mainDatabaseTable[08].ShowName = "Credit invoice item";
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
                //Norge
                mainDatabaseTable[00].ShowName = "Avtaleoppføring";
                // The Norwegian names use the same 27 indexes as the English block; 5, 7 and 8
                // share one text, 18 and 33 share another, and 24 and 25 are identical too.
                mainDatabaseTable[03].ShowName = "Kampanje";
                mainDatabaseTable[05].ShowName = "Kredittfakturaoppføring";
                mainDatabaseTable[07].ShowName = "Kredittfakturaoppføring";
                mainDatabaseTable[08].ShowName = "Kredittfakturaoppføring";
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
                // Danish
                mainDatabaseTable[00].ShowName = "Kontraktselement";
                // Danish display names for the "de" code, set at the same 27 indexes; 24 and 25
                // share one text, as do 18 and 33.
                mainDatabaseTable[03].ShowName = "Kampagne";
                mainDatabaseTable[05].ShowName = "Kreditfakturaelement";
                mainDatabaseTable[07].ShowName = "Kreditfakturaelement";
                mainDatabaseTable[08].ShowName = "Kreditfakturaelement";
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
                // Finish
                mainDatabaseTable[00].ShowName = "Sopimusosa";
                // Finnish names for the same indexes. Here 18 and 33 differ, while 5, 7 and 8
                // still share one text and 24 and 25 share another.
                mainDatabaseTable[03].ShowName = "Kampanja";
                mainDatabaseTable[05].ShowName = "Luotto laskuerä";
                mainDatabaseTable[07].ShowName = "Luotto laskuerä";
                mainDatabaseTable[08].ShowName = "Luotto laskuerä";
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
                //Sweden
                mainDatabaseTable[00].ShowName = "Avtalspost";
                // Like the text chain, this else serves every code the earlier branches do not
                // match, so the table names are Swedish whenever the texts above are Swedish.
                mainDatabaseTable[03].ShowName = "Kampanj";
                mainDatabaseTable[05].ShowName = "Kreditfakturapost";
                mainDatabaseTable[07].ShowName = "Kreditfakturapost";
                mainDatabaseTable[08].ShowName = "Kreditfakturapost";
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
                // Index 41 gets the same word in the Swedish and "de" branches, but each branch
                // sets it independently.
                mainDatabaseTable[41].ShowName = "Moms";
                mainDatabaseTable[43].ShowName = "Bokföringskonto";
                mainDatabaseTable[44].ShowName = "Verifikationspost";
                mainDatabaseTable[45].ShowName = "Verifikationsmall";
                // This is the final assignment. The method returns nothing; everything it produces
                // is held in the fields set above.
                mainDatabaseTable[46].ShowName = "Verifikationsmallspost";
            }
        }
    }
}
