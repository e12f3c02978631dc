namespace Ekonomi
{
    using System;
    using System.Windows.Forms;
    using System.Data.SqlClient;
    using System.IO;
    using System.Drawing;



    public partial class Campaign : System.Windows.Forms.Form
    {
        #region DeclareCommonParameters

        /// <summary>
        /// Sets every form-level default in one pass: folders, retry limits, colours, connection
        /// fields, document file names and localized labels. mainDirectory must already be set, and
        /// should end with a separator, because the folder paths are built by plain string
        /// concatenation (for example "C:\App\" + "Form\" gives "C:\App\Form\"). Order matters
        /// inside the method: GetSelectedLanguage runs before the label blocks, the label blocks
        /// run before the table ShowName copies, and the table array is filled before any index is
        /// written.
        /// </summary>
        private void DeclareCommonParameters()
        {
            // this method contains all the form parameters 

            // program name
            thisProgramName = "EconExact";

            // program version
            thisProgramVersion = "1.2.5.6";

            // last change date of the program
            try {
                // The constant arguments always form a valid date, so the catch only guards the
                // constructor. If it ever failed, the version date would fall back to ten years
                // before the current clock time.
                thisProgramVersionDate = new DateTime(Convert.ToInt32(2021), Convert.ToInt32(3), Convert.ToInt32(12));
            } catch (Exception) {
                // This fallback moves with the current clock, so it is not a fixed value.
                thisProgramVersionDate = DateTime.Now.AddYears(-10);
            }

            // flag whether this is a release or not
            releaseVersion = true;

            // server token used to identify the server and client applications of this software. This can bee seen as a password used to communicate with another local program 
            serverKey = "SERVER_KEY_PLACEHOLDER";

            // pipe name used when communicating between the server and client program of this application (Two programs with the same pipe name can communicate with each other on a local computer)
            serverPipe = "EconExact1";

            // User defined Server key (Normally empty. This parameter can overrule the precoded server key value if it is entered)
            userDefinedServerKey = "";

            // folder where the forms reside
            formDirectory = mainDirectory + @"Form\";

            // folder where temporary is used
            tempDirectory = mainDirectory + @"Temp\";

            // folder where the server program resides
            serverDirectory = mainDirectory + @"Server\";

            // folder where external .net programs reside
            binDirectory = mainDirectory + @"BIN\";

            // folder where resources used like webpages and pictures reside
            resourcesDirectory = mainDirectory + @"Resources\";

            // folder where the .exe program reside
            exeDirectory = mainDirectory + @"EXE\";

            // folder where database files reside
            databaseDirectory = mainDirectory + @"Databases\";

            // folder where database backup files are to be stored
            backupDirectory = mainDirectory + @"Backups\";

            // folder where miscellaneous template files reside
            templateDirectory = mainDirectory + @"Templates\";

            // folder where com library files reside
            webDirectory = mainDirectory + @"COM\";

            // number of times the application tries to load data from Database
            maxLoadAttempts = 3;

            // number of times the application tries to save data to Database
            maxSaveAttempts = 3;

            // duration between load attempt and save attempts
            timeBetweenSaveLoad = 500;

            // Color on changed row in dataGridView row
            colorChangedText = Color.DarkGreen;

            // Color on normal row in dataGridView row
            colorSavedText = Color.Black;

            // Color invalid
            colorInvalidText = Color.DarkRed;

            // flag if server is locally run
            boolLocalServer = false;

            // current SqlConnection server
            currentServer = "";

            // current SqlConnection Catalog
            currentConnectionName = "";

            // current SqlConnection username authentication
            currentUserName = "";

            // current SqlConnection password authentication
            currentUserPassword = "";

            // flag if a tcp port and not a sql connection is used to connect
            boolTcpClient = false;

            // current tcp ip address
            currentTcpIPAdress = "";

            // current tcp port
            currentTcpPort = 0;

            // toolTip for display on mouse hovering over searchResult items
            toolTipListView = new System.Windows.Forms.ToolTip();

            // string containing the previously used sql query
            strHistorySqlQuery = "";

            // -- Integers --
            // used to keep record the number of times the server has attempted to connect to the default Database for first time setup 
            connectionAttempt = 0;

            // maximum amount of connection attempts 
            maxConnectionAttempt = 6;

            // flag to use the advanced File setting manual
            useAdvancedFileSettings = false;

            // file name of the settings file
            fileNameFileSettings = "";

            // file name of the users file
            fileNameFileUsers = "";

            // -- local Computer --
            // ip address of the Ethernet connection of the local machine
            localIpAddress = "";

            // name of the local machine 
            localMachineName = Environment.MachineName;

            // user Windows name of the local machine 
            localUserName = Environment.UserName;

            // Culture for invariant sql queries. The SqlDatabase Culture is always locked to this culture
            cultureSql = System.Globalization.CultureInfo.InvariantCulture;

            // Decimal setting of current Operating system. Dot or comma depending on current country configuration
            strDecimal = "";
            // Convert.ToString uses the current culture, so 1.2 becomes "1,2" or "1.2" and the
            // separator is read off that text.
            if (System.Convert.ToString(1.2).Contains(",") == true) {
                strDecimal = ",";
            }
            // This check runs second, so if both characters appeared the dot would win. If neither
            // appears, strDecimal stays empty.
            if (System.Convert.ToString(1.2).Contains(".") == true) {
                strDecimal = ".";
            }

            // selected Language in the configuration Database
            selectedLanguage = GetSelectedLanguage();

            // name of the last File used when saving bill
            saveFileNameBill = "";

            // name of the last File used when saving Bill Remind
            saveFileNameBillRemind = "";

            // name of the last File used when saving CreditBill
            saveFileNameCreditBill = "";

            // Path of the last File used when saving bill
            saveFilePathBill = "";

            // Path of the last File used when saving Bill Remind
            saveFilePathBillRemind = "";

            // Path of the last File used when saving CreditBill
            saveFilePathCreditBill = "";

            // name of the last File used when saving document Customer
            saveFileNameDocumentCustomer = "";

            // name of the last File used when saving document agreement
            saveFileNameDocumentAgreement = "";

            // name of the last File used when saving document termination confirmation
            saveFileNameDocumentCancel = "";

            // Path of the last File used when saving document Customer
            saveFilePathDocumentCustomer = "";

            // Path of the last File used when saving document agreement
            saveFilePathDocumentAgreement = "";

            // Path of the last File used when saving document termination confirmation
            saveFilePathDocumentCancel = "";

            // name of the last File used when saving Offer
            saveFileNameOffer = "";

            // Path of the last File used when saving Offer
            saveFilePathOffer = "";

            // pdf user password
            pdfUserPassword = "";

            // pdf owner password
            pdfOwnerPassword = "";

            // eventual Title of displayed list
            pdfTitle = "";

            // eventual Author of displayed list
            pdfAuthor = "";

            // eventual Subject of displayed list
            pdfSubject = "";

            // eventual Keywords of displayed list
            pdfKeywords = "";

            // last sql query used in any of the search forms in order for sql reports
            sqlOrderResults = "";


            // string send to the application to specify the address to the smpt server used for sending emails
            emailSmptServer = "";
            
            // Port connection specifier (this is often 25 for email) 
            emailPort = "";
            
            // Email pickup directory location
            emailPickupDirectoryLocation = "";
            
            // Email file name
            emailFileName = "";
            
            // username for SMTP account authentication
            emailUsername = "";
            
            // password for SMTP account authentication
            emailPassword = "";

            // Culture Name (i.e. en-GB for English United Kingdom)
            cultureName = "";

            // mapping to file folder containing Note objects (this is used when creating customer pages and user pages) 
            noteFileFolder = "";

            // mapping to file folder containing customers page files (where webpages are created)
            customerFileFolder = "";

            // name of the last File used when saving or TextDocument File
            saveFileNameTextDocument = "";

            // Path of the last File used when saving or TextDocument File
            saveFilePathTextDocument = "";

            // strStandard_CustomerName Name of Customer
            strStandard_CustomerName = "";

            // strStandard_CustomerNumber Number of Customer
            strStandard_CustomerNumber = "";

            // strStandard_OrgNr Org number of Customer
            strStandard_OrgNr = "";

            // strStandard_Order Order
            strStandard_Order = "";

            // strStandard_OrderAgreement Contractual order
            strStandard_OrderAgreement = "";

            // strStandard_OrderService Product order
            strStandard_OrderService = "";

            // strStandard_OrderFee Fee order
            strStandard_OrderFee = "";

            // strStandard_Bill Bill
            strStandard_Bill = "";

            // strStandard_BillRemind Bill Remind
            strStandard_BillRemind = "";

            // strStandard_CreditBill CreditBill
            strStandard_CreditBill = "";

            // strStandard_Payment 
            strStandard_Payment = "";

            // strStandard_Customer 
            strStandard_Customer = "";

            // strStandard_OCRfile OCR file 
            strStandard_OCRfile = "";

            // strStandard_All 
            strStandard_All = "";

            // strStandard_Yes
            strStandard_Yes = "";

            // strStandard_No
            strStandard_No = "";

            // strStandard_UnknownFormat invalid format
            strStandard_UnknownFormat = "";

            // strStandard_Message Mistake
            strStandard_Message = "";

            // strStandard_ErrorMessage Error
            strStandard_ErrorMessage = "";

            // strStandard_QuestionMessage Request
            strStandard_QuestionMessage = "";

            // strStandard_CouldNotFindAny Could not find all
            strStandard_CouldNotFindAny = "";

            // strStandard_ThatMatchesCriteria based on selected criteria
            strStandard_ThatMatchesCriteria = "";

            // strStandard_Bills Bills
            strStandard_Bills = "";

            // strStandard_BillReminds Bill reminds
            strStandard_BillReminds = "";

            // strStandard_CreditBills Credit bills
            strStandard_CreditBills = "";

            // strStandard_Document Documents
            strStandard_Document = "";

            // strStandard_Documents Documents
            strStandard_Documents = "";

            // strStandard_DocumentAgreement WorkOrderComponentsToPay
            strStandard_DocumentAgreement = "";

            // strStandard_DocumentsAgreement documents
            strStandard_DocumentsAgreement = "";

            // strStandard_DocumentCustomer Customer document
            strStandard_DocumentCustomer = "";

            // strStandard_DocumentsCustomer documents Customer
            strStandard_DocumentsCustomer = "";

            // strStandard_DocumentCancel confirmation document
            strStandard_DocumentCancel = "";

            // strStandard_DocumentsCancel documents confirmation document
            strStandard_DocumentsCancel = "";

            // strStandard_Offer Offer
            strStandard_Offer = "";

            // strStandard_Offers Offers
            strStandard_Offers = "";

            // strStandard_Template Template
            strStandard_Template = "";

            // strStandard_TemplateService ProductTemplate
            strStandard_TemplateService = "";

            // strStandard_TemplateAgreement AgreementTemplate
            strStandard_TemplateAgreement = "";

            // strStandard_TemplateFee FeeTemplate
            strStandard_TemplateFee = "";

            // strStandard_CancelConfirm canTerminationRequest
            strStandard_CancelConfirm = "";

            // strStandard_Ticket Ticket
            strStandard_Ticket = "";

            // strStandard_Tickets Tickets
            strStandard_Tickets = "";

            // strStandard_Note Note
            strStandard_Note = "";

            // strStandard_TableNote CongratulatoryNote
            strStandard_TableNote = "";

            // strStandard_Email E-mail
            strStandard_Email = "";

            // strStandard_EmailTemplate email Template
            strStandard_EmailTemplate = "";

            // strStandard_NewName --- New picture Name
            strStandard_NewName = "";

            // strStandard_Search Search
            strStandard_Search = "";

            // strStandard_PrimaryConnection primary Connection
            strStandard_PrimaryConnection = "";

            // strStandard_Company Company
            strStandard_Company = "";

            // strStandard_OurReference our reference
            strStandard_OurReference = "";

            // strStandard_YourReference your reference
            strStandard_YourReference = "";

            // strStandard_Verification verification
            strStandard_Verification = "";

            // strStandard_SearchString search
            strStandard_SearchString = "";

            // strStandard_Terminated terminated
            strStandard_Terminated = "";

            // strStandard_StockTransaction stock Transaction
            strStandard_StockTransaction = "";

            // strStandard_Custom Custom
            strStandard_Custom = "";

            // strStandard_Files Files
            strStandard_Files = "";

            // strStandard_TextDocument TextDocument
            strStandard_TextDocument = "";

            // strStandard_PrintedFile Printed
            strStandard_PrintedFile = "";

            // strStandard_StoredFileDatabase storedFileDatabase
            strStandard_StoredFileDatabase = "";

            // strStandard_StoredFileDirectory storedFileDirectory
            strStandard_StoredFileDirectory = "";

            // strStandard_CreatedFiles createdFiles
            strStandard_CreatedFiles = "";

            // strStandard_None Missing
            strStandard_None = "";

            // Set the language string from selected configuration language
            if (selectedLanguage == "en")
            {
                // strStandard_CustomerName Name of Customer
                strStandard_CustomerName = "Customer name";

                // strStandard_CustomerNumber Number of Customer
                strStandard_CustomerNumber = "Customer number";

                // strStandard_OrgNr Org number of Customer
                strStandard_OrgNr = "Org. number";

                // strStandard_Order Order
                strStandard_Order = "Order";

                // strStandard_OrderAgreement Contractual order
                strStandard_OrderAgreement = "Contract order";

                // strStandard_OrderService Product order
                strStandard_OrderService = "Product order";

                // strStandard_OrderFee Fee order
                strStandard_OrderFee = "Fee order";

                // strStandard_Bill Bill
                strStandard_Bill = "Invoice";

                // strStandard_BillRemind Bill Remind
                strStandard_BillRemind = "Reminder";

                // strStandard_CreditBill CreditBill
                strStandard_CreditBill = "Credit invoice";

                // strStandard_Payment 
                strStandard_Payment = "Payment";

                // strStandard_Customer 
                strStandard_Customer = "Customer";

                // strStandard_OCRfile OCR file 
                strStandard_OCRfile = "OCR file";

                // strStandard_All 
                strStandard_All = "All";

                // strStandard_Yes
                strStandard_Yes = "Yes";

                // strStandard_No
                strStandard_No = "No";

                // strStandard_UnknownFormat invalid format
                strStandard_UnknownFormat = "Invalid format";

                // strStandard_Message Mistake
                strStandard_Message = "Message";

                // strStandard_ErrorMessage Error
                strStandard_ErrorMessage = "Error message";

                // strStandard_QuestionMessage Request
                strStandard_QuestionMessage = "Request";

                // strStandard_CouldNotFindAny Could not find all
                strStandard_CouldNotFindAny = "Could not find any ";

                // strStandard_ThatMatchesCriteria based on selected criteria
                strStandard_ThatMatchesCriteria = "based on selected criteria";

                // strStandard_Bills Bills
                strStandard_Bills = "Invoices";

                // strStandard_BillReminds Bill reminds
                strStandard_BillReminds = "Reminders";

                // strStandard_CreditBills Credit bills
                strStandard_CreditBills = "Credit invoices";

                // strStandard_Document Documents
                strStandard_Document = "Document";

                // strStandard_Documents Documents
                strStandard_Documents = "Documents";

                // strStandard_DocumentAgreement WorkOrderComponentsToPay
                strStandard_DocumentAgreement = "Contract document";

                // strStandard_DocumentsAgreement documents
                strStandard_DocumentsAgreement = "Agreement documents";

                // strStandard_DocumentCustomer Customer document
                strStandard_DocumentCustomer = "Customer document";

                // strStandard_DocumentsCustomer documents Customer
                strStandard_DocumentsCustomer = "Customer documents";

                // strStandard_DocumentCancel confirmation document
                strStandard_DocumentCancel = "Termination confirmation";

                // strStandard_DocumentsCancel documents confirmation document
                strStandard_DocumentsCancel = "Termination confirmations";

                // strStandard_Offer Offer
                strStandard_Offer = "Offer / Order";

                // strStandard_Offers Offers
                strStandard_Offers = "Offers / Orders";

                // strStandard_Template Template
                strStandard_Template = "Article";

                // strStandard_TemplateService ProductTemplate
                strStandard_TemplateService = "Product template";

                // strStandard_TemplateAgreement AgreementTemplate
                strStandard_TemplateAgreement = "Contract template";

                // strStandard_TemplateFee FeeTemplate
                strStandard_TemplateFee = "Fee template";

                // strStandard_CancelConfirm canTerminationRequest
                strStandard_CancelConfirm = "Termination confirmation";

                // strStandard_Ticket Ticket
                strStandard_Ticket = "Ticket";

                // strStandard_Tickets Tickets
                strStandard_Tickets = "Tickets";

                // strStandard_Note Note
                strStandard_Note = "Note";

                // strStandard_TableNote CongratulatoryNote
                strStandard_TableNote = "Note";

                // strStandard_Email E-mail
                strStandard_Email = "E-mail";

                // strStandard_EmailTemplate email Template
                strStandard_EmailTemplate = "E-mail template";

                // strStandard_NewName --- New picture Name
                strStandard_NewName = "---New---";

                // strStandard_Search Search
                strStandard_Search = "Search";

                // strStandard_PrimaryConnection primary Connection
                strStandard_PrimaryConnection = "#Primary Connection#";

                // strStandard_Company Company
                strStandard_Company = "Company";

                // strStandard_OurReference our reference
                strStandard_OurReference = "Our reference";

                // strStandard_YourReference your reference
                strStandard_YourReference = "Your reference";

                // strStandard_Verification verification
                strStandard_Verification = "Verification";

                // strStandard_SearchString search
                strStandard_SearchString = "Search ...";

                // strStandard_Terminated terminated
                strStandard_Terminated = "Canceled";

                // strStandard_StockTransaction stock Transaction
                strStandard_StockTransaction = "Transaction";

                // strStandard_Custom Custom
                strStandard_Custom = "Custom";

                // strStandard_Files Files
                strStandard_Files = "Files";

                // strStandard_TextDocument TextDocument
                strStandard_TextDocument = "Text document";

                // strStandard_PrintedFile Printed
                strStandard_PrintedFile = "Created";

                // strStandard_StoredFileDatabase storedFileDatabase
                strStandard_StoredFileDatabase = "Stored in database";

                // strStandard_StoredFileDirectory storedFileDirectory
                strStandard_StoredFileDirectory = "Stored file system";

                // strStandard_CreatedFiles createdFiles
                strStandard_CreatedFiles = "Created files";

                // strStandard_None Missing
                strStandard_None = "--None---";
            }
            else if (selectedLanguage == "no")
            {
  
                // strStandard_CustomerName Name of Customer
                strStandard_CustomerName = "Kundenavn";

                // strStandard_CustomerNumber Number of Customer
                strStandard_CustomerNumber = "Kundenummer";

                // strStandard_OrgNr Org number of Customer
                strStandard_OrgNr = "Org. nummer";

                // strStandard_Order Order
                strStandard_Order = "Ordre";

                // strStandard_OrderAgreement Contractual order
                strStandard_OrderAgreement = "Avtalsordre";

                // strStandard_OrderService Product order
                strStandard_OrderService = "Produktordre";

                // strStandard_OrderFee Fee order
                strStandard_OrderFee = "Avgiftsordre";

                // strStandard_Bill Bill
                strStandard_Bill = "Faktura";

                // strStandard_BillRemind Bill Remind
                strStandard_BillRemind = "Påminnelse";

                // strStandard_CreditBill CreditBill
                strStandard_CreditBill = "Kredittfaktura";

                // strStandard_Payment 
                strStandard_Payment = "Betaling";

                // strStandard_Customer 
                strStandard_Customer = "Kunde";

                // strStandard_OCRfile OCR file 
                strStandard_OCRfile = "OCR fil";

                // strStandard_All 
                strStandard_All = "Alle";

                // strStandard_Yes
                strStandard_Yes = "Ja";

                // strStandard_No
                strStandard_No = "Nei";

                // strStandard_UnknownFormat invalid format
                strStandard_UnknownFormat = "Ugyldig format";

                // strStandard_Message Mistake
                strStandard_Message = "Melding";

                // strStandard_ErrorMessage Error
                strStandard_ErrorMessage = "Feilmelding";

                // strStandard_QuestionMessage Request
                strStandard_QuestionMessage = "Request";

                // strStandard_CouldNotFindAny Could not find all
                strStandard_CouldNotFindAny = "Fant ingen";

                // strStandard_ThatMatchesCriteria based on selected criteria
                strStandard_ThatMatchesCriteria = "Basert på utvalgte kriterier";

                // strStandard_Bills Bills
                strStandard_Bills = "Fakturaer";

                // strStandard_BillReminds Bill reminds
                strStandard_BillReminds = "Påminnelser";

                // strStandard_CreditBills Credit bills
                strStandard_CreditBills = "Kredittfakturaer";

                // strStandard_Document Documents
                strStandard_Document = "Dokument";

                // strStandard_Documents Documents
                strStandard_Documents = "Dokumenter";

                // strStandard_DocumentAgreement WorkOrderComponentsToPay
                strStandard_DocumentAgreement = "Avtaledokument";

                // strStandard_DocumentsAgreement documents
                strStandard_DocumentsAgreement = "Avtaledokumenter";

                // strStandard_DocumentCustomer Customer document
                strStandard_DocumentCustomer = "Kundedokument";

                // strStandard_DocumentsCustomer documents Customer
                strStandard_DocumentsCustomer = "Kundedokumenter";

                // strStandard_DocumentCancel confirmation document
                strStandard_DocumentCancel = "Oppsigelsebekreftelse";

                // strStandard_DocumentsCancel documents confirmation document
                strStandard_DocumentsCancel = "Oppsigelsebekreftelser";

                // strStandard_Offer Offer
                strStandard_Offer = "Ordre / Tilbud";

                // strStandard_Offers Offers
                strStandard_Offers = "Ordrer / Tilbud";

                // strStandard_Template Template
                strStandard_Template = "Artikkel";

                // strStandard_TemplateService ProductTemplate
                strStandard_TemplateService = "Produktartikkel";

                // strStandard_TemplateAgreement AgreementTemplate
                strStandard_TemplateAgreement = "Avtaleartikkel";

                // strStandard_TemplateFee FeeTemplate
                strStandard_TemplateFee = "Avgiftartikkel";

                // strStandard_CancelConfirm canTerminationRequest
                strStandard_CancelConfirm = "Oppsigelsebekreftelse";

                // strStandard_Ticket Ticket
                strStandard_Ticket = "Sak";

                // strStandard_Tickets Tickets
                strStandard_Tickets = "Saker";

                // strStandard_Note Note
                strStandard_Note = "Notat";

                // strStandard_TableNote CongratulatoryNote
                strStandard_TableNote = "Notat";

                // strStandard_Email E-mail
                strStandard_Email = "E-post";

                // strStandard_EmailTemplate email Template
                strStandard_EmailTemplate = "E-postmal";

                // strStandard_NewName --- New picture Name
                strStandard_NewName = "--Ny--";

                // strStandard_Search Search
                strStandard_Search = "Søk";

                // strStandard_PrimaryConnection primary Connection
                strStandard_PrimaryConnection = "#Primær tilkobling#";

                // strStandard_Company Company
                strStandard_Company = "Bedrift";

                // strStandard_OurReference our reference
                strStandard_OurReference = "Vår referanse";

                // strStandard_YourReference your reference
                strStandard_YourReference = "Deres referanse";

                // strStandard_Verification verification
                strStandard_Verification = "Verifikasjon";

                // strStandard_SearchString search
                strStandard_SearchString = "Søk ...";

                // strStandard_Terminated terminated
                strStandard_Terminated = "Avlyst";

                // strStandard_StockTransaction stock Transaction
                strStandard_StockTransaction = "Transaksjon";

                // strStandard_Custom Custom
                strStandard_Custom = "Egen";

                // strStandard_Files Files
                strStandard_Files = "Filer";

                // strStandard_TextDocument TextDocument
                strStandard_TextDocument = "Tekstdokument";

                // strStandard_PrintedFile Printed
                strStandard_PrintedFile = "Opprettet";

                // strStandard_StoredFileDatabase storedFileDatabase
                strStandard_StoredFileDatabase = "Lagret i database";

                // strStandard_StoredFileDirectory storedFileDirectory
                strStandard_StoredFileDirectory = "Lagret i filsystem";

                // strStandard_CreatedFiles createdFiles
                strStandard_CreatedFiles = "Opprettede filer";

                // strStandard_None Missing
                strStandard_None = "---Ingen---";
            }
            else if (selectedLanguage == "de")
            {
                // strStandard_CustomerName Name of Customer
                strStandard_CustomerName = "Kundenavn";

                // strStandard_CustomerNumber Number of Customer
                strStandard_CustomerNumber = "Kundenummer";

                // strStandard_OrgNr Org number of Customer
                strStandard_OrgNr = "Org. nummer";

                // strStandard_Order Order
                strStandard_Order = "Ordre";

                // strStandard_OrderAgreement Contractual order
                strStandard_OrderAgreement = "Aftaleordre";

                // strStandard_OrderService Product order
                strStandard_OrderService = "Produktordre";

                // strStandard_OrderFee Fee order
                strStandard_OrderFee = "Gebyrordre";

                // strStandard_Bill Bill
                strStandard_Bill = "Faktura";

                // strStandard_BillRemind Bill Remind
                strStandard_BillRemind = "Påmindelse";

                // strStandard_CreditBill CreditBill
                strStandard_CreditBill = "Kreditfaktura";

                // strStandard_Payment 
                strStandard_Payment = "Betaling";

                // strStandard_Customer 
                strStandard_Customer = "Kunde";

                // strStandard_OCRfile OCR file 
                strStandard_OCRfile = "OCR fil";

                // strStandard_All 
                strStandard_All = "Alle";

                // strStandard_Yes
                strStandard_Yes = "Ja";

                // strStandard_No
                strStandard_No = "Nei";

                // strStandard_UnknownFormat invalid format
                strStandard_UnknownFormat = "Ugyldigt format";

                // strStandard_Message Mistake
                strStandard_Message = "Meddelelse";

                // strStandard_ErrorMessage Error
                strStandard_ErrorMessage = "Fejlmeddelelse";

                // strStandard_QuestionMessage Request
                strStandard_QuestionMessage = "Anmodning";

                // strStandard_CouldNotFindAny Could not find all
                strStandard_CouldNotFindAny = "Kunne ikke finde";

                // strStandard_ThatMatchesCriteria based on selected criteria
                strStandard_ThatMatchesCriteria = "baseret på udvalgte kriterier";

                // strStandard_Bills Bills
                strStandard_Bills = "Fakturaer";

                // strStandard_BillReminds Bill reminds
                strStandard_BillReminds = "Påmindelser";

                // strStandard_CreditBills Credit bills
                strStandard_CreditBills = "Kreditfakturaer";

                // strStandard_Document Documents
                strStandard_Document = "Dokument";

                // strStandard_Documents Documents
                strStandard_Documents = "Dokumenter";

                // strStandard_DocumentAgreement WorkOrderComponentsToPay
                strStandard_DocumentAgreement = "Aftaledokument";

                // strStandard_DocumentsAgreement documents
                strStandard_DocumentsAgreement = "Aftaledokumenter";

                // strStandard_DocumentCustomer Customer document
                strStandard_DocumentCustomer = "Kundedokument";

                // strStandard_DocumentsCustomer documents Customer
                strStandard_DocumentsCustomer = "Kundedokumenter";

                // strStandard_DocumentCancel confirmation document
                strStandard_DocumentCancel = "Opsigelsesbekræftelse";

                // strStandard_DocumentsCancel documents confirmation document
                strStandard_DocumentsCancel = "Opsigelsesbekræftelser";

                // strStandard_Offer Offer
                strStandard_Offer = "Ordre / Tilbud";

                // strStandard_Offers Offers
                strStandard_Offers = "Ordrer / Tilbud";

                // strStandard_Template Template
                strStandard_Template = "Artikel";

                // strStandard_TemplateService ProductTemplate
                strStandard_TemplateService = "Produktartikel";

                // strStandard_TemplateAgreement AgreementTemplate
                strStandard_TemplateAgreement = "Aftaleartikel";

                // strStandard_TemplateFee FeeTemplate
                strStandard_TemplateFee = "Gebyrartikel";

                // strStandard_CancelConfirm canTerminationRequest
                strStandard_CancelConfirm = "Opsigelsesbekræftelse";

                // strStandard_Ticket Ticket
                strStandard_Ticket = "Sag";

                // strStandard_Tickets Tickets
                strStandard_Tickets = "Sager";

                // strStandard_Note Note
                strStandard_Note = "Note";

                // strStandard_TableNote CongratulatoryNote
                strStandard_TableNote = "Note";

                // strStandard_Email E-mail
                strStandard_Email = "E-mail";

                // strStandard_EmailTemplate email Template
                strStandard_EmailTemplate = "E-mailskabelon";

                // strStandard_NewName --- New picture Name
                strStandard_NewName = "---Ny---";

                // strStandard_Search Search
                strStandard_Search = "Søg";

                // strStandard_PrimaryConnection primary Connection
                strStandard_PrimaryConnection = "#Primær forbindelse#";

                // strStandard_Company Company
                strStandard_Company = "Selskab";

                // strStandard_OurReference our reference
                strStandard_OurReference = "Vores reference";

                // strStandard_YourReference your reference
                strStandard_YourReference = "Deres reference";

                // strStandard_Verification verification
                strStandard_Verification = "Verifikation";

                // strStandard_SearchString search
                strStandard_SearchString = "Søg ...";

                // strStandard_Terminated terminated
                strStandard_Terminated = "Annuleret";

                // strStandard_StockTransaction stock Transaction
                strStandard_StockTransaction = "Transaktion";

                // strStandard_Custom Custom
                strStandard_Custom = "Egen";

                // strStandard_Files Files
                strStandard_Files = "Filer";

                // strStandard_TextDocument TextDocument
                strStandard_TextDocument = "Tekstdokument";

                // strStandard_PrintedFile Printed
                strStandard_PrintedFile = "Oprettet";

                // strStandard_StoredFileDatabase storedFileDatabase
                strStandard_StoredFileDatabase = "Gemt i database";

                // strStandard_StoredFileDirectory storedFileDirectory
                strStandard_StoredFileDirectory = "Gemt i filsystem";

                // strStandard_CreatedFiles createdFiles
                strStandard_CreatedFiles = "Oprettede filer";

                // strStandard_None Missing
                strStandard_None = "---Ingen---";
            }
            else if (selectedLanguage == "fi")
            {
                // strStandard_CustomerName Name of Customer
                strStandard_CustomerName = "Asiakkaan nimi";

                // strStandard_CustomerNumber Number of Customer
                strStandard_CustomerNumber = "Asiakasnumero";

                // strStandard_OrgNr Org number of Customer
                strStandard_OrgNr = "Org. numero";

                // strStandard_Order Order
                strStandard_Order = "Tilaus";

                // strStandard_OrderAgreement Contractual order
                strStandard_OrderAgreement = "Sopimusjärjestys";

                // strStandard_OrderService Product order
                strStandard_OrderService = "Tuotteen tilaus";

                // strStandard_OrderFee Fee order
                strStandard_OrderFee = "Maksutilaus";

                // strStandard_Bill Bill
                strStandard_Bill = "Lasku";

                // strStandard_BillRemind Bill Remind
                strStandard_BillRemind = "Muistutus";

                // strStandard_CreditBill CreditBill
                strStandard_CreditBill = "Luottolaskutus";

                // strStandard_Payment 
                strStandard_Payment = "Maksu";

                // strStandard_Customer 
                strStandard_Customer = "Asiakas";

                // strStandard_OCRfile OCR file 
                strStandard_OCRfile = "OCR-tiedosto";

                // strStandard_All 
                strStandard_All = "Kaikki";

                // strStandard_Yes
                strStandard_Yes = "Kyllä";

                // strStandard_No
                strStandard_No = "Ei";

                // strStandard_UnknownFormat invalid format
                strStandard_UnknownFormat = "Virheellinen muoto";

                // strStandard_Message Mistake
                strStandard_Message = "Viesti";

                // strStandard_ErrorMessage Error
                strStandard_ErrorMessage = "Virheilmoitus";

                // strStandard_QuestionMessage Request
                strStandard_QuestionMessage = "Request";

                // strStandard_CouldNotFindAny Could not find all
                strStandard_CouldNotFindAny = "Ei löydy mitään";

                // strStandard_ThatMatchesCriteria based on selected criteria
                strStandard_ThatMatchesCriteria = "valittujen kriteerien perusteella";

                // strStandard_Bills Bills
                strStandard_Bills = "Laskut";

                // strStandard_BillReminds Bill reminds
                strStandard_BillReminds = "Muistutukset";

                // strStandard_CreditBills Credit bills
                strStandard_CreditBills = "Luottolaskut";

                // strStandard_Document Documents
                strStandard_Document = "Asiakirja";

                // strStandard_Documents Documents
                strStandard_Documents = "Dokumentit";

                // strStandard_DocumentAgreement WorkOrderComponentsToPay
                strStandard_DocumentAgreement = "Sopimusasiakirja";

                // strStandard_DocumentsAgreement documents
                strStandard_DocumentsAgreement = "Sopimusasiakirjat";

                // strStandard_DocumentCustomer Customer document
                strStandard_DocumentCustomer = "Asiakastieto";

                // strStandard_DocumentsCustomer documents Customer
                strStandard_DocumentsCustomer = "Asiakastiedostot";

                // strStandard_DocumentCancel confirmation document
                strStandard_DocumentCancel = "Lopetuksen vahvistus";

                // strStandard_DocumentsCancel documents confirmation document
                strStandard_DocumentsCancel = "Lopetuksen vahvistaminen";

                // strStandard_Offer Offer
                strStandard_Offer = "Tarjous / tilaus";

                // strStandard_Offers Offers
                strStandard_Offers = "Tarjoukset / tilaukset";

                // strStandard_Template Template
                strStandard_Template = "Artikkeli";

                // strStandard_TemplateService ProductTemplate
                strStandard_TemplateService = "Tuotemalli";

                // strStandard_TemplateAgreement AgreementTemplate
                strStandard_TemplateAgreement = "Sopimusmalli";

                // strStandard_TemplateFee FeeTemplate
                strStandard_TemplateFee = "Maksumallit";

                // strStandard_CancelConfirm canTerminationRequest
                strStandard_CancelConfirm = "Lopetuksen vahvistus";

                // strStandard_Ticket Ticket
                strStandard_Ticket = "Lippu";

                // strStandard_Tickets Tickets
                strStandard_Tickets = "Liput";

                // strStandard_Note Note
                strStandard_Note = "Huomaa";

                // strStandard_TableNote CongratulatoryNote
                strStandard_TableNote = "Huomaa";

                // strStandard_Email E-mail
                strStandard_Email = "Sähköposti";

                // strStandard_EmailTemplate email Template
                strStandard_EmailTemplate = "Sähköpostimalli";

                // strStandard_NewName --- New picture Name
                strStandard_NewName = "---Uusi---";

                // strStandard_Search Search
                strStandard_Search = "Haku";

                // strStandard_PrimaryConnection primary Connection
                strStandard_PrimaryConnection = "#Primäärinen yhteys#";

                // strStandard_Company Company
                strStandard_Company = "Yritys";

                // strStandard_OurReference our reference
                strStandard_OurReference = "Referenssimme";

                // strStandard_YourReference your reference
                strStandard_YourReference = "Viitisi";

                // strStandard_Verification verification
                strStandard_Verification = "Vahvistus";

                // strStandard_SearchString search
                strStandard_SearchString = "Etsi ...";

                // strStandard_Terminated terminated
                strStandard_Terminated = "Peruutettu";

                // strStandard_StockTransaction stock Transaction
                strStandard_StockTransaction = "Tapahtuma";

                // strStandard_Custom Custom
                strStandard_Custom = "Mukautettu";

                // strStandard_Files Files
                strStandard_Files = "Tiedostot";

                // strStandard_TextDocument TextDocument
                strStandard_TextDocument = "Tekstitiedosto";

                // strStandard_PrintedFile Printed
                strStandard_PrintedFile = "Luotu";

                // strStandard_StoredFileDatabase storedFileDatabase
                strStandard_StoredFileDatabase = "Tallennettu tietokantaan";

                // strStandard_StoredFileDirectory storedFileDirectory
                strStandard_StoredFileDirectory = "Tallennettu tiedostojärjestelmä";

                // strStandard_CreatedFiles createdFiles
                strStandard_CreatedFiles = "Luotu tiedosto";

                // strStandard_None Missing
                strStandard_None = "---Ei mitään---";
            }
            else
            {
                // strStandard_CustomerName Name of Customer
                strStandard_CustomerName = "Kundnamn";

                // strStandard_CustomerNumber Number of Customer
                strStandard_CustomerNumber = "Kundnummer";

                // strStandard_OrgNr Org number of Customer
                strStandard_OrgNr = "Organisationsnummer";

                // strStandard_Order Order
                strStandard_Order = "Order";

                // strStandard_OrderAgreement Contractual order
                strStandard_OrderAgreement = "Avtalsorder";

                // strStandard_OrderService Product order
                strStandard_OrderService = "Produktorder";

                // strStandard_OrderFee Fee order
                strStandard_OrderFee = "Avgift";

                // strStandard_Bill Bill
                strStandard_Bill = "Faktura";

                // strStandard_BillRemind Bill Remind
                strStandard_BillRemind = "Påminnelse";

                // strStandard_CreditBill CreditBill
                strStandard_CreditBill = "Kreditfaktura";

                // strStandard_Payment 
                strStandard_Payment = "Inbetalning";

                // strStandard_Customer 
                strStandard_Customer = "Kund";

                // strStandard_OCRfile OCR fil 
                strStandard_OCRfile = "OCR-fil";

                // strStandard_All 
                strStandard_All = "Alla";

                // strStandard_Yes
                strStandard_Yes = "Ja";

                // strStandard_No
                strStandard_No = "Nej";

                // strStandard_UnknownFormat invalid format
                strStandard_UnknownFormat = "Ogiltigt format";

                // strStandard_Message Mistake
                strStandard_Message = "Meddelande";

                // strStandard_ErrorMessage Error
                strStandard_ErrorMessage = "Felmeddelande";

                // strStandard_QuestionMessage Request
                strStandard_QuestionMessage = "Förfrågan";

                // strStandard_CouldNotFindAny Could not find all
                strStandard_CouldNotFindAny = "Fann inga";

                // strStandard_ThatMatchesCriteria based on selected criteria
                strStandard_ThatMatchesCriteria = "utifrån valda kriteria";

                // strStandard_Bills Bills
                strStandard_Bills = "Fakturor";

                // strStandard_BillReminds Bill reminds
                strStandard_BillReminds = "Påminnelser";

                // strStandard_CreditBills Credit bills
                strStandard_CreditBills = "Kreditfakturor";

                // strStandard_Document Documents
                strStandard_Document = "Dokument";

                // strStandard_Documents Documents
                strStandard_Documents = "Dokument";

                // strStandard_DocumentAgreement WorkOrderComponentsToPay
                strStandard_DocumentAgreement = "Avtalsdokument";

                // strStandard_DocumentsAgreement documents
                strStandard_DocumentsAgreement = "Avtalsdokument";

                // strStandard_DocumentCustomer Customer document
                strStandard_DocumentCustomer = "Kunddokument";

                // strStandard_DocumentsCustomer documents Customer
                strStandard_DocumentsCustomer = "Kunddokument";

                // strStandard_DocumentCancel confirmation document
                strStandard_DocumentCancel = "Uppsägningsbekräftelse";

                // strStandard_DocumentsCancel documents confirmation document
                strStandard_DocumentsCancel = "Uppsägningsbekräftelser";

                // strStandard_Offer Offer
                strStandard_Offer = "Offert / Order";

                // strStandard_Offers Offers
                strStandard_Offers = "Offerter / Order";

                // strStandard_Template Template
                strStandard_Template = "Artikel";

                // strStandard_TemplateService ProductTemplate
                strStandard_TemplateService = "Produktartikel";

                // strStandard_TemplateAgreement AgreementTemplate
                strStandard_TemplateAgreement = "Avtalsartikel";

                // strStandard_TemplateFee FeeTemplate
                strStandard_TemplateFee = "Avgiftsartikel";

                // strStandard_CancelConfirm canTerminationRequest
                strStandard_CancelConfirm = "Uppsägningsbekräftelse";

                // strStandard_Ticket Ticket
                strStandard_Ticket = "Ärende";

                // strStandard_Tickets Tickets
                strStandard_Tickets = "Ärenden";

                // strStandard_Note Note
                strStandard_Note = "Ärendenotering";

                // strStandard_TableNote CongratulatoryNote
                strStandard_TableNote = "Notering";

                // strStandard_Email E-mail
                strStandard_Email = "E-post";

                // strStandard_EmailTemplate email Template
                strStandard_EmailTemplate = "E-postmall";

                // strStandard_NewName --- New picture Name
                strStandard_NewName = "--Ny--";

                // strStandard_Search Search
                strStandard_Search = "Sök";

                // strStandard_PrimaryConnection primary Connection
                strStandard_PrimaryConnection = "#Primär anslutning#";

                // strStandard_Company Company
                strStandard_Company = "Företag";

                // strStandard_OurReference our reference
                strStandard_OurReference = "Vår referens";

                // strStandard_YourReference your reference
                strStandard_YourReference = "Er referens";

                // strStandard_Verification verification
                strStandard_Verification = "Verifikation";

                // strStandard_SearchString search
                strStandard_SearchString = "Sök...";

                // strStandard_Terminated terminated
                strStandard_Terminated = "Makulerad";

                // strStandard_StockTransaction stock Transaction
                strStandard_StockTransaction = "Manuell";

                // strStandard_Custom Custom
                strStandard_Custom = "Egen";

                // strStandard_Files Files
                strStandard_Files = "Filer";

                // strStandard_TextDocument TextDocument
                strStandard_TextDocument = "Textdokument";

                // strStandard_PrintedFile Printed
                strStandard_PrintedFile = "Skapad";

                // strStandard_StoredFileDatabase storedFileDatabase
                strStandard_StoredFileDatabase = "Lagrad i databas";

                // strStandard_StoredFileDirectory storedFileDirectory
                strStandard_StoredFileDirectory = "Lagrad på filsystem";

                // strStandard_CreatedFiles createdFiles
                strStandard_CreatedFiles = "Skapade filer";

                // strStandard_None Missing
                strStandard_None = "--Ingen--";
            }

            // declare the custom objects of Campaign Class
            mainDatabaseTable = new MainDatabaseTables[49];

            // Every slot must hold an object before .Name and .ShowName are set below. A new array
            // of a class type starts with every element null.
            for (int i = 0; i < mainDatabaseTable.Length; ++i) {
                mainDatabaseTable[i] = new MainDatabaseTables();
            }

            // set table names
            mainDatabaseTable[0].Name = "AgreementPost";
            // Each index is tied to one table name, and the ShowName assignments below use the
            // same numbers. Inserting a table in the middle shifts every later index, so all the
            // ShowName lines would need renumbering. The list is alphabetical up to 47; Offer is
            // added at 48 so the existing indices stay the same.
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
            // This is the highest index. The array was created with 49 slots, so adding a table
            // also means enlarging that size.
            mainDatabaseTable[48].Name = "Offer";
          
            // set table show names 
            mainDatabaseTable[1].ShowName = strStandard_Bill;
            // ShowName copies the label string as it is now. Later changes to the strStandard_
            // fields do not reach these entries, so the language blocks must run before this
            // point.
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
            // Indices 1, 2, 4, 6, 9, 13, 15, 17, 22, 26 to 30, 36 to 40, 42, 47 and 48 take shared
            // labels here. The remaining indices get their ShowName in the language blocks below.
            mainDatabaseTable[38].ShowName = strStandard_TemplateFee;
            mainDatabaseTable[39].ShowName = strStandard_TemplateService;
            mainDatabaseTable[40].ShowName = strStandard_Ticket;
            mainDatabaseTable[42].ShowName = strStandard_Verification;
            mainDatabaseTable[47].ShowName = strStandard_YourReference;
            mainDatabaseTable[48].ShowName = strStandard_Offer;

            // Set the language string from selected configuration language
            if (selectedLanguage == "en")
            {
                // ShowName for these tables is set only per language, with no shared label. Every
                // table index missing from the shared block above must get a value in every
                // branch, or it keeps whatever default MainDatabaseTables gives it.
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
                // Indices 18 and 33 share the same display name.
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
                mainDatabaseTable[0].ShowName = "Avtaleoppføring";
                mainDatabaseTable[3].ShowName = "Kampanje";
                mainDatabaseTable[5].ShowName = "Kredittfakturaoppføring";
                // Indices 5, 7 and 8 share one display name, so these three tables cannot be told
                // apart by ShowName alone.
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
                // Indices 24 and 25 share one display name in this language, as they do in the
                // other language blocks.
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
                // Every value other than "en", "no", "de" and "fi" lands here, including an empty
                // or unknown result from GetSelectedLanguage. Keep this branch complete, because
                // it is the fallback.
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

        #endregion DeclareCommonParameters
    }
}
