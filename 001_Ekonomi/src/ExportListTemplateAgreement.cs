using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Management;
using System.Security.Cryptography.X509Certificates;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using BarcodeLib;
using ZXing.QrCode;
using ZXing.Rendering;
using ZXing.Datamatrix;
using ZXing;

namespace Ekonomi
{
    public partial class ExportListTemplateAgreement : Form
    {
        /// <summary>
        /// Required designer variable.    
        /// </summary>
        public System.ComponentModel.Container components = null;

        /// <summary>
        /// Public, so code outside this form can read and set it directly. The name marks a flag
        /// for when loading has finished; nothing shown here sets it.
        /// </summary>
        public bool boolLoadFinished;

        public string selectedLanguage;
        
        /// <summary>
        /// Public string, so any caller can assign it. The value is stored as text, not as a char.
        /// </summary>
        public string strDecimal;

        private bool releaseVersion;                                                       // If this program is in its releaseversion our debug tools have to be turned off so the user dont get annoyed with them when they pop up because of errors that we are fully aware off an are irrelevant

        private string thisProgramName;                                                     // The name of this program (everything before first underscore...)
        private string thisProgramVersion;                                                  // The version of this program (everything after first underscore...)
        /// <summary>
        /// A DateTime field left unset holds DateTime.MinValue. Anything that reads this field
        /// before it is set gets that value, not a real date.
        /// </summary>
        private DateTime thisProgramVersionDate;

        /// <summary>
        /// Both ratios are doubles. A scaled size must be cast back to int before it can be given
        /// to a Windows Forms control. For example, a width of 400 times a ratio of 1.25 gives
        /// 500.0, which then becomes 500.
        /// </summary>
        public double autoScaleRatioX;                                                      // This is the ratio to be used for automatically changing the form dimensions (used because each computer is configured differently)
        public double autoScaleRatioY;                                                      // This is the ratio to be used for automatically changing the form dimensions (used because each computer is configured differently)
        /// <summary>
        /// These extras sit beside the ratios as separate values, so an offset can be kept apart
        /// from the ratio.
        /// </summary>
        public double autoScaleExtraX;
        public double autoScaleExtraY;

        /// <summary>
        /// The three colours are public. Any code that holds this form can change them, so they are
        /// not fixed once the form is built.
        /// </summary>
        public Color colorSavedText;                                                        // This is set to CustomColor1 and is the color of all text that has been saved
        public Color colorChangedText;                                                      // This is set to CustomColor2
        public Color colorInvalidText;                                                      // This is set to CustomColor3

        /// <summary>
        /// Both counters are short, so their values cannot go above 32767.
        /// </summary>
        public short connectionAttempt;                                                     // This is the amount of times we attempted to connect, after a couple of times ask the user if he or she wants to connect again
        public short maxConnectionAttempt;                                                  // This is the max amount of times to connect, this variable can be changed in the programsettings file (ExEkp.dll)

        /// <summary>
        /// DateTime.Now.Ticks is a long. The cast to int keeps only the low 32 bits, so the seed
        /// can be negative, which Random accepts. Two forms built within the same tick get the same
        /// seed and so the same number sequence. The field is readonly: its reference cannot
        /// change, but each call still moves the generator on.
        /// </summary>
        public readonly Random randNum = new Random((int)DateTime.Now.Ticks);       // Random number generater

        public short licenseType;                                                           // 0 = Ekonomi LT + Ekonomi Light, 1 = Ekonomi Favorit, 2 = Ekonomi Solo, 3 = Ekonomi Business

        /// <summary>
        /// These three key and pipe strings are only declared here. They stay null until something
        /// assigns them.
        /// </summary>
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;

        /// <summary>
        /// This field holds text only. It is never sent anywhere from the code shown.
        /// </summary>
        private string strHistorySqlQuery;                                                      // My variable for saving my SQL queries to string (for debugging purposes)

        /// <summary>
        /// The tooltip is not built here. It stays null until it is created, so any use before then
        /// must check for null first.
        /// </summary>
        private ToolTip toolTipListView;                                                        // The tooltip for the listview

