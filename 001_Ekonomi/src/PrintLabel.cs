/*
 * Declares the state of a Windows Forms window for editing print labels: ten numbered rows of
 * controls, a list view of saved labels with a company selector and name box, and buttons to
 * clear, delete, save changes, save as new and close. Alongside these controls it holds many
 * program, connection, numbering, file-saving, PDF, e-mail and wording settings as fields, many of
 * them with no initial value, so they keep their type defaults until assigned. Its one method
 * here, DisposeComponents, releases the designer's component container when one was created.
 */
using BarcodeLib;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class PrintLabel : Form
    {
        // Designer variables
        private System.Windows.Forms.RichTextBox richTextBoxRow1;
        /// <summary>
        /// Each row N is built from separate fields (richTextBoxRowN, buttonFontN,
        /// comboBoxPositionN) rather than arrays, so any change that touches one row must be
        /// repeated for every row number to keep the ten rows in step.
        /// </summary>
        private System.Windows.Forms.RichTextBox richTextBoxRow2;
        private System.Windows.Forms.RichTextBox richTextBoxRow3;
        private System.Windows.Forms.RichTextBox richTextBoxRow4;
        private System.Windows.Forms.RichTextBox richTextBoxRow5;
        private System.Windows.Forms.RichTextBox richTextBoxRow6;
        private System.Windows.Forms.RichTextBox richTextBoxRow7;
        private System.Windows.Forms.RichTextBox richTextBoxRow8;
        private System.Windows.Forms.RichTextBox richTextBoxRow9;
        private System.Windows.Forms.RichTextBox richTextBoxRow10;
        /// <summary>
        /// Check boxes exist only for rows 2 to 10; row 1 has a text box, a font button and a
        /// position box but no check box, so per-row loops over check boxes must start at row 2.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxRow2;
        private System.Windows.Forms.CheckBox checkBoxRow3;
        private System.Windows.Forms.CheckBox checkBoxRow4;
        private System.Windows.Forms.CheckBox checkBoxRow5;
        private System.Windows.Forms.CheckBox checkBoxRow6;
        private System.Windows.Forms.CheckBox checkBoxRow7;
        private System.Windows.Forms.CheckBox checkBoxRow8;
        private System.Windows.Forms.CheckBox checkBoxRow9;
        private System.Windows.Forms.CheckBox checkBoxRow10;
        private System.Windows.Forms.Button buttonFont1;
        private System.Windows.Forms.Button buttonFont2;
        private System.Windows.Forms.Button buttonFont3;
        private System.Windows.Forms.Button buttonFont4;
        private System.Windows.Forms.Button buttonFont5;
        private System.Windows.Forms.Button buttonFont6;
        private System.Windows.Forms.Button buttonFont7;
        private System.Windows.Forms.Button buttonFont8;
        private System.Windows.Forms.Button buttonFont9;
        private System.Windows.Forms.Button buttonFont10;
        private System.Windows.Forms.ComboBox comboBoxPosition1;
        private System.Windows.Forms.ComboBox comboBoxPosition2;
        private System.Windows.Forms.ComboBox comboBoxPosition3;
        private System.Windows.Forms.ComboBox comboBoxPosition4;
        private System.Windows.Forms.ComboBox comboBoxPosition5;
        private System.Windows.Forms.ComboBox comboBoxPosition6;
        private System.Windows.Forms.ComboBox comboBoxPosition7;
        private System.Windows.Forms.ComboBox comboBoxPosition8;
        private System.Windows.Forms.ComboBox comboBoxPosition9;
        private System.Windows.Forms.ComboBox comboBoxPosition10;
        /// <summary>
        /// Unlike the other controls, this combo box is public, so other classes can read or set it
        /// directly.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBoxCompany;
        private System.Windows.Forms.Label labelCompany;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonSaveChanges;
        private System.Windows.Forms.Button buttonSaveNew;
        /// <summary>
        /// Only one column header is declared for this list view.
        /// </summary>
        private System.Windows.Forms.ListView listViewPrintLabel;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.GroupBox groupBoxLabel;
        private System.Windows.Forms.Button buttonClose;
        /// <summary>
        /// Stays null unless the designer creates a container, which is why DisposeComponents
        /// checks it before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components;


        // Used for sorting by column
        private bool formOpen = true;
        /// <summary>
        /// ListView column indexes start at 0, so -1 matches no real column and marks that no sort
        /// column has been chosen yet; being a short, it can hold indexes up to 32767.
        /// </summary>
        private short currentColumnPrintLabel = -1;
        /// <summary>
        /// Starts false and belongs with currentColumnPrintLabel, the two together describing the
        /// current sort.
        /// </summary>
        private bool currentSortAscendingPrintLabel = false;
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// One FontDialog instance serves the whole form, and its Font property keeps the last
        /// choice between showings, so each showing starts from the previous selection unless that
        /// is reset.
        /// </summary>
        private System.Windows.Forms.FontDialog fontDialog;
        // Used for storing maintable information
        private string currentPrintLabel = "lab_id";
        /// <summary>
        /// Three entries, valid at indexes 0 to 2, all null until assigned.
        /// </summary>
        private string[] strAlignment = new string[3];


        // Used for database functions
        private PrintLabel.MainDatabaseTables[] mainDatabaseTable = new MainDatabaseTables[47];
        /// <summary>
        /// Like mainDatabaseTable with 47 slots, this array has a fixed length of 15; index 15 or
        /// higher throws IndexOutOfRangeException, and holding more needs a new array.
        /// </summary>
        private PrintLabel.DocumentSize[] documentSize = new DocumentSize[15];
        /// <summary>
        /// Equals 96 / 2.54, pixels per centimetre at 96 dots per inch; for example a 5 cm width
        /// becomes 5 × 37.795 ≈ 189 pixels.
        /// </summary>
        private float floatPixelPerCm = 37.79527559055118f;


        // Used before completly loaded
        public bool boolLoadFinished = false;


        // Used for specialized language characters
        public string selectedLanguage = "";
        // End Language Settings


        // Set if print decimal as local or database standard
        public string strDecimal = "";


        // Used when copy is pressed from any listView
        private bool boolMessageValidate = false;
        /// <summary>
        /// Starts false, as boolMessageValidate does.
        /// </summary>
        private bool boolMessageDelete = false;


        // Set if release or not
        private bool releaseVersion = true;
        // Program information
        private string thisProgramName = "Ekonomi";
        /// <summary>
        /// Starts empty; the date below starts at the default DateTime value (DateTime.MinValue)
        /// until assigned.
        /// </summary>
        private string thisProgramVersion = "";
        private DateTime thisProgramVersionDate = new DateTime();
        /// <summary>
        /// The four scale fields are public doubles with no initializer, so they are 0.0 until set;
        /// multiplying a size by them before then gives 0.
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        // Used by color syntax
        public Color colorSavedText = Color.Black;
        /// <summary>
        /// Black, red and blue distinguish saved, changed and invalid text; these fields are
        /// public, so other classes can change the scheme.
        /// </summary>
        public Color colorChangedText = Color.Red;
        public Color colorInvalidText = Color.Blue;


        // Settings->Administrator
        public short connectionAttempt = 0;
        /// <summary>
        /// Both this limit and connectionAttempt start at 0.
        /// </summary>
        public short maxConnectionAttempt = 0;
        /// <summary>
        /// One readonly Random is kept for the form's lifetime instead of being created per call;
        /// the reference cannot be replaced, though the generator's state advances with each use.
        /// </summary>
        public readonly Random randNum = new Random();
        public short licenseType = 2;
        /// <summary>
        /// These server and history strings have no initializer and are null until assigned.
        /// </summary>
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string strHistorySqlQuery;
        private ToolTip toolTipListView;


        // Program variables
        public string mainDirectory;
        /// <summary>
        /// All directory paths are null until assigned; Path.Combine throws ArgumentNullException
        /// if given one of them while still null.
        /// </summary>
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
        // Settings
        private short maxLoadAttempts = 30;
        /// <summary>
        /// These limits and the gap are shorts, so each must stay between -32768 and 32767; both
        /// attempt limits start at 30 and the gap at 50.
        /// </summary>
        private short maxSaveAttempts = 30;
        private short timeBetweenSaveLoad = 50;
        // Path to Server Database
        private bool boolLocalServer = true;
        private string currentServer = @"CHANGE/EEDB";
        private string currentConnectionName = "Primary Connection";   // Do not change, as this is the Database Name
        /// <summary>
        /// User name and password start as empty strings, not null.
        /// </summary>
        private string currentUserName = "";
        private string currentUserPassword = "";
        /// <summary>
        /// No initializer, so the time-out is 0 until set.
        /// </summary>
        private short serverTimeOut;
        // End Path to Server Database
        // Settings->Server
        private bool boolTcpClient = false;
        /// <summary>
        /// TCP is off by default, with an empty address and port 0; the port is an int, while valid
        /// TCP ports run from 0 to 65535.
        /// </summary>
        private string currentTcpIPAdress = "";
        private int currentTcpPort = 0;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        /// <summary>
        /// The increment is an int while the time-out and attempts above are shorts, so sums of
        /// them are computed as int.
        /// </summary>
        private int serverTimeOutTcpIncrement;
        // Used for connection attempt
        private string localIpAddress;
        /// <summary>
        /// Local address, machine and user names are null until assigned.
        /// </summary>
        private string localMachineName;
        private string localUserName;


        // Used to force en-US\sv-SE in sql statements
        private System.Globalization.CultureInfo cultureSql;
        /// <summary>
        /// Created with the form and readonly, so the reference never changes, although its
        /// settings can; a Windows Forms timer starts disabled with a 100 ms interval and raises
        /// Tick on the UI thread.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();


        // Table variables
        private PrintLabel.Users[] user = new Users[1];
        /// <summary>
        /// Each table array starts with one element, so index 0 is valid from construction; holding
        /// more rows needs a new array or Array.Resize, and the element at index 0 is the type's
        /// default until assigned.
        /// </summary>
        private PrintLabel.Users2[] user2 = new Users2[1];
        /// <summary>
        /// loggedInUser and databaseConnection2 are single instances rather than arrays.
        /// </summary>
        private PrintLabel.Users2 loggedInUser = new Users2();
        private PrintLabel.Terms[] term = new Terms[1];
        private PrintLabel.Units[] unit = new Units[1];
        public PrintLabel.Currencies[] currency = new Currencies[1];
        private PrintLabel.Vats[] vat = new Vats[1];
        private PrintLabel.PriceGroup[] priceGroup = new PriceGroup[1];
        private PrintLabel.DatabaseConnections[] databaseConnection = new DatabaseConnections[1];
        private PrintLabel.DatabaseConnections databaseConnection2 = new DatabaseConnections();
        private PrintLabel.Countries[] country = new Countries[1];
        private PrintLabel.Backups[] backup = new Backups[1];
        private PrintLabel.Titles[] title = new Titles[1];
        private PrintLabel.StandardDiscounts[] standardDiscount = new StandardDiscounts[1];


        private bool boolMessageHelp;
        private short searchMaxResults;
        /// <summary>
        /// Number ranges pair a long minimum with an int step, so a minimum can exceed int.MaxValue
        /// (2147483647) while a step cannot.
        /// </summary>
        private long minimumOrderNumber;
        private bool separateOrderNumber;
        private int increamentOrderNumber;
        private long minimumTicketNumber;
        private int increamentTicketNumber;
        private long minimumAgreementNumber;
        private int increamentAgreementNumber;
        private long minimumCustomerNumber;
        private int increamentCustomerNumber;
        private bool generateCustomerNumber;
        private long minimumFeeNumber;
        private int increamentFeeNumber;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private short currentPasswordSecurity;
        private long minimumBillNumber;
        private int increamentBillNumber;
        private long minimumCreditBillNumber;
        private int increamentCreditBillNumber;
        /// <summary>
        /// The OCR flags start false and the order and length limits start at 0 until settings are
        /// loaded into them.
        /// </summary>
        private bool ocrUse;
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        /// <summary>
        /// Maximum and minimum OCR lengths are shorts, limited to 32767.
        /// </summary>
        private short maximumOcrNumber;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;
        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;
        /// <summary>
        /// Short with no initializer, so 0 decimals until set.
        /// </summary>
        private short intDecimals;
        private bool saveFileAuto;
        /// <summary>
        /// Resolution and bit depth are shorts, so values above 32767 cannot be stored.
        /// </summary>
        private short saveFileResolution;
        private short saveFileBit;
        private string saveFileFormat;
        private bool saveFileTransparent;
        /// <summary>
        /// Seven document types each have a file name, a path, a print-date flag and a
        /// document-date flag, grouped by kind across these fields; all are null or false until
        /// set.
        /// </summary>
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFileNameOffer;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathOffer;
        private bool saveFileBillPrintDate;
        private bool saveFileBillRemindPrintDate;
        private bool saveFileCreditBillPrintDate;
        private bool saveFileDocumentCustomerPrintDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileOfferPrintDate;
        private bool saveFileBillDocumentDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileCreditBillDocumentDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentAgreementDocumentDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileOfferDocumentDate;
        private string pdfTitle;
        private string pdfAuthor;
        private string pdfSubject;
        private string pdfKeywords;
        /// <summary>
        /// Six document types have a PDF security flag.
        /// </summary>
        private bool pdfSecurityBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityDocumentCustomer;
        private bool pdfSecurityDocumentCancel;
        /// <summary>
        /// Both PDF passwords are null until assigned.
        /// </summary>
        private string pdfUserPassword;
        private string pdfOwnerPassword;
        /// <summary>
        /// All PDF permission flags start false until assigned.
        /// </summary>
        private bool pdfEncrypted40Bit;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitExtractContent;
        private bool pdfPermitFormsFill;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitPrint;


        // Settings->General
        private bool boolOptimizePerformance; //Use super optimize AdvanceSearch
        /// <summary>
        /// A short, so at most 32767 rows.
        /// </summary>
        private short maxDropDown; //Maximum number of rows to show in a listbox
        private bool fillCustomerComboBoxes; //Fill customer comboboxes with all or with CustomerStatus <> 3 (3=permanent inactive)
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        private bool boolIncludeAllSubstrings; //Used by TextboxAutoComplete
        /// <summary>
        /// Public, so other classes can read or change the search history size.
        /// </summary>
        public int customerSearchHistory;
        private string sqlOrderResults;
        // Settings->General->Email
        private string emailSmptServer;
        /// <summary>
        /// The port is kept as a string, not a number, so it must be parsed before use as an
        /// integer.
        /// </summary>
        private string emailPort;
        /// <summary>
        /// Time-out, wait and maximum counts are shorts with no initializer, so 0 until set.
        /// </summary>
        private short emailTimeOut;
        private string emailPickupDirectoryLocation;
        private bool emailSpecifiedPickupDirectory;
        private string emailFileName;
        private short emailWait;
        private short emailMax;
        private bool emailPreventSleepMode;
        private string emailUsername;
        /// <summary>
        /// E-mail user name and password are null until assigned.
        /// </summary>
        private string emailPassword;
        private bool emailSsl;
        // Settings->General->Language
        //Used for windows system time
        private string cultureName;
        // Settings->General->File->Encoding
        public int encodingCodePage = Encoding.GetEncoding(0).CodePage; //Code page
        // Settings->File
        public int intUpdateCurrentListMax;
        // Settings->General->File->CustomerFile
        public int noteFileOption; //Specifies file storage option (see form NoteEditor.cs)
        /// <summary>
        /// Public and null until assigned, like customerFileFolder.
        /// </summary>
        public string noteFileFolder;
        // Settings->General->File->CustomerFile
        public int customerFileOption; //Specifies file storage option (see form CustomerEdit.cs)
        public string customerFileFolder;
        // Settings->General->File->Save
        //Used when saving Emails
        public string saveFileNameTextDocument = "";
        /// <summary>
        /// Path starts empty and the date flag false, matching the file name above.
        /// </summary>
        public string saveFilePathTextDocument = "";
        public bool saveFileDateTextDocument = false;
        // Settings->General->File->Save
        public bool customerAddCities;
        /// <summary>
        /// These city and country flags are public and start false.
        /// </summary>
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;


        #region strStandard variabels
        // Settings->General->File->Save
        //Used to rename/read the following variables
        private string strStandard_CustomerName = "";
        /// <summary>
        /// All strStandard fields start as empty strings rather than null, so calling string
        /// members on them before they are filled does not throw a NullReferenceException.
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


        // Settings->General->Database Connection->Advanced->Other
        public short showToolTipListView = 0;


        /// <summary>
        /// Disposing the container disposes the components registered in it; the null check makes
        /// the call a no-op when the designer created no container, instead of throwing
        /// NullReferenceException.
        /// </summary>
        private void DisposeComponents() {
            if (components != null)
                components.Dispose();
        }
    }
}
