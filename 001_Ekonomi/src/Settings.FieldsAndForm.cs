/*
 * Holds the state behind the program's settings dialog and the helpers its other pieces call. That
 * state covers the setting values, the texts for the selected language and the dialog's controls,
 * and the helpers turn text into prices, decimals and digits. The constructor builds the controls
 * and a single PDF security dialog, and Settings_Load then fills the culture, encoding and
 * Yes/No/Ask lists from the machine and selectedLanguage. A close by the user only hides the form,
 * so the instance, its fields and its PDF dialog outlive each showing, and SettingsClose must hide
 * both. GetOSInformation gathers operating system details through one WMI query per property, and
 * GetWin32Information runs each query.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Data.SqlClient;
using System.Globalization;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Members that the other pieces of Settings use: fields and nested classes as the other forms
    /// declare them, and the helpers the pieces call.
    /// </summary>
    public partial class Settings : Form
    {
        /// <summary>
        /// Array fields such as these start as null, not empty, until code assigns them. A loop
        /// over one before it is filled throws a NullReferenceException instead of doing nothing.
        /// </summary>
        private Units[] unit;
        public Currencies[] currency;
        private Vats[] vat;
        private Countries[] country;
        private Titles[] title;
        private bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;
        /// <summary>
        /// Counts kept as short hold at most 32767. A larger int value needs a cast to be stored
        /// here and wraps to a negative number when cast unchecked.
        /// </summary>
        private short searchMaxResults;
        /// <summary>
        /// The minimums are long and the increaments are int. Adding an increament to a minimum is
        /// therefore done in long arithmetic, and an int step never overflows it on its own.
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
        private long minimumBillNumber;
        private int increamentBillNumber;
        private long minimumCreditBillNumber;
        private int increamentCreditBillNumber;
        private long minimumFeeNumber;
        private int increamentFeeNumber;
        private bool ocrUse;
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short maximumOcrNumber;
        private string localIpAddress;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;
        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;
        private StandardDiscounts[] standardDiscount;
        private bool saveFileAuto;
        private short saveFileResolution;
        private short saveFileBit;
        private string saveFileFormat;
        private bool saveFileTransparent;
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
        private string saveFileNameOffer;
        private string saveFilePathOffer;
        private bool saveFileOfferPrintDate;
        private bool saveFileOfferDocumentDate;
        private bool boolOptimizePerformance;
        private short maxLoadAttempts;
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        private bool boolIncludeAllSubstrings;
        private short maxDropDown;
        private bool fillCustomerComboBoxes;
        /// <summary>
        /// Public fields such as this one can be read and set directly by other forms, with no
        /// check of the value on the way in.
        /// </summary>
        public int customerSearchHistory;
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;
        private string pdfTitle;
        private string pdfAuthor;
        private string pdfSubject;
        private string pdfKeywords;
        private bool pdfSecurityBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityDocumentCustomer;
        private bool pdfSecurityDocumentCancel;
        private string pdfUserPassword;
        private string pdfOwnerPassword;
        private bool pdfEncrypted40Bit;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitExtractContent;
        private bool pdfPermitFormsFill;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitPrint;
        private string sqlOrderResults;
        private string binDirectory;
        private string emailSmptServer;
        private string emailPort;
        private short emailTimeOut;
        private string emailPickupDirectoryLocation;
        private bool emailSpecifiedPickupDirectory;
        private string emailFileName;
        private short emailWait;
        private short emailMax;
        private bool emailPreventSleepMode;
        private string emailUsername;
        private string emailPassword;
        private bool emailSsl;
        private string cultureName;
        /// <summary>
        /// A code page as an int: the same number that EncodingInfo.CodePage holds and that starts
        /// each comboBoxEncoding item.
        /// </summary>
        public int encodingCodePage;
        public int intUpdateCurrentListMax;
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;
        public bool customerSuggestCity;
        public bool customerAddCitiesCapital;
        public bool customerAddCities;
        public bool customerSuggestCountry;
        private short timeBetweenSaveLoad;
        private short maxSaveAttempts;
        private DocumentSize[] documentSize;
        private float floatPixelPerCm;
        private PriceGroup[] priceGroup;
        private Terms[] term;
        public string strDecimal;
        public string selectedLanguage;
        public string noteFileFolder;
        public string customerFileFolder;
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
        private string strStandard_Message;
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
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        public string mainDirectory;
        private string formDirectory;
        private string tempDirectory;
        private string serverDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private MainDatabaseTables[] mainDatabaseTable;
        private string templateDirectory;
        private string webDirectory;
        /// <summary>
        /// Color is a struct, so these fields start as Color.Empty until a value is assigned, not
        /// as null.
        /// </summary>
        public Color colorChangedText;
        public Color colorSavedText;
        public Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private ToolTip toolTipListView;
        private string strHistorySqlQuery;
        /// <summary>
        /// Public shorts, so other forms can count attempts here directly. Like every short, they
        /// stop at 32767.
        /// </summary>
        public short connectionAttempt;
        public short maxConnectionAttempt;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        /// <summary>
        /// Holds the three strYesNoAsk entries in order, so index 0 is Yes, 1 is No and 2 is Ask in
        /// every language.
        /// </summary>
        private ComboBox comboBoxInsertDocumentAgreement;
        private CheckBox checkBoxCustomerSuggestCity;
        private CheckBox checkBoxCustomerAddCitiesCapital;
        private CheckBox checkBoxCustomerAddCities;
        private CheckBox checkBoxCustomerSuggestCountry;
        private TextBox textBoxPdfTitle;
        private TextBox textBoxPdfAuthor;
        private TextBox textBoxPdfSubject;
        private TextBox textBoxPdfKeywords;
        public bool propertyChanged;
        private CheckBox checkBoxOrderAsc;
        private CheckBox checkBoxOrderDesc;
        private MaskedTextBox maskedTextBoxPrintPixelPerCm;
        private TextBox textBoxEmailSmptServer;
        private TextBox textBoxEmailPort;
        private NumericUpDown numericUpDownEmailTimeOut;
        private TextBox textBoxEmailPickupDirectoryLocation;
        private CheckBox checkBoxEmailSpecifiedPickupDirectory;
        private TextBox textBoxEmailFileName;
        private TextBox textBoxPaperFormatName;
        private NumericUpDown numericUpDownEmailWait;
        private NumericUpDown numericUpDownEmailMax;
        private CheckBox checkBoxEmailPreventSleep;
        private TextBox textBoxEmailUsername;
        private TextBox textBoxEmailPassword;
        private CheckBox checkBoxEmailSsl;
        private TextBox textBoxPaperFormatWidthCm;
        /// <summary>
        /// Its items follow arrayCultureInfo one for one, because Settings_Load adds them in array
        /// order. SelectedIndex can therefore index that array directly, and -1 means nothing is
        /// selected.
        /// </summary>
        private ComboBox comboBoxCulture;
        private TextBox textBoxPaperFormatHeightCm;
        /// <summary>
        /// Its items follow arrayEncodingInfo one for one, in the same way comboBoxCulture follows
        /// arrayCultureInfo. An index here therefore picks the matching EncodingInfo.
        /// </summary>
        private ComboBox comboBoxEncoding;
        private NumericUpDown numericUpDownUpdateCurrentListMax;
        private TextBox textBoxTextDocumentName;
        private TextBox textBoxTextDocumentPath;
        private CheckBox checkBoxTextDocumentDate;
        private ListView listViewPaperFormat;
        private MaskedTextBox maskedTextBoxPaperFormatWidth;
        private MaskedTextBox maskedTextBoxPaperFormatHeight;
        private CheckBox checkBoxMessageValidate;
        private CheckBox checkBoxMessageDelete;
        private CheckBox checkBoxMessageHelp;
        private ComboBox comboBoxSearchMaxResults;
        private CheckBox checkBoxSaveFileAuto;
        private ComboBox comboBoxSaveFileResolution;
        private ComboBox comboBoxSaveFileBit;
        private ComboBox comboBoxSaveFileFormat;
        private CheckBox checkBoxSaveFileTransparent;
        private TextBox textBoxSaveFileNameOffer;
        private TextBox textBoxSaveFileNameBill;
        private TextBox textBoxSaveFileNameBillRemind;
        private TextBox textBoxSaveFileNameCreditBill;
        private TextBox textBoxSaveFileNameDocumentCustomer;
        private TextBox textBoxSaveFileNameDocumentAgreement;
        private TextBox textBoxSaveFileNameDocumentCancel;
        private TextBox textBoxSaveFileOffer;
        private TextBox textBoxSaveFileBill;
        private TextBox textBoxSaveFileBillRemind;
        private TextBox textBoxSaveFileCreditBill;
        private TextBox textBoxSaveFileDocumentCustomer;
        private TextBox textBoxSaveFileDocumentAgreement;
        private TextBox textBoxSaveFileDocumentCancel;
        private CheckBox checkBoxSaveFileOfferPrint;
        private CheckBox checkBoxSaveFileBillPrint;
        private CheckBox checkBoxSaveFileBillRemindPrint;
        /// <summary>
        /// Set to false by SettingsClose each time the form is hidden.
        /// </summary>
        private bool formOpen;
        private CheckBox checkBoxSaveFileCreditBillPrint;
        private CheckBox checkBoxSaveFileDocumentCustomerPrint;
        private CheckBox checkBoxSaveFileDocumentAgreementPrint;
        private CheckBox checkBoxSaveFileDocumentCancelPrint;
        private CheckBox checkBoxSaveFileOfferDocument;
        private FolderBrowserDialog folderBrowserDialog;
        private CheckBox checkBoxSaveFileBillDocument;
        private CheckBox checkBoxSaveFileBillRemindDocument;
        private CheckBox checkBoxSaveFileCreditBillDocument;
        private string currentControlText;
        private CheckBox checkBoxSaveFileDocumentCustomerDocument;
        private CheckBox checkBoxSaveFileDocumentAgreementDocument;
        private CheckBox checkBoxSaveFileDocumentCancelDocument;
        private CheckBox checkBoxOptimizePerformance;
        private CheckBox checkBoxAdvancedSearchAuto;
        private CheckBox checkBoxAdvancedSearchOpenForm;
        private CheckBox checkBoxUnmarkNewAuto;
        private CheckBox checkBoxUnmarkNewDays;
        private ComboBox comboBoxUnmarkNewDays;
        private CheckBox checkBoxSearchAllSubstrings;
        private CheckBox checkBoxFillComboBoxes;
        private NumericUpDown numericUpDownMaxDropDown;
        private NumericUpDown numericUpDownCustomerSearchHistory;
        /// <summary>
        /// Same three entries and indices as comboBoxInsertDocumentAgreement, filled from the same
        /// strYesNoAsk array.
        /// </summary>
        private ComboBox comboBoxInsertDocumentCancel;
        private CheckBox checkBoxEmailPassword;
        private Button buttonSaveFileBillRemind;
        private Button buttonSaveFileBill;
        private Label labelSaveFileCreditBill;
        private Label labelSaveFileBillRemind;
        private Label labelSaveFileBill;
        private TabPage tabPageTextDocument;
        private Button buttonTextDocumentPath;
        private Label labelTextDocumentPath;
        private Label labelTextDocumentName;
        private TabPage tabPageEmail;
        private Label labelEmailPassword;
        private Label labelEmailUsename;
        private Label labelEmailMax;
        private Label labelEmailWait;
        private Label labelEmailPort;
        private Label labelEmailFileName;
        private Button buttonEmailPickupDirectoryLocation;
        private Label labelEmailTimeOut;
        private Label labelEmailSmptServer;
        private Button buttonOK;
        private Button buttonCancel;
        private Button button1;
        private TabPage tabPageCommon;
        private Button buttonEncoding;
        private Label labelEncoding;
        private Label labelCulture;
        private TabPage tabPageSearch;
        private Label labelUpdateCurrentListMax;
        private Label labelCustomerSearchHistory;
        private Label labelComboBoxMaxDropDown;
        private GroupBox groupBoxAdvancedSearch;
        private Label labelUnmarkNewDays;
        private Label labelSearchMaxResults;
        private TabPage tabPageMessage;
        private TabPage tabPagePrint;
        private Label labelPrintPixelPerCm;
        private GroupBox groupBoxPaperFormat;
        private Label labelPaperFormatHeightCm;
        private Label labelPaperFormatWidthCm;
        private Label labelPaperFormatHeight;
        private Label labelPaperFormatWidth;
        private Label labelPaperFormatName;
        private Button buttonPaperFormatDelete;
        private Button buttonPaperFormatNew;
        private TabPage tabPageOrder;
        private Label labelInsertDocumentCancel;
        private Label labelInsertDocumentAgreement;
        private TabPage tabPageSaveFile;
        private GroupBox groupBoxPdf;
        private Button buttonPdfAdvanced;
        private Label labelPdfKeywords;
        private Label labelPdfSubject;
        private Label labelPdfAuthor;
        private Label labelPdfTitle;
        private GroupBox groupBoxSaveFileFormat;
        private Label labelSaveFileFormat;
        private Label labelSaveFileResolution;
        private Label labelSaveFileBit;
        private GroupBox groupBoxSaveFilePath;
        private Button buttonSaveFileOffer;
        private Label labelSaveFileOffer;
        private Label labelSaveFilePathSubDocument;
        private Label labelSaveFilePathSubPrint;
        private Label labelSaveFilePathSub;
        private Button buttonSaveFileDocumentCancel;
        private Button buttonSaveFileDocumentAgreement;
        private Button buttonSaveFileDocumentCustomer;
        private Label labelSaveFileDocumentCancel;
        private Label labelSaveFileNameDocumentAgreement;
        private Label labelSaveFileNameDocumentCustomer;
        private Label labelSaveFilePath;
        private Label labelSaveFileName;
        private Button buttonSaveFileCreditBill;
        /// <summary>
        /// Created by a field initializer, so it already exists before the constructor calls
        /// InitializeComponent. Like every Windows Forms timer, it raises Tick on the UI thread,
        /// and only once it is enabled.
        /// </summary>
        private System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
        private TabControl tabControlMain;
        private TextBox textBoxTemp;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public bool boolLoadFinished;
        public short licenseType;
        public short showToolTipListView;

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string text)
        {
            return text;
        }
        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string text)
        {
            return text;
        }
        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // TwoLetterISOLanguageName reduces a full culture such as fi-FI to its language alone,
            // so the region never changes which texts are chosen.
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                // Bokmål, Nynorsk and the plain Norwegian code all select the same "no" texts.
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }
        /// <summary>
        /// The title of a message box for the given text: a question gets the question title,
        /// anything else the message title, in the selected language.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // Trailing blanks are trimmed first, so "Delete the row? " counts as a question. A
            // question mark anywhere else, or a null message, gives the message title.
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            // strStandard_Message is returned as it stands, so it is null until the language texts
            // have been assigned.
            return strStandard_Message;
        }
        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            // A null text is read as empty and gives "". Only the ASCII digits pass, so
            // "556677-8899" becomes "5566778899", and digits of other scripts are dropped.
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            // Returns "" when the text holds no digit, so the result is never null.
            return digits.ToString();
        }
        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // Both ',' and '.' are turned into the current culture's decimal separator before
            // parsing. As a result, "7,125" and "7.125" read the same under any culture.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // TryParse uses the current culture, which after the replacement sees the sign as its
            // own decimal separator. Null or blank text fails to parse.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                // So "abc" or "" comes out as "0.00" rather than raising an error.
                value = 0;
            }
            // AwayFromZero rounds halves to the larger size. With roundOff, "12,5" becomes 13 and
            // "-2,5" becomes -3; without it, "7,125", which is exact in binary, becomes 7.13.
            value = Math.Round(value, roundOff ? 0 : 2, MidpointRounding.AwayFromZero);
            // The custom format always shows two decimals with the culture's separator, so a
            // rounded 13 is written 13.00 or 13,00.
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // The currency text follows after a single space, for example "13,00 EUR".
                text += " " + currency;
            }
            return text;
        }
        /// <summary>
        /// Each property is fetched by its own WMI query against Win32_OperatingSystem. A property
        /// that fails or is null becomes "" while the others still fill.
        /// </summary>
        private OSInformation GetOSInformation()
        {
            OSInformation result = new OSInformation();

            // The eight queries run one after another on the calling thread, and each is a full
            // WMI round trip, so the caller waits for all of them.
            result.Caption = GetWin32Information("Win32_OperatingSystem", "Caption");
            result.CodeSet = GetWin32Information("Win32_OperatingSystem", "CodeSet");
            result.CSDVersion = GetWin32Information("Win32_OperatingSystem", "CSDVersion");
            result.LastBootUpTime = GetWin32Information("Win32_OperatingSystem", "LastBootUpTime");
            result.OSArchitecture = GetWin32Information("Win32_OperatingSystem", "OSArchitecture");
            result.Version = GetWin32Information("Win32_OperatingSystem", "Version");
            result.SystemDirectory = GetWin32Information("Win32_OperatingSystem", "SystemDirectory");
            result.WindowsDirectory = GetWin32Information("Win32_OperatingSystem", "WindowsDirectory");

            // Crop result.LastBootUpTime if it's too long string
            if (result.LastBootUpTime.Length > 14)
            {
                // Cropped in the same way as InstallDate, to the 14 characters that hold
                // yyyymmddHHMMSS.
                result.LastBootUpTime = result.LastBootUpTime.Substring(0, 14);
            }
            
            return result;
        }
    
        /// <summary>
        /// Returns the value of the first property of the first instance as a string. If there are
        /// several instances, such as several video controllers, only the first is used. Returns ""
        /// when there is no instance, when the value is null (ToString throws and the exception is
        /// caught), or when the query fails.
        /// </summary>
        private string GetWin32Information(string Win32Class, string Instance)
        {
            // The query names just the one property, as in "SELECT Caption FROM
            // Win32_OperatingSystem". The using block disposes the searcher even when a value is
            // returned from inside the loops.
            using (ManagementObjectSearcher win32InformationSearcher =
                new ManagementObjectSearcher("SELECT " +
                                                Instance + " FROM " + Win32Class))
            {
                try
                {
                    // Get runs the query. An unknown class or property raises a
                    // ManagementException here or during enumeration; both happen inside the try,
                    // so they end in "".
                    foreach (ManagementObject win32information in win32InformationSearcher.Get())
                    {
                        // Because the SELECT lists one property, the instance's Properties
                        // collection holds only that one. The first property is therefore the one
                        // asked for.
                        foreach (PropertyData data in win32information.Properties)
                        {
                            // Returning here ends both loops at the first instance's value.
                            return data.Value.ToString();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return "";
        }
    
        /// <summary>
        /// Created once in the constructor and kept for as long as this form is only hidden.
        /// SettingsClose hides it along with the form, and DisposeManagedResources disposes it.
        /// </summary>
        public SettingsPdf SettingsPdfForm;
        private short currentDocumentSize;
        /// <summary>
        /// Starts as three nulls until Settings_Load replaces it with the Yes, No and Ask words.
        /// The order of the entries fixes the indices of both insert combo boxes.
        /// </summary>
        private string[] strYesNoAsk = new string[3];
        /// <summary>
        /// Filled in Settings_Load. comboBoxCulture shows the DisplayName of each entry at the same
        /// index.
        /// </summary>
        private CultureInfo[] arrayCultureInfo;
        /// <summary>
        /// Filled in Settings_Load. comboBoxEncoding shows each entry's code page and display name
        /// at the same index.
        /// </summary>
        private EncodingInfo[] arrayEncodingInfo;

        /// <summary>
        /// Builds the form and the PDF security dialog it owns; the dialog's options are read back
        /// by SettingsPdf_VisibleChanged each time it is shown or hidden.
        /// </summary>
        public Settings()
        {
            // InitializeComponent must run first, because it creates every control that
            // Settings_Load and the event handlers use.
            InitializeComponent();
            SettingsPdfForm = new SettingsPdf();
            // VisibleChanged fires on both showing and hiding, so the handler also runs when
            // SettingsClose hides the dialog.
            SettingsPdfForm.VisibleChanged += new EventHandler(this.SettingsPdf_VisibleChanged);
        }

        /// <summary>
        /// Fills the choices that UpdateSettings selects among: the cultures and file encodings
        /// this machine knows, and Yes / No / Ask for inserting documents, in the form's language.
        /// </summary>
        private void Settings_Load(object sender, EventArgs e)
        {
            // Load runs once, before the form is first shown. Since closing only hides the form,
            // these lists and the Yes/No/Ask words stay as built then, even if selectedLanguage
            // changes later. SpecificCultures leaves out neutral cultures, so each entry carries a
            // region.
            arrayCultureInfo = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
            arrayEncodingInfo = Encoding.GetEncodings();
            // Clearing first keeps a repeated call from doubling the items.
            comboBoxCulture.Items.Clear();
            foreach (CultureInfo cultureInfo in arrayCultureInfo)
            {
                comboBoxCulture.Items.Add(cultureInfo.DisplayName);
            }
            comboBoxEncoding.Items.Clear();
            foreach (EncodingInfo encodingInfo in arrayEncodingInfo)
            {
                // Each item starts with the code page number, followed by a space and the display
                // name in parentheses.
                comboBoxEncoding.Items.Add(encodingInfo.CodePage.ToString() + " (" + encodingInfo.DisplayName + ")");
            }
            // selectedLanguage must be set before the first showing. Null, or any code not listed
            // here, falls to the last branch and gets the Swedish words.
            if (selectedLanguage == "en")
            {
                strYesNoAsk = new string[] { "Yes", "No", "Ask" };
            }
            else if (selectedLanguage == "no")
            {
                strYesNoAsk = new string[] { "Ja", "Nei", "Spør" };
            }
            else if (selectedLanguage == "de")
            {
                // The "de" code holds Danish words, matching what GetSelectedLanguage returns for
                // a Danish culture.
                strYesNoAsk = new string[] { "Ja", "Nej", "Spørg" };
            }
            else if (selectedLanguage == "fi")
            {
                strYesNoAsk = new string[] { "Kyllä", "Ei", "Kysy" };
            }
            else
            {
                strYesNoAsk = new string[] { "Ja", "Nej", "Fråga" };
            }
            comboBoxInsertDocumentAgreement.Items.Clear();
            // AddRange adds the array's three strings in order, so both combo boxes share the same
            // indices.
            comboBoxInsertDocumentAgreement.Items.AddRange(strYesNoAsk);
            comboBoxInsertDocumentCancel.Items.Clear();
            comboBoxInsertDocumentCancel.Items.AddRange(strYesNoAsk);
        }

        /// <summary>
        /// The form is only hidden, so that Form1 can show the same instance again.
        /// </summary>
        private void Settings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user is cancelled. When Windows shuts down, the application
            // exits or an owner form closes, the close goes ahead, yet SettingsClose still runs
            // and hides both forms.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            SettingsClose();
        }

        /// <summary>
        /// Hides the form; the next activation loads the settings anew.
        /// </summary>
        private void SettingsClose()
        {
            // Hiding the PDF dialog raises its VisibleChanged if it was showing, so
            // SettingsPdf_VisibleChanged reads its options back at this point. If the dialog was
            // already hidden, no event fires.
            SettingsPdfForm.Visible = false;
            formOpen = false;
            // Setting Visible to false only hides the form. The handle, controls and field values
            // remain, which lets the same instance be shown again.
            this.Visible = false;
        }

        /// <summary>
        /// The form's own clean-up before the base form is disposed: the PDF dialog it owns.
        /// </summary>
        private void DisposeManagedResources()
        {
            // Once disposed, SettingsPdfForm cannot be shown again, so this belongs only at the
            // end of this form's life.
            SettingsPdfForm.Dispose();
        }
    
        /// <summary>
        /// A number as text with the given count of decimals in the current culture, read with
        /// either ',' or '.' as decimal sign (text that is no number counts as 0).
        /// </summary>
        private string ConvertToDecimal(string number, int decimals)
        {
            // Both ',' and '.' become the culture's decimal separator, as in ConvertToPrice, so
            // either sign is accepted.
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            if (!double.TryParse((number ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                // So "x" with 2 decimals gives 0.00, written with the culture's separator.
                value = 0;
            }
            // "F" with the count gives a fixed number of decimals in the current culture, so
            // "3.14159" with 2 gives 3.14 and with 0 gives 3. Unlike ConvertToPrice, there is no
            // Math.Round step, and the format alone decides the rounding.
            return value.ToString("F" + decimals);
        }
    }
}