        /// <summary>
        /// mainDirectory is public and the other directory paths are private. Only mainDirectory
        /// can be set from outside the form.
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
        /// Both attempt limits are short. With timeBetweenSaveLoad in ms, also a short, the longest
        /// possible single wait is 32767 ms, about 32.8 seconds. For example, 5 attempts with 200
        /// ms between them make about 1 second of waiting in total.
        /// </summary>
        private short maxLoadAttempts;                                                          // Max load attempts before giving up
        private short maxSaveAttempts;                                                          // Max save attempts before giving up
        /// <summary>
        /// Milliseconds, limited by the short type to 0 through 32767.
        /// </summary>
        private short timeBetweenSaveLoad;                                                      // Time between save or load attempts in ms

        private bool boolLocalServer;                                                           // Set to false if client intend to connect to server after database theme is created

        // string currentServer is
        // Named Pipes: //ServerName/pipe/PipeName  or ServerName or .
        // TCP/IP: tcp:HostNameOrAddress,TcpPort  
        // Specify LocalDB as (localdb)\InstanceName; for the default instance, LocalDB uses the name MSSQLLocalDB
        // for SQLEXPRESS do not need \myInstanceName, standard is sufficient in most cases. Use \\SQLEXPRESS if not working for whatever reason, ie. ".\\SQLEXPRESS"
        // ".", "(local)" or "localhost" or "(LocalDB)\\MyInstance"
        // myServerName, myServerName\\SQLEXPRESS or ".\\SQLEXPRESS"
        // SQL file is something like ".\My SQL Server Instance Name\MyOfflineDBName"

        private string currentServer;                                                           // The server where the database is located (initially ConnectToServer will set it from config, but then it will become "UserId")
        /// <summary>
        /// The name of the connection in use. It is kept apart from currentServer, so the name
        /// shown to the user and the server address can differ.
        /// </summary>
        private string currentConnectionName;

        private string currentUserName;                                                         // The username used by Ekonomi to connect to Microsoft Sql server
        /// <summary>
        /// This value is kept as plain text in memory for as long as the form is alive.
        /// </summary>
        private string currentUserPassword;                                                     // The password used by Ekonomi to connect to Microsoft Sql server. 

        /// <summary>
        /// A short, so it cannot hold more than 32767.
        /// </summary>
        private short serverTimeOut;                                                            // The amount of time to wait for the server

        private bool boolTcpClient;                                                             // Connect as TCP Client to TCP Server
        private string currentTcpIPAdress;                                                      // The tcp ip address that client connects to
        /// <summary>
        /// A TCP port must lie in 0 through 65535. The int type allows more than that, so the value
        /// has to be checked before it is used.
        /// </summary>
        private int currentTcpPort;                                                             // The tcp port that client connects to

        /// <summary>
        /// Seconds per try. The increment below is added for each later attempt. For example, with
        /// 5 s, an increment of 2 s and 3 attempts, the waits are 5, 7 and 9 s, 21 s in all.
        /// </summary>
        private short serverTimeOutTcp;                                                         // The time, in seconds, that we are willing to wait in each try for a response from the server
        private short serverAttemptsTcp;                                                        // The amount of times to connect, after that its a timeout
        /// <summary>
        /// This is an int, while the base timeout is a short, so a sum of the two must be worked
        /// out as int.
        /// </summary>
        private int serverTimeOutTcpIncrement;                                                  // The time, in seconds, each server attempt is increased with

        private string localIpAddress;                                                          // The local ip address of the computer
        private string localMachineName;                                                        // The local machine name of the computer
        private string localUserName;                                                           // The local user name of the computer


        /// <summary>
        /// A culture kept apart from the user's own culture, so numbers and dates sent to SQL
        /// Server do not change with the UI language. For example, 1,5 in a Swedish UI must still
        /// go out as 1.5.
        /// </summary>
        private CultureInfo cultureSql;                                                          // The culture used when comunicating with the SQL Server

        /// <summary>
        /// Only System.Windows.Forms is imported among the timer namespaces, so this is the Windows
        /// Forms Timer. Its Tick runs on the UI thread. The field is readonly, so the same timer
        /// object is used for the whole life of the form.
        /// </summary>
        private readonly Timer timerWait = new Timer();    // A generic timer used to set a certain wait, for example when a query is sent to the database before the results have been set

        /// <summary>
        /// Arrays of structs. Reading an element gives a copy, so a change to the copy does not
        /// change the array unless it is written back by index.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;                                         // The Maindatabastables struct table            
        private DocumentSize[] documentSize;                                                    // The Documentsize struct table  


