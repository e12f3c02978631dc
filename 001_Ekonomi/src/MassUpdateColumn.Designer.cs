using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The designer, fields and helpers that the other pieces of MassUpdateColumn use; the fields have the
    /// type and start value they have in the other forms.
    /// </summary>
    public partial class MassUpdateColumn : Form
    {
        public MassUpdateColumn()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.toolTipListView = new System.Windows.Forms.ToolTip();
            this.comboBoxSelection = new System.Windows.Forms.ComboBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // toolTipListView
            // comboBoxSelection
            this.comboBoxSelection.Location = new System.Drawing.Point(12, 12);
            this.comboBoxSelection.Size = new System.Drawing.Size(300, 23);
            this.comboBoxSelection.Name = "comboBoxSelection";
            // buttonCancel
            this.buttonCancel.Location = new System.Drawing.Point(12, 41);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += this.buttonCancel_Click;
            // buttonOK
            this.buttonOK.Location = new System.Drawing.Point(93, 41);
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += this.buttonOK_Click;
            // MassUpdateColumn
            this.ClientSize = new System.Drawing.Size(324, 76);
            this.Controls.Add(this.comboBoxSelection);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "MassUpdateColumn";
            this.Activated += this.MassUpdateColumn_Activated;
            this.FormClosing += this.MassUpdateColumn_FormClosing;
            this.Load += this.MassUpdateColumn_Load;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Formats a price as the named currency of the settings shows it: with its number of
        /// decimals and, when round is true, rounded to its Round step (up or down where RoundUp or
        /// RoundDown is set); showCurrency adds its abbreviation before or after (Suffix). An
        /// unknown currency formats with two decimals.
        /// </summary>
        private string ConvertToPrice(string currencyName, string price, bool round, bool showCurrency)
        {
            double value;
            if (!double.TryParse((price ?? "").Replace(",", ".").Replace(" ", ""), NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                value = 0;
            }
            Currencies found = null;
            if (currency != null)
            {
                foreach (Currencies c in currency)
                {
                    if (c != null && (c.Name == currencyName || c.Abbreviation == currencyName || c.International == currencyName))
                    {
                        found = c;
                        break;
                    }
                }
            }
            int decimals = found == null ? 2 : Math.Max((int)found.Decimals, 0);
            if (round && found != null && found.Round > 0)
            {
                double steps = value / found.Round;
                steps = found.RoundUp ? Math.Ceiling(steps) : found.RoundDown ? Math.Floor(steps) : Math.Round(steps, MidpointRounding.AwayFromZero);
                value = steps * found.Round;
            }
            string text = Math.Round(value, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals);
            if (showCurrency && found != null)
            {
                text = found.Suffix ? text + " " + found.Abbreviation : found.Abbreviation + " " + text;
            }
            return text;
        }

        /// <summary>
        /// The caption of a message box, picked from its text: a question (ending in "?") gets
        /// strStandard_QuestionMessage, any other text strStandard_Message.
        /// </summary>
        private string GetMessageTitle(string message)
        {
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
            switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// Returns the digits of the text in their order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            string numbers = "";
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    numbers += c;
                }
            }
            return numbers;
        }

        private System.Windows.Forms.ToolTip toolTipListView;
        public System.Windows.Forms.ComboBox comboBoxSelection;
        private System.Windows.Forms.Button buttonCancel;
        public System.Windows.Forms.Button buttonOK;
        private string fileNameFileSettings;
        public string strDecimal;
        private bool ocrUse;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maximumOcrNumber;
        public string selectedLanguage;
        public string mainDirectory;
        private bool useAdvancedFileSettings;
        public Color colorChangedText;
        public double autoScaleRatioY;
        public double autoScaleRatioX;
        private string strStandard_Message;
        private short maxSaveAttempts;
        private string binDirectory;
        private short timeBetweenSaveLoad;
        public string strCommon_FromAccount;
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
        public string strCommon_Finalised;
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
        public string strCommon_Renew;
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
        public string strCommon_UpdatePrice;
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
        public string strCommon_Title;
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
        public string strCommon_Unit;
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
        public string strCommon_Price1;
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
        public string strCommon_Price2;
        public string strCommon_ReferenceTitle;
        public string strCommon_Domicile;
        public string strCommon_Days;
        public string strCommon_Debit;
        public string strCommon_Credit;
        public string strCommon_DetectedExpense;
        public string strCommon_FearedExpense;
        public string strCommon_Price3;
        public string strCommon_Price4;
        public string strCommon_Price5;
        public string strCommon_Length;
        public string strCommon_BillFee;
        public string strCommon_Jan;
        public string strCommon_Feb;
        public string strCommon_Mar;
        public string strCommon_Apr;
        public string strCommon_May;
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
        public bool boolLoadFinished;
        public Selections[] Selection;
        private string strStandard_YourReference;
        private string strStandard_OurReference;
        private string strStandard_OrgNr;
        private bool formOpen;
        public short currentSelection;
        private string localUserName;
        private CultureInfo cultureSql;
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
        public string noteFileFolder;
        public string customerFileFolder;
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        private string strStandard_CustomerName;
        private string strStandard_CustomerNumber;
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
        private string formDirectory;
        private MainDatabaseTables[] mainDatabaseTable;
        private string tempDirectory;
        private string serverDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private short maxLoadAttempts;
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
        private string strHistorySqlQuery;
        public short connectionAttempt;
        public short maxConnectionAttempt;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        public string currentTable = "";
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public short licenseType;
        public short showToolTipListView;
        public Currencies[] currency;

    }
}
