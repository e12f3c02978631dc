/*
 * Holds the note form's controls and a large set of setting fields, with helpers that fill those
 * fields from binary files and format values for SQL Server and for display. LoadSettings reads
 * EEset.bin from binDirectory in a fixed field order that depends on the version in its header.
 * LoadCurrentServer, LoadCurrentConnection and LoadCurrentUser each read one small file the same
 * way: up to five attempts, stopping at once if the file is missing. GetDatabaseFromServer and
 * LoadUserSettings look up the server's users file and fill databaseConnection2 and loggedInUser,
 * and ConnectToDatabase turns such connection settings into an unopened SqlConnection. Values
 * stored in these files pass through DeCryptString or DeCryptBool as they are read.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Note
    {
        #region Controls

        // Controls that the form's pieces and Form1 use.
        public DateTimePicker dateTimePicker;
        public TextBox textBoxOther;
        public CheckBox checkBoxFollowUp;
        public DateTimePicker dateTimePickerFollowUp;
        /// <summary>
        /// Set to Details view in InitializeComponent, with the three column headers declared below
        /// added as its columns. Its ItemActivate and ColumnClick events go to handlers on this
        /// form.
        /// </summary>
        public ListView listViewNote;
        public Button buttonSaveNew;
        public Button buttonSaveChanges;
        public Button buttonDelete;
        /// <summary>
        /// These three headers get empty text in InitializeComponent. Any visible captions must
        /// therefore be set later, at run time.
        /// </summary>
        public ColumnHeader columnHeader1;
        public ColumnHeader columnHeader2;
        public ColumnHeader columnHeader3;
        public Button buttonClear;
        public Button buttonClose;
        public Label labelDate;
        public Label labelOther;
        public ToolTip toolTipListView;

        #endregion

        #region Declare common parameters

        // Fields that the form's pieces use; types and initial values as the other forms declare
        // them.
        public string tableID;
        public string mainDirectory;
        public bool boolLoadFinished;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        /// <summary>
        /// The value 11 makes LoadCurrentServer use fixed local-server settings without opening
        /// SI.bin.
        /// </summary>
        public short licenseType;
        public short showToolTipListView;
        private string selectedLanguage;
        /// <summary>
        /// Replaced with a new object each time GetDatabaseFromServer finds the named connection.
        /// When no connection is found, the earlier object stays in place.
        /// </summary>
        private DatabaseConnections databaseConnection2;
        /// <summary>
        /// Set only by LoadUserSettings after a matching name and password are found. It is left
        /// unchanged when the lookup fails.
        /// </summary>
        private Users2 loggedInUser;
        private string currentNote;
        private string strStandard_Yes;
        private string strStandard_No;
        private bool boolMessageDelete;
        private bool boolChangeText;
        public String tableName;
        private Color colorSavedText;
        private short maxSaveAttempts;
        private string formDirectory;
        /// <summary>
        /// Passed to Thread.Sleep, which takes milliseconds, between failed attempts in
        /// LoadSettings. For example, with 200 and five attempts, a file that keeps failing costs
        /// about one second of waiting.
        /// </summary>
        private short timeBetweenSaveLoad;
        /// <summary>
        /// This bounds the loop in LoadSettings. With zero or a negative value the loop body never
        /// runs, so the method returns false without opening the file.
        /// </summary>
        private short maxLoadAttempts;
        private Color colorChangedText;
        /// <summary>
        /// Read by GetUsersFileName: only when this is true and fileNameFileUsers is not empty does
        /// that name replace Users.bin in serverDirectory.
        /// </summary>
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string strDecimal;
        private bool ocrUse;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maximumOcrNumber;
        private string strStandard_Message;
        private string binDirectory;
        private int increamentCreditBillNumber;
        private long minimumCreditBillNumber;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        private Random randNum;
        /// <summary>
        /// Filled by LoadSettings only for settings files of version 13 or lower. Newer files leave
        /// whatever array was already held.
        /// </summary>
        private Currencies[] currency;
        private long minimumCustomerNumber;
        private int increamentCustomerNumber;
        private bool generateCustomerNumber;
        private long minimumTicketNumber;
        private int increamentTicketNumber;
        /// <summary>
        /// Reset to exactly five entries by LoadSettings for files of version 14 or lower. Newer
        /// files leave it untouched.
        /// </summary>
        private PriceGroup[] priceGroup;
        private long minimumOrderNumber;
        private int increamentOrderNumber;
        private bool separateOrderNumber;
        private long minimumAgreementNumber;
        private int increamentAgreementNumber;
        private long minimumFeeNumber;
        private int increamentFeeNumber;
        private long minimumBillNumber;
        private int increamentBillNumber;
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;
        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;
        private int noteFileOption;
        private string noteFileFolder;
        private int customerFileOption;
        private string customerFileFolder;
        private string strStandard_ErrorMessage;
        private string strStandard_TextDocument;
        private MainDatabaseTables[] mainDatabaseTable;
        private bool formOpen;
        private short currentColumnNote;
        private bool currentSortAscendingNote;
        /// <summary>
        /// Filled by LoadCurrentConnection from the first string of CI.tmp in tempDirectory.
        /// </summary>
        private string currentConnectionName;
        private string currentUserName;
        /// <summary>
        /// Filled together with currentUserName from UI.tmp. The name is stored before the password
        /// in that file.
        /// </summary>
        private string currentUserPassword;
        private string strHistorySqlQuery;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        /// <summary>
        /// Read from SI.bin, or set to a fixed value when licenseType is 11.
        /// </summary>
        private string userDefinedServerKey;
        /// <summary>
        /// Joined directly to file names such as CI.tmp and UI.tmp, so it must end with a path
        /// separator.
        /// </summary>
        private string tempDirectory;
        /// <summary>
        /// Joined directly to SI.bin and Users.bin, so it must end with a path separator.
        /// </summary>
        private string serverDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        /// <summary>
        /// Read from SI.bin through Convert.ToInt32. Text that is not a number makes that attempt
        /// fail and retry.
        /// </summary>
        private int currentTcpPort;
        private short connectionAttempt;
        private short maxConnectionAttempt;
        private string fileNameFileUsers;
        /// <summary>
        /// Set at the start of every LoadSettings call, whether or not the file is read.
        /// </summary>
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFileNameOffer;
        private string saveFilePathOffer;
        private string pdfUserPassword;
        private string pdfOwnerPassword;
        private string pdfTitle;
        private string pdfAuthor;
        private string pdfSubject;
        private string pdfKeywords;
        /// <summary>
        /// After LoadSettings this holds only "ASC", "DESC" or an empty string, for files of
        /// version 6 and later.
        /// </summary>
        private string sqlOrderResults;
        private string emailSmptServer;
        private string emailPort;
        private string emailPickupDirectoryLocation;
        private string emailFileName;
        private string emailUsername;
        /// <summary>
        /// From version 17 the stored user name and password are passed through DeCryptString,
        /// while the PDF passwords are read as plain strings.
        /// </summary>
        private string emailPassword;
        private string cultureName;
        private string saveFileNameTextDocument;
        private string saveFilePathTextDocument;
        private string strStandard_CustomerName;
        private string strStandard_CustomerNumber;
        private string strStandard_OrgNr;
        private string strStandard_Order;
        private string strStandard_OrderAgreement;
        private string strStandard_OrderService;
        private string strStandard_OrderFee;
        private string strStandard_Bill;
        private string strStandard_BillRemind;
        private string strStandard_CreditBill;
        private string strStandard_Payment;
        private string strStandard_Customer;
        private string strStandard_OCRfile;
        private string strStandard_All;
        private string strStandard_UnknownFormat;
        private string strStandard_QuestionMessage;
        private string strStandard_CouldNotFindAny;
        private string strStandard_ThatMatchesCriteria;
        private string strStandard_Bills;
        private string strStandard_BillReminds;
        private string strStandard_CreditBills;
        private string strStandard_Document;
        private string strStandard_Documents;
        private string strStandard_DocumentAgreement;
        private string strStandard_DocumentsAgreement;
        private string strStandard_DocumentCustomer;
        private string strStandard_DocumentsCustomer;
        private string strStandard_DocumentCancel;
        private string strStandard_DocumentsCancel;
        private string strStandard_Offer;
        private string strStandard_Offers;
        private string strStandard_Template;
        private string strStandard_TemplateService;
        private string strStandard_TemplateAgreement;
        private string strStandard_TemplateFee;
        private string strStandard_CancelConfirm;
        private string strStandard_Ticket;
        private string strStandard_Tickets;
        private string strStandard_Note;
        private string strStandard_TableNote;
        private string strStandard_Email;
        private string strStandard_EmailTemplate;
        private string strStandard_NewName;
        private string strStandard_Search;
        private string strStandard_PrimaryConnection;
        private string strStandard_Company;
        private string strStandard_OurReference;
        private string strStandard_YourReference;
        private string strStandard_Verification;
        private string strStandard_SearchString;
        private string strStandard_Terminated;
        private string strStandard_StockTransaction;
        private string strStandard_Custom;
        private string strStandard_Files;
        private string strStandard_PrintedFile;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_CreatedFiles;
        private string strStandard_None;
        /// <summary>
        /// Read from the settings file with commas turned into points and the invariant culture. A
        /// value written as "37,8" or "37.8" therefore gives 37.8 on any machine.
        /// </summary>
        private float floatPixelPerCm;
        /// <summary>
        /// Each entry's X and Y are clamped to the range 1 to 99 as they are read.
        /// </summary>
        private DocumentSize[] documentSize;
        private Terms[] term;
        private Units[] unit;
        private Vats[] vat;
        private Countries[] country;
        private Titles[] title;
        private bool boolMessageValidate;
        private bool boolMessageHelp;
        private short searchMaxResults;
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
        private StandardDiscounts[] standardDiscount;
        private bool saveFileAuto;
        private short saveFileResolution;
        private short saveFileBit;
        private string saveFileFormat;
        private bool saveFileTransparent;
        private bool saveFileBillPrintDate;
        private bool saveFileBillRemindPrintDate;
        private bool saveFileCreditBillPrintDate;
        private bool saveFileDocumentCustomerPrintDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileBillDocumentDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileCreditBillDocumentDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentAgreementDocumentDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileOfferPrintDate;
        private bool saveFileOfferDocumentDate;
        private bool boolOptimizePerformance;
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;
        private bool boolIncludeAllSubstrings;
        private short maxDropDown;
        private bool fillCustomerComboBoxes;
        private int customerSearchHistory;
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;
        private bool pdfSecurityBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityDocumentCustomer;
        private bool pdfSecurityDocumentCancel;
        private bool pdfEncrypted40Bit;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitExtractContent;
        private bool pdfPermitFormsFill;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitPrint;
        /// <summary>
        /// Kept in the range 1 to 9999 after every successful LoadSettings. Any value outside that
        /// range, including an unread 0, becomes 1.
        /// </summary>
        private short emailTimeOut;
        private bool emailSpecifiedPickupDirectory;
        private short emailWait;
        private short emailMax;
        private bool emailPreventSleepMode;
        private bool emailSsl;
        private int encodingCodePage;
        private int intUpdateCurrentListMax;
        private bool saveFileDateTextDocument;
        /// <summary>
        /// These three city options and customerSuggestCountry get fixed defaults when the settings
        /// file is older than the version that holds them.
        /// </summary>
        private bool customerSuggestCity;
        private bool customerAddCitiesCapital;
        private bool customerAddCities;
        private bool customerSuggestCountry;
        /// <summary>
        /// Set to 20 when licenseType is 11; otherwise it is read from SI.bin.
        /// </summary>
        private short serverTimeOut;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        /// <summary>
        /// Derived from serverTimeOutTcp and serverAttemptsTcp by
        /// CalculateServerTimeOutTcpIncrement; it is never read from a file.
        /// </summary>
        private int serverTimeOutTcpIncrement;

        #endregion

        /// <summary>
        /// A date and time as SQL Server reads it inside quotes, whatever the culture:
        /// yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private string ConvertToSqlDateTime(object dateTime)
        {
            // Convert.ToDateTime accepts a DateTime or text in the current culture. The 24-hour HH
            // keeps a 14 o'clock hour as 14 with no AM or PM marker, so SQL Server sees the same
            // time on any machine.
            return Convert.ToDateTime(dateTime).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // TrimEnd lets text such as "Delete? " still count as a question. A null message gets
            // the message title, not the question title.
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // Each part is joined into the string without quotes. Booleans render as True or
            // False, which SqlConnection accepts for Integrated Security and User Instance.
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // Only when WindowsAuthentication is false are the user name and password appended
            // after the other keywords.
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            // The connection is returned unopened, so the caller opens it and must dispose of it.
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// Returns the digits of the text, in order, with every other character left out.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            // A null text is treated as empty and gives an empty string. Example: "556 677-8899"
            // gives "5566778899".
            string numbers = "";
            foreach (char c in text ?? "")
            {
                // Only ASCII 0 to 9 are kept, so digits from other scripts are dropped as well.
                if (c >= '0' && c <= '9')
                {
                    numbers += c;
                }
            }
            return numbers;
        }

        /// <summary>
        /// Writes an amount as text with two decimals and the current culture's decimal sign, so
        /// that it parses back. roundTotal rounds a price including VAT to whole units of the
        /// currency; codes starting with '#' (#Q quantities, #INTEREST, #VER) are no currency and
        /// keep two decimals. showCurrency adds the currency code after the number. Text that is
        /// no number comes back as it is.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundTotal, bool showCurrency)
        {
            double value;
            // Spaces are removed and commas become points before parsing. Example: "1 234,50"
            // becomes "1234.50", which parses as 1234.5.
            string text = (price ?? "").Trim().Replace(" ", "").Replace(",", ".");
            // NumberStyles.Float allows a sign, a decimal point and an exponent, but no thousands
            // separator. Text such as "1.234,50" becomes "1.234.50", fails to parse and is
            // returned unchanged.
            if (!double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            {
                // The original price text comes back here, not the cleaned text, so null stays
                // null.
                return price;
            }
            // A null or empty currency counts as a currency here, because the empty string does
            // not start with '#'.
            bool isCurrency = !(currency ?? "").StartsWith("#");
            bool wholeUnits = roundTotal && isCurrency;
            // Traced with 1234.5: when wholeUnits is true, currency "SEK" rounds it away from zero
            // to 1235; with "#Q" it keeps two decimals as 1234.50.
            value = Math.Round(value, wholeUnits ? 0 : 2, MidpointRounding.AwayFromZero);
            // ToString without a culture uses the current culture's decimal sign, so 1234.5 may
            // print as "1234,50".
            string result = value.ToString(wholeUnits ? "0" : "0.00");
            // The code is appended only for a real, non-empty currency, so "#Q" or an empty code
            // never shows. With showCurrency true, 1235 and "SEK" give "1235 SEK".
            if (showCurrency && isCurrency && !String.IsNullOrEmpty(currency))
            {
                result += " " + currency;
            }
            return result;
        }

        /// <summary>
        /// A date as SQL Server reads it inside quotes, whatever the culture: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(object dateTime)
        {
            // The time part is dropped, so any time of day on the same date gives the same text.
            return Convert.ToDateTime(dateTime).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads EEset.bin from binDirectory: every value is stored as a length-prefixed string and
        /// parsed into its field. Returns true after a complete read. Returns false at once when
        /// the file is missing, or after maxLoadAttempts failed reads. Fields of blocks the file's
        /// version lacks keep their earlier values, except the city and country options.
        /// </summary>
        private bool LoadSettings()
        {
            // Variables
            localIpAddress = GetInformationIpAddress();
            // The window title is saved here and written back to Text before the method returns.
            string tempText = Text;

            // Save in processlist
            ProcessStart();

            // Load
            FileStream file = null;
            // Each attempt reopens the file and reads it from the start. A file that is missing
            // stops the loop at once, and any other error waits timeBetweenSaveLoad and tries
            // again, up to maxLoadAttempts times.
            for (int counter = 0; counter < maxLoadAttempts; counter += 1)
            {
                try
                {
                    try
                    {
                        // Move
                        file = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                        // ReadString reads a length-prefixed string. A file that ends early throws
                        // EndOfStreamException, which is handled like any other read error and
                        // retried.
                        BinaryReader loadFile = new BinaryReader(file);

                        // Version
                        string verstring = loadFile.ReadString();
                        // Stays 0 when the header has neither 9 nor 10 characters. A header whose
                        // version characters are not digits makes Convert.ToInt16 throw, and that
                        // attempt is retried.
                        short version = 0;
                        // The version is the digits after the eighth character of the header
                        // string: "Settings9" gives 9 and "Settings20" gives 20. Any other header
                        // length leaves version at 0, which then reads the file as the oldest
                        // layout.
                        if (verstring.Length == 9) version = Convert.ToInt16(verstring.Substring(8, 1));
                        else if (verstring.Length == 10) version = Convert.ToInt16(verstring.Substring(8, 2));

                        #region GetSetting Below Version 14
                        // Every block read here must be in the same position as when the file was
                        // written. Files of version 15 and later skip these fields, because
                        // SaveSettings no longer writes them, so a missing or extra read shifts
                        // every later field.
                        if (version <= 14)
                        {
                            // Price groups
                            try
                            {
                                priceGroup = null;
                            }
                            catch
                            {
                            }
                            // Layouts up to version 14 always hold exactly five price group names,
                            // with no row count before them.
                            priceGroup = new PriceGroup[5];
                            // Exactly five names are read here, in array order.
                            for (int counter2 = 0; counter2 < priceGroup.Length; counter2 += 1)
                            {
                                priceGroup[counter2] = new PriceGroup();
                                priceGroup[counter2].Name = loadFile.ReadString();
                            }
                        }
                        #endregion

                        // Rows
                        short rows = Convert.ToInt16(loadFile.ReadString());

                        // An A5 cm is
                        floatPixelPerCm = Convert.ToSingle(loadFile.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);

                        // Document sizes
                        try
                        {
                            documentSize = null;
                        }
                        catch
                        {
                        }
                        // The row count comes from the file. A count of zero gives an empty array,
                        // and a negative count makes the array allocation throw, which is then
                        // handled as a retry.
                        documentSize = new DocumentSize[rows];
                        // Every entry is created before any value is read. A read that fails
                        // partway therefore leaves default objects in the later entries until the
                        // retry rebuilds the array.
                        for (int counter2 = 0; counter2 < documentSize.Length; counter2 += 1)
                        {
                            documentSize[counter2] = new DocumentSize();
                        }
                        // Each row holds three strings in this order: X, Y and then the name.
                        for (int counter2 = 0; counter2 < rows; counter2 += 1)
                        {
                            // Parsed as float and then widened to double, so X and Y carry only
                            // float precision.
                            double x = Convert.ToSingle(loadFile.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture); documentSize[counter2].X = x;
                            double y = Convert.ToSingle(loadFile.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture); documentSize[counter2].Y = y;
                            documentSize[counter2].Name = loadFile.ReadString();

                            // Range
                            if (documentSize[counter2].X > 99)   documentSize[counter2].X = 99;
                            // Together with the checks around it, this keeps X and Y in 1 to 99:
                            // an X of 120 becomes 99, and an X of 0.5 becomes 1.
                            if (documentSize[counter2].X < 1) documentSize[counter2].X = 1;
                            if (documentSize[counter2].Y > 99)   documentSize[counter2].Y = 99;
                            if (documentSize[counter2].Y < 1) documentSize[counter2].Y = 1;
                        }

                        #region GetSetting Below Version 14
                        // Terms and units are read only from files of version 14 or lower, each
                        // block as a row count followed by its rows.
                        if (version <= 14)
                        {
                            // Terms
                            short termrows = Convert.ToInt16(loadFile.ReadString());
                            try
                            {
                                term = null;
                            }
                            catch
                            {
                            }
                            // A row count of zero gives an empty array; the loops below then read
                            // nothing for this block.
                            term = new Terms[termrows];
                            for (int counter2 = 0; counter2 < term.Length; counter2 += 1)
                            {
                                term[counter2] = new Terms();
                            }
                            for (int counter2 = 0; counter2 < termrows; counter2 += 1)
                            {
                                term[counter2].Name = loadFile.ReadString();
                                // Days must be whole-number text within the short range; anything
                                // else throws and retries the whole file.
                                term[counter2].Days = Convert.ToInt16(loadFile.ReadString());
                            }

                            if (version <= 14)
                            {
                                // Units
                                short unitrows = Convert.ToInt16(loadFile.ReadString());
                                try
                                {
                                    unit = null;
                                }
                                catch
                                {
                                }
                                // Each unit row holds two strings, the name and then the
                                // abbreviation.
                                unit = new Units[unitrows];
                                for (int counter2 = 0; counter2 < unit.Length; counter2 += 1)
                                {
                                    unit[counter2] = new Units();
                                }
                                for (int counter2 = 0; counter2 < unitrows; counter2 += 1)
                                {
                                    unit[counter2].Name = loadFile.ReadString();
                                    unit[counter2].Abbreviation = loadFile.ReadString();
                                }
                            }
                        }
                        #endregion

                        #region GetSetting Below Version 13
                        // Currencies are only present up to version 13. Inside, fields were added
                        // per version: RoundUp and RoundDown from 10, and Default from 11.
                        if (version <= 13)
                        {
                            // Currency
                            do
                            {
                                // Important to read out in the same order as in saved file
                                short currencyrows = Convert.ToInt16(loadFile.ReadString());
                                try
                                {
                                    currency = null;
                                }
                                catch
                                {
                                }
                                // The array is sized from the row count just read; every entry is
                                // created before any field is filled.
                                currency = new Currencies[currencyrows];
                                for (int counter2 = 0; counter2 < currency.Length; counter2 += 1)
                                {
                                    currency[counter2] = new Currencies();
                                }
                                for (int counter2 = 0; counter2 < currencyrows; counter2 += 1)
                                {
                                    currency[counter2].International = loadFile.ReadString();
                                    currency[counter2].Name = loadFile.ReadString();
                                    currency[counter2].Abbreviation = loadFile.ReadString();
                                    // Convert.ToBoolean accepts "True" or "False" in any case. Any
                                    // other text throws, and the whole file is read again.
                                    currency[counter2].Suffix = Convert.ToBoolean(loadFile.ReadString());
                                    currency[counter2].Decimals = Convert.ToInt16(loadFile.ReadString());
                                    // Round, Ignore and Redebit are parsed with the current
                                    // culture. The document sizes above, by contrast, are put into
                                    // invariant form first.
                                    currency[counter2].Round = Convert.ToDouble(loadFile.ReadString());
                                    currency[counter2].Divider = Convert.ToBoolean(loadFile.ReadString());
                                    currency[counter2].StringDivider = loadFile.ReadString();
                                    currency[counter2].UseInternational = Convert.ToBoolean(loadFile.ReadString());
                                    currency[counter2].UseAbbreviation = Convert.ToBoolean(loadFile.ReadString());
                                    currency[counter2].Ignore = Convert.ToDouble(loadFile.ReadString());
                                    currency[counter2].Redebit = Convert.ToDouble(loadFile.ReadString());
                                    // This check only applies inside the version 13 and earlier
                                    // block, so only versions 10 to 13 read these two flags.
                                    if (version >= 10)
                                    {
                                        currency[counter2].RoundUp = Convert.ToBoolean(loadFile.ReadString());
                                        currency[counter2].RoundDown = Convert.ToBoolean(loadFile.ReadString());
                                    }
                                    if (version >= 11)
                                    {
                                        currency[counter2].Default = Convert.ToBoolean(loadFile.ReadString());
                                    }
                                }
                            }
                            while (false);
                        }
                        #endregion

                        #region GetSetting Below Version 14
                        if (version <= 14)
                        {
                            // Vats
                            short vatrows = Convert.ToInt16(loadFile.ReadString());
                            try
                            {
                                vat = null;
                            }
                            catch
                            {
                            }
                            // Each VAT row holds a name and then a percentage; the percentage is
                            // parsed with the current culture.
                            vat = new Vats[vatrows];
                            for (int counter2 = 0; counter2 < vat.Length; counter2 += 1)
                            {
                                vat[counter2] = new Vats();
                            }
                            for (int counter2 = 0; counter2 < vatrows; counter2 += 1)
                            {
                                vat[counter2].Name = loadFile.ReadString();
                                vat[counter2].Percentage = Convert.ToSingle(loadFile.ReadString());
                            }

                            if (version <= 14)
                            {
                                // Countries
                                short countryrows = Convert.ToInt16(loadFile.ReadString());
                                try
                                {
                                    country = null;
                                }
                                catch
                                {
                                }
                                // Each country row holds its name and then a currency as text.
                                country = new Countries[countryrows];
                                for (int counter2 = 0; counter2 < country.Length; counter2 += 1)
                                {
                                    country[counter2] = new Countries();
                                }
                                for (int counter2 = 0; counter2 < countryrows; counter2 += 1)
                                {
                                    country[counter2].Name = loadFile.ReadString();
                                    country[counter2].Currency = loadFile.ReadString();
                                }

                                if (version <= 14)
                                {
                                    // Titles
                                    short titlerows = Convert.ToInt16(loadFile.ReadString());
                                    try
                                    {
                                        title = null;
                                    }
                                    catch
                                    {
                                    }
                                    // Titles hold only a name per row.
                                    title = new Titles[titlerows];
                                    for (int counter2 = 0; counter2 < title.Length; counter2 += 1)
                                    {
                                        title[counter2] = new Titles();
                                    }
                                    for (int counter2 = 0; counter2 < titlerows; counter2 += 1)
                                    {
                                        title[counter2].Name = loadFile.ReadString();
                                    }
                                }
                            }
                        }
                        #endregion

                        // Messages
                        boolMessageValidate = Convert.ToBoolean(loadFile.ReadString());
                        // These three message flags are read from every version of the file.
                        boolMessageDelete = Convert.ToBoolean(loadFile.ReadString());
                        boolMessageHelp = Convert.ToBoolean(loadFile.ReadString());

                        // Searchresults
                        searchMaxResults = Convert.ToInt16(loadFile.ReadString());

                        #region GetSetting Below Version 14
                        // These order, number and OCR fields must be read in exactly this order to
                        // stay aligned, and only for version 14 and earlier layouts.
                        if (version <= 14)
                        {
                            // Ordernumber
                            minimumOrderNumber = Convert.ToInt32(loadFile.ReadString());
                            // The number settings are read with Convert.ToInt32 into long fields,
                            // so they are limited to the int range.
                            separateOrderNumber = Convert.ToBoolean(loadFile.ReadString());
                            increamentOrderNumber = Convert.ToInt32(loadFile.ReadString());

                            // Ticketnumber
                            minimumTicketNumber = Convert.ToInt32(loadFile.ReadString());
                            increamentTicketNumber = Convert.ToInt32(loadFile.ReadString());

                            // Agreementnumber
                            minimumAgreementNumber = Convert.ToInt32(loadFile.ReadString());
                            increamentAgreementNumber = Convert.ToInt32(loadFile.ReadString());

                            // Customernumber
                            minimumCustomerNumber = Convert.ToInt32(loadFile.ReadString());
                            increamentCustomerNumber = Convert.ToInt32(loadFile.ReadString());
                            generateCustomerNumber = Convert.ToBoolean(loadFile.ReadString());

                            // Billnumber
                            minimumBillNumber = Convert.ToInt32(loadFile.ReadString());
                            increamentBillNumber = Convert.ToInt32(loadFile.ReadString());

                            // The credit bill number pair follows the bill number pair in the
                            // file, without a comment heading of its own.
                            minimumCreditBillNumber = Convert.ToInt32(loadFile.ReadString());
                            increamentCreditBillNumber = Convert.ToInt32(loadFile.ReadString());

                            // Feenumber
                            minimumFeeNumber = Convert.ToInt32(loadFile.ReadString());
                            increamentFeeNumber = Convert.ToInt32(loadFile.ReadString());

                            // The OCR settings are read in this order: three flags, three order
                            // numbers, the maximum, the minimum and then the fill text.
                            ocrUse = Convert.ToBoolean(loadFile.ReadString());
                            ocrCustomerNumber = Convert.ToBoolean(loadFile.ReadString());
                            ocrBillNumber = Convert.ToBoolean(loadFile.ReadString());
                            ocrOrganisationNumber = Convert.ToBoolean(loadFile.ReadString());
                            ocrCustomerNumberOrder = Convert.ToInt16(loadFile.ReadString());
                            ocrBillNumberOrder = Convert.ToInt16(loadFile.ReadString());
                            ocrOrganisationNumberOrder = Convert.ToInt16(loadFile.ReadString());
                            // The maximum comes before the minimum in the file, so swapping these
                            // two lines would swap the values.
                            maximumOcrNumber = Convert.ToInt16(loadFile.ReadString());
                            minimumOcrNumber = Convert.ToInt16(loadFile.ReadString());
                            fillOcrNumber = loadFile.ReadString();
                            maxBillRemind = Convert.ToInt16(loadFile.ReadString());
                            feeBillRemind = Convert.ToInt16(loadFile.ReadString());
                            maxOneBillRemind = Convert.ToBoolean(loadFile.ReadString());
                            boolRebillRees = Convert.ToBoolean(loadFile.ReadString());
                            boolUpdateFeeDescription = Convert.ToBoolean(loadFile.ReadString());
                            strUpdateFeeDescription = loadFile.ReadString();

                            // Standard discount
                            short standardDiscountRows = Convert.ToInt16(loadFile.ReadString());
                            try
                            {
                                standardDiscount = null;
                            }
                            catch
                            {
                            }
                            // Each standard discount row is a single percentage.
                            standardDiscount = new StandardDiscounts[standardDiscountRows];
                            for (int counter2 = 0; counter2 < standardDiscount.Length; counter2 += 1)
                            {
                                standardDiscount[counter2] = new StandardDiscounts();
                            }
                            for (int counter2 = 0; counter2 < standardDiscountRows; counter2 += 1)
                            {
                                standardDiscount[counter2].Percent = Convert.ToSingle(loadFile.ReadString());
                            }
                        }
                        #endregion

                        // Auto Save Format
                        saveFileAuto = Convert.ToBoolean(loadFile.ReadString());

                        // Save File Resolution: 1 pt = 1/72 inch
                        saveFileResolution = Convert.ToInt16(loadFile.ReadString());
                        // Resolution, bit depth, format and transparency follow one another with
                        // no row count between them.
                        saveFileBit = Convert.ToInt16(loadFile.ReadString());
                        saveFileFormat = loadFile.ReadString();
                        saveFileTransparent = Convert.ToBoolean(loadFile.ReadString());

                        // Save File Name
                        saveFileNameBill = loadFile.ReadString();
                        // Names and paths are read as three names first and then three paths, not
                        // as name-path pairs.
                        saveFileNameBillRemind = loadFile.ReadString();
                        saveFileNameCreditBill = loadFile.ReadString();

                        // Save File Path
                        saveFilePathBill = loadFile.ReadString();
                        saveFilePathBillRemind = loadFile.ReadString();
                        saveFilePathCreditBill = loadFile.ReadString();

                        // The blocks from here on are gated by the version in which each field was
                        // added. The order of the blocks follows the file layout, not the version
                        // numbers; for example, the email fields from version 17 come before the
                        // culture from version 8.
                        if (version >= 2)
                        {
                            // Save File Name
                            saveFileNameDocumentCustomer = loadFile.ReadString();
                            // Present from version 2: the three document names come first, then
                            // their three paths.
                            saveFileNameDocumentAgreement = loadFile.ReadString();
                            saveFileNameDocumentCancel = loadFile.ReadString();

                            // Save File Path
                            saveFilePathDocumentCustomer = loadFile.ReadString();
                            saveFilePathDocumentAgreement = loadFile.ReadString();
                            saveFilePathDocumentCancel = loadFile.ReadString();
                        }

                        if (version >= 3)
                        {
                            // Insert Date
                            saveFileBillPrintDate = Convert.ToBoolean(loadFile.ReadString());
                            // Twelve flags in two groups of six: six print-date flags first, then
                            // six document-date flags in the same document order.
                            saveFileBillRemindPrintDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileCreditBillPrintDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileDocumentCustomerPrintDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileDocumentAgreementPrintDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileDocumentCancelPrintDate = Convert.ToBoolean(loadFile.ReadString());

                            saveFileBillDocumentDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileBillRemindDocumentDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileCreditBillDocumentDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileDocumentCancelDocumentDate = Convert.ToBoolean(loadFile.ReadString());
                        }

                        if (version >= 13)
                        {
                            // Save file name and path
                            saveFileNameOffer = loadFile.ReadString();
                            // From version 13 on, the offer's name and path come before its two
                            // date flags.
                            saveFilePathOffer = loadFile.ReadString();

                            // Insert Date
                            saveFileOfferPrintDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileOfferDocumentDate = Convert.ToBoolean(loadFile.ReadString());
                        }

                        // Search on/off
                        boolOptimizePerformance = Convert.ToBoolean(loadFile.ReadString());
                        // The three search flags and the three marking values are read from every
                        // version of the file.
                        boolAdvancedSearchAuto = Convert.ToBoolean(loadFile.ReadString());
                        boolAdvancedSearchOpen = Convert.ToBoolean(loadFile.ReadString());

                        // Mark new texts
                        boolUnmarkNewAuto = Convert.ToBoolean(loadFile.ReadString());
                        boolUnmarkNewDays = Convert.ToBoolean(loadFile.ReadString());
                        intUnmarkNewDays = Convert.ToInt16(loadFile.ReadString());

                        // Include all substrings in search
                        if (version >= 4)
                        {
                            // Only files of version 4 and later hold this flag; older files keep
                            // the value already held.
                            boolIncludeAllSubstrings = Convert.ToBoolean(loadFile.ReadString());
                        }

                        // Max itemes shown
                        maxDropDown = Convert.ToInt16(loadFile.ReadString());

                        // Fill comboboxes
                        fillCustomerComboBoxes = Convert.ToBoolean(loadFile.ReadString());

                        // Search history
                        customerSearchHistory = Convert.ToInt16(loadFile.ReadString());

                        if (version >= 3)
                        {
                            // Insert Date
                            boolInsertDocumentAgreement = Convert.ToBoolean(loadFile.ReadString());
                            // Present from version 3: the agreement flag and its ask flag come
                            // first, then the cancel flag and its ask flag.
                            boolInsertDocumentAgreementAsk = Convert.ToBoolean(loadFile.ReadString());

                            boolInsertDocumentCancel = Convert.ToBoolean(loadFile.ReadString());
                            boolInsertDocumentCancelAsk = Convert.ToBoolean(loadFile.ReadString());
                        }

                        // PDF Security Settings
                        if (version >= 4)
                        {
                            // From version 4 the file holds four text fields, six security flags,
                            // two passwords and ten permission flags, all read in this order.
                            pdfTitle = loadFile.ReadString();
                            pdfAuthor = loadFile.ReadString();
                            pdfSubject = loadFile.ReadString();
                            pdfKeywords = loadFile.ReadString();
                            pdfSecurityBill = Convert.ToBoolean(loadFile.ReadString());
                            pdfSecurityBillRemind = Convert.ToBoolean(loadFile.ReadString());
                            pdfSecurityCreditBill = Convert.ToBoolean(loadFile.ReadString());
                            pdfSecurityDocumentAgreement = Convert.ToBoolean(loadFile.ReadString());
                            pdfSecurityDocumentCustomer = Convert.ToBoolean(loadFile.ReadString());
                            pdfSecurityDocumentCancel = Convert.ToBoolean(loadFile.ReadString());
                            // Unlike the email credentials, the PDF passwords are read as they are
                            // stored, without DeCryptString.
                            pdfUserPassword = loadFile.ReadString();
                            pdfOwnerPassword = loadFile.ReadString();
                            pdfEncrypted40Bit = Convert.ToBoolean(loadFile.ReadString());
                            pdfPermitAccessibilityExtractContent = Convert.ToBoolean(loadFile.ReadString());
                            pdfPermitAnnotations = Convert.ToBoolean(loadFile.ReadString());
                            pdfPermitAssembleDocument = Convert.ToBoolean(loadFile.ReadString());
                            pdfPermitExtractContent = Convert.ToBoolean(loadFile.ReadString());
                            pdfPermitFormsFill = Convert.ToBoolean(loadFile.ReadString());
                            pdfPermitFullQualityPrint = Convert.ToBoolean(loadFile.ReadString());
                            pdfPermitModifyDocument = Convert.ToBoolean(loadFile.ReadString());
                            pdfPermitPrint = Convert.ToBoolean(loadFile.ReadString());
                        }

                        // DB Sort Direction
                        if (version >= 6)
                        {
                            // The raw text is kept in a local variable because the field is
                            // overwritten by the check below.
                            string value = loadFile.ReadString();
                            sqlOrderResults = value;
                            // Any value other than "ASC", "DESC" or empty is replaced by empty.
                            if (value != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") sqlOrderResults = "";
                        }

                        if (version >= 7)
                        {
                            // E-post-inställningar
                            emailSmptServer = loadFile.ReadString();
                            // The port is kept as text; it is not converted to a number here.
                            emailPort = loadFile.ReadString();
                            emailTimeOut = Convert.ToInt16(loadFile.ReadString());
                            emailPickupDirectoryLocation = loadFile.ReadString();
                            emailSpecifiedPickupDirectory = Convert.ToBoolean(loadFile.ReadString());
                            emailFileName = loadFile.ReadString();
                        }

                        if (version >= 9)
                        {
                            // Present from version 9. Older files keep the earlier values, which
                            // the range checks below then correct.
                            emailWait = Convert.ToInt16(loadFile.ReadString());
                            emailMax = Convert.ToInt16(loadFile.ReadString());
                        }

                        if (version >= 16)
                        {
                            // Present from version 16; older files keep whatever value was already
                            // held.
                            emailPreventSleepMode = Convert.ToBoolean(loadFile.ReadString());
                        }

                        if (version >= 17)
                        {
                            // Email credentials are stored through EnCryptString from version 17
                            // on, so they must go back through DeCryptString when read.
                            emailUsername = DeCryptString(loadFile.ReadString());
                            // The name is read before the password, and the SSL flag after both.
                            emailPassword = DeCryptString(loadFile.ReadString());
                            emailSsl = Convert.ToBoolean(loadFile.ReadString());
                        }

                        // The culture and code page are also written to EEset_Simple.bin by
                        // SaveSimplifiedSettings.
                        if (version >= 8)
                        {
                            // The code page is read as an int right after the culture name; both
                            // come from files of version 8 and later.
                            cultureName = loadFile.ReadString();
                            encodingCodePage = Convert.ToInt32(loadFile.ReadString());
                        }

                        if (version >= 12)
                        {
                            // Present from version 12; older files keep the value already held.
                            intUpdateCurrentListMax = Convert.ToInt32(loadFile.ReadString());
                        }

                        if (version >= 18)
                        {
                            // The text document's name and path are followed by its date flag.
                            saveFileNameTextDocument = loadFile.ReadString();
                            saveFilePathTextDocument = loadFile.ReadString();
                            saveFileDateTextDocument = Convert.ToBoolean(loadFile.ReadString());
                        }

                        if (version >= 19)
                        {
                            // Read from version 19: the suggest flag, then the capital flag, then
                            // the add flag.
                            customerSuggestCity = Convert.ToBoolean(loadFile.ReadString());
                            customerAddCitiesCapital = Convert.ToBoolean(loadFile.ReadString());
                            customerAddCities = Convert.ToBoolean(loadFile.ReadString());
                        }
                        else
                        {
                            // Older files have no city options, so fixed defaults are set here
                            // instead of keeping whatever values were already held.
                            customerSuggestCity = true;
                            customerAddCitiesCapital = false;
                            customerAddCities = false;
                        }

                        if (version >= 20)
                        {
                            // Present from version 20; older files fall back to true below.
                            customerSuggestCountry = Convert.ToBoolean(loadFile.ReadString());
                        }
                        else
                        {
                            customerSuggestCountry = true;
                        }

                        // Reset, if wrong
                        if (emailTimeOut < 1 || emailTimeOut > 9999) emailTimeOut = 1;
                        // Files older than versions 7 and 9 leave these values unread, so a field
                        // still at 0 is set to 1 here. A value of 10000 is set to 1 too.
                        if (emailWait < 1 || emailWait > 9999) emailWait = 1;
                        if (emailMax < 1 || emailMax > 9999) emailMax = 1;

                        // Closing the FileStream also releases the BinaryReader that wraps it.
                        file.Close();
                        // The window title is restored on every exit path, both on success here
                        // and after the last failed attempt.
                        Text = tempText;
                        // The finally block below still runs after this return.
                        return true;
                    }
                    catch (Exception error)
                    {
                        // Any failure in the attempt, whether opening, reading or parsing, ends up
                        // here.
                        try
                        {
                            // When the FileStream constructor itself threw, file is still null or
                            // holds the stream from the last attempt, so Close may throw; this is
                            // swallowed so the retry can go ahead.
                            file.Close();
                        }
                        catch
                        {
                        }
                        // A missing file is not retried and returns false straight away. Locked,
                        // truncated or unparsable files fall through to the sleep and are read
                        // again.
                        if (error is FileNotFoundException)
                        {
                            // The finally block still calls ProcessStop before this return takes
                            // effect.
                            return false;
                        }
                        else
                        {
                            // The sleep runs even after the last attempt, so N failing attempts
                            // cost N waits in total.
                            System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                        }
                    }
                }
                finally
                {
                    // This runs after every attempt, including the successful return, so
                    // ProcessStop is called once per attempt while ProcessStart was called only
                    // once before the loop.
                    ProcessStop();
                }
            }
            // This is reached only after every attempt has failed with an error other than a
            // missing file.
            Text = tempText;
            return false;
        }

        /// <summary>
        /// Reads SI.bin from serverDirectory. The file holds nine stored strings in this order: the
        /// local-server flag, the server, its time-out, the key, the TCP flag, the address, the
        /// port, the TCP time-out and the TCP attempts. Each failed attempt is written to the error
        /// log.
        /// </summary>
        private bool LoadCurrentServer()
        {
            // Licence type 11 always uses the local server with fixed settings and never reads the
            // server file.
            if (licenseType == 11)
            {
                // These four fields are the only ones set on this path. currentServer and the TCP
                // address, port and timings keep their earlier values.
                boolLocalServer = true;
                serverTimeOut = 20;
                userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                boolTcpClient = false;
                // ProcessStart is not called on this path, so there is no matching ProcessStop
                // either.
                return true;
            }

            ProcessStart();

            BinaryReader binaryReader;
            FileStream fileStream = null;
            int attempt = 0;

            // Up to five attempts, 500 ms apart, so about two and a half seconds of waiting before
            // giving up.
            while (attempt < 5)
            {
                try
                {
                    // The stream is opened again on each attempt and read from the start.
                    fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    binaryReader = new BinaryReader(fileStream);
                    // DeCryptBool reads anything other than "True", in any case, as false.
                    boolLocalServer = DeCryptBool(binaryReader.ReadString());

                    if (licenseType == 11)
                    {
                        boolLocalServer = true;
                    }

                    // The server name is read second, straight after the local-server flag.
                    currentServer = DeCryptString(binaryReader.ReadString());
                    // Convert.ToInt16 throws on a value that is not numeric or is outside the
                    // short range. That error is caught, logged and retried like a read error.
                    serverTimeOut = (Convert.ToInt16(DeCryptString(binaryReader.ReadString())));
                    userDefinedServerKey = DeCryptString(binaryReader.ReadString());
                    boolTcpClient = DeCryptBool(binaryReader.ReadString());
                    currentTcpIPAdress = DeCryptString(binaryReader.ReadString());
                    // Both this and the two short values below throw on text that is not a number,
                    // which sends the attempt to the retry path.
                    currentTcpPort = (Convert.ToInt32(DeCryptString(binaryReader.ReadString())));
                    serverTimeOutTcp = (Convert.ToInt16(DeCryptString(binaryReader.ReadString())));
                    // The TCP time-out must be read before the attempt count; the increment below
                    // needs both.
                    serverAttemptsTcp = (Convert.ToInt16(DeCryptString(binaryReader.ReadString())));

                    fileStream.Close();

                    // Called only after both TCP values are read, because the increment is
                    // computed from them.
                    CalculateServerTimeOutTcpIncrement();
                    return true;

                }
                catch (Exception exception)
                {
                    DateTime localtime = DateTime.Now;
                    // Every failed attempt is logged, including the missing-file case, before the
                    // check below returns.
                    SaveErrorLogEntry(localtime, exception.Message + "", "");
                    try
                    {
                        // fileStream is null if the constructor threw on the first attempt; the
                        // empty catch absorbs the resulting exception.
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    if (exception is FileNotFoundException)
                    {
                        // A missing file returns at once, without the final "could not be loaded"
                        // log entry.
                        return false;
                    }
                    // Fixed 500 ms wait; timeBetweenSaveLoad is not used here.
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                // Only reached after a failed attempt, since every successful path returns inside
                // the try.
                attempt++;
            }

            DateTime localtime2 = DateTime.Now;
            // This summary entry follows the five per-attempt entries already logged above.
            SaveErrorLogEntry(localtime2, "The server information could not be loaded" + "", "");
            return (false);
        }

        /// <summary>
        /// Reads CI.tmp from tempDirectory, which holds a single stored string, the current
        /// connection name. Returns true once the name is read, false at once if the file is
        /// missing, and false after five failed attempts.
        /// </summary>
        private bool LoadCurrentConnection()
        {
            ProcessStart();

            FileStream fileStream = null;
            int attempt = 0;
            // Up to 5 attempts are made, 500 ms apart, for reading errors such as the file being
            // locked. A missing file ends the attempts at once with false, because retrying cannot
            // help.
            while (attempt < 5)
            {
                try
                {
                    // Each attempt reopens the file, so a lock released between attempts lets the
                    // next one succeed.
                    fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // Only the first string of the file is read; any data after it is ignored.
                    currentConnectionName = DeCryptString(binaryReader.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // Unlike LoadCurrentServer, failed attempts here are not logged one by one;
                    // only the final failure below is.
                    if (exception is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(500);

                }
                finally
                {
                    // The finally block runs on every pass, including the early returns.
                    // ProcessStop is therefore called once per attempt, while ProcessStart is
                    // called only once before the loop.
                    ProcessStop();
                }
                attempt++;


            }

            DateTime dateTime = DateTime.Now;
            // Written only after all five attempts fail, not when the file is missing.
            SaveErrorLogEntry(dateTime, "The connection could not be loaded" + "", "");
            return false;
        }

        /// <summary>
        /// Reads UI.tmp from tempDirectory, which holds the user name and then the password as
        /// stored strings. Returns false at once if the file is missing, and false after five
        /// failed attempts, which are logged once.
        /// </summary>
        private bool LoadCurrentUser()
        {
            FileStream fileStream = null;
            ProcessStart();
            int num = 0;
            while (num < 5)
            {
                try
                {
                    // Each attempt opens the file again and reads it from the start.
                    fileStream = new FileStream(this.tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The name must be read before the password, because the two strings are
                    // stored one after the other in that order.
                    this.currentUserName = this.DeCryptString(binaryReader.ReadString());
                    this.currentUserPassword = this.DeCryptString(binaryReader.ReadString());
                    // Returns before num is incremented; ProcessStop still runs in the finally
                    // block.
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    // This catch must come before the general one below, because C# rejects a
                    // general catch placed ahead of a more specific one.
                    return false;
                }
                catch (Exception ex)
                {
                    // fileStream is still null if the constructor itself threw. The empty catch
                    // absorbs the NullReferenceException from Close in that case.
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    // Fixed 500 ms pause before the next of at most five attempts.
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                // Counts only failed attempts; successful and missing-file paths have already
                // returned.
                num++;
            }
            DateTime now = DateTime.Now;
            // Logged once after the fifth failure, with no details from the individual errors.
            SaveErrorLogEntry(now, "The user could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Shows a "cannot connect to the server" message in the language held in selectedLanguage.
        /// Any value other than "en", "no", "de" or "fi", including "sw" and null, gets the last
        /// branch's text.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string message;

            if (selectedLanguage == "en")
            {
                message = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no")
            {
                message = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de")
            {
                message = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                message = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                message = "Det går inte att ansluta till servern.";

            }

            // None of these texts ends in '?', so GetMessageTitle always returns the message title
            // here, never the question title.
            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// The code of the interface language, taken from the user's UI culture: "en", "no"
        /// (Norwegian Bokmål and Nynorsk too), "de" or "fi"; any other culture gives "sw", which
        /// the text branches show as Swedish.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // TwoLetterISOLanguageName gives, for example, "nb" for a Norwegian Bokmål culture,
            // which the check below maps to "no". The invariant culture gives "iv", which falls
            // through to "sw".
            string language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (language == "nb" || language == "nn")
            {
                return "no";
            }
            if (language == "en" || language == "no" || language == "de" || language == "fi")
            {
                return language;
            }
            return "sw";
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            // Returns its argument as is, so null stays null and the stored form is the same text.
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            // Returns its argument as is, which makes it the exact inverse of EnCryptString.
            return word;
        }

        /// <summary>
        /// A boolean in the stored form of EnCryptString ("True" or "False").
        /// </summary>
        private string EnCryptBool(bool value)
        {
            // bool.ToString gives "True" or "False", which DeCryptBool reads back.
            return EnCryptString(value.ToString());
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string text)
        {
            // The static string.Equals allows null. Examples: "true" gives true, while "1", "yes"
            // and null give false.
            return string.Equals(DeCryptString(text), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The wait between attempts to reach the server over TCP: the TCP time-out spread over
        /// the number of attempts.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            // Integer division of the two shorts, so the remainder is dropped: 10 over 3 gives 3.
            // Zero or a negative attempt count uses the whole TCP time-out.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// Creates the form and its controls.
        /// </summary>
        public Note()
        {
            // Only the controls are built here; settings and data are loaded later by the form's
            // event handlers.
            InitializeComponent();
        }

        /// <summary>
        /// Creates the controls that the form's code and the main window use, where NoteResizeForm places
        /// them (its base size 447 by 308): the note list on the left, the buttons on the right, the date,
        /// follow-up and note text between them; and joins each to the handlers the form holds for it.
        /// </summary>
        private void InitializeComponent()
        {
            this.dateTimePicker = new DateTimePicker();
            this.textBoxOther = new TextBox();
            this.checkBoxFollowUp = new CheckBox();
            this.dateTimePickerFollowUp = new DateTimePicker();
            this.listViewNote = new ListView();
            this.buttonSaveNew = new Button();
            this.buttonSaveChanges = new Button();
            this.buttonDelete = new Button();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.buttonClear = new Button();
            this.buttonClose = new Button();
            this.labelDate = new Label();
            this.labelOther = new Label();
            this.toolTipListView = new ToolTip();
            this.SuspendLayout();
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Location = new System.Drawing.Point(233, 135);
            this.dateTimePicker.Size = new System.Drawing.Size(186, 20);
            this.Controls.Add(this.dateTimePicker);
            this.textBoxOther.Name = "textBoxOther";
            this.textBoxOther.Multiline = true;
            this.textBoxOther.Location = new System.Drawing.Point(255, 187);
            this.textBoxOther.Size = new System.Drawing.Size(164, 42);
            this.Controls.Add(this.textBoxOther);
            this.checkBoxFollowUp.Name = "checkBoxFollowUp";
            this.checkBoxFollowUp.Location = new System.Drawing.Point(171, 163);
            this.checkBoxFollowUp.Size = new System.Drawing.Size(60, 17);
            this.Controls.Add(this.checkBoxFollowUp);
            this.dateTimePickerFollowUp.Name = "dateTimePickerFollowUp";
            this.dateTimePickerFollowUp.Location = new System.Drawing.Point(233, 161);
            this.dateTimePickerFollowUp.Size = new System.Drawing.Size(186, 20);
            this.Controls.Add(this.dateTimePickerFollowUp);
            this.listViewNote.Name = "listViewNote";
            this.listViewNote.Location = new System.Drawing.Point(12, 12);
            this.listViewNote.Size = new System.Drawing.Size(150, 239);
            this.listViewNote.View = View.Details;
            this.Controls.Add(this.listViewNote);
            this.buttonSaveNew.Name = "buttonSaveNew";
            this.buttonSaveNew.Location = new System.Drawing.Point(333, 12);
            this.buttonSaveNew.Size = new System.Drawing.Size(86, 23);
            this.Controls.Add(this.buttonSaveNew);
            this.buttonSaveChanges.Name = "buttonSaveChanges";
            this.buttonSaveChanges.Location = new System.Drawing.Point(333, 41);
            this.buttonSaveChanges.Size = new System.Drawing.Size(86, 23);
            this.Controls.Add(this.buttonSaveChanges);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Location = new System.Drawing.Point(333, 70);
            this.buttonDelete.Size = new System.Drawing.Size(86, 23);
            this.Controls.Add(this.buttonDelete);
            this.columnHeader1.Text = "";
            this.listViewNote.Columns.Add(this.columnHeader1);
            this.columnHeader2.Text = "";
            this.listViewNote.Columns.Add(this.columnHeader2);
            this.columnHeader3.Text = "";
            this.listViewNote.Columns.Add(this.columnHeader3);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Location = new System.Drawing.Point(333, 99);
            this.buttonClear.Size = new System.Drawing.Size(86, 23);
            this.Controls.Add(this.buttonClear);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Location = new System.Drawing.Point(333, 235);
            this.buttonClose.Size = new System.Drawing.Size(86, 23);
            this.Controls.Add(this.buttonClose);
            this.labelDate.Name = "labelDate";
            this.labelDate.Location = new System.Drawing.Point(168, 137);
            this.labelDate.Size = new System.Drawing.Size(62, 13);
            this.Controls.Add(this.labelDate);
            this.labelOther.Name = "labelOther";
            this.labelOther.Location = new System.Drawing.Point(168, 190);
            this.labelOther.Size = new System.Drawing.Size(84, 13);
            this.Controls.Add(this.labelOther);
            this.SizeChanged += this.Note_SizeChanged;
            this.dateTimePicker.ValueChanged += this.dateTimePicker_ValueChanged;
            this.checkBoxFollowUp.CheckedChanged += this.checkBoxFollowUp_CheckedChanged;
            this.buttonSaveNew.EnabledChanged += this.buttonSaveNew_EnabledChanged;
            this.buttonSaveChanges.EnabledChanged += this.buttonSaveChanges_EnabledChanged;
            this.buttonDelete.EnabledChanged += this.buttonDelete_EnabledChanged;
            this.Load += this.Note_Load;
            this.Activated += this.Note_Activated;
            this.FormClosing += this.Note_FormClosing;
            this.buttonSaveNew.Click += this.buttonSaveNew_Click;
            this.buttonSaveChanges.Click += this.buttonSaveChanges_Click;
            this.buttonDelete.Click += this.buttonDelete_Click;
            this.buttonClear.Click += this.buttonClear_Click;
            this.textBoxOther.TextChanged += this.textBoxOther_TextChanged;
            this.buttonClose.Click += this.buttonClose_Click;
            this.listViewNote.ItemActivate += this.listViewNote_ItemActivate;
            this.listViewNote.ColumnClick += this.listViewNote_ColumnClick;
            this.textBoxOther.Leave += this.controlBox_Leave;
            this.ClientSize = new System.Drawing.Size(431, 269);
            this.Name = "Note";
            this.Text = "Note";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            // Example: with useAdvancedFileSettings false, or with an empty fileNameFileUsers, the
            // result is serverDirectory followed by "Users.bin".
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // The name is passed through EnCryptString so that it matches the stored form. The
            // result holds the stored values in order, or null when no connection matches.
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            // Reached only on a match, so a failed lookup leaves the earlier databaseConnection2
            // in place.
            databaseConnection2 = new DatabaseConnections();
            // Six values are used, in this order: name, file name, data source, integrated
            // security, user instance and connect time-out.
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            // There is no catch here, so a time-out that is not a short number throws out of this
            // method.
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
            return true;
        }

        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            // Both the name and the password are passed in stored form. A null result means no
            // user has that pair.
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            // The shared index i advances once for every value read, whether through next, access
            // or values[i++].
            int i = 0;
            // Each call reads the next stored value in order. Moving or reordering the assignments
            // below therefore shifts every later field.
            Func<string> next = () => DeCryptString(values[i++]);
            // Reads one value as a short and turns it into a UserAccess through
            // ConvertToUserAccess; text that is not a number throws.
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            // The first five values are the user name, the full name, the password, the password
            // criteria and the admin flag.
            user.UserName = next(); user.FullName = next(); user.Password = next();
            // Admin is read through values[i++] directly, which advances i by one just as next
            // does.
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
            user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
            // Each maximum search count comes right after its area's four access values;
            // Verification, Company and Ticket have none.
            user.CustomerMaxSearchResults = Convert.ToInt32(next());
            user.TemplateRead = access(); user.TemplateSaveNew = access(); user.TemplateSaveChanges = access(); user.TemplateDelete = access();
            user.OrderRead = access(); user.OrderSaveNew = access(); user.OrderSaveChanges = access(); user.OrderDelete = access();
            user.OrderMaxSearchResults = Convert.ToInt32(next());
            user.BillRead = access(); user.BillSaveNew = access(); user.BillSaveChanges = access(); user.BillDelete = access();
            user.BillMaxSearchResults = Convert.ToInt32(next());
            user.PaymentRead = access(); user.PaymentSaveNew = access(); user.PaymentSaveChanges = access(); user.PaymentDelete = access();
            user.PaymentMaxSearchResults = Convert.ToInt32(next());
            // Verification, Company and Ticket hold four access values each, with no count after
            // them.
            user.VerificationRead = access(); user.VerificationSaveNew = access(); user.VerificationSaveChanges = access(); user.VerificationDelete = access();
            user.CompanyRead = access(); user.CompanySaveNew = access(); user.CompanySaveChanges = access(); user.CompanyDelete = access();
            user.TicketRead = access(); user.TicketSaveNew = access(); user.TicketSaveChanges = access(); user.TicketDelete = access();
            // The last three flags close the record. In all, 44 values are read, at indices 0 to
            // 43; a shorter array throws IndexOutOfRangeException.
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            // The user object is fully built before it is assigned, so a read that throws midway
            // leaves loggedInUser unchanged.
            loggedInUser = user;
            // Called on every successful login, not only for administrators; the admin check is
            // left to that method.
            EnsureFullRightsForAdmin();
            return true;
        }
    }
}
