/*
 * Sets up the shared state of the main form. DeclareCommonParameters fills in the program identity
 * and a set of working directories built from one root path. It also sets retry limits, status
 * colors, connection, e-mail, PDF and file-path settings (mostly cleared to empty), a
 * decimal-separator string probed from the current culture, and a full set of user-facing labels
 * chosen by the language code from GetSelectedLanguage. It then builds mainDatabaseTable, which
 * pairs each database table name with a display name, partly copied from those labels. Order
 * matters inside the method: the language must be known before the labels are set, and the labels
 * must exist before the table display names copy them. Because this is a partial Form class, other
 * parts of the class read these fields. Until DeclareCommonParameters runs, every field except
 * mainDirectory holds its type's default value.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Management;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Linq;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class StockInfo : Form
    {
        //StockInfoCommon
        public string thisProgramName;
        /// <summary>
        /// Private identity fields, together with thisProgramVersionDate and releaseVersion; in
        /// this code all three are assigned only inside DeclareCommonParameters.
        /// </summary>
        private string thisProgramVersion;
        /// <summary>
        /// Built from three literal parts in DeclareCommonParameters. If that construction throws,
        /// it falls back to a moment ten years before the current time, so after the call it never
        /// keeps DateTime's default value.
        /// </summary>
        private DateTime thisProgramVersionDate;
        /// <summary>
        /// Set to true on every call of DeclareCommonParameters.
        /// </summary>
        private bool releaseVersion;
        /// <summary>
        /// Assigned a fixed literal on each call of DeclareCommonParameters, independent of
        /// userDefinedServerKey, which is a separate field that starts empty.
        /// </summary>
        public string serverKey;
        /// <summary>
        /// Assigned a fixed literal by DeclareCommonParameters, next to serverKey.
        /// </summary>
        public string serverPipe;
        public string userDefinedServerKey;
        /// <summary>
        /// Root of every derived directory. DeclareCommonParameters appends a folder name plus a
        /// trailing backslash to it, so the root itself must end in a backslash for the joined
        /// paths to be valid. For example, the root plus "Temp\\" gives the root followed by Temp\.
        /// It is the only field with a value at declaration, and changing it after
        /// DeclareCommonParameters has run does not update the derived paths.
        /// </summary>
        public string mainDirectory = @"C:\Stockinfo\EconExact\";
        /// <summary>
        /// Derived directory paths. Each is computed once in DeclareCommonParameters as
        /// mainDirectory plus one fixed folder name and a backslash, so each ends in a separator
        /// and a file name can be appended directly.
        /// </summary>
        public string formDirectory;
        public string resourcesDirectory;
        public string binDirectory;
        public string exeDirectory;
        public string tempDirectory;
        public string serverDirectory;
        public string databaseDirectory;
        public string backupDirectory;
        public string templateDirectory;
        public string webDirectory;
        /// <summary>
        /// Retry counts for loading and saving, plus the pause between attempts;
        /// DeclareCommonParameters gives the defaults.
        /// </summary>
        public int maxLoadAttempts;
        public int maxSaveAttempts;
        public int timeBetweenSaveLoad;
        /// <summary>
        /// Text colors for the changed, saved and invalid states named here, set to dark green,
        /// black and dark red in DeclareCommonParameters.
        /// </summary>
        public Color colorChangedText;
        public Color colorSavedText;
        public Color colorInvalidText;
        /// <summary>
        /// Current server and credential settings. All are reset to empty strings and false by
        /// DeclareCommonParameters, so calling it again drops any previously chosen server,
        /// connection name, user name or password held in these fields.
        /// </summary>
        public string currentServer;
        public bool boolLocalServer;
        public string currentConnectionName;
        public string currentUserName;
        public string currentUserPassword;
        /// <summary>
        /// TCP settings: a flag, an address string and a port number. DeclareCommonParameters
        /// resets them to false, an empty string and 0.
        /// </summary>
        public bool boolTcpClient;
        public string currentTcpIPAdress;
        public int currentTcpPort;
        /// <summary>
        /// A single ToolTip, created inside DeclareCommonParameters rather than at declaration. It
        /// is null until that call, and each later call replaces it with a new instance.
        /// </summary>
        public System.Windows.Forms.ToolTip toolTipListView;
        /// <summary>
        /// Starts as an empty string after each call of DeclareCommonParameters.
        /// </summary>
        public string strHistorySqlQuery;
        /// <summary>
        /// Connection attempt counter and its limit. DeclareCommonParameters resets the counter to
        /// 0 and sets the limit to 6, so after every call the counter starts below the limit.
        /// </summary>
        public int connectionAttempt;
        public int maxConnectionAttempt;
        /// <summary>
        /// File settings switch and two file names, reset to false and empty strings on each call.
        /// </summary>
        public bool useAdvancedFileSettings;
        public string fileNameFileSettings;
        public string fileNameFileUsers;
        /// <summary>
        /// Local identity. The IP address starts empty, while the machine and user names are read
        /// from Environment at the moment DeclareCommonParameters runs.
        /// </summary>
        public string localIpAddress;
        public string localMachineName;
        public string localUserName;
        /// <summary>
        /// Fixed to CultureInfo.InvariantCulture, so numbers formatted or parsed with it always use
        /// a point as decimal separator, whatever the user's regional settings. This differs from
        /// strDecimal, which follows the current culture.
        /// </summary>
        public CultureInfo cultureSql;
        /// <summary>
        /// Decimal separator of the current culture as probed in DeclareCommonParameters: "," or
        /// ".", or empty if the probe finds neither.
        /// </summary>
        public string strDecimal;
        /// <summary>
        /// Language code returned by GetSelectedLanguage. The exact codes "en", "no", "de" and "fi"
        /// each select their own label set, and any other value falls through to the final branch.
        /// </summary>
        public string selectedLanguage;
        /// <summary>
        /// File names and target paths for bills, reminders and credit bills; every one is reset to
        /// an empty string by DeclareCommonParameters.
        /// </summary>
        public string saveFileNameBill;
        public string saveFileNameBillRemind;
        public string saveFileNameCreditBill;
        public string saveFilePathBill;
        public string saveFilePathBillRemind;
        public string saveFilePathCreditBill;
        /// <summary>
        /// File names and paths for the three document kinds, each reset to empty.
        /// </summary>
        public string saveFileNameDocumentCustomer;
        public string saveFileNameDocumentAgreement;
        public string saveFileNameDocumentCancel;
        public string saveFilePathDocumentCustomer;
        public string saveFilePathDocumentAgreement;
        public string saveFilePathDocumentCancel;
        /// <summary>
        /// Offer file name and path, reset to empty.
        /// </summary>
        public string saveFileNameOffer;
        public string saveFilePathOffer;
        /// <summary>
        /// PDF passwords and metadata strings, all reset to empty on each call.
        /// </summary>
        public string pdfUserPassword;
        public string pdfOwnerPassword;
        public string pdfTitle;
        public string pdfAuthor;
        public string pdfSubject;
        public string pdfKeywords;
        /// <summary>
        /// Starts as an empty string after DeclareCommonParameters.
        /// </summary>
        public string sqlOrderResults;
        /// <summary>
        /// E-mail settings, all strings reset to empty. emailPort is held as text, not as a number,
        /// so code that needs a numeric port must convert it first.
        /// </summary>
        public string emailSmptServer;
        public string emailPort;
        public string emailPickupDirectoryLocation;
        public string emailFileName;
        public string emailUsername;
        public string emailPassword;
        /// <summary>
        /// Starts empty and is separate from selectedLanguage, which is the value that drives the
        /// label choice.
        /// </summary>
        public string cultureName;
        /// <summary>
        /// Folder and text-document path settings, reset to empty on each call.
        /// </summary>
        public string noteFileFolder;
        public string customerFileFolder;
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;

        //Standard language specific strings
        public string strStandard_CustomerName;
        /// <summary>
        /// Language-dependent labels. DeclareCommonParameters first clears all of them and then
        /// fills them from the branch that matches selectedLanguage, so they hold text in one
        /// language at a time. They are null until that method has run.
        /// </summary>
        public string strStandard_CustomerNumber;
        public string strStandard_OrgNr;
        public string strStandard_Order;
        public string strStandard_OrderAgreement;
        public string strStandard_OrderService;
        public string strStandard_OrderFee;
        public string strStandard_Bill;
        public string strStandard_BillRemind;
        public string strStandard_CreditBill;
        public string strStandard_Payment;
        public string strStandard_Customer;
        public string strStandard_OCRfile;
        public string strStandard_All;
        public string strStandard_Yes;
        public string strStandard_No;
        public string strStandard_UnknownFormat;
        public string strStandard_Message;
        public string strStandard_ErrorMessage;
        public string strStandard_QuestionMessage;
        public string strStandard_CouldNotFindAny;
        public string strStandard_ThatMatchesCriteria;
        public string strStandard_Bills;
        public string strStandard_BillReminds;
        public string strStandard_CreditBills;
        public string strStandard_Document;
        public string strStandard_Documents;
        public string strStandard_DocumentAgreement;
        public string strStandard_DocumentsAgreement;
        public string strStandard_DocumentCustomer;
        public string strStandard_DocumentsCustomer;
        public string strStandard_DocumentCancel;
        public string strStandard_DocumentsCancel;
        public string strStandard_Offer;
        public string strStandard_Offers;
        public string strStandard_Template;
        public string strStandard_TemplateService;
        public string strStandard_TemplateAgreement;
        public string strStandard_TemplateFee;
        public string strStandard_CancelConfirm;
        public string strStandard_Ticket;
        public string strStandard_Tickets;
        public string strStandard_Note;
        public string strStandard_TableNote;
        public string strStandard_Email;
        public string strStandard_EmailTemplate;
        /// <summary>
        /// Marker text wrapped in dashes; the number of dashes differs between the language
        /// branches.
        /// </summary>
        public string strStandard_NewName;
        public string strStandard_Search;
        public string strStandard_PrimaryConnection;
        public string strStandard_Company;
        public string strStandard_OurReference;
        public string strStandard_YourReference;
        public string strStandard_Verification;
        public string strStandard_SearchString;
        public string strStandard_Terminated;
        public string strStandard_StockTransaction;
        public string strStandard_Custom;
        public string strStandard_Files;
        public string strStandard_TextDocument;
        public string strStandard_PrintedFile;
        public string strStandard_StoredFileDatabase;
        public string strStandard_StoredFileDirectory;
        public string strStandard_CreatedFiles;
        /// <summary>
        /// Also wrapped in dashes, with a dash count that depends on the language branch, like
        /// strStandard_NewName.
        /// </summary>
        public string strStandard_None;

        //Main Database structure
        public MainDatabaseTables[] mainDatabaseTable;
        /// <summary>
        /// Pairs a table's Name with its ShowName; both are plain public fields with no checks on
        /// assignment.
        /// </summary>
        public class MainDatabaseTables
        {
            /// <summary>
            /// Table name; the 49 values assigned in DeclareCommonParameters are all distinct.
            /// </summary>
            public string Name;
            /// <summary>
            /// Display label in the selected language. It can repeat across entries (for example,
            /// indices 5, 7 and 8 get the same label in every branch), so a ShowName alone cannot
            /// identify one table.
            /// </summary>
            public string ShowName;
        }

        /// <summary>
        /// Initializes the shared fields of the form in a fixed order, and can be called again to
        /// reset them; each call overwrites the fields instead of merging with earlier values.
        /// GetSelectedLanguage is called once, after the decimal probe and before the labels are
        /// assigned. The label block must come before the table block, because part of the table
        /// display names is copied from the labels.
        /// </summary>
        private void DeclareCommonParameters()
        {
            // Controls how the culture probe below maps to strDecimal. With true, each test
            // matches when the probed text contains the separator, so strDecimal takes the
            // separator the current culture actually prints.
            bool boolDecimal = true;  //false = comma  true = point  

            // Program name, set here instead of at declaration, so it stays null until this method
            // runs.
            thisProgramName = "EconExact";

            // Version string, held privately beside the date that follows.
            thisProgramVersion = "1.2.5.6";

            try
            {
                // Convert.ToInt32 turns each literal into year, month and day. The try block
                // catches any exception, whether from parsing or from DateTime rejecting an
                // out-of-range combination.
                thisProgramVersionDate = new DateTime(Convert.ToInt32("2021"), Convert.ToInt32("3"), Convert.ToInt32("12"));
            }
            catch
            {
                // The fallback keeps the field at a real point in time, ten years before now,
                // instead of leaving it unset. The bare catch swallows every exception type, so no
                // error is reported.
                thisProgramVersionDate = DateTime.Now.AddYears(-10);
            }

            // Assigned true on every call; no branch here sets it otherwise.
            releaseVersion = true;

            // Fixed literal assigned on each call, kept apart from userDefinedServerKey, which
            // starts empty.
            serverKey = "SERVER_KEY_PLACEHOLDER";

            // Fixed literal, assigned the same way on each call.
            serverPipe = "EconExact1";

            userDefinedServerKey = "";

            // Plain string concatenation with a literal backslash. No directory is created or
            // checked here, so a missing folder only shows up when other code uses the path.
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

            // Set default number of attempts when trying to load a record ("LoadRecord" function with parameter "retry")
            maxLoadAttempts = 3;
            // Set default number of attempts when trying to save a record ("SaveRecords" function with parameter "retry")
            maxSaveAttempts = 3;
            // Set default time in milliseconds between save/load attempts
            timeBetweenSaveLoad = 500;

            // Status colors; each call sets the same three values.
            colorChangedText = Color.DarkGreen;

            colorSavedText = Color.Black;

            colorInvalidText = Color.DarkRed;
            
            // Reset to no server, no connection name and no credentials, discarding any values
            // from an earlier call.
            boolLocalServer = false;
            currentServer = ""; 
            currentConnectionName = ""; 
            currentUserName = "";
            currentUserPassword = "";

            // TCP settings are reset the same way, with the flag off, the address empty and the
            // port at 0.
            boolTcpClient = false;
            currentTcpIPAdress = "";
            currentTcpPort = 0;

            // Created here rather than at declaration, so the tooltip exists only after this
            // method has run, and a second call replaces the instance.
            toolTipListView = new System.Windows.Forms.ToolTip();

            strHistorySqlQuery = "";

            // The counter returns to 0 while the limit is set to 6; both are reset together, so a
            // repeated call starts a fresh count.
            connectionAttempt = 0;
            maxConnectionAttempt = 6;

            // Advanced file settings are switched off and both file names cleared.
            useAdvancedFileSettings = false;
            fileNameFileSettings = "";
            fileNameFileUsers = "";
            localIpAddress = "";
            // Read from Environment at this point, so they reflect the machine and account running
            // the program at the time of the call.
            localMachineName = Environment.MachineName;
            localUserName = Environment.UserName;

            // Invariant culture, independent of the probe below, so the two can disagree. For
            // example, under a comma culture strDecimal is "," while this culture still formats
            // 1.2 as "1.2".
            cultureSql = System.Globalization.CultureInfo.InvariantCulture;

            // Starts empty, so a culture whose text for 1.2 contains neither a comma nor a point
            // leaves strDecimal empty.
            strDecimal = "";
            // Convert.ToString formats 1.2 with the current culture, so the text reveals that
            // culture's decimal separator. A culture that writes one comma gives "1,2", and one
            // that writes a point gives "1.2".
            string doubleTestValue = Convert.ToString(1.2);
            // With boolDecimal true, this comparison is true only when the text contains a comma,
            // so "1,2" sets strDecimal to ",".
            if (doubleTestValue.Contains(",") == boolDecimal)
                strDecimal = ",";
            // Tested after the comma check. With boolDecimal true, "1.2" sets "." here, and
            // because 1.2 prints a single separator, at most one of the two tests matches.
            if (doubleTestValue.Contains(".") == boolDecimal)
                strDecimal = ".";

            // Must run before the label branches below, which compare this value. Storing the
            // result means the table display names at the end use the same language without a
            // second call.
            selectedLanguage = GetSelectedLanguage();

            // Output file names and paths start empty on every call; this method does not fill
            // them.
            saveFileNameBill = "";
            saveFileNameBillRemind = "";
            saveFileNameCreditBill = "";
            saveFilePathBill = "";
            saveFilePathBillRemind = "";
            saveFilePathCreditBill = "";

            // Document file names and paths, cleared the same way.
            saveFileNameDocumentCustomer = "";
            saveFileNameDocumentAgreement = "";
            saveFileNameDocumentCancel = "";
            saveFilePathDocumentCustomer = "";
            saveFilePathDocumentAgreement = "";
            saveFilePathDocumentCancel = "";

            // Offer name and path, cleared.
            saveFileNameOffer = "";
            saveFilePathOffer = "";

            // PDF passwords and metadata are cleared to empty strings on each call.
            pdfUserPassword = "";
            pdfOwnerPassword = "";
            pdfTitle = "";
            pdfAuthor = "";
            pdfSubject = "";
            pdfKeywords = "";

            sqlOrderResults = "";

            // E-mail settings are cleared; the port is kept as an empty string, not a number.
            emailSmptServer = "";
            emailPort = "";
            emailPickupDirectoryLocation = "";
            emailFileName = "";
            emailUsername = "";
            emailPassword = "";

            // Culture name, folder and text-document settings are cleared.
            cultureName = "";
            noteFileFolder = "";
            customerFileFolder = "";
            saveFileNameTextDocument = "";
            saveFilePathTextDocument = "";

            #region StandardString

            // Every label is cleared before the language branch, so a label that a branch leaves
            // out reads as empty rather than null or as text from an earlier call.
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

            // English labels. The comparison is exact and case-sensitive, so a code such as "EN"
            // or "en-US" does not match and falls to the final branch.
            if (selectedLanguage == "en")
            {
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
                // Wrapped in dashes; the dash count differs between branches, so code that
                // recognizes this marker should compare with the field rather than a literal.
                strStandard_NewName = "---New---";
                strStandard_Search = "Search";
                // Wrapped in # characters in every language branch.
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
                //Swedish
                strStandard_CustomerName = "Kundnamn";
                // Fallback for every other code, including an empty or unrecognized one, so a full
                // label set is applied whatever GetSelectedLanguage returns.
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
                // In this branch Note and TableNote get different texts, while the other branches
                // give both the same text, so the two fields cannot be assumed to be equal.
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

            #endregion

            #region MainDatabaseTable

            // 49 slots, matching indices 00 to 48 used below. Adding a table means enlarging this
            // count and adding both a Name line and a ShowName line for the new index; otherwise
            // the new entry keeps null fields.
            mainDatabaseTable = new MainDatabaseTables[Convert.ToInt32(49)];
            // Each slot gets its own object before any field is set. A new array holds only null
            // references, so the index assignments below would otherwise throw
            // NullReferenceException.
            for (int r = Convert.ToInt32(0); r < mainDatabaseTable.Length; r++)
                mainDatabaseTable[r] = new MainDatabaseTables();

            // Names run alphabetically, ignoring case, up to index 47, with Offer appended at 48.
            // The ShowName lines below address the same indices, so moving a Name means moving its
            // ShowName lines as well.
            mainDatabaseTable[00].Name = "AgreementPost";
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

            // These 22 entries copy the labels set above. Assigning a string field copies the
            // reference, so changing a strStandard field later does not change these ShowName
            // values; only a new call of this method refreshes them.
            mainDatabaseTable[01].ShowName = strStandard_Bill;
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
            mainDatabaseTable[36].ShowName = strStandard_TableNote;
            mainDatabaseTable[37].ShowName = strStandard_TemplateAgreement;
            mainDatabaseTable[38].ShowName = strStandard_TemplateFee;
            mainDatabaseTable[39].ShowName = strStandard_TemplateService;
            mainDatabaseTable[40].ShowName = strStandard_Ticket;
            mainDatabaseTable[42].ShowName = strStandard_Verification;
            mainDatabaseTable[47].ShowName = strStandard_YourReference;
            mainDatabaseTable[48].ShowName = strStandard_Offer;
            // The remaining 27 indices get literal display names per language, using the same
            // five-way choice as the labels. Together with the 22 shared ones, every one of the 49
            // entries gets a ShowName in each branch.
            if (selectedLanguage == "en")
            {
                mainDatabaseTable[00].ShowName = "Contract item";
                mainDatabaseTable[03].ShowName = "Campaign";
                mainDatabaseTable[05].ShowName = "Credit invoice item";
                // Indices 5, 7 and 8 share one label here, as do 18 and 33, so a lookup by
                // ShowName can match more than one table.
                mainDatabaseTable[07].ShowName = "Credit invoice item";
                mainDatabaseTable[08].ShowName = "Credit invoice item";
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
                // Fallback display names for any other code, matching the fallback label branch
                // above, so each entry ends up with a ShowName even for an unknown language.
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

            #endregion

        }
    }
}
