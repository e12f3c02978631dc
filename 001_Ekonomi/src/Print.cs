/*
 * Declares the state of the Print form, a Windows Forms window that derives from Form. That state
 * covers the controls of a layout editor (menus, drawing panel, tabs, input boxes, dialogs), the
 * printing components, setting values, translated label strings, and the arrays holding print
 * objects, undo entries, a copy slot and barcode data. Only fields appear here, so this code sets
 * no call order. Their initializers run in textual order when an instance is created, before any
 * constructor body. Fields without an access modifier are private to the class; those marked
 * public can be read and written by other classes.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.Data.SqlClient;
using System.IO.Compression;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Drawing.Text;

using BarcodeLib;

namespace Ekonomi
{
	public partial class Print : System.Windows.Forms.Form
	{
		/// <summary>
		/// Nothing assigns these two Graphics references here, so each is null until set, and any
		/// drawing through them must happen after that.
		/// </summary>
		Graphics graphicsPanelWidth;
		Graphics graphicsPanelHeight;
		
		/// <summary>
		/// Has a fixed 11 slots, and every element starts null. A read before assignment therefore
		/// yields null, and an index of 11 or more throws IndexOutOfRangeException.
		/// </summary>
		string[] stringTextType = new string[11];
		/// <summary>
		/// Holds thirty short values, all 0 at construction. Its length equals that of undoObject,
		/// so an index from 0 to 29 fits both arrays. If one index is used on both, keep the two
		/// sizes equal.
		/// </summary>
		short[] undoArrayNumber = new short[30];
		/// <summary>
		/// Starts at 0. C# widens short arithmetic to int, so storing a computed value back here
		/// needs a cast. To index the 30-slot undo arrays, a stored value must stay between 0 and
		/// 29.
		/// </summary>
		short intUndo = 0;
		
		/// <summary>
		/// A bool field defaults to false until assigned.
		/// </summary>
		bool boolBackup;
		
		/// <summary>
		/// Eight text fields for the alignment, line-alignment and direction choices. None is
		/// initialized here, so each is null until given a value.
		/// </summary>
		string strAlignmentNear;
		string strAlignmentCenter;
		string strAlignmentFar;
		string strLineAlignmentNear;
		string strLineAlignmentCenter;
		string strLineAlignmentFar;
		string strDirectionHorisontal;
		string strDirectionVertical;
		
		
		/// <summary>
		/// Public, so other classes can reach the text editor window through this form. It is null
		/// until assigned.
		/// </summary>
		public PrintTextEditor PrintTextForm;
		
		/// <summary>
		/// Four slots, all null at construction.
		/// </summary>
		string[] stringFigure = new string[4];
		
		private Button buttonTransferValues;
		
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripMenuItem toolStripMenuItemBarcode;
		private ToolStripMenuItem ToolStripMenuItemBarcodeEdit;
		private ToolStripMenuItem ToolStripMenuItemBarcodeDelete;

		/// <summary>
		/// Public like PrintTextForm, and likewise null until assigned.
		/// </summary>
		public PrintPost PrintPostForm;
		
		private Button buttonBarcode;
		
		
		
		/// <summary>
		/// Explicitly set to DrawingModes.None when the form instance is created.
		/// </summary>
		DrawingModes DrawingMode = DrawingModes.None;
		/// <summary>
		/// Both points start at (0, 0). Point is a value type, so assigning one to another variable
		/// copies X and Y rather than sharing one object.
		/// </summary>
		Point ptStart = new Point(0, 0);
		Point ptDifference = new Point(0, 0);
		
		/// <summary>
		/// Both are shorts that start at 0, with a range of -32768 to 32767.
		/// </summary>
		short selectedStart;
		short selectedLength;
		
		/// <summary>
		/// Starts false, as do the other bool fields without an initializer.
		/// </summary>
		bool formOpen;
		
		string strHideAdvanced;
		string strShowAdvanced;
		
		string strIndexAuto;
		
		/// <summary>
		/// Both flags start false at construction.
		/// </summary>
		bool firstLoad;
		bool templateChanged;
		
		/// <summary>
		/// Control fields like these are null until created and added to the form. Handlers that
		/// touch them must run only after that setup.
		/// </summary>
		MenuStrip menuStripMain;
		ToolStripMenuItem toolStripMenuItemFile;
		private Panel panelGraphics;
		/// <summary>
		/// In the usual Windows Forms pattern, non-visual components such as tool tips and dialogs
		/// are registered in this IContainer so they are disposed together with the form.
		/// </summary>
		private IContainer components;
		
		Label labelPositionX;
		Label labelPositionY;
		
		ContextMenuStrip contextMenuStripClick;
		ToolStripMenuItem toolStripMenuItemMoveBack;
		ToolStripMenuItem toolStripMenuItemMoveForward;
		ToolStripSeparator toolStripSeparator1;
		ToolStripMenuItem toolStripMenuItemImage;
		OpenFileDialog openFileDialog;
		ToolStripMenuItem toolStripMenuItemOpen;
		ToolStripMenuItem toolStripMenuItemRemove;
		ToolStripMenuItem toolStripMenuItemAdjust;
		
		Label labelRectangleSmoothing;
		Label labelWidth;
		Label labelHeight;
		Label labelRectangle;
		/// <summary>
		/// For a MaskedTextBox, the accepted input and the Text it returns depend on its Mask,
		/// which is not set by these declarations.
		/// </summary>
		MaskedTextBox maskedTextBoxPositionX;
		MaskedTextBox maskedTextBoxPositionY;
		MaskedTextBox maskedTextBoxWidth;
		MaskedTextBox maskedTextBoxHeight;
		MaskedTextBox maskedTextBoxRectangleSmoothing;
		Label labelLineWidth;
		/// <summary>
		/// A FontDialog returns the chosen font through its Font property only after ShowDialog
		/// returns DialogResult.OK.
		/// </summary>
		FontDialog fontDialogText;
		ToolStripMenuItem toolStripMenuItemNew;
		ToolStripMenuItem toolStripMenuItemOpenTemplate;
		ToolStripMenuItem toolStripMenuItemSaveTemplate;
		ToolStripMenuItem toolStripMenuItemSaveAsTemplate;
		ToolStripSeparator toolStripSeparator3;
		ToolStripSeparator toolStripSeparator2;
		ToolStripSeparator toolStripSeparator4;
		ToolStripMenuItem toolStripMenuItemExit;
		/// <summary>
		/// Like the open dialog, the SaveFileDialog's FileName is meaningful only after ShowDialog
		/// returns DialogResult.OK.
		/// </summary>
		SaveFileDialog saveFileDialog;
		private Panel panelWidth;
		private Panel panelHeight;
		private Button buttonAdd;
		
		MaskedTextBox maskedTextBoxLineWidth;
		Button buttonGraphicsColor;

		TabControl tabControlProperty;
		private TabPage tabPageObject;
		private TabPage tabPageDocument;
		
		/// <summary>
		/// The document size appears both in pixels (masked boxes) and in centimetres (plain text
		/// boxes). The cm boxes accept any typed text, so any number read from them has to be
		/// parsed.
		/// </summary>
		MaskedTextBox maskedTextBoxDocumentPixelHeight;
		MaskedTextBox maskedTextBoxDocumentPixelWidth;
		Label labelDocumentPixelHeight;
		Label labelDocumentPixelWidth;
		Label label1;
		Label label2;
		MaskedTextBox maskedTextBoxImageSize;
		Label labelImageSize;
		ComboBox comboBoxDocumentSize;
		TextBox textBoxDocumentCmHeight;
		TextBox textBoxDocumentCmWidth;
		
		ToolStripSeparator toolStripSeparator5;
		ToolStripMenuItem toolStripMenuItemDelete;
		ToolStripMenuItem redigeraToolStripMenuItem;
		ToolStripMenuItem toolStripMenuItemUndoDelete;
		private Button buttonLineHorizontal;
		private Button buttonLineVertical;
		private Button buttonRectangle;
		private Button buttonImage;
		
		/* Print Section - Related Items */
		private PrintDocument printDocument;
		/// <summary>
		/// PrintDialog and PageSetupDialog belong to System.Windows.Forms. They work on a
		/// PrintDocument set through their Document property, and neither has one assigned here.
		/// </summary>
		private PrintDialog printDialog;
		
		ToolStripMenuItem toolStripMenuItemPageSetup;
		PageSetupDialog pageSetupDialog;
		ToolStripMenuItem toolStripMenuItemPrintDialog;
		ToolStripSeparator toolStripSeparator6;
		private StatusStrip statusStrip;
		/// <summary>
		/// The four margin boxes are plain TextBox controls, not masked ones, so their content is
		/// free text until converted.
		/// </summary>
		private GroupBox groupBoxMargin;
		private Label labelMarginUp;
		private Label labelMarginDown;
		private TextBox textBoxMarginUp;
		private TextBox textBoxMarginDown;
		/// <summary>
		/// Its items and the selection index are not set here; SelectedIndex is -1 while nothing is
		/// selected.
		/// </summary>
		private ComboBox comboBoxNumberPages;
		private Label labelNumberPages;
		private Label labelMarginLeft;
		private Label labelMarginRight;
		private TextBox textBoxMarginLeft;
		private TextBox textBoxMarginRight;
		ToolStripMenuItem toolStripMenuItemUndo;
		ToolStripMenuItem toolStripMenuItemAdjustObject;
		ToolStripMenuItem toolStripMenuItemAdjustX;
		ToolStripMenuItem toolStripMenuItemAdjustY;
		ToolStripMenuItem toolStripMenuItemAdjustWidth;
		ToolStripMenuItem toolStripMenuItemAdjustHeight;
		ToolStripSeparator toolStripSeparator7;
		ToolStripSeparator toolStripSeparator8;
		/// <summary>
		/// Copy and Paste are menu items; the object they act on is held in the copyObject field
		/// declared below.
		/// </summary>
		ToolStripMenuItem toolStripMenuItemCopy;
		ToolStripMenuItem toolStripMenuItemPaste;
		Button buttonTextColor;
		/// <summary>
		/// RichTextBox keeps both plain Text and formatted Rtf. Reading one or the other gives
		/// different strings for the same content.
		/// </summary>
		RichTextBox richTextBoxText;
		Button buttonTextFont;
		Button buttonAutoindex;
		ComboBox comboBoxTextIndex;
		Label labelTextIndex;
		ComboBox comboBoxSelectObjectType;
		ComboBox comboBoxPriority;
		Label labelPriority;
		CheckBox checkBoxBillNotEqualsAgreement;
		CheckBox checkBoxBillEqualsAgreement;
		TextBox textBoxNumberContains;
		CheckBox checkBoxNumberContains;
		CheckBox checkBoxFormatOCR;
		ToolStripMenuItem toolStripMenuItemMove;
		ToolStripMenuItem toolStripMenuItemMovePageUp;
		ToolStripMenuItem toolStripMenuItemMovePageDown;
		TabControl tabControlType;
		TabPage tabPageType;
		TabPage tabPageText;
		ComboBox comboBoxTextDirection;
		Label labelTextDirection;
		ComboBox comboBoxTextLineAlignment;
		Label labelTextLineAlignment;
		ComboBox comboBoxTextAlignment;
		Label labelTextAlignment;
		TabPage tabPageCondition;
		TabPage tabPageFormat;
		MaskedTextBox maskedTextBoxExactly;
		CheckBox checkBoxExactly;
		CheckBox checkBoxOnePage;
		CheckBox checkBoxExpand;
		CheckBox checkBoxMove;
		/// <summary>
		/// The Post tab groups settings for the first page and for following pages separately. The
		/// first-page group has Y, add and max boxes, and the next-page group adds a start-Y box.
		/// </summary>
		TabPage tabPagePost;
		GroupBox groupBoxNextPage;
		MaskedTextBox maskedTextBoxNextPageStartY;
		Label labelStartNextPage;
		MaskedTextBox maskedTextBoxNextPageY;
		Label labelYNextPage;
		MaskedTextBox maskedTextBoxNextPageAdd;
		Label labelExpandNextPage;
		MaskedTextBox maskedTextBoxNextPageMax;
		Label labelMaxNextPage;
		GroupBox groupBoxFirstPage;
		MaskedTextBox maskedTextBoxFirstPageY;
		Label labelYFirstPage;
		MaskedTextBox maskedTextBoxFirstPageAdd;
		Label labelExpandFirstPage;
		MaskedTextBox maskedTextBoxFirstPageMax;
		Label labelMaxFirstPage;
		GroupBox groupBoxExpand;
		MaskedTextBox maskedTextBoxExpandCopyMargin;
		Label labelExpandCopyMargin;
		CheckBox checkBoxExpandCopy;
		CheckBox checkBoxCopy;
		/// <summary>
		/// Two from/to/change triples of masked boxes, suffixed 1 and 2.
		/// </summary>
		GroupBox groupBoxTextFormat;
		Label labelTextFormatChange;
		Label labelTextFormatTo;
		Label labelFormatTextFrom;
		MaskedTextBox maskedTextBoxTextFormatChange2;
		MaskedTextBox maskedTextBoxTextFormatChange1;
		MaskedTextBox maskedTextBoxTextFormatTo2;
		MaskedTextBox maskedTextBoxTextFormatFrom2;
		MaskedTextBox maskedTextBoxTextFormatTo1;
		MaskedTextBox maskedTextBoxTextFormatFrom1;
		Button buttonFirstPage;
		Button buttonSecondPage;
		Label labelRotate;
		/// <summary>
		/// A NumericUpDown defaults to Minimum 0, Maximum 100 and a decimal Value. These
		/// declarations set no other range.
		/// </summary>
		NumericUpDown numericUpDownRotate;
		Button buttonText;
		/// <summary>
		/// The titles tab has one TextBox and Label pair per document title. Eight boxes are
		/// declared, matching the eight strDocumentTitle fields further down.
		/// </summary>
		TabPage tabPageTexts;
		GroupBox groupBoxDocumentTitles;
		TextBox textBoxDocumentTitleCancelConfirm;
		Label labelDocumentTitleCancelConfirm;
		TextBox textBoxDocumentTitleAgreement;
		Label labelDocumentTitleAgreement;
		TextBox textBoxDocumentTitleCustomer;
		Label labelDocumentTitleCustomer;
		TextBox textBoxDocumentTitleLastBill;
		Label labelDocumentTitleLastBill;
		TextBox textBoxDocumentTitleCreditBill;
		Label labelDocumentTitleCreditBill;
		TextBox textBoxDocumentTitleBillRemind;
		Label labelDocumentTitleBillRemind;
		TextBox textBoxDocumentTitleBill;
		Label labelDocumentTitleBill;
		TextBox textBoxFocus;
		TextBox textBoxSumIsNotZeroReplace;
		CheckBox checkBoxSumIsNotZeroReplace;
		CheckBox checkBoxSumIsNotZero;
		/// <summary>
		/// A ToolTip attaches text to controls through SetToolTip. A second one, toolTipListView,
		/// is declared further down.
		/// </summary>
		ToolTip toolTip;
		TextBox textBoxDocumentTitleOffer;
		Label labelDocumentTitleOffer;
		TextBox textBoxDoesntContain;
		CheckBox checkBoxDoesntContain;
		TextBox textBoxDoesContain;
		CheckBox checkBoxDoesContain;
		CheckBox checkBoxFormatTextCase;
		CheckBox checkBoxFormatTextCapitals;
		TextBox textBoxFormatTextMax;
		Label labelFormatTextMax;
		TextBox textBoxID;
		Label labelID;
		ComboBox comboBoxIDNotVisible;
		Label labelIDNotVisible;
		ComboBox comboBoxIDVisible;
		Label labelIDVisible;
		Button buttonAutoPost;
		ComboBox comboBoxRectangle;
		
		/// <summary>
		/// Public and false at construction, so other classes can read it.
		/// </summary>
		public bool boolLoadFinished;
		
		/// <summary>
		/// A public string, null until assigned.
		/// </summary>
		public string strDecimal;
		
		bool releaseVersion;
		
		string thisProgramName;
		string thisProgramVersion;
		
		/// <summary>
		/// A DateTime field defaults to DateTime.MinValue until assigned.
		/// </summary>
		DateTime thisProgramVersionDate;
		
		/// <summary>
		/// Four public doubles, all 0.0 at construction. A value multiplied by any of them at that
		/// point comes out 0.
		/// </summary>
		public double autoScaleRatioX;
		public double autoScaleRatioY;
		public double autoScaleExtraX;
		public double autoScaleExtraY;
		
		/// <summary>
		/// Color is a struct; an unassigned Color field equals Color.Empty, which is not the same
		/// as a color with all components zero.
		/// </summary>
		public Color colorSavedText;
		public Color colorChangedText;
		public Color colorInvalidText;

		/// <summary>
		/// Both counters start at 0. As shorts they top out at 32767.
		/// </summary>
		public short connectionAttempt;
		public short maxConnectionAttempt;
		
		/// <summary>
		/// Being readonly, randNum can be assigned only in its declaration or in a constructor.
		/// With no initializer here, it stays null unless a constructor sets it.
		/// </summary>
		public readonly Random randNum;
		
		/// <summary>
		/// A short, 0 at construction.
		/// </summary>
		public short licenseType;
		
		string serverKey;
		string serverPipe;
		string userDefinedServerKey;
		
		string strHistorySqlQuery;

		ToolTip toolTipListView;

		#region Variable Directory
		/// <summary>
		/// mainDirectory is public and the other directory strings are private. All are null until
		/// assigned, and Path.Combine throws ArgumentNullException when passed a null part.
		/// </summary>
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
		#endregion
		
		#region Properties Settings Variable
		/// <summary>
		/// These attempt limits and the delay value are shorts that start at 0.
		/// </summary>
		short maxLoadAttempts;
		short maxSaveAttempts;
		
		short timeBetweenSaveLoad;
		
		/// <summary>
		/// Server, connection and user fields for the SQL Server connection (System.Data.SqlClient
		/// is imported), all unset here.
		/// </summary>
		bool boolLocalServer;
		string currentServer;
		string currentConnectionName;
		string currentUserName;
		string currentUserPassword;
		
		short serverTimeOut;
		
		/// <summary>
		/// The TCP port is an int. Valid TCP ports run from 0 to 65535, which a short could not
		/// hold above 32767.
		/// </summary>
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
		/// Null until assigned, so formatting or parsing with it before then falls back to whatever
		/// the called method does with a null provider.
		/// </summary>
		CultureInfo cultureSql;
		#endregion
		#region Properties Variable
		/// <summary>
		/// This and the other array fields initialized with [1] start with exactly one element.
		/// Index 0 exists from construction, and index 1 is out of range until the array is
		/// replaced or resized.
		/// </summary>
		MainDatabaseTables[] mainDatabaseTable = new MainDatabaseTables[1];
		DocumentSize[] documentSize = new DocumentSize[1];
		
		/// <summary>
		/// Starts at 0. Float division never throws: a nonzero value divided by 0 gives Infinity,
		/// and 0 divided by 0 gives NaN, so a cm-to-pixel conversion needs it set first.
		/// </summary>
		float floatPixelPerCm;
		
		Users[] user = new Users[1];
		Users2[] user2 = new Users2[1];
		/// <summary>
		/// A single Users2 value separate from the user2 array above.
		/// </summary>
		Users2 loggedInUser;
		
		Terms[] term = new Terms[1];
		Units[] unit = new Units[1];
		/// <summary>
		/// Public, unlike most neighbouring arrays, so other classes can read the currency list.
		/// </summary>
		public Currencies[] currency = new Currencies[1];
		Vats[] vat = new Vats[1];
		PriceGroup[] priceGroup = new PriceGroup[1];
		DatabaseConnections[] databaseConnection = new DatabaseConnections[1];
		/// <summary>
		/// Unlike the arrays, this one is created with the parameterless constructor when the form
		/// instance is made.
		/// </summary>
		DatabaseConnections databaseConnection2 = new DatabaseConnections();
		Countries[] country = new Countries[1];
		Backups[] backup = new Backups[1];
		Titles[] title = new Titles[1];
		
		StandardDiscounts[] standardDiscount = new StandardDiscounts[1];
		
		/// <summary>
		/// Three message flags, all false at construction.
		/// </summary>
		bool boolMessageValidate;
		bool boolMessageDelete;
		bool boolMessageHelp;

		short searchMaxResults;
		
		/// <summary>
		/// Each numbering series pairs a long minimum with an int increment. A long minimum near
		/// long.MaxValue plus an increment overflows silently in unchecked arithmetic.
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

		/// <summary>
		/// A flag plus two file-name strings.
		/// </summary>
		bool useAdvancedFileSettings;
		string fileNameFileSettings;
		string fileNameFileUsers;

		short currentPasswordSecurity;
		long minimumBillNumber;
		int increamentBillNumber;
		long minimumCreditBillNumber;
		int increamentCreditBillNumber;
		
		/// <summary>
		/// OCR settings: three include flags, three order shorts, min and max lengths, and a fill
		/// string.
		/// </summary>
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
		
		/// <summary>
		/// Both are shorts, 0 at construction.
		/// </summary>
		short maxBillRemind;
		short feeBillRemind;
		
		bool maxOneBillRemind;
		
		bool boolRebillRees;
		bool boolUpdateFeeDescription;
		string strUpdateFeeDescription;
		/// <summary>
		/// The decimals count is a short and starts at 0.
		/// </summary>
		short intDecimals;
		
		/// <summary>
		/// The save-file format, resolution and bit-depth settings, all unset here.
		/// </summary>
		bool saveFileAuto;
		short saveFileResolution;
		short saveFileBit;
		string saveFileFormat;
		bool saveFileTransparent;

		/// <summary>
		/// Seven document kinds each get a file name, a path, a print-date flag and a document-date
		/// flag, giving four groups of seven fields.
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
		
		/// <summary>
		/// PDF metadata strings, null until assigned.
		/// </summary>
		string pdfTitle;
		string pdfAuthor;
		string pdfSubject;
		string pdfKeywords;
		
		/// <summary>
		/// Six per-document security flags, all false at construction.
		/// </summary>
		bool pdfSecurityBill;
		bool pdfSecurityBillRemind;
		bool pdfSecurityCreditBill;
		bool pdfSecurityDocumentAgreement;
		bool pdfSecurityDocumentCustomer;
		bool pdfSecurityDocumentCancel;
		
		/// <summary>
		/// Password strings plus encryption and permission flags. Every permission bool starts
		/// false.
		/// </summary>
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
		
		/// <summary>
		/// The drop-down maximum is a short starting at 0.
		/// </summary>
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

		/// <summary>
		/// Public int, 0 at construction.
		/// </summary>
		public int customerSearchHistory;
		string sqlOrderResults;
		
		/// <summary>
		/// The port is held as a string and the timeout as a short, so the port needs parsing
		/// before numeric use.
		/// </summary>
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
		
		/// <summary>
		/// Public int, 0 until set. Encoding.GetEncoding(0) returns the system default encoding
		/// rather than throwing.
		/// </summary>
		public int encodingCodePage;
		public int intUpdateCurrentListMax;

		/// <summary>
		/// Two public option ints and two public folder strings for notes and customers.
		/// </summary>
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
		#endregion
		#region Variable Standard
		/// <summary>
		/// Translated label strings, private and null until filled in.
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
		#endregion

		#region Variable Common
		/// <summary>
		/// The strCommon_ strings are public so other classes can read these captions. Each is null
		/// until assigned.
		/// </summary>
		public string strCommon_Name;
		public string strCommon_Number;
		public string strCommon_OrderNumber;
		public string strCommon_ProductNumber;
		public string strCommon_ProductName;
		public string strCommon_BillNumber;
		public string strCommon_Date;
		public string strCommon_Reference;
		public string strCommon_Amount;
		public string strCommon_Currency;
		public string strCommon_ToAccount;
		public string strCommon_Payments;
		public string strCommon_Text;
		public string strCommon_PeriodStart;
		public string strCommon_PeriodEnd;
		public string strCommon_From;
		public string strCommon_To;
		public string strCommon_Subject;
		public string strCommon_LabelTemplate;
		public string strCommon_TextDocumentTemplate;
		public string strCommon_AccountingYear;
		public string strCommon_VerificationTemplate;
		public string strCommon_AccountingAccount;
		public string strCommon_Supplier;
		public string strCommon_SearchTemplate;
		public string strCommon_CustomerTransaction;
		public string strCommon_CustomerGroup;
		public string strCommon_Campaign;
		public string strCommon_OCRfile;

		public string strCommon_NextBillDate;
		public string strCommon_StartDateAgreement;
		public string strCommon_AgreementLength;
		public string strCommon_BillIntervall;
		public string strCommon_CancelTime;
		public string strCommon_Description;
		public string strCommon_Other;
		public string strCommon_AgreementReference;
		public string strCommon_Discount;
		public string strCommon_Price;
		public string strCommon_Terminated;
		public string strCommon_Canceled;
		public string strCommon_CanceledDate;

		public string strCommon_BillDate;
		public string strCommon_Billed;
		public string strCommon_DueDate;
		public string strCommon_Paid;
		public string strCommon_PayDate;
		public string strCommon_Collect;
		public string strCommon_LastBill;
		public string strCommon_Comment;
		public string strCommon_Address1;
		public string strCommon_Address2;
		public string strCommon_ZipCode;
		public string strCommon_City;
		public string strCommon_Country;
		public string strCommon_Phone;
		public string strCommon_Fax;
		public string strCommon_Web;
		public string strCommon_Email;

		public string strCommon_PriceGroup;
		public string strCommon_Interest;
		public string strCommon_BillSameAddress;
		public string strCommon_BillName;
		public string strCommon_BillAddress1;
		public string strCommon_BillAddress2;
		public string strCommon_BillZipCode;
		public string strCommon_BillCity;
		public string strCommon_BillCountry;
		public string strCommon_BillScheme;
		public string strCommon_Inactivated;
		public string strCommon_Ignore;
		public string strCommon_PaymentDate;
		public string strCommon_FromAccount;
		public string strCommon_Finalised;
		public string strCommon_Renew;
		public string strCommon_UpdatePrice;
		public string strCommon_Title;
		public string strCommon_Unit;
		public string strCommon_Price1;
		public string strCommon_Price2;
		public string strCommon_Price3;
		public string strCommon_Price4;
		public string strCommon_Price5;
		public string strCommon_Length;
		public string strCommon_BillFee;

		/// <summary>
		/// Twelve month-name strings, January through December.
		/// </summary>
		public string strCommon_Jan;
		public string strCommon_Feb;
		public string strCommon_Mar;
		public string strCommon_Apr;
		public string strCommon_May;
		public string strCommon_Jun;
		public string strCommon_Jul;
		public string strCommon_Aug;
		public string strCommon_Sep;
		public string strCommon_Oct;
		public string strCommon_Nov;
		public string strCommon_Dec;

		public string strCommon_IgnoreBillRemind;
		public string strCommon_IgnorePrint;
		public string strCommon_IgnorePrintFile;
		public string strCommon_FinalisedDate;
		public string strCommon_FollowUp;
		public string strCommon_FollowUpDate;
		public string strCommon_DaysBeforeBill;
		public string strCommon_KeepBilling;
		public string strCommon_Name1;
		public string strCommon_Name2;
		public string strCommon_Address;
		public string strCommon_DoNotAccount;
		public string strCommon_Imported;
		public string strCommon_FreeText;
		public string strCommon_Company;
		
		public string strCommon_BillTotalAmount;
		public string strCommon_BillVat;
		
		public string strCommon_Post;
		public string strCommon_EachPrice;
		public string strCommon_TotalPrice;
		public string strCommon_ExclDiscount;
		public string strCommon_InclDiscount;
		public string strCommon_Vat;
		public string strCommon_PostBillPeriod;
		public string strCommon_RoundAmount;
		public string strCommon_AgreementPeriod;
		public string strCommon_StartDate;
		public string strCommon_EndDate;
		public string strCommon_Period;
		public string strCommon_CurrentAgreement;
		public string strCommon_ExclVat;
		public string strCommon_InclVat;
		public string strCommon_DiscountAmount;
		public string strCommon_Page;
		public string strCommon_TotalAmountVat;
		public string strCommon_PaidAmount;
		public string strCommon_RemindTotal;
		public string strCommon_DueAmount;
		public string strCommon_RemindFee;
		public string strCommon_VatTotal;
		public string strCommon_DaysDue;
		public string strCommon_PrintDate;
		
		public string strCommon_VerificationNumber;
		public string strCommon_VerificationText;
		public string strCommon_VerificationDate;
		public string strCommon_Row;
		public string strCommon_CreditedAmount;
		public string strCommon_DocumentTitle;
		public string strCommon_DocumentText;
		public string strCommon_TermDays;
		public string strCommon_TotalDiscount;
		public string strCommon_BankAccount;
		public string strCommon_DeliveryDate;
		public string strCommon_DeliveryMethod;
		public string strCommon_VatNumber;
		public string strCommon_PaymentTerm;
		public string strCommon_DeliveryTerm;
		public string strCommon_OrderDate;
		public string strCommon_Document;
		public string strCommon_Customer;
		public string strCommon_DocumentPost;
		public string strCommon_Verification;
		public string strCommon_Abbreviation;
		public string strCommon_ReferenceTitle;
		public string strCommon_Domicile;
		public string strCommon_Days;
		public string strCommon_Debit;
		public string strCommon_Credit;
		public string strCommon_DetectedExpense;
		public string strCommon_FearedExpense;
		#endregion
		
		/// <summary>
		/// Public short, 0 at construction.
		/// </summary>
		public short showToolTipListView;
		
		public bool propertyChanged;

		/// <summary>
		/// Pen wraps a GDI+ resource and implements IDisposable. All three are null until created.
		/// </summary>
		public Pen penObject;
		public Pen penSelected;
		public Pen penHovered;

		ObjectType HoveredObject;

		/// <summary>
		/// A second RichTextBox reference, null until assigned.
		/// </summary>
		RichTextBox richTextBoxTemp;
		
		/// <summary>
		/// printObject starts with one element. backupObject and copyObject are single references,
		/// and undoObject has 30 slots, matching undoArrayNumber.
		/// </summary>
		PrintObject[] printObject = new PrintObject[1];
		PrintObject backupObject;
		PrintObject[] undoObject = new PrintObject[30];
		PrintObject copyObject;
		
		int intTemplateX;
		int intTemplateY;
		
		/// <summary>
		/// Rectangle is a struct, so this starts as Rectangle.Empty, with X, Y, Width and Height
		/// all 0.
		/// </summary>
		Rectangle rectangleMargin;
		
		/// <summary>
		/// Unlike other numeric fields, both page counters start at 1, not 0.
		/// </summary>
		short intNumberPages = 1;
		short intPageToPrint = 1;

		string strCurrentFileName; //Aktuell fil som är inläst att redigera
		
		/// <summary>
		/// Eight document-title strings, one per title text box on the titles tab.
		/// </summary>
		string strDocumentTitleBill;
		string strDocumentTitleBillRemind;
		string strDocumentTitleCreditBill;
		string strDocumentTitleLastBill;
		
		string strDocumentTitleCustomer;
		string strDocumentTitleAgreement;
		string strDocumentTitleCancelConfirm;
		
		string strDocumentTitleOffer;
		
		/// <summary>
		/// Starts false.
		/// </summary>
		bool printOnBothPages;
		
		/// <summary>
		/// Both barcode arrays start with one element each, like the other one-slot arrays.
		/// </summary>
		BarcodePositions[] barcodePositions = new BarcodePositions[1];
		
		BarcodeTypeValidation[] barcodeTypeValidation = new BarcodeTypeValidation[1];
    }
}
