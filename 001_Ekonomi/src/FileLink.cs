/*
 * Sets the form's shared fields to their starting values in a single pass. These cover program
 * identity, client/server settings, folders built from mainDirectory, retry limits, text colors,
 * connection and user details, and culture settings. It also empties the document, PDF and e-mail
 * settings and picks a set of display strings by the language code from GetSelectedLanguage. It
 * then builds mainDatabaseTable, a 49-entry array that pairs each real table name with a display
 * name in that language. The steps depend on order: mainDirectory must already hold a path, the
 * language code is read before the strings are chosen, and those strings are set before the table
 * display names copy them.
 */
using System;
using System.Drawing;
using System.Net.Mail;
using System.IO;
using System.Web;
using System.Windows.Forms;
using System.Linq;


namespace Ekonomi
{
    public partial class FileLink : System.Windows.Forms.Form
    {     

        /// <summary>
        /// Assigns every value it touches rather than only filling gaps, so calling it again resets
        /// each field below to the value written here. The one local, tempBoolIsDecimalComma, is
        /// fixed at true and only serves the decimal-separator test further down. A maintainer
        /// adding a field should place it in the matching group below, because the groups are
        /// ordered by dependency: folders need mainDirectory, the strings need selectedLanguage,
        /// and the table display names need the strings.
        /// </summary>
        private void DeclareCommonParameters()
        {
            //Important parameters are declared and set.
            //When creating a new parameter for primary, entity or detail tables, it must be added to respective collector sub function.
            bool tempBoolIsDecimalComma = true;
            
            // Program name and version are plain literals; nothing in this method derives them, so
            // they change only when these lines are edited.
            thisProgramName = @"EconExact";

            // The version string and the version date below are set independently; editing one
            // does not update the other.
            thisProgramVersion = "1.2.5.6";

            //Program version
            try
            {
                // The date is built from three string literals passed through Convert.ToInt32 and
                // then the DateTime constructor. The try block only matters if one of those steps
                // throws, for example a month literal of "13" makes the constructor throw
                // ArgumentOutOfRangeException.
                thisProgramVersionDate = new DateTime(Convert.ToInt32("2021"), Convert.ToInt32("03"), Convert.ToInt32("12"));
            }
            catch (Exception)
            {
                // Fallback when the date cannot be built: ten years before the current local time.
                // The field is therefore always set, never left at DateTime's default value.
                thisProgramVersionDate = DateTime.Now.AddYears(-10);
            }

            //All folder end's with a "\"
            releaseVersion = true;            
            // The key is a fixed literal assigned on every call, while userDefinedServerKey below
            // starts empty and nothing in this method fills it.
            serverKey = @"SERVER_KEY_PLACEHOLDER"; //Encryption nKey for transfer between client/server
            // Pipe name is also a fixed literal; this method sets it only once per call and never
            // combines it with the machine or user name read further down.
            serverPipe = @"EconExact1"; //Pipe name for client/server communication
            // Starts empty on each call; any user-supplied key has to be assigned after this
            // method runs or it will be cleared.
            userDefinedServerKey = "";

            //Programme related 
            formDirectory = mainDirectory + "Form\\";
            // Each folder is plain concatenation of mainDirectory and a fixed subfolder with a
            // trailing backslash, so mainDirectory must already end in a backslash. With
            // "D:\\App\\" this gives "D:\\App\\Temp\\", but "D:\\App" would give "D:\\AppTemp\\".
            // If mainDirectory is null, C# concatenation treats it as empty and the result is the
            // relative path "Temp\\".
            tempDirectory = mainDirectory + "Temp\\";
            serverDirectory = mainDirectory + "Server\\";
            binDirectory = mainDirectory + "BIN\\";
            resourcesDirectory = mainDirectory + "Resources\\";
            exeDirectory = mainDirectory + "EXE\\";
            databaseDirectory = mainDirectory + "Databases\\";
            backupDirectory = mainDirectory + "Backups\\";
            templateDirectory = mainDirectory + "Templates\\";
            // The web folder follows the same rule as the others: its name on disk is the literal
            // here, not the field name, so the two need not match.
            webDirectory = mainDirectory + "COM\\";

            //Threading parameters
            maxLoadAttempts = 3;
            // Load and save each allow three attempts; the pause value below is a bare number
            // whose unit is not fixed by this method.
            maxSaveAttempts = 3;
            // One shared pause value serves both load and save retries, so changing it affects
            // both paths at once.
            timeBetweenSaveLoad = 500;

            //Color schemes
            colorChangedText = Color.DarkGreen;                          
            // Three separate colors mark text as changed, saved or invalid; each state needs a
            // distinct color to be told apart on screen.
            colorSavedText = Color.Black;
            colorInvalidText = Color.DarkRed;

            //Database table parameters
            //Database server            
            boolLocalServer = false; //Boolean for local machine server is used
            // Server and connection details start empty and boolLocalServer starts false; nothing
            // in this method fills them.
            currentServer = ""; //Mixture of server and serverPort
            currentConnectionName = "";  //Mixture of server, connection and username
            currentUserName = "";
            // The password field is reset to an empty string here on each call, so a value stored
            // before this method runs does not survive it.
            currentUserPassword = "";

            //TCP/IP connection
            boolTcpClient = false; //Client communicates via TCP/IP
            // TCP settings start disabled: the client flag is false, the address is empty and the
            // port is 0, which is not a usable listening port.
            currentTcpIPAdress = ""; //TCP/IP adress of server
            currentTcpPort = 0; //TCP/IP port server listens at

            //Other
            toolTipListView = new ToolTip();
            // The SQL history text starts empty, and connectionAttempt starts at 0 against a limit
            // of 6 set on the next lines.
            strHistorySqlQuery = "";
            connectionAttempt = 0;
            // The connection limit of 6 is twice the load and save limit of 3 set above; the two
            // limits are separate fields and are not linked.
            maxConnectionAttempt = 6;
            // Advanced file settings start switched off, with both settings file names empty.
            useAdvancedFileSettings = false;
            fileNameFileSettings = "";
            fileNameFileUsers = "";

            //User
            localIpAddress = "";
            // Machine and user names are read from Environment at the moment this method runs and
            // belong to the account running the process; the local IP address is left empty here.
            localMachineName = Environment.MachineName;
            localUserName = Environment.UserName;

            //Culture and language
            //Language classes does not work here because Form_shown will redeclare new settings for all open forms
            cultureSql = System.Globalization.CultureInfo.InvariantCulture;
            // strDecimal is cleared first so that a value from an earlier call cannot survive if
            // neither test below matches. cultureSql is the invariant culture, so SQL values
            // format the same on every machine, for example 1.2 is always "1.2".
            strDecimal = "";
            double digitalNumberString = Convert.ToDouble(1.2);
            // Convert.ToString formats 1.2 with the current culture, giving "1,2" or "1.2".
            // Because tempBoolIsDecimalComma is true, each comparison simply asks whether that
            // character appears. "1,2" sets "," and "1.2" sets ".".
            if (System.Convert.ToString(digitalNumberString).Contains(",") == tempBoolIsDecimalComma) strDecimal = ",";
            // A formatted 1.2 holds at most one of the two characters, so at most one assignment
            // takes effect. A culture using some other separator leaves strDecimal as the empty
            // string.
            if (System.Convert.ToString(digitalNumberString).Contains(".") == tempBoolIsDecimalComma) strDecimal = ".";

            // The language code is read once and stored, so both branch chains below, for the
            // strings and for the table display names, use the same value.
            selectedLanguage = GetSelectedLanguage();

            //Document paths
            saveFileNameBill = "";
            // All bill, reminder and credit-bill names and paths are reset to empty strings on
            // each call, so any earlier choice is lost when this method runs again.
            saveFileNameBillRemind = "";
            saveFileNameCreditBill = "";

            saveFilePathBill = "";
            saveFilePathBillRemind = "";
            saveFilePathCreditBill = "";
            
            // The customer, agreement and cancel document names and paths are emptied the same
            // way.
            saveFileNameDocumentCustomer = "";
            saveFileNameDocumentAgreement = "";
            saveFileNameDocumentCancel = "";

            saveFilePathDocumentCustomer = "";
            saveFilePathDocumentAgreement = "";
            saveFilePathDocumentCancel = "";

            // The offer file name and path are reset here as well.
            saveFileNameOffer = "";
            saveFilePathOffer = "";

            //PDF parameters (reset)
            pdfUserPassword = "";
            // PDF passwords and metadata are all reset to empty strings; as the comment above
            // notes, this is a reset, not a load.
            pdfOwnerPassword = "";
            pdfTitle = "";
            pdfAuthor = "";
            pdfSubject = "";
            pdfKeywords = "";
            //Last used search order agreement
            sqlOrderResults = "";

            //E-mail parameters
            emailSmptServer = "";
            // The e-mail server, port and credentials start empty; the port is kept as a string,
            // not a number.
            emailPort = "";
            emailPickupDirectoryLocation = "";
            emailFileName = "";
            emailUsername = "";
            emailPassword = "";

            //Culture name
            cultureName = "";

            //Other
            noteFileFolder = "";
            // The note and customer folders and the text-document name and path also start empty
            // here.
            customerFileFolder = "";
            saveFileNameTextDocument = "";
            saveFilePathTextDocument = "";
                         
            //Standard words
            //
            //Strings used on many forms
            strStandard_CustomerName = "";
            // Every shared display string is first set to an empty string. The branches below then
            // assign them for the chosen language, and any field a branch does not assign keeps
            // this empty value.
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
            // The language code is compared with ==, which is ordinal and case-sensitive. "en"
            // matches here, but "EN", an empty string or null matches none of the first four tests
            // and falls through to the final else branch, which is the default language.
            if (selectedLanguage == "en")
            {
                // The English set. Its "Could not find any " text ends in a space, unlike the
                // texts in the other branches, so any code that joins it with another word gets
                // different spacing per language.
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
                // The new-name and none markers are wrapped in dashes and differ in dash count
                // between branches, so code that compares against them has to use these fields,
                // not a literal copy.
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
                // The "no" branch assigns the same set of fields as the English branch, with its
                // own texts.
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
                // The "de" branch assigns the same fields with its own texts; the code picks this
                // set only for the exact code "de".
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
                // The "fi" branch assigns the same set of fields with its own texts.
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
                // Default branch for any code not matched above, including an empty string or
                // null. Unlike some other branches, it gives Note and TableNote different texts,
                // and the singular and plural forms of some document words are identical.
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

            //Add new mainDatabase table and parameters for it here. Real name and show name
            //
            //Declare table names and info
            mainDatabaseTable = new MainDatabaseTables[49];
            // Allocates all 49 slots up front. The index of each table is its identity in the
            // ShowName lines below, so the array length and every index used there must agree.
            for (int i = 0; i < mainDatabaseTable.Length; i++)
            {
                // Each slot is filled with a new MainDatabaseTables before Name and ShowName are
                // set, so the assignments below always act on an object created by this loop.
                mainDatabaseTable[i] = new MainDatabaseTables();
            }
            //Real table names
            mainDatabaseTable[0].Name = "AgreementPost";
            // Real table names run in alphabetical order from index 0 to 47, which keeps each
            // index predictable when reading the display-name lines.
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
            // Offer is appended at index 48 instead of being placed in alphabetical order, so the
            // indices of the earlier tables stay unchanged. A new table added in the middle would
            // shift later names but not the hard-coded ShowName indices below, so appending it and
            // growing the array is the matching pattern.
            mainDatabaseTable[48].Name = "Offer";

            //Defualt show names ("Primary" table names/key, show name translated to all languages           
            mainDatabaseTable[1].ShowName = strStandard_Bill; //Primary table name: Bill
            mainDatabaseTable[2].ShowName = strStandard_BillRemind; //Primary table name: BillRemind
            mainDatabaseTable[4].ShowName = strStandard_Company; //Primary table name: Company            
            mainDatabaseTable[6].ShowName = strStandard_CreditBill; //Primary table name: CreditBill            
            mainDatabaseTable[9].ShowName = strStandard_Customer; //Primary table name: Customer            
            mainDatabaseTable[13].ShowName = strStandard_DocumentAgreement; //Primary table name: DocumentAgreement            
            mainDatabaseTable[15].ShowName = strStandard_DocumentCancel; //Primary table name: DocumentCancel            
            mainDatabaseTable[17].ShowName = strStandard_DocumentCustomer; //Primary table name: DocumentCustomer            
            mainDatabaseTable[22].ShowName = strStandard_OCRfile; //Primary table name: OCRfile            
            mainDatabaseTable[26].ShowName = strStandard_OrderAgreement; //Primary table name: OrderAgreement            
            mainDatabaseTable[27].ShowName = strStandard_OrderFee; //Primary table name: OrderFee            
            mainDatabaseTable[28].ShowName = strStandard_OrderService; //Primary table name: OrderService            
            mainDatabaseTable[29].ShowName = strStandard_OurReference; //Primary table name: OurReference            
            mainDatabaseTable[30].ShowName = strStandard_Payment; //Primary table name: Payment            
            // TableNote takes strStandard_TableNote here, while Note at index 21 gets its text
            // from the language branches below. In the default branch those are "Notering" and
            // "Ärendenotering", two different texts.
            mainDatabaseTable[36].ShowName = strStandard_TableNote; //Primary table name: TableNote            
            mainDatabaseTable[37].ShowName = strStandard_TemplateAgreement; //Primary table name: TemplateAgreement
            mainDatabaseTable[38].ShowName = strStandard_TemplateFee; //Primary table name: TemplateFee
            mainDatabaseTable[39].ShowName = strStandard_TemplateService; //Primary table name: TemplateService
            mainDatabaseTable[40].ShowName = strStandard_Ticket; //Primary table name: Ticket
            mainDatabaseTable[42].ShowName = strStandard_Verification; //Primary table name: Verification
            mainDatabaseTable[47].ShowName = strStandard_YourReference; //Primary table name: YourReference
            mainDatabaseTable[48].ShowName = strStandard_Offer; //Primary table name: Offer

            //Show names (NOT "Primary" table name). All other not respective language
            if (selectedLanguage == "en")
            {
                // Display names are not unique: indices 5, 7 and 8 share one text, 18 and 33 share
                // another, and 24 and 25 share a third. Only Name tells those tables apart.
                mainDatabaseTable[0].ShowName = "Contract item"; //Primary table name: AgreementPost
                mainDatabaseTable[3].ShowName = "Campaign"; //Primary table name: Campaign
                mainDatabaseTable[5].ShowName = "Credit invoice item"; //Primary table name: CreditAgreementPost
                mainDatabaseTable[7].ShowName = "Credit invoice item"; //Primary table name: CreditFeePost
                mainDatabaseTable[8].ShowName = "Credit invoice item"; //Primary table name: CreditServicePost
                mainDatabaseTable[10].ShowName = "Customer group"; //Primary table name: CustomerGroup
                mainDatabaseTable[11].ShowName = "Customer group item"; //Primary table name: CustomerGroupPost
                mainDatabaseTable[12].ShowName = "Customer transaction"; //Primary table name: CustomerTransaction
                mainDatabaseTable[14].ShowName = "Contract document item"; //Primary table name: DocumentAgreementPost
                mainDatabaseTable[16].ShowName = "Termination document item"; //Primary table name: DocumentCancelPost
                mainDatabaseTable[18].ShowName = "Invoice item"; //Primary table name: FeePost
                mainDatabaseTable[19].ShowName = "File path"; //Primary table name: FileLink
                mainDatabaseTable[20].ShowName = "Log"; //Primary table name: Log
                mainDatabaseTable[21].ShowName = "Ticket note"; //Primary table name: Note
                mainDatabaseTable[23].ShowName = "OCR profile"; //Primary table name: OCRProfile
                mainDatabaseTable[24].ShowName = "OCR profile item"; //Primary table name: OCRProfileCompany
                mainDatabaseTable[25].ShowName = "OCR Profile item"; //Primary table name: OCRProfileCurrency
                mainDatabaseTable[31].ShowName = "Search profile"; //Primary table name: SearchOrderAgreement
                mainDatabaseTable[32].ShowName = "Search results"; //Primary table name: SearchOrderAgreementResult
                mainDatabaseTable[33].ShowName = "Invoice item"; //Primary table name: ServicePost
                mainDatabaseTable[34].ShowName = "Database log"; //Primary table name: SqlTransactionLog
                mainDatabaseTable[35].ShowName = "Supplier"; //Primary table name: Supplier                
                mainDatabaseTable[41].ShowName = "VAT"; //Primary table name: Vat                                
                mainDatabaseTable[43].ShowName = "Account"; //Primary table name: VerificationAccount                
                mainDatabaseTable[44].ShowName = "Verification item"; //Primary table name: VerificationPost
                mainDatabaseTable[45].ShowName = "Verification template"; //Primary table name: VerificationTemplate                
                mainDatabaseTable[46].ShowName = "Verification template item"; //Primary table name: VerificationTemplatePost
            }
            else if (selectedLanguage == "no")
            {
                // The "no" branch sets exactly the same 27 indices as the English branch, keeping
                // full coverage of the array.
                mainDatabaseTable[0].ShowName = "Avtaleoppføring"; //Primary table name: AgreementPost
                mainDatabaseTable[3].ShowName = "Kampanje"; //Primary table name: Campaign
                mainDatabaseTable[5].ShowName = "Kredittfakturaoppføring"; //Primary table name: CreditAgreementPost
                mainDatabaseTable[7].ShowName = "Kredittfakturaoppføring"; //Primary table name: CreditFeePost
                mainDatabaseTable[8].ShowName = "Kredittfakturaoppføring"; //Primary table name: CreditServicePost
                mainDatabaseTable[10].ShowName = "Klientgruppe"; //Primary table name: CustomerGroup
                mainDatabaseTable[11].ShowName = "Kundegruppereferanse"; //Primary table name: CustomerGroupPost
                mainDatabaseTable[12].ShowName = "Kundetransaksjon"; //Primary table name: CustomerTransaction
                mainDatabaseTable[14].ShowName = "Avtaledokumentreferanse"; //Primary table name: DocumentAgreementPost
                mainDatabaseTable[16].ShowName = "Oppsigelsebekreftelsereferanse"; //Primary table name: DocumentCancelPost
                mainDatabaseTable[18].ShowName = "Fakturaoppføring"; //Primary table name: FeePost
                mainDatabaseTable[19].ShowName = "Filbane"; //Primary table name: FileLink
                mainDatabaseTable[20].ShowName = "Logg"; //Primary table name: Log
                mainDatabaseTable[21].ShowName = "Saksnotat"; //Primary table name: Note
                mainDatabaseTable[23].ShowName = "OCR-profil"; //Primary table name: OCRProfile
                mainDatabaseTable[24].ShowName = "OCR-profilreferanse"; //Primary table name: OCRProfileCompany
                mainDatabaseTable[25].ShowName = "OCR-profilreferanse"; //Primary table name: OCRProfileCurrency
                mainDatabaseTable[31].ShowName = "Søkprofil"; //Primary table name: SearchOrderAgreement
                mainDatabaseTable[32].ShowName = "Søkeresultater"; //Primary table name: SearchOrderAgreementResult
                mainDatabaseTable[33].ShowName = "Fakturaoppføring"; //Primary table name: ServicePost
                mainDatabaseTable[34].ShowName = "Databaselogg"; //Primary table name: SqlTransactionLog
                mainDatabaseTable[35].ShowName = "Leverandør"; //Primary table name: Supplier                
                mainDatabaseTable[41].ShowName = "MVA"; //Primary table name: Vat                                
                mainDatabaseTable[43].ShowName = "Bokføringskonto"; //Primary table name: VerificationAccount                
                mainDatabaseTable[44].ShowName = "Verifikasjonsreferanse"; //Primary table name: VerificationPost                
                mainDatabaseTable[45].ShowName = "Verifikasjonsmal"; //Primary table name: VerificationTemplate
                mainDatabaseTable[46].ShowName = "Verifikasjonsmalreferanse"; //Primary table name: VerificationTemplatePost
            }
            else if (selectedLanguage == "de")
            {
                // The "de" branch sets the same 27 indices; like the string branch above, it is
                // chosen only for the exact code "de".
                mainDatabaseTable[0].ShowName = "Kontraktselement"; //Primary table name: AgreementPost
                mainDatabaseTable[3].ShowName = "Kampagne"; //Primary table name: Campaign
                mainDatabaseTable[5].ShowName = "Kreditfakturaelement"; //Primary table name: CreditAgreementPost
                mainDatabaseTable[7].ShowName = "Kreditfakturaelement"; //Primary table name: CreditFeePost
                mainDatabaseTable[8].ShowName = "Kreditfakturaelement"; //Primary table name: CreditServicePost
                mainDatabaseTable[10].ShowName = "Kundegruppe"; //Primary table name: CustomerGroup
                mainDatabaseTable[11].ShowName = "Kundegruppereferance"; //Primary table name: CustomerGroupPost
                mainDatabaseTable[12].ShowName = "Kundetransaktion"; //Primary table name: CustomerTransaction
                mainDatabaseTable[14].ShowName = "Avtaledokumentreference"; //Primary table name: DocumentAgreementPost
                mainDatabaseTable[16].ShowName = "Opsigelsebekræftelsereference"; //Primary table name: DocumentCancelPost
                mainDatabaseTable[18].ShowName = "Fakturaelement"; //Primary table name: FeePost
                mainDatabaseTable[19].ShowName = "Filsti"; //Primary table name: FileLink
                mainDatabaseTable[20].ShowName = "Log"; //Primary table name: Log
                mainDatabaseTable[21].ShowName = "Sag note"; //Primary table name: Note
                mainDatabaseTable[23].ShowName = "OCR-profil"; //Primary table name: OCRProfile
                mainDatabaseTable[24].ShowName = "OCR-profilreference"; //Primary table name: OCRProfileCompany
                mainDatabaseTable[25].ShowName = "OCR-profilreference"; //Primary table name: OCRProfileCurrency
                mainDatabaseTable[31].ShowName = "Søgeprofil"; //Primary table name: SearchOrderAgreement
                mainDatabaseTable[32].ShowName = "Søgeresultater"; //Primary table name: SearchOrderAgreementResult
                mainDatabaseTable[33].ShowName = "Fakturaelement"; //Primary table name: ServicePost
                mainDatabaseTable[34].ShowName = "Databaselog"; //Primary table name: SqlTransactionLog
                mainDatabaseTable[35].ShowName = "Leverandør"; //Primary table name: Supplier                
                mainDatabaseTable[41].ShowName = "Moms"; //Primary table name: Vat                                
                mainDatabaseTable[43].ShowName = "Konto"; //Primary table name: VerificationAccount                              
                mainDatabaseTable[44].ShowName = "Verifikationsreference"; //Primary table name: VerificationPost                
                mainDatabaseTable[45].ShowName = "Verifikationsskabelon"; //Primary table name: VerificationTemplate
                mainDatabaseTable[46].ShowName = "Verifikationsskabelonreference"; //Primary table name: VerificationTemplatePost
            }
            else if (selectedLanguage == "fi")
            {
                // The "fi" branch sets the same 27 indices, with the same repeated texts for the
                // credit, invoice and OCR profile items.
                mainDatabaseTable[0].ShowName = "Sopimusosa"; //Primary table name: AgreementPost
                mainDatabaseTable[3].ShowName = "Kampanja"; //Primary table name: Campaign
                mainDatabaseTable[5].ShowName = "Luotto laskuerä"; //Primary table name: CreditAgreementPost
                mainDatabaseTable[7].ShowName = "Luotto laskuerä"; //Primary table name: CreditFeePost
                mainDatabaseTable[8].ShowName = "Luotto laskuerä"; //Primary table name: CreditServicePost
                mainDatabaseTable[10].ShowName = "Asiakasryhmä"; //Primary table name: CustomerGroup
                mainDatabaseTable[11].ShowName = "Asiakasryhmän kohde"; //Primary table name: CustomerGroupPost
                mainDatabaseTable[12].ShowName = "Asiakkaan tapahtuma"; //Primary table name: CustomerTransaction
                mainDatabaseTable[14].ShowName = "Sopimusasiakirjan kohde"; //Primary table name: DocumentAgreementPost
                mainDatabaseTable[16].ShowName = "Lopetusasiakirjan kohde"; //Primary table name: DocumentCancelPost
                mainDatabaseTable[18].ShowName = "Laskuosa"; //Primary table name: FeePost
                mainDatabaseTable[19].ShowName = "Tiedostopolku"; //Primary table name: FileLink
                mainDatabaseTable[20].ShowName = "Kirjaudu"; //Primary table name: Log
                mainDatabaseTable[21].ShowName = "Lipputiedot"; //Primary table name: Note
                mainDatabaseTable[23].ShowName = "OCR-profiili"; //Primary table name: OCRProfile
                mainDatabaseTable[24].ShowName = "OCR-profiilin kohde"; //Primary table name: OCRProfileCompany
                mainDatabaseTable[25].ShowName = "OCR-profiilin kohde"; //Primary table name: OCRProfileCurrency
                mainDatabaseTable[31].ShowName = "Etsi profiili"; //Primary table name: SearchOrderAgreement
                mainDatabaseTable[32].ShowName = "Hakutulokset"; //Primary table name: SearchOrderAgreementResult
                mainDatabaseTable[33].ShowName = "Laskun kohde"; //Primary table name: ServicePost
                mainDatabaseTable[34].ShowName = "Tietokantalogi"; //Primary table name: SqlTransactionLog
                mainDatabaseTable[35].ShowName = "Toimittaja"; //Primary table name: Supplier                
                mainDatabaseTable[41].ShowName = "ALV"; //Primary table name: Vat                                
                mainDatabaseTable[43].ShowName = "Tili"; //Primary table name: VerificationAccount                
                mainDatabaseTable[44].ShowName = "Vahvistuskoodi"; //Primary table name: VerificationPost                
                mainDatabaseTable[45].ShowName = "Vertailumalli"; //Primary table name: VerificationTemplate
                mainDatabaseTable[46].ShowName = "Vertailumallin kohde"; //Primary table name: VerificationTemplatePost
            }
            else
            {
                // Default display names for any unmatched language code. This branch covers the
                // same 27 indices as the others, so an unknown code still yields a display name
                // for every one of the 49 tables.
                mainDatabaseTable[0].ShowName = "Avtalspost"; //Primary table name: AgreementPost
                mainDatabaseTable[3].ShowName = "Kampanj"; //Primary table name: Campaign
                mainDatabaseTable[5].ShowName = "Kreditfakturapost"; //Primary table name: CreditAgreementPost
                mainDatabaseTable[7].ShowName = "Kreditfakturapost"; //Primary table name: CreditFeePost
                mainDatabaseTable[8].ShowName = "Kreditfakturapost"; //Primary table name: CreditServicePost
                mainDatabaseTable[10].ShowName = "Kundgrupp"; //Primary table name: CustomerGroup
                mainDatabaseTable[11].ShowName = "Kundgruppspost"; //Primary table name: CustomerGroupPost
                mainDatabaseTable[12].ShowName = "Kundtransaktion"; //Primary table name: CustomerTransaction
                mainDatabaseTable[14].ShowName = "Avtalsdokumentspost"; //Primary table name: DocumentAgreementPost
                mainDatabaseTable[16].ShowName = "Uppsägningsbekräftelsespost"; //Primary table name: DocumentCancelPost
                mainDatabaseTable[18].ShowName = "Fakturapost"; //Primary table name: FeePost
                mainDatabaseTable[19].ShowName = "Fillänk"; //Primary table name: FileLink
                mainDatabaseTable[20].ShowName = "Logg"; //Primary table name: Log
                mainDatabaseTable[21].ShowName = "Ärendenotering"; //Primary table name: Note
                mainDatabaseTable[23].ShowName = "OCR Profil"; //Primary table name: OCRProfile
                mainDatabaseTable[24].ShowName = "OCR Profilspost"; //Primary table name: OCRProfileCompany
                mainDatabaseTable[25].ShowName = "OCR Profilspost"; //Primary table name: OCRProfileCurrency
                mainDatabaseTable[31].ShowName = "Sökprofil"; //Primary table name: SearchOrderAgreement
                mainDatabaseTable[32].ShowName = "Sökresultat"; //Primary table name: SearchOrderAgreementResult
                mainDatabaseTable[33].ShowName = "Fakturapost"; //Primary table name: ServicePost
                mainDatabaseTable[34].ShowName = "Databaslogg"; //Primary table name: SqlTransactionLog
                mainDatabaseTable[35].ShowName = "Leverantör"; //Primary table name: Supplier                
                // This entry and the three verification-template lines after it finish the default
                // set. A new table added at the end of the array needs a line in this branch and
                // in each of the other four branches, or a shared string line above.
                mainDatabaseTable[41].ShowName = "Moms"; //Primary table name: Vat                
                mainDatabaseTable[43].ShowName = "Bokföringskonto"; //Primary table name: VerificationAccount                
                mainDatabaseTable[44].ShowName = "Verifikationspost"; //Primary table name: VerificationPost                
                mainDatabaseTable[45].ShowName = "Verifikationsmall"; //Primary table name: VerificationTemplate
                mainDatabaseTable[46].ShowName = "Verifikationsmallspost"; //Primary table name: VerificationTemplatePost
            }
        }


    }
}