        /// <summary>
        /// A float. With 96 dpi the value is 96 / 2.54, about 37.8 pixels per cm.
        /// </summary>
        private float floatPixelPerCm;                                                          // Used when determening how many pixels there is one centimeter

        private Users[] user;                                                                   // The user struct table                                    
        private Users2[] user2;                                                                 // The user2 struct table                             
        /// <summary>
        /// A single struct value, not a reference into user2. Changes to one are not seen in the
        /// other.
        /// </summary>
        private Users2 loggedInUser;                                                            // The user2 struct for the logged in user
        private Terms[] term;                                                                   // The Terms struct table                    
        private Units[] unit;                                                                   // The Units struct table                  
        /// <summary>
        /// Public, unlike the other tables, so callers can fill the currency table directly.
        /// </summary>
        public Currencies[] currency;                                                     // The Currencies struct table   
        private Vats[] vat;                                                                     // The Vats struct table 
        private PriceGroup[] priceGroup;                                                        // The Pricegroup struct table  
        private DatabaseConnections[] databaseConnection;                                       // The DatabaseConnections struct table
        /// <summary>
        /// Also a struct copy, separate from the databaseConnection array.
        /// </summary>
        private DatabaseConnections databaseConnection2;                                        // The DatabaseConnections struct that the program is currently using    
        private Countries[] country;                                                            // The Countries struct table
        private Backups[] backup;
        private Titles[] title;
        private StandardDiscounts[] standardDiscount;                                           // The StandardDiscounts struct table

        private bool boolMessageValidate;                                                       // Show validation messages
        private bool boolMessageDelete;                                                         // Show delete messages
        private bool boolMessageHelp;                                                           // Show messages that can help you understand the programs functionality

        
        /// <summary>
        /// A short, so the cap can never be above 32767, whatever the database holds.
        /// </summary>
        private short searchMaxResults;                                                          // The maximum amount of search results we will display in our listview (database might have many more that could be displayed to the user)

        /// <summary>
        /// A value of 0 turns the minimum off, so 0 cannot also be used as a real starting number.
        /// </summary>
        private long minimumOrderNumber;                                                        // The minimum order number. If it is 0, do not use minimum order number.
        private bool separateOrderNumber;                                                       // True if bills, credit bills and payments uses separate order number theme. False to use one and same order number theme for all documents.
        /// <summary>
        /// An increment of 0 would give the same number every time, which is why zero is not
        /// allowed. For example, from 1000 an increment of 10 gives 1010, and -10 gives 990.
        /// </summary>
        private int increamentOrderNumber;                                                      // Increamentation for orders. May not be zero. If negative number, decreamentation is the result.

        private long minimumTicketNumber;                                                       // The minimum ticket number. If it is 0, do not use minimum ticket number.
        /// <summary>
        /// The same zero rule as for orders. A negative value counts down.
        /// </summary>
        private int increamentTicketNumber;                                                     // Increamentation for tickets. May not be zero. If negative number, decreamentation is the result.

        private long minimumAgreementNumber;                                                    // The minimum agreement number. If it is 0, do not use minimum agreement number.
        /// <summary>
        /// The same zero rule. From 500 an increment of -1 gives 499, 498 and so on.
        /// </summary>
        private int increamentAgreementNumber;                                                  // Increamentation for agreements. May not be zero. If negative number, decreamentation is the result.

        private long minimumCustomerNumber;                                                     // The minimum customer number.If it is 0, do not use minimum customer number.
        /// <summary>
        /// The same zero rule as for the other number series.
        /// </summary>
        private int increamentCustomerNumber;                                                   // Increamentation for customers. May not be zero. If negative number, decreamentation is the result.
        private bool generateCustomerNumber;                                                    // True if program automatically must generate customer numbers, based on minimu number and increament.

        private long minimumFeeNumber;                                                          // The minimum fee number. If it is 0, do not use minimum fee number.
        /// <summary>
        /// The same zero rule as for the other number series.
        /// </summary>
        private int increamentFeeNumber;                                                        // Increamentation for fees. May not be zero. If negative number, decreamentation is the result.

        private bool useAdvancedFileSettings;                                                   // True if program must load liscens, setting and files from database theme. False if not.
        private string fileNameFileSettings;                                                    // Used by Ekonomi Pay to identify program settings
        private string fileNameFileUsers;                                                       // Used by Ekonomi Pay to identify terminals and users

