/*
 * Sets the starting value of every shared field the form relies on, in one pass that must run
 * after mainDirectory is set. It fixes the program name, version and date, builds the folder paths
 * from mainDirectory, sets retry limits and text colours, clears connection, user, file, PDF and
 * e-mail settings, and reads the decimal separator from the current culture. It then asks
 * GetSelectedLanguage for a language code and fills the strStandard_ message strings from one of
 * five branches, with any unmatched code falling to the last one. Finally it creates the 49-slot
 * mainDatabaseTable array and gives every slot a fixed Name and a ShowName, partly reusing the
 * message strings and partly from a second language switch. Running it again resets all of this,
 * including any connection and user values set in between.
 */
using System;
using System.Data.OleDb;
using Microsoft.Win32;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Globalization;
using System.Net.Sockets;
using BarcodeLib;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Management;
using System.Management.Instrumentation;
using System.Web;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization.Charting;
using System.Reflection.Emit;
using System.Xml.Serialization;
using System.IO.Compression;

using System.Xml.Xsl;
using System.Xml.XPath;
using System.Security.Cryptography.X509Certificates;
using System.DirectoryServices;
using System.Security;
using System.Windows;
using Point = System.Drawing.Point;
using System.Media;

using System.Security.Authentication;

using ZXing;

/// <summary>
/// Contains EconExact components
/// </summary>
namespace Ekonomi
{
    public partial class CustomerGroups : System.Windows.Forms.Form
    {

