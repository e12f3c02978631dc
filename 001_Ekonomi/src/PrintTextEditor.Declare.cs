/*
 * Holds the user-rights fields, working folders, file names and interface words that the
 * PrintTextEditor form's partial pieces share, plus four small text helpers that keep no state of
 * their own. ConvertToPrice turns typed amount text into a two-decimal price in the current
 * culture, and GetMessageTitle picks a message-box title from strStandard_Message or
 * strStandard_QuestionMessage. GetSelectedLanguage maps the user interface culture to the language
 * code the texts are chosen by, and OnlyKeepNumbersInString keeps only ASCII digits. The tSys enum
 * and the MainDatabaseTables array name the 49 database tables by fixed position. Users2 carries
 * the same set of user fields as the form itself.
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
    /// Fields, helpers and nested types that the other pieces of PrintTextEditor use and that stand in no
    /// piece of it; each is declared as the other forms of the program declare it.
    /// </summary>
    public partial class PrintTextEditor : Form
    {

        /// <summary>
        /// The slots of mainDatabaseTable, one a table, in the order the other forms fill it.
        /// </summary>
        private enum tSys
        {
            /// <summary>
            /// The members take the values 0 to 48 in the order written, the same order as the Name
            /// list DeclareCommonParameters writes into mainDatabaseTable, so (int)tSys.Customer is
            /// 9 and slot 9 there is named "Customer". A new member must go exactly where its slot
            /// number goes, or every cast after it points one table off.
            /// </summary>
            AgreementPost, Bill, BillRemind, Campaign, Company, CreditAgreementPost, CreditBill, CreditFeePost,
            CreditServicePost, Customer, CustomerGroup, CustomerGroupPost, CustomerTransaction, DocumentAgreement,
            DocumentAgreementPost, DocumentCancel, DocumentCancelPost, DocumentCustomer, FeePost, FileLink, Log, Note,
            OCRfile, OCRProfile, OCRProfileCompany, OCRProfileCurrency, OrderAgreement, OrderFee, OrderService,
            OurReference, Payment, SearchOrderAgreement, SearchOrderAgreementResult, ServicePost, SqlTransactionLog,
            Supplier, TableNote, TemplateAgreement, TemplateFee, TemplateService, Ticket, Vat, Verification,
            /// <summary>
            /// Offer is last, matching slot 48, and is outside the alphabetical order of the rest.
            /// Moving it into alphabetical place would renumber every member after it.
            /// </summary>
            VerificationAccount, VerificationPost, VerificationTemplate, VerificationTemplatePost, YourReference, Offer
        }
        /// <summary>
        /// The public fields from Admin to VerificationSaveNew, including FullName, UserName,
        /// Password and PasswordCriteria, have the same names and types as the fields of Users2.
        /// Each value can therefore be assigned across by name without conversion.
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

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // The culture's own decimal sign is read first so that both ',' and '.' in the input
            // can be rewritten to it. TryParse below also uses the current culture, so the
            // rewritten text is in the form it expects.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // Under a culture with ',' as decimal sign, "12.3456" becomes "12,3456", parses as
            // 12.3456 and later prints as "12,35". Text with both signs, such as "1,234.50", ends
            // up with two decimal signs and fails to parse under cultures such as en-US and sv-SE,
            // counting as 0.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                // Empty, null or non-numeric text falls back to 0, so the result is "0.00" in the
                // culture's form and no exception is thrown.
                value = 0;
            }
            // roundOff picks 0 digits instead of 2. AwayFromZero sends a half away from zero, so
            // 98.5 becomes 99 and -98.5 becomes -99, where the default round-half-to-even would
            // give 98.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            // The "0.00" format always shows two decimals in the current culture's decimal sign
            // and adds no thousands grouping. A whole-unit result of 1235 therefore prints as
            // "1235.00" or "1235,00".
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // The currency is appended after one space without any check, so a null or empty
                // currency leaves only a trailing space after the amount.
                text += " " + currency;
            }
            return text;
        }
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

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // Trailing spaces are trimmed before the test, so "Delete the bill? " still counts as
            // a question. A '?' anywhere but at the end, or a null message, gives the plain
            // message title.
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
            // Only the two-letter language part of the culture is compared, so every region of a
            // language gives the same code; for example, nb-NO and nn-NO both give "no".
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                // The returned code is not the culture's own two-letter name, so code elsewhere
                // that tests for "da" would never match; only "de" selects these texts.
                case "da": return "de";
                case "fi": return "fi";
                // Swedish cultures ("sv") reach this default as well, so the empty code is the
                // normal Swedish path, not an error case.
                default: return "";
            }
        }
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

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            // A null text is read as empty and gives "".
            foreach (char c in text ?? "")
            {
                // Only ASCII '0' to '9' pass; other Unicode digits that char.IsDigit would accept
                // are dropped. For example, "556677-8899" gives "5566778899", and "12 34,5" gives
                // "12345".
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }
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
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        private string backupDirectory;
        private string binDirectory;
        private bool boolLocalServer;
        private bool boolTcpClient;
        public Color colorChangedText;
        public Color colorInvalidText;
        public Color colorSavedText;
        public short connectionAttempt;
        private string cultureName;
        private CultureInfo cultureSql;
        private string currentConnectionName;
        private string currentServer;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string currentUserName;
        private string currentUserPassword;
        public string customerFileFolder;
        private string databaseDirectory;
        private string emailFileName;
        private string emailPassword;
        private string emailPickupDirectoryLocation;
        private string emailPort;
        private string emailSmptServer;
        private string emailUsername;
        private string exeDirectory;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string fillOcrNumber;
        private string formDirectory;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        /// <summary>
        /// Each element pairs a table's Name with its display text, indexed by the tSys order. The
        /// array stays null until one is assigned, and each element must be created before Name or
        /// ShowName is set.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;
        public string mainDirectory;
        public short maxConnectionAttempt;
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short maximumOcrNumber;
        private short minimumOcrNumber;
        public string noteFileFolder;
        private short ocrBillNumberOrder;
        private short ocrCustomerNumberOrder;
        private short ocrOrganisationNumberOrder;
        private bool ocrUse;
        private string pdfAuthor;
        private string pdfKeywords;
        private string pdfOwnerPassword;
        private string pdfSubject;
        private string pdfTitle;
        private string pdfUserPassword;
        private bool releaseVersion;
        private string resourcesDirectory;
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameOffer;
        public string saveFileNameTextDocument;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathOffer;
        public string saveFilePathTextDocument;
        public string selectedLanguage;
        private string serverDirectory;
        private string serverKey;
        private string serverPipe;
        private string sqlOrderResults;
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
        private string tempDirectory;
        private string templateDirectory;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private short timeBetweenSaveLoad;
        private ToolTip toolTipListView;
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private string webDirectory;

        private class MainDatabaseTables
        {
            /// <summary>
            /// Name holds the table name as written in the Name list, and ShowName holds the text
            /// shown for it in the chosen language.
            /// </summary>
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                // Both fields start at "", so a slot never given a display name reads as empty
                // text rather than null.
                string empty = "";
                Name = empty;
                ShowName = empty;
            }
        }

        private partial class Users2
        {
            /// <summary>
            /// These fields match the form's own user fields one for one, with the same names and
            /// types, so a whole user's settings can be held apart from the form's current ones.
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
