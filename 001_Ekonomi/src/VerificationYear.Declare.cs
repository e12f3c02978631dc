/*
 * Holds the state of the financial-year window: its designer controls, the dialog for a year's
 * dates, and many program settings kept in fields. LoadSettings fills most of the settings fields
 * from a versioned settings file. LoadCurrentUser, LoadCurrentServer and LoadCurrentConnection
 * read the small user, server and connection files; they retry on read errors and give up at once
 * when the file does not exist. GetDatabaseFromServer and LoadUserSettings then look up a
 * connection and a user's rights in the server's users file. They search with EnCryptString and
 * read the values back with DeCryptString. Helpers format prices, SQL dates and message titles,
 * and choose the interface language that the message texts branch on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class VerificationYear
    {
        /// <summary>
        /// The window Form1 keeps for the financial years; it makes its own date dialog, which
        /// Form1 reaches through VerificationYearDateForm.
        /// </summary>
        public VerificationYear()
        {
            // The designer's controls are created first, so that anything set up after this line
            // can use them.
            InitializeComponent();
            // timerWait is readonly, so it can only be assigned here or in its declaration.
            timerWait = new System.Windows.Forms.Timer();
            // The dialog is built once with the form and reused, so Form1 reaches the same
            // instance each time.
            VerificationYearDateForm = new VerificationYearDate();
        }

        /// <summary>
        /// The dialog that asks for a year's first and last date.
        /// </summary>
        public VerificationYearDate VerificationYearDateForm;

        /// <summary>
        /// The ID of the year shown in the fields; "" when none is chosen.
        /// </summary>
        private string currentVerificationYear = "";

        private System.Windows.Forms.GroupBox groupBoxYear;

        /// <summary>
        /// Dispose's first step: the components the designer made.
        /// </summary>
        private void DisposeComponents()
        {
            // The null check covers a form whose components container was never created.
            if (components != null)
            {
                components.Dispose();
            }
        }

            public ToolTip toolTipListView;
        public string mainDirectory;
        public bool boolLoadFinished;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public short showToolTipListView;
        private string selectedLanguage;
        private string strStandard_Message;
        private short maxSaveAttempts;
        private string binDirectory;
        private short timeBetweenSaveLoad;
        private Color colorChangedText;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string formDirectory;
        private string tempDirectory;
        private string serverDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private short maxLoadAttempts;
        private Color colorSavedText;
        private Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string strHistorySqlQuery;
        private short connectionAttempt;
        private short maxConnectionAttempt;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
        private string strDecimal;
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
        private string sqlOrderResults;
        private string emailSmptServer;
        private string emailPort;
        private string emailPickupDirectoryLocation;
        private string emailFileName;
        private string emailUsername;
        private string emailPassword;
        private string cultureName;
        private string noteFileFolder;
        private string customerFileFolder;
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
        private string strStandard_Yes;
        private string strStandard_No;
        private string strStandard_UnknownFormat;
        private string strStandard_ErrorMessage;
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
        private string strStandard_TextDocument;
        private string strStandard_PrintedFile;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_CreatedFiles;
        private string strStandard_None;
        /// <summary>
        /// The main database tables known to this form; nothing in this file fills the array.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;
        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // TrimEnd lets a trailing space or line break follow the question mark, so "Delete the
            // year? " still gets the request title. A null message gets the plain message title.
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }
        /// <summary>
        /// Returns the digits of the text, in order, with every other character left out.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            // Nothing matched, and null input, both give "".
            string numbers = "";
            // Null text counts as empty, so the loop then returns "" rather than throwing.
            foreach (char c in text ?? "")
            {
                // Only the ASCII digits 0 to 9 are kept, so digits from other scripts are dropped
                // with the other characters. For example, "12-34 a5" gives "12345".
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
            // Spaces are removed and commas become points, so "1 234,567" becomes "1234.567" and
            // parses as 1234.567. A price that already has both signs, such as "1.234,5", becomes
            // "1.234.5", which fails to parse.
            string text = (price ?? "").Trim().Replace(" ", "").Replace(",", ".");
            if (!double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            {
                // The caller gets back its own string unchanged, null included.
                return price;
            }
            // A null currency counts as a currency with no code: it can round to whole units but
            // never gets a suffix.
            bool isCurrency = !(currency ?? "").StartsWith("#");
            bool wholeUnits = roundTotal && isCurrency;
            // Rounding is away from zero. Traced with 1234.567: wholeUnits gives 1235, otherwise
            // 1234.57. A midpoint such as 2.5 becomes 3.
            value = Math.Round(value, wholeUnits ? 0 : 2, MidpointRounding.AwayFromZero);
            // ToString without a culture uses the current culture's decimal sign, so 1234.57
            // prints as "1234,57" under a comma culture.
            string result = value.ToString(wholeUnits ? "0" : "0.00");
            // The code is appended only for a real currency, so "1235" with "EUR" becomes "1235
            // EUR", while a code such as "#Q" is never shown.
            if (showCurrency && isCurrency && !String.IsNullOrEmpty(currency))
            {
                result += " " + currency;
            }
            return result;
        }
        /// <summary>
        /// The code of the interface language, taken from the user's UI culture: "en", "no"
        /// (Norwegian Bokmål and Nynorsk too), "de" or "fi"; any other culture gives "sw", which
        /// the text branches show as Swedish.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // Only the two-letter ISO name is checked, so every regional variant of a language
            // maps the same way.
            string language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // Norwegian Bokmål and Nynorsk report their own ISO codes, so they are folded into
            // "no" before the list check below.
            if (language == "nb" || language == "nn")
            {
                return "no";
            }
            if (language == "en" || language == "no" || language == "de" || language == "fi")
            {
                return language;
            }
            // Swedish reports "sv" and reaches this line, as does every culture not listed above.
            return "sw";
        }
        /// <summary>
        /// When ocrUse is true, the OCR settings below apply. LoadSettings sets this group only
        /// from settings files of version 14 or lower.
        /// </summary>
        private bool ocrUse;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maximumOcrNumber;
        /// <summary>
        /// Set while the form is open; nothing in this file changes it.
        /// </summary>
        private bool formOpen;
        /// <summary>
        /// The currency table. LoadSettings rebuilds it from the settings file only for version 13
        /// or lower.
        /// </summary>
        public Currencies[] currency;
        private Action currentAction;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        public readonly System.Random randNum = new System.Random();    // kan användas um program passa på att byta lösenord i settings
        /// <summary>
        /// Created in the constructor; nothing in this file starts it.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait;
        /// <summary>
        /// The minimum numbers are long fields, but LoadSettings reads them with Convert.ToInt32,
        /// so the file can only supply values within int range.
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
        private long minimumBillNumber;
        private int increamentBillNumber;
        private long minimumCreditBillNumber;
        private int increamentCreditBillNumber;
        /// <summary>
        /// Reminder settings, read with the numbering group in LoadSettings from files of version
        /// 14 or lower.
        /// </summary>
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;
        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;
        private bool boolUnmarkNewAuto;
        /// <summary>
        /// Works together with intUnmarkNewDays, which is read right after it in LoadSettings.
        /// </summary>
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        public int noteFileOption;
        public int customerFileOption;
        /// <summary>
        /// The connection that GetDatabaseFromServer builds. A failed lookup leaves the previous
        /// value in place.
        /// </summary>
        private DatabaseConnections databaseConnection2;
        /// <summary>
        /// LoadSettings replaces this with exactly five price groups when the file is version 14 or
        /// lower.
        /// </summary>
        private PriceGroup[] priceGroup;
        private void NoConnectionToServerMessage()
        {
            string message;
            // Any selectedLanguage other than the four tested here, null included, falls through
            // to the last text.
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
            // None of these texts end in '?', so GetMessageTitle always gives the plain message
            // title here.
            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Reads EEset.bin from binDirectory into the settings fields and returns true after a full
        /// read. The file is a sequence of length-prefixed strings read by BinaryReader.ReadString.
        /// Each read consumes the next string, so the order of reads below is the file layout.
        /// Reading one string too many or too few shifts every later value and usually makes a
        /// conversion throw. The version number in the header decides which groups are present.
        /// </summary>
        private bool LoadSettings() {
            // Hämtar information om IP-adress
            localIpAddress = GetInformationIpAddress();

            // Läser senaste inställningsfil.
            BinaryReader stream;
            int version = 0;
            // The window title is kept here so it can be put back once loading ends.
            string strText = Text;
            ProcessStart();
            FileStream file = null;
            // Each pass is one full attempt from the start of the file. If maxLoadAttempts is 0 or
            // less, no attempt is made and the method returns false.
            for (int i = 0; i < maxLoadAttempts; i++) {
                try {
                    // Opened read-only. An IOException here, such as a sharing lock held by
                    // another writer, goes to the catch and is retried after the pause.
                    file = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    stream = new BinaryReader(file);
                    string text = stream.ReadString();
                    // The version is reset on each attempt, so a header with an unexpected length
                    // is read as version 0.
                    version = 0;
                    // Kollar vilken version
                    if (text.Length == 9) {
                        version = Convert.ToInt16(text[8].ToString());
                    } else if (text.Length == 10) {
                        version = Convert.ToInt16(text.Substring(8, 2));
                    }

                    // Files up to version 14 begin with the names of exactly five price groups.
                    // The count is fixed here and is not read from the file.
                    if (version <= 14) {
                        try { priceGroup = null; } catch (Exception) { }
                        // A new array replaces the old one, so groups from an earlier load do not
                        // survive.
                        priceGroup = new PriceGroup[5];
                        for (int ii = 0; ii < priceGroup.Length; ii++) {
                            priceGroup[ii] = new PriceGroup();
                            priceGroup[ii].Name = stream.ReadString();
                        }
                    }

                    // Convert.ToInt16 throws OverflowException above 32767. A negative count makes
                    // the array allocation below throw; both cases lead to a retry.
                    short numberOfSizes = Convert.ToInt16(stream.ReadString());
                    // Commas are turned into points and parsed with the invariant culture, so
                    // "37,8" and "37.8" both give 37.8 under any user culture.
                    floatPixelPerCm = Convert.ToSingle(stream.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
                    // Dokumentstorlekar
                    try { documentSize = null; } catch (Exception) { }
                    // Every entry is created before the loop below fills it, so a short file still
                    // leaves non-null entries behind for the sizes already read.
                    documentSize = new DocumentSize[numberOfSizes];
                    for (int ii = 0; ii < documentSize.Length; ii++) {
                        documentSize[ii] = new DocumentSize();
                    }
                    // Each size is stored as width, height and name, in that order.
                    for (int i2 = 0; i2 < numberOfSizes; i2++) {
                        documentSize[i2].X = Convert.ToSingle(stream.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
                        documentSize[i2].Y = Convert.ToSingle(stream.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
                        documentSize[i2].Name = stream.ReadString();
                        // Width and height are clamped to 1..99: 120 is stored as 99 and 0.5 as 1.
                        if (documentSize[i2].X > 99) {
                            documentSize[i2].X = 99;
                        }
                        if (documentSize[i2].X < 1) {
                            documentSize[i2].X = 1;
                        }
                        if (documentSize[i2].Y > 99) {
                            documentSize[i2].Y = 99;
                        }
                        if (documentSize[i2].Y < 1) {
                            documentSize[i2].Y = 1;
                        }
                    }

                    // Terms, units, VATs, countries and titles each start with their own count,
                    // followed by their entries.
                    if (version <= 14) {
                        short numberOfTerms = Convert.ToInt16(stream.ReadString());
                        try { term = null; } catch (Exception) { }
                        term = new Terms[numberOfTerms];
                        for (int ii = 0; ii < term.Length; ii++) {
                            term[ii] = new Terms();
                        }
                        for (int i3 = 0; i3 < numberOfTerms; i3++) {
                            term[i3].Name = stream.ReadString();
                            // Days are parsed as a short with Convert.ToInt16, so a fractional
                            // value such as "30.5" throws and the attempt is retried.
                            term[i3].Days = Convert.ToInt16(stream.ReadString());
                        }

                        if (version <= 14) {
                            short units = Convert.ToInt16(stream.ReadString());
                            try { unit = null; } catch (Exception) { }
                            unit = new Units[units];
                            for (int ii = 0; ii < unit.Length; ii++) {
                                unit[ii] = new Units();
                            }
                            for (int i9 = 0; i9 < units; i9++) {
                                unit[i9].Name = stream.ReadString();
                                unit[i9].Abbreviation = stream.ReadString();
                            }
                        }
                    }

                    // Currencies are stored only in files up to version 13. Later files keep
                    // whatever the currency table already holds.
                    if (version <= 13) {
                        // Valuta
                        short numberOfCurr = Convert.ToInt16(stream.ReadString());
                        try { currency = null; } catch (Exception) { }
                        currency = new Currencies[numberOfCurr];
                        for (int ii = 0; ii < currency.Length; ii++) {
                            currency[ii] = new Currencies();
                        }
                        for (int i3 = 0; i3 < numberOfCurr; i3++) {
                            currency[i3].International = stream.ReadString();
                            currency[i3].Name = stream.ReadString();
                            currency[i3].Abbreviation = stream.ReadString();
                            // Flags are parsed with Convert.ToBoolean, which accepts only "True"
                            // or "False" in any case. "1" throws and forces a retry.
                            currency[i3].Suffix = Convert.ToBoolean(stream.ReadString());
                            currency[i3].Decimals = Convert.ToInt16(stream.ReadString());
                            currency[i3].Round = Convert.ToDouble(stream.ReadString());
                            currency[i3].Divider = Convert.ToBoolean(stream.ReadString());
                            currency[i3].StringDivider = stream.ReadString();
                            currency[i3].UseInternational = Convert.ToBoolean(stream.ReadString());
                            currency[i3].UseAbbreviation = Convert.ToBoolean(stream.ReadString());
                            currency[i3].Ignore = Convert.ToDouble(stream.ReadString());
                            currency[i3].Redebit = Convert.ToDouble(stream.ReadString());
                            // Rounding direction exists only from version 10, and the Default flag
                            // only from version 11. Both are therefore read only for versions 10
                            // to 13.
                            if (version >= 10) {
                                currency[i3].RoundUp = Convert.ToBoolean(stream.ReadString());
                                currency[i3].RoundDown = Convert.ToBoolean(stream.ReadString());
                            }
                            if (version >= 11) {
                                currency[i3].Default = Convert.ToBoolean(stream.ReadString());
                            }
                        }
                    }

                    if (version <= 14) {
                        // Momssatser
                        short numberOfVats = Convert.ToInt16(stream.ReadString());
                        try { vat = null; } catch (Exception) { }
                        vat = new Vats[numberOfVats];
                        for (int ii = 0; ii < vat.Length; ii++) {
                            vat[ii] = new Vats();
                        }
                        for (int i3 = 0; i3 < numberOfVats; i3++) {
                            vat[i3].Name = stream.ReadString();
                            // The percentage is parsed with the current culture, unlike the sizes
                            // above, which first turn commas into points.
                            vat[i3].Percentage = Convert.ToSingle(stream.ReadString());
                        }

                        if (version <= 14) {
                            // Read as pairs of country name and currency string.
                            short numberOfFeeTexts = Convert.ToInt16(stream.ReadString());
                            try { country = null; } catch (Exception) { }
                            country = new Countries[numberOfFeeTexts];
                            for (int ii = 0; ii < country.Length; ii++) {
                                country[ii] = new Countries();
                            }
                            for (int i3 = 0; i3 < numberOfFeeTexts; i3++) {
                                country[i3].Name = stream.ReadString();
                                country[i3].Currency = stream.ReadString();
                            }

                            if (version <= 14) {
                                short numberOfTitles = Convert.ToInt16(stream.ReadString());
                                try { title = null; } catch (Exception) { }
                                title = new Titles[numberOfTitles];
                                for (int ii = 0; ii < title.Length; ii++) {
                                    title[ii] = new Titles();
                                }
                                for (int i3 = 0; i3 < numberOfTitles; i3++) {
                                    title[i3].Name = stream.ReadString();
                                }
                            }
                        }
                    }

                    // Betalare
                    boolMessageValidate = Convert.ToBoolean(stream.ReadString());
                    boolMessageDelete = Convert.ToBoolean(stream.ReadString());
                    boolMessageHelp = Convert.ToBoolean(stream.ReadString());
                    searchMaxResults = Convert.ToInt16(stream.ReadString());

                    // Nummer & OCR
                    if (version <= 14) {
                        // A value outside int range throws OverflowException, and the attempt is
                        // retried.
                        minimumOrderNumber = Convert.ToInt32(stream.ReadString());
                        separateOrderNumber = Convert.ToBoolean(stream.ReadString());
                        increamentOrderNumber = Convert.ToInt32(stream.ReadString());
                        minimumTicketNumber = Convert.ToInt32(stream.ReadString());
                        increamentTicketNumber = Convert.ToInt32(stream.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(stream.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(stream.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(stream.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(stream.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(stream.ReadString());
                        minimumBillNumber = Convert.ToInt32(stream.ReadString());
                        increamentBillNumber = Convert.ToInt32(stream.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(stream.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(stream.ReadString());
                        minimumFeeNumber = Convert.ToInt32(stream.ReadString());
                        increamentFeeNumber = Convert.ToInt32(stream.ReadString());
                        ocrUse = Convert.ToBoolean(stream.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(stream.ReadString());
                        ocrBillNumber = Convert.ToBoolean(stream.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(stream.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(stream.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(stream.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(stream.ReadString());
                        maximumOcrNumber = Convert.ToInt16(stream.ReadString());
                        minimumOcrNumber = Convert.ToInt16(stream.ReadString());
                        // Read as raw text. The minimum and maximum OCR lengths above are taken as
                        // they are, with no range check.
                        fillOcrNumber = stream.ReadString();
                        // Påminnelser & Rekvisitions
                        maxBillRemind = Convert.ToInt16(stream.ReadString());
                        feeBillRemind = Convert.ToInt16(stream.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(stream.ReadString());
                        boolRebillRees = Convert.ToBoolean(stream.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(stream.ReadString());
                        strUpdateFeeDescription = stream.ReadString();
                        // Rabatt
                        short numberOfDiscounts = Convert.ToInt16(stream.ReadString());
                        try { standardDiscount = null; } catch (Exception) { }
                        standardDiscount = new StandardDiscounts[numberOfDiscounts];
                        for (int ii = 0; ii < standardDiscount.Length; ii++) {
                            standardDiscount[ii] = new StandardDiscounts();
                        }
                        for (int i2 = 0; i2 < numberOfDiscounts; i2++) {
                            standardDiscount[i2].Percent = Convert.ToSingle(stream.ReadString());
                        }
                    }

                    // Spara Faktura mm
                    saveFileAuto = Convert.ToBoolean(stream.ReadString());
                    saveFileResolution = Convert.ToInt16(stream.ReadString());
                    saveFileBit = Convert.ToInt16(stream.ReadString());
                    saveFileFormat = stream.ReadString();
                    saveFileTransparent = Convert.ToBoolean(stream.ReadString());
                    saveFileNameBill = stream.ReadString();
                    saveFileNameBillRemind = stream.ReadString();
                    saveFileNameCreditBill = stream.ReadString();
                    saveFilePathBill = stream.ReadString();
                    saveFilePathBillRemind = stream.ReadString();
                    saveFilePathCreditBill = stream.ReadString();
                    // Document file names and paths were added in version 2: the three names come
                    // first, then the three paths.
                    if (version >= 2) {
                        saveFileNameDocumentCustomer = stream.ReadString();
                        saveFileNameDocumentAgreement = stream.ReadString();
                        saveFileNameDocumentCancel = stream.ReadString();
                        saveFilePathDocumentCustomer = stream.ReadString();
                        saveFilePathDocumentAgreement = stream.ReadString();
                        saveFilePathDocumentCancel = stream.ReadString();
                    }
                    // Twelve date flags from version 3 on: six print-date flags, then six
                    // document-date flags, in the same document order.
                    if (version >= 3) {
                        saveFileBillPrintDate = Convert.ToBoolean(stream.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(stream.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(stream.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(stream.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(stream.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(stream.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(stream.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(stream.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(stream.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(stream.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(stream.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(stream.ReadString());
                    }
                    // Offer settings are present only from version 13.
                    if (version >= 13) {
                        saveFileNameOffer = stream.ReadString();
                        saveFilePathOffer = stream.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(stream.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(stream.ReadString());
                    }

                    // Avancerad Sökning, Okläggor & Optimera rutinerna.
                    boolOptimizePerformance = Convert.ToBoolean(stream.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(stream.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(stream.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(stream.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(stream.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(stream.ReadString());
                    if (version >= 4) {
                        boolIncludeAllSubstrings = Convert.ToBoolean(stream.ReadString());
                    }

                    // Utseende & Sök historik
                    maxDropDown = Convert.ToInt16(stream.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(stream.ReadString());
                    customerSearchHistory = Convert.ToInt16(stream.ReadString());

                    // Automatiska Treideringsavtal
                    if (version >= 3) {
                        boolInsertDocumentAgreement = Convert.ToBoolean(stream.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(stream.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(stream.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(stream.ReadString());
                    }
                    // PDF info
                    if (version >= 4) {
                        pdfTitle = stream.ReadString();
                        pdfAuthor = stream.ReadString();
                        pdfSubject = stream.ReadString();
                        pdfKeywords = stream.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(stream.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(stream.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(stream.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(stream.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(stream.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(stream.ReadString());
                        pdfUserPassword = stream.ReadString();
                        pdfOwnerPassword = stream.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(stream.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(stream.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(stream.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(stream.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(stream.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(stream.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(stream.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(stream.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(stream.ReadString());
                    }
                    if (version >= 6) {
                        // Only "ASC", "DESC" or "" is kept. Any other text becomes "", so after a
                        // version 6 or later load sqlOrderResults holds one of those three values.
                        string strTemp = stream.ReadString();
                        sqlOrderResults = strTemp;
                        if (strTemp != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") {
                            sqlOrderResults = "";
                        }
                    }
                    // E-Post
                    if (version >= 7) {
                        // From version 7: SMTP server, port as text, time-out, pickup directory,
                        // the flag for that directory and a file name.
                        emailSmptServer = stream.ReadString();
                        emailPort = stream.ReadString();
                        emailTimeOut = Convert.ToInt16(stream.ReadString());
                        emailPickupDirectoryLocation = stream.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(stream.ReadString());
                        emailFileName = stream.ReadString();
                    }
                    // E-Post
                    if (version >= 9) {
                        emailWait = Convert.ToInt16(stream.ReadString());
                        emailMax = Convert.ToInt16(stream.ReadString());
                    }
                    // E-Post
                    if (version >= 16) {
                        emailPreventSleepMode = Convert.ToBoolean(stream.ReadString());
                    }
                    // E-Post
                    if (version >= 17) {
                        // The user name and password pass through DeCryptString, unlike the other
                        // e-mail values in this method.
                        emailUsername = DeCryptString(stream.ReadString());
                        emailPassword = DeCryptString(stream.ReadString());
                        emailSsl = Convert.ToBoolean(stream.ReadString());
                    }
                    // Språk & Kodsida
                    if (version >= 8) {
                        // Culture name and code page have been stored since version 8. Before
                        // that, both fields keep their earlier values.
                        cultureName = stream.ReadString();
                        encodingCodePage = Convert.ToInt32(stream.ReadString());
                    }

                    // Maximalt antal träffar i uppdateringslistan
                    if (version >= 12) {
                        // From version 12: the largest number of hits in the update list.
                        intUpdateCurrentListMax = Convert.ToInt32(stream.ReadString());
                    }

                    if (version >= 18) {
                        // Text document name, path and date flag, present from version 18.
                        saveFileNameTextDocument = stream.ReadString();
                        saveFilePathTextDocument = stream.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(stream.ReadString());
                    }

                    if (version >= 19) {
                        customerSuggestCity = Convert.ToBoolean(stream.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(stream.ReadString());
                        customerAddCities = Convert.ToBoolean(stream.ReadString());
                    } else {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    if (version >= 20) {
                        customerSuggestCountry = Convert.ToBoolean(stream.ReadString());
                    } else {
                        customerSuggestCountry = true;
                    }

                    // Kontrollerar Timeout
                    if (emailTimeOut < 1 || emailTimeOut > 9999) {
                        emailTimeOut = 1;
                    }
                    if (emailWait < 1 || emailWait > 9999) {
                        emailWait = 1;
                    }
                    if (emailMax < 1 || emailMax > 9999) {
                        emailMax = 1;
                    }
                    // The stream is closed before returning, because the BinaryReader is not in a
                    // using block.
                    file.Close();
                    Text = strText;
                    return true;
                } catch (Exception exc) {
                    // file can still be null if the open failed, so Close is wrapped in its own
                    // try.
                    try { file.Close(); } catch (Exception) { }
                    if (exc is FileNotFoundException) {
                        // A missing file is not retried: false comes back at once, so the caller
                        // can tell that no settings exist.
                        return false;
                    }
                    // Other errors wait timeBetweenSaveLoad milliseconds before the next attempt,
                    // giving a writer time to finish.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                } finally {
                    // This finally runs on every pass, including the ones that return.
                    ProcessStop();
                }
            }
            Text = strText;
            // Reached only after every attempt has failed with an error other than a missing file.
            return false;
        }
        /// <summary>
        /// Reads the user name and then the password from UI.tmp in tempDirectory, through
        /// DeCryptString. Returns true after both are read, and false when the file is missing or
        /// five attempts fail.
        /// </summary>
        private Boolean LoadCurrentUser()
        {
            ProcessStart();
            int i = 0;
            // A fixed five attempts. The next attempt starts after a 500 ms pause.
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    // The using block disposes the stream when the reads finish or throw.
                    using (fileStream = new FileStream(tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        this.currentUserName = DeCryptString(br.ReadString());
                        this.currentUserPassword = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // fileStream is null when the constructor itself threw, so the Close call
                        // is guarded.
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    if (ex is FileNotFoundException)
                    {
                        // A missing file returns false at once, without retrying or logging.
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            // Only repeated read failures are logged, never a missing file.
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The user could not be loaded", "");
            return false;
        }
        /// <summary>
        /// Loads the server settings into the connection fields and works out the TCP time-out
        /// step. Returns true after a complete read, and false when the file is missing or five
        /// attempts fail.
        /// </summary>
        private Boolean LoadCurrentServer()
        {
            // licenseType 11 never reads SI.bin. It always uses the local server with a 20-second
            // time-out, a fixed key and no TCP client. currentServer, the TCP address and the port
            // keep their earlier values, and serverTimeOutTcpIncrement is not recomputed.
            if (licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }

            ProcessStart();

            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    // SI.bin lies in serverDirectory, not tempDirectory like the user and
                    // connection files.
                    using (fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        // The read order is the file layout: local flag, server, time-out, key,
                        // TCP flag, IP address, port, TCP time-out, TCP attempts. DeCryptBool
                        // reads anything but "True" as false.
                        this.boolLocalServer = DeCryptBool(br.ReadString());

                        // MUST ensure that only the correct serial number can use the local server
                        if (licenseType == 11)
                        {
                            this.boolLocalServer = true;
                        }

                        this.currentServer = DeCryptString(br.ReadString());
                        // Convert.ToInt16 throws on text that is not a number, and the attempt is
                        // then retried.
                        this.serverTimeOut = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.userDefinedServerKey = DeCryptString(br.ReadString());

                        this.boolTcpClient = DeCryptBool(br.ReadString());
                        this.currentTcpIPAdress = DeCryptString(br.ReadString());
                        this.currentTcpPort = Convert.ToInt32(DeCryptString(br.ReadString()));
                        this.serverTimeOutTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.serverAttemptsTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        fileStream.Close();
                    }
                    // This must follow the reads, because it divides serverTimeOutTcp by
                    // serverAttemptsTcp.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception ex)
                {
                    System.DateTime ErrorDateAndTime = System.DateTime.Now;
                    // Unlike the user and connection loaders, every failed attempt is logged here
                    // with the exception message, including a missing file.
                    SaveErrorLogEntry(ErrorDateAndTime, ex.Message, "");

                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    if (ex is FileNotFoundException)
                    {
                        // Even a missing file is logged above before false is returned.
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The server information could not be loaded", "");
            return false;
        }
        /// <summary>
        /// Reads the connection name from CI.tmp in tempDirectory, using the same retry rules as
        /// LoadCurrentUser.
        /// </summary>
        private Boolean LoadCurrentConnection()
        {
            //Sets the mouse cursor to whait mode
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        // Only one string is read, and the rest of the file is ignored.
                        BinaryReader br = new BinaryReader(fileStream);
                        this.currentConnectionName = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    if (ex is FileNotFoundException)
                    {
                        // A missing file returns false at once, without retrying or logging.
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            // Logged only after all five attempts have failed.
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The connection could not be loaded", "");
            return false;
        }
        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // The boolean settings are appended through their text form, "True" or "False". A
            // value containing ';' would end its setting early.
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // With Windows authentication, no user or password is added, so Integrated Security
            // alone decides the login.
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            // The caller owns the connection and must open and dispose it.
            return new SqlConnection(connectionString);
        }
        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            // The cast unboxes the value: any other value type throws InvalidCastException, and
            // null throws NullReferenceException. The invariant culture keeps the Gregorian
            // calendar and the ':' and '-' separators, whatever the user culture.
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            // The time of day is dropped, and the invariant culture fixes the format under any
            // user culture.
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // The name is encrypted before the search, because the users file stores encrypted
            // values.
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            // A fresh object is built, so nothing from the previous connection carries over.
            databaseConnection2 = new DatabaseConnections();
            // values holds at least six items in this order: name, file name, data source,
            // integrated security, user instance, time-out. A shorter array throws
            // IndexOutOfRangeException.
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            // A time-out that is not a number, or is above 32767, throws here, after
            // databaseConnection2 has already been replaced.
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
            // Both the name and the password are encrypted before the search, so the comparison is
            // made on the stored form.
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            // Every value is read in sequence through i, so each statement below consumes the next
            // item. Moving a statement shifts every right that follows it.
            int i = 0;
            // The lambda captures i itself, not a copy, so every call to next or access advances
            // the same index.
            Func<string> next = () => DeCryptString(values[i++]);
            // Each right is stored as a number that ConvertToUserAccess turns into a UserAccess.
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            // Admin is read as a flag, not through next, but it still advances i.
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
            // Each area reads four rights in the same order: read, save new, save changes, delete.
            user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
            user.CustomerMaxSearchResults = Convert.ToInt32(next());
            user.TemplateRead = access(); user.TemplateSaveNew = access(); user.TemplateSaveChanges = access(); user.TemplateDelete = access();
            user.OrderRead = access(); user.OrderSaveNew = access(); user.OrderSaveChanges = access(); user.OrderDelete = access();
            // Maximum search results exist only for customers, orders, bills and payments.
            // Verifications, companies and tickets have rights only.
            user.OrderMaxSearchResults = Convert.ToInt32(next());
            user.BillRead = access(); user.BillSaveNew = access(); user.BillSaveChanges = access(); user.BillDelete = access();
            user.BillMaxSearchResults = Convert.ToInt32(next());
            user.PaymentRead = access(); user.PaymentSaveNew = access(); user.PaymentSaveChanges = access(); user.PaymentDelete = access();
            user.PaymentMaxSearchResults = Convert.ToInt32(next());
            user.VerificationRead = access(); user.VerificationSaveNew = access(); user.VerificationSaveChanges = access(); user.VerificationDelete = access();
            user.CompanyRead = access(); user.CompanySaveNew = access(); user.CompanySaveChanges = access(); user.CompanyDelete = access();
            user.TicketRead = access(); user.TicketSaveNew = access(); user.TicketSaveChanges = access(); user.TicketDelete = access();
            // The last three flags bring the total to 44 values. A shorter array throws
            // IndexOutOfRangeException, and loggedInUser is then left unchanged.
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            // loggedInUser is set before EnsureFullRightsForAdmin runs, so that call sees the new
            // user.
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }
        /// <summary>
        /// Set only by LoadUserSettings, and only after a full read succeeds.
        /// </summary>
        Users2 loggedInUser;
        public ListView listView;
        public Button buttonClose;
        /// <summary>
        /// The sort state of listView: direction and column index.
        /// </summary>
        private bool currentSortAscending;
        private short currentColumn;
        public ComboBox comboBoxCurrency;
        private System.Windows.Forms.Button buttonDelete;
        private Label labelCurrency;
        private Button buttonAdd;
        public System.Windows.Forms.ComboBox comboBoxCompany;
        private System.Windows.Forms.Label labelCompany;

        /// <summary>
        /// The value 11 makes LoadCurrentServer skip SI.bin entirely.
        /// </summary>
        public short licenseType;
        private short serverTimeOut;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        /// <summary>
        /// Read as a float in LoadSettings, with a comma turned into a point first.
        /// </summary>
        private float floatPixelPerCm;
        private bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;
        private short searchMaxResults;
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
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
        private bool saveFileOfferPrintDate;
        private bool saveFileBillDocumentDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileCreditBillDocumentDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentAgreementDocumentDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileOfferDocumentDate;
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
        private bool boolOptimizePerformance;
        private short maxDropDown;
        private bool fillCustomerComboBoxes;
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;
        private bool boolIncludeAllSubstrings;
        public int customerSearchHistory;
        /// <summary>
        /// After LoadSettings succeeds, this field and the next two e-mail counters always lie in
        /// 1..9999.
        /// </summary>
        private short emailTimeOut;
        private bool emailSpecifiedPickupDirectory;
        private short emailWait;
        private short emailMax;
        private bool emailPreventSleepMode;
        private bool emailSsl;
        /// <summary>
        /// A code page number, read from settings files of version 8 or later.
        /// </summary>
        public int encodingCodePage;
        public int intUpdateCurrentListMax;
        public bool saveFileDateTextDocument;
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;
        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            // GetDatabaseFromServer and LoadUserSettings search with this function and read back
            // with DeCryptString, so the two must stay exact inverses.
            return word;
        }
        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            // The word comes back unchanged, null included.
            return word;
        }
        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            // Read as true: "True", "true" and "TRUE". Read as false: "False", "", "1" and null.
            // string.Equals accepts null without throwing.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            // Integer division: 30 with 3 attempts gives 10, and 10 with 3 attempts gives 3. With
            // zero or negative attempts the whole time-out is used, which also avoids dividing by
            // zero.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }
        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            // An empty or null fileNameFileUsers falls back to Users.bin even when advanced file
            // settings are on.
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }
        /// <summary>
        /// After a successful LoadSettings, every entry's X and Y lie in 1..99.
        /// </summary>
        private DocumentSize[] documentSize;
        /// <summary>
        /// VAT rates, rebuilt by LoadSettings only for files of version 14 or lower.
        /// </summary>
        private Vats[] vat;
        private Units[] unit;
        private Terms[] term;
        private Countries[] country;
        private Titles[] title;
        /// <summary>
        /// One percentage per entry, read from files of version 14 or lower.
        /// </summary>
        private StandardDiscounts[] standardDiscount;

        /// <summary>
        /// Set by CalculateServerTimeOutTcpIncrement after each successful read of SI.bin.
        /// </summary>
        private int serverTimeOutTcpIncrement;
}
}
