/*
 * Sets up the shared state of the Comments form in one pass: program identity, folder paths built
 * under mainDirectory, retry limits, text colours, a blank connection and user state, the local
 * decimal separator, and many file, PDF and e-mail settings left empty. It then picks localized
 * label strings by the code in selectedLanguage, with a fallback set for any code it does not
 * list. Last, it builds a 49-entry table list whose display names partly reuse those labels. Order
 * matters: mainDirectory must already hold a path, the labels must be filled before the table
 * display names copy them, and each table slot must exist before its Name is set.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Comments : System.Windows.Forms.Form
    {

        /// <summary>
        /// Assigns every field in a fixed order and returns nothing. Calling it again resets the
        /// connection, user and file-name fields to their blank defaults, replaces the ToolTip with
        /// a new instance and rebuilds the table list, so values set elsewhere between calls are
        /// lost.
        /// </summary>
        private void DeclareCommonParameters()
        {
            /* Country Culture */

            thisProgramName = "EconExact";
            // Plain string rather than a Version object, so nothing here checks its format or ties
            // it to thisProgramVersionDate below.
            thisProgramVersion = "1.2.5.6";
            // The DateTime constructor throws ArgumentOutOfRangeException when the year, month or
            // day is out of range; the try block makes sure thisProgramVersionDate is assigned
            // even then.
            try
            {
                // Convert.ToInt32 on an int literal returns the same value, so the three arguments
                // are simply year, month and day in that order.
                thisProgramVersionDate = new DateTime((Convert.ToInt32(2021)), (Convert.ToInt32(3)), (Convert.ToInt32(12)));
            }
            catch (Exception) 
            {
                // Fallback puts the version date ten years before the current local time, keeping
                // today's month, day and time of day; from 29 February, AddYears gives 28 February
                // when the target year is not a leap year.
                thisProgramVersionDate = DateTime.Now.AddYears(-10);
            }
            releaseVersion = true;              // false on all versions during development, change to true when releasing
            serverKey = "SERVER_KEY_PLACEHOLDER";               // key for encryption and decryption from server
            serverPipe = "EconExact1";           // name of pipe client communicates through
            // Starts empty on every call, so a key the user supplies has to be assigned after this
            // method runs or it is overwritten.
            userDefinedServerKey = "";
            // Each folder is plain string concatenation, so mainDirectory must already end in a
            // backslash: with mainDirectory set to D:\App\ this gives D:\App\Form\, but without
            // the trailing separator it would give D:\AppForm\.
            formDirectory = mainDirectory + "Form\\";
            // Every derived path ends in a backslash, so a file name can be appended directly, for
            // example tempDirectory + "x.tmp".
            tempDirectory = mainDirectory + "Temp\\";
            serverDirectory = mainDirectory + "Server\\";
            binDirectory = mainDirectory + "BIN\\";
            resourcesDirectory = mainDirectory + "Resources\\";
            exeDirectory = mainDirectory + "EXE\\";
            databaseDirectory = mainDirectory + "Databases\\";
            backupDirectory = mainDirectory + "Backups\\";
            templateDirectory = mainDirectory + "Templates\\";
            // The folder behind webDirectory is named COM, so the field name and the folder on
            // disk differ.
            webDirectory = mainDirectory + "COM\\";
            // Loading and saving are each capped at three attempts. timeBetweenSaveLoad holds the
            // value 500 for use between those attempts.
            maxLoadAttempts = 3;
            maxSaveAttempts = 3;
            timeBetweenSaveLoad = 500;
            // Colours are held in fields rather than constants, so they can be changed at run time
            // after this method sets them.
            colorChangedText = Color.DarkGreen;
            colorSavedText = Color.Black;
            colorInvalidText = Color.DarkRed;
            // Connection state starts as a non-local server with TCP client mode off, no address
            // and port 0.
            boolLocalServer = false;
            // Server, connection name and user credentials start empty on every call, so running
            // this method again clears a logged-in user's name and password from these fields.
            currentServer = "";
            currentConnectionName = "";
            currentUserName = "";
            currentUserPassword = "";
            boolTcpClient = false;
            currentTcpIPAdress = "";
            currentTcpPort = 0;
            // A new ToolTip is created on each call; tips registered with SetToolTip on an earlier
            // instance are not carried over to this one.
            toolTipListView = new ToolTip();
            // No previous SQL query is kept across calls to this method.
            strHistorySqlQuery = "";
            // The attempt counter starts at 0 and the limit is 6.
            connectionAttempt = 0;
            maxConnectionAttempt = 6;
            // Advanced file settings are off and both file names are empty after this method,
            // until other code assigns them.
            useAdvancedFileSettings = false;
            fileNameFileSettings = "";
            fileNameFileUsers = "";
            // Only the machine and user names are read from the environment here; the IP address
            // is left empty.
            localIpAddress = "";
            // Both values are read at the moment of the call. If the process runs under another
            // account, UserName gives that account.
            localMachineName = System.Environment.MachineName;
            localUserName = System.Environment.UserName;
            // The invariant culture always formats 1.2 as "1.2", whatever the regional settings,
            // so any value formatted with cultureSql keeps a point as its decimal separator.
            cultureSql = System.Globalization.CultureInfo.InvariantCulture;
            strDecimal = "";
            // Convert.ToString(1.2) uses the current culture, so the result shows that culture's
            // decimal separator: "1,2" under a comma culture and "1.2" under a point culture.
            string temp1 = Convert.ToString(1.2);
            // Comma test first, point test second. Because 1.2 has no thousands group, at most one
            // can match. If the culture uses some other separator, neither matches and strDecimal
            // stays empty.
            if (temp1.Contains(",") == true)
            {
                strDecimal = ",";
            }
            if (temp1.Contains(".") == true)
            {
                strDecimal = ".";
            }
            /* Save Folder and filename */
            selectedLanguage = GetSelectedLanguage();
            // selectedLanguage, read just above, only steers the label branches further down. The
            // save names and paths, PDF fields and e-mail settings that follow start empty in
            // every language.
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
            // PDF passwords and metadata start empty; nothing in this method fills them.
            pdfUserPassword = "";
            pdfOwnerPassword = "";
            pdfTitle = "";
            pdfAuthor = "";
            pdfSubject = "";
            pdfKeywords = "";
            sqlOrderResults = "";
            emailSmptServer = "";
            // emailPort is a string, not a number, so it starts as an empty string rather than 0,
            // and any use as a numeric port needs parsing.
            emailPort = "";
            emailPickupDirectoryLocation = "";
            emailFileName = "";
            emailUsername = "";
            emailPassword = "";
            // cultureName starts empty and is separate from cultureSql, which is already set to
            // the invariant culture above.
            cultureName = "";
            // The folders for notes and customer files start empty and, unlike formDirectory and
            // the others above, are not derived from mainDirectory.
            noteFileFolder = "";
            customerFileFolder = "";
            saveFileNameTextDocument = "";
            saveFilePathTextDocument = "";
            // All 64 label strings are reset to empty before one branch below fills them. A label
            // that the chosen branch left out would therefore stay empty instead of keeping an
            // older value.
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
            // The comparison is exact and case-sensitive. The codes "en", "no", "de" and "fi" each
            // have a branch, and any other value, "EN" for example, falls through to the last
            // branch.
            if (selectedLanguage == "en")
            {
                // Every branch assigns the same 64 labels in the same order. A new label needs a
                // line in each of the five branches as well as in the reset list above.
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
                // The NewName, None and PrimaryConnection values carry their dash or hash
                // decoration in all five branches, so the decorated text differs from any plain
                // word in the same list.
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
                // Branch for the code "no", filling the same 64 labels.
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
                // Branch for the code "de", filling the same 64 labels.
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
                // Branch for the code "fi", filling the same 64 labels.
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
                // Fallback branch, taken for any code not matched above. These are the labels used
                // whenever selectedLanguage holds an unlisted value.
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

            // MainDatabaseTables
            mainDatabaseTable = new MainDatabaseTables[49];

            // Indices run from 0 to 48. new MainDatabaseTables() gives each slot its own instance.
            // For a reference type, array slots start as null, so these lines must come before any
            // Name or ShowName assignment. Growing the list means changing the array length and
            // adding a line here.
            mainDatabaseTable[0] = new MainDatabaseTables();
            mainDatabaseTable[1] = new MainDatabaseTables();
            mainDatabaseTable[2] = new MainDatabaseTables();
            mainDatabaseTable[3] = new MainDatabaseTables();
            mainDatabaseTable[4] = new MainDatabaseTables();
            mainDatabaseTable[5] = new MainDatabaseTables();
            mainDatabaseTable[6] = new MainDatabaseTables();
            mainDatabaseTable[7] = new MainDatabaseTables();
            mainDatabaseTable[8] = new MainDatabaseTables();
            mainDatabaseTable[9] = new MainDatabaseTables();
            mainDatabaseTable[10] = new MainDatabaseTables();
            mainDatabaseTable[11] = new MainDatabaseTables();
            mainDatabaseTable[12] = new MainDatabaseTables();
            mainDatabaseTable[13] = new MainDatabaseTables();
            mainDatabaseTable[14] = new MainDatabaseTables();
            mainDatabaseTable[15] = new MainDatabaseTables();
            mainDatabaseTable[16] = new MainDatabaseTables();
            mainDatabaseTable[17] = new MainDatabaseTables();
            mainDatabaseTable[18] = new MainDatabaseTables();
            mainDatabaseTable[19] = new MainDatabaseTables();
            mainDatabaseTable[20] = new MainDatabaseTables();
            mainDatabaseTable[21] = new MainDatabaseTables();
            mainDatabaseTable[22] = new MainDatabaseTables();
            mainDatabaseTable[23] = new MainDatabaseTables();
            mainDatabaseTable[24] = new MainDatabaseTables();
            mainDatabaseTable[25] = new MainDatabaseTables();
            mainDatabaseTable[26] = new MainDatabaseTables();
            mainDatabaseTable[27] = new MainDatabaseTables();
            mainDatabaseTable[28] = new MainDatabaseTables();
            mainDatabaseTable[29] = new MainDatabaseTables();
            mainDatabaseTable[30] = new MainDatabaseTables();
            mainDatabaseTable[31] = new MainDatabaseTables();
            mainDatabaseTable[32] = new MainDatabaseTables();
            mainDatabaseTable[33] = new MainDatabaseTables();
            mainDatabaseTable[34] = new MainDatabaseTables();
            mainDatabaseTable[35] = new MainDatabaseTables();
            mainDatabaseTable[36] = new MainDatabaseTables();
            mainDatabaseTable[37] = new MainDatabaseTables();
            mainDatabaseTable[38] = new MainDatabaseTables();
            mainDatabaseTable[39] = new MainDatabaseTables();
            mainDatabaseTable[40] = new MainDatabaseTables();
            mainDatabaseTable[41] = new MainDatabaseTables();
            mainDatabaseTable[42] = new MainDatabaseTables();
            mainDatabaseTable[43] = new MainDatabaseTables();
            mainDatabaseTable[44] = new MainDatabaseTables();
            mainDatabaseTable[45] = new MainDatabaseTables();
            mainDatabaseTable[46] = new MainDatabaseTables();
            mainDatabaseTable[47] = new MainDatabaseTables();
            mainDatabaseTable[48] = new MainDatabaseTables();

            // Indices 0 to 47 follow the case-insensitive alphabetical order of the names, and
            // Offer sits at 48 after them. Any code that refers to a table by its index depends on
            // these exact positions, so an entry cannot be inserted in the middle without shifting
            // every index after it.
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

            // These 22 display names copy labels chosen in the branches above, so this block must
            // follow them; before those branches run, the labels are empty. For example, with
            // "en", index 1 (Bill) gets "Invoice" and index 48 (Offer) gets "Offer / Order".
            // Strings are immutable, so a later change to strStandard_Bill does not update
            // ShowName.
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
            // Index 36 (TableNote) takes strStandard_TableNote, while index 21 (Note) gets its own
            // text in the branches below, for example "Ticket note" for "en".
            mainDatabaseTable[36].ShowName = strStandard_TableNote;
            mainDatabaseTable[37].ShowName = strStandard_TemplateAgreement;
            mainDatabaseTable[38].ShowName = strStandard_TemplateFee;
            mainDatabaseTable[39].ShowName = strStandard_TemplateService;
            mainDatabaseTable[40].ShowName = strStandard_Ticket;
            mainDatabaseTable[42].ShowName = strStandard_Verification;
            mainDatabaseTable[47].ShowName = strStandard_YourReference;
            mainDatabaseTable[48].ShowName = strStandard_Offer;
            // The remaining 27 indices have no shared label and get their text directly per
            // language. Together with the 22 above they cover all 49 entries, so every table ends
            // with a ShowName. The same code test and fallback apply as for the labels.
            if (selectedLanguage == "en")
            {
                // ShowName is not unique. In this branch, indices 5, 7 and 8 all read "Credit
                // invoice item", and 18 and 33 both read "Invoice item", so only Name tells those
                // tables apart.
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
                // Same 27 indices as the branch above, for the code "no".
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
                // Same 27 indices, for the code "de".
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
                // Same 27 indices, for the code "fi".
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
                // Fallback display names for any other code, matching the fallback labels chosen
                // earlier, so labels and table names always come from the same branch position.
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
