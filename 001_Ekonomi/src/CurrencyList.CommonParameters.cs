/*
 * Sets up the form's shared settings in one pass, without touching any database. It first fills
 * fixed values: program identity, folder paths built on mainDirectory, retry limits, edit-state
 * text colors, blank connection, file, e-mail and PDF fields, and a decimal separator read from
 * the current culture. It then asks GetSelectedLanguage for a language code and fills the
 * strStandard_ labels from one of five branches. Any code that is not recognized takes the final
 * else branch. Last, it builds the 49-entry mainDatabaseTable array, pairing each fixed table Name
 * with a ShowName; the labels must be set before that step because several ShowName values are
 * copied from them.
 */
using System;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using ZXing.Aztec.Internal;
using System.Management;
using System.Linq;
using BarcodeLib;
using System.Data.SqlClient;
using System.Globalization;
using System.Net.Mail;
using System.Net.Sockets;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data.OleDb;
using ZXing.Client.Result;
using System.DirectoryServices;
using ZXing.QrCode.Internal;

namespace Ekonomi
{
    public partial class CurrencyList : Form
    {
        #region Deklarer Felles Parametre

        //Denne funksjonen brukes til å deklarere parameteret felles for hele programmet
        //Disse parameterene er ikke avhengig av databasen

        private void DeclareCommonParameters()
        {
            // The method runs straight through and keeps everything in fields of the form, so code
            // that reads any of these fields must run after it. The program name and version are
            // fixed literals here rather than values read from the assembly, so both must be
            // edited by hand for a new build.
            this.thisProgramName = "EconExact";
            this.thisProgramVersion = "1.2.5.6";

            // The build date is made from fixed year, month and day numbers, and the
            // Convert.ToInt32 calls return the same integers they receive. The try block guards
            // against the DateTime constructor throwing for an out-of-range year, month or day, so
            // the field is never left at its default.
            try
            {
                DateTime thisProgramVersionDate = new DateTime(Convert.ToInt32(2021), Convert.ToInt32(03), Convert.ToInt32(12));
                // The local variable only holds the value briefly before it is copied to the field
                // of the same name, so thisProgramVersionDate ends up as the fixed build date when
                // construction succeeds.
                this.thisProgramVersionDate = thisProgramVersionDate;
            }
            catch (Exception)
            {
                // If construction throws, the fallback date is ten years before the current local
                // time. This keeps the field a real past date instead of DateTime.MinValue, so
                // date comparisons against it still behave sensibly.
                DateTime thisProgramVersionDate = DateTime.Now.AddYears(-10);
                this.thisProgramVersionDate = thisProgramVersionDate;
            }

            // Set unconditionally to true; nothing in this method branches on it.
            this.releaseVersion = true;

            //Network security
            this.serverKey = "SERVER_KEY_PLACEHOLDER";
            // The pipe name is a fixed literal. userDefinedServerKey starts empty, so within this
            // method only serverKey holds a key value.
            this.serverPipe = "EconExact1";
            this.userDefinedServerKey = "";

            //Directory settings
            this.formDirectory = mainDirectory + "Form\\";
            // Each folder path is mainDirectory plus a subfolder name ending in a backslash, so a
            // file name can be appended directly. For example, a mainDirectory of "D:\App\" gives
            // a tempDirectory of "D:\App\Temp\". mainDirectory is read here, not set, so it must
            // already hold a value ending in a backslash. If it were null, the concatenation would
            // yield just the relative "Temp\".
            this.tempDirectory = mainDirectory + "Temp\\";
            this.serverDirectory = mainDirectory + "Server\\";
            // binDirectory and exeDirectory use upper-case folder names (BIN, EXE). On Windows'
            // case-insensitive file system these still match differently cased folders on disk.
            this.binDirectory = mainDirectory + "BIN\\";
            this.resourcesDirectory = mainDirectory + "Resources\\";
            this.exeDirectory = mainDirectory + "EXE\\";
            // Databases and backups get separate folders under the same root, so moving
            // mainDirectory moves both together.
            this.databaseDirectory = mainDirectory + "Databases\\";
            this.backupDirectory = mainDirectory + "Backups\\";
            this.templateDirectory = mainDirectory + "Templates\\";
            // The web folder is named COM on disk, so search for that folder name, not Web, when
            // tracing where these files live.
            this.webDirectory = mainDirectory + "COM\\";

            //Async settings
            this.maxLoadAttempts = 3;
            // Load and save retry limits are separate fields that both start at three; changing
            // one does not change the other.
            this.maxSaveAttempts = 3;
            // One pause value is set alongside both retry limits, so a slower or faster retry
            // rhythm for loads and saves is tuned from this single number.
            this.timeBetweenSaveLoad = 500;

            //Network settings
            this.colorChangedText = Color.DarkGreen;
            // Three text colors mark a field's edit state: dark green when changed, black once
            // saved and dark red when invalid. They are plain Color values, so changing one here
            // changes that state's look wherever the field is read.
            this.colorSavedText = Color.Black;
            this.colorInvalidText = Color.DarkRed;
            // Connection state starts as not local, with no server, connection name, user or
            // password.
            this.boolLocalServer = false;
            this.currentServer = "";
            this.currentConnectionName = "";
            this.currentUserName = "";
            this.currentUserPassword = "";
            this.boolTcpClient = false;
            this.currentTcpIPAdress = "";
            // TCP mode starts off with an empty address and port 0. Port 0 cannot be connected to,
            // so the address and port must be filled before any TCP connection is tried.
            this.currentTcpPort = 0;

            //Form settings
            this.toolTipListView = new ToolTip();

            //Sql settings
            this.strHistorySqlQuery = "";
            // connectionAttempt is a counter starting at zero, and maxConnectionAttempt caps it at
            // six. Because the counter is reset here, each call to this method starts the count
            // over.
            this.connectionAttempt = 0;
            // The cap of six connection attempts is independent of the three load and save
            // attempts set above; raising one has no effect on the others.
            this.maxConnectionAttempt = 6;

            //File settings
            this.useAdvancedFileSettings = false;
            // With useAdvancedFileSettings false and both file names blank, no settings file or
            // users file is named at this point.
            this.fileNameFileSettings = "";
            this.fileNameFileUsers = "";

            //Network settings
            this.localIpAddress = "";
            // Machine and user names come from Environment at the moment this runs, so they
            // reflect the Windows session that started the program. localIpAddress stays blank
            // here and is not derived from them.
            this.localMachineName = Environment.MachineName;
            this.localUserName = Environment.UserName;

            //Globalization settings
            this.cultureSql = CultureInfo.InvariantCulture;

            // cultureSql is fixed to the invariant culture for SQL text, while strDecimal follows
            // the user's culture. The two can differ: for example, strDecimal can be "," while
            // invariant formatting always writes ".". Clearing strDecimal first means it ends
            // empty when neither test below matches.
            this.strDecimal = "";

            // The separator is found by formatting a sample number rather than reading
            // NumberFormatInfo. Convert.ToString on a double uses the current culture, so 1.2
            // becomes "1,2" under a culture such as sv-SE and "1.2" under en-US.
            string strTestDecimal = Convert.ToString(1.2);

            // The tests run in this order, so a dot found by the second test replaces a comma set
            // by the first. If the culture's separator is neither, strDecimal stays empty.
            if (strTestDecimal.Contains(",") == true)
            {
                // With the "1,2" result from a comma culture, only this branch matches and
                // strDecimal ends as ",".
                this.strDecimal = ",";
            }

            if (strTestDecimal.Contains(".") == true)
            {
                // With the "1.2" result from a dot culture, only this branch matches and
                // strDecimal ends as ".".
                this.strDecimal = ".";
            }

            // GetSelectedLanguage supplies the code tested by both language blocks below. Only
            // "en", "no", "de" and "fi" have branches; any other value, including null or an empty
            // string, falls into the final else branch. Because the same field is tested twice, it
            // must not change between the label block and the table block.
            this.selectedLanguage = this.GetSelectedLanguage();

            // Save file names and paths for invoices, reminders, credit invoices, documents,
            // offers and text documents all start blank. None of them is built from the directory
            // fields above.
            this.saveFileNameBill = "";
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

            // PDF passwords and document metadata start empty.
            this.pdfUserPassword = "";
            this.pdfOwnerPassword = "";
            this.pdfTitle = "";
            this.pdfAuthor = "";
            this.pdfSubject = "";
            this.pdfKeywords = "";

            // sqlOrderResults starts as an empty string, so within this method no ordering text is
            // set.
            this.sqlOrderResults = "";

            // E-mail settings start empty. emailPort is a string field, unlike the integer
            // currentTcpPort, so any code that needs a number from it must parse it.
            this.emailSmptServer = "";
            this.emailPort = "";
            this.emailPickupDirectoryLocation = "";
            this.emailFileName = "";
            this.emailUsername = "";
            this.emailPassword = "";

            // cultureName is left blank here, separate from both cultureSql and the separator
            // derived from the current culture.
            this.cultureName = "";

            // The note and customer file folders start blank rather than being placed under
            // mainDirectory like the folders above.
            this.noteFileFolder = "";
            this.customerFileFolder = "";

            this.saveFileNameTextDocument = "";
            this.saveFilePathTextDocument = "";

            // Every label is blanked first, so a label that a language branch does not assign
            // reads as an empty string rather than null.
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
            // strStandard_None is the last label cleared. Each branch below sets it to a
            // dash-wrapped word so it stands apart from real names in lists.
            this.strStandard_None = "";

            // Exactly one of the five branches runs, and each assigns literal interface text to
            // the labels. These values must be in place before the table array is built, because
            // its first ShowName pass copies them.
            if (selectedLanguage == "en")
            {
                // English labels. strStandard_DocumentCancel and strStandard_CancelConfirm hold
                // the same text here, so matching on display text cannot tell those two apart.
                this.strStandard_CustomerName = "Customer name";
                this.strStandard_CustomerNumber = "Customer number";
                this.strStandard_OrgNr = "Org. number";
                this.strStandard_Order = "Order";
                this.strStandard_OrderAgreement = "Contract order";
                this.strStandard_OrderService = "Product order";
                this.strStandard_OrderFee = "Fee order";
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
                this.strStandard_DocumentCancel = "Termination confirmation";
                this.strStandard_DocumentsCancel = "Termination confirmations";
                this.strStandard_Offer = "Offer / Order";
                this.strStandard_Offers = "Offers / Orders";
                this.strStandard_Template = "Article";
                this.strStandard_TemplateService = "Product template";
                this.strStandard_TemplateAgreement = "Contract template";
                this.strStandard_TemplateFee = "Fee template";
                this.strStandard_CancelConfirm = "Termination confirmation";
                this.strStandard_Ticket = "Ticket";
                this.strStandard_Tickets = "Tickets";
                this.strStandard_Note = "Note";
                this.strStandard_TableNote = "Note";
                this.strStandard_Email = "E-mail";
                this.strStandard_EmailTemplate = "E-mail template";
                // The NewName and None texts are wrapped in dashes and PrimaryConnection in #
                // marks, which sets these entries apart visually from ordinary names in lists.
                this.strStandard_NewName = "---New---";
                this.strStandard_Search = "Search";
                this.strStandard_PrimaryConnection = "#Primary Connection#";
                this.strStandard_Company = "Company";
                this.strStandard_OurReference = "Our reference";
                this.strStandard_YourReference = "Your reference";
                this.strStandard_Verification = "Verification";
                this.strStandard_SearchString = "Search ...";
                this.strStandard_Terminated = "Canceled";
                this.strStandard_StockTransaction = "Transaction";
                this.strStandard_Custom = "Custom";
                this.strStandard_Files = "Files";
                this.strStandard_TextDocument = "Text document";
                this.strStandard_PrintedFile = "Created";
                this.strStandard_StoredFileDatabase = "Stored in database";
                this.strStandard_StoredFileDirectory = "Stored file system";
                this.strStandard_CreatedFiles = "Created files";
                this.strStandard_None = "--None---";
            }

            else if (selectedLanguage == "no")
            {
                // Labels for the "no" code; each assignment replaces the blank set above.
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

            else if (selectedLanguage == "de")
            {
                // Labels for the "de" code; as in the other branches, Note and TableNote share one
                // text.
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

            else if (selectedLanguage == "fi")
            {
                // Labels for the "fi" code.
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
                // Fallback labels for any code not matched above, including a missing or
                // unexpected language setting, so this is the default interface text. Only in this
                // branch do strStandard_Note and strStandard_TableNote differ; in the four named
                // branches they are identical.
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

            //Push table names to table object
            this.mainDatabaseTable = new MainDatabaseTables[49];

            // The array has 49 slots, indexes 0 through 48. Each slot gets its own new
            // MainDatabaseTables object so the Name and ShowName writes below do not hit null
            // elements. Adding a table means raising the array size and setting both Name and
            // ShowName for the new index in every language branch.
            for (int i = 0; i < this.mainDatabaseTable.Length; i++)
            {
                this.mainDatabaseTable[i] = new MainDatabaseTables();
            }

            // Name holds the database table name at a fixed index. The index and the name must
            // stay paired exactly as written, because the ShowName assignments below address the
            // same slots by number.
            this.mainDatabaseTable[00].Name = "AgreementPost";
            this.mainDatabaseTable[01].Name = "Bill";
            this.mainDatabaseTable[02].Name = "BillRemind";
            this.mainDatabaseTable[03].Name = "Campaign";
            this.mainDatabaseTable[04].Name = "Company";
            this.mainDatabaseTable[05].Name = "CreditAgreementPost";
            this.mainDatabaseTable[06].Name = "CreditBill";
            this.mainDatabaseTable[07].Name = "CreditFeePost";
            this.mainDatabaseTable[08].Name = "CreditServicePost";
            this.mainDatabaseTable[09].Name = "Customer";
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
            // Offer is placed last, at index 48, after the other tables; its display name comes
            // from strStandard_Offer below.
            this.mainDatabaseTable[48].Name = "Offer";

            // These 22 entries take their ShowName from the labels chosen above, so they appear in
            // the selected language without another branch. Strings are immutable, so assigning a
            // new value to a label later does not change a ShowName already set here.
            this.mainDatabaseTable[01].ShowName = strStandard_Bill;
            this.mainDatabaseTable[02].ShowName = strStandard_BillRemind;
            this.mainDatabaseTable[04].ShowName = strStandard_Company;
            this.mainDatabaseTable[06].ShowName = strStandard_CreditBill;
            this.mainDatabaseTable[09].ShowName = strStandard_Customer;
            this.mainDatabaseTable[13].ShowName = strStandard_DocumentAgreement;
            this.mainDatabaseTable[15].ShowName = strStandard_DocumentCancel;
            this.mainDatabaseTable[17].ShowName = strStandard_DocumentCustomer;
            this.mainDatabaseTable[22].ShowName = strStandard_OCRfile;
            this.mainDatabaseTable[26].ShowName = strStandard_OrderAgreement;
            this.mainDatabaseTable[27].ShowName = strStandard_OrderFee;
            this.mainDatabaseTable[28].ShowName = strStandard_OrderService;
            this.mainDatabaseTable[29].ShowName = strStandard_OurReference;
            this.mainDatabaseTable[30].ShowName = strStandard_Payment;
            this.mainDatabaseTable[36].ShowName = strStandard_TableNote;
            this.mainDatabaseTable[37].ShowName = strStandard_TemplateAgreement;
            this.mainDatabaseTable[38].ShowName = strStandard_TemplateFee;
            this.mainDatabaseTable[39].ShowName = strStandard_TemplateService;
            this.mainDatabaseTable[40].ShowName = strStandard_Ticket;
            this.mainDatabaseTable[42].ShowName = strStandard_Verification;
            this.mainDatabaseTable[47].ShowName = strStandard_YourReference;
            // The Offer entry shows the combined offer and order label, for example "Offer /
            // Order" in English.
            this.mainDatabaseTable[48].ShowName = strStandard_Offer;

            // The other 27 indexes get their ShowName from a second test on the same
            // selectedLanguage, using the same five-way split as the label block. A code that
            // picks the fallback labels therefore also picks the fallback table names. Together
            // with the 22 entries above, this gives each of the 49 entries a ShowName.
            if (selectedLanguage == "en")
            {
                // In this branch several tables share a display name. CreditAgreementPost,
                // CreditFeePost and CreditServicePost (indexes 5, 7 and 8) all show as "Credit
                // invoice item", and FeePost and ServicePost (18 and 33) both show as "Invoice
                // item". Code that must tell these tables apart has to use Name, not ShowName.
                this.mainDatabaseTable[00].ShowName = "Contract item";
                this.mainDatabaseTable[03].ShowName = "Campaign";
                this.mainDatabaseTable[05].ShowName = "Credit invoice item";
                this.mainDatabaseTable[07].ShowName = "Credit invoice item";
                this.mainDatabaseTable[08].ShowName = "Credit invoice item";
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
                // Table display names for the "no" code; indexes 5, 7 and 8 again share one text,
                // as do 18 and 33.
                this.mainDatabaseTable[00].ShowName = "Avtaleoppføring";
                this.mainDatabaseTable[03].ShowName = "Kampanje";
                this.mainDatabaseTable[05].ShowName = "Kredittfakturaoppføring";
                this.mainDatabaseTable[07].ShowName = "Kredittfakturaoppføring";
                this.mainDatabaseTable[08].ShowName = "Kredittfakturaoppføring";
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
                // Table display names for the "de" code, covering the same 27 indexes as the other
                // branches.
                this.mainDatabaseTable[00].ShowName = "Kontraktselement";
                this.mainDatabaseTable[03].ShowName = "Kampagne";
                this.mainDatabaseTable[05].ShowName = "Kreditfakturaelement";
                this.mainDatabaseTable[07].ShowName = "Kreditfakturaelement";
                this.mainDatabaseTable[08].ShowName = "Kreditfakturaelement";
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
                // Table display names for the "fi" code. Here FeePost (18) and ServicePost (33)
                // show different texts, unlike in the other branches.
                this.mainDatabaseTable[00].ShowName = "Sopimusosa";
                this.mainDatabaseTable[03].ShowName = "Kampanja";
                this.mainDatabaseTable[05].ShowName = "Luotto laskuerä";
                this.mainDatabaseTable[07].ShowName = "Luotto laskuerä";
                this.mainDatabaseTable[08].ShowName = "Luotto laskuerä";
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
                // Fallback table display names, used whenever the fallback labels were used above.
                // The three credit post tables (5, 7, 8) share one text, as do FeePost and
                // ServicePost (18, 33).
                this.mainDatabaseTable[00].ShowName = "Avtalspost";
                this.mainDatabaseTable[03].ShowName = "Kampanj";
                this.mainDatabaseTable[05].ShowName = "Kreditfakturapost";
                this.mainDatabaseTable[07].ShowName = "Kreditfakturapost";
                this.mainDatabaseTable[08].ShowName = "Kreditfakturapost";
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
                // Index 46 is the last one this branch sets; index 47 (YourReference) and index 48
                // (Offer) were already filled from the labels above.
                this.mainDatabaseTable[46].ShowName = "Verifikationsmallspost";
            }
        }

        #endregion
    }
}
