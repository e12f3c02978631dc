/*
 * Holds the state of a Windows Forms dialog: list views, date pickers, check boxes and buttons,
 * plus sort state, connection values, numbering, OCR, file, PDF and e-mail settings, and display
 * strings. Only `components` has an initializer. Every other field starts at its type's default
 * until something assigns it: false for bools, zero for numbers, null for strings, arrays and
 * controls, and Color.Empty for colors. `DisposeComponents` releases the designer container when
 * there is one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi {
    public partial class PrintBillAdd : Form {
        /// <summary>
        /// Public, so other classes can read or replace this form reference. It is null until
        /// assigned.
        /// </summary>
        public CustomerSearch CustomerSearchForm;
        /// <summary>
        /// Public, so its items and columns can be changed from outside the form.
        /// </summary>
        public ListView listViewSearch;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private GroupBox groupBoxSearchResults;
        private GroupBox groupBoxSearch;
        private Button buttonSearch;
        private CheckBox checkBoxBilled;
        /// <summary>
        /// The To and From pickers are separate public controls. Any ordering between the two dates
        /// is left to the code that reads them.
        /// </summary>
        public DateTimePicker dateTimePickerBillDateTo;
        private Label labelBillDate;
        public DateTimePicker dateTimePickerBillDateFrom;
        private CheckBox checkBoxBillDate;
        private CheckBox checkBoxBillAll;
        private GroupBox groupBoxPrint;
        public ListView listViewPrint;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;

        /// <summary>
        /// Starts false.
        /// </summary>
        private bool formOpen;
        /// <summary>
        /// Column indexes are stored as short and start at 0, the first column, until a sort sets
        /// them.
        /// </summary>
        private short currentColumnSearch;
        private short currentColumnPrint;
        /// <summary>
        /// These start false, so code that reads them before any assignment sees false, not
        /// ascending.
        /// </summary>
        private bool currentSortAscendingSearch;
        private bool currentSortAscendingPrint;
        private DocumentType currentDocumentType;
        private string currentCompany;
        /// <summary>
        /// Kept in a field, so the chosen list view persists between event handlers instead of
        /// being passed as a parameter.
        /// </summary>
        private SelectedListView currentListView;
        /// <summary>
        /// A type named `Action` in the `Ekonomi` namespace takes precedence over `System.Action`
        /// brought in by `using System`. If no such type exists, this field is the parameterless
        /// delegate.
        /// </summary>
        private Action currentAction;
        /// <summary>
        /// Public, so a caller can read the outcome after the form closes. It stays false unless
        /// something sets it to true.
        /// </summary>
        public bool resultOK;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ContextMenuStrip contextMenuStripListView;
        private ToolStripMenuItem ToolStripMenuItemClear;
        private Button buttonOK;
        private Button buttonCancel;
        private ToolStripMenuItem ToolStripMenuItemAll;
        private CheckBox checkBoxCustomerGroup;
        private Label labelCustomerGroup;
        public ComboBox comboBoxCustomerGroup;
        private Button buttonSearchCustomer;
        private Button buttonAdvancedSearch;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Public flag, false until set.
        /// </summary>
        public bool boolLoadFinished;
        public string selectedLanguage;
        public string strDecimal;

        private bool releaseVersion;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;

        /// <summary>
        /// Both ratios and both extras are 0.0 until assigned. A size multiplied by an unset ratio
        /// therefore comes out as zero.
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;

        /// <summary>
        /// `default(Color)` equals Color.Empty, so these three colors are empty until assigned.
        /// </summary>
        public Color colorSavedText;
        public Color colorChangedText;
        public Color colorInvalidText;

        /// <summary>
        /// Both counters are short, so attempt values are limited to the range -32768 to 32767.
        /// </summary>
        public short connectionAttempt;
        public short maxConnectionAttempt;

        /// <summary>
        /// Readonly with no initializer, so only a constructor can give it a value. Until then it
        /// is null. Being public, other code can call it but not replace it.
        /// </summary>
        public readonly Random randNum;

        public short licenseType;

        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;

        private string strHistorySqlQuery;

        /// <summary>
        /// Written fully qualified here, while other control types rely on the
        /// `System.Windows.Forms` import.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTipListView;

        // Directories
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
        /// Short counts and a short interval, all zero until configured.
        /// </summary>
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short timeBetweenSaveLoad;

        private bool boolLocalServer;

        private string currentServer;
        private string currentConnectionName;

        private string currentUserName;
        private string currentUserPassword;

        private short serverTimeOut;

        private bool boolTcpClient;
        private string currentTcpIPAdress;
        /// <summary>
        /// The port is an int, but valid TCP ports run only from 0 to 65535.
        /// </summary>
        private int currentTcpPort;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        private int serverTimeOutTcpIncrement;

        private string localIpAddress;
        private string localMachineName;
        private string localUserName;

        /// <summary>
        /// Null until assigned. Passing null where a culture is optional usually falls back to the
        /// current culture rather than this one.
        /// </summary>
        private System.Globalization.CultureInfo cultureSql;

        /// <summary>
        /// With only `System`, `System.ComponentModel`, `System.Drawing` and `System.Windows.Forms`
        /// imported, `Timer` resolves to the Windows Forms timer. Its Tick events run on the UI
        /// thread. Being readonly, it can only be assigned in a constructor.
        /// </summary>
        readonly Timer timerWait;

        /// <summary>
        /// Null until assigned, so reading Length before any load throws NullReferenceException.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;

        /// <summary>
        /// Null until loaded, like the other arrays.
        /// </summary>
        private DocumentSize[] documentSize;
        private float floatPixelPerCm;

        /// <summary>
        /// `user` and `user2` are arrays, while `loggedInUser` holds a single element type. All
        /// three are null until assigned.
        /// </summary>
        private Users[] user;
        private Users2[] user2;
        private Users2 loggedInUser;
        private Terms[] term;
        private Units[] unit;
        /// <summary>
        /// Public, so other forms can read or replace the currency array directly.
        /// </summary>
        public Currencies[] currency;
        private Vats[] vat;
        private PriceGroup[] priceGroup;
        private DatabaseConnections[] databaseConnection;
        /// <summary>
        /// A single connection, held alongside the `databaseConnection` array above.
        /// </summary>
        private DatabaseConnections databaseConnection2;
        private Countries[] country;
        private Backups[] backup;
        private Titles[] title;
        private StandardDiscounts[] standardDiscount;

        private bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;

        private short searchMaxResults;

        /// <summary>
        /// Each minimum is a long and each increment an int. In `minimum + increment` the int is
        /// promoted to long. For example, 1000 + 1 gives the long 1001.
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

        /// <summary>
        /// Bill and credit bill numbers use the same long-minimum, int-increment pairing.
        /// </summary>
        private long minimumBillNumber;
        private int increamentBillNumber;
        private long minimumCreditBillNumber;
        private int increamentCreditBillNumber;

        /// <summary>
        /// The order values are shorts, so a comparison such as `ocrBillNumberOrder &lt;
        /// ocrCustomerNumberOrder` compares plain numbers. While all three are unset they tie at 0.
        /// </summary>
        private bool ocrUse;
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        /// <summary>
        /// The maximum and minimum lengths are separate shorts. Both are 0 until configured.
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
        /// A short count of decimals, 0 until set. Rounding to 0 decimals gives whole numbers, for
        /// example Math.Round(2.5) is 2 under banker's rounding.
        /// </summary>
        private short intDecimals;

        /// <summary>
        /// Seven document kinds each get a name, a path and two date flags. The fields follow the
        /// same suffix order in every group.
        /// </summary>
        private bool saveFileAuto;
        private short saveFileResolution;
        private short saveFileBit;
        private string saveFileFormat;
        private bool saveFileTransparent;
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
        /// One security flag per document kind. The offer kind used in the save settings above has
        /// no flag in this list.
        /// </summary>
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

        private bool boolOptimizePerformance;
        /// <summary>
        /// A short limit, 0 until configured.
        /// </summary>
        private short maxDropDown;
        private bool fillCustomerComboBoxes;
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;

        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        private bool boolIncludeAllSubstrings;
        /// <summary>
        /// Public int, unlike most neighbouring settings, which are private.
        /// </summary>
        public int customerSearchHistory;
        
        private string sqlOrderResults;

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
        /// 0 until set. Code page 0 may be rejected or treated as a system default depending on the
        /// API that receives it.
        /// </summary>
        public int encodingCodePage;

        /// <summary>
        /// Public limit, 0 until assigned.
        /// </summary>
        public int intUpdateCurrentListMax;

        /// <summary>
        /// Option values are ints and folders are strings. Both are public for use by other forms.
        /// </summary>
        public int noteFileOption;
        public string noteFileFolder;
        public int customerFileOption;
        public string customerFileFolder;

        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;

        /// <summary>
        /// Four public flags, false until set.
        /// </summary>
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;

        // Always used strings
        string strStandard_CustomerName, strStandard_CustomerNumber, strStandard_OrgNr;

        // Frequently used strings
        string strStandard_Order, strStandard_OrderAgreement, strStandard_OrderService, strStandard_OrderFee;
        string strStandard_Bill, strStandard_BillRemind, strStandard_CreditBill;
        string strStandard_Payment, strStandard_OCRfile;
        string strStandard_Customer, strStandard_All, strStandard_Yes, strStandard_No;
        string strStandard_UnknownFormat;
        /// <summary>
        /// Several related strings are declared on one line. Each name is still a separate field.
        /// </summary>
        string strStandard_Message, strStandard_ErrorMessage, strStandard_QuestionMessage, strStandard_CouldNotFindAny, strStandard_ThatMatchesCriteria;

        // Menu-strings
        string strStandard_Bills, strStandard_BillReminds, strStandard_CreditBills;
        string strStandard_Document, strStandard_Documents;
        string strStandard_DocumentCustomer, strStandard_DocumentsCustomer;
        string strStandard_DocumentAgreement, strStandard_DocumentsAgreement;
        string strStandard_DocumentCancel, strStandard_DocumentsCancel;
        string strStandard_Offer, strStandard_Offers;
        string strStandard_Template, strStandard_TemplateService, strStandard_TemplateAgreement, strStandard_TemplateFee;
        string strStandard_CancelConfirm;
        string strStandard_Ticket, strStandard_Tickets;
        string strStandard_Note,strStandard_TableNote;
        string strStandard_Email, strStandard_EmailTemplate;

        string strStandard_NewName;
        string strStandard_Search;
        string strStandard_PrimaryConnection;
        string strStandard_Company, strStandard_OurReference, strStandard_YourReference;

        string strStandard_Verification, strStandard_SearchString, strStandard_Terminated, strStandard_StockTransaction;
        string strStandard_Custom;

        /// <summary>
        /// Six file-related strings on one line, all null until assigned.
        /// </summary>
        string strStandard_Files, strStandard_TextDocument, strStandard_PrintedFile, strStandard_StoredFileDatabase, strStandard_StoredFileDirectory, strStandard_CreatedFiles;
        string strStandard_None;

        /// <summary>
        /// Public short, 0 until set.
        /// </summary>
        public short showToolTipListView;

        /// <summary> 
        /// Clean up the designer components.
        /// </summary>
        private void DisposeComponents() {
            // `components` is initialised to null. Without this check, calling the method when no
            // container was ever assigned would throw NullReferenceException.
            if (components != null) {
                // Disposing a System.ComponentModel.Container disposes each component added to it.
                // The field is not reset to null afterwards.
                components.Dispose();
            }
        }
    }
}
