/*
 * Declares the controls and state of a Windows Forms email composer: sender, recipient, copy and
 * subject boxes, a rich text body with font, size, colour, alignment and style buttons, plus
 * attachment, scheduling, priority and resend controls. After these comes a long run of settings
 * fields with initial values, covering connections, numbering, OCR, reminders, file saving, PDF,
 * search, email, culture and standard texts. Field initializers run when the form object is
 * constructed, in the order written, before any constructor body. Fields without an initializer
 * start at their type default. The one method, DisposeComponents, releases the designer's
 * component container.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;

namespace Ekonomi
{
    public partial class EmailView : Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Holds a separate attachments form; with no initializer it is null until assigned, so
        /// member access before then throws NullReferenceException.
        /// </summary>
        public EmailAttachments EmailAttachmentsForm;
        /// <summary>
        /// Most controls are public, so other classes can read and set recipients, subject and body
        /// directly; the labels, formatting buttons, font and size boxes and dialogs are private
        /// and reachable only inside this class.
        /// </summary>
        public System.Windows.Forms.TextBox textBoxAttachments;
        public System.Windows.Forms.TextBox textBoxSubject;
        private System.Windows.Forms.Label labelSubject;
        public System.Windows.Forms.TextBox textBoxBcc;
        private System.Windows.Forms.Label labelBcc;
        public System.Windows.Forms.TextBox textBoxCc;
        private System.Windows.Forms.Label labelCc;
        public System.Windows.Forms.TextBox textBoxTo;
        public System.Windows.Forms.Button buttonAttachments;
        public System.Windows.Forms.Button buttonOK;
        public System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public System.Windows.Forms.Button buttonTo;
        public System.Windows.Forms.Button buttonFrom;
        public System.Windows.Forms.TextBox textBoxFrom;

        /// <summary>
        /// A scheduled send is split over two pickers, one for the date and one for the time, next
        /// to the checkBoxScheduled flag.
        /// </summary>
        public System.Windows.Forms.DateTimePicker dateTimePickerDate;
        public System.Windows.Forms.DateTimePicker dateTimePickerTime;
        public System.Windows.Forms.CheckBox checkBoxScheduled;
        public System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.Label labelName;
        public System.Windows.Forms.TextBox textBoxName;
        public System.Windows.Forms.CheckBox checkBoxPriority;
        public System.Windows.Forms.RichTextBox richTextBox;
        private System.Windows.Forms.Button buttonAlignLeft;
        private System.Windows.Forms.Button buttonAlignRight;
        private System.Windows.Forms.Button buttonAlignCenter;
        private System.Windows.Forms.Button buttonBackColor;
        private System.Windows.Forms.Button buttonColor;
        private System.Windows.Forms.Button buttonUnderline;
        private System.Windows.Forms.Button buttonItalic;
        private System.Windows.Forms.Button buttonBold;
        private System.Windows.Forms.ComboBox comboBoxFont;
        private System.Windows.Forms.ComboBox comboBoxSize;
        private System.Windows.Forms.Button buttonFont;
        /// <summary>
        /// These have no initializers, so attachments and tempRtf start as null rather than empty
        /// strings, and intSelectStart starts at 0.
        /// </summary>
        public string attachments;
        public string tempRtf;
        public int intSelectStart;
        private System.Windows.Forms.FontDialog fontDialog;
        private System.Windows.Forms.ColorDialog colorDialog;
        /// <summary>
        /// Unlike intSelectStart above, this int is private, so only code in this class can change
        /// it; it also starts at 0.
        /// </summary>
        private int intSelectLength;
        private System.Windows.Forms.ToolTip toolTip;
        public System.Windows.Forms.Button buttonResend;
        #endregion

        /// <summary>
        /// Container.Dispose disposes each component that was added to the container. The null
        /// check covers the case where no container was ever created, because calling Dispose
        /// through a null reference would throw NullReferenceException.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        #region General variables

            // States if load is finished
            public bool boolLoadFinished = false;

            // States the currently selceted culture
            public string selectedLanguage = "sv-SE";

            // States the seperator for decimals
            public string strDecimal = ".";
            
            // This variable states if the program is in release or debug mode
            private bool releaseVersion = true;

            // This variable states the program name
            private string thisProgramName = "EE";

            // This variable states the program version
            private string thisProgramVersion = "1.0.8119.20181";

            // This variable states when this version of the program was first made
            private DateTime thisProgramVersionDate = new DateTime(1, 1, 1);

            /// <summary>
            /// A second tooltip, separate from toolTip above; it is null until assigned.
            /// showToolTipListView at the end of the class is a separate short setting.
            /// </summary>
            private System.Windows.Forms.ToolTip toolTipListView;

        #endregion

        #region Screen variables

            // These variable holds the ratio values when converting from the design resolution computer to the current computer
            public double autoScaleRatioX = 1;
            /// <summary>
            /// Both ratios start at 1, the neutral factor, so multiplying a size by them leaves it
            /// unchanged until real ratios are stored; a ratio of 1.5 would turn 100 into 150.
            /// </summary>
            public double autoScaleRatioY = 1;

            /// <summary>
            /// These extra factors also start at the neutral value 1 and are kept apart from the
            /// ratios above.
            /// </summary>
            public double autoScaleExtraX = 1;
            public double autoScaleExtraY = 1;

        #endregion

        #region Color variables

        /// <summary>
        /// Color is a struct, so with no initializer each of these starts as Color.Empty, which is
        /// not a usable colour until assigned.
        /// </summary>
        public Color colorSavedText;
        public Color colorChangedText;
        public Color colorInvalidText;

        #endregion
        
        #region Server variables

            /// <summary>
            /// Arithmetic on short values yields int in C#, so writing an incremented count back
            /// into one of these fields needs an explicit cast; the range tops out at 32767.
            /// </summary>
            public short connectionAttempt = 0;
            public short maxConnectionAttempt = 1;

            /// <summary>
            /// A single readonly Random is shared. Several Random objects created in quick
            /// succession can get the same time-based seed and repeat the same sequence; one
            /// instance avoids that.
            /// </summary>
            public readonly Random randNum = new Random();
            
            // This variable states this program is in client or standalone mode
            public short licenseType = 2;

            /// <summary>
            /// serverKey and serverPipe are separate fields, so changing one does not update the
            /// other.
            /// </summary>
            private string serverKey = "Local";

            /// <summary>
            /// Concatenation gives the text .\pipe\Local. The name is written as a literal rather
            /// than built from serverKey, so it keeps this value even if serverKey is changed.
            /// </summary>
            private string serverPipe = @".\pipe\" + "Local";

            private string userDefinedServerKey = "EE-Server";

            /// <summary>
            /// Starts as null, while sqlOrderResults starts as an empty string; a check written for
            /// one state does not match the other.
            /// </summary>
            private string strHistorySqlQuery = null;

            /// <summary>
            /// None of these directory fields has an initializer, so each is null until assigned;
            /// string operations on them before that, such as Path.Combine, throw. Only
            /// mainDirectory is public.
            /// </summary>
            public string mainDirectory;
            private string formDirectory;
            private string tempDirectory;
            private string serverDirectory;
            private string binDirectory;
            private string resourcesDirectory;
            private string exeDirectory;
            private string databaseDirectory;
            private string backupDirectory;
            private string templateDirectory;
            private string webDirectory;

            /// <summary>
            /// Load, save and timing limits stored as short; the same cast rule as for
            /// connectionAttempt applies when computing with them.
            /// </summary>
            private short maxLoadAttempts = 5;
            private short maxSaveAttempts = 2;
            private short timeBetweenSaveLoad = 200;

            /// <summary>
            /// Unlike the directory fields, these strings start empty rather than null, so reading
            /// Length or concatenating them needs no null check.
            /// </summary>
            private bool boolLocalServer = false;
            private string currentServer = "";
            private string currentConnectionName = "";
            private string currentUserName = "";
            private string currentUserPassword = "";
                        
            /// <summary>
            /// serverTimeOut and serverTimeOutTcp are independent fields that both start at 5;
            /// changing one leaves the other as it was.
            /// </summary>
            private short serverTimeOut = 5;

            private bool boolTcpClient = false;
            private string currentTcpIPAdress = "";
            private int currentTcpPort = 0;

        private short serverTimeOutTcp = 5;
        private short serverAttemptsTcp = 12;
             private int serverTimeOutTcpIncrement = 100;
            private string localIpAddress = "";
            private string localMachineName = "";
            private string localUserName = "";

            /// <summary>
            /// Built once when the form is constructed. An unknown culture name would throw
            /// CultureNotFoundException there and stop construction. selectedLanguage and
            /// cultureName hold the same name as separate strings that are not linked to this
            /// object.
            /// </summary>
            private System.Globalization.CultureInfo cultureSql = new System.Globalization.CultureInfo("sv-SE");

        #endregion

        #region Database variables

            /// <summary>
            /// The readonly reference can never be replaced, only configured. A Windows Forms timer
            /// raises Tick on the UI thread through the message loop, so its handlers run between
            /// other UI events, never alongside them.
            /// </summary>
            private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
        
        #endregion

        #region Program specific variables

           // These variables holds the databasevariable from the program
            private MainDatabaseTables[] mainDatabaseTable;
            /// <summary>
            /// The table arrays have no initializers and stay null until assigned; loggedInUser and
            /// databaseConnection2 are set to null explicitly, which is the same as their default.
            /// </summary>
            private DocumentSize[] documentSize;
            /// <summary>
            /// Starts at 1 instead of the float default 0.
            /// </summary>
            private float floatPixelPerCm = 1;
            private Users[] user;
            private Users2[] user2;
            private Users2 loggedInUser = null;
            private Terms[] term;
            private Units[] unit;
            public Currencies[] currency;
            private Vats[] vat;
            private PriceGroup[] priceGroup;
            private DatabaseConnections[] databaseConnection;
            private DatabaseConnections databaseConnection2 = null;
            private Countries[] country;
            private Backups[] backup;
            private Titles[] title;
            private StandardDiscounts[] standardDiscount;

            // These variables are for user dialog settings
            private bool boolMessageValidate = true;
            private bool boolMessageDelete = true;
            private bool boolMessageHelp = true;

                // The search max result variable
                private short searchMaxResults = 50;

            // These variables states the minimum number for orders
            private long minimumOrderNumber = 1;
            /// <summary>
            /// Each numbering group pairs a long start with an int step. Adding an int to a long
            /// widens the result to long, so no cast is needed, and the long start leaves room
            /// beyond the int range.
            /// </summary>
            private bool separateOrderNumber = false;
            private int increamentOrderNumber = 1;

            // These variables states the minimum number for tickets
            private long minimumTicketNumber = 1000;
            /// <summary>
            /// Tickets and agreements start with the same values, 1000 and step 5, but in separate
            /// fields, so changing one leaves the other unchanged.
            /// </summary>
            private int increamentTicketNumber = 5;

            // These variables states the minimum number for agreements
            private long minimumAgreementNumber = 1000;
            private int increamentAgreementNumber = 5;

            // These variables states the minimum number for customers
            private long minimumCustomerNumber = 1;
            private int increamentCustomerNumber = 1;
            private bool generateCustomerNumber = false;

                // These variables states the minimum number for fees
                private long minimumFeeNumber = 1;
                private int increamentFeeNumber = 1;

            // These variables hold the file settings
            private bool useAdvancedFileSettings = false;
            /// <summary>
            /// These names carry no directory. Opened as they stand, they resolve against the
            /// process's current directory, not against a directory field, unless they are combined
            /// with one first.
            /// </summary>
            private string fileNameFileSettings = "settings.txt";
            private string fileNameFileUsers = "users.txt";

            // These variable decides the current level of security for this session
            private short currentPasswordSecurity = 0; // 0 = No connection, 1 = Login, 2 = Login secured, 3 = User, 4 = User secured, 5 = Admin, 6 = Admin secured

            // These variables states the minimum number for bills
            private long minimumBillNumber = 1;
            /// <summary>
            /// Bills start at 1 with step 10, while credit bills below start at 3000 with step 5;
            /// each pair is set independently.
            /// </summary>
            private int increamentBillNumber = 10;

                // These variables states the minimum number for credit bills
                private long minimumCreditBillNumber = 3000;
                private int increamentCreditBillNumber = 5;

        #endregion

        #region Specific variables

            /// <summary>
            /// OCR use is off by default, and of the three parts only the customer number flag
            /// starts true.
            /// </summary>
            private bool ocrUse = false;
            private bool ocrCustomerNumber = true;
            private bool ocrBillNumber = false;
            private bool ocrOrganisationNumber = false;
            /// <summary>
            /// The three order values start as 1, 2 and 3, one each, so as first set they rank the
            /// parts with no tie.
            /// </summary>
            private short ocrCustomerNumberOrder = 1;
            private short ocrBillNumberOrder = 2;
            private short ocrOrganisationNumberOrder = 3;
            /// <summary>
            /// The minimum 8 starts below the maximum 26. fillOcrNumber holds the single character
            /// 0 as a string, not a char.
            /// </summary>
            private short maximumOcrNumber = 26;
            private short minimumOcrNumber = 8;
            private string fillOcrNumber = "0";

            // These variables states the bill remind settings
            private short maxBillRemind = 3;
            /// <summary>
            /// Reminder settings are stored as short: at most 3 reminders and a fee value of 50,
            /// with one reminder allowed at a time by default.
            /// </summary>
            private short feeBillRemind = 50;
            private bool maxOneBillRemind = true;
            private bool boolRebillRees = false;

            // These variables state the update fee text
            private bool boolUpdateFeeDescription = false;
            /// <summary>
            /// The description text starts empty and its flag starts false, so both must be set for
            /// an update text to be present.
            /// </summary>
            private string strUpdateFeeDescription = "";

            // This variables hold the setting how many decimals a number will be seperated in
            private short intDecimals = 3;

            // These variables hold the save file settings
            private bool saveFileAuto = true;
            /// <summary>
            /// Resolution and bit depth are short values. The format is held as the text Pdf, not
            /// as an enum, so comparisons with it are string comparisons.
            /// </summary>
            private short saveFileResolution = 200;
            private short saveFileBit = 24;
            private string saveFileFormat = "Pdf";
            private bool saveFileTransparent = false;

            /// <summary>
            /// The name, path, print-date and document-date groups each hold seven fields, one for
            /// each of bill, bill reminder, credit bill, customer, agreement and cancel document,
            /// and offer. Adding a document type means extending all four groups; the text document
            /// settings are kept apart further down.
            /// </summary>
            private string saveFileNameBill = "";
            private string saveFileNameBillRemind = "";
            private string saveFileNameCreditBill = "";
            private string saveFileNameDocumentCustomer = "";
            private string saveFileNameDocumentAgreement = "";
            private string saveFileNameDocumentCancel = "";
            private string saveFileNameOffer = "";

            private string saveFilePathBill = "";
            private string saveFilePathBillRemind = "";
            private string saveFilePathCreditBill = "";
            private string saveFilePathDocumentCustomer = "";
            private string saveFilePathDocumentAgreement = "";
            private string saveFilePathDocumentCancel = "";
            private string saveFilePathOffer = "";

            private bool saveFileBillPrintDate = false;
            private bool saveFileBillRemindPrintDate = false;
            private bool saveFileCreditBillPrintDate = false;
            private bool saveFileDocumentCustomerPrintDate = false;
            private bool saveFileDocumentAgreementPrintDate = false;
            private bool saveFileDocumentCancelPrintDate = false;
            private bool saveFileOfferPrintDate = false;

            private bool saveFileBillDocumentDate = false;
            private bool saveFileBillRemindDocumentDate = false;
            private bool saveFileCreditBillDocumentDate = false;
            private bool saveFileDocumentCustomerDocumentDate = false;
            private bool saveFileDocumentAgreementDocumentDate = false;
            private bool saveFileDocumentCancelDocumentDate = false;
            private bool saveFileOfferDocumentDate = false;

            // These variables are the pdf settings
            private string pdfTitle = "";
            private string pdfAuthor = "";
            private string pdfSubject = "";
            private string pdfKeywords = "";

            /// <summary>
            /// This group has six fields and, unlike the file groups above, no offer entry.
            /// </summary>
            private bool pdfSecurityBill = false;
            private bool pdfSecurityBillRemind = false;
            private bool pdfSecurityCreditBill = false;
            private bool pdfSecurityDocumentAgreement = false;
            private bool pdfSecurityDocumentCustomer = false;
            private bool pdfSecurityDocumentCancel = false;

            /// <summary>
            /// Both passwords start as null rather than empty, so a check for null and a check for
            /// empty text give different results here.
            /// </summary>
            private string pdfUserPassword = null;
            private string pdfOwnerPassword = null;

            /// <summary>
            /// Every encryption and permission flag starts false, so no permission is granted until
            /// a setting turns one on.
            /// </summary>
            private bool pdfEncrypted40Bit = false;
            private bool pdfPermitAccessibilityExtractContent = false;
            private bool pdfPermitAnnotations = false;
            private bool pdfPermitAssembleDocument = false;
            private bool pdfPermitExtractContent = false;
            private bool pdfPermitFormsFill = false;
            private bool pdfPermitFullQualityPrint = false;
            private bool pdfPermitModifyDocument = false;
            private bool pdfPermitPrint = false;

            // These variables hold the optimizations settings concerning critical performance variables
            private bool boolOptimizePerformance = true;

            // These variables hold the search filter settings
            private short maxDropDown = 100;
            /// <summary>
            /// Limits and switches for search and drop-down lists; maxDropDown 100 and
            /// intUnmarkNewDays 10 are shorts, like searchMaxResults above.
            /// </summary>
            private bool fillCustomerComboBoxes = false;
            private bool boolInsertDocumentAgreement = true;
            private bool boolInsertDocumentAgreementAsk = true;
            private bool boolInsertDocumentCancel = true;
            private bool boolInsertDocumentCancelAsk = true;
            private bool boolAdvancedSearchAuto = true;
            private bool boolAdvancedSearchOpen = false;
            private bool boolUnmarkNewAuto = false;
            private bool boolUnmarkNewDays = true;
            private short intUnmarkNewDays = 10;
            private bool boolIncludeAllSubstrings = false;

            // These variables hold the additional information
            public int customerSearchHistory = 0;

            // This variable holds the current sql query associated with the result when searching
            private string sqlOrderResults = "";

            // These variables hold the email setting
            private string emailSmptServer = "";
            /// <summary>
            /// The port is held as text, so it must be parsed before it can be used as a number.
            /// </summary>
            private string emailPort = "";
            private short emailTimeOut = 5;
            private string emailPickupDirectoryLocation = "";
            private bool emailSpecifiedPickupDirectory = false;
            /// <summary>
            /// Like the settings file names, this name has no directory part.
            /// </summary>
            private string emailFileName = "email.dat";
            private short emailWait = 30;
            private short emailMax = 10;
            private bool emailPreventSleepMode = true;
            private string emailUsername = "";
            private string emailPassword = "";
            private bool emailSsl = false;

            // These variables hold the culture setting
            private string cultureName = "sv-SE";

            // These variables hold the encoding settings
            public int encodingCodePage = 1252;

            // These variables hold the update scroll listview settings
            public int intUpdateCurrentListMax = 200;

            // These variables hold the save file settings for note
            public int noteFileOption = 3;
            /// <summary>
            /// The folder starts empty while noteFileOption starts at 3; the customer file pair
            /// below follows the same pattern with 2.
            /// </summary>
            public string noteFileFolder = ""; 

            // These variables hold the save file settings for customer files
            public int customerFileOption = 2;
            public string customerFileFolder = "";

            // These variables hold the save file settings for text documents
            public string saveFileNameTextDocument = "";
            /// <summary>
            /// A separate set of settings for text documents, with a single date flag instead of
            /// the print-date and document-date pair the other document types have.
            /// </summary>
            public string saveFilePathTextDocument = "";
            public bool saveFileDateTextDocument = false;

            // These variables hold the city database settings
            public bool customerAddCities = true;
            /// <summary>
            /// All four city and country suggestion flags start true.
            /// </summary>
            public bool customerAddCitiesCapital = true;
            public bool customerSuggestCity = true;
            public bool customerSuggestCountry = true;
            
            #region Static Collections

                // These variables hold the standard strings
                    private string strStandard_CustomerName = "";
                    /// <summary>
                    /// Despite the region label, these are instance fields, one set per form
                    /// object, and each starts as an empty string until it is given text.
                    /// </summary>
                    private string strStandard_CustomerNumber = "";
                    private string strStandard_OrgNr = "";
                    private string strStandard_Order = "";
                    private string strStandard_OrderAgreement = "";
                    private string strStandard_OrderService = "";
                    private string strStandard_OrderFee = "";
                    private string strStandard_Bill = "";
                    private string strStandard_BillRemind = "";
                    private string strStandard_CreditBill = "";
                    private string strStandard_Payment = "";
                    private string strStandard_OCRfile = "";
                    private string strStandard_Customer = "";
                    private string strStandard_All = "";
                    private string strStandard_Yes = "";
                    private string strStandard_No = "";
                    private string strStandard_UnknownFormat = "";
                    private string strStandard_Message = "";
                    private string strStandard_ErrorMessage = "";
                    private string strStandard_QuestionMessage = "";
                    private string strStandard_CouldNotFindAny = "";
                    private string strStandard_ThatMatchesCriteria = "";
                    private string strStandard_Bills = "";
                    private string strStandard_BillReminds = "";
                    private string strStandard_CreditBills = "";
                    private string strStandard_Document = "";
                    private string strStandard_Documents = "";
                    private string strStandard_DocumentCustomer = "";
                    private string strStandard_DocumentsCustomer = "";
                    private string strStandard_DocumentAgreement = "";
                    private string strStandard_DocumentsAgreement = "";
                    private string strStandard_DocumentCancel = "";
                    private string strStandard_DocumentsCancel = "";
                    private string strStandard_Offer = "";
                    private string strStandard_Offers = "";
                    private string strStandard_Template = "";
                    private string strStandard_TemplateService = "";
                    private string strStandard_TemplateAgreement = "";
                    private string strStandard_TemplateFee = "";
                    private string strStandard_CancelConfirm = "";
                    private string strStandard_Ticket = "";
                    private string strStandard_Tickets = "";
                    private string strStandard_Note = "";
                    private string strStandard_TableNote = "";
                    private string strStandard_Email = "";
                    private string strStandard_EmailTemplate = "";
                    private string strStandard_NewName = "";
                    private string strStandard_Search = "";
                    private string strStandard_PrimaryConnection = "";
                    private string strStandard_Company = "";
                    private string strStandard_OurReference = "";
                    private string strStandard_YourReference = "";
                    private string strStandard_Verification = "";
                    private string strStandard_SearchString = "";
                    private string strStandard_Terminated = "";
                    private string strStandard_StockTransaction = "";
                    private string strStandard_Custom = "";
                    private string strStandard_Files = "";
                    private string strStandard_TextDocument = "";
                    private string strStandard_PrintedFile = "";
                    private string strStandard_StoredFileDatabase = "";
                    private string strStandard_StoredFileDirectory = "";
                    private string strStandard_CreatedFiles = "";
                    private string strStandard_None = "";

            #endregion

            // This variable holds the list view tooltip setting
            public short showToolTipListView = 0;

        #endregion
    }
}
