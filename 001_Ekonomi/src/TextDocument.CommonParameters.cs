/*
 * Gives the form its whole starting state in one fixed sequence. That state covers the program's
 * name, version and build date, a fixed server key and pipe name, and the working folders derived
 * from mainDirectory. It also covers retry limits, text colours, empty connection, file, PDF and
 * e-mail settings, and the decimal separator this machine's culture prints. It then reads the
 * interface language through GetSelectedLanguage and fills every shared interface text from one of
 * five branches. Last, it builds a 49-entry table catalogue that pairs each database table name
 * with a display name, taken partly from those texts and partly from a second switch on the same
 * language code. The order is binding: mainDirectory must already be set, the language must be
 * read before the texts, and the texts must be filled before any display name copies them.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TextDocument : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sets every shared setting, working folder and interface text in one pass. Each field
        /// gets a value here, even if only an empty string, so later code never reads an unset one.
        /// </summary>
        private void DeclareCommonParameters()
        {
            // The program name and version are fixed here. They are not read from the assembly, so
            // both must be edited by hand for each build.
            this.thisProgramName = "EconExact";
            // The version is plain text. Nothing here parses it, splits it into parts or checks
            // that each part is a number, so a typo in it goes through unnoticed.
            this.thisProgramVersion = "1.2.5.6";
            // Convert.ToInt32 on an int literal returns the same number, so the three date parts
            // reach the DateTime constructor unchanged. With a valid year, month and day the
            // constructor succeeds and the catch branch never runs. That branch is reached only if
            // these numbers are edited into an impossible date, such as month 13 or day 30 in
            // February.
            try
            {
                // If the DateTime constructor throws, the catch below uses the current date minus
                // ten years instead. The version date then always holds a value, just an
                // approximate one.
                this.thisProgramVersionDate = new DateTime(Convert.ToInt32(2021), Convert.ToInt32(3), Convert.ToInt32(12));
            }
            catch (Exception)
            {
                // This fallback date moves with the system clock, so it is different on every run.
                this.thisProgramVersionDate = DateTime.Now.AddYears(-10);
            }
            // Set to true on every run. No build symbol, setting or argument changes it in this
            // method, so any other value takes a code change.
            this.releaseVersion = true;
            // The key and the pipe name below are fixed literals built into the program. Changing
            // either takes a rebuild rather than a setting.
            this.serverKey = "SERVER_KEY_PLACEHOLDER";
            this.serverPipe = "EconExact1";
            // Starts as an empty string and is not filled anywhere in this method, unlike
            // serverKey just above, which always holds its literal.
            this.userDefinedServerKey = "";
            // Every folder below is built by plain string concatenation onto mainDirectory.
            // mainDirectory must therefore be set before this method runs and must end with a
            // backslash. For example, "C:\App\" becomes "C:\App\Form\". Without the trailing
            // backslash it would become "C:\AppForm\".
            this.formDirectory = this.mainDirectory + "Form\\";
            // Each folder name also ends in its own backslash, so a file name can be appended
            // straight on. For example, with mainDirectory "C:\App\", tempDirectory + "a.tmp"
            // gives "C:\App\Temp\a.tmp". Only the strings are built here; no folder is created or
            // checked for existence.
            this.tempDirectory = this.mainDirectory + "Temp\\";
            this.serverDirectory = this.mainDirectory + "Server\\";
            this.binDirectory = this.mainDirectory + "BIN\\";
            this.resourcesDirectory = this.mainDirectory + "Resources\\";
            this.exeDirectory = this.mainDirectory + "EXE\\";
            this.databaseDirectory = this.mainDirectory + "Databases\\";
            this.backupDirectory = this.mainDirectory + "Backups\\";
            this.templateDirectory = this.mainDirectory + "Templates\\";
            // The folder on disk is COM. The field name webDirectory does not match it, so look at
            // this string, not the field name, when looking for the folder.
            this.webDirectory = this.mainDirectory + "COM\\";
            // Loads and saves are each allowed 3 attempts. The pause between attempts is given in
            // timeBetweenSaveLoad, so a load that keeps failing waits at most 2 × 500 units in
            // total, one pause between each pair of attempts.
            this.maxLoadAttempts = 3;
            // Saves get the same limit as loads but in a separate field, so either count can be
            // changed without touching the other.
            this.maxSaveAttempts = 3;
            // One pause value is shared by loads and saves. Raising it to 1000 would make a load
            // that fails all 3 attempts wait 2 × 1000 = 2000 units in total, and a failing save
            // the same.
            this.timeBetweenSaveLoad = 500;
            // These colours mark the state of edited text: changed, saved and invalid. Keep the
            // three visibly different from each other.
            this.colorChangedText = Color.DarkGreen;
            this.colorSavedText = Color.Black;
            this.colorInvalidText = Color.DarkRed;
            // All connection state starts out empty or false. A later step fills it in once a
            // server or TCP endpoint is chosen.
            this.boolLocalServer = false;
            // Both mode flags, boolLocalServer here and boolTcpClient below, start false, so after
            // this method neither is switched on until other code sets one.
            this.currentServer = "";
            this.currentConnectionName = "";
            this.currentUserName = "";
            // The user password starts as an empty string like the user name, not null, in keeping
            // with the rule that every field gets a value here.
            this.currentUserPassword = "";
            this.boolTcpClient = false;
            this.currentTcpIPAdress = "";
            // Usable TCP ports run from 1 to 65535, so 0 cannot be a chosen endpoint port.
            // Together with the empty address above, it leaves the TCP endpoint unset.
            this.currentTcpPort = 0;
            // One ToolTip instance is created here. Code that shows list view tips reuses it
            // rather than making a new one each time.
            this.toolTipListView = new ToolTip();
            // The saved SQL query text starts as an empty string, not null, like the other text
            // fields in this method.
            this.strHistorySqlQuery = "";
            // The connection attempt counter starts at 0 and is allowed to reach 6.
            this.connectionAttempt = 0;
            this.maxConnectionAttempt = 6;
            // The advanced file settings start switched off. The settings and users file names
            // below both start empty, so nothing names either file after this method runs.
            this.useAdvancedFileSettings = false;
            this.fileNameFileSettings = "";
            this.fileNameFileUsers = "";
            // The local IP address is left empty. Unlike the machine and user names read next, it
            // is not looked up here.
            this.localIpAddress = "";
            // The machine name and user name are read once, when this method runs. They are not
            // refreshed if either one changes while the program is running.
            this.localMachineName = Environment.MachineName;
            // Environment.UserName gives the operating system account the process runs under. It
            // has nothing to do with currentUserName above, which starts empty.
            this.localUserName = Environment.UserName;
            // The invariant culture is kept apart for SQL text. Numbers written into queries then
            // always use "." as the decimal point, whatever the user's regional settings are.
            this.cultureSql = CultureInfo.InvariantCulture;
            // Empty until the check below runs. The two ifs that follow can only set it to "," or
            // ".".
            this.strDecimal = "";
            // Convert.ToString(double) formats with the current culture, so the text of 1.2 shows
            // which decimal separator this machine uses. On a Swedish machine it gives "1,2", so
            // strDecimal becomes ",". On an English machine it gives "1.2", so strDecimal becomes
            // ".".
            string text = Convert.ToString(1.2);
            // If the text holds neither "," nor ".", strDecimal stays an empty string.
            if (text.Contains(","))
            {
                this.strDecimal = ",";
            }
            // This check comes after the comma check, so if the formatted text held both
            // characters, "." would win.
            if (text.Contains("."))
            {
                this.strDecimal = ".";
            }
            // The language has to be known before the text block below, because that block chooses
            // its branch from this value.
            this.selectedLanguage = this.GetSelectedLanguage();
            // The save paths, PDF metadata, e-mail settings and folder names all start empty.
            // Other code sets them later from the user's settings.
            this.saveFileNameBill = "";
            // Each kind of output, whether bill, reminder, credit bill, document, offer or text
            // document, keeps its file name and its path in two separate fields. Every one starts
            // empty here.
            this.saveFileNameBillRemind = "";
            this.saveFileNameCreditBill = "";
            this.saveFilePathBill = "";
            this.saveFilePathBillRemind = "";
            this.saveFilePathCreditBill = "";
            this.saveFileNameDocumentCustomer = "";
            this.saveFileNameDocumentAgreement = "";
            this.saveFileNameDocumentCancel = "";
            this.saveFilePathDocumentCustomer = "";
            this.saveFilePathDocumentAgreement = "";
            this.saveFilePathDocumentCancel = "";
            this.saveFileNameOffer = "";
            this.saveFilePathOffer = "";
            // Both PDF passwords start empty, like the title, author, subject and keywords after
            // them.
            this.pdfUserPassword = "";
            this.pdfOwnerPassword = "";
            this.pdfTitle = "";
            this.pdfAuthor = "";
            this.pdfSubject = "";
            this.pdfKeywords = "";
            // The result ordering text starts empty, so nothing in this method adds any ordering.
            this.sqlOrderResults = "";
            // The e-mail port is held as text, while currentTcpPort above is given the number 0.
            // The two ports are stored in different forms.
            this.emailSmptServer = "";
            this.emailPort = "";
            // The pickup directory location is a folder path kept apart from the SMTP server and
            // port. All e-mail fields here start empty.
            this.emailPickupDirectoryLocation = "";
            this.emailFileName = "";
            this.emailUsername = "";
            this.emailPassword = "";
            // cultureName starts empty and is a separate field from cultureSql, which was already
            // fixed to the invariant culture above. Filling one does not change the other.
            this.cultureName = "";
            // The note and customer file folders start empty. They are not built from
            // mainDirectory like the folders at the start of this method.
            this.noteFileFolder = "";
            this.customerFileFolder = "";
            this.saveFileNameTextDocument = "";
            this.saveFilePathTextDocument = "";
            // Every interface text is reset to empty first. After that, exactly one language
            // branch below overwrites all of them.
            this.strStandard_CustomerName = "";
            this.strStandard_CustomerNumber = "";
            this.strStandard_OrgNr = "";
            this.strStandard_Order = "";
            this.strStandard_OrderAgreement = "";
            this.strStandard_OrderService = "";
            this.strStandard_OrderFee = "";
            this.strStandard_Bill = "";
            this.strStandard_BillRemind = "";
            this.strStandard_CreditBill = "";
            this.strStandard_Payment = "";
            this.strStandard_Customer = "";
            this.strStandard_OCRfile = "";
            this.strStandard_All = "";
            this.strStandard_Yes = "";
            this.strStandard_No = "";
            this.strStandard_UnknownFormat = "";
            this.strStandard_Message = "";
            this.strStandard_ErrorMessage = "";
            this.strStandard_QuestionMessage = "";
            this.strStandard_CouldNotFindAny = "";
            this.strStandard_ThatMatchesCriteria = "";
            this.strStandard_Bills = "";
            this.strStandard_BillReminds = "";
            this.strStandard_CreditBills = "";
            this.strStandard_Document = "";
            this.strStandard_Documents = "";
            this.strStandard_DocumentAgreement = "";
            this.strStandard_DocumentsAgreement = "";
            this.strStandard_DocumentCustomer = "";
            this.strStandard_DocumentsCustomer = "";
            this.strStandard_DocumentCancel = "";
            this.strStandard_DocumentsCancel = "";
            this.strStandard_Offer = "";
            this.strStandard_Offers = "";
            this.strStandard_Template = "";
            this.strStandard_TemplateService = "";
            this.strStandard_TemplateAgreement = "";
            this.strStandard_TemplateFee = "";
            this.strStandard_CancelConfirm = "";
            this.strStandard_Ticket = "";
            this.strStandard_Tickets = "";
            this.strStandard_Note = "";
            this.strStandard_TableNote = "";
            this.strStandard_Email = "";
            this.strStandard_EmailTemplate = "";
            this.strStandard_NewName = "";
            this.strStandard_Search = "";
            this.strStandard_PrimaryConnection = "";
            this.strStandard_Company = "";
            this.strStandard_OurReference = "";
            this.strStandard_YourReference = "";
            this.strStandard_Verification = "";
            this.strStandard_SearchString = "";
            this.strStandard_Terminated = "";
            this.strStandard_StockTransaction = "";
            this.strStandard_Custom = "";
            this.strStandard_Files = "";
            this.strStandard_TextDocument = "";
            this.strStandard_PrintedFile = "";
            this.strStandard_StoredFileDatabase = "";
            this.strStandard_StoredFileDirectory = "";
            this.strStandard_CreatedFiles = "";
            this.strStandard_None = "";
            // The language codes are compared exactly and are case sensitive. A code that matches
            // none of "en", "no", "de" or "fi" falls through to the final branch, which holds the
            // Swedish texts.
            if (this.selectedLanguage == "en")
            {
                // This branch needs the exact code "en". A value such as "EN" or "en-US" does not
                // match and falls through to the final branch instead.
                this.strStandard_CustomerName = "Customer name";
                this.strStandard_CustomerNumber = "Customer number";
                this.strStandard_OrgNr = "Org. number";
                this.strStandard_Order = "Order";
                this.strStandard_OrderAgreement = "Contract order";
                this.strStandard_OrderService = "Product order";
                this.strStandard_OrderFee = "Fee order";
                // Invoice texts come as a singular field here and a plural one, strStandard_Bills,
                // further down. The same split holds for reminders, credit bills, documents,
                // offers and tickets.
                this.strStandard_Bill = "Invoice";
                this.strStandard_BillRemind = "Reminder";
                this.strStandard_CreditBill = "Credit invoice";
                this.strStandard_Payment = "Payment";
                this.strStandard_Customer = "Customer";
                this.strStandard_OCRfile = "OCR file";
                this.strStandard_All = "All";
                this.strStandard_Yes = "Yes";
                this.strStandard_No = "No";
                this.strStandard_UnknownFormat = "Invalid format";
                this.strStandard_Message = "Message";
                this.strStandard_ErrorMessage = "Error message";
                this.strStandard_QuestionMessage = "Request";
                // This text ends with a space and strStandard_ThatMatchesCriteria starts in lower
                // case. The two are meant to be joined with a noun placed between them.
                this.strStandard_CouldNotFindAny = "Could not find any ";
                this.strStandard_ThatMatchesCriteria = "based on selected criteria";
                this.strStandard_Bills = "Invoices";
                this.strStandard_BillReminds = "Reminders";
                this.strStandard_CreditBills = "Credit invoices";
                this.strStandard_Document = "Document";
                this.strStandard_Documents = "Documents";
                this.strStandard_DocumentAgreement = "Contract document";
                this.strStandard_DocumentsAgreement = "Agreement documents";
                this.strStandard_DocumentCustomer = "Customer document";
                this.strStandard_DocumentsCustomer = "Customer documents";
                // DocumentCancel and CancelConfirm get the same text here. The shown text alone
                // cannot tell these two fields apart.
                this.strStandard_DocumentCancel = "Termination confirmation";
                this.strStandard_DocumentsCancel = "Termination confirmations";
                this.strStandard_Offer = "Offer / Order";
                this.strStandard_Offers = "Offers / Orders";
                // strStandard_Template shows "Article", while the three Template variants after it
                // use the word template. The shown words do not follow the field names one to one.
                this.strStandard_Template = "Article";
                this.strStandard_TemplateService = "Product template";
                this.strStandard_TemplateAgreement = "Contract template";
                this.strStandard_TemplateFee = "Fee template";
                this.strStandard_CancelConfirm = "Termination confirmation";
                this.strStandard_Ticket = "Ticket";
                this.strStandard_Tickets = "Tickets";
                this.strStandard_Note = "Note";
                // Note and TableNote share the text "Note" here, while the final branch gives them
                // different texts. They read differently on screen only in some languages.
                this.strStandard_TableNote = "Note";
                this.strStandard_Email = "E-mail";
                this.strStandard_EmailTemplate = "E-mail template";
                // The "New" and "None" markers are wrapped in dashes. This keeps them from looking
                // like a real name when they appear in a list.
                this.strStandard_NewName = "---New---";
                this.strStandard_Search = "Search";
                // The primary connection name is wrapped in "#" so that it stands apart from names
                // the user enters.
                this.strStandard_PrimaryConnection = "#Primary Connection#";
                this.strStandard_Company = "Company";
                this.strStandard_OurReference = "Our reference";
                this.strStandard_YourReference = "Your reference";
                this.strStandard_Verification = "Verification";
                // SearchString differs from Search only by its trailing dots, so a text comparison
                // still tells the two apart.
                this.strStandard_SearchString = "Search ...";
                this.strStandard_Terminated = "Canceled";
                this.strStandard_StockTransaction = "Transaction";
                this.strStandard_Custom = "Custom";
                this.strStandard_Files = "Files";
                this.strStandard_TextDocument = "Text document";
                // PrintedFile, StoredFileDatabase and StoredFileDirectory hold three distinct
                // texts in every branch, so the three file states never share a label.
                this.strStandard_PrintedFile = "Created";
                this.strStandard_StoredFileDatabase = "Stored in database";
                this.strStandard_StoredFileDirectory = "Stored file system";
                this.strStandard_CreatedFiles = "Created files";
                this.strStandard_None = "--None---";
            }
            else if (this.selectedLanguage == "no")
            {
                // This branch needs the exact code "no" and fills the same fields as the English
                // branch, with different texts.
                this.strStandard_CustomerName = "Kundenavn";
                this.strStandard_CustomerNumber = "Kundenummer";
                this.strStandard_OrgNr = "Org. nummer";
                this.strStandard_Order = "Ordre";
                this.strStandard_OrderAgreement = "Avtalsordre";
                this.strStandard_OrderService = "Produktordre";
                this.strStandard_OrderFee = "Avgiftsordre";
                this.strStandard_Bill = "Faktura";
                this.strStandard_BillRemind = "Påminnelse";
                this.strStandard_CreditBill = "Kredittfaktura";
                this.strStandard_Payment = "Betaling";
                this.strStandard_Customer = "Kunde";
                this.strStandard_OCRfile = "OCR fil";
                this.strStandard_All = "Alle";
                this.strStandard_Yes = "Ja";
                this.strStandard_No = "Nei";
                this.strStandard_UnknownFormat = "Ugyldig format";
                this.strStandard_Message = "Melding";
                this.strStandard_ErrorMessage = "Feilmelding";
                this.strStandard_QuestionMessage = "Request";
                this.strStandard_CouldNotFindAny = "Fant ingen";
                this.strStandard_ThatMatchesCriteria = "Basert på utvalgte kriterier";
                this.strStandard_Bills = "Fakturaer";
                this.strStandard_BillReminds = "Påminnelser";
                this.strStandard_CreditBills = "Kredittfakturaer";
                this.strStandard_Document = "Dokument";
                this.strStandard_Documents = "Dokumenter";
                this.strStandard_DocumentAgreement = "Avtaledokument";
                this.strStandard_DocumentsAgreement = "Avtaledokumenter";
                this.strStandard_DocumentCustomer = "Kundedokument";
                this.strStandard_DocumentsCustomer = "Kundedokumenter";
                this.strStandard_DocumentCancel = "Oppsigelsebekreftelse";
                this.strStandard_DocumentsCancel = "Oppsigelsebekreftelser";
                this.strStandard_Offer = "Ordre / Tilbud";
                this.strStandard_Offers = "Ordrer / Tilbud";
                this.strStandard_Template = "Artikkel";
                this.strStandard_TemplateService = "Produktartikkel";
                this.strStandard_TemplateAgreement = "Avtaleartikkel";
                this.strStandard_TemplateFee = "Avgiftartikkel";
                this.strStandard_CancelConfirm = "Oppsigelsebekreftelse";
                this.strStandard_Ticket = "Sak";
                this.strStandard_Tickets = "Saker";
                this.strStandard_Note = "Notat";
                this.strStandard_TableNote = "Notat";
                this.strStandard_Email = "E-post";
                this.strStandard_EmailTemplate = "E-postmal";
                this.strStandard_NewName = "--Ny--";
                this.strStandard_Search = "Søk";
                // The "#" wrapping of the primary connection name is kept in every branch, so the
                // marker stays apart from user names in each language.
                this.strStandard_PrimaryConnection = "#Primær tilkobling#";
                this.strStandard_Company = "Bedrift";
                this.strStandard_OurReference = "Vår referanse";
                this.strStandard_YourReference = "Deres referanse";
                this.strStandard_Verification = "Verifikasjon";
                this.strStandard_SearchString = "Søk ...";
                this.strStandard_Terminated = "Avlyst";
                this.strStandard_StockTransaction = "Transaksjon";
                this.strStandard_Custom = "Egen";
                this.strStandard_Files = "Filer";
                this.strStandard_TextDocument = "Tekstdokument";
                this.strStandard_PrintedFile = "Opprettet";
                this.strStandard_StoredFileDatabase = "Lagret i database";
                this.strStandard_StoredFileDirectory = "Lagret i filsystem";
                this.strStandard_CreatedFiles = "Opprettede filer";
                this.strStandard_None = "---Ingen---";
            }
            else if (this.selectedLanguage == "de")
            {
                // This branch needs the exact code "de". As in the other branches, every interface
                // field gets a text here.
                this.strStandard_CustomerName = "Kundenavn";
                this.strStandard_CustomerNumber = "Kundenummer";
                this.strStandard_OrgNr = "Org. nummer";
                this.strStandard_Order = "Ordre";
                this.strStandard_OrderAgreement = "Aftaleordre";
                this.strStandard_OrderService = "Produktordre";
                this.strStandard_OrderFee = "Gebyrordre";
                this.strStandard_Bill = "Faktura";
                this.strStandard_BillRemind = "Påmindelse";
                this.strStandard_CreditBill = "Kreditfaktura";
                this.strStandard_Payment = "Betaling";
                this.strStandard_Customer = "Kunde";
                this.strStandard_OCRfile = "OCR fil";
                this.strStandard_All = "Alle";
                this.strStandard_Yes = "Ja";
                this.strStandard_No = "Nei";
                this.strStandard_UnknownFormat = "Ugyldigt format";
                this.strStandard_Message = "Meddelelse";
                this.strStandard_ErrorMessage = "Fejlmeddelelse";
                this.strStandard_QuestionMessage = "Anmodning";
                this.strStandard_CouldNotFindAny = "Kunne ikke finde";
                this.strStandard_ThatMatchesCriteria = "baseret på udvalgte kriterier";
                this.strStandard_Bills = "Fakturaer";
                this.strStandard_BillReminds = "Påmindelser";
                this.strStandard_CreditBills = "Kreditfakturaer";
                this.strStandard_Document = "Dokument";
                this.strStandard_Documents = "Dokumenter";
                this.strStandard_DocumentAgreement = "Aftaledokument";
                this.strStandard_DocumentsAgreement = "Aftaledokumenter";
                this.strStandard_DocumentCustomer = "Kundedokument";
                this.strStandard_DocumentsCustomer = "Kundedokumenter";
                this.strStandard_DocumentCancel = "Opsigelsesbekræftelse";
                this.strStandard_DocumentsCancel = "Opsigelsesbekræftelser";
                this.strStandard_Offer = "Ordre / Tilbud";
                this.strStandard_Offers = "Ordrer / Tilbud";
                this.strStandard_Template = "Artikel";
                this.strStandard_TemplateService = "Produktartikel";
                this.strStandard_TemplateAgreement = "Aftaleartikel";
                this.strStandard_TemplateFee = "Gebyrartikel";
                this.strStandard_CancelConfirm = "Opsigelsesbekræftelse";
                this.strStandard_Ticket = "Sag";
                this.strStandard_Tickets = "Sager";
                this.strStandard_Note = "Note";
                this.strStandard_TableNote = "Note";
                this.strStandard_Email = "E-mail";
                this.strStandard_EmailTemplate = "E-mailskabelon";
                // NewName is wrapped in three dashes here and in two in the "no" and final
                // branches. Its exact text, and so its length, differs between languages.
                this.strStandard_NewName = "---Ny---";
                this.strStandard_Search = "Søg";
                this.strStandard_PrimaryConnection = "#Primær forbindelse#";
                this.strStandard_Company = "Selskab";
                this.strStandard_OurReference = "Vores reference";
                this.strStandard_YourReference = "Deres reference";
                this.strStandard_Verification = "Verifikation";
                this.strStandard_SearchString = "Søg ...";
                this.strStandard_Terminated = "Annuleret";
                this.strStandard_StockTransaction = "Transaktion";
                this.strStandard_Custom = "Egen";
                this.strStandard_Files = "Filer";
                this.strStandard_TextDocument = "Tekstdokument";
                this.strStandard_PrintedFile = "Oprettet";
                this.strStandard_StoredFileDatabase = "Gemt i database";
                this.strStandard_StoredFileDirectory = "Gemt i filsystem";
                this.strStandard_CreatedFiles = "Oprettede filer";
                this.strStandard_None = "---Ingen---";
            }
            else if (this.selectedLanguage == "fi")
            {
                // This branch needs the exact code "fi". As in English, Note and TableNote get the
                // same text here.
                this.strStandard_CustomerName = "Asiakkaan nimi";
                this.strStandard_CustomerNumber = "Asiakasnumero";
                this.strStandard_OrgNr = "Org. numero";
                this.strStandard_Order = "Tilaus";
                this.strStandard_OrderAgreement = "Sopimusjärjestys";
                this.strStandard_OrderService = "Tuotteen tilaus";
                this.strStandard_OrderFee = "Maksutilaus";
                this.strStandard_Bill = "Lasku";
                this.strStandard_BillRemind = "Muistutus";
                this.strStandard_CreditBill = "Luottolaskutus";
                this.strStandard_Payment = "Maksu";
                this.strStandard_Customer = "Asiakas";
                this.strStandard_OCRfile = "OCR-tiedosto";
                this.strStandard_All = "Kaikki";
                this.strStandard_Yes = "Kyllä";
                this.strStandard_No = "Ei";
                this.strStandard_UnknownFormat = "Virheellinen muoto";
                this.strStandard_Message = "Viesti";
                this.strStandard_ErrorMessage = "Virheilmoitus";
                this.strStandard_QuestionMessage = "Request";
                this.strStandard_CouldNotFindAny = "Ei löydy mitään";
                this.strStandard_ThatMatchesCriteria = "valittujen kriteerien perusteella";
                this.strStandard_Bills = "Laskut";
                this.strStandard_BillReminds = "Muistutukset";
                this.strStandard_CreditBills = "Luottolaskut";
                this.strStandard_Document = "Asiakirja";
                this.strStandard_Documents = "Dokumentit";
                this.strStandard_DocumentAgreement = "Sopimusasiakirja";
                this.strStandard_DocumentsAgreement = "Sopimusasiakirjat";
                this.strStandard_DocumentCustomer = "Asiakastieto";
                this.strStandard_DocumentsCustomer = "Asiakastiedostot";
                this.strStandard_DocumentCancel = "Lopetuksen vahvistus";
                this.strStandard_DocumentsCancel = "Lopetuksen vahvistaminen";
                this.strStandard_Offer = "Tarjous / tilaus";
                this.strStandard_Offers = "Tarjoukset / tilaukset";
                this.strStandard_Template = "Artikkeli";
                this.strStandard_TemplateService = "Tuotemalli";
                this.strStandard_TemplateAgreement = "Sopimusmalli";
                this.strStandard_TemplateFee = "Maksumallit";
                this.strStandard_CancelConfirm = "Lopetuksen vahvistus";
                this.strStandard_Ticket = "Lippu";
                this.strStandard_Tickets = "Liput";
                this.strStandard_Note = "Huomaa";
                this.strStandard_TableNote = "Huomaa";
                this.strStandard_Email = "Sähköposti";
                this.strStandard_EmailTemplate = "Sähköpostimalli";
                this.strStandard_NewName = "---Uusi---";
                this.strStandard_Search = "Haku";
                this.strStandard_PrimaryConnection = "#Primäärinen yhteys#";
                this.strStandard_Company = "Yritys";
                this.strStandard_OurReference = "Referenssimme";
                this.strStandard_YourReference = "Viitisi";
                this.strStandard_Verification = "Vahvistus";
                this.strStandard_SearchString = "Etsi ...";
                this.strStandard_Terminated = "Peruutettu";
                this.strStandard_StockTransaction = "Tapahtuma";
                this.strStandard_Custom = "Mukautettu";
                this.strStandard_Files = "Tiedostot";
                this.strStandard_TextDocument = "Tekstitiedosto";
                this.strStandard_PrintedFile = "Luotu";
                this.strStandard_StoredFileDatabase = "Tallennettu tietokantaan";
                this.strStandard_StoredFileDirectory = "Tallennettu tiedostojärjestelmä";
                this.strStandard_CreatedFiles = "Luotu tiedosto";
                this.strStandard_None = "---Ei mitään---";
            }
            else
            {
                // Reached for every code not matched above, including null, since null equals none
                // of the four codes. These texts are the fallback set.
                this.strStandard_CustomerName = "Kundnamn";
                this.strStandard_CustomerNumber = "Kundnummer";
                this.strStandard_OrgNr = "Organisationsnummer";
                this.strStandard_Order = "Order";
                this.strStandard_OrderAgreement = "Avtalsorder";
                this.strStandard_OrderService = "Produktorder";
                this.strStandard_OrderFee = "Avgift";
                this.strStandard_Bill = "Faktura";
                this.strStandard_BillRemind = "Påminnelse";
                this.strStandard_CreditBill = "Kreditfaktura";
                this.strStandard_Payment = "Inbetalning";
                this.strStandard_Customer = "Kund";
                this.strStandard_OCRfile = "OCR-fil";
                this.strStandard_All = "Alla";
                this.strStandard_Yes = "Ja";
                this.strStandard_No = "Nej";
                this.strStandard_UnknownFormat = "Ogiltigt format";
                this.strStandard_Message = "Meddelande";
                this.strStandard_ErrorMessage = "Felmeddelande";
                this.strStandard_QuestionMessage = "Förfrågan";
                this.strStandard_CouldNotFindAny = "Fann inga";
                this.strStandard_ThatMatchesCriteria = "utifrån valda kriteria";
                this.strStandard_Bills = "Fakturor";
                this.strStandard_BillReminds = "Påminnelser";
                this.strStandard_CreditBills = "Kreditfakturor";
                this.strStandard_Document = "Dokument";
                // Here Document and Documents share one text, as do the agreement pair and the
                // customer pair. Singular and plural read the same in this branch for those three.
                this.strStandard_Documents = "Dokument";
                this.strStandard_DocumentAgreement = "Avtalsdokument";
                this.strStandard_DocumentsAgreement = "Avtalsdokument";
                this.strStandard_DocumentCustomer = "Kunddokument";
                this.strStandard_DocumentsCustomer = "Kunddokument";
                this.strStandard_DocumentCancel = "Uppsägningsbekräftelse";
                this.strStandard_DocumentsCancel = "Uppsägningsbekräftelser";
                this.strStandard_Offer = "Offert / Order";
                this.strStandard_Offers = "Offerter / Order";
                this.strStandard_Template = "Artikel";
                this.strStandard_TemplateService = "Produktartikel";
                this.strStandard_TemplateAgreement = "Avtalsartikel";
                this.strStandard_TemplateFee = "Avgiftsartikel";
                this.strStandard_CancelConfirm = "Uppsägningsbekräftelse";
                this.strStandard_Ticket = "Ärende";
                this.strStandard_Tickets = "Ärenden";
                // Note and TableNote differ in this branch. TableNote feeds the display name of
                // table index 36 below, while table Note at index 21 is given its own assignment,
                // which happens to match strStandard_Note here.
                this.strStandard_Note = "Ärendenotering";
                this.strStandard_TableNote = "Notering";
                this.strStandard_Email = "E-post";
                this.strStandard_EmailTemplate = "E-postmall";
                this.strStandard_NewName = "--Ny--";
                this.strStandard_Search = "Sök";
                this.strStandard_PrimaryConnection = "#Primär anslutning#";
                this.strStandard_Company = "Företag";
                this.strStandard_OurReference = "Vår referens";
                this.strStandard_YourReference = "Er referens";
                this.strStandard_Verification = "Verifikation";
                this.strStandard_SearchString = "Sök...";
                this.strStandard_Terminated = "Makulerad";
                this.strStandard_StockTransaction = "Manuell";
                this.strStandard_Custom = "Egen";
                this.strStandard_Files = "Filer";
                this.strStandard_TextDocument = "Textdokument";
                this.strStandard_PrintedFile = "Skapad";
                this.strStandard_StoredFileDatabase = "Lagrad i databas";
                this.strStandard_StoredFileDirectory = "Lagrad på filsystem";
                this.strStandard_CreatedFiles = "Skapade filer";
                this.strStandard_None = "--Ingen--";
            }
            // The table list has a fixed size of 49. The position of each table in it is fixed by
            // the assignments below, so code elsewhere that uses these indices depends on this
            // exact order. If a table is added, the array size must grow with it, and it must be
            // given a Name and a ShowName.
            this.mainDatabaseTable = new TextDocument.MainDatabaseTables[49];
            // index counts from 0 up to mainDatabaseTable.Length, which is 49, so every slot from
            // 0 to 48 gets an entry before any field is set.
            int index = 0;
            // Every entry is created before any Name is set. Setting a field on an entry that was
            // never created would fail.
            while (index < this.mainDatabaseTable.Length)
            {
                // Each slot gets its own new instance. Setting Name or ShowName on one entry
                // therefore never changes another.
                this.mainDatabaseTable[index] = new TextDocument.MainDatabaseTables();
                index++;
            }
            // The Name values are the table names in the database. Unlike the ShowName values,
            // they are the same for every language.
            this.mainDatabaseTable[0].Name = "AgreementPost";
            // Indices 0 to 47 follow the names in alphabetical order, ignoring letter case. For
            // example, index 9 is Customer, index 22 OCRfile comes before index 23 OCRProfile, and
            // index 47 is YourReference.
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
            // Offer was added last, at index 48, and is not in alphabetical order with the others.
            // Moving it would shift that index for any code that uses it.
            this.mainDatabaseTable[48].Name = "Offer";
            // These display names reuse the interface texts chosen above. This is why this block
            // must come after the language block: run earlier, every one of these names would be
            // an empty string.
            this.mainDatabaseTable[1].ShowName = this.strStandard_Bill;
            // For example, with the code "en" index 1 shows "Invoice", and with any unmatched code
            // it shows "Faktura". Its Name stays "Bill" in both cases.
            this.mainDatabaseTable[2].ShowName = this.strStandard_BillRemind;
            this.mainDatabaseTable[4].ShowName = this.strStandard_Company;
            this.mainDatabaseTable[6].ShowName = this.strStandard_CreditBill;
            this.mainDatabaseTable[9].ShowName = this.strStandard_Customer;
            this.mainDatabaseTable[13].ShowName = this.strStandard_DocumentAgreement;
            // Index 15 uses strStandard_DocumentCancel, not strStandard_CancelConfirm. The two
            // hold the same text in every branch, so the shown name is the same either way.
            this.mainDatabaseTable[15].ShowName = this.strStandard_DocumentCancel;
            this.mainDatabaseTable[17].ShowName = this.strStandard_DocumentCustomer;
            this.mainDatabaseTable[22].ShowName = this.strStandard_OCRfile;
            this.mainDatabaseTable[26].ShowName = this.strStandard_OrderAgreement;
            this.mainDatabaseTable[27].ShowName = this.strStandard_OrderFee;
            this.mainDatabaseTable[28].ShowName = this.strStandard_OrderService;
            this.mainDatabaseTable[29].ShowName = this.strStandard_OurReference;
            this.mainDatabaseTable[30].ShowName = this.strStandard_Payment;
            // Index 36 takes strStandard_TableNote, while index 21, the Note table, gets its
            // display name from the language switch below. The two note tables are named from
            // different places.
            this.mainDatabaseTable[36].ShowName = this.strStandard_TableNote;
            this.mainDatabaseTable[37].ShowName = this.strStandard_TemplateAgreement;
            this.mainDatabaseTable[38].ShowName = this.strStandard_TemplateFee;
            this.mainDatabaseTable[39].ShowName = this.strStandard_TemplateService;
            this.mainDatabaseTable[40].ShowName = this.strStandard_Ticket;
            this.mainDatabaseTable[42].ShowName = this.strStandard_Verification;
            this.mainDatabaseTable[47].ShowName = this.strStandard_YourReference;
            // Offer uses the singular strStandard_Offer, which in every branch pairs offer and
            // order in one label, such as "Offer / Order" in English.
            this.mainDatabaseTable[48].ShowName = this.strStandard_Offer;
            // The language branches below set ShowName for the remaining indices. Together with
            // the shared block above, this gives all 49 tables a display name in every language.
            if (this.selectedLanguage == "en")
            {
                // Several tables share the same display name here. Indices 5, 7 and 8 are all
                // credit invoice items, and indices 18 and 33 are both invoice items. A ShowName
                // therefore does not identify one table on its own; use Name for that.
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
                // Indices 24 and 25 differ here only in letter case, "OCR profile item" against
                // "OCR Profile item". A case-insensitive comparison treats them as equal.
                this.mainDatabaseTable[25].ShowName = "OCR Profile item";
                this.mainDatabaseTable[31].ShowName = "Search profile";
                this.mainDatabaseTable[32].ShowName = "Search results";
                this.mainDatabaseTable[33].ShowName = "Invoice item";
                this.mainDatabaseTable[34].ShowName = "Database log";
                this.mainDatabaseTable[35].ShowName = "Supplier";
                this.mainDatabaseTable[41].ShowName = "VAT";
                // Index 43 has the database Name VerificationAccount but shows just "Account"
                // here. Look it up by Name, not by this text.
                this.mainDatabaseTable[43].ShowName = "Account";
                this.mainDatabaseTable[44].ShowName = "Verification item";
                this.mainDatabaseTable[45].ShowName = "Verification template";
                this.mainDatabaseTable[46].ShowName = "Verification template item";
            }
            else if (this.selectedLanguage == "no")
            {
                // The "no" branch sets the same 27 indices as the English one, which are all the
                // indices outside the 22 already set from shared texts above. That makes 22 + 27 =
                // 49.
                this.mainDatabaseTable[0].ShowName = "Avtaleoppføring";
                this.mainDatabaseTable[3].ShowName = "Kampanje";
                // As in English, indices 5, 7 and 8 share one display name in this branch, and so
                // do 18 and 33.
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
                // Indices 24 and 25 have identical display names in this branch, with no
                // difference in case.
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
            else if (this.selectedLanguage == "de")
            {
                // The "de" branch covers the same 27 indices. Here 5, 7 and 8 share a name again,
                // as do 18 and 33, and also 24 and 25.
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
            else if (this.selectedLanguage == "fi")
            {
                // In the "fi" branch indices 18 and 33 get two different display names, unlike the
                // other branches. Indices 5, 7 and 8, and also 24 and 25, still share theirs.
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
                // The fallback branch runs for any code not matched above, so even an unknown code
                // leaves every one of the 49 indices with a display name.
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
                // Index 21 gets "Ärendenotering", the same text as strStandard_Note in this
                // branch, while index 36 took strStandard_TableNote, "Notering".
                this.mainDatabaseTable[21].ShowName = "Ärendenotering";
                this.mainDatabaseTable[23].ShowName = "OCR Profil";
                this.mainDatabaseTable[24].ShowName = "OCR Profilspost";
                this.mainDatabaseTable[25].ShowName = "OCR Profilspost";
                this.mainDatabaseTable[31].ShowName = "Sökprofil";
                this.mainDatabaseTable[32].ShowName = "Sökresultat";
                // Indices 18 and 33 share "Fakturapost" here, and 24 and 25 share "OCR
                // Profilspost" below, so only Name identifies each of these tables.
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