        /// <summary> 
        /// Declare all common global parameters / variables 
        /// </summary> 
        private void DeclareCommonParameters()
        {

            // Only ever compared against the result of Contains in the decimal separator check, so
            // each test there reads as "contains the character".
            bool boolConvert = true;

            // The program name and the version string below are plain literals, not read from the
            // assembly. They and the date after them change only when this code is edited.
            thisProgramName = "EconExact";
            thisProgramVersion = "1.2.5.6";
            // With the literal values 2021, 3 and 12 the constructor succeeds, so the catch is not
            // reached as written. It only matters if one of these numbers is edited to an invalid
            // day or month. Convert.ToInt32 on an int literal returns the same number, so the
            // calls do not change the values.
            try
            {
                // The version date is built from fixed integers. The catch covers a date that
                // DateTime rejects, such as a month of 13.
                thisProgramVersionDate = new DateTime(Convert.ToInt32(2021), Convert.ToInt32(3), Convert.ToInt32(12));
            }
            catch
            {
                // Fallback when the fixed date cannot be built: ten years before the current clock
                // time, so any later date comparison still gets a real value.
                thisProgramVersionDate = System.DateTime.Now.AddYears(-10);
            }

            // True if release version or False if beta version
            releaseVersion = true;

            //serverKey is used as encryption key for password
            serverKey = "CHANGEME";

            //serverPipe should be unique if there are multiple servers running locally
            serverPipe = "EconExact1";
            userDefinedServerKey = "";

            //Declare global parameters
            formDirectory = mainDirectory + "Form\\";
            // Every folder path is mainDirectory plus a subfolder name and a trailing backslash.
            // mainDirectory must already be set and end with a backslash before this method runs,
            // or the names join wrongly (for example "C:\AppTemp\").
            tempDirectory = mainDirectory + "Temp\\";
            // This method only builds these path strings. It neither creates nor checks any
            // folder, so code that writes to them cannot assume they exist because this ran. With
            // mainDirectory "C:\App\", serverDirectory becomes "C:\App\Server\".
            serverDirectory = mainDirectory + "Server\\";
            binDirectory = mainDirectory + "BIN\\";
            resourcesDirectory = mainDirectory + "Resources\\";
            exeDirectory = mainDirectory + "EXE\\";
            databaseDirectory = mainDirectory + "Databases\\";
            backupDirectory = mainDirectory + "Backups\\";
            templateDirectory = mainDirectory + "Templates\\";
            // The field is named webDirectory, but the folder it points to is the COM subfolder. A
            // search for the folder name alone will not find this field.
            webDirectory = mainDirectory + "COM\\";
            // Loads and saves are tried at most three times each, with timeBetweenSaveLoad (500)
            // between attempts. The worst case is roughly 3 × 500 = 1500 of waiting per operation.
            maxLoadAttempts = 3;
            // Save attempts are limited separately from loads, so the two limits can be changed on
            // their own even though both are 3 here.
            maxSaveAttempts = 3;
            // One delay value serves both loads and saves, so changing it changes the pause
            // between retries for both kinds of operation.
            timeBetweenSaveLoad = 500;
            // Text colour shows field state: changed but not saved, saved, or invalid.
            colorChangedText = Color.DarkGreen;
            colorSavedText = Color.Black;
            // The three colours are distinct, so a field's state can be told from its text colour
            // alone. Setting one colour equal to another would merge two states on screen.
            colorInvalidText = Color.DarkRed;

            // Connection state starts empty. Either a local server or a TCP client is chosen
            // later, and both flags start false.
            boolLocalServer = false;
            // currentServer, currentConnectionName, currentUserName and currentUserPassword are
            // reset on every call. Running this method after a login therefore clears the stored
            // server, user name and password along with the rest.
            currentServer = "";
            currentConnectionName = "";
            currentUserName = "";
            currentUserPassword = "";

            // boolTcpClient and boolLocalServer both start false here, so neither connection type
            // is marked active until other code sets one of them.
            boolTcpClient = false;
            // The TCP address is cleared here together with the port below, so no TCP endpoint
            // from an earlier call survives a second call.
            currentTcpIPAdress = "";
            // Port 0 means no TCP port has been chosen yet.
            currentTcpPort = 0;

            //Declare ToolTip for Lists
            toolTipListView = new System.Windows.Forms.ToolTip();

            //Create sql query for database log/errors
            strHistorySqlQuery = "";

            // Counter how many connection attemtps that has been made to initilize
            connectionAttempt = 0;
            // connectionAttempt counts up from 0 toward this limit of 6 tries while the connection
            // is being set up.
            maxConnectionAttempt = 6;

            //Advanced file settings
            useAdvancedFileSettings = false;
            // Both file names are cleared here along with useAdvancedFileSettings = false, and
            // this method never gives them any other value.
            fileNameFileSettings = "";
            fileNameFileUsers = "";

            //Local Network Info (not connected to server)
            localIpAddress = "";
            // Taken from the local Windows session, not from the server, so the values are
            // available before any connection exists.
            localMachineName = Environment.MachineName;
            // Environment.UserName is the Windows account running the process, which is separate
            // from currentUserName above. Unlike these two, localIpAddress is not looked up here
            // and stays empty after this method.
            localUserName = Environment.UserName;

            //Set Sql Culture
            cultureSql = CultureInfo.InvariantCulture;

            //Get decimal separator for the system
            strDecimal = "";

            // 1.2 is formatted with the current thread culture, so the result shows whether that
            // culture writes "1,2" or "1.2". The SQL code uses cultureSql (invariant) instead, so
            // the two separators can differ.
            string strTestDecimal = Convert.ToString(1.2);
            // A comma here means the system formats decimals with a comma.
            if (strTestDecimal.Contains(",") == boolConvert)
            {
                // Example: with a Swedish or German culture, Convert.ToString(1.2) returns "1,2",
                // so strDecimal becomes ",". With en-US it returns "1.2" and this line is skipped.
                strDecimal = ",";
            }
            // This check runs after the comma check, so a dot wins if both were present. If
            // neither is found, strDecimal stays "".
            if (strTestDecimal.Contains(".") == boolConvert)
            {
                // Example: under en-US the test string is "1.2", so the comma check fails and this
                // line sets strDecimal to ".". The culture is read only once, here, so a later
                // change of the thread culture does not update strDecimal.
                strDecimal = ".";
            }

            // The language must be known before the text block below, because every strStandard_
            // value and the display table names depend on it.
            selectedLanguage = GetSelectedLanguage();

            // Save names and paths start empty and are filled in later.
            saveFileNameBill = "";
            // Like every string field set in this method, these get empty text rather than null.
            // String members such as Length or Contains can therefore be called on them right
            // after this method without a null check.
            saveFileNameBillRemind = "";
            saveFileNameCreditBill = "";

            // Each save file name above has a path field of the same kind here. Both are cleared
            // on every call, so a second call discards any earlier choice of file name or folder.
            saveFilePathBill = "";
            saveFilePathBillRemind = "";
            saveFilePathCreditBill = "";

            saveFileNameDocumentCustomer = "";
            saveFileNameDocumentAgreement = "";
            saveFileNameDocumentCancel = "";

            saveFilePathDocumentCustomer = "";
            saveFilePathDocumentAgreement = "";
            saveFilePathDocumentCancel = "";

            // The offer has one name field and one path field, following the same pattern as the
            // bill and document kinds above.
            saveFileNameOffer = "";
            saveFilePathOffer = "";

            pdfUserPassword = "";
            pdfOwnerPassword = "";
            // Title, author, subject and keywords are not touched by the language branches below,
            // so they stay empty after this method whatever language is chosen.
            pdfTitle = "";
            pdfAuthor = "";
            pdfSubject = "";
            pdfKeywords = "";

            sqlOrderResults = "";

            emailSmptServer = "";
            // emailPort is held as text, unlike the numeric currentTcpPort, so any code that needs
            // it as a number has to parse it first.
            emailPort = "";
            emailPickupDirectoryLocation = "";
            emailFileName = "";
            emailUsername = "";
            emailPassword = "";
            // cultureName is separate both from cultureSql and from the thread culture used for
            // the decimal check above. This method leaves it empty and does not read it.
            cultureName = "";

            // Unlike the folder paths near the top, these two folders are not built from
            // mainDirectory. They start empty and get no value from this method.
            noteFileFolder = "";
            customerFileFolder = "";

            saveFileNameTextDocument = "";
            // The text document name and path are the last file settings cleared, and like the
            // others they get no value here.
            saveFilePathTextDocument = "";

            //Message Strings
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
            // Each branch must assign the same set of strStandard_ fields. A field left out of a
            // branch keeps "" for that language.
            if (selectedLanguage == "en")
            {
                // This branch runs only when selectedLanguage is exactly "en". String == is an
                // ordinal, case-sensitive comparison, so "EN" or "en-US" does not match and ends
                // up in the final branch.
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

                // This text and strStandard_ThatMatchesCriteria are joined around a word when
                // shown. The English value ends with a space, and the others do not.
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
                // In English this text equals strStandard_DocumentCancel, which becomes the
                // display name of table 15 (DocumentCancel) below. They are separate fields, so
                // changing one does not change the other.
                strStandard_CancelConfirm = "Termination confirmation";

                strStandard_Ticket = "Ticket";
                strStandard_Tickets = "Tickets";
                strStandard_Note = "Note";
                // Note and TableNote hold the same English word but are separate fields. Only
                // TableNote becomes a display name below, for table 36 (TableNote).
                strStandard_TableNote = "Note";

                strStandard_Email = "E-mail";
                strStandard_EmailTemplate = "E-mail template";

                // This text marks a new, unnamed entry in lists. It is compared as a whole string,
                // so changing it changes what counts as "new".
                strStandard_NewName = "---New---";
                strStandard_Search = "Search";
                // The # marks set this connection name apart from names a user could type.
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

                // Like NewName, the None marker has different text and dash counts in each
                // language. Code that recognises it must compare with this field rather than with
                // a fixed literal.
                strStandard_None = "--None---";
            }
            else if (selectedLanguage == "no")
            {
                // This branch is matched only by the exact code "no". It sets the same fields in
                // the same order as the English branch, so a missing field can be spotted by
                // comparing the two blocks.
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

                // The Swedish fallback branch uses the same text, so in these two languages the
                // marker for a new entry is identical.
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
                // This branch is matched only by the exact code "de". Like the branches before it,
                // it assigns every strStandard_ field that was cleared above.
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
                // This branch is matched only by the exact code "fi". Its assignments follow the
                // same field order as the other branches.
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
                // "sv"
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
                // Singular and plural are the same word in this branch, so any text that picks
                // between strStandard_Document and strStandard_Documents reads the same either
                // way.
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
                // Here Note and TableNote differ. TableNote becomes the display name of table 36.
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

            //MainDatabase log
            mainDatabaseTable = new MainDatabaseTables[49];
            // Every slot gets an object before any Name or ShowName is set, so no index below can
            // be null.
            for (int i = 0; i < mainDatabaseTable.Length; i++)
            {
                // The loop bound is mainDatabaseTable.Length, so it follows any change of the
                // array size without editing. Each slot gets its own new object, so setting Name
                // on one slot does not affect another.
                mainDatabaseTable[i] = new MainDatabaseTables();
            }

            // The index is fixed per table, and code may refer to tables by these positions. Add
            // new tables at the end (as "Offer" at 48 was), rather than between existing ones.
            mainDatabaseTable[00].Name = "AgreementPost";
            // Names at 0 to 47 run in alphabetical order, which makes a missing or duplicated
            // entry easy to spot. The Name values are set outside any language branch, so they are
            // the same whatever language is selected.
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
            // Log (20) and SqlTransactionLog (34) are separate tables, and each gets its own
            // display name further down.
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
            // Index 48 is the last slot of the 49-element array. Another table needs the array
            // size raised first, or assigning index 49 throws IndexOutOfRangeException.
            mainDatabaseTable[48].Name = "Offer";

            // These display names reuse the message strings, so this block must run after the
            // language branch above has filled them in. Otherwise each one would be "".
            mainDatabaseTable[01].ShowName = strStandard_Bill;
            // ShowName receives the text that the message field holds at this moment. Assigning a
            // new value to strStandard_BillRemind later does not change what was passed here, so a
            // language change needs this whole method to run again.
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
            // Table 36 takes strStandard_TableNote, not strStandard_Note. Table 21 (Note) has no
            // message string of its own and is named in the language branches below.
            mainDatabaseTable[36].ShowName = strStandard_TableNote;
            mainDatabaseTable[37].ShowName = strStandard_TemplateAgreement;
            mainDatabaseTable[38].ShowName = strStandard_TemplateFee;
            mainDatabaseTable[39].ShowName = strStandard_TemplateService;
            mainDatabaseTable[40].ShowName = strStandard_Ticket;
            mainDatabaseTable[42].ShowName = strStandard_Verification;
            mainDatabaseTable[47].ShowName = strStandard_YourReference;
            // Offer, the table at the last index, is named through strStandard_Offer, so in
            // English it shows "Offer / Order".
            mainDatabaseTable[48].ShowName = strStandard_Offer;

            // The remaining tables have no matching message string and get their display name per
            // language here. Each branch must cover the same indices, or that table keeps no
            // display name for that language.
            if (selectedLanguage == "en")
            {
                // Like the message branches, these match only the exact codes en, no, de and fi,
                // and every other value goes to the last branch. Each branch sets the same 27
                // indices.
                mainDatabaseTable[00].ShowName = "Contract item";
                mainDatabaseTable[03].ShowName = "Campaign";
                // Indices 5, 7 and 8 share one display name, so lists cannot tell these three
                // tables apart by name alone.
                mainDatabaseTable[05].ShowName = "Credit invoice item";
                mainDatabaseTable[07].ShowName = "Credit invoice item";
                mainDatabaseTable[08].ShowName = "Credit invoice item";
                mainDatabaseTable[10].ShowName = "Customer group";
                mainDatabaseTable[11].ShowName = "Customer group item";
                mainDatabaseTable[12].ShowName = "Customer transaction";
                mainDatabaseTable[14].ShowName = "Contract document item";
                mainDatabaseTable[16].ShowName = "Termination document item";
                // FeePost (18) and ServicePost (33) share one English display name, "Invoice
                // item", so they too cannot be told apart by name in lists.
                mainDatabaseTable[18].ShowName = "Invoice item";
                mainDatabaseTable[19].ShowName = "File path";
                mainDatabaseTable[20].ShowName = "Log";
                mainDatabaseTable[21].ShowName = "Ticket note";
                mainDatabaseTable[23].ShowName = "OCR profile";
                // Indices 24 and 25 differ only in the case of one letter ("profile" against
                // "Profile"). A case-insensitive comparison of display names treats them as equal.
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
                // This branch is matched only by "no" and sets the same 27 indices as the English
                // branch. Here 5, 7 and 8 share one name, as do 24 and 25, and also 18 and 33.
                mainDatabaseTable[00].ShowName = "Avtaleoppføring";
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
                // This branch is matched only by "de" and sets the same 27 indices as above. It
                // again shares names for 5, 7 and 8, for 24 and 25, and for 18 and 33.
                mainDatabaseTable[00].ShowName = "Kontraktselement";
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
                // In this branch 18 and 33 get different names, unlike the other languages. The
                // shared names remain for 5, 7 and 8, and for 24 and 25.
                mainDatabaseTable[00].ShowName = "Sopimusosa";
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
                // This is the fallback for every unmatched code and mirrors the Swedish message
                // branch above. Here 18 and 33 share "Fakturapost", and 24 and 25 share one name
                // as well.
                mainDatabaseTable[00].ShowName = "Avtalspost";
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
                // Index 20 (Log) is named here, while index 34 (SqlTransactionLog) gets the
                // separate name "Databaslogg" a few lines below.
                mainDatabaseTable[20].ShowName = "Logg";
                // Table 21 shows the same text as strStandard_Note in this branch, but it is set
                // as a literal. Changing strStandard_Note does not change it.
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
