/*
 * Gathers the shared state of the form: many settings and text fields, five small helpers for
 * prices, language, message titles, digit filtering and stored-value conversion, and three nested
 * record types. Among the helpers, only GetMessageTitle reads any of the fields, the two message
 * titles, so the others depend only on their arguments and the current culture. Fields hold the
 * language defaults until assigned: false, zero, null or Color.Empty. The nested types carry plain
 * public fields and set or copy them without checks.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Fields, helpers and nested types that the other pieces of PrintPost use and that stand in no
    /// piece of it; each is declared as the other forms of the program declare it.
    /// </summary>
    public partial class PrintPost : Form
    {

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // The culture's own decimal sign is found first because double.TryParse reads the text
            // by the current culture; both ',' and '.' are then turned into that sign, so "12.50"
            // and "12,50" parse alike in any culture.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // Null becomes empty text, which fails to parse. A text with both signs, such as a
            // number written with a thousands group, ends up with two decimal signs and so also
            // counts as 0.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                // Text that is no number, such as "abc", therefore prints as "0.00" rather than
                // raising an error.
                value = 0;
            }
            // Rounding happens before formatting, and halves go away from zero: with roundOff,
            // "1234.5" gives 1235 and "-2.5" gives -3; without it, two decimals are kept.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            // The format always shows two decimals, so a rounded-off price still prints with
            // ".00", and the shown decimal sign is the current culture's: 1235 prints as "1235,00"
            // in a culture with ',' as decimal sign. No thousands grouping is added.
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // A single space separates amount and currency; a null currency adds nothing after
                // the space.
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            // The word comes back unchanged, so DeCryptString(EnCryptString(x)) equals x for every
            // x, null included.
            return word;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            // The argument is returned as is; no check or conversion is done, and null passes
            // through as null.
            return word;
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // Trailing spaces are trimmed before the check, so "Delete?  " still counts as a
            // question; null text falls through to the message title.
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // The culture's two-letter ISO code is mapped, not the full culture name, so every
            // regional variant of a language, such as en-GB and en-US, gives the same code.
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                // Both Norwegian written forms and the general Norwegian code share one text set.
                case "nb": case "nn": case "no": return "no";
                // A German culture, whose code is "de", is not among the cases and falls to the
                // default, so the "de" texts come only from a Danish culture.
                case "da": return "de";
                case "fi": return "fi";
                // No exception is raised for an unknown culture; the invariant culture, whose code
                // is "iv", also ends here.
                default: return "";
            }
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            // Only ASCII '0' to '9' are kept, so digits of other scripts are dropped as well; null
            // text or text without digits yields an empty string.
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            foreach (char c in text ?? "")
            {
                // For example "556677-8899" gives "5566778899", and " 12 34 " gives "1234".
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        private string backupDirectory;
        private string binDirectory;
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;
        private bool boolIncludeAllSubstrings;
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;
        private bool boolLocalServer;
        private bool boolMessageDelete;
        private bool boolMessageHelp;
        private bool boolMessageValidate;
        private bool boolOptimizePerformance;
        private bool boolRebillRees;
        private bool boolTcpClient;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private bool boolUpdateFeeDescription;
        /// <summary>
        /// The colors start as Color.Empty until assigned.
        /// </summary>
        public Color colorChangedText;
        public Color colorInvalidText;
        public Color colorSavedText;
        /// <summary>
        /// The counts held as short are limited to the range -32768 to 32767.
        /// </summary>
        public short connectionAttempt;
        /// <summary>
        /// The arrays of nested setting types start null until assigned, so reading Length or an
        /// element before then throws NullReferenceException.
        /// </summary>
        private Countries[] country;
        private string cultureName;
        private CultureInfo cultureSql;
        public Currencies[] currency;
        private string currentConnectionName;
        private string currentServer;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string currentUserName;
        private string currentUserPassword;
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public string customerFileFolder;
        public int customerSearchHistory;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;
        private string databaseDirectory;
        private DocumentSize[] documentSize;
        private string emailFileName;
        private short emailMax;
        private string emailPassword;
        private string emailPickupDirectoryLocation;
        private string emailPort;
        private bool emailPreventSleepMode;
        private string emailSmptServer;
        private bool emailSpecifiedPickupDirectory;
        private bool emailSsl;
        private short emailTimeOut;
        private string emailUsername;
        private short emailWait;
        public int encodingCodePage;
        private string exeDirectory;
        private short feeBillRemind;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private bool fillCustomerComboBoxes;
        private string fillOcrNumber;
        private float floatPixelPerCm;
        private string formDirectory;
        private bool generateCustomerNumber;
        private int increamentAgreementNumber;
        private int increamentBillNumber;
        private int increamentCreditBillNumber;
        private int increamentCustomerNumber;
        private int increamentFeeNumber;
        private int increamentOrderNumber;
        private int increamentTicketNumber;
        private short intUnmarkNewDays;
        public int intUpdateCurrentListMax;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private MainDatabaseTables[] mainDatabaseTable;
        public string mainDirectory;
        private short maxBillRemind;
        public short maxConnectionAttempt;
        private short maxDropDown;
        private short maxLoadAttempts;
        private bool maxOneBillRemind;
        private short maxSaveAttempts;
        private short maximumOcrNumber;
        /// <summary>
        /// The minimum record numbers are long, while their increments above are int.
        /// </summary>
        private long minimumAgreementNumber;
        private long minimumBillNumber;
        private long minimumCreditBillNumber;
        private long minimumCustomerNumber;
        private long minimumFeeNumber;
        private short minimumOcrNumber;
        private long minimumOrderNumber;
        private long minimumTicketNumber;
        public string noteFileFolder;
        private bool ocrBillNumber;
        private short ocrBillNumberOrder;
        private bool ocrCustomerNumber;
        private short ocrCustomerNumberOrder;
        private bool ocrOrganisationNumber;
        private short ocrOrganisationNumberOrder;
        private bool ocrUse;
        private string pdfAuthor;
        private bool pdfEncrypted40Bit;
        private string pdfKeywords;
        private string pdfOwnerPassword;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitExtractContent;
        private bool pdfPermitFormsFill;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitPrint;
        private bool pdfSecurityBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityDocumentCancel;
        private bool pdfSecurityDocumentCustomer;
        private string pdfSubject;
        private string pdfTitle;
        private string pdfUserPassword;
        private PriceGroup[] priceGroup;
        private bool releaseVersion;
        private string resourcesDirectory;
        private bool saveFileAuto;
        private bool saveFileBillDocumentDate;
        private bool saveFileBillPrintDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileBillRemindPrintDate;
        private short saveFileBit;
        private bool saveFileCreditBillDocumentDate;
        private bool saveFileCreditBillPrintDate;
        public bool saveFileDateTextDocument;
        private bool saveFileDocumentAgreementDocumentDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentCustomerPrintDate;
        private string saveFileFormat;
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameOffer;
        public string saveFileNameTextDocument;
        private bool saveFileOfferDocumentDate;
        private bool saveFileOfferPrintDate;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathOffer;
        public string saveFilePathTextDocument;
        private short saveFileResolution;
        private bool saveFileTransparent;
        private short searchMaxResults;
        /// <summary>
        /// Written by SetSelectedLanguage; GetSelectedLanguage derives its code from the culture
        /// and neither reads nor writes this field.
        /// </summary>
        public string selectedLanguage;
        private bool separateOrderNumber;
        private string serverDirectory;
        private string serverKey;
        private string serverPipe;
        private string sqlOrderResults;
        private StandardDiscounts[] standardDiscount;
        public string strDecimal;
        private string strHistorySqlQuery;
        private string strStandard_All;
        private string strStandard_Bill;
        private string strStandard_BillRemind;
        private string strStandard_BillReminds;
        private string strStandard_Bills;
        private string strStandard_CancelConfirm;
        private string strStandard_Company;
        private string strStandard_CouldNotFindAny;
        private string strStandard_CreatedFiles;
        private string strStandard_CreditBill;
        private string strStandard_CreditBills;
        private string strStandard_Custom;
        private string strStandard_Customer;
        private string strStandard_CustomerName;
        private string strStandard_CustomerNumber;
        private string strStandard_Document;
        private string strStandard_DocumentAgreement;
        private string strStandard_DocumentCancel;
        private string strStandard_DocumentCustomer;
        private string strStandard_Documents;
        private string strStandard_DocumentsAgreement;
        private string strStandard_DocumentsCancel;
        private string strStandard_DocumentsCustomer;
        private string strStandard_Email;
        private string strStandard_EmailTemplate;
        private string strStandard_ErrorMessage;
        private string strStandard_Files;
        /// <summary>
        /// GetMessageTitle returns this for any text not ending in '?', null text included; until
        /// set, it is null.
        /// </summary>
        private string strStandard_Message;
        private string strStandard_NewName;
        private string strStandard_No;
        private string strStandard_None;
        private string strStandard_Note;
        private string strStandard_OCRfile;
        private string strStandard_Offer;
        private string strStandard_Offers;
        private string strStandard_Order;
        private string strStandard_OrderAgreement;
        private string strStandard_OrderFee;
        private string strStandard_OrderService;
        private string strStandard_OrgNr;
        private string strStandard_OurReference;
        private string strStandard_Payment;
        private string strStandard_PrimaryConnection;
        private string strStandard_PrintedFile;
        /// <summary>
        /// Returned by GetMessageTitle for text whose last non-space character is '?'.
        /// </summary>
        private string strStandard_QuestionMessage;
        private string strStandard_Search;
        private string strStandard_SearchString;
        private string strStandard_StockTransaction;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_TableNote;
        private string strStandard_Template;
        private string strStandard_TemplateAgreement;
        private string strStandard_TemplateFee;
        private string strStandard_TemplateService;
        private string strStandard_Terminated;
        private string strStandard_TextDocument;
        private string strStandard_ThatMatchesCriteria;
        private string strStandard_Ticket;
        private string strStandard_Tickets;
        private string strStandard_UnknownFormat;
        private string strStandard_Verification;
        private string strStandard_Yes;
        private string strStandard_YourReference;
        private string strUpdateFeeDescription;
        private string tempDirectory;
        private string templateDirectory;
        private Terms[] term;
        private string thisProgramName;
        private string thisProgramVersion;
        /// <summary>
        /// Starts at DateTime.MinValue until assigned.
        /// </summary>
        private DateTime thisProgramVersionDate;
        private short timeBetweenSaveLoad;
        private Titles[] title;
        private ToolTip toolTipListView;
        private Units[] unit;
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private Vats[] vat;
        private string webDirectory;

        /// <summary>
        /// A named pair of sizes X and Y; a new one is 0 by 0 with an empty name, never a null
        /// name.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                X = 0.0;
                Y = 0.0;
                Name = "";
            }


            /// <summary>
            /// All three fields are copied from copy into this object, and the two objects stay
            /// separate afterwards; a null copy throws NullReferenceException at the first line,
            /// before any field is changed.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Pairs a table's Name with the ShowName shown for it; both start as empty strings, not
        /// null.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                string empty = "";
                Name = empty;
                ShowName = empty;
            }
        }

        private partial class Users2
        {
            /// <summary>
            /// In this part Users2 holds only public fields: for each kind of record, four
            /// UserAccess values named Delete, Read, SaveChanges and SaveNew, plus a
            /// MaxSearchResults count for several of them, and bool flags for whole features and
            /// for the Log-prefixed actions. The fields keep their defaults until assigned: false,
            /// 0 or null.
            /// </summary>
            public bool Admin;
            public bool Backup;
            public bool BackupRemote;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;
            public UserAccess BillRead;
            public UserAccess BillSaveChanges;
            public UserAccess BillSaveNew;
            public bool ChangePassword;
            public UserAccess CompanyDelete;
            public UserAccess CompanyRead;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanySaveNew;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerSaveNew;
            public UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            public UserAccess DocumentRead;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentSaveNew;
            public bool Email;
            public bool Export;
            public string FullName;
            public bool LogDelete;
            public bool LogEmail;
            public bool LogExport;
            public bool LogInsert;
            public bool LogMultiDelete;
            public bool LogMultiInsert;
            public bool LogMultiSelect;
            public bool LogMultiUpdate;
            public bool LogPrint;
            public bool LogSelect;
            public bool LogUpdate;
            public bool MassUpdate;
            public UserAccess OfferDelete;
            public int OfferMaxSearchResults;
            public UserAccess OfferRead;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferSaveNew;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            public UserAccess OrderRead;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderSaveNew;
            public string Password;
            public short PasswordCriteria;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentSaveNew;
            public bool Print;
            public bool PrintTemplate;
            public bool Settings;
            public UserAccess TemplateDelete;
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateSaveNew;
            public UserAccess TicketDelete;
            public UserAccess TicketRead;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketSaveNew;
            public string UserName;
            public UserAccess VerificationDelete;
            public UserAccess VerificationRead;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationSaveNew;
        }
    }
}
