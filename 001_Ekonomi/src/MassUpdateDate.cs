/*
 * Sets up the form's shared state in a single method that returns nothing and writes only to
 * fields declared elsewhere in the partial class. It sets the program's name, version and build
 * date, and derives every working folder from mainDirectory. It sets retry limits and text
 * colours, clears all connection, file, PDF and e-mail settings, and works out the current
 * culture's decimal separator. It then fills a block of interface labels in the language returned
 * by GetSelectedLanguage. Last, it builds a 49-entry list that pairs each database table name with
 * a display name, and 22 of those display names are copied from the labels just chosen. Every
 * field it touches is overwritten, so a repeat call resets connection and file state as well as
 * reloading the labels.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Globalization;
using System.Management;
using System.Net.Sockets;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Globalization;
using System.DirectoryServices;
using System.Timers;
using System.Management.Instrumentation;

using ZXing;

namespace Ekonomi
{
    public partial class MassUpdateDate : System.Windows.Forms.Form
    {
        #region Declare common parameters

        /// <summary>
        /// Two values read here must already be ready before the call: mainDirectory, which all
        /// folder paths are built on, and whatever GetSelectedLanguage returns. The order of steps
        /// inside matters too: the label fields must be filled before the table list, because the
        /// table list copies them.
        /// </summary>
        private void DeclareCommonParameters()
        {
            // Program version
            thisProgramName = "EconExact";
            // The version string and the date below are fixed literals, so changing the program
            // version means editing both by hand.
            thisProgramVersion = "1.2.5.6";
            // The try wraps only the DateTime construction. The Convert.ToInt32 calls on int
            // literals cannot fail, but the DateTime constructor throws
            // ArgumentOutOfRangeException for an impossible year, month or day. The catch
            // therefore fires only if these literals are edited into an invalid date.
            try
            {
                thisProgramVersionDate = new System.DateTime(System.Convert.ToInt32(2021), System.Convert.ToInt32(3), System.Convert.ToInt32(12));
            }
            catch (Exception)
            {
                // The fallback still leaves a valid DateTime in the field: ten years before the
                // current clock time when this runs. Because it is taken from the clock, the value
                // differs from run to run.
                thisProgramVersionDate = System.DateTime.Now.AddYears(-10);
            }


            // Release version (true or false)
            releaseVersion = true;

            // Encrypt password
            serverKey = "<server-key>";
            // serverPipe is a fixed name. userDefinedServerKey is cleared on every call, so any
            // key set before this method runs is lost.
            serverPipe = "EconExact1";
            userDefinedServerKey = "";

            // Directory names
            formDirectory = mainDirectory + @"Form\";
            // Each folder path is made by plain string concatenation, with no separator added.
            // mainDirectory must therefore end in a backslash: a root of "D:\Data\" gives
            // "D:\Data\Temp\", while "D:\Data" would give "D:\DataTemp\". Every path produced here
            // ends in a backslash, so a file name can be appended directly.
            tempDirectory = mainDirectory + @"Temp\";
            serverDirectory = mainDirectory + @"Server\";
            binDirectory = mainDirectory + @"BIN\";
            resourcesDirectory = mainDirectory + @"Resources\";
            exeDirectory = mainDirectory + @"EXE\";
            databaseDirectory = mainDirectory + @"Databases\";
            backupDirectory = mainDirectory + @"Backups\";
            templateDirectory = mainDirectory + @"Templates\";
            // The folder named COM is stored in webDirectory; the field name and the folder name
            // differ, so search for both when tracing uses of this path.
            webDirectory = mainDirectory + @"COM\";

            // Parameters used in database communication
            maxLoadAttempts = 3;
            // Load and save each have their own attempt limit, set to 3 here.
            maxSaveAttempts = 3;
            // Load and save share this one pause value, so changing it changes the pause for both.
            timeBetweenSaveLoad = 500;

            // Text colors
            colorChangedText = Color.DarkGreen;
            // Three text colours stand for three states: edited but not yet saved, saved, and
            // invalid. Code that sets a control's colour from an edit state reads these fields
            // rather than fixed colours.
            colorSavedText = Color.Black;
            colorInvalidText = Color.DarkRed;

            // Current server
            boolLocalServer = false;
            // All current-server state is cleared here: the local-server flag, server and
            // connection names, user credentials, and the TCP endpoint. Calling this method after
            // a connection has been chosen wipes that choice.
            currentServer = "";
            currentConnectionName = "";
            currentUserName = "";
            currentUserPassword = "";
            // The TCP client flag starts off, and the address and port are reset together so that
            // no half-filled endpoint survives a second call.
            boolTcpClient = false;
            currentTcpIPAdress = "";
            // A port of 0 together with an empty address is the reset state for the TCP endpoint.
            currentTcpPort = 0;

            // Tool tip listview
            toolTipListView = new System.Windows.Forms.ToolTip();

            // History sql query
            strHistorySqlQuery = "";

            // Connection attempt
            connectionAttempt = 0;
            // The attempt counter starts at 0 and is measured against a limit of 6. It is kept
            // separate from the load and save attempt limits above.
            maxConnectionAttempt = 6;

            // File settings
            useAdvancedFileSettings = false;

            // The advanced file settings flag is turned off and both settings file names are
            // cleared, so no settings or users file is selected after this call.
            fileNameFileSettings = "";
            fileNameFileUsers = "";
            // The local IP address starts empty and is not worked out here, unlike the machine and
            // user names below.
            localIpAddress = "";
            // The machine name and user name come from System.Environment at the moment of the
            // call, so each call picks up the current values.
            localMachineName = Environment.MachineName;
            localUserName = Environment.UserName;

            // Set default db culture for sql data parameters
            cultureSql = CultureInfo.InvariantCulture;

            // Check decimal
            strDecimal = "";
            // Convert.ToString(double) formats with the current thread culture, so the text of the
            // number 1.2 shows the culture's decimal separator: "1,2" on a culture that uses a
            // comma and "1.2" on one that uses a dot.
            String strCheckDecimal = System.Convert.ToString(1.2);
            // The two checks are not an else-if pair, but the formatted 1.2 contains only one
            // separator. If it contains neither character, strDecimal keeps the empty value set
            // just above.
            if (strCheckDecimal.Contains(",") == true)
            {
                // A comma culture ends with strDecimal set to ","; this value follows the user's
                // culture, unlike cultureSql, which stays invariant for SQL parameters.
                strDecimal = ",";
            }
            // This check runs second, so if both characters were ever present, "." would win.
            if (strCheckDecimal.Contains(".") == true)
            {
                strDecimal = ".";
            }

            // Language
            selectedLanguage = GetSelectedLanguage();

            // File save path
            saveFileNameBill = "";
            // The file name and path for each output document kind are cleared in matching pairs:
            // invoices, reminders, credit invoices, the three document kinds and offers.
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
            // PDF passwords and metadata all start empty, as does the result ordering text for SQL
            // queries.
            pdfUserPassword = "";
            pdfOwnerPassword = "";
            pdfTitle = "";
            pdfAuthor = "";
            pdfSubject = "";
            pdfKeywords = "";
            sqlOrderResults = "";

            // Email
            emailSmptServer = "";
            // emailPort is held as a string, not a number, and is cleared along with the server,
            // pickup folder, file name and login fields.
            emailPort = "";
            emailPickupDirectoryLocation = "";
            emailFileName = "";
            emailUsername = "";
            emailPassword = "";

            // Culture Standard Format
            cultureName = "";
            // The culture name and both file folders start empty until something sets them again.
            noteFileFolder = "";
            customerFileFolder = "";

            // Store text document
            saveFileNameTextDocument = "";
            // The text document's save name and path are cleared as a pair, like the other
            // document outputs.
            saveFilePathTextDocument = "";

            // Label names
            strStandard_CustomerName = "";
            // Every label field is set to empty before the language branches run. The if/else
            // chain below ends in a catch-all else, so exactly one branch always runs. Each branch
            // assigns the same 64 label fields that are reset here.
            strStandard_CustomerNumber = "";
            strStandard_OrgNr = "";

            // Order
            strStandard_Order = "";
            // Three order kinds have separate labels: agreement, service and fee.
            strStandard_OrderAgreement = "";
            strStandard_OrderService = "";
            strStandard_OrderFee = "";

            // Invoice / Bill
            strStandard_Bill = "";
            strStandard_BillRemind = "";
            strStandard_CreditBill = "";
            strStandard_Payment = "";
            strStandard_Customer = "";
            // The OCR file label is used again further down as the display name of the OCRfile
            // table.
            strStandard_OCRfile = "";

            // Simple words
            strStandard_All = "";
            strStandard_Yes = "";
            strStandard_No = "";
            strStandard_UnknownFormat = "";
            strStandard_Message = "";
            strStandard_ErrorMessage = "";
            strStandard_QuestionMessage = "";
            strStandard_CouldNotFindAny = "";
            // The "could not find any" and "matches criteria" texts are kept as two separate
            // pieces rather than one sentence.
            strStandard_ThatMatchesCriteria = "";

            // Invoice
            strStandard_Bills = "";
            strStandard_BillReminds = "";
            // Plural labels are separate fields from the singular ones, so each language supplies
            // both forms and no plural is built by adding a suffix.
            strStandard_CreditBills = "";

            // Document
            strStandard_Document = "";
            strStandard_Documents = "";
            strStandard_DocumentAgreement = "";
            strStandard_DocumentsAgreement = "";
            strStandard_DocumentCustomer = "";
            strStandard_DocumentsCustomer = "";
            strStandard_DocumentCancel = "";
            // The four document kinds each have a singular and a plural label: generic, agreement,
            // customer and cancel.
            strStandard_DocumentsCancel = "";

            // Offer
            strStandard_Offer = "";
            strStandard_Offers = "";

            // Template
            strStandard_Template = "";
            strStandard_TemplateService = "";
            strStandard_TemplateAgreement = "";
            strStandard_TemplateFee = "";
            // CancelConfirm sits in the template group, but in each branch its text matches
            // DocumentCancel.
            strStandard_CancelConfirm = "";

            // Tickets
            strStandard_Ticket = "";
            strStandard_Tickets = "";
            strStandard_Note = "";
            // Note and TableNote are separate fields. They hold the same text in every branch
            // except the last, where they differ.
            strStandard_TableNote = "";

            // Email
            strStandard_Email = "";
            strStandard_EmailTemplate = "";

            // Other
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
            // The "new" and "none" labels are the placeholder texts for a new entry and for no
            // selection, and their dash padding differs between branches.
            strStandard_None = "";

            // Label names
            if (selectedLanguage == "en")
            {
                // Abbreviation
                strStandard_CustomerName = "Customer name";
                // This branch runs only when selectedLanguage equals "en" exactly. Because C#
                // string == is ordinal and case-sensitive, "EN" or "en-GB" fall through to the
                // final else branch.
                strStandard_CustomerNumber = "Customer number";
                strStandard_OrgNr = "Org. number";

                // Order
                strStandard_Order = "Order";
                strStandard_OrderAgreement = "Contract order";
                strStandard_OrderService = "Product order";
                strStandard_OrderFee = "Fee order";

                // Invoice / Bill
                strStandard_Bill = "Invoice";
                strStandard_BillRemind = "Reminder";
                strStandard_CreditBill = "Credit invoice";
                strStandard_Payment = "Payment";
                strStandard_Customer = "Customer";
                strStandard_OCRfile = "OCR file";

                // Simple words
                strStandard_All = "All";
                strStandard_Yes = "Yes";
                strStandard_No = "No";
                strStandard_UnknownFormat = "Invalid format";
                strStandard_Message = "Message";
                strStandard_ErrorMessage = "Error message";
                strStandard_QuestionMessage = "Request";
                strStandard_CouldNotFindAny = "Could not find any ";
                strStandard_ThatMatchesCriteria = "based on selected criteria";

                // Invoice
                strStandard_Bills = "Invoices";
                strStandard_BillReminds = "Reminders";
                strStandard_CreditBills = "Credit invoices";

                // Document
                strStandard_Document = "Document";
                strStandard_Documents = "Documents";
                strStandard_DocumentAgreement = "Contract document";
                strStandard_DocumentsAgreement = "Agreement documents";
                strStandard_DocumentCustomer = "Customer document";
                strStandard_DocumentsCustomer = "Customer documents";
                strStandard_DocumentCancel = "Termination confirmation";
                strStandard_DocumentsCancel = "Termination confirmations";

                // Offer
                strStandard_Offer = "Offer / Order";
                strStandard_Offers = "Offers / Orders";

                // Template
                strStandard_Template = "Article";
                strStandard_TemplateService = "Product template";
                strStandard_TemplateAgreement = "Contract template";
                strStandard_TemplateFee = "Fee template";
                strStandard_CancelConfirm = "Termination confirmation";

                // Tickets
                strStandard_Ticket = "Ticket";
                strStandard_Tickets = "Tickets";
                strStandard_Note = "Note";
                strStandard_TableNote = "Note";

                // Email
                strStandard_Email = "E-mail";
                strStandard_EmailTemplate = "E-mail template";

                // Other
                strStandard_NewName = "---New---";
                strStandard_Search = "Search";
                // The primary connection label is wrapped in # characters in every branch.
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
                // Abbreviation
                strStandard_CustomerName = "Kundenavn";
                strStandard_CustomerNumber = "Kundenummer";
                strStandard_OrgNr = "Org. nummer";

                // Order
                strStandard_Order = "Ordre";
                strStandard_OrderAgreement = "Avtalsordre";
                strStandard_OrderService = "Produktordre";
                strStandard_OrderFee = "Avgiftsordre";

                // Invoice / Bill
                strStandard_Bill = "Faktura";
                strStandard_BillRemind = "P\u00e5minnelse";
                strStandard_CreditBill = "Kredittfaktura";
                strStandard_Payment = "Betaling";
                strStandard_Customer = "Kunde";
                strStandard_OCRfile = "OCR fil";

                // Simple words
                strStandard_All = "Alle";
                strStandard_Yes = "Ja";
                strStandard_No = "Nei";
                strStandard_UnknownFormat = "Ugyldig format";
                strStandard_Message = "Melding";
                strStandard_ErrorMessage = "Feilmelding";
                strStandard_QuestionMessage = "Request";
                strStandard_CouldNotFindAny = "Fant ingen";
                strStandard_ThatMatchesCriteria = "Basert p\u00e5 utvalgte kriterier";

                // Invoice
                strStandard_Bills = "Fakturaer";
                strStandard_BillReminds = "P\u00e5minnelser";
                strStandard_CreditBills = "Kredittfakturaer";

                // Document
                strStandard_Document = "Dokument";
                strStandard_Documents = "Dokumenter";
                strStandard_DocumentAgreement = "Avtaledokument";
                strStandard_DocumentsAgreement = "Avtaledokumenter";
                strStandard_DocumentCustomer = "Kundedokument";
                strStandard_DocumentsCustomer = "Kundedokumenter";
                strStandard_DocumentCancel = "Oppsigelsebekreftelse";
                strStandard_DocumentsCancel = "Oppsigelsebekreftelser";

                // Offer
                strStandard_Offer = "Ordre / Tilbud";
                strStandard_Offers = "Ordrer / Tilbud";

                // Template
                strStandard_Template = "Artikkel";
                strStandard_TemplateService = "Produktartikkel";
                strStandard_TemplateAgreement = "Avtaleartikkel";
                strStandard_TemplateFee = "Avgiftartikkel";
                strStandard_CancelConfirm = "Oppsigelsebekreftelse";

                // Tickets
                strStandard_Ticket = "Sak";
                strStandard_Tickets = "Saker";
                strStandard_Note = "Notat";
                strStandard_TableNote = "Notat";

                // Email
                strStandard_Email = "E-post";
                strStandard_EmailTemplate = "E-postmal";

                // Other
                strStandard_NewName = "--Ny--";
                strStandard_Search = "S\u00f8k";
                strStandard_PrimaryConnection = "#Prim\u00e6r tilkobling#";
                strStandard_Company = "Bedrift";
                strStandard_OurReference = "V\u00e5r referanse";
                strStandard_YourReference = "Deres referanse";
                strStandard_Verification = "Verifikasjon";
                strStandard_SearchString = "S\u00f8k ...";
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
                // Abbreviation
                strStandard_CustomerName = "Kundenavn";
                // This branch is chosen for the code "de". The label text it assigns is what the
                // UI shows for that code.
                strStandard_CustomerNumber = "Kundenummer";
                strStandard_OrgNr = "Org. nummer";

                // Order
                strStandard_Order = "Ordre";
                strStandard_OrderAgreement = "Aftaleordre";
                strStandard_OrderService = "Produktordre";
                strStandard_OrderFee = "Gebyrordre";

                // Invoice / Bill
                strStandard_Bill = "Faktura";
                strStandard_BillRemind = "P\u00e5mindelse";
                strStandard_CreditBill = "Kreditfaktura";
                strStandard_Payment = "Betaling";
                strStandard_Customer = "Kunde";
                strStandard_OCRfile = "OCR fil";

                // Simple words
                strStandard_All = "Alle";
                strStandard_Yes = "Ja";
                strStandard_No = "Nei";
                strStandard_UnknownFormat = "Ugyldigt format";
                strStandard_Message = "Meddelelse";
                strStandard_ErrorMessage = "Fejlmeddelelse";
                strStandard_QuestionMessage = "Anmodning";
                strStandard_CouldNotFindAny = "Kunne ikke finde";
                strStandard_ThatMatchesCriteria = "baseret p\u00e5 udvalgte kriterier";

                // Invoice
                strStandard_Bills = "Fakturaer";
                strStandard_BillReminds = "P\u00e5mindelser";
                strStandard_CreditBills = "Kreditfakturaer";

                // Document
                strStandard_Document = "Dokument";
                strStandard_Documents = "Dokumenter";
                strStandard_DocumentAgreement = "Aftaledokument";
                strStandard_DocumentsAgreement = "Aftaledokumenter";
                strStandard_DocumentCustomer = "Kundedokument";
                strStandard_DocumentsCustomer = "Kundedokumenter";
                strStandard_DocumentCancel = "Opsigelsesbekr\u00e6ftelse";
                strStandard_DocumentsCancel = "Opsigelsesbekr\u00e6ftelser";

                // Offer
                strStandard_Offer = "Ordre / Tilbud";
                strStandard_Offers = "Ordrer / Tilbud";

                // Template
                strStandard_Template = "Artikel";
                strStandard_TemplateService = "Produktartikel";
                strStandard_TemplateAgreement = "Aftaleartikel";
                strStandard_TemplateFee = "Gebyrartikel";
                strStandard_CancelConfirm = "Opsigelsesbekr\u00e6ftelse";

                // Tickets
                strStandard_Ticket = "Sag";
                strStandard_Tickets = "Sager";
                strStandard_Note = "Note";
                strStandard_TableNote = "Note";

                // Email
                strStandard_Email = "E-mail";
                strStandard_EmailTemplate = "E-mailskabelon";

                // Other
                strStandard_NewName = "---Ny---";
                strStandard_Search = "S\u00f8g";
                strStandard_PrimaryConnection = "#Prim\u00e6r forbindelse#";
                strStandard_Company = "Selskab";
                strStandard_OurReference = "Vores reference";
                strStandard_YourReference = "Deres reference";
                strStandard_Verification = "Verifikation";
                strStandard_SearchString = "S\u00f8g ...";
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
                // Abbreviation
                strStandard_CustomerName = "Asiakkaan nimi";
                strStandard_CustomerNumber = "Asiakasnumero";
                strStandard_OrgNr = "Org. numero";

                // Order
                strStandard_Order = "Tilaus";
                strStandard_OrderAgreement = "Sopimusj\u00e4rjestys";
                strStandard_OrderService = "Tuotteen tilaus";
                strStandard_OrderFee = "Maksutilaus";

                // Invoice / Bill
                strStandard_Bill = "Lasku";
                strStandard_BillRemind = "Muistutus";
                strStandard_CreditBill = "Luottolaskutus";
                strStandard_Payment = "Maksu";
                strStandard_Customer = "Asiakas";
                strStandard_OCRfile = "OCR-tiedosto";

                // Simple words
                strStandard_All = "Kaikki";
                strStandard_Yes = "Kyllä";
                strStandard_No = "Ei";
                strStandard_UnknownFormat = "Virheellinen muoto";
                strStandard_Message = "Viesti";
                strStandard_ErrorMessage = "Virheilmoitus";
                strStandard_QuestionMessage = "Request";
                strStandard_CouldNotFindAny = "Ei l\u00f6ydy mit\u00e4\u00e4n";
                strStandard_ThatMatchesCriteria = "valittujen kriteerien perusteella";

                // Invoice
                strStandard_Bills = "Laskut";
                strStandard_BillReminds = "Muistutukset";
                strStandard_CreditBills = "Luottolaskut";

                // Document
                strStandard_Document = "Asiakirja";
                strStandard_Documents = "Dokumentit";
                strStandard_DocumentAgreement = "Sopimusasiakirja";
                strStandard_DocumentsAgreement = "Sopimusasiakirjat";
                strStandard_DocumentCustomer = "Asiakastieto";
                strStandard_DocumentsCustomer = "Asiakastiedostot";
                strStandard_DocumentCancel = "Lopetuksen vahvistus";
                strStandard_DocumentsCancel = "Lopetuksen vahvistaminen";

                // Offer
                strStandard_Offer = "Tarjous / tilaus";
                strStandard_Offers = "Tarjoukset / tilaukset";

                // Template
                strStandard_Template = "Artikkeli";
                strStandard_TemplateService = "Tuotemalli";
                strStandard_TemplateAgreement = "Sopimusmalli";
                strStandard_TemplateFee = "Maksumallit";
                strStandard_CancelConfirm = "Lopetuksen vahvistus";

                // Tickets
                strStandard_Ticket = "Lippu";
                strStandard_Tickets = "Liput";
                strStandard_Note = "Huomaa";
                strStandard_TableNote = "Huomaa";

                // Email
                strStandard_Email = "Sähköposti";
                strStandard_EmailTemplate = "Sähköpostimalli";

                // Other
                strStandard_NewName = "---Uusi---";
                strStandard_Search = "Haku";
                strStandard_PrimaryConnection = "#Prim\u00e4\u00e4rinen yhteys#";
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
                strStandard_StoredFileDirectory = "Tallennettu tiedostoj\u00e4rjestelm\u00e4";
                strStandard_CreatedFiles = "Luotu tiedosto";
                strStandard_None = "---Ei mit\u00e4\u00e4n---";
            }
            else // SE
            {
                // Abbreviation
                strStandard_CustomerName = "Kundnamn";
                // This else branch handles every other value of selectedLanguage, including an
                // unknown code, an empty string or null. It is the default label set.
                strStandard_CustomerNumber = "Kundnummer";
                strStandard_OrgNr = "Organisationsnummer";

                // Order
                strStandard_Order = "Order";
                strStandard_OrderAgreement = "Avtalsorder";
                strStandard_OrderService = "Produktorder";
                // In this branch the fee order label is a single word, while the other branches
                // build it as a compound with "order".
                strStandard_OrderFee = "Avgift";

                // Invoice / Bill
                strStandard_Bill = "Faktura";
                strStandard_BillRemind = "P\u00e5minnelse";
                strStandard_CreditBill = "Kreditfaktura";
                strStandard_Payment = "Inbetalning";
                strStandard_Customer = "Kund";
                strStandard_OCRfile = "OCR-fil";

                // Simple words
                strStandard_All = "Alla";
                strStandard_Yes = "Ja";
                strStandard_No = "Nej";
                strStandard_UnknownFormat = "Ogiltigt format";
                strStandard_Message = "Meddelande";
                strStandard_ErrorMessage = "Felmeddelande";
                strStandard_QuestionMessage = "F\u00f6rfr\u00e5gan";
                strStandard_CouldNotFindAny = "Fann inga";
                strStandard_ThatMatchesCriteria = "utifr\u00e5n valda kriteria";

                // Invoice
                strStandard_Bills = "Fakturor";
                strStandard_BillReminds = "P\u00e5minnelser";
                strStandard_CreditBills = "Kreditfakturor";

                // Document
                strStandard_Document = "Dokument";
                strStandard_Documents = "Dokument";
                strStandard_DocumentAgreement = "Avtalsdokument";
                strStandard_DocumentsAgreement = "Avtalsdokument";
                strStandard_DocumentCustomer = "Kunddokument";
                strStandard_DocumentsCustomer = "Kunddokument";
                // This branch types its non-ASCII letters directly instead of using escapes, so
                // the source file's encoding must keep them intact.
                strStandard_DocumentCancel = "Uppsägningsbekräftelse";
                strStandard_DocumentsCancel = "Uppsägningsbekräftelser";

                // Offer
                strStandard_Offer = "Offert / Order";
                strStandard_Offers = "Offerter / Order";

                // Template
                strStandard_Template = "Artikel";
                strStandard_TemplateService = "Produktartikel";
                strStandard_TemplateAgreement = "Avtalsartikel";
                strStandard_TemplateFee = "Avgiftsartikel";
                strStandard_CancelConfirm = "Uppsägningsbekräftelse";

                // Tickets
                strStandard_Ticket = "Ärende";
                strStandard_Tickets = "Ärenden";
                strStandard_Note = "Ärendenotering";
                // This is the only branch where Note and TableNote differ: the ticket note and the
                // table note get different words.
                strStandard_TableNote = "Notering";

                // Email
                strStandard_Email = "E-post";
                strStandard_EmailTemplate = "E-postmall";

                // Other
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
                // This is the last label assignment. Everything below reads the labels, so any new
                // label field must be set in all five branches and in the reset list above, or it
                // will stay empty for some languages.
                strStandard_None = "--Ingen--";
            }

            // MainDatabaseTable
            mainDatabaseTable = new MainDatabaseTables[49];
            // Every one of the 49 slots gets its own new instance before any Name or ShowName is
            // set.
            for (int i = 0; i < mainDatabaseTable.Length; i++)
            {
                mainDatabaseTable[i] = new MainDatabaseTables();
            }

            // Indices 0 to 47 hold the table names in alphabetical order. Each table's only key
            // here is its index, which ties its Name to its ShowName. Inserting a name in the
            // middle would shift every later index, and every ShowName line in all five branches
            // would then need renumbering.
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
            // Offer is added last, at index 48, outside the alphabetical run. Adding a table means
            // growing the array size past 49 and giving the new index a ShowName in the shared
            // list or in every branch.
            mainDatabaseTable[48].Name = "Offer";

            // These 22 display names copy label fields that the language branches have already
            // filled, so they follow the chosen language without a second per-language list. If
            // these lines were moved above the branches, they would copy the empty reset values.
            // Each assignment copies the string as it is now, so later changes to a label do not
            // reach ShowName.
            mainDatabaseTable[1].ShowName = strStandard_Bill;
            mainDatabaseTable[2].ShowName = strStandard_BillRemind;
            mainDatabaseTable[4].ShowName = strStandard_Company;
            mainDatabaseTable[6].ShowName = strStandard_CreditBill;
            mainDatabaseTable[9].ShowName = strStandard_Customer;
            mainDatabaseTable[13].ShowName = strStandard_DocumentAgreement;
            mainDatabaseTable[15].ShowName = strStandard_DocumentCancel;
            mainDatabaseTable[17].ShowName = strStandard_DocumentCustomer;
            // The OCRfile table at index 22 borrows the OCR file label, for example "OCR file" in
            // the "en" branch.
            mainDatabaseTable[22].ShowName = strStandard_OCRfile;
            mainDatabaseTable[26].ShowName = strStandard_OrderAgreement;
            mainDatabaseTable[27].ShowName = strStandard_OrderFee;
            mainDatabaseTable[28].ShowName = strStandard_OrderService;
            mainDatabaseTable[29].ShowName = strStandard_OurReference;
            mainDatabaseTable[30].ShowName = strStandard_Payment;
            // The TableNote table at index 36 uses strStandard_TableNote, not strStandard_Note, so
            // in the last branch it shows the table-note word rather than the ticket-note word.
            mainDatabaseTable[36].ShowName = strStandard_TableNote;
            mainDatabaseTable[37].ShowName = strStandard_TemplateAgreement;
            mainDatabaseTable[38].ShowName = strStandard_TemplateFee;
            mainDatabaseTable[39].ShowName = strStandard_TemplateService;
            mainDatabaseTable[40].ShowName = strStandard_Ticket;
            mainDatabaseTable[42].ShowName = strStandard_Verification;
            mainDatabaseTable[47].ShowName = strStandard_YourReference;
            // Offer at index 48 takes strStandard_Offer, for example "Offer / Order" in the "en"
            // branch, so its display name covers both offers and orders.
            mainDatabaseTable[48].ShowName = strStandard_Offer;

            // The remaining 27 indices get literal names for each language. Together with the 22
            // shared ones they cover all 49 entries exactly once, so in every branch each table
            // ends with a ShowName. This chain repeats the language test from the label section
            // and must keep the same codes and the same catch-all else.
            if (selectedLanguage == "en")
            {
                // MainDatabaseTables
                mainDatabaseTable[0].ShowName = "Contract item";
                mainDatabaseTable[3].ShowName = "Campaign";
                // Indices 5, 7 and 8 share one display name, as do 18 and 33, and 24 and 25, so
                // ShowName alone cannot identify a table; Name is the unique value.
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
                // Index 21, the Note table, gets its own literal here and does not reuse
                // strStandard_Note, so changing that label does not rename this table.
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
                // MainDatabaseTables
                mainDatabaseTable[0].ShowName = "Avtaleoppf\u00f8ring";
                mainDatabaseTable[3].ShowName = "Kampanje";
                mainDatabaseTable[5].ShowName = "Kredittfakturaoppf\u00f8ring";
                mainDatabaseTable[7].ShowName = "Kredittfakturaoppf\u00f8ring";
                mainDatabaseTable[8].ShowName = "Kredittfakturaoppf\u00f8ring";
                mainDatabaseTable[10].ShowName = "Klientgruppe";
                mainDatabaseTable[11].ShowName = "Kundegruppereferanse";
                mainDatabaseTable[12].ShowName = "Kundetransaksjon";
                mainDatabaseTable[14].ShowName = "Avtaledokumentreferanse";
                mainDatabaseTable[16].ShowName = "Oppsigelsebekreftelsereferanse";
                mainDatabaseTable[18].ShowName = "Fakturaoppf\u00f8ring";
                mainDatabaseTable[19].ShowName = "Filbane";
                mainDatabaseTable[20].ShowName = "Logg";
                mainDatabaseTable[21].ShowName = "Saksnotat";
                mainDatabaseTable[23].ShowName = "OCR-profil";
                mainDatabaseTable[24].ShowName = "OCR-profilreferanse";
                mainDatabaseTable[25].ShowName = "OCR-profilreferanse";
                mainDatabaseTable[31].ShowName = "S\u00f8kprofil";
                mainDatabaseTable[32].ShowName = "S\u00f8keresultater";
                mainDatabaseTable[33].ShowName = "Fakturaoppf\u00f8ring";
                mainDatabaseTable[34].ShowName = "Databaselogg";
                mainDatabaseTable[35].ShowName = "Leverand\u00f8r";
                mainDatabaseTable[41].ShowName = "MVA";
                mainDatabaseTable[43].ShowName = "Bokf\u00f8ringskonto";
                mainDatabaseTable[44].ShowName = "Verifikasjonsreferanse";
                mainDatabaseTable[45].ShowName = "Verifikasjonsmal";
                mainDatabaseTable[46].ShowName = "Verifikasjonsmalreferanse";
            }
            else if (selectedLanguage == "de")
            {
                // MainDatabaseTables
                mainDatabaseTable[0].ShowName = "Kontraktselement";
                mainDatabaseTable[3].ShowName = "Kampagne";
                mainDatabaseTable[5].ShowName = "Kreditfakturaelement";
                mainDatabaseTable[7].ShowName = "Kreditfakturaelement";
                mainDatabaseTable[8].ShowName = "Kreditfakturaelement";
                mainDatabaseTable[10].ShowName = "Kundegruppe";
                mainDatabaseTable[11].ShowName = "Kundegruppereferance";
                mainDatabaseTable[12].ShowName = "Kundetransaktion";
                mainDatabaseTable[14].ShowName = "Avtaledokumentreference";
                mainDatabaseTable[16].ShowName = "Opsigelsebekr\u00e6ftelsereference";
                mainDatabaseTable[18].ShowName = "Fakturaelement";
                mainDatabaseTable[19].ShowName = "Filsti";
                mainDatabaseTable[20].ShowName = "Log";
                mainDatabaseTable[21].ShowName = "Sag note";
                mainDatabaseTable[23].ShowName = "OCR-profil";
                mainDatabaseTable[24].ShowName = "OCR-profilreference";
                mainDatabaseTable[25].ShowName = "OCR-profilreference";
                mainDatabaseTable[31].ShowName = "S\u00f8geprofil";
                mainDatabaseTable[32].ShowName = "S\u00f8geresultater";
                mainDatabaseTable[33].ShowName = "Fakturaelement";
                mainDatabaseTable[34].ShowName = "Databaselog";
                mainDatabaseTable[35].ShowName = "Leverand\u00f8r";
                mainDatabaseTable[41].ShowName = "Moms";
                mainDatabaseTable[43].ShowName = "Konto";
                mainDatabaseTable[44].ShowName = "Verifikationsreference";
                mainDatabaseTable[45].ShowName = "Verifikationsskabelon";
                mainDatabaseTable[46].ShowName = "Verifikationsskabelonreference";
            }
            else if (selectedLanguage == "fi")
            {
                // MainDatabaseTables
                mainDatabaseTable[0].ShowName = "Sopimusosa";
                mainDatabaseTable[3].ShowName = "Kampanja";
                mainDatabaseTable[5].ShowName = "Luotto laskuer\u00e4";
                mainDatabaseTable[7].ShowName = "Luotto laskuer\u00e4";
                mainDatabaseTable[8].ShowName = "Luotto laskuer\u00e4";
                mainDatabaseTable[10].ShowName = "Asiakasryhm\u00e4";
                mainDatabaseTable[11].ShowName = "Asiakasryhm\u00e4n kohde";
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
                // MainDatabaseTables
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
                mainDatabaseTable[19].ShowName = "Fill\u00e4nk";
                mainDatabaseTable[20].ShowName = "Logg";
                mainDatabaseTable[21].ShowName = "\u00c4rendenotering";
                mainDatabaseTable[23].ShowName = "OCR Profil";
                mainDatabaseTable[24].ShowName = "OCR Profilspost";
                mainDatabaseTable[25].ShowName = "OCR Profilspost";
                mainDatabaseTable[31].ShowName = "S\u00f6kprofil";
                mainDatabaseTable[32].ShowName = "S\u00f6kresultat";
                mainDatabaseTable[33].ShowName = "Fakturapost";
                mainDatabaseTable[34].ShowName = "Databaslogg";
                mainDatabaseTable[35].ShowName = "Leverant\u00f6r";
                mainDatabaseTable[41].ShowName = "Moms";
                mainDatabaseTable[43].ShowName = "Bokf\u00f6ringskonto";
                mainDatabaseTable[44].ShowName = "Verifikationspost";
                mainDatabaseTable[45].ShowName = "Verifikationsmall";
                // This is the last assignment of the method. After it, every entry from 0 to 48
                // has both a Name and a ShowName, whatever language was chosen.
                mainDatabaseTable[46].ShowName = "Verifikationsmallspost";
            }
        }

        #endregion
    }
}
