/*
 * Holds the state of a Windows Forms dialog derived from Form. Its controls are ten public combo
 * box and check box pairs that share the same ten column names (order number, customer name, price
 * and so on), OK and Cancel buttons, and a file group box holding three private combo boxes with
 * their labels. Next to the controls is a long list of instance fields, named for directories,
 * server and TCP connection values, numbering ranges, file and PDF output, e-mail and standard
 * text strings, which every member of the class can read and write. Only timerWait gets a value
 * where it is declared, so every other field starts at its type's default until some member
 * assigns it. Component_Dispose releases the designer's component container when one exists.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportListOrderFee : System.Windows.Forms.Form
    {
        /// <summary>
        /// Private flag that starts false, as every bool field here does, until a member sets it.
        /// </summary>
        bool formOpen;
        /// <summary>Required designer variable. </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// These are ten public combo boxes, one for each name used by the ten public check boxes
        /// declared below. Being public, they can be read or set from outside the form without
        /// going through any accessor.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBoxDescription;
        public System.Windows.Forms.ComboBox comboBoxOther;
        public System.Windows.Forms.ComboBox comboBoxPrice;
        public System.Windows.Forms.ComboBox comboBoxTemplateName;
        public System.Windows.Forms.ComboBox comboBoxTemplateNumber;
        public System.Windows.Forms.ComboBox comboBoxOrderDate;
        public System.Windows.Forms.ComboBox comboBoxCustomerNumber;
        public System.Windows.Forms.ComboBox comboBoxCustomerName;
        public System.Windows.Forms.ComboBox comboBoxCustomerOrganisationNumber;
        public System.Windows.Forms.ComboBox comboBoxOrderNumber;
        /// <summary>
        /// These buttons are private, unlike the column controls, so only members of this form can
        /// reach them directly.
        /// </summary>
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        /// <summary>
        /// This is the check box half of each column pair. It carries the same ten names as the
        /// combo boxes above, so a maintainer adding or renaming a column has to change both lists
        /// together.
        /// </summary>
        public System.Windows.Forms.CheckBox checkBoxDescription;
        public System.Windows.Forms.CheckBox checkBoxOther;
        public System.Windows.Forms.CheckBox checkBoxPrice;
        public System.Windows.Forms.CheckBox checkBoxCustomerOrganisationNumber;
        public System.Windows.Forms.CheckBox checkBoxCustomerName;
        public System.Windows.Forms.CheckBox checkBoxTemplateNumber;
        public System.Windows.Forms.CheckBox checkBoxTemplateName;
        public System.Windows.Forms.CheckBox checkBoxCustomerNumber;
        public System.Windows.Forms.CheckBox checkBoxOrderDate;
        public System.Windows.Forms.CheckBox checkBoxOrderNumber;
        /// <summary>
        /// These are private controls for the file group box. Three combo boxes (text type, file
        /// type and data type) sit with their labels, and label1 keeps its generic name.
        /// </summary>
        private GroupBox groupBoxFile;
        private ComboBox comboBoxTextType;
        private Label labelTextType;
        private Label label1;
        private ComboBox comboBoxFileType;
        private Label labelDataType;
        private ComboBox comboBoxDataType;
        /// <summary>
        /// This public flag defaults to false, so code that reads it before any member sets it sees
        /// false.
        /// </summary>
        public bool boolLoadFinished;
        public string selectedLanguage;
        public string strDecimal;
        bool releaseVersion;
        string thisProgramName;
        string thisProgramVersion;
        /// <summary>
        /// As a DateTime with no initializer, this holds DateTime.MinValue until assigned.
        /// </summary>
        DateTime thisProgramVersionDate;
        /// <summary>
        /// All four scaling values default to 0.0. Multiplying a size by an unassigned ratio
        /// therefore gives zero rather than leaving the size unchanged.
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        /// <summary>
        /// Color is a struct, so each of these three fields defaults to Color.Empty until assigned.
        /// </summary>
        public System.Drawing.Color colorSavedText;
        public System.Drawing.Color colorChangedText;
        public System.Drawing.Color colorInvalidText;
        /// <summary>
        /// This counter and its maximum both start at 0 as shorts. A comparison such as
        /// connectionAttempt &lt; maxConnectionAttempt is false until the maximum is set above
        /// zero.
        /// </summary>
        public short connectionAttempt;
        public short maxConnectionAttempt;
        /// <summary>
        /// Because this field is readonly and has no initializer, only a constructor of this class
        /// can assign it. If none does, it stays null for the form's whole life and any call on it
        /// throws.
        /// </summary>
        public readonly Random randNum;
        public short licenseType;
        string serverKey;
        string serverPipe;
        string userDefinedServerKey; 
        string strHistorySqlQuery;
        public string mainDirectory;
        string formDirectory;
        string tempDirectory;
        string serverDirectory;
        string binDirectory;
        string resourcesDirectory;
        string exeDirectory;
        string databaseDirectory;
        string backupDirectory;
        string templateDirectory;
        string webDirectory;
        short maxLoadAttempts;
        short maxSaveAttempts;
        short timeBetweenSaveLoad;
        bool boolLocalServer;
        string currentServer;
        string currentConnectionName;
        string currentUserName;
        string currentUserPassword;
        short serverTimeOut;
        bool boolTcpClient;
        string currentTcpIPAdress;
        int currentTcpPort;
        short serverTimeOutTcp;
        short serverAttemptsTcp;
        int serverTimeOutTcpIncrement;
        string localIpAddress;
        string localMachineName;
        string localUserName;
        /// <summary>
        /// The field starts as null. Passing it as an IFormatProvider to parsing or formatting
        /// calls would make them fall back to the current culture, so a member has to assign it
        /// first if a specific culture is needed.
        /// </summary>
        CultureInfo cultureSql;
        /// <summary>
        /// Here the System.Windows.Forms Timer is chosen by the using directive, so its Tick event
        /// runs on the UI thread. Since the field is readonly, the reference can never be replaced
        /// after construction, though its interval and handlers can still change.
        /// </summary>
        readonly Timer timerWait = new Timer();    // Creates a new timer
        /// <summary>
        /// Every array field from here on is null until assigned. Reading Length or indexing one of
        /// them before then throws NullReferenceException.
        /// </summary>
        MainDatabaseTables[] mainDatabaseTable;
        DocumentSize[] documentSize;
        float floatPixelPerCm;
        Users[] user;
        Users2[] user2;
        /// <summary>
        /// This is a single Users2 value, separate from the user2 array above. Whether it is a
        /// class or a struct decides if it starts as null.
        /// </summary>
        Users2 loggedInUser;
        Terms[] term;
        Units[] unit;
        public Currencies[] currency;
        Vats[] vat;
        PriceGroup[] priceGroup;
        DatabaseConnections[] databaseConnection;
        /// <summary>
        /// This is a single DatabaseConnections value kept apart from the databaseConnection array
        /// on the previous line.
        /// </summary>
        DatabaseConnections databaseConnection2;
        Countries[] country;
        Backups[] backup;
        Titles[] title;
        StandardDiscounts[] standardDiscount;
        bool boolMessageValidate;
        bool boolMessageDelete;
        bool boolMessageHelp;
        short searchMaxResults;
        /// <summary>
        /// Each numbering setting pairs a long minimum with an int step (the increament fields).
        /// All of them start at 0.
        /// </summary>
        long minimumOrderNumber;
        bool separateOrderNumber;
        int increamentOrderNumber;
        long minimumTicketNumber;
        int increamentTicketNumber;
        long minimumAgreementNumber;
        int increamentAgreementNumber;
        long minimumCustomerNumber;
        int increamentCustomerNumber;
        bool generateCustomerNumber;
        long minimumFeeNumber;
        int increamentFeeNumber;
        bool useAdvancedFileSettings;
        string fileNameFileSettings;
        string fileNameFileUsers;
        short currentPasswordSecurity;
        long minimumBillNumber;
        int increamentBillNumber;
        long minimumCreditBillNumber;
        int increamentCreditBillNumber;
        bool ocrUse;
        bool ocrCustomerNumber;
        bool ocrBillNumber;
        bool ocrOrganisationNumber;
        short ocrCustomerNumberOrder;
        short ocrBillNumberOrder;
        short ocrOrganisationNumberOrder;
        short maximumOcrNumber;
        short minimumOcrNumber;
        string fillOcrNumber;
        short maxBillRemind;
        short feeBillRemind;
        bool maxOneBillRemind;
        bool boolRebillRees;
        bool boolUpdateFeeDescription;
        string strUpdateFeeDescription;
        short intDecimals;
        bool saveFileAuto;
        short saveFileResolution;
        short saveFileBit;
        string saveFileFormat;
        bool saveFileTransparent;
        string saveFileNameBill;
        string saveFileNameBillRemind;
        string saveFileNameCreditBill;
        string saveFileNameDocumentCustomer;
        string saveFileNameDocumentAgreement;
        string saveFileNameDocumentCancel;
        string saveFileNameOffer;
        string saveFilePathBill;
        string saveFilePathBillRemind;
        string saveFilePathCreditBill;
        string saveFilePathDocumentCustomer;
        string saveFilePathDocumentAgreement;
        string saveFilePathDocumentCancel;
        string saveFilePathOffer;
        bool saveFileBillPrintDate;
        bool saveFileBillRemindPrintDate;
        bool saveFileCreditBillPrintDate;
        bool saveFileDocumentCustomerPrintDate;
        bool saveFileDocumentAgreementPrintDate;
        bool saveFileDocumentCancelPrintDate;
        bool saveFileOfferPrintDate;
        bool saveFileBillDocumentDate;
        bool saveFileBillRemindDocumentDate;
        bool saveFileCreditBillDocumentDate;
        bool saveFileDocumentCustomerDocumentDate;
        bool saveFileDocumentAgreementDocumentDate;
        bool saveFileDocumentCancelDocumentDate;
        bool saveFileOfferDocumentDate;
        string pdfTitle;
        string pdfAuthor;
        string pdfSubject;
        string pdfKeywords;
        bool pdfSecurityBill;
        bool pdfSecurityBillRemind;
        bool pdfSecurityCreditBill;
        bool pdfSecurityDocumentAgreement;
        bool pdfSecurityDocumentCustomer;
        bool pdfSecurityDocumentCancel;
        string pdfUserPassword;
        string pdfOwnerPassword;
        bool pdfEncrypted40Bit;
        bool pdfPermitAccessibilityExtractContent;
        bool pdfPermitAnnotations;
        bool pdfPermitAssembleDocument;
        bool pdfPermitExtractContent;
        bool pdfPermitFormsFill;
        bool pdfPermitFullQualityPrint;
        bool pdfPermitModifyDocument;
        bool pdfPermitPrint;
        bool boolOptimizePerformance;
        short maxDropDown;
        bool fillCustomerComboBoxes;
        bool boolInsertDocumentAgreement;
        bool boolInsertDocumentAgreementAsk;
        bool boolInsertDocumentCancel;
        bool boolInsertDocumentCancelAsk;
        bool boolAdvancedSearchAuto;
        bool boolAdvancedSearchOpen;
        bool boolUnmarkNewAuto;
        bool boolUnmarkNewDays;
        short intUnmarkNewDays;
        bool boolIncludeAllSubstrings;
        public int customerSearchHistory;
        string sqlOrderResults;
        string emailSmptServer;
        string emailPort;
        short emailTimeOut;
        string emailPickupDirectoryLocation;
        bool emailSpecifiedPickupDirectory;
        string emailFileName;
        short emailWait;
        short emailMax;
        bool emailPreventSleepMode;
        string emailUsername;
        string emailPassword;
        bool emailSsl;
        string cultureName;
        public int encodingCodePage;
        public int intUpdateCurrentListMax;
        public int noteFileOption;
        public string noteFileFolder;
        public int customerFileOption;
        public string customerFileFolder;
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;

        /// <summary>
        /// The strStandard_ string fields all start as null, not empty. Concatenation turns null
        /// into an empty string, while calling a method such as Length on one throws.
        /// </summary>
        string strStandard_CustomerName;
        string strStandard_CustomerNumber;
        string strStandard_OrgNr;
        string strStandard_Order;
        string strStandard_OrderAgreement;
        string strStandard_OrderService; 
        string strStandard_OrderFee; 
        string strStandard_Bill; 
        string strStandard_BillRemind; 
        string strStandard_CreditBill; 
        string strStandard_Payment; 
        string strStandard_OCRfile; 
        string strStandard_Customer;
        string strStandard_All;
        string strStandard_Yes;
        string strStandard_No;
        string strStandard_UnknownFormat;
        string strStandard_Message;
        string strStandard_ErrorMessage; 
        string strStandard_QuestionMessage; 
        string strStandard_CouldNotFindAny; 
        string strStandard_ThatMatchesCriteria;
        string strStandard_Bills; 
        string strStandard_BillReminds; 
        string strStandard_CreditBills; 
        string strStandard_Document; 
        string strStandard_Documents; 
        string strStandard_DocumentCustomer; 
        string strStandard_DocumentsCustomer;
        string strStandard_DocumentAgreement; 
        string strStandard_DocumentsAgreement;
        string strStandard_DocumentCancel; 
        string strStandard_DocumentsCancel; 
        string strStandard_Offer; 
        string strStandard_Offers;
        string strStandard_Template; 
        string strStandard_TemplateService; 
        string strStandard_TemplateAgreement; 
        string strStandard_TemplateFee; 
        string strStandard_CancelConfirm; 
        string strStandard_Ticket; 
        string strStandard_Tickets;
        string strStandard_Note; 
        string strStandard_TableNote; 
        string strStandard_Email; 
        string strStandard_EmailTemplate; 
        string strStandard_NewName; 
        string strStandard_Search; 
        string strStandard_PrimaryConnection;
        string strStandard_Company; 
        string strStandard_OurReference; 
        string strStandard_YourReference; 
        string strStandard_Verification; 
        string strStandard_SearchString; 
        string strStandard_Terminated; 
        string strStandard_StockTransaction; 
        string strStandard_Custom; 
        string strStandard_Files; 
        string strStandard_TextDocument; 
        string strStandard_PrintedFile; 
        string strStandard_StoredFileDatabase; 
        string strStandard_StoredFileDirectory; 
        string strStandard_CreatedFiles; 
        string strStandard_None;
        /// <summary>
        /// This is a public short and the matching ToolTip below has no initializer, so the tooltip
        /// has to be created before it is used.
        /// </summary>
        public short showToolTipListView;
        ToolTip toolTipListView;
        /// <summary>
        /// These three public string arrays share their names with the data, file and text type
        /// combo boxes and the int fields below. All of them start as null and 0.
        /// </summary>
        public string[] strDataType;
        public string[] strFileType;
        public string[] strTextType;
        /// <summary>
        /// This public bool defaults to false.
        /// </summary>
        public bool Export;
        /// <summary>
        /// These selection indexes default to 0. On an array or combo box item list, that is the
        /// first entry rather than "no selection".
        /// </summary>
        public int intDataType;
        public int intFileType;
        public int intTextType;

        /// <summary>
        /// Disposes the designer's component container. It leaves the components field set, so the
        /// same container reference is still held afterwards.
        /// </summary>
        void Component_Dispose()
        {
            // The null-conditional call skips disposal when no container was ever created, so the
            // method does not throw on a form whose components field is still null.
            components?.Dispose();
        }
    }
}
