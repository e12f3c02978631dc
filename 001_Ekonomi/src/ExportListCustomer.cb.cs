/*
 * Declares the fields of a partial Windows Forms Form class and one cleanup method. The controls
 * are check boxes, each paired with a combo box of the same suffix, plus private file, data and
 * text type selectors, OK and Cancel buttons and a tooltip. The other fields hold directories,
 * server and TCP connection values, number ranges, OCR, PDF, email and save-file options, and
 * standard text strings. No field is given a value in these declarations, so each starts at its
 * type's default (null, false, zero or Color.Empty) until other code assigns it. DisposeComponents
 * releases the component container and does nothing when that container was never created.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Common;
using System.Net.Sockets;
using System.IO.Pipes;
using System.Threading;
using System.Globalization;
using Microsoft.Win32;

namespace Ekonomi
{
	public partial class ExportListCustomer:Form
	{
		/// <summary>
		/// Starts as false, like every bool field in this class, until something assigns it.
		/// </summary>
		private bool formOpen;

		private System.Windows.Forms.GroupBox groupBoxFile;
		/// <summary>
		/// The text type selector is private, like the file type and data type selectors further
		/// down, so only code inside this class can reach them.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxTextType;
		private System.Windows.Forms.Label labelTextType;
		/// <summary>
		/// From here the per-field check boxes are public, so code outside the form can read or
		/// change their Checked state directly. Each has a public combo box with the same suffix,
		/// such as checkBoxCity and comboBoxCity, or checkBoxPostZipCode and comboBoxPostZipCode.
		/// </summary>
		public System.Windows.Forms.CheckBox checkBoxCompany;
		public System.Windows.Forms.CheckBox checkBoxCustomerNumber;
		public System.Windows.Forms.CheckBox checkBoxOrganisationNumber;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.CheckBox checkBoxName;
		public System.Windows.Forms.CheckBox checkBoxAddress1;
		public System.Windows.Forms.CheckBox checkBoxAddress2;
		public System.Windows.Forms.CheckBox checkBoxZipCode;
		public System.Windows.Forms.CheckBox checkBoxCity;
		public System.Windows.Forms.CheckBox checkBoxCountry;
		public System.Windows.Forms.CheckBox checkBoxPhone;
		public System.Windows.Forms.CheckBox checkBoxFax;
		public System.Windows.Forms.CheckBox checkBoxWeb;
		public System.Windows.Forms.CheckBox checkBoxPostCountry;
		public System.Windows.Forms.CheckBox checkBoxPostCity;
		public System.Windows.Forms.CheckBox checkBoxPostZipCode;
		public System.Windows.Forms.CheckBox checkBoxPostAddress2;
		public System.Windows.Forms.CheckBox checkBoxPostAddress1;
		public System.Windows.Forms.CheckBox checkBoxEmail;
		public System.Windows.Forms.CheckBox checkBoxTermDays;
		public System.Windows.Forms.CheckBox checkBoxYourReference;
		public System.Windows.Forms.CheckBox checkBoxOurReference;
		public System.Windows.Forms.CheckBox checkBoxInterest;
		public System.Windows.Forms.CheckBox checkBoxOther;
		private System.Windows.Forms.ComboBox comboBoxFileType;
		private System.Windows.Forms.Label labelDataType;
		private System.Windows.Forms.ComboBox comboBoxDataType;
		/// <summary>
		/// Each of these public combo boxes matches a check box above by suffix, the postal ones
		/// included. Being public fields rather than properties, their references can also be
		/// replaced from outside the form.
		/// </summary>
		public System.Windows.Forms.ComboBox comboBoxCompany;
		public System.Windows.Forms.ComboBox comboBoxCustomerNumber;
		public System.Windows.Forms.ComboBox comboBoxOrganisationNumber;
		public System.Windows.Forms.ComboBox comboBoxName;
		public System.Windows.Forms.ComboBox comboBoxAddress1;
		public System.Windows.Forms.ComboBox comboBoxAddress2;
		public System.Windows.Forms.ComboBox comboBoxZipCode;
		public System.Windows.Forms.ComboBox comboBoxCity;
		public System.Windows.Forms.ComboBox comboBoxCountry;
		public System.Windows.Forms.ComboBox comboBoxPhone;
		public System.Windows.Forms.ComboBox comboBoxFax;
		public System.Windows.Forms.ComboBox comboBoxWeb;
		public System.Windows.Forms.ComboBox comboBoxEmail;
		public System.Windows.Forms.ComboBox comboBoxTermDays;
		public System.Windows.Forms.ComboBox comboBoxYourReference;
		public System.Windows.Forms.ComboBox comboBoxOurReference;
		public System.Windows.Forms.ComboBox comboBoxInterest;
		public System.Windows.Forms.ComboBox comboBoxOther;
		public System.Windows.Forms.ComboBox comboBoxPostCountry;
		public System.Windows.Forms.ComboBox comboBoxPostCity;
		public System.Windows.Forms.ComboBox comboBoxPostZipCode;
		public System.Windows.Forms.ComboBox comboBoxPostAddress2;
		public System.Windows.Forms.ComboBox comboBoxPostAddress1;
		/// <summary>
		/// The OK and Cancel buttons stay private, unlike the per-field controls, so outside code
		/// cannot reach them through fields.
		/// </summary>
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.ToolTip toolTipListView;
		/// <summary>
		/// Stays null until a Container is created and assigned. DisposeComponents checks for that
		/// before disposing it, and disposing a Container also disposes every component that was
		/// added to it.
		/// </summary>
		private System.ComponentModel.Container components;
		public bool boolLoadFinished;
		public string selectedLanguage;
		public string strDecimal;
		private bool releaseVersion;
		private string thisProgramName;
		private string thisProgramVersion;
		private DateTime thisProgramVersionDate;
		/// <summary>
		/// These scale values are public doubles that default to 0.0 until assigned.
		/// </summary>
		public double autoScaleRatioX;
		public double autoScaleRatioY;
		public double autoScaleExtraX;
		public double autoScaleExtraY;
		/// <summary>
		/// Color is a struct, so these three default to Color.Empty, not to null, until they are
		/// assigned.
		/// </summary>
		public Color colorSavedText;
		public Color colorChangedText;
		public Color colorInvalidText;
		/// <summary>
		/// Both counters are short, so they hold values from -32768 to 32767. Being public, any
		/// caller can reset or raise them.
		/// </summary>
		public short connectionAttempt;
		public short maxConnectionAttempt;
		/// <summary>
		/// Because the field is readonly, it can only be set in an initializer or a constructor and
		/// is never replaced afterwards, so every user of the form shares one Random instance.
		/// Random is not thread-safe, so calls on it belong on one thread.
		/// </summary>
		public readonly Random randNum;
		public short licenseType;
		private string serverKey;
		private string serverPipe;
		private string userDefinedServerKey;
		private string strHistorySqlQuery;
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
		private short maxLoadAttempts;
		private short maxSaveAttempts;
		private short timeBetweenSaveLoad;
		private bool boolLocalServer;
		private string currentServer;
		private string currentConnectionName;
		private string currentUserName;
		/// <summary>
		/// Held as a plain string field, like the other user and server values in this group, and
		/// null until assigned.
		/// </summary>
		private string currentUserPassword;
		private short serverTimeOut;
		private bool boolTcpClient;
		private string currentTcpIPAdress;
		private int currentTcpPort;
		private short serverTimeOutTcp;
		private short serverAttemptsTcp;
		private int serverTimeOutTcpIncrement;
		private string localIpAddress;
		private string localMachineName;
		private string localUserName;
		/// <summary>
		/// Null until assigned. Formatting or parsing calls that receive a null IFormatProvider
		/// fall back to the current thread culture rather than failing.
		/// </summary>
		private CultureInfo cultureSql;

		/// <summary>
		/// A Windows Forms timer raises Tick on the UI thread through the message loop, so its
		/// handlers can touch controls directly. Being readonly, the reference is fixed once it is
		/// set in an initializer or a constructor.
		/// </summary>
		private readonly System.Windows.Forms.Timer timerWait;

		/// <summary>
		/// Every array field from here on is null until assigned, so indexing one or reading its
		/// Length before that throws NullReferenceException.
		/// </summary>
		private MainDatabaseTables[] mainDatabaseTable;
		private DocumentSize[] documentSize;
		private float floatPixelPerCm;
		private Users[] user;
		private Users2[] user2;
		private Users2 loggedInUser;
		private Terms[] term;
		private Units[] unit;
		public Currencies[] currency;
		private Vats[] vat;
		private PriceGroup[] priceGroup;
		private DatabaseConnections[] databaseConnection;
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
		/// Each minimum...Number field is a long, while its increament...Number partner is an int.
		/// Adding the two yields a long, for example 1000000000000 + 5 = 1000000000005, with no
		/// overflow at int range.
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
		private bool ocrUse;
		private bool ocrCustomerNumber;
		private bool ocrBillNumber;
		private bool ocrOrganisationNumber;
		private short ocrCustomerNumberOrder;
		private short ocrBillNumberOrder;
		private short ocrOrganisationNumberOrder;
		/// <summary>
		/// Both bounds are short and default to 0, so until they are assigned the minimum and the
		/// maximum are equal.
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
		/// A short that defaults to 0 until assigned.
		/// </summary>
		private short intDecimals;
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
		/// These PDF flags, like the permit flags below, default to false until assigned.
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
		/// A public int that defaults to 0, with no property to check what outside code assigns.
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
		public bool customerAddCities;
		public bool customerAddCitiesCapital;
		public bool customerSuggestCity;
		public bool customerSuggestCountry;
		/// <summary>
		/// The strStandard_ strings are null until assigned. String concatenation in C# treats null
		/// as empty, so joining one that is still unassigned into a message adds no text and throws
		/// nothing.
		/// </summary>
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
		private string strStandard_OCRfile;
		private string strStandard_Customer;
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
		private string strStandard_DocumentCustomer;
		private string strStandard_DocumentsCustomer;
		private string strStandard_DocumentAgreement;
		private string strStandard_DocumentsAgreement;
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
		/// A public short, so outside code can change it directly.
		/// </summary>
		public short showToolTipListView;
		/// <summary>
		/// A public string array that is null until assigned, like strFileType and strTextType
		/// below, so outside code can replace the whole array as well as its entries.
		/// </summary>
		public string[] strDataType;

		public string[] strFileType;
		public string[] strTextType;
		/// <summary>
		/// Public, so outside code can read or set it directly. It defaults to false.
		/// </summary>
		public bool Export;
		/// <summary>
		/// These three public ints default to 0, and nothing in the class limits the values that
		/// outside code may assign to them.
		/// </summary>
		public int intDataType;
		public int intFileType;
		public int intTextType;

		/// <summary>
		/// Copies components into a local before the test, so the null check and the Dispose call
		/// act on the same reference. When the container was never created the method does nothing;
		/// otherwise disposing it also disposes each component added to it.
		/// </summary>
		private void DisposeComponents()
		{
			System.ComponentModel.Container container = components;
			if (container != null)
			{
				container.Dispose();
			}
		}
	}
}