        /// <summary>
        /// Only 0 through 4 have a meaning. A short will still hold any other value.
        /// </summary>
        private short currentPasswordSecurity;                                                  // Number indicating level of security when it comes to passwords, 0=none, 1=1 or more letters, 2=8 or more letters, 3=upper and lower case letters, 4=numbers and special characters

        private long minimumBillNumber;                                                         // The minimum bill number. If it is 0, do not use minimum bill number.
        /// <summary>
        /// The same zero rule. When separateOrderNumber is false, one shared series is meant to be
        /// used for all documents instead.
        /// </summary>
        private int increamentBillNumber;                                                       // Increamentation for bills. May not be zero. If negative number, decreamentation is the result.

        private long minimumCreditBillNumber;                                                   // The minimum credit bill number. If it is 0, do not use minimum credit bill number.
        private int increamentCreditBillNumber;                                                 // Increamentation for credit bills. May not be zero. If negative number, decreamentation is the result.

        private bool ocrUse;                                                                    // True if bill and bill remind notifications must have a ocr number. True is default.
        private bool ocrCustomerNumber;                                                         // True is ocr number must use customer number.
        private bool ocrBillNumber;                                                             // True is ocr number must use batch number.
        private bool ocrOrganisationNumber;                                                     // True is ocr number must use organisation number.
        /// <summary>
        /// The three order values set where each part goes in the OCR number, so two parts should
        /// not share the same order value.
        /// </summary>
        private short ocrCustomerNumberOrder;                                                   // The order for customer number
        private short ocrBillNumberOrder;                                                       // The order for batch number
        private short ocrOrganisationNumberOrder;                                               // The order for organisation number
        /// <summary>
        /// A short, so the largest non-zero limit is 32767. Zero means no limit, so 0 cannot act as
        /// a real limit.
        /// </summary>
        private short maximumOcrNumber;                                                         // The maximum ocr number that may be generated. If zero, no limitation.
        private short minimumOcrNumber;                                                         // The minimum ocr number that may be generated. If zero, no limitation.
        /// <summary>
        /// Only "Before" or "After" have a meaning. The check is a string compare, so case and
        /// spelling matter.
        /// </summary>
        private string fillOcrNumber;                                                           // How the ocr number must be completed, "Before" or "After".

        /// <summary>
        /// Limited to 1 through 20 by the rule above, though a short allows much more.
        /// </summary>
        private short maxBillRemind;                                                            // This is the max amount of times to remind in bills. Ranges 1-20.
        /// <summary>
        /// Stored in öre, so 6000 means 60 kronor. A short cannot go above 32767 öre, which is
        /// 327.67 kronor.
        /// </summary>
        private short feeBillRemind;                                                            // This is the fee to add to a new bill remind. Is stored in öre.
        private bool maxOneBillRemind;                                                          // False if more than one bill remind may be created. True if only one ekonr=1 bill remind may be created.
        private bool boolRebillRees;                                                            // True if remind fee must be included in saved bill remind. False if not, and total becomes too high in the bill remind.
        private bool boolUpdateFeeDescription;                                                  // True if description in fee table matches bill quantity
        private string strUpdateFeeDescription;                                                 // Bill description if fee table description matches it

        /// <summary>
        /// Limited to 0 through 4. With 2 decimals, 12.345 is shown as 12.35.
        /// </summary>
        private short intDecimals;                                                              // The amount of decimals that may be displayed in maskedtextboxes and writen in textboxes. 0 to 4.

        private bool saveFileAuto;                                                              // True if program automatically must save pdf files
        /// <summary>
        /// Only the dpi values listed above are meant. At 300 dpi an A4 width of 21 cm becomes
        /// about 2480 pixels.
        /// </summary>
        private short saveFileResolution;                                                       // The resolution of saved images in pdf file dpi, 150, 200, 300, 600, 1200
        private short saveFileBit;                                                              // The bit max value of saved images in pdf file
        /// <summary>
        /// The value is compared as text, so "png" and "PNG" are not the same.
        /// </summary>
        private string saveFileFormat;                                                          // Use "png" or "jpg" to keep vector graphics for saved document
        private bool saveFileTransparent;                                                       // True if saved documents must have a transparent background
        private string saveFileNameBill;                                                        // Standard file name for saved bills
        private string saveFileNameBillRemind;                                                  // Standard file name for saved bill reminds
        private string saveFileNameCreditBill;                                                  // Standard file name for saved credit bills
        private string saveFileNameDocumentCustomer;                                            // Standard file name for saved customer documents
        private string saveFileNameDocumentAgreement;                                           // Standard file name for saved agreement documents
        private string saveFileNameDocumentCancel;                                              // Standard file name for saved cancel confirm documents
        private string saveFileNameOffer;                                                       // Standard file name for saved offers

