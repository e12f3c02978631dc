/*
 * Declares the state of a Windows Forms dialog as fields: program and scaling settings,
 * directories, connection and user data, numbering rules, OCR, file-save, PDF, e-mail and search
 * options, localized strings, and the export controls. Because the class is partial, every part of
 * it shares these fields. Almost none of them has an initializer, so each reads as zero, false,
 * null or an empty struct until something assigns it. The export section pairs each CheckBox with
 * a ComboBox named for the same field. The one method, DisposeComponents, releases the container
 * that holds the form's components.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using System.Threading;
using System.Net.Mail;
using System.Data.SqlClient;
using System.Data.OleDb;
using BarcodeLib;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Security.Principal;
using System.Globalization;

namespace Ekonomi {
    public partial class ExportListOffer : Form {
        // General
        public bool boolLoadFinished=false;


        /// <summary>
        /// Both are public and have no initializer, so they are null until some part of this class
        /// or any code holding the form assigns them.
        /// </summary>
        public string selectedLanguage;
        public string strDecimal;

        /// <summary>
        /// This private flag starts as false and is not const or readonly, so any part of this
        /// partial class can change it at run time.
        /// </summary>
        private bool releaseVersion = false;
        private string thisProgramName = "Ekonomiadministration";
        private string thisProgramVersion = "4.11";
        private DateTime thisProgramVersionDate = new DateTime(2018, 1, 19);
        /// <summary>
        /// The four scaling values start at 0.0 rather than a neutral 1.0, so they carry no usable
        /// scale until assigned.
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;

        private bool formOpen = false;

        
        // Colors
        public Color colorSavedText;
        public Color colorChangedText;
        public Color colorInvalidText;


        // Database tables
        MainDatabaseTables[] mainDatabaseTable;


        // Sizes
        DocumentSize[] documentSize;
        /// <summary>
        /// This float starts at 0f until a value is assigned.
        /// </summary>
        float floatPixelPerCm;

        // Users and databases
        public short connectionAttempt;
        public short maxConnectionAttempt;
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

        /// <summary>
        /// Because the field is readonly, it can only be assigned in an initializer or in a
        /// constructor of this class; with no initializer shown, it stays null unless a constructor
        /// sets it.
        /// </summary>
        public readonly System.Random randNum;

        public short licenseType;
        string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;

        

        

        private ToolTip toolTipListView;

        // Saved info when program closes
        bool boolMessageValidate;
        bool boolMessageDelete;
        bool boolMessageHelp;



        // sql statements
        string strHistorySqlQuery;

        // Directories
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


        // Settings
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

        short searchMaxResults;

        string localIpAddress;
        string localMachineName;
        string localUserName;

        CultureInfo cultureSql;

        /// <summary>
        /// The name is fully qualified because the using directive for System.Threading also brings
        /// in a Timer type, and a plain Timer would be ambiguous. Since the field is readonly, only
        /// a constructor can assign it.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait;

        // Numbering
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

        /// <summary>
        /// This is one of the few initialized fields: the flag starts as false and the two file
        /// names are fixed literals, so they have a value even before any settings are loaded.
        /// </summary>
        bool useAdvancedFileSettings=false;
        string fileNameFileSettings="ekonfilesettings.par";
        string fileNameFileUsers="ekonfileusers.par";

        short currentPasswordSecurity;

        long minimumBillNumber;
        int increamentBillNumber;

        long minimumCreditBillNumber;
        int increamentCreditBillNumber;

        // Bills
        bool ocrUse;
        bool ocrCustomerNumber;
        bool ocrBillNumber;
        bool ocrOrganisationNumber;

        short ocrCustomerNumberOrder;
        short ocrBillNumberOrder;
        short ocrOrganisationNumberOrder;

        /// <summary>
        /// The maximum and the minimum are both short and both start at 0, so they describe no
        /// usable range until assigned.
        /// </summary>
        short maximumOcrNumber;
        short minimumOcrNumber;
        string fillOcrNumber;

        short maxBillRemind;
        short feeBillRemind;
        bool maxOneBillRemind;
        bool boolRebillRees;
        bool boolUpdateFeeDescription;
        string strUpdateFeeDescription;

        // Order
        
        short intDecimals;

        // Files

        bool saveFileAuto;
        /// <summary>
        /// Resolution and bit depth are short values that start at 0, and the format is a string
        /// that is null until set.
        /// </summary>
        short saveFileResolution;
        short saveFileBit;
        string saveFileFormat;
        bool saveFileTransparent;

        /// <summary>
        /// Each document kind (bill, bill remind, credit bill, the three document kinds, offer) has
        /// a file name here, a path below, a print-date flag and a document-date flag. Adding a
        /// kind means adding a field to all four groups.
        /// </summary>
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
        /// <summary>
        /// There is one security flag per document kind, and the permission flags below it are
        /// separate bools, so each permission is stored on its own.
        /// </summary>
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

        // ListView
        bool boolOptimizePerformance;
        short maxDropDown;
        bool fillCustomerComboBoxes;

        // Email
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
        /// <summary>
        /// The port is held as a string, not a number, while the timeout, wait and maximum counts
        /// are short values.
        /// </summary>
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


        // Misc
        string cultureName;
        /// <summary>
        /// The code page is a public int that starts at 0 until assigned.
        /// </summary>
        public int encodingCodePage;
        public int intUpdateCurrentListMax;
        public int noteFileOption;
        public string noteFileFolder;
        public int customerFileOption;
        public string customerFileFolder;

        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;

        // Address
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;


        // Strings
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

        // listview
        public short showToolTipListView;



        // Export
        public string[] strDataType;
        public string[] strFileType;
        public string[] strTextType;
        public bool Export;
        public int intDataType;
        public int intFileType;
        public int intTextType;
        /// <summary>
        /// Each CheckBox is declared right beside the ComboBox with the same suffix. Being public
        /// fields, these controls can be read or replaced by any code that holds a reference to the
        /// form.
        /// </summary>
        public CheckBox checkBoxOrganisationNumber;
        public ComboBox comboBoxOrganisationNumber;
        public CheckBox checkBoxFinalised;
        public ComboBox comboBoxFinalised;
        public CheckBox checkBoxCurrency;
        public ComboBox comboBoxCurrency;
        public CheckBox checkBoxDueDate;
        public ComboBox comboBoxDueDate;
        public CheckBox checkBoxDate;
        public ComboBox comboBoxDate;
        public CheckBox checkBoxNumber;
        public ComboBox comboBoxNumber;
        public CheckBox checkBoxTerminated;
        public ComboBox comboBoxTerminated;
        public CheckBox checkBoxPriceIncl;
        public ComboBox comboBoxPriceIncl;
        public CheckBox checkBoxPriceExcl;
        public ComboBox comboBoxPriceExcl;
        /// <summary>
        /// In this block the order is reversed: the seven customer-field ComboBoxes come first, and
        /// their seven CheckBoxes follow in the same order.
        /// </summary>
        public ComboBox comboBoxCountry;
        public ComboBox comboBoxCity;
        public ComboBox comboBoxZipCode;
        public ComboBox comboBoxAddress2;
        public ComboBox comboBoxAddress1;
        public ComboBox comboBoxName;
        public ComboBox comboBoxCustomerNumber;
        public CheckBox checkBoxCountry;
        public CheckBox checkBoxCity;
        public CheckBox checkBoxZipCode;
        public CheckBox checkBoxAddress2;
        public CheckBox checkBoxAddress1;
        public CheckBox checkBoxName;
        public CheckBox checkBoxCustomerNumber;
        /// <summary>
        /// These controls are private, so only code in this partial class can reach them.
        /// </summary>
        private GroupBox groupBoxFile;
        private ComboBox comboBoxTextType;
        private Label labelTextType;
        private Label labelFileType;
        private ComboBox comboBoxFileType;
        private Label labelDataType;
        private ComboBox comboBoxDataType;
        private Button buttonCancel;
        private Button buttonOK;
        /// <summary>
        /// DisposeComponents releases this container. It stays null if it is never created.
        /// </summary>
        private Container components;
        /// <summary>
        /// The accepted pair keeps the CheckBox-then-ComboBox pattern, although it is declared
        /// after the private controls.
        /// </summary>
        public CheckBox checkBoxAccepted;
        public ComboBox comboBoxAccepted;

        /// <summary>
        /// The field is copied to a local first, so the null check and the Dispose call act on the
        /// same reference. Disposing a System.ComponentModel.Container also disposes every
        /// component added to it. When components is null, the method does nothing.
        /// </summary>
        private void DisposeComponents() {
            Container container = components;
            if (container != null) {
                container.Dispose();
            }
        }
    }
}
