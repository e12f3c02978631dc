/*
 * Holds the state of a Windows Forms dialog for payment details: labelled text boxes for accounts,
 * banks, codes, names, address, organisation number and free text, plus a close button. Alongside
 * these sit many settings fields with their defaults, covering folders, database and TCP
 * connection, number sequences, OCR reference building, file export, PDF protection, e-mail
 * sending and localized wording. The text boxes and button are public, so code holding the form
 * can preset or read the entered values directly, while the labels stay private. The fields carry
 * no logic of their own, and the one method only releases the component container.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class PaymentInfo : System.Windows.Forms.Form {
        /// <summary>
        /// Each private Label is paired with the public TextBox or Button declared beside it, and
        /// the two are kept as separate fields so the caption and the value can be handled
        /// independently.
        /// </summary>
        private System.Windows.Forms.Label labelToBGAccount;
        public System.Windows.Forms.TextBox textBoxToBGAccount;
        public System.Windows.Forms.TextBox textBoxBGC;
        private System.Windows.Forms.Label labelBGC;
        public System.Windows.Forms.TextBox textBoxAvi;
        private System.Windows.Forms.Label labelAvi;
        public System.Windows.Forms.TextBox textBoxCode;
        private System.Windows.Forms.Label labelCode;
        public System.Windows.Forms.TextBox textBoxName1;
        private System.Windows.Forms.Label labelName1;
        public System.Windows.Forms.TextBox textBoxName2;
        private System.Windows.Forms.Label labelName2;
        public System.Windows.Forms.TextBox textBoxAddress;
        private System.Windows.Forms.Label labelAddress;
        public System.Windows.Forms.TextBox textBoxZipCode;
        private System.Windows.Forms.Label labelZipCode;
        public System.Windows.Forms.TextBox textBoxCity;
        private System.Windows.Forms.Label labelCity;
        public System.Windows.Forms.TextBox textBoxCountry;
        private System.Windows.Forms.Label labelCountry;
        public System.Windows.Forms.TextBox textBoxOrganisationNumber;
        private System.Windows.Forms.Label labelOrganisationNumber;
        public System.Windows.Forms.TextBox textBoxText;
        private System.Windows.Forms.Label labelText;
        /// <summary>
        /// Public, like the text boxes, so the form's owner can reach the button without going
        /// through the form.
        /// </summary>
        public System.Windows.Forms.Button buttonClose;
        /// <summary>
        /// Container released by DisposeComponents; it stays null unless something assigns it,
        /// which is why that method checks it first.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip;
        public System.Windows.Forms.TextBox textBoxAvdragskod;
        private System.Windows.Forms.Label labelAvdragskod;
        public System.Windows.Forms.TextBox textBoxFromBank;
        private System.Windows.Forms.Label labelFromBank;
        public System.Windows.Forms.TextBox textBoxToBank;
        private System.Windows.Forms.Label labelToBank;
        
        /// <summary>
        /// Both flags start false and are only set elsewhere, so a fresh form reports neither open
        /// nor loaded.
        /// </summary>
        bool formOpen = false;
        public bool boolLoadFinished = false;
        public string selectedLanguage;
        public string strDecimal;
        bool releaseVersion;
        string thisProgramName = "EE";
        string thisProgramVersion = "1.0.8119.20181";
        System.DateTime thisProgramVersionDate = new System.DateTime(2018, 1, 19, 15, 1, 18);

        /// <summary>
        /// A ratio of 1 means no scaling, so sizes multiplied by these stay unchanged until real
        /// ratios are stored. The extra offsets default to 0, which also leaves positions
        /// unchanged.
        /// </summary>
        public double autoScaleRatioX = 1;
        public double autoScaleRatioY = 1;
        public double autoScaleExtraX;
        public double autoScaleExtraY;

        /// <summary>
        /// Three text colours, kept apart so saved, changed and invalid input can be told apart;
        /// Color is a struct, so each defaults to Color.Empty rather than null.
        /// </summary>
        public Color colorSavedText;
        public Color colorChangedText;
        public Color colorInvalidText;

        /// <summary>
        /// Both counters default to 0.
        /// </summary>
        public short connectionAttempt;
        public short maxConnectionAttempt;
        
        /// <summary>
        /// A single readonly Random shared by the whole form. Creating new instances in quick
        /// succession can seed them alike on .NET Framework and repeat the same sequence, which one
        /// shared instance avoids.
        /// </summary>
        public readonly Random randNum=new Random();

        public short licenseType;
        /// <summary>
        /// These strings start empty rather than null, so they can be concatenated or compared
        /// before any value is loaded.
        /// </summary>
        string serverKey = "";
        string serverPipe = "";
        string userDefinedServerKey = "";
        string strHistorySqlQuery = "";

        private ToolTip toolTipListView;
        /// <summary>
        /// Each subfolder value begins with a backslash, so appending it to a base path that has no
        /// trailing separator, such as mainDirectory, forms a full path. For example, a base of
        /// C:\App plus "\\forms" gives C:\App\forms, whereas a base ending in a backslash would
        /// produce a doubled separator.
        /// </summary>
        public string mainDirectory = "";
        string formDirectory = "\\forms";
        string tempDirectory = "\\temp";
        string serverDirectory = "\\Server";
        string binDirectory = "\\bin";
        string resourcesDirectory = "\\resources";
        string exeDirectory = "\\exe";
        string databaseDirectory = "\\database";
        string backupDirectory = "\\backup";
        string templateDirectory = "\\templates";
        string webDirectory = "\\web";
        
        /// <summary>
        /// Both attempt limits default to 0 because they have no initializer.
        /// </summary>
        short maxLoadAttempts;
        short maxSaveAttempts;
        short timeBetweenSaveLoad = 50;//Time wanted before trying to save/load agein
        
        bool boolLocalServer;
        string currentServer = "";
        string currentConnectionName = "";
        string currentUserName = "";
        string currentUserPassword = "";
        short serverTimeOut;
        bool boolTcpClient;
        string currentTcpIPAdress = "";
        /// <summary>
        /// -1 lies outside the valid TCP port range of 0 to 65535, so it can mark a port that has
        /// not been set.
        /// </summary>
        int currentTcpPort = -1;
        short serverTimeOutTcp;
        /// <summary>
        /// One TCP attempt by default, with an increment value of 200 held as an int while the TCP
        /// timeout itself is a short.
        /// </summary>
        short serverAttemptsTcp = 1;
        int serverTimeOutTcpIncrement = 200;

        string localIpAddress = "";
        string localMachineName = "";
        string localUserName = "";

        /// <summary>
        /// Null until assigned, so any formatting that passes it as a culture must run after it is
        /// set.
        /// </summary>
        private CultureInfo cultureSql;

        /// <summary>
        /// Declared readonly, so the timer can only be assigned in an initializer or constructor
        /// and never replaced afterwards.
        /// </summary>
        readonly System.Windows.Forms.Timer timerWait;
        /// <summary>
        /// Describes one main table by its name, display name, table name, field and index
        /// prefixes, id and date column names, and an extra SQL string. As a struct it is copied on
        /// assignment, so changing a copied element does not change the entry in mainDatabaseTable.
        /// </summary>
        struct MainDatabaseTables {
            public string Name;
            public string ShowName;
            public string tableName;               // MSAccess TableName SQL:
            public string tableNamePrefix;         // MSAccess Field prefix
            public string indexPrefix;             // MSAccess Field prefix

            public string idName;
            public string dateCreatedName;
            public string dateModifiedName;
            public string injectSql;
        }
        MainDatabaseTables[] mainDatabaseTable;
        /// <summary>
        /// Page sizes are held in inches, while floatPixelPerCm works in centimetres, so converting
        /// between them uses 2.54 cm per inch. For example, a width of 8.5 inches × 2.54 gives
        /// 21.59 cm, which is then multiplied by the pixels per centimetre.
        /// </summary>
        struct DocumentSize
        {
            public short documentSize;
            public double PageWidth;      // Page width in inches.
            public double PageHeight;     // Page height in inches.
            public string description;
        }
        DocumentSize[] documentSize;
        float floatPixelPerCm;
        /// <summary>
        /// The trailing comments give the matching database column types and defaults, but the
        /// struct does not apply those defaults: a new Users has 0 for numbers and null for
        /// strings, so windowHeight is 0, not 768, until it is filled in.
        /// </summary>
        struct Users
        {
            public int userId;                          // id int(11) No
            public string userNickname;                 // userNickname varchar(25) No
            public string passWord;                     // passWord varchar(25) No
            public string newPassWord;
            public string dateModified;
            public string firstName;                    // firstName varchar(25) No
            public string lastName;                     // lastName varchar(25) No
            public string dateModifiedPassword;
            public short modifiedFlag;                  // modifiedFlag tinyint(3) No 0
            public short calendarMultiSelect;               // calendarMultiSelect tinyint(3) No 0
            public string multiUserPermission;          // multiUserPermission text No
            public string multiEditPermission;          // multiEditPermission text No
            public string printerCountry;               // printerCountry varchar(100) No
            public string printerDocument;              // printerDocument varchar(100) No
            public short printerPaper;                      // printerPaper tinyint(3) No 0
            public short printerBin;                        // printerBin tinyint(3) No 0
            public short aeronauticalChart;
            public short windowState;                       // windowState tinyint(3) No 2
            public int windowHeight;                    // windowHeight int(11) No 768
            public int windowWidth;                     // windowWidth int(11) No 1024
        }
        /// <summary>
        /// These arrays and single records are null until they are loaded; only currency is public.
        /// </summary>
        Users[] user;
        Users2[] user2;
        Users2 loggedInUser;
        Terms[] term;
        Units[] unit;
        public Currencies[] currency;
        Vats[] vat;
        PriceGroup[] priceGroup;
        
        DatabaseConnections[] databaseConnection;
        DatabaseConnections databaseConnection2;

        Countries[] country;
        Backups[] backup;
        Titles[] title;


        StandardDiscounts[] standardDiscount;

        bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;
        short searchMaxResults;
        /// <summary>
        /// Each number sequence pairs a minimum, which defaults to -1, with a step, which defaults
        /// to 1. The -1 sits below any real number, so it reads as "no minimum loaded yet".
        /// </summary>
        long minimumOrderNumber = -1;
        bool separateOrderNumber;
        int increamentOrderNumber = 1;
        long minimumTicketNumber = -1;
        int increamentTicketNumber = 1;
        long minimumAgreementNumber = -1;
        int increamentAgreementNumber = 1;
        long minimumCustomerNumber = -1;
        int increamentCustomerNumber = 1;
        bool generateCustomerNumber;
        long minimumFeeNumber = -1;
        int increamentFeeNumber = 1;


        bool useAdvancedFileSettings = false;

        string fileNameFileSettings;
        string fileNameFileUsers;

        /// <summary>
        /// Defaults to 4; its meaning is set by whatever code reads it.
        /// </summary>
        short currentPasswordSecurity = 4;

        long minimumBillNumber = -1;
        int increamentBillNumber = 1;
        long minimumCreditBillNumber = -1;
        int increamentCreditBillNumber = 1;
        /// <summary>
        /// OCR use is off by default. When it is on, the customer and bill numbers are included and
        /// the organisation number is not, with positions 1, 3 and 3, so the bill and organisation
        /// numbers share position 3. Lengths range from 2 to 25, and "0" is the fill character.
        /// </summary>
        bool ocrUse = false;
        bool ocrCustomerNumber = true;
        bool ocrBillNumber = true;
        bool ocrOrganisationNumber = false;
        short ocrCustomerNumberOrder = 1;
        short ocrBillNumberOrder = 3;
        short ocrOrganisationNumberOrder = 3;
        short maximumOcrNumber = 25;
        short minimumOcrNumber = 2;
        string fillOcrNumber = "0";
        /// <summary>
        /// Allows up to 4 reminders, with a reminder fee of 0 and no one-reminder limit by default.
        /// </summary>
        short maxBillRemind = 4;
        short feeBillRemind = 0;
        bool maxOneBillRemind = false;
        bool boolRebillRees = false;
        bool boolUpdateFeeDescription = false;
        string strUpdateFeeDescription = "";

        /// <summary>
        /// Defaults to 4 decimals.
        /// </summary>
        short intDecimals = 4;

        /// <summary>
        /// Image export defaults: off, 300 resolution, 16 bits, the "Png" format and transparency
        /// on.
        /// </summary>
        bool saveFileAuto = false;
        short saveFileResolution = 300;
        short saveFileBit = 16;
        string saveFileFormat = "Png";
        bool saveFileTransparent = true;

        /// <summary>
        /// File names and paths for each document kind start empty, and each kind has its own pair,
        /// so changing one does not affect the others.
        /// </summary>
        string saveFileNameBill = "";
        string saveFileNameBillRemind = "";
        string saveFileNameCreditBill = "";
        string saveFileNameDocumentCustomer = "";
        string saveFileNameDocumentAgreement = "";
        string saveFileNameDocumentCancel = "";
        string saveFileNameOffer = "";

        string saveFilePathBill = "";
        string saveFilePathBillRemind = "";
        string saveFilePathCreditBill = "";
        string saveFilePathDocumentCustomer = "";
        string saveFilePathDocumentAgreement = "";
        string saveFilePathDocumentCancel = "";
        string saveFilePathOffer = "";

        /// <summary>
        /// For every document kind the print-date option is on by default and the document-date
        /// option is off.
        /// </summary>
        bool saveFileBillPrintDate = true;
        bool saveFileBillRemindPrintDate = true;
        bool saveFileCreditBillPrintDate = true;
        bool saveFileDocumentCustomerPrintDate = true;
        bool saveFileDocumentAgreementPrintDate = true;
        bool saveFileDocumentCancelPrintDate = true;
        bool saveFileOfferPrintDate = true;

        bool saveFileBillDocumentDate = false;
        bool saveFileBillRemindDocumentDate = false;
        bool saveFileCreditBillDocumentDate = false;
        bool saveFileDocumentCustomerDocumentDate = false;
        bool saveFileDocumentAgreementDocumentDate = false;
        bool saveFileDocumentCancelDocumentDate = false;
        bool saveFileOfferDocumentDate = false;
        
        string pdfTitle = "";
        string pdfAuthor = "";
        string pdfSubject = "";
        string pdfKeywords = "";

        /// <summary>
        /// PDF protection is off for every document kind, both passwords start empty, 40-bit
        /// encryption is off, and every permission flag is false.
        /// </summary>
        bool pdfSecurityBill = false;
        bool pdfSecurityBillRemind = false;
        bool pdfSecurityCreditBill = false;
        bool pdfSecurityDocumentAgreement = false;
        bool pdfSecurityDocumentCustomer = false;
        bool pdfSecurityDocumentCancel = false;
        string pdfUserPassword = "";
        string pdfOwnerPassword = "";
        bool pdfEncrypted40Bit = false;
        bool pdfPermitAccessibilityExtractContent = false;
        bool pdfPermitAnnotations = false;
        bool pdfPermitAssembleDocument = false;
        bool pdfPermitExtractContent = false;
        bool pdfPermitFormsFill = false;
        bool pdfPermitFullQualityPrint = false;
        bool pdfPermitModifyDocument = false;
        bool pdfPermitPrint = false;

        /// <summary>
        /// Behaviour switches with their defaults; maxDropDown caps the count at 25 and
        /// intUnmarkNewDays defaults to 1.
        /// </summary>
        bool boolOptimizePerformance = false;
        
        short maxDropDown = 25;
        bool fillCustomerComboBoxes = true;
        bool boolInsertDocumentAgreement = false;
        bool boolInsertDocumentAgreementAsk = false;
        bool boolInsertDocumentCancel = false;
        bool boolInsertDocumentCancelAsk = false;

        bool boolAdvancedSearchAuto = true;
        bool boolAdvancedSearchOpen = false;

        bool boolUnmarkNewAuto = false;
        bool boolUnmarkNewDays = false;
        short intUnmarkNewDays = 1;

        bool boolIncludeAllSubstrings = false;

        /// <summary>
        /// Public, with a default of 15.
        /// </summary>
        public int customerSearchHistory = 15;

        /// <summary>
        /// Lists the orderTable columns explicitly and ends in "FROM orderTable " with a trailing
        /// space, so a WHERE or ORDER BY clause can be appended straight on without a separator.
        /// </summary>
        string sqlOrderResults = "SELECT orderId,orderNumber,t,payGUID,sign,date,addressee,streetAddress,zipCode,city,country,custNbr,contactNbr,customer,email,yRef,teRef,cleaningTeam,maintenanceTeam,consultantTeam,salesTeam,securityTeam,transportTeam," +
        "cost1Id,cost1FevPos,cost1Pos,cost1Desc,costNote,agreement,agreement2,agreement3,serviceNote,service,fromDate,fromHour,"+
        "firstDescription,firstRow,firstMonth,firstInterest,firstYear,firstDay,firstMonthlyFee,firstYearlyFee,firstHour,firstPerMinute,firstPerDay,"+
        "firstNoteOpen,firstNoteHidden,firstVat,firstCurrency,firstOrdering,"+
        "lastDescription,lastRow,lastMonth,lastInterest,lastYear,lastDay,lastMonthlyFee,lastYearlyFee,lastHour,lastPerMinute,lastPerDay,"+
        "lastNoteOpen,lastNoteHidden,lastVat,lastCurrency,lastOrdering,feeDescription,rowNbr,toDate,term,termNote,"+
        "noteOpen,noteHidden,noteClosed,noteAddress,priceModified,feeDue,feeModified,sumFee,sumfeeDescription,billBalance,balanceModified,paymentReceived,paymentReceivedSummary,paymentReceivedModified FROM orderTable ";
        
        /// <summary>
        /// emailTimeOut is a short, whose maximum is 32767, so the value 25000 fits but any literal
        /// above that limit would not compile. The port is kept as a string, so it must be parsed
        /// before use as a number.
        /// </summary>
        string emailSmptServer = "";
        string emailPort = "587"; //587 or 465
        short emailTimeOut = 25000;
        string emailPickupDirectoryLocation = "";
        bool emailSpecifiedPickupDirectory = false;
        string emailFileName = "Email";
        /// <summary>
        /// No wait and a maximum of 5 by default; the sleep-mode prevention flag and SSL both start
        /// on.
        /// </summary>
        short emailWait = 0;
        short emailMax = 5;
        bool emailPreventSleepMode = true;
        string emailUsername = "";
        string emailPassword = "";
        bool emailSsl = true;

        string cultureName="";
        /// <summary>
        /// 65001 is the Windows code page number for UTF-8.
        /// </summary>
        public int encodingCodePage = 65001;

        /// <summary>
        /// Public, with a default of 10.
        /// </summary>
        public  int intUpdateCurrentListMax = 10;

        //Files
        public int noteFileOption;
        /// <summary>
        /// The folder and text-document fields have no initializer, so the strings are null, the
        /// ints are 0 and the bools are false until they are set.
        /// </summary>
        public string noteFileFolder;
        public int customerFileOption;
        public string customerFileFolder;
        //Print document to text
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;

        /// <summary>
        /// These customer flags all default to false.
        /// </summary>
        public bool customerAddCities;
        public bool customerAddCitiesCapital;

        public bool customerSuggestCity;
        public bool customerSuggestCountry;

        //Variable/Array to store a special language wordlist or just default
        string strStandard_CustomerName = "";
        /// <summary>
        /// Word-list strings start empty so they can be shown or concatenated before a language is
        /// loaded.
        /// </summary>
        string strStandard_CustomerNumber = "";
        string strStandard_OrgNr = "";
        string strStandard_Order = "";
        string strStandard_OrderAgreement = "";
        string strStandard_OrderService = "";
        string strStandard_OrderFee = "";
        string strStandard_Bill = "";
        string strStandard_BillRemind = "";
        string strStandard_CreditBill = "";
        string strStandard_Payment = "";
        string strStandard_OCRfile = "";
        string strStandard_Customer = "";
        string strStandard_All = "";
        string strStandard_Yes = "";
        string strStandard_No = "";
        string strStandard_UnknownFormat = "";
        string strStandard_Message = "";
        string strStandard_ErrorMessage = "";
        string strStandard_QuestionMessage = "";
        string strStandard_CouldNotFindAny = "";
        string strStandard_ThatMatchesCriteria = "";
        string strStandard_Bills = "";
        string strStandard_BillReminds = "";
        string strStandard_CreditBills = "";
        string strStandard_Document = "";
        string strStandard_Documents = "";
        string strStandard_DocumentCustomer = "";
        string strStandard_DocumentsCustomer = "";
        string strStandard_DocumentAgreement = "";
        string strStandard_DocumentsAgreement = "";
        string strStandard_DocumentCancel = "";
        string strStandard_DocumentsCancel = "";
        string strStandard_Offer = "";
        string strStandard_Offers = "";
        string strStandard_Template = "";
        string strStandard_TemplateService = "";
        string strStandard_TemplateAgreement = "";
        string strStandard_TemplateFee = "";
        string strStandard_CancelConfirm = "";
        string strStandard_Ticket = "";
        string strStandard_Tickets = "";
        string strStandard_Note = "";
        string strStandard_TableNote = "";
        string strStandard_Email = "";
        string strStandard_EmailTemplate = "";
        string strStandard_NewName = "";
        string strStandard_Search = "";
        string strStandard_PrimaryConnection = "";
        string strStandard_Company = "";
        string strStandard_OurReference = "";
        string strStandard_YourReference = "";
        string strStandard_Verification = "";
        string strStandard_SearchString = "";
        string strStandard_Terminated = "";
        string strStandard_StockTransaction = "";
        string strStandard_Custom = "";
        string strStandard_Files = "";
        string strStandard_TextDocument = "";
        string strStandard_PrintedFile = "";
        string strStandard_StoredFileDatabase = "";
        string strStandard_StoredFileDirectory = "";
        string strStandard_CreatedFiles = "";
        /// <summary>
        /// Unlike the word-list strings above, this one has no initializer, so it is null rather
        /// than empty until assigned. Calling an instance method on it before then throws
        /// NullReferenceException.
        /// </summary>
        string strStandard_None;

        /// <summary>
        /// Defaults to 0.
        /// </summary>
        public short showToolTipListView;
        
        /// <summary>
        /// The null check lets this run safely when no container was ever created, and Dispose on
        /// the container releases the components it holds.
        /// </summary>
        private void DisposeComponents(){if (components != null) {components.Dispose();}}
    }
}