        private string saveFilePathBill;                                                        // Standard file path for saved bills
        private string saveFilePathBillRemind;                                                  // Standard file path for saved bill reminds
        private string saveFilePathCreditBill;                                                  // Standard file path for saved credit bills
        private string saveFilePathDocumentCustomer;                                            // Standard file path for saved customer documents
        private string saveFilePathDocumentAgreement;                                           // Standard file path for saved agreement documents
        private string saveFilePathDocumentCancel;                                              // Standard file path for saved cancel confirm documents
        private string saveFilePathOffer;                                                       // Standard file path for saved offers

        private bool saveFileBillPrintDate;                                                     // Include print date when saving bill as PDF file
        private bool saveFileBillRemindPrintDate;                                               // Include print date when saving bill remind as PDF file
        private bool saveFileCreditBillPrintDate;                                               // Include print date when saving credit bill as PDF file
        private bool saveFileDocumentCustomerPrintDate;                                         // Include print date when saving customer document as PDF file
        private bool saveFileDocumentAgreementPrintDate;                                        // Include print date when saving agreement document as PDF file
        private bool saveFileDocumentCancelPrintDate;                                           // Include print date when saving confirm cancel document as PDF file
        private bool saveFileOfferPrintDate;                                                    // Include print date when saving offer as PDF file

        private bool saveFileBillDocumentDate;                                                  // Include document date when saving bill as PDF file
        private bool saveFileBillRemindDocumentDate;                                            // Include document date when saving bill remind as PDF file
        private bool saveFileCreditBillDocumentDate;                                            // Include document date when saving credit bill as PDF file
        private bool saveFileDocumentCustomerDocumentDate;                                      // Include document date when saving customer document as PDF file
        private bool saveFileDocumentAgreementDocumentDate;                                     // Include document date when saving agreement document as PDF file
        private bool saveFileDocumentCancelDocumentDate;                                        // Include document date when saving confirm cancel document as PDF file
        private bool saveFileOfferDocumentDate;                                                 // Include document date when saving offer as PDF file

        private string pdfTitle;                                                                // Include title in pdf properties
        private string pdfAuthor;                                                               // Include author in pdf properties
        private string pdfSubject;                                                              // Include subject in pdf properties
        private string pdfKeywords;                                                             // Include keywords in pdf properties

        private bool pdfSecurityBill;                                                           // Permissions for bill security
        private bool pdfSecurityBillRemind;                                                     // Permissions for bill remind security
        private bool pdfSecurityCreditBill;                                                     // Permissions for credit bill security
        private bool pdfSecurityDocumentAgreement;                                              // Permissions for agreement document security
        private bool pdfSecurityDocumentCustomer;                                               // Permissions for customer document security
        private bool pdfSecurityDocumentCancel;                                                 // Permissions for cancel confirm document security

        /// <summary>
        /// Both passwords are kept as plain strings for the whole life of the form.
        /// </summary>
        private string pdfUserPassword;                                                         // User password for pdf security
        private string pdfOwnerPassword;                                                        // Owner password for pdf security

        /// <summary>
        /// The flag picks between two key lengths only: false means 128 bit.
        /// </summary>
        private bool pdfEncrypted40Bit;                                                         // True to use 40 bit encryption. False to use 128 bit encryption.
        private bool pdfPermitAccessibilityExtractContent;                                      // True to allow accessing of contents
        private bool pdfPermitAnnotations;                                                      // True to allow annotations
        private bool pdfPermitAssembleDocument;                                                 // True to allow assembly of document
        private bool pdfPermitExtractContent;                                                   // True to allow extraking of content
        private bool pdfPermitFormsFill;                                                        // True to allow filling in forms
        private bool pdfPermitFullQualityPrint;                                                 // True to allow full quality print
        private bool pdfPermitModifyDocument;                                                   // True to allow modification of document
        private bool pdfPermitPrint;                                                            // True to allow printing


        private bool boolOptimizePerformance;                                                   // True if several queries should be started when a selection is changed in listview's. Multithreading programming.

