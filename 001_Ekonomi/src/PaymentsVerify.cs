/*
 * Sets up the startup state of a Windows Forms form. DeclareCommonParameters fills the form's
 * fields with folder paths built on mainDirectory, load and save retry limits, text colours, empty
 * connection, file, PDF and e-mail settings, the local machine and user names, and the decimal
 * separator of the current culture. It then gets a language code from GetSelectedLanguage and
 * picks one block of label texts for that code, with the Swedish block as the fallback. Last it
 * builds a 49-entry list that pairs each fixed database table name with a display name. Some
 * display names are copied from the labels just chosen, so the labels must be set before the list
 * is built.
 */
using System;
using System.IO;
using System.Web;
using System.Net.Mail;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Data.SqlClient;
using System.ServiceProcess;
using System.Security.Cryptography;
using System.DirectoryServices;
using System.Net.Sockets;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class PaymentsVerify : Form
    {
        #region Declare (fields the pieces use, declared as in the other forms)
        /// <summary>
        /// Folder path for backups. Like the other directory fields, DeclareCommonParameters sets
        /// it to mainDirectory plus a fixed subfolder name ending in a backslash.
        /// </summary>
        private string backupDirectory;
        private string binDirectory;
        /// <summary>
        /// Both connection-mode flags, this one and boolTcpClient, start false in
        /// DeclareCommonParameters. The fields that describe the server and TCP endpoint start
        /// empty or 0 at the same time.
        /// </summary>
        private bool boolLocalServer;
        private bool boolTcpClient;
        /// <summary>
        /// Public text colours that DeclareCommonParameters fixes: DarkGreen for changed text,
        /// Black for saved text and DarkRed for invalid text. Other code reads them through these
        /// public fields.
        /// </summary>
        public System.Drawing.Color colorChangedText;
        public System.Drawing.Color colorInvalidText;
        public System.Drawing.Color colorSavedText;
        /// <summary>
        /// Public counter that starts at 0. Its upper bound, maxConnectionAttempt, is set to 6 in
        /// the same startup method.
        /// </summary>
        public short connectionAttempt;
        private string cultureName;
        /// <summary>
        /// Holds CultureInfo.InvariantCulture. Numbers and dates formatted with it keep the same
        /// layout whatever the user's regional settings are, unlike strDecimal, which follows the
        /// current culture.
        /// </summary>
        private System.Globalization.CultureInfo cultureSql;
        private string currentConnectionName;
        private string currentServer;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string currentUserName;
        private string currentUserPassword;
        /// <summary>
        /// Public folder field that DeclareCommonParameters resets to an empty string, as it does
        /// noteFileFolder.
        /// </summary>
        public string customerFileFolder;
        private string databaseDirectory;
        private string emailFileName;
        private string emailPassword;
        private string emailPickupDirectoryLocation;
        private string emailPort;
        private string emailSmptServer;
        private string emailUsername;
        private string exeDirectory;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string formDirectory;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        /// <summary>
        /// Table list of 49 entries, indexed by position. Each index pairs one fixed table name
        /// with a display name in the selected language. Code that looks up a table by index
        /// depends on the order set in DeclareCommonParameters.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;
        /// <summary>
        /// Public root folder. DeclareCommonParameters reads it but does not assign it, so it must
        /// hold its value before that method runs. Every derived directory is this string with a
        /// subfolder name appended.
        /// </summary>
        public string mainDirectory;
        public short maxConnectionAttempt;
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        public string noteFileFolder;
        /// <summary>
        /// PDF metadata and password fields. DeclareCommonParameters resets all six to empty
        /// strings.
        /// </summary>
        private string pdfAuthor;
        private string pdfKeywords;
        private string pdfOwnerPassword;
        private string pdfSubject;
        private string pdfTitle;
        private string pdfUserPassword;
        private bool releaseVersion;
        private string resourcesDirectory;
        /// <summary>
        /// Save file names and paths for each document kind. They all start as empty strings, not
        /// null, so string methods can be called on them right after startup.
        /// </summary>
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameOffer;
        public string saveFileNameTextDocument;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathOffer;
        public string saveFilePathTextDocument;
        /// <summary>
        /// Public two-letter code from GetSelectedLanguage: "en", "no", "de", "fi", or an empty
        /// string for the Swedish fallback. Every language branch in DeclareCommonParameters
        /// compares against this field.
        /// </summary>
        public string selectedLanguage;
        private string serverDirectory;
        private string serverKey;
        private string serverPipe;
        private string sqlOrderResults;
        /// <summary>
        /// Public decimal separator, "," or ".", taken from how the current culture formats 1.2. It
        /// stays empty if neither character appears.
        /// </summary>
        public string strDecimal;
        private string strHistorySqlQuery;
        /// <summary>
        /// Localised label texts. They are cleared to empty strings and then filled from one
        /// language block. Some of them also become display names in mainDatabaseTable.
        /// </summary>
        private string strStandard_All;
        private string strStandard_Bill;
        private string strStandard_BillRemind;
        private string strStandard_BillReminds;
        private string strStandard_Bills;
        private string strStandard_CancelConfirm;
        private string strStandard_Company;
        private string strStandard_CouldNotFindAny;
        private string strStandard_CreatedFiles;
        private string strStandard_CreditBill;
        private string strStandard_CreditBills;
        private string strStandard_Custom;
        private string strStandard_Customer;
        private string strStandard_CustomerName;
        private string strStandard_CustomerNumber;
        private string strStandard_Document;
        private string strStandard_DocumentAgreement;
        private string strStandard_DocumentCancel;
        private string strStandard_DocumentCustomer;
        private string strStandard_Documents;
        private string strStandard_DocumentsAgreement;
        private string strStandard_DocumentsCancel;
        private string strStandard_DocumentsCustomer;
        private string strStandard_Email;
        private string strStandard_EmailTemplate;
        private string strStandard_ErrorMessage;
        private string strStandard_Files;
        private string strStandard_Message;
        private string strStandard_NewName;
        private string strStandard_No;
        private string strStandard_None;
        private string strStandard_Note;
        private string strStandard_OCRfile;
        private string strStandard_Offer;
        private string strStandard_Offers;
        private string strStandard_Order;
        private string strStandard_OrderAgreement;
        private string strStandard_OrderFee;
        private string strStandard_OrderService;
        private string strStandard_OrgNr;
        private string strStandard_OurReference;
        private string strStandard_Payment;
        private string strStandard_PrimaryConnection;
        private string strStandard_PrintedFile;
        private string strStandard_QuestionMessage;
        private string strStandard_Search;
        private string strStandard_SearchString;
        private string strStandard_StockTransaction;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_TableNote;
        private string strStandard_Template;
        private string strStandard_TemplateAgreement;
        private string strStandard_TemplateFee;
        private string strStandard_TemplateService;
        private string strStandard_Terminated;
        private string strStandard_TextDocument;
        private string strStandard_ThatMatchesCriteria;
        private string strStandard_Ticket;
        private string strStandard_Tickets;
        private string strStandard_UnknownFormat;
        private string strStandard_Verification;
        private string strStandard_Yes;
        private string strStandard_YourReference;
        private string tempDirectory;
        private string templateDirectory;
        private string thisProgramName;
        private string thisProgramVersion;
        /// <summary>
        /// Date paired with the version string. When the fixed date cannot be built, the fallback
        /// is the current local time minus ten years.
        /// </summary>
        private DateTime thisProgramVersionDate;
        /// <summary>
        /// Set to 500 at startup, next to the load and save attempt limits of 3 each.
        /// </summary>
        private short timeBetweenSaveLoad;
        /// <summary>
        /// ToolTip component created at startup and owned by this form through this field.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTipListView;
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private string webDirectory;
        #endregion


        /// <summary>
        /// Startup initialiser with no return value. It must run before any code reads these
        /// fields, and mainDirectory must already be set. The steps depend on their order: the
        /// language code comes first, then the labels for that code, then the table list, which
        /// copies some of those labels. Calling it again recomputes everything from the current
        /// culture and a fresh ToolTip.
        /// </summary>
        private void DeclareCommonParameters()
        {

            // Declare parameters used in whole program, during startup
            bool boolReturnValue = true;

            // Fixed program name and version strings, assigned before any other field.
            thisProgramName        = "EconExact";
            thisProgramVersion     = "1.2.5.6";
            
            // The date is built inside try so that any exception from the DateTime constructor,
            // such as ArgumentOutOfRangeException for an invalid day, falls back to the catch
            // block instead of stopping startup.
            try
            {
                // Convert.ToInt32 on an int literal returns that same value, so this constructs
                // the date directly from the year, month and day given.
                DateTime dateValue = new DateTime(Convert.ToInt32(2021), Convert.ToInt32(3), Convert.ToInt32(12));
                thisProgramVersionDate = dateValue;
            }
            catch (Exception)
            {
                DateTime dateValue;

                // Fallback date: the current local time moved back ten years. AddYears maps 29
                // February to 28 February when the target year is not a leap year.
                dateValue           = DateTime.Now;
                dateValue           = dateValue.AddYears(-10);
                thisProgramVersionDate = dateValue; 
            }

            // Fixed flag, set true here and not changed in this method.
            releaseVersion           = true;

            serverKey                = "SERVER_KEY_PLACEHOLDER";
            // The pipe name is a fixed string. The user-defined key starts empty, so any later
            // code that prefers a user key finds none until one is assigned.
            serverPipe               = "EconExact1";
            userDefinedServerKey     = "";
            
            // Plain string concatenation with no separator added. If mainDirectory is "C:\App\",
            // this gives "C:\App\Form\". If mainDirectory lacks its trailing backslash, this gives
            // "C:\AppForm\". A null mainDirectory concatenates as empty and leaves the relative
            // "Form\".
            formDirectory            = mainDirectory + "Form\\";
            tempDirectory            = mainDirectory + "Temp\\";
            serverDirectory          = mainDirectory + "Server\\";
            binDirectory             = mainDirectory + "BIN\\";
            resourcesDirectory       = mainDirectory + "Resources\\";
            exeDirectory             = mainDirectory + "EXE\\";
            databaseDirectory        = mainDirectory + "Databases\\";
            backupDirectory          = mainDirectory + "Backups\\";
            templateDirectory        = mainDirectory + "Templates\\";
            webDirectory             = mainDirectory + "COM\\";
            
            // Retry limits of 3 for both loading and saving. The 500 beside them is kept in
            // timeBetweenSaveLoad.
            maxLoadAttempts          = 3;
            maxSaveAttempts          = 3;
            timeBetweenSaveLoad      = 500;

            colorChangedText         = System.Drawing.Color.DarkGreen;
            colorSavedText           = System.Drawing.Color.Black;
            colorInvalidText         = System.Drawing.Color.DarkRed;
            
            // Connection state starts with no server, connection name or credentials and the
            // local-server flag off, so nothing here opens a connection.
            boolLocalServer          = false;
            currentServer            = "";
            currentConnectionName    = "";
            currentUserName          = "";
            currentUserPassword      = "";
            
            // TCP settings start disabled, with an empty address and port 0, until other code
            // fills them in.
            boolTcpClient            = false;
            currentTcpIPAdress       = "";
            currentTcpPort           = 0;
            
            toolTipListView          = new ToolTip();

            // The history query starts empty. The connection counter starts at 0 with a ceiling of
            // 6.
            strHistorySqlQuery       = "";
            connectionAttempt        = 0;
            maxConnectionAttempt     = 6;
            
            // Advanced file settings are off, and both settings and user file names are empty, at
            // startup.
            useAdvancedFileSettings  = false;
            fileNameFileSettings     = "";
            fileNameFileUsers        = "";

            // Get local computer values
            localIpAddress = "";
            // Environment.MachineName is the local NetBIOS name. Environment.UserName is the name
            // of the user the process runs as. The IP address field is only set to empty here.
            localMachineName = Environment.MachineName;
            localUserName = Environment.UserName;
            
            // Culture-definition for SQL-queries (Must be English/US to accept DateTime.ToString())
            cultureSql               = CultureInfo.InvariantCulture;

            // Get language decimal point
            strDecimal               = "";
            // Convert.ToString(double) formats with the current culture. Under sv-SE, 1.2 becomes
            // "1,2", so strDecimal is ","; under en-US it becomes "1.2", so strDecimal is ".". The
            // dot check runs second, so it wins if both characters appear. If neither appears,
            // strDecimal stays empty. boolReturnValue is always true, so each test is just
            // Contains.
            String sValue = Convert.ToString(1.2);
            if (sValue.Contains(",") == boolReturnValue) { strDecimal = ","; }
            if (sValue.Contains(".") == boolReturnValue) { strDecimal = "."; }
            
            // The language comes from CurrentUICulture, while strDecimal above follows
            // CurrentCulture. The two can differ, for example English texts with a comma decimal.
            // This must run before the label branches, which test selectedLanguage.
            selectedLanguage         = GetSelectedLanguage();

            // Document file names and paths are reset to empty strings, so later code can test
            // them for emptiness without a null check.
            saveFileNameBill         = "";
            saveFileNameBillRemind   = "";
            saveFileNameCreditBill   = "";
            saveFilePathBill         = "";
            saveFilePathBillRemind   = "";
            saveFilePathCreditBill   = "";

            saveFileNameDocumentCustomer  = "";
            saveFileNameDocumentAgreement = "";
            saveFileNameDocumentCancel    = "";
            saveFilePathDocumentCustomer  = "";
            saveFilePathDocumentAgreement = "";
            saveFilePathDocumentCancel    = "";

            saveFileNameOffer          = "";
            saveFilePathOffer          = "";
            
            pdfUserPassword            = "";
            pdfOwnerPassword           = "";
            pdfTitle                   = "";
            pdfAuthor                  = "";
            pdfSubject                 = "";
            pdfKeywords                = "";

            // The result-ordering clause, e-mail settings, culture name and note and customer
            // folders all start empty. Other code must supply real values before using them.
            sqlOrderResults            = "";

            emailSmptServer            = "";
            emailPort                  = "";
            emailPickupDirectoryLocation = "";
            emailFileName              = "";
            emailUsername              = "";
            emailPassword              = "";
            
            cultureName                = "";
            noteFileFolder             = "";
            customerFileFolder         = "";
            
            saveFileNameTextDocument   = "";
            saveFilePathTextDocument   = "";

            // Standard words for selected language
            strStandard_CustomerName = "";
            // Every label is cleared before the language branch. Any label a branch leaves out is
            // therefore an empty string rather than null.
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
            strStandard_Note = ""; // Handled as exception because of difference/combination in lists and tables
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

            // Exactly one of the five branches runs. "en", "no", "de" and "fi" get their own
            // blocks, and every other value, including the empty code for Swedish, reaches the
            // final else.
            if (selectedLanguage == "en")
            {
                // English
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
                strStandard_Yes = "Yes"; // Subject to automatically translation, if not found in list
                strStandard_No = "No"; // Subject to automatically translation, if not found in list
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
                // Note and TableNote are separate labels. mainDatabaseTable[36] takes TableNote,
                // while the display name of index 21 is set per language further down. The two
                // texts can therefore differ, as they do in the Swedish block.
                strStandard_Note = "Note"; // Handled as exception because of difference/combination in lists and tables
                strStandard_TableNote = "Note"; // Handled as exception because of difference/combination in lists and tables
                strStandard_Email = "E-mail";
                strStandard_EmailTemplate = "E-mail template";
                // Marker texts with dashes or hash signs, such as the new-entry,
                // primary-connection and none labels. Each language block gives its own version,
                // so code that compares against them must use these fields, not literal text.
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
                // Norwegian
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
                strStandard_Yes = "Ja"; // Subject to automatically translation, if not found in list
                strStandard_No = "Nei"; // Subject to automatically translation, if not found in list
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
                strStandard_Note = "Notat"; // Handled as exception because of difference/combination in lists and tables
                strStandard_TableNote = "Notat"; // Handled as exception because of difference/combination in lists and tables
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
                strStandard_Yes = "Ja"; // Subject to automatically translation, if not found in list
                strStandard_No = "Nei"; // Subject to automatically translation, if not found in list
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
                strStandard_Note = "Note"; // Handled as exception because of difference/combination in lists and tables
                strStandard_TableNote = "Note"; // Handled as exception because of difference/combination in lists and tables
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
                // Finnish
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
                strStandard_Yes = "Kyllä"; // Subject to automatically translation, if not found in list
                strStandard_No = "Ei"; // Subject to automatically translation, if not found in list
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
                strStandard_Note = "Huomaa"; // Handled as exception because of difference/combination in lists and tables
                strStandard_TableNote = "Huomaa"; // Handled as exception because of difference/combination in lists and tables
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
                // Swedish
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
                strStandard_Yes = "Ja"; // Subject to automatically translation, if not found in list
                strStandard_No = "Nej"; // Subject to automatically translation, if not found in list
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
                strStandard_Note = "Ärendenotering"; // Handled as exception because of difference/combination in lists and tables
                strStandard_TableNote = "Notering"; // Handled as exception because of difference/combination in lists and tables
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

            // Set table names
            mainDatabaseTable = new MainDatabaseTables[49]; // TableCount
            for (int i = 0; i < mainDatabaseTable.Length; i++) { mainDatabaseTable[i] = new MainDatabaseTables(); }
            // The index is the table's identity, so reordering these lines changes which table
            // every index-based lookup finds. The names run alphabetically except Offer, which
            // sits last at 48.
            mainDatabaseTable[0].Name   = "AgreementPost";
            mainDatabaseTable[1].Name   = "Bill";
            mainDatabaseTable[2].Name   = "BillRemind";
            mainDatabaseTable[3].Name   = "Campaign";
            mainDatabaseTable[4].Name   = "Company";
            mainDatabaseTable[5].Name   = "CreditAgreementPost";
            mainDatabaseTable[6].Name   = "CreditBill";
            mainDatabaseTable[7].Name   = "CreditFeePost";
            mainDatabaseTable[8].Name   = "CreditServicePost";
            mainDatabaseTable[9].Name   = "Customer";
            mainDatabaseTable[10].Name  = "CustomerGroup";
            mainDatabaseTable[11].Name  = "CustomerGroupPost";
            mainDatabaseTable[12].Name  = "CustomerTransaction";
            mainDatabaseTable[13].Name  = "DocumentAgreement";
            mainDatabaseTable[14].Name  = "DocumentAgreementPost";
            mainDatabaseTable[15].Name  = "DocumentCancel";
            mainDatabaseTable[16].Name  = "DocumentCancelPost";
            mainDatabaseTable[17].Name  = "DocumentCustomer";
            mainDatabaseTable[18].Name  = "FeePost";
            mainDatabaseTable[19].Name  = "FileLink";
            mainDatabaseTable[20].Name  = "Log";
            mainDatabaseTable[21].Name  = "Note";
            mainDatabaseTable[22].Name  = "OCRfile";
            mainDatabaseTable[23].Name  = "OCRProfile";
            mainDatabaseTable[24].Name  = "OCRProfileCompany";
            mainDatabaseTable[25].Name  = "OCRProfileCurrency";
            mainDatabaseTable[26].Name  = "OrderAgreement";
            mainDatabaseTable[27].Name  = "OrderFee";
            mainDatabaseTable[28].Name  = "OrderService";
            mainDatabaseTable[29].Name  = "OurReference";
            mainDatabaseTable[30].Name  = "Payment";
            mainDatabaseTable[31].Name  = "SearchOrderAgreement";
            mainDatabaseTable[32].Name  = "SearchOrderAgreementResult";
            mainDatabaseTable[33].Name  = "ServicePost";
            mainDatabaseTable[34].Name  = "SqlTransactionLog";
            mainDatabaseTable[35].Name  = "Supplier";
            mainDatabaseTable[36].Name  = "TableNote";
            mainDatabaseTable[37].Name  = "TemplateAgreement";
            mainDatabaseTable[38].Name  = "TemplateFee";
            mainDatabaseTable[39].Name  = "TemplateService";
            mainDatabaseTable[40].Name  = "Ticket";
            mainDatabaseTable[41].Name  = "Vat";
            mainDatabaseTable[42].Name  = "Verification";
            mainDatabaseTable[43].Name  = "VerificationAccount";
            mainDatabaseTable[44].Name  = "VerificationPost";
            mainDatabaseTable[45].Name  = "VerificationTemplate";
            mainDatabaseTable[46].Name  = "VerificationTemplatePost";
            mainDatabaseTable[47].Name  = "YourReference";
            mainDatabaseTable[48].Name  = "Offer";

            // Show name equal to list and tab names, to add multi-language functionality
            mainDatabaseTable[1].ShowName   = strStandard_Bill;
            mainDatabaseTable[2].ShowName   = strStandard_BillRemind;
            mainDatabaseTable[4].ShowName   = strStandard_Company;
            mainDatabaseTable[6].ShowName   = strStandard_CreditBill;
            mainDatabaseTable[9].ShowName   = strStandard_Customer;
            mainDatabaseTable[13].ShowName  = strStandard_DocumentAgreement;
            mainDatabaseTable[15].ShowName  = strStandard_DocumentCancel;
            mainDatabaseTable[17].ShowName  = strStandard_DocumentCustomer;
            mainDatabaseTable[22].ShowName  = strStandard_OCRfile;
            mainDatabaseTable[26].ShowName  = strStandard_OrderAgreement;
            mainDatabaseTable[27].ShowName  = strStandard_OrderFee;
            mainDatabaseTable[28].ShowName  = strStandard_OrderService;
            mainDatabaseTable[29].ShowName  = strStandard_OurReference;
            mainDatabaseTable[30].ShowName  = strStandard_Payment;
            mainDatabaseTable[36].ShowName  = strStandard_TableNote;
            mainDatabaseTable[37].ShowName  = strStandard_TemplateAgreement;
            mainDatabaseTable[38].ShowName  = strStandard_TemplateFee;
            mainDatabaseTable[39].ShowName  = strStandard_TemplateService;
            mainDatabaseTable[40].ShowName  = strStandard_Ticket;
            mainDatabaseTable[42].ShowName  = strStandard_Verification;
            mainDatabaseTable[47].ShowName  = strStandard_YourReference;
            mainDatabaseTable[48].ShowName  = strStandard_Offer;
            // Display names can repeat within a language. In English, indexes 5, 7 and 8 all read
            // "Credit invoice item", 18 and 33 both read "Invoice item", and 24 and 25 read "OCR
            // profile item" and "OCR Profile item". A display name therefore cannot identify a
            // table; use Name or the index.
            if (selectedLanguage == "en")
            {
                mainDatabaseTable[0].ShowName   = "Contract item";
                mainDatabaseTable[3].ShowName   = "Campaign";
                mainDatabaseTable[5].ShowName   = "Credit invoice item";
                mainDatabaseTable[7].ShowName   = "Credit invoice item";
                mainDatabaseTable[8].ShowName   = "Credit invoice item";
                mainDatabaseTable[10].ShowName  = "Customer group";
                mainDatabaseTable[11].ShowName  = "Customer group item";
                mainDatabaseTable[12].ShowName  = "Customer transaction";
                mainDatabaseTable[14].ShowName  = "Contract document item";
                mainDatabaseTable[16].ShowName  = "Termination document item";
                mainDatabaseTable[18].ShowName  = "Invoice item";
                mainDatabaseTable[19].ShowName  = "File path";
                mainDatabaseTable[20].ShowName  = "Log";
                mainDatabaseTable[21].ShowName  = "Ticket note";
                mainDatabaseTable[23].ShowName  = "OCR profile";
                mainDatabaseTable[24].ShowName  = "OCR profile item";
                mainDatabaseTable[25].ShowName  = "OCR Profile item";
                mainDatabaseTable[31].ShowName  = "Search profile";
                mainDatabaseTable[32].ShowName  = "Search results";
                mainDatabaseTable[33].ShowName  = "Invoice item";
                mainDatabaseTable[34].ShowName  = "Database log";
                mainDatabaseTable[35].ShowName  = "Supplier";
                mainDatabaseTable[41].ShowName  = "VAT";
                mainDatabaseTable[43].ShowName  = "Account";
                mainDatabaseTable[44].ShowName  = "Verification item";
                mainDatabaseTable[45].ShowName  = "Verification template";
                mainDatabaseTable[46].ShowName  = "Verification template item";
            }
            else if (selectedLanguage == "no")
            {
                // Norwegian
                mainDatabaseTable[0].ShowName   = "Avtaleoppføring";
                mainDatabaseTable[3].ShowName   = "Kampanje";
                mainDatabaseTable[5].ShowName   = "Kredittfakturaoppføring";
                mainDatabaseTable[7].ShowName   = "Kredittfakturaoppføring";
                mainDatabaseTable[8].ShowName   = "Kredittfakturaoppføring";
                mainDatabaseTable[10].ShowName  = "Klientgruppe";
                mainDatabaseTable[11].ShowName  = "Kundegruppereferanse";
                mainDatabaseTable[12].ShowName  = "Kundetransaksjon";
                mainDatabaseTable[14].ShowName  = "Avtaledokumentreferanse";
                mainDatabaseTable[16].ShowName  = "Oppsigelsebekreftelsereferanse";
                mainDatabaseTable[18].ShowName  = "Fakturaoppføring";
                mainDatabaseTable[19].ShowName  = "Filbane";
                mainDatabaseTable[20].ShowName  = "Logg";
                mainDatabaseTable[21].ShowName  = "Saksnotat";
                mainDatabaseTable[23].ShowName  = "OCR-profil";
                mainDatabaseTable[24].ShowName  = "OCR-profilreferanse";
                mainDatabaseTable[25].ShowName  = "OCR-profilreferanse";
                mainDatabaseTable[31].ShowName  = "Søkprofil";
                mainDatabaseTable[32].ShowName  = "Søkeresultater";
                mainDatabaseTable[33].ShowName  = "Fakturaoppføring";
                mainDatabaseTable[34].ShowName  = "Databaselogg";
                mainDatabaseTable[35].ShowName  = "Leverandør";
                mainDatabaseTable[41].ShowName  = "MVA";
                mainDatabaseTable[43].ShowName  = "Bokføringskonto";
                mainDatabaseTable[44].ShowName  = "Verifikasjonsreferanse";
                mainDatabaseTable[45].ShowName  = "Verifikasjonsmal";
                mainDatabaseTable[46].ShowName  = "Verifikasjonsmalreferanse";
            }
            else if (selectedLanguage == "de")
            {
                // Denmark
                mainDatabaseTable[0].ShowName   = "Kontraktselement";
                mainDatabaseTable[3].ShowName   = "Kampagne";
                mainDatabaseTable[5].ShowName   = "Kreditfakturaelement";
                mainDatabaseTable[7].ShowName   = "Kreditfakturaelement";
                mainDatabaseTable[8].ShowName   = "Kreditfakturaelement";
                mainDatabaseTable[10].ShowName  = "Kundegruppe";
                mainDatabaseTable[11].ShowName  = "Kundegruppereferance";
                mainDatabaseTable[12].ShowName  = "Kundetransaktion";
                mainDatabaseTable[14].ShowName  = "Avtaledokumentreference";
                mainDatabaseTable[16].ShowName  = "Opsigelsebekræftelsereference";
                mainDatabaseTable[18].ShowName  = "Fakturaelement";
                mainDatabaseTable[19].ShowName  = "Filsti";
                mainDatabaseTable[20].ShowName  = "Log";
                mainDatabaseTable[21].ShowName  = "Sag note";
                mainDatabaseTable[23].ShowName  = "OCR-profil";
                mainDatabaseTable[24].ShowName  = "OCR-profilreference";
                mainDatabaseTable[25].ShowName  = "OCR-profilreference";
                mainDatabaseTable[31].ShowName  = "Søgeprofil";
                mainDatabaseTable[32].ShowName  = "Søgeresultater";
                mainDatabaseTable[33].ShowName  = "Fakturaelement";
                mainDatabaseTable[34].ShowName  = "Databaselog";
                mainDatabaseTable[35].ShowName  = "Leverandør";
                mainDatabaseTable[41].ShowName  = "Moms";
                mainDatabaseTable[43].ShowName  = "Konto";
                mainDatabaseTable[44].ShowName  = "Verifikationsreference";
                mainDatabaseTable[45].ShowName  = "Verifikationsskabelon";
                mainDatabaseTable[46].ShowName  = "Verifikationsskabelonreference";
            }
            else if (selectedLanguage == "fi")
            {
                // Finnish
                mainDatabaseTable[0].ShowName   = "Sopimusosa";
                mainDatabaseTable[3].ShowName   = "Kampanja";
                mainDatabaseTable[5].ShowName   = "Luotto laskuerä";
                mainDatabaseTable[7].ShowName   = "Luotto laskuerä";
                mainDatabaseTable[8].ShowName   = "Luotto laskuerä";
                mainDatabaseTable[10].ShowName  = "Asiakasryhmä";
                mainDatabaseTable[11].ShowName  = "Asiakasryhmän kohde";
                mainDatabaseTable[12].ShowName  = "Asiakkaan tapahtuma";
                mainDatabaseTable[14].ShowName  = "Sopimusasiakirjan kohde";
                mainDatabaseTable[16].ShowName  = "Lopetusasiakirjan kohde";
                mainDatabaseTable[18].ShowName  = "Laskuosa";
                mainDatabaseTable[19].ShowName  = "Tiedostopolku";
                mainDatabaseTable[20].ShowName  = "Kirjaudu";
                mainDatabaseTable[21].ShowName  = "Lipputiedot";
                mainDatabaseTable[23].ShowName  = "OCR-profiili";
                mainDatabaseTable[24].ShowName  = "OCR-profiilin kohde";
                mainDatabaseTable[25].ShowName  = "OCR-profiilin kohde";
                mainDatabaseTable[31].ShowName  = "Etsi profiili";
                mainDatabaseTable[32].ShowName  = "Hakutulokset";
                mainDatabaseTable[33].ShowName  = "Laskun kohde";
                mainDatabaseTable[34].ShowName  = "Tietokantalogi";
                mainDatabaseTable[35].ShowName  = "Toimittaja";
                mainDatabaseTable[41].ShowName  = "ALV";
                mainDatabaseTable[43].ShowName  = "Tili";
                mainDatabaseTable[44].ShowName  = "Vahvistuskoodi";
                mainDatabaseTable[45].ShowName  = "Vertailumalli";
                mainDatabaseTable[46].ShowName  = "Vertailumallin kohde";
            }
            else
            {
                // Swedish
                mainDatabaseTable[0].ShowName   = "Avtalspost";
                mainDatabaseTable[3].ShowName   = "Kampanj";
                mainDatabaseTable[5].ShowName   = "Kreditfakturapost";
                mainDatabaseTable[7].ShowName   = "Kreditfakturapost";
                mainDatabaseTable[8].ShowName   = "Kreditfakturapost";
                mainDatabaseTable[10].ShowName  = "Kundgrupp";
                mainDatabaseTable[11].ShowName  = "Kundgruppspost";
                mainDatabaseTable[12].ShowName  = "Kundtransaktion";
                mainDatabaseTable[14].ShowName  = "Avtalsdokumentspost";
                mainDatabaseTable[16].ShowName  = "Uppsägningsbekräftelsespost";
                mainDatabaseTable[18].ShowName  = "Fakturapost";
                mainDatabaseTable[19].ShowName  = "Fillänk";
                mainDatabaseTable[20].ShowName  = "Logg";
                mainDatabaseTable[21].ShowName  = "Ärendenotering";
                mainDatabaseTable[23].ShowName  = "OCR Profil";
                mainDatabaseTable[24].ShowName  = "OCR Profilspost";
                mainDatabaseTable[25].ShowName  = "OCR Profilspost";
                mainDatabaseTable[31].ShowName  = "Sökprofil";
                mainDatabaseTable[32].ShowName  = "Sökresultat";
                mainDatabaseTable[33].ShowName  = "Fakturapost";
                mainDatabaseTable[34].ShowName  = "Databaslogg";
                mainDatabaseTable[35].ShowName  = "Leverantör";
                mainDatabaseTable[41].ShowName  = "Moms";
                mainDatabaseTable[43].ShowName  = "Bokföringskonto";
                mainDatabaseTable[44].ShowName  = "Verifikationspost";
                mainDatabaseTable[45].ShowName  = "Verifikationsmall";
                mainDatabaseTable[46].ShowName  = "Verifikationsmallspost";
            }
        }
        
        /// <summary>
        /// Name-and-display-name pair for one table in mainDatabaseTable. It is private and nested,
        /// so only this form can create it.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            /// <summary>
            /// Both fields start as empty strings, not null. An entry whose display name is never
            /// assigned still reads as "".
            /// </summary>
            public MainDatabaseTables()
            {
                this.Name = "";
                this.ShowName = "";
            }
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // TwoLetterISOLanguageName is the language part of the culture: nb-NO gives "nb",
            // which maps to "no"; da-DK gives "da", which maps to "de"; sv-SE gives "sv", which
            // falls to the default empty code. The result decides every label and display-name
            // branch in DeclareCommonParameters, which calls this once at startup.
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                // Three culture codes share the Norwegian texts: the two written standards nb and
                // nn and the neutral no.
                case "nb": case "nn": case "no": return "no";
                // The Danish culture returns "de", the code the Danish label and display-name
                // blocks test for.
                case "da": return "de";
                case "fi": return "fi";
                // Any culture not listed above returns an empty code, which reaches the Swedish
                // else branches.
                default: return "";
            }
        }
    }

}
