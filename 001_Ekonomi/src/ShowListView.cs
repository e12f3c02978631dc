using System;
using System.IO;
// For animation
// For Searching
// For SQL
using System.Data.SqlClient;
// For OLEDB
using System.Data.OleDb;
// For events
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using System.Globalization;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;

// For DataVisualization (charts)
using System.Web.UI.DataVisualization.Charting;
// For User and SunOS
using System.Security.Principal;
// For User in Windows
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
// For create/read/write easy text files
// For XML
using System.Xml.XPath;
// For looking up current IP addresses
using System.Net.NetworkInformation;
using System.Net.Sockets;
// For sending and receiving files / messages
using System.Net.Mail; // To send e-mail message / files
using System.Web.UI;
using System.Web.Mail;
// for Animation
using System.Drawing.Imaging;

// BarcodeLib
using BarcodeLib;

// ZXing
using ZXing;
using ZXing.Client;
using ZXing.QrCode;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;
using ZXing.Common;
using ZXing.PDF417;

// For opening files with associated program
using System.IO.Compression;
using System.ServiceProcess;



namespace Ekonomi
{
    public partial class ShowListView : Form
    {

        private void DeclareCommonParameters()
        {

            // Common variable parameters
            thisProgramName = "EconExact";
            thisProgramVersion = "1.2.5.6";
            // If the DateTime constructor throws, the fallback uses a date ten years before now.
            // The version date then still compares as older than the current time.
            try
            {
                // Fixed version date, assigned to ProgramVersionDate
                thisProgramVersionDate = new System.DateTime(System.Convert.ToInt32("2021"), System.Convert.ToInt32("03"), System.Convert.ToInt32("12"));
            }
            catch (Exception ex)
            {
                // Default to a version 10 years old, to prevent serious error
                thisProgramVersionDate = System.DateTime.Now.AddYears(-10);
            }
            
            // For connection string
            releaseVersion = true;
            serverKey = "<server-key>";               // Combination of service, usernamn and password
            serverPipe = "EconExact1";                // Static name pipe
            userDefinedServerKey = ""; 		  // Key to use on user defined servers (TCP/IP)
            
            // Common paths for directories in the system
            formDirectory = mainDirectory + "Form\\";
            tempDirectory = mainDirectory + "Temp\\";
            serverDirectory = mainDirectory + "Server\\";
            binDirectory = mainDirectory + "BIN\\";
            resourcesDirectory = mainDirectory + "Resources\\";
            exeDirectory = mainDirectory + "EXE\\";
            databaseDirectory = mainDirectory + "Databases\\";
            backupDirectory = mainDirectory + "Backups\\";
            templateDirectory = mainDirectory + "Templates\\";
            webDirectory = mainDirectory + "COM\\";

            // Parameters used when reading and saving to databases (retry attempts and wait between)
            maxLoadAttempts = 3;                            // Attempts to load a file before error
            // Together with maxLoadAttempts and timeBetweenSaveLoad, this sets how long a load or
            // save keeps retrying before it reports an error.
            maxSaveAttempts = 3;                            // Attempts to save a file before error
            // The value is in milliseconds, so 500 means half a second between attempts.
            timeBetweenSaveLoad = 500;                      // Time in milliseconds (500=0.5 seconds) between load/save attempt

            // Colors used in the project
            colorChangedText = Color.DarkGreen;             // Not saved (read from Database)
            colorSavedText = Color.Black;                   // Saved to database
            colorInvalidText = Color.DarkRed;               // Mandotary not answered
            // Connection defaults start empty or false. The actual server, user and TCP settings
            // are expected to be assigned after this method runs.
            boolLocalServer = false;                        // Default is any type of connection
            currentServer = "";
            currentConnectionName = "";
            currentUserName = "";
            currentUserPassword = "";
            boolTcpClient = false;                          // Default is not to use an TCP/IP client connection
            currentTcpIPAdress = "";                        // Tcp client IP-adress
            // Port 0 together with boolTcpClient = false means no TCP client connection is
            // configured.
            currentTcpPort = 0;                             // Tcp client port number

            // One ToolTip instance is created here and shared by the list view.
            toolTipListView = new ToolTip();

            strHistorySqlQuery = "";

            connectionAttempt = 0;
            // The counter starts at 0 on the line above. The limit is set one higher than the
            // number of tries wanted, as the existing comment notes.
            maxConnectionAttempt = 6;               // Always use one more than you want!

            useAdvancedFileSettings = false;

            fileNameFileSettings = "";
            fileNameFileUsers = "";

            localIpAddress = "";
            // The machine and user names are read once, when these parameters are declared. Later
            // changes during the session are not reflected.
            localMachineName = Environment.MachineName;
            localUserName = Environment.UserName;

            // SQL formatting
            cultureSql = CultureInfo.InvariantCulture; 	// Needed to handle . and , correct in sql commands
            strDecimal = "";
            // Convert.ToString(double) uses the current culture, so formatting 1.2 shows which
            // decimal separator that culture uses. A Swedish culture gives "1,2", so strDecimal
            // becomes ","; an English culture gives "1.2", so it becomes ".". If neither character
            // appears, strDecimal stays "".
            if (Convert.ToString(1.2).Contains(",") == true)
            {
                strDecimal = ",";
            }
            // This check runs after the comma check, so "." is the result whenever both characters
            // appear in the formatted value.
            if (Convert.ToString(1.2).Contains(".") == true)
            {
                strDecimal = ".";
            }

            // Common variables for current module
            selectedLanguage = GetSelectedLanguage();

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

            // Parameters for PDF document
            pdfUserPassword = "";                   // Password needed to open document
            pdfOwnerPassword = "";                  // Password allowing any change of document!
            pdfTitle = "";                          // Property Documentinformation Title
            pdfAuthor = "";                         // Property Documentinformation Author
            pdfSubject = "";                        // Property Documentinformation Subject
            pdfKeywords = "";                       // Keywords
            
            // An empty string adds no ordering when it is appended to a query.
            sqlOrderResults = "";                   // To be used in SQL queries to order results

            // Parameters for E-mail
            emailSmptServer = "";                   // IP-adress to email server
            emailPort = "";                         // Port number email server
            emailPickupDirectoryLocation = "";      // Pickup Folder
            emailFileName = "";                     // Source file (Attachment) to send with e-mail message
            emailUsername = "";                     // Username to log in to email server
            emailPassword = "";                     // Password (not encrypted) to log in to email server

            // Localized folder/file settings
            cultureName = "";                       // Can use text to handle unique formatting on folder and file names
            noteFileFolder = "";                    // Location of folder where note files are to be stored
            customerFileFolder = "";                // Location of folder where customer files are to be stored

            // TextDocument
            saveFileNameTextDocument = "";
            saveFilePathTextDocument = "";

            // Define strings used to show current view
            strStandard_CustomerName = "";          // Common string
            strStandard_CustomerNumber = "";        // Common string
            strStandard_OrgNr = "";                 // Common string
            strStandard_Order = "";                 // Common string
            strStandard_OrderAgreement = "";        // Common string
            strStandard_OrderService = "";          // Common string
            strStandard_OrderFee = "";              // Common string
            strStandard_Bill = "";                  // Common string
            strStandard_BillRemind = "";            // Common string
            strStandard_CreditBill = "";            // Common string
            strStandard_Payment = "";               // Common string
            strStandard_Customer = "";              // Common string
            strStandard_OCRfile = "";               // Common string
            strStandard_All = "";                   // Use in combobox when no specific one is selected
            strStandard_Yes = "";                   // Common string
            strStandard_No = "";                    // Common string
            strStandard_UnknownFormat = "";         // Common string
            strStandard_Message = "";               // Common string
            strStandard_ErrorMessage = "";          // Common string
            strStandard_QuestionMessage = "";       // Common string
            strStandard_CouldNotFindAny = "";       // Common string
            strStandard_ThatMatchesCriteria = "";   // Common string
            strStandard_Bills = "";                 // Common string
            strStandard_BillReminds = "";           // Common string
            strStandard_CreditBills = "";           // Common string
            strStandard_Document = "";              // Common string
            strStandard_Documents = "";             // Common string
            strStandard_DocumentAgreement = "";     // Common string
            strStandard_DocumentsAgreement = "";    // Common string
            strStandard_DocumentCustomer = "";      // Common string
            strStandard_DocumentsCustomer = "";     // Common string
            strStandard_DocumentCancel = "";        // Common string
            strStandard_DocumentsCancel = "";       // Common string
            strStandard_Offer = "";                 // Common string
            strStandard_Offers = "";                // Common string
            strStandard_Template = "";              // Common string
            strStandard_TemplateService = "";       // Common string
            strStandard_TemplateAgreement = "";     // Common string
            strStandard_TemplateFee = "";           // Common string
            strStandard_CancelConfirm = "";         // Common string
            strStandard_Ticket = "";                // Common string
            strStandard_Tickets = "";               // Common string
            strStandard_Note = "";                  // Common string
            strStandard_TableNote = "";             // Common string
            strStandard_Email = "";                 // Common string
            strStandard_EmailTemplate = "";         // Common string
            strStandard_NewName = "";               // Common string
            strStandard_Search = "";                // Common string
            strStandard_PrimaryConnection = "";     // Common string
            strStandard_Company = "";               // Common string
            strStandard_OurReference = "";          // Common string
            strStandard_YourReference = "";         // Common string
            strStandard_Verification = "";          // Common string
            strStandard_SearchString = "";          // Common string
            strStandard_Terminated = "";            // Common string
            strStandard_StockTransaction = "";      // Common string
            strStandard_Custom = "";                // Common string
            strStandard_Files = "";                 // Common string
            strStandard_TextDocument = "";          // Common string
            strStandard_PrintedFile = "";           // Common string
            strStandard_StoredFileDatabase = "";    // Common string
            strStandard_StoredFileDirectory = "";   // Common string
            strStandard_CreatedFiles = "";          // Common string
            strStandard_None = "";                  // Common string

            // Only "en", "no", "de" and "fi" are matched. Any other value, including an empty or
            // unknown code, falls through to the Swedish texts in the final else.
            if (selectedLanguage == "en")
            {
                strStandard_CustomerName = @"Customer name";	// Common string
                strStandard_CustomerNumber = @"Customer number";				    // Common string
                strStandard_OrgNr = @"Org. number";				    // Common string
                strStandard_Order = @"Order";			        // Common string
                strStandard_OrderAgreement = @"Contract order"; // Common string
                strStandard_OrderService = @"Product order";    // Common string
                strStandard_OrderFee = @"Fee order";            // Common string
                strStandard_Bill = @"Invoice";	                // Common string
                strStandard_BillRemind = @"Reminder";           // Common string
                strStandard_CreditBill = @"Credit invoice";     // Common string
                strStandard_Payment = @"Payment";	            // Common string
                strStandard_Customer = @"Customer";	            // Common string
                strStandard_OCRfile = @"OCR file";	            // Common string
                strStandard_All = @"All";	                    // Common string
                strStandard_Yes = @"Yes";	                    // Common string
                strStandard_No = @"No";		                    // Common string
                strStandard_UnknownFormat = @"Invalid format";	            // Common string
                strStandard_Message = @"Message";	                        // Common string
                strStandard_ErrorMessage = @"Error message";	            // Common string
                strStandard_QuestionMessage = @"Request";	                // Common string
                // The English text ends with a space so it can be followed directly by the next
                // word when concatenated.
                strStandard_CouldNotFindAny = @"Could not find any ";      // Common string
                strStandard_ThatMatchesCriteria = @"based on selected criteria";    // Common string
                strStandard_Bills = @"Invoices";	            // Common string
                strStandard_BillReminds = @"Reminders";			// Common string
                strStandard_CreditBills = @"Credit invoices";   // Common string
                strStandard_Document = @"Document";	            // Common string
                strStandard_Documents = @"Documents";	        // Common string
                strStandard_DocumentAgreement = @"Contract document";	// Common string
                strStandard_DocumentsAgreement = @"Agreement documents";// Common string
                strStandard_DocumentCustomer = @"Customer document";	// Common string
                strStandard_DocumentsCustomer = @"Customer documents";  // Common string
                strStandard_DocumentCancel = @"Termination confirmation";	    // Common string
                strStandard_DocumentsCancel = @"Termination confirmations";     // Common string
                strStandard_Offer = @"Offer / Order";           // Common string
                strStandard_Offers = @"Offers / Orders";        // Common string
                strStandard_Template = @"Article";	                    // Common string
                strStandard_TemplateService = @"Product template";	    // Common string
                strStandard_TemplateAgreement = @"Contract template";	// Common string
                strStandard_TemplateFee = @"Fee template";              // Common string
                strStandard_CancelConfirm = @"Termination confirmation";     // Common string
                strStandard_Ticket = @"Ticket";	                        // Common string
                strStandard_Tickets = @"Tickets";		                // Common string
                strStandard_Note = @"Note";		                        // Common string
                strStandard_TableNote = @"Note";		                // Common string
                strStandard_Email = @"E-mail";	                        // Common string
                strStandard_EmailTemplate = @"E-mail template";	        // Common string
                strStandard_NewName = @"---New---";	                    // Common string
                strStandard_Search = @"Search";		                    // Common string
                strStandard_PrimaryConnection = @"#Primary Connection#";// Common string
                strStandard_Company = @"Company";		                // Common string
                strStandard_OurReference = @"Our reference";	        // Common string
                strStandard_YourReference = @"Your reference";	        // Common string                
                strStandard_Verification = @"Verification";		    // Common string                
                strStandard_SearchString = @"Search ...";		        // Common string                
                strStandard_Terminated = @"Canceled";		            // Common string
                strStandard_StockTransaction = @"Transaction";		    // Common string
                strStandard_Custom = @"Custom";		            // Common string
                strStandard_Files = @"Files";		                // Common string                
                strStandard_TextDocument = @"Text document";		    // Common string                
                strStandard_PrintedFile = @"Created";		            // Common string                
                strStandard_StoredFileDatabase = @"Stored in database";	// Common string
                strStandard_StoredFileDirectory = @"Stored file system";// Common string
                strStandard_CreatedFiles = @"Created files";        // Common string
                strStandard_None = @"--None---";                    // Common string
            }
            else if (selectedLanguage == "no")
            {
                strStandard_CustomerName = @"Kundenavn";	// Common string
                strStandard_CustomerNumber = @"Kundenummer";	        // Common string
                strStandard_OrgNr = @"Org. nummer";				    // Common string
                strStandard_Order = @"Ordre";			        // Common string
                strStandard_OrderAgreement = @"Avtalsordre";    // Common string
                strStandard_OrderService = @"Produktordre";     // Common string
                strStandard_OrderFee = @"Avgiftsordre";         // Common string
                strStandard_Bill = @"Faktura";	                // Common string
                strStandard_BillRemind = @"Påminnelse";         // Common string
                strStandard_CreditBill = @"Kredittfaktura";     // Common string
                strStandard_Payment = @"Betaling";	            // Common string
                strStandard_Customer = @"Kunde";	            // Common string
                strStandard_OCRfile = @"OCR fil";	            // Common string
                strStandard_All = @"Alle";	                    // Common string
                strStandard_Yes = @"Ja";	                    // Common string
                strStandard_No = @"Nei";	                    // Common string
                strStandard_UnknownFormat = @"Ugyldig format";	            // Common string
                strStandard_Message = @"Melding";                           // Common string
                strStandard_ErrorMessage = @"Feilmelding";                  // Common string
                strStandard_QuestionMessage = @"Request";                   // Common string
                strStandard_CouldNotFindAny = @"Fant ingen";                // Common string
                strStandard_ThatMatchesCriteria = @"Basert på utvalgte kriterier";  // Common string
                strStandard_Bills = @"Fakturaer";	                        // Common string
                strStandard_BillReminds = @"Påminnelser";                   // Common string
                strStandard_CreditBills = @"Kredittfakturaer";              // Common string
                strStandard_Document = @"Dokument";                         // Common string
                strStandard_Documents = @"Dokumenter";                      // Common string
                strStandard_DocumentAgreement = @"Avtaledokument";	        // Common string
                strStandard_DocumentsAgreement = @"Avtaledokumenter";       // Common string
                strStandard_DocumentCustomer = @"Kundedokument";	        // Common string
                strStandard_DocumentsCustomer = @"Kundedokumenter";         // Common string
                strStandard_DocumentCancel = @"Oppsigelsebekreftelse";	    // Common string
                strStandard_DocumentsCancel = @"Oppsigelsebekreftelser";    // Common string
                strStandard_Offer = @"Ordre / Tilbud";                      // Common string
                strStandard_Offers = @"Ordrer / Tilbud";                    // Common string
                strStandard_Template = @"Artikkel";	                        // Common string
                strStandard_TemplateService = @"Produktartikkel";	        // Common string
                strStandard_TemplateAgreement = @"Avtaleartikkel";	        // Common string
                strStandard_TemplateFee = @"Avgiftartikkel";        // Common string
                strStandard_CancelConfirm = @"Oppsigelsebekreftelse";    // Common string
                strStandard_Ticket = @"Sak";	                                        // Common string
                strStandard_Tickets = @"Saker";		                                    // Common string
                strStandard_Note = @"Notat";		                                    // Common string
                strStandard_TableNote = @"Notat";		                                // Common string
                strStandard_Email = @"E-post";	                                        // Common string
                strStandard_EmailTemplate = @"E-postmal";	                            // Common string
                strStandard_NewName = @"--Ny--";	                                    // Common string
                strStandard_Search = @"Søk";		                                    // Common string
                strStandard_PrimaryConnection = @"#Primær tilkobling#";                 // Common string
                strStandard_Company = @"Bedrift";		                                // Common string
                strStandard_OurReference = @"Vår referanse";	                        // Common string
                strStandard_YourReference = @"Deres referanse";	                        // Common string                
                strStandard_Verification = @"Verifikasjon";		                        // Common string                
                strStandard_SearchString = @"Søk ...";		                            // Common string                
                strStandard_Terminated = @"Avlyst";		                                // Common string
                strStandard_StockTransaction = @"Transaksjon";		                    // Common string
                strStandard_Custom = @"Egen";		                                // Common string
                strStandard_Files = @"Filer";		                                    // Common string                
                strStandard_TextDocument = @"Tekstdokument";		                    // Common string                
                strStandard_PrintedFile = @"Opprettet";		                            // Common string                
                strStandard_StoredFileDatabase = @"Lagret i database";	                // Common string
                strStandard_StoredFileDirectory = @"Lagret i filsystem";                // Common string
                strStandard_CreatedFiles = @"Opprettede filer";                         // Common string
                strStandard_None = @"---Ingen---";                                      // Common string
            }
            else if (selectedLanguage == "de")
            {
                strStandard_CustomerName = @"Kundenavn";	                            // Common string
                strStandard_CustomerNumber = @"Kundenummer";	                        // Common string
                strStandard_OrgNr = @"Org. nummer";				                    // Common string
                strStandard_Order = @"Ordre";			                                // Common string
                strStandard_OrderAgreement = @"Aftaleordre";                            // Common string
                strStandard_OrderService = @"Produktordre";                             // Common string
                strStandard_OrderFee = @"Gebyrordre";                                   // Common string
                strStandard_Bill = @"Faktura";	                                        // Common string
                strStandard_BillRemind = @"Påmindelse";                                 // Common string
                strStandard_CreditBill = @"Kreditfaktura";                              // Common string
                strStandard_Payment = @"Betaling";	                                    // Common string
                strStandard_Customer = @"Kunde";	                                    // Common string
                strStandard_OCRfile = @"OCR fil";	                                    // Common string
                strStandard_All = @"Alle";	                                            // Common string
                strStandard_Yes = @"Ja";	                                            // Common string
                strStandard_No = @"Nei";	                                            // Common string
                strStandard_UnknownFormat = @"Ugyldigt format";	                        // Common string
                strStandard_Message = @"Meddelelse";	                                // Common string
                strStandard_ErrorMessage = @"Fejlmeddelelse";	                        // Common string
                strStandard_QuestionMessage = @"Anmodning";	                            // Common string
                strStandard_CouldNotFindAny = @"Kunne ikke finde";                      // Common string
                strStandard_ThatMatchesCriteria = @"baseret på udvalgte kriterier";     // Common string
                strStandard_Bills = @"Fakturaer";	                                    // Common string
                strStandard_BillReminds = @"Påmindelser";                               // Common string
                strStandard_CreditBills = @"Kreditfakturaer";                           // Common string
                strStandard_Document = @"Dokument";                                     // Common string
                strStandard_Documents = @"Dokumenter";                                  // Common string
                strStandard_DocumentAgreement = @"Aftaledokument";	                    // Common string
                strStandard_DocumentsAgreement = @"Aftaledokumenter";                   // Common string
                strStandard_DocumentCustomer = @"Kundedokument";	                    // Common string
                strStandard_DocumentsCustomer = @"Kundedokumenter";                     // Common string
                strStandard_DocumentCancel = @"Opsigelsesbekræftelse";                  // Common string
                strStandard_DocumentsCancel = @"Opsigelsesbekræftelser";	            // Common string
                strStandard_Offer = @"Ordre / Tilbud";                                  // Common string
                strStandard_Offers = @"Ordrer / Tilbud";                                // Common string
                strStandard_Template = @"Artikel";	                                    // Common string
                strStandard_TemplateService = @"Produktartikel";	                    // Common string
                strStandard_TemplateAgreement = @"Aftaleartikel";	                    // Common string
                strStandard_TemplateFee = @"Gebyrartikel";                              // Common string
                strStandard_CancelConfirm = @"Opsigelsesbekræftelse";                   // Common string
                strStandard_Ticket = @"Sag";	                                        // Common string
                strStandard_Tickets = @"Sager";		                                    // Common string
                strStandard_Note = @"Note";		                                        // Common string
                strStandard_TableNote = @"Note";		                                // Common string
                strStandard_Email = @"E-mail";	                                        // Common string
                strStandard_EmailTemplate = @"E-mailskabelon";	                        // Common string
                strStandard_NewName = @"---Ny---";	                                    // Common string
                strStandard_Search = @"Søg";		                                    // Common string
                strStandard_PrimaryConnection = @"#Primær forbindelse#";                // Common string
                strStandard_Company = @"Selskab";		                                // Common string
                strStandard_OurReference = @"Vores reference";	                        // Common string
                strStandard_YourReference = @"Deres reference";	                        // Common string                
                strStandard_Verification = @"Verifikation";		                        // Common string                
                strStandard_SearchString = @"Søg ...";		                            // Common string                
                strStandard_Terminated = @"Annuleret";		                            // Common string
                strStandard_StockTransaction = @"Transaktion";		                    // Common string
                strStandard_Custom = @"Egen";		                    // Common string
                strStandard_Files = @"Filer";		                                    // Common string
                strStandard_TextDocument = @"Tekstdokument";		                    // Common string
                strStandard_PrintedFile = @"Oprettet";		                            // Common string   
                strStandard_StoredFileDatabase = @"Gemt i database";	                    // Common string
                strStandard_StoredFileDirectory = @"Gemt i filsystem";                       // Common string
                strStandard_CreatedFiles = @"Oprettede filer";                          // Common string
                strStandard_None = @"---Ingen---";                                      // Common string
            }
            else if (selectedLanguage == "fi")
            {
                strStandard_CustomerName = @"Asiakkaan nimi";	// Common string
                strStandard_CustomerNumber = @"Asiakasnumero";	        // Common string
                strStandard_OrgNr = @"Org. numero";				    // Common string
                strStandard_Order = @"Tilaus";			        // Common string
                strStandard_OrderAgreement = @"Sopimusjärjestys";    // Common string
                strStandard_OrderService = @"Tuotteen tilaus";     // Common string
                strStandard_OrderFee = @"Maksutilaus";           // Common string
                strStandard_Bill = @"Lasku";	                // Common string
                strStandard_BillRemind = @"Muistutus";           // Common string
                strStandard_CreditBill = @"Luottolaskutus";     // Common string
                strStandard_Payment = @"Maksu";	            // Common string
                strStandard_Customer = @"Asiakas";	            // Common string
                strStandard_OCRfile = @"OCR-tiedosto";	            // Common string
                strStandard_All = @"Kaikki";	                    // Common string
                strStandard_Yes = @"Kyllä";	                    // Common string
                strStandard_No = @"Ei";	                    // Common string
                strStandard_UnknownFormat = @"Virheellinen muoto";	            // Common string
                strStandard_Message = @"Viesti";	                        // Common string
                strStandard_ErrorMessage = @"Virheilmoitus";	            // Common string
                strStandard_QuestionMessage = @"Request";	                // Common string
                strStandard_CouldNotFindAny = @"Ei löydy mitään";            // Common string
                strStandard_ThatMatchesCriteria = @"valittujen kriteerien perusteella";    // Common string
                strStandard_Bills = @"Laskut";	                        // Common string
                strStandard_BillReminds = @"Muistutukset";			// Common string
                strStandard_CreditBills = @"Luottolaskut";   // Common string
                strStandard_Document = @"Asiakirja";	            // Common string
                strStandard_Documents = @"Dokumentit";	        // Common string
                strStandard_DocumentAgreement = @"Sopimusasiakirja";	// Common string
                strStandard_DocumentsAgreement = @"Sopimusasiakirjat"; // Common string
                strStandard_DocumentCustomer = @"Asiakastieto";	// Common string
                strStandard_DocumentsCustomer = @"Asiakastiedostot";  // Common string
                strStandard_DocumentCancel = @"Lopetuksen vahvistus";	    // Common string
                strStandard_DocumentsCancel = @"Lopetuksen vahvistaminen";     // Common string
                strStandard_Offer = @"Tarjous / tilaus";           // Common string
                strStandard_Offers = @"Tarjoukset / tilaukset";        // Common string
                strStandard_Template = @"Artikkeli";	                    // Common string
                strStandard_TemplateService = @"Tuotemalli";	    // Common string
                strStandard_TemplateAgreement = @"Sopimusmalli";	// Common string
                strStandard_TemplateFee = @"Maksumallit";              // Common string
                strStandard_CancelConfirm = @"Lopetuksen vahvistus";     // Common string
                strStandard_Ticket = @"Lippu";	                        // Common string
                strStandard_Tickets = @"Liput";		                // Common string
                strStandard_Note = @"Huomaa";		                        // Common string
                strStandard_TableNote = @"Huomaa";		                // Common string
                strStandard_Email = @"Sähköposti";	                        // Common string
                strStandard_EmailTemplate = @"Sähköpostimalli";	        // Common string
                strStandard_NewName = @"---Uusi---";	                    // Common string
                strStandard_Search = @"Haku";		                    // Common string
                strStandard_PrimaryConnection = @"#Primäärinen yhteys#";// Common string
                strStandard_Company = @"Yritys";		                // Common string
                strStandard_OurReference = @"Referenssimme";	        // Common string
                strStandard_YourReference = @"Viitisi";	        // Common string                
                strStandard_Verification = @"Vahvistus";		    // Common string                
                strStandard_SearchString = @"Etsi ...";		        // Common string                
                strStandard_Terminated = @"Peruutettu";		            // Common string
                strStandard_StockTransaction = @"Tapahtuma";		    // Common string
                strStandard_Custom = @"Mukautettu";		                // Common string
                strStandard_Files = @"Tiedostot";		                // Common string
                strStandard_TextDocument = @"Tekstitiedosto";		                // Common string
                strStandard_PrintedFile = @"Luotu";		                            // Common string
                strStandard_StoredFileDatabase = @"Tallennettu tietokantaan";	// Common string
                strStandard_StoredFileDirectory = @"Tallennettu tiedostojärjestelmä";    // Common string
                strStandard_CreatedFiles = @"Luotu tiedosto";                           // Common string
                strStandard_None = @"---Ei mitään---";                                  // Common string

            }
            else
            {
                // Svenska
                strStandard_CustomerName = @"Kundnamn";	// Common string
                strStandard_CustomerNumber = @"Kundnummer";	                // Common string
                strStandard_OrgNr = @"Organisationsnummer";				    // Common string
                strStandard_Order = @"Order";			                    // Common string
                strStandard_OrderAgreement = @"Avtalsorder";                // Common string
                strStandard_OrderService = @"Produktorder";                 // Common string
                strStandard_OrderFee = @"Avgift";                           // Common string
                strStandard_Bill = @"Faktura";	                            // Common string
                strStandard_BillRemind = @"Påminnelse";                     // Common string
                strStandard_CreditBill = @"Kreditfaktura";                  // Common string
                strStandard_Payment = @"Inbetalning";	                    // Common string
                strStandard_Customer = @"Kund";	                            // Common string
                strStandard_OCRfile = @"OCR-fil";	                            // Common string
                strStandard_All = @"Alla";	                                    // Common string
                strStandard_Yes = @"Ja";	                                    // Common string
                strStandard_No = @"Nej";	                                    // Common string
                strStandard_UnknownFormat = @"Ogiltigt format";	                                        // Common string
                strStandard_Message = @"Meddelande";	                                                // Common string
                strStandard_ErrorMessage = @"Felmeddelande";	                                        // Common string
                strStandard_QuestionMessage = @"Förfrågan";	                                            // Common string
                strStandard_CouldNotFindAny = @"Fann inga";                                             // Common string
                strStandard_ThatMatchesCriteria = @"utifrån valda kriteria";                            // Common string
                strStandard_Bills = @"Fakturor";	                                                    // Common string
                strStandard_BillReminds = @"Påminnelser";                                               // Common string
                strStandard_CreditBills = @"Kreditfakturor";                                            // Common string
                strStandard_Document = @"Dokument";                                                     // Common string
                strStandard_Documents = @"Dokument";                                                    // Common string
                strStandard_DocumentAgreement = @"Avtalsdokument";	                                    // Common string
                strStandard_DocumentsAgreement = @"Avtalsdokument";                                     // Common string
                strStandard_DocumentCustomer = @"Kunddokument";	                                        // Common string
                strStandard_DocumentsCustomer = @"Kunddokument";                                        // Common string
                strStandard_DocumentCancel = @"Uppsägningsbekräftelse";	                                // Common string
                strStandard_DocumentsCancel = @"Uppsägningsbekräftelser";                               // Common string
                strStandard_Offer = @"Offert / Order";                                                  // Common string
                strStandard_Offers = @"Offerter / Order";                                               // Common string
                strStandard_Template = @"Artikel";	                                                    // Common string
                strStandard_TemplateService = @"Produktartikel";	                                    // Common string
                strStandard_TemplateAgreement = @"Avtalsartikel";	                                    // Common string
                strStandard_TemplateFee = @"Avgiftsartikel";                                            // Common string
                strStandard_CancelConfirm = @"Uppsägningsbekräftelse";                                  // Common string
                strStandard_Ticket = @"Ärende";	                                                        // Common string
                strStandard_Tickets = @"Ärenden";		                                                // Common string
                strStandard_Note = @"Ärendenotering";		                                            // Common string
                strStandard_TableNote = @"Notering";		                                            // Common string
                strStandard_Email = @"E-post";	                                                        // Common string
                strStandard_EmailTemplate = @"E-postmall";	                                            // Common string
                strStandard_NewName = @"--Ny--";	                                                    // Common string
                strStandard_Search = @"Sök";		                                                    // Common string
                strStandard_PrimaryConnection = @"#Primär anslutning#";                                 // Common string
                strStandard_Company = @"Företag";		                                                // Common string
                strStandard_OurReference = @"Vår referens";	                                            // Common string
                strStandard_YourReference = @"Er referens";	                                            // Common string                
                strStandard_Verification = @"Verifikation";		                                    // Common string                
                strStandard_SearchString = @"Sök...";		                                            // Common string                
                strStandard_Terminated = @"Makulerad";		                                            // Common string
                strStandard_StockTransaction = @"Manuell";		                                        // Common string
                strStandard_Custom = @"Egen";		                                                    // Common string
                strStandard_Files = @"Filer";		                                                    // Common string
                strStandard_TextDocument = @"Textdokument";		                                        // Common string
                strStandard_PrintedFile = @"Skapad";		                                            // Common string
                strStandard_StoredFileDatabase = @"Lagrad i databas";	                                // Common string
                strStandard_StoredFileDirectory = @"Lagrad på filsystem";                               // Common string
                strStandard_CreatedFiles = @"Skapade filer";                                            // Common string
                strStandard_None = @"--Ingen--";                                                        // Common string
            }

            // Create array to handle all sub modules
            mainDatabaseTable = new MainDatabaseTables[49];
            // Every slot gets its own instance before any Name or ShowName is assigned below.
            int countNoOfModules = 0;
            for ( countNoOfModules = 0; countNoOfModules < mainDatabaseTable.Length; countNoOfModules ++)
            mainDatabaseTable[countNoOfModules] = new ShowListView.MainDatabaseTables();

            // Database tables used
            // Common for all languages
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
            // This table name sits in the same array as the others, so code that walks all tables
            // must check for it by name or index to skip logging.
            mainDatabaseTable[34].Name = "SqlTransactionLog"; 	// Do not log changes to this one!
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
            // Offer was added at the last index instead of in the alphabetical order used for the
            // other names, so index positions do not follow the alphabet.
            mainDatabaseTable[48].Name = "Offer";
            // Common show names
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
            mainDatabaseTable[36].ShowName = strStandard_TableNote;
            mainDatabaseTable[37].ShowName = strStandard_TemplateAgreement;
            mainDatabaseTable[38].ShowName = strStandard_TemplateFee;
            mainDatabaseTable[39].ShowName = strStandard_TemplateService;
            mainDatabaseTable[40].ShowName = strStandard_Ticket;
            mainDatabaseTable[42].ShowName = strStandard_Verification;
            mainDatabaseTable[47].ShowName = strStandard_YourReference;
            mainDatabaseTable[48].ShowName = strStandard_Offer;

            // Individual names for each language
            if (selectedLanguage == "en")
            {
                mainDatabaseTable[0].ShowName = @"Contract item";
                mainDatabaseTable[3].ShowName = @"Campaign";
                mainDatabaseTable[5].ShowName = @"Credit invoice item";
                mainDatabaseTable[7].ShowName = @"Credit invoice item";
                mainDatabaseTable[8].ShowName = @"Credit invoice item";
                mainDatabaseTable[10].ShowName = @"Customer group";
                mainDatabaseTable[11].ShowName = @"Customer group item"; 
                mainDatabaseTable[12].ShowName = @"Customer transaction"; 
                mainDatabaseTable[14].ShowName = @"Contract document item";
                mainDatabaseTable[16].ShowName = @"Termination document item";
                mainDatabaseTable[18].ShowName = @"Invoice item";
                mainDatabaseTable[19].ShowName = @"File path";
                mainDatabaseTable[20].ShowName = @"Log";
                mainDatabaseTable[21].ShowName = @"Ticket note";
                mainDatabaseTable[23].ShowName = @"OCR profile";
                mainDatabaseTable[24].ShowName = @"OCR profile item";
                mainDatabaseTable[25].ShowName = @"OCR Profile item";
                mainDatabaseTable[31].ShowName = @"Search profile";
                mainDatabaseTable[32].ShowName = @"Search results";
                mainDatabaseTable[33].ShowName = @"Invoice item";
                mainDatabaseTable[34].ShowName = @"Database log";
                mainDatabaseTable[35].ShowName = @"Supplier";
                mainDatabaseTable[41].ShowName = @"VAT";
                mainDatabaseTable[43].ShowName = @"Account";
                mainDatabaseTable[44].ShowName = @"Verification item";
                mainDatabaseTable[45].ShowName = @"Verification template";
                mainDatabaseTable[46].ShowName = @"Verification template item";
            }
            else if (selectedLanguage == "no")
            {
                mainDatabaseTable[0].ShowName = @"Avtaleoppføring";
                mainDatabaseTable[3].ShowName = @"Kampanje";
                mainDatabaseTable[5].ShowName = @"Kredittfakturaoppføring";
                mainDatabaseTable[7].ShowName = @"Kredittfakturaoppføring";
                mainDatabaseTable[8].ShowName = @"Kredittfakturaoppføring";
                mainDatabaseTable[10].ShowName = @"Klientgruppe";
                mainDatabaseTable[11].ShowName = @"Kundegruppereferanse";
                mainDatabaseTable[12].ShowName = @"Kundetransaksjon";
                mainDatabaseTable[14].ShowName = @"Avtaledokumentreferanse";
                mainDatabaseTable[16].ShowName = @"Oppsigelsebekreftelsereferanse";
                mainDatabaseTable[18].ShowName = @"Fakturaoppføring";
                mainDatabaseTable[19].ShowName = @"Filbane";
                mainDatabaseTable[20].ShowName = @"Logg";
                mainDatabaseTable[21].ShowName = @"Saksnotat";
                mainDatabaseTable[23].ShowName = @"OCR-profil";
                mainDatabaseTable[24].ShowName = @"OCR-profilreferanse";
                mainDatabaseTable[25].ShowName = @"OCR-profilreferanse";
                mainDatabaseTable[31].ShowName = @"Søkprofil";
                mainDatabaseTable[32].ShowName = @"Søkeresultater";
                mainDatabaseTable[33].ShowName = @"Fakturaoppføring";
                mainDatabaseTable[34].ShowName = @"Databaselogg";
                mainDatabaseTable[35].ShowName = @"Leverandør";
                mainDatabaseTable[41].ShowName = @"MVA";
                mainDatabaseTable[43].ShowName = @"Bokføringskonto";
                mainDatabaseTable[44].ShowName = @"Verifikasjonsreferanse";
                mainDatabaseTable[45].ShowName = @"Verifikasjonsmal";
                mainDatabaseTable[46].ShowName = @"Verifikasjonsmalreferanse";
            }
            else if (selectedLanguage == "de")
            {
                mainDatabaseTable[0].ShowName = @"Kontraktselement";
                mainDatabaseTable[3].ShowName = @"Kampagne";
                mainDatabaseTable[5].ShowName = @"Kreditfakturaelement";
                mainDatabaseTable[7].ShowName = @"Kreditfakturaelement";
                mainDatabaseTable[8].ShowName = @"Kreditfakturaelement";
                mainDatabaseTable[10].ShowName = @"Kundegruppe";
                mainDatabaseTable[11].ShowName = @"Kundegruppereferance";
                mainDatabaseTable[12].ShowName = @"Kundetransaktion";
                mainDatabaseTable[14].ShowName = @"Avtaledokumentreference";
                mainDatabaseTable[16].ShowName = @"Opsigelsebekræftelsereference";
                mainDatabaseTable[18].ShowName = @"Fakturaelement";
                mainDatabaseTable[19].ShowName = @"Filsti";
                mainDatabaseTable[20].ShowName = @"Log";
                mainDatabaseTable[21].ShowName = @"Sag note";
                mainDatabaseTable[23].ShowName = @"OCR-profil";
                mainDatabaseTable[24].ShowName = @"OCR-profilreference";
                mainDatabaseTable[25].ShowName = @"OCR-profilreference";
                mainDatabaseTable[31].ShowName = @"Søgeprofil";
                mainDatabaseTable[32].ShowName = @"Søgeresultater";
                mainDatabaseTable[33].ShowName = @"Fakturaelement";
                mainDatabaseTable[34].ShowName = @"Databaselog";
                mainDatabaseTable[35].ShowName = @"Leverandør";
                mainDatabaseTable[41].ShowName = @"Moms";
                mainDatabaseTable[43].ShowName = @"Konto";
                mainDatabaseTable[44].ShowName = @"Verifikationsreference";
                mainDatabaseTable[45].ShowName = @"Verifikationsskabelon";
                mainDatabaseTable[46].ShowName = @"Verifikationsskabelonreference";
            }
            else if (selectedLanguage == "fi")
            {
                mainDatabaseTable[0].ShowName = @"Sopimusosa";
                mainDatabaseTable[3].ShowName = @"Kampanja";
                mainDatabaseTable[5].ShowName = @"Luotto laskuerä";
                mainDatabaseTable[7].ShowName = @"Luotto laskuerä";
                mainDatabaseTable[8].ShowName = @"Luotto laskuerä";
                mainDatabaseTable[10].ShowName = @"Asiakasryhmä";
                mainDatabaseTable[11].ShowName = @"Asiakasryhmän kohde";
                mainDatabaseTable[12].ShowName = @"Asiakkaan tapahtuma";
                mainDatabaseTable[14].ShowName = @"Sopimusasiakirjan kohde";
                mainDatabaseTable[16].ShowName = @"Lopetusasiakirjan kohde";
                mainDatabaseTable[18].ShowName = @"Laskuosa";
                mainDatabaseTable[19].ShowName = @"Tiedostopolku";
                mainDatabaseTable[20].ShowName = @"Kirjaudu";
                mainDatabaseTable[21].ShowName = @"Lipputiedot";
                mainDatabaseTable[23].ShowName = @"OCR-profiili";
                mainDatabaseTable[24].ShowName = @"OCR-profiilin kohde";
                mainDatabaseTable[25].ShowName = @"OCR-profiilin kohde";
                mainDatabaseTable[31].ShowName = @"Etsi profiili";
                mainDatabaseTable[32].ShowName = @"Hakutulokset";
                mainDatabaseTable[33].ShowName = @"Laskun kohde";
                mainDatabaseTable[34].ShowName = @"Tietokantalogi";
                mainDatabaseTable[35].ShowName = @"Toimittaja";
                mainDatabaseTable[41].ShowName = @"ALV";
                mainDatabaseTable[43].ShowName = @"Tili";
                mainDatabaseTable[44].ShowName = @"Vahvistuskoodi";
                mainDatabaseTable[45].ShowName = @"Vertailumalli";
                mainDatabaseTable[46].ShowName = @"Vertailumallin kohde";
            }
            else
            {
                // Svenska
                mainDatabaseTable[0].ShowName = @"Avtalspost";
                mainDatabaseTable[3].ShowName = @"Kampanj";
                mainDatabaseTable[5].ShowName = @"Kreditfakturapost";
                mainDatabaseTable[7].ShowName = @"Kreditfakturapost";
                mainDatabaseTable[8].ShowName = @"Kreditfakturapost";
                mainDatabaseTable[10].ShowName = @"Kundgrupp";
                mainDatabaseTable[11].ShowName = @"Kundgruppspost";
                mainDatabaseTable[12].ShowName = @"Kundtransaktion";
                mainDatabaseTable[14].ShowName = @"Avtalsdokumentspost";
                mainDatabaseTable[16].ShowName = @"Uppsägningsbekräftelsespost";
                mainDatabaseTable[18].ShowName = @"Fakturapost";
                mainDatabaseTable[19].ShowName = @"Fillänk";
                mainDatabaseTable[20].ShowName = @"Logg";
                mainDatabaseTable[21].ShowName = @"Ärendenotering";
                mainDatabaseTable[23].ShowName = @"OCR Profil";
                mainDatabaseTable[24].ShowName = @"OCR Profilspost";
                mainDatabaseTable[25].ShowName = @"OCR Profilspost";
                mainDatabaseTable[31].ShowName = @"Sökprofil";
                mainDatabaseTable[32].ShowName = @"Sökresultat";
                mainDatabaseTable[33].ShowName = @"Fakturapost";
                mainDatabaseTable[34].ShowName = @"Databaslogg";
                mainDatabaseTable[35].ShowName = @"Leverantör";
                mainDatabaseTable[41].ShowName = @"Moms";
                mainDatabaseTable[43].ShowName = @"Bokföringskonto";
                mainDatabaseTable[44].ShowName = @"Verifikationspost";
                mainDatabaseTable[45].ShowName = @"Verifikationsmall";
                mainDatabaseTable[46].ShowName = @"Verifikationsmallspost";
            }
        }

    }
}