        private short maxDropDown;                                                              // This is the default maximum amount of dropdown in suggesting comboboxes. This is a user setting since screen sizes are not equal.
        private bool fillCustomerComboBoxes;                                                    // False if customer comboboxes should not be fillt.

        private bool boolInsertDocumentAgreement;                                               // True if an agreement document must be inserted in database when a new agreement is saved
        private bool boolInsertDocumentAgreementAsk;                                            // True if an ask dialog box must ask the user if an agreement document is to be inserted in the database
        private bool boolInsertDocumentCancel;                                                  // True if a confirm cancelation document must be inserted in database when a new agreement is saved with cancelation date
        private bool boolInsertDocumentCancelAsk;                                               // True if an ask dialog box must ask the user if a confirm cancellation document is to be inserted in the database

        private bool boolAdvancedSearchAuto;                                                    // Automatically show more search options if there is a customer or agreement search history
        private bool boolAdvancedSearchOpen;                                                    // Always show more search options on program start-up

        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        private bool boolIncludeAllSubstrings;

        /// <summary>
        /// Only 0 through 4 have a meaning. Any value other than 0 also saves the result set,
        /// whatever the history size is.
        /// </summary>
        public int customerSearchHistory;                                                       // The size of how mutch information should be saved to the search history (listbox). 0=nothing(default), 1=search only, 2=search+results, 3=search+results+customer(all info), 4=search+results+customer+agreements(all info). If its not 0 it also saves the result set to a temporary group name, independent of the search history list size indicator.
	
	    	private string sqlOrderResults;                                                         // This is the same sql as in the filling of the listview

        private string emailSmptServer;                                                         // Smpt server, for example "smtp.live.com" for hotmail, "smtp.gmail.com" for gmail, any smtp server ip address or even localhost
        /// <summary>
        /// The port is kept as a string. It must be parsed before use, and text that is not a
        /// number will fail at that point.
        /// </summary>
        private string emailPort;                                                               // Port number. Standard is 587.
        /// <summary>
        /// Seconds, in a short.
        /// </summary>
        private short emailTimeOut;                                                             // Time out of connection attempts to client in seconds.
        private string emailPickupDirectoryLocation;                                            // Location of any pickup directory, if we use that, o.k. directory folder must exist.
        private bool emailSpecifiedPickupDirectory;                                             // True if we use a pickup directory location, or false if we are connecting to client directly.
        private string emailFileName;                                                           // The attached filename.
        /// <summary>
        /// Milliseconds, limited by the short type to 32767.
        /// </summary>
        private short emailWait;                                                                // Wait, in ms, between email sendings.
        private short emailMax;                                                                 // Maximum amount of email sendings at the same time.
        private bool emailPreventSleepMode;                                                     // Prevent sleep mode or similar.
        private string emailUsername;                                                           // Your email account username.
        private string emailPassword;                                                           // Your email account password.
        private bool emailSsl;                                                                  // Consequence of the others above, for most providers it is true as gmail, hotmail etc.

        private string cultureName;

        /// <summary>
        /// A Windows code page number. For example, 65001 is UTF-8 and 1252 is Western European.
        /// </summary>
        public int encodingCodePage;

        public int intUpdateCurrentListMax;

        public int noteFileOption;
        public string noteFileFolder;

        public int customerFileOption;
        public string customerFileFolder;

        public string saveFileNameTextDocument;                                                 // Standard file name for saved text documents
        public string saveFilePathTextDocument;                                                 // Standard file path for saved text documents
        public bool saveFileDateTextDocument;                                                   // Include date when saving document as text file

        public bool customerAddCities;                                                          // Whether to add cities to swedish address db or not
        public bool customerAddCitiesCapital;                                                   // Whether to use first letter capital or all names in swedish address db or not
        public bool customerSuggestCity;
        public bool customerSuggestCountry;

