using System;
using System.IO;
using System.IO.Compression;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;
using System.Net.Mail;
using System.Net.Sockets;
using System.Management;
using System.Globalization;

namespace Ekonomi
{
    public partial class ImportFromFile : Form
    {
        //Variablar som används av flera klasser. Dessa hämtas oftast från EcoExact via metoden DatabaseMainProgram.
        //Majoriteten av variablarna som läses in från EcoExact är personlig inställningar. Nedan variablar är klassgemensamma.
        //Variablar med liten bokstav är lokal variabler och med stort första bokstav är öppen. De innehåller sitt värde från DatabaseMainProgram och kan
        //modifieras av inställningar. Lokal variabler utan modifiering kommer att innehåll samma värde som öppen variabler som definieras i konstruktongen.
        //Nedanstående variabler hämtas av alla klasser och restruktureras.

        //Allmänna variabler
        private void DeclareCommonParameters()
        {
            // Compared with Contains() below. Because it is true, a comparison such as "==
            // boolFound" reads the same as testing for true.
            bool boolFound = true;

            //Visual variabler för tidigare exe-filer
            thisProgramName = "EconExact";
            // Name and version are set before anything else in this method so that the rest of it
            // can rely on them.
            thisProgramVersion = "1.2.5.6";
            // A DateTime built from constant parts. If the constructor throws, the catch uses the
            // date ten years before the current local time, so thisProgramVersionDate always holds
            // a value.
            try { thisProgramVersionDate = new System.DateTime(Convert.ToInt32(2021), Convert.ToInt32(3), Convert.ToInt32(12)); }
            catch (Exception) { System.DateTime thisProgramDate1 = System.DateTime.Now; thisProgramVersionDate = thisProgramDate1.AddYears(-10); }
            
            //Releaseversion i false ger utskrift av databassträngar
            releaseVersion = true;

            //Variablar för att sätta upp server och klienter
            serverKey = "SERVER_KEY_PLACEHOLDER";
            // serverPipe is a fixed value. It is not built from userDefinedServerKey or from the
            // current server.
            serverPipe = "EconExact1";
            // Starts empty on every run. Only code elsewhere can give it a value.
            userDefinedServerKey = "";

            //Variablar som används i koden och påverkas av databasen av PersonalInformation (personliga variabler som är personlig för användarumgivningen)
            //Representationen av dessa variabler är lokal (OBS!) i början och används för att kunna läsa om variabel från EcoExact senare under körning av programet.
            //Eftersom variablen inte ändras under programkörning måste den kontrolleras i databasen i tabellen PersonalInformation och kolumn "DirectoryPath".

            //Default directories
            formDirectory = mainDirectory + @"Form\";       //Denna variabel används inte på majoriteten av PersonalInformation variabler (läses från databasen istället). Istället används mainDirectory.
            // Each path is mainDirectory followed by a subfolder name and a trailing backslash.
            // mainDirectory must already be set before this method runs and must itself end with a
            // backslash. Example: "C:\EconExact\" gives "C:\EconExact\Temp\"; without its trailing
            // backslash it would give "C:\EconExactTemp\".
            tempDirectory = mainDirectory + @"Temp\";                                               //Används av klassen Company, Server och Login.
            serverDirectory = mainDirectory + @"Server\";                                           //Används av klassen Server.
            // The trailing backslash on every folder lets a caller append a file name directly,
            // without Path.Combine.
            binDirectory = mainDirectory + @"BIN\";                                                 //Används av klassen Company, Server och Login.
            resourcesDirectory = mainDirectory + @"Resources\";                                     //Används av klassen Company och Server.
            exeDirectory = mainDirectory + @"EXE\";                                                 //Används av klassen Server.
            databaseDirectory = mainDirectory + @"Databases\";                                      //Används av klassen Server.
            backupDirectory = mainDirectory + @"Backups\";                                          //Används av klassen Company och Server.
            templateDirectory = mainDirectory + @"Templates\";                                      //Används av delar av klassen Company.
            // webDirectory points to the "COM" subfolder. The variable name and the folder name
            // differ.
            webDirectory = mainDirectory + @"COM\";                                                 //Används av delar av klassen Company.

            //Maximalt antal tillåtna försök av LoadFromEconExact och SaveToEconExact innan ett felmeddelande skrivs ut.
            maxLoadAttempts = 3;                                                                    //Delar av den vanligtvis används av klassen Company.
            // Load and save have separate limits, so one can be tuned without changing the other.
            maxSaveAttempts = 3;                                                                    //Delar av den vanligtvis används av klassen Company.

            //Fördröjning i tid efter LoadFromEconExact och SaveToEconExact för att förhålla att en ny LoadFromEconExact eller SaveToEconExact innan feedback från server.
            timeBetweenSaveLoad = 500;                                                              //Delar av den vanligtvis används av klassen Company.

            //Färg på text i formulärerna (denna variabel innehåller färg namnet som sedan kovertera till hexfärg)
            colorChangedText = Color.DarkGreen;                   //Förvalt val av färg då värdet i det grafiska elementet ändrats och inte har sparats.
            // Saved text is black and unsaved changes are dark green. A control can be set back to
            // this colour once its value has been stored.
            colorSavedText = Color.Black;                         //Förvalt val av färg då värdet i det grafiska elementet sparats.
            // Failed validation is shown in dark red. This keeps it apart from the dark green used
            // for unsaved but valid changes.
            colorInvalidText = Color.DarkRed;                     //Förvalt val av färg då valideringen misslyckades (värdet är fel angivet).

            //Server och aktiv användare samt tillhörande lösenord
            boolLocalServer = false;                              //Avgör om programmet skall använda lokal klient/server (vilket används enbart på egen persondatorn för utveckling).
            // The server, connection name, user and password all start empty. The client is not
            // connected to anything until login fills them in.
            currentServer = "";                                   //Server som klienten är ansluten till.
            currentConnectionName = "";                           //Anslutning som klienten är ansluten till.
            currentUserName = "";                                 //Klientens nuvarande användarnamn.
            currentUserPassword = "";                             //Klientens nuvarande användarlösenord.

            //TCP Client
            boolTcpClient = false;                                //Avgör om programmet är ansluten med TCP (används av vissa aktiviteter som elektronisk faktura skall levereras/hämtas).
            // IP address and port start empty and 0. They only mean something once boolTcpClient
            // is true.
            currentTcpIPAdress = "";                              //IP-Adress som används om programmet är ansluten med TCP (används av vissa aktiviteter som elektronisk faktura skall levereras/hämtas).
            // Port 0 is the not-yet-set value, not a real destination.
            currentTcpPort = 0;                                   //TCP port som används om programmet är ansluten med TCP (används av vissa aktiviteter som elektronisk faktura skall levereras/hämtas).

            //ToolTip på objekt
            toolTipListView = new ToolTip();                      //ToolTip som visas i listview om innehåll är för stort och inte syns fullständigt.

            //Databaser som används i alla klasser förutom som server (När programmet startar "Server.cs" laddas den databas informationen)
            strHistorySqlQuery = "";                              //Variabel som innehåller Sql sträng som bearbetas senast.
            // The counter starts at 0 on every call. Calling this method again also resets any
            // connection attempts counted so far.
            connectionAttempt = 0;                                //Variabeln anger hur många ggr. programmet försökt ansluta till databasen.
            // Up to six tries against maxConnectionAttempt. This limit is kept apart from the load
            // and save limits of 3 above.
            maxConnectionAttempt = 6;                             //Variabeln anger hur många ggr programmet kan försöka ansluta till databasen.

            //Genaral properties för Bill
            useAdvancedFileSettings = false;                      //Avgör om avancerat filnamn skall användas till filen som skapas.
            // Only read when useAdvancedFileSettings is true. Otherwise it stays an empty string.
            fileNameFileSettings = "";                            //Anger ett filnamn som används till inställning då avancerat filsystem används.
            fileNameFileUsers = "";                               //Anger ett filnamn som används för lösenord då avancerat filsystem används.

            //Global variabler (om EconExact används i nätverk i företaget)
            localIpAddress = "";                                  //Anger lokal IP adress på klientens.
            // Taken from the local machine and the logged-in Windows user when this method runs,
            // not from the database.
            localMachineName = Environment.MachineName;           //Lokal dator namn på klienten.
            // Environment.UserName is the Windows account name. It is not the same value as
            // currentUserName, which is the application login.
            localUserName = Environment.UserName;                 //Lokal användarnamn på klienten.

            //Culture för alla översättningar
            cultureSql = CultureInfo.InvariantCulture;

            //Detta anger från vilket språk valuta, procent, datum etc. skall omvandlas till förvald valuta.
            //Om decimaltecknet i tangentplattan är ej densamma som språket i EcoExact måste rätt decimaltecken i tangentplattan ändras.
            //Ändringen måste göras i Windows och inte i EcoExact då minlistan används i EcoExact som kontrollerar alla objektet i EcoExact.
            strDecimal = "";
            // Convert.ToString(1.2) formats with the current Windows culture. It returns "1,2"
            // where comma is the decimal separator and "1.2" where it is a point.
            String strCalculated = Convert.ToString(1.2);
            // The checks run in order and the point test comes last. If a string contained both
            // marks, "." would win.
            if (strCalculated.Contains(",") == boolFound) { strDecimal = ","; }
            // If the formatted text held neither mark, strDecimal stays the empty string set just
            // above.
            if (strCalculated.Contains(".") == boolFound) { strDecimal = "."; }

            // The language must be known before the label block below. Every strStandard_ value
            // and every ShowName depends on it.
            selectedLanguage = GetSelectedLanguage();

            //Variabler som används vid utskrift av faktura
            saveFileNameBill = "";
            // All bill, reminder and credit bill names and paths start empty. Callers can use an
            // empty string to mean nothing has been chosen yet.
            saveFileNameBillRemind = "";
            saveFileNameCreditBill = "";
            saveFilePathBill = "";
            saveFilePathBillRemind = "";
            saveFilePathCreditBill = "";

            //Variabler som används vid utskrift av dokument
            saveFileNameDocumentCustomer = "";
            // Customer, agreement and cancel documents each have their own name and path pair.
            saveFileNameDocumentAgreement = "";
            saveFileNameDocumentCancel = "";
            saveFilePathDocumentCustomer = "";
            saveFilePathDocumentAgreement = "";
            saveFilePathDocumentCancel = "";

            //Variabler som används vid utskrift av offert
            saveFileNameOffer = "";
            // Offers have one file name and one path, like each bill type above.
            saveFilePathOffer = "";

            //Definierar PDF och vad som skall visas i dokumentets information.
            pdfUserPassword = "";
            // Both PDF passwords start empty, along with the document information fields that
            // follow.
            pdfOwnerPassword = "";
            pdfTitle = "";
            pdfAuthor = "";
            pdfSubject = "";
            pdfKeywords = "";

            //Variabel av den sortering av lista som visas i avtalsregistret.
            sqlOrderResults = "";

            //Variabler av e-post
            emailSmptServer = "";
            // The port is kept as a string, so any code that uses it must convert it to a number.
            emailPort = "";
            emailPickupDirectoryLocation = "";
            emailFileName = "";
            emailUsername = "";
            emailPassword = "";

            //Kommaseparerade värden av SQL kultur
            cultureName = "";

            //Variabel för Ticket
            noteFileFolder = "";

            //Variabler för Customer
            customerFileFolder = "";


            //Konstantvariabler (statiska som inte kommer ändras under programetsgång) som används allmänt i programmet.

            saveFileNameTextDocument = "";
            // These are set here on every call, like the rest, even though the comment above calls
            // them constants.
            saveFilePathTextDocument = "";

            //Allmänna/tillfälliga variabler som används i översättningslistan.
            strStandard_CustomerName = "";              //Används i Agreement.cs
            // Every label is first reset to empty. Each language branch below then assigns all of
            // them again, so after the branches none is left empty.
            strStandard_CustomerNumber = "";            //Används i Agreement.cs
            strStandard_OrgNr = "";                     //Används i Agreement.cs
            strStandard_Order = "";                     //Används i Offer.cs
            strStandard_OrderAgreement = "";            //Används i Agreement.cs
            strStandard_OrderService = "";              //Används i Service.cs
            strStandard_OrderFee = "";                  //Används i Fee.cs
            strStandard_Bill = "";                      //Används i Account.cs
            strStandard_BillRemind = "";                //Används i Account.cs
            strStandard_CreditBill = "";                //Används i Account.cs
            strStandard_Payment = "";                   //Används i Account.cs
            strStandard_Customer = "";
            strStandard_OCRfile = "";                   //Används i OCR.cs

            // Yes, No and All are shared labels with no single owning form.
            strStandard_All = "";
            strStandard_Yes = "";
            strStandard_No = "";
            strStandard_UnknownFormat = "";             //Används i Company.cs som vid utskrift av faktura, protokoll m.m.
            strStandard_Message = "";                   //Används i Fee.cs, OwnerInformation.cs och Wizard.cs som rubrik på formulärets textobjekt
            strStandard_ErrorMessage = "";              //Används i Account.cs
            strStandard_QuestionMessage = "";           //Används i Account.cs
            strStandard_CouldNotFindAny = "";           //Används i Account.cs
            strStandard_ThatMatchesCriteria = "";       //Används i Account.cs

            // Plural forms are kept separate from the singular labels above, so neither can be
            // built from the other.
            strStandard_Bills = "";                     //Används i Account.cs
            strStandard_BillReminds = "";               //Används i Account.cs
            strStandard_CreditBills = "";               //Används i Account.cs

            // Singular and plural labels for agreement, customer and cancel documents are separate
            // fields. In the Swedish branch some pairs hold the same word.
            strStandard_Document = "";                  //Används i Document.cs
            strStandard_Documents = "";                 //Används i Document.cs
            strStandard_DocumentAgreement = "";         //Används i Document.cs, SelectFormAndReport.cs och OCR.cs
            strStandard_DocumentsAgreement = "";        //Används i OCR.cs
            strStandard_DocumentCustomer = "";          //Används i Document.cs, SelectFormAndReport.cs och OCR.cs
            strStandard_DocumentsCustomer = "";         //Används i OCR.cs
            strStandard_DocumentCancel = "";            //Används i Document.cs och OCR.cs
            strStandard_DocumentsCancel = "";           //Används i OCR.cs

            // Offer and Offers each hold a combined "offer / order" label, not two separate words.
            strStandard_Offer = "";                     //Används i Offer.cs
            strStandard_Offers = "";                    //Används i Customer.cs

            strStandard_Template = "";                  //Används i Service.cs
            strStandard_TemplateService = "";           //Används i Service.cs
            strStandard_TemplateAgreement = "";         //Används i Agreement.cs
            strStandard_TemplateFee = "";               //Används i Fee.cs
            strStandard_CancelConfirm = "";             //Används i DocumentRegister.cs

            // Ticket labels. strStandard_Ticket is also used later as the display name for table
            // 40.
            strStandard_Ticket = "";
            strStandard_Tickets = "";

            // Note and TableNote are separate fields. In some languages they hold the same word,
            // but in Swedish they differ.
            strStandard_Note = "";                      //Används i Note.cs
            strStandard_TableNote = "";                 //Används i Note.cs

            strStandard_Email = "";                     //Används i Company.cs
            strStandard_EmailTemplate = "";             //Används i Company.cs

            strStandard_NewName = "";
            strStandard_Search = "";

            // The primary connection label is wrapped in "#" in every language, which sets it
            // apart from ordinary connection names.
            strStandard_PrimaryConnection = "";         //Används i DatabaseMainServer.cs
            strStandard_Company = "";                   //Används i Account.cs

            // Our and your reference labels are also reused as display names for tables 29 and 47.
            strStandard_OurReference = "";              //Används i OurReference.cs och Account.cs (fakturautskrift)
            strStandard_YourReference = "";             //Används i YourReference.cs och Account.cs (fakturautskrift)
            strStandard_Verification = "";              //Används i Account.cs

            strStandard_SearchString = "";

            // Status and origin labels for document rows.
            strStandard_Terminated = "";                //Används i documenttable.cs
            strStandard_StockTransaction = "";          //Används i documenttable.cs
            strStandard_Custom = "";                    //Används i documenttable.cs

            // Labels for where a file is kept: in the database or on the file system.
            strStandard_Files = "";                     //Används i documenttable.cs
            strStandard_TextDocument = "";              //Används i TextDocument.cs
            strStandard_PrintedFile = "";               //Används i documenttable.cs
            strStandard_StoredFileDatabase = "";        //Används i documenttable.cs
            strStandard_StoredFileDirectory = "";       //Används i documenttable.cs
            strStandard_CreatedFiles = "";              //Används i documenttable.cs
            strStandard_None = "";


            //OBSERVERA ATT BASSTRÄNGAR MÅSTE ÄNDRAS PÅ FLERA STÄLLEN I PROGRAMMET!!!
            if (selectedLanguage == "en")
            {
                //Allmänna/tillfälliga variabler som används i översättningslistan.
                strStandard_CustomerName = "Customer name";
                // English labels. The same set of fields is assigned in every branch. A field
                // added in one branch must be added in all five, or it stays empty in the
                // languages that lack it.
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
                // In English this label ends with a space and the next label starts in lower case.
                // The two are meant to be joined into one phrase.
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
                // The "new" and "none" entries are wrapped in dashes. This keeps them apart from
                // real names in a list.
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
                //Allmänna/tillfälliga variabler som används i översättningslistan.
                strStandard_CustomerName = "Kundenavn";
                // Labels chosen when selectedLanguage is "no".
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
                //Allmänna/tillfälliga variabler som används i översättningslistan.
                strStandard_CustomerName = "Kundenavn";
                // Labels chosen when selectedLanguage is "de".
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
                //Allmänna/tillfälliga variabler som används i översättningslistan.
                strStandard_CustomerName = "Asiakkaan nimi";
                // Labels chosen when selectedLanguage is "fi".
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
                //Allmänna/tillfälliga variabler som används i översättningslistan.
                strStandard_CustomerName = "Kundnamn";
                // This else branch handles every language code not matched above, including an
                // empty or null selectedLanguage. It is the default set of labels.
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
                // In Swedish the singular and plural of Document, DocumentAgreement and
                // DocumentCustomer are the same word.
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

            //Detta är konstantvärden som avgör tabellnamn i server (öppna) och klient (daterad)
            mainDatabaseTable = new MainDatabaseTables[49];
            // Fills the 49-entry array, indices 0 to 48. Each slot gets its own object, so the
            // Name and ShowName assignments below never hit a null element.
            for (int i = 0; i <= mainDatabaseTable.Length - 1; i++) { mainDatabaseTable[i] = new MainDatabaseTables(); }

            //Tabllnamn som används i hela systemet
            mainDatabaseTable[0].Name = "AgreementPost";
            // The position of each table is fixed. Other code refers to a table by its index here,
            // so inserting, removing or reordering an entry changes which table that index means.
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
            // Offer sits at the end, index 48, not in alphabetical order like the entries before
            // it. The array size of 49 must grow if a table is added.
            mainDatabaseTable[48].Name = "Offer";

            //Visade namn för historik och annat.
            mainDatabaseTable[1].ShowName = strStandard_Bill;
            // Tables 1, 2, 4, 6, 9, 13, 15, 17, 22, 26–30, 36–40, 42, 47 and 48 take a shared
            // label here. All the other indices get a language-specific name below, so together
            // the two cover all 49 entries.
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
            mainDatabaseTable[36].ShowName = strStandard_TableNote;
            mainDatabaseTable[37].ShowName = strStandard_TemplateAgreement;
            mainDatabaseTable[38].ShowName = strStandard_TemplateFee;
            mainDatabaseTable[39].ShowName = strStandard_TemplateService;
            mainDatabaseTable[40].ShowName = strStandard_Ticket;
            mainDatabaseTable[42].ShowName = strStandard_Verification;
            mainDatabaseTable[47].ShowName = strStandard_YourReference;
            mainDatabaseTable[48].ShowName = strStandard_Offer;

            if (selectedLanguage == "en")
            {
                // English display names for the tables that have no shared label. This list and
                // the matching lists in the other branches must cover the same indices.
                mainDatabaseTable[0].ShowName = "Contract item";
                mainDatabaseTable[3].ShowName = "Campaign";
                mainDatabaseTable[5].ShowName = "Credit invoice item";
                // Tables 5, 7 and 8 share one display name. They cannot be told apart by ShowName
                // alone.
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
                // Tables 24 and 25 show the same name in every language. Only their Name values
                // differ.
                mainDatabaseTable[25].ShowName = "OCR Profile item";
                mainDatabaseTable[31].ShowName = "Search profile";
                mainDatabaseTable[32].ShowName = "Search results";
                // Table 33 shows the same name as table 18. Both are invoice items in the history.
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
                // Display names chosen when selectedLanguage is "no".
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
                // Display names chosen when selectedLanguage is "de".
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
                // Display names chosen when selectedLanguage is "fi".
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
                // The default display names. As with the labels, any language code not matched
                // above ends up here.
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
                // In this branch table 21 shows the same text as strStandard_Note.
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