        private string strStandard_CustomerName;                                                // Standard translated word
        private string strStandard_CustomerNumber;                                              // Standard translated word
        private string strStandard_OrgNr;                                                       // Standard translated word
        private string strStandard_Order;                                                       // Standard translated word
        private string strStandard_OrderAgreement;                                              // Standard translated word
        private string strStandard_OrderService;                                                // Standard translated word
        private string strStandard_OrderFee;                                                    // Standard translated word
        private string strStandard_Bill;                                                        // Standard translated word
        private string strStandard_BillRemind;                                                  // Standard translated word
        private string strStandard_CreditBill;                                                  // Standard translated word
        private string strStandard_Payment;                                                     // Standard translated word
        private string strStandard_OCRfile;                                                     // Standard translated word
        private string strStandard_Customer;                                                    // Standard translated word
        private string strStandard_All;                                                         // Standard translated word
        private string strStandard_Yes;                                                         // Standard translated word
        private string strStandard_No;                                                          // Standard translated word
        private string strStandard_UnknownFormat;                                               // Standard translated word
        private string strStandard_Message;                                                     // Standard translated word
        private string strStandard_ErrorMessage;                                                // Standard translated word
        private string strStandard_QuestionMessage;                                             // Standard translated word
        private string strStandard_CouldNotFindAny;                                             // Standard translated text
        private string strStandard_ThatMatchesCriteria;                                         // Standard translated text
        private string strStandard_Bills;                                                       // Standard translated word
        private string strStandard_BillReminds;                                                 // Standard translated word
        private string strStandard_CreditBills;                                                 // Standard translated word
        private string strStandard_Document;                                                    // Standard translated word
        private string strStandard_Documents;                                                   // Standard translated word
        private string strStandard_DocumentCustomer;                                            // Standard translated word
        private string strStandard_DocumentsCustomer;                                           // Standard translated word
        private string strStandard_DocumentAgreement;                                           // Standard translated word
        private string strStandard_DocumentsAgreement;                                          // Standard translated word
        private string strStandard_DocumentCancel;                                              // Standard translated word
        private string strStandard_DocumentsCancel;                                             // Standard translated word
        private string strStandard_Offer;                                                       // Standard translated word
        private string strStandard_Offers;                                                      // Standard translated word
        private string strStandard_Template;                                                    // Standard translated word
        private string strStandard_TemplateService;                                             // Standard translated word
        private string strStandard_TemplateAgreement;                                           // Standard translated word
        private string strStandard_TemplateFee;                                                 // Standard translated word
        private string strStandard_CancelConfirm;                                               // Standard translated word
        private string strStandard_Ticket;                                                      // Standard translated word
        private string strStandard_Tickets;                                                     // Standard translated word
        private string strStandard_Note;                                                        // Standard translated word
        private string strStandard_TableNote;                                                   // Standard translated word
        private string strStandard_Email;                                                       // Standard translated word
        private string strStandard_EmailTemplate;                                               // Standard translated word
        private string strStandard_NewName;                                                     // Standard translated word
        private string strStandard_Search;                                                      // Standard translated word
        private string strStandard_PrimaryConnection;                                           // Standard translated word
        private string strStandard_Company;                                                     // Standard translated text
        private string strStandard_OurReference;                                                // Standard translated text
        private string strStandard_YourReference;                                               // Standard translated text
        private string strStandard_Verification;                                                // Standard translated text
        private string strStandard_SearchString;                                                // Standard translated text
        private string strStandard_Terminated;                                                  // Standard translated text
        private string strStandard_StockTransaction;                                            // Standard translated text
        private string strStandard_Custom;                                                      // Standard translated word
        private string strStandard_Files;                                                       // Standard translated word
        private string strStandard_TextDocument;                                                // Standard translated word
        private string strStandard_PrintedFile;                                                 // Standard translated word
        private string strStandard_StoredFileDatabase;                                          // Standard translated word
        private string strStandard_StoredFileDirectory;                                         // Standard translated word
        private string strStandard_CreatedFiles;                                                // Standard translated word
        private string strStandard_None;                                                        // Standard translated word
        /// <summary>
        /// A short used as a switch or level for the list view tooltip. It is public, so callers
        /// can change it.
        /// </summary>
        public short showToolTipListView;

        /// <summary>
        /// Each of these three string arrays lists the choices for one combo box. The int fields
        /// below hold the chosen values alongside them.
        /// </summary>
        public string[] strDataType;
        public string[] strFileType;
        public string[] strTextType;
        /// <summary>
        /// Public, so the caller can read it once the dialog has closed.
        /// </summary>
        public bool Export;
        public int intDataType;
        public int intFileType;
        public int intTextType;


        /// <summary>
        /// Private, unlike the public boolLoadFinished, so only this form can change it.
        /// </summary>
        private bool formOpen;


        /// <summary>
        /// components starts as null and is only filled when the designer adds a part that needs
        /// disposing. The check makes this method do nothing when it is still null.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
    }
}
