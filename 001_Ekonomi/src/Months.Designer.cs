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
    /// The designer, fields and helpers that the other pieces of Months use; the fields have the
    /// type and start value they have in the other forms.
    /// </summary>
    public partial class Months : Form
    {
        public Months()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.toolTipListView = new System.Windows.Forms.ToolTip();
            this.checkBoxJan = new System.Windows.Forms.CheckBox();
            this.checkBoxFeb = new System.Windows.Forms.CheckBox();
            this.checkBoxMar = new System.Windows.Forms.CheckBox();
            this.checkBoxApr = new System.Windows.Forms.CheckBox();
            this.checkBoxMay = new System.Windows.Forms.CheckBox();
            this.checkBoxJun = new System.Windows.Forms.CheckBox();
            this.checkBoxJul = new System.Windows.Forms.CheckBox();
            this.checkBoxAug = new System.Windows.Forms.CheckBox();
            this.checkBoxSep = new System.Windows.Forms.CheckBox();
            this.checkBoxOct = new System.Windows.Forms.CheckBox();
            this.checkBoxNov = new System.Windows.Forms.CheckBox();
            this.checkBoxDec = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // toolTipListView
            // checkBoxJan
            this.checkBoxJan.Location = new System.Drawing.Point(12, 12);
            this.checkBoxJan.Size = new System.Drawing.Size(300, 23);
            this.checkBoxJan.Name = "checkBoxJan";
            // checkBoxFeb
            this.checkBoxFeb.Location = new System.Drawing.Point(12, 41);
            this.checkBoxFeb.Size = new System.Drawing.Size(300, 23);
            this.checkBoxFeb.Name = "checkBoxFeb";
            // checkBoxMar
            this.checkBoxMar.Location = new System.Drawing.Point(12, 70);
            this.checkBoxMar.Size = new System.Drawing.Size(300, 23);
            this.checkBoxMar.Name = "checkBoxMar";
            // checkBoxApr
            this.checkBoxApr.Location = new System.Drawing.Point(12, 99);
            this.checkBoxApr.Size = new System.Drawing.Size(300, 23);
            this.checkBoxApr.Name = "checkBoxApr";
            // checkBoxMay
            this.checkBoxMay.Location = new System.Drawing.Point(12, 128);
            this.checkBoxMay.Size = new System.Drawing.Size(300, 23);
            this.checkBoxMay.Name = "checkBoxMay";
            // checkBoxJun
            this.checkBoxJun.Location = new System.Drawing.Point(12, 157);
            this.checkBoxJun.Size = new System.Drawing.Size(300, 23);
            this.checkBoxJun.Name = "checkBoxJun";
            // checkBoxJul
            this.checkBoxJul.Location = new System.Drawing.Point(12, 186);
            this.checkBoxJul.Size = new System.Drawing.Size(300, 23);
            this.checkBoxJul.Name = "checkBoxJul";
            // checkBoxAug
            this.checkBoxAug.Location = new System.Drawing.Point(12, 215);
            this.checkBoxAug.Size = new System.Drawing.Size(300, 23);
            this.checkBoxAug.Name = "checkBoxAug";
            // checkBoxSep
            this.checkBoxSep.Location = new System.Drawing.Point(12, 244);
            this.checkBoxSep.Size = new System.Drawing.Size(300, 23);
            this.checkBoxSep.Name = "checkBoxSep";
            // checkBoxOct
            this.checkBoxOct.Location = new System.Drawing.Point(12, 273);
            this.checkBoxOct.Size = new System.Drawing.Size(300, 23);
            this.checkBoxOct.Name = "checkBoxOct";
            // checkBoxNov
            this.checkBoxNov.Location = new System.Drawing.Point(12, 302);
            this.checkBoxNov.Size = new System.Drawing.Size(300, 23);
            this.checkBoxNov.Name = "checkBoxNov";
            // checkBoxDec
            this.checkBoxDec.Location = new System.Drawing.Point(12, 331);
            this.checkBoxDec.Size = new System.Drawing.Size(300, 23);
            this.checkBoxDec.Name = "checkBoxDec";
            // buttonOK
            this.buttonOK.Location = new System.Drawing.Point(12, 360);
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += this.buttonOK_Click;
            // Months
            this.ClientSize = new System.Drawing.Size(324, 395);
            this.Controls.Add(this.checkBoxJan);
            this.Controls.Add(this.checkBoxFeb);
            this.Controls.Add(this.checkBoxMar);
            this.Controls.Add(this.checkBoxApr);
            this.Controls.Add(this.checkBoxMay);
            this.Controls.Add(this.checkBoxJun);
            this.Controls.Add(this.checkBoxJul);
            this.Controls.Add(this.checkBoxAug);
            this.Controls.Add(this.checkBoxSep);
            this.Controls.Add(this.checkBoxOct);
            this.Controls.Add(this.checkBoxNov);
            this.Controls.Add(this.checkBoxDec);
            this.Controls.Add(this.buttonOK);
            this.Name = "Months";
            this.Load += this.Months_Load;
            this.FormClosing += this.Months_FormClosing;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Hides the form, so that its owner can show the same instance again.
        /// </summary>
        public void CloseForm()
        {
            formOpen = false;
            this.Visible = false;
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
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private static string EnCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private static string DeCryptString(string word)
        {
            return word;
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

        /// <summary>
        /// The common parameters are declared once, on the first load.
        /// </summary>
        private void Months_Load(object sender, EventArgs e)
        {
            if (!this.boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        /// <summary>
        /// The form is only hidden, so that its owner can show the same instance again.
        /// </summary>
        private void Months_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        private class Countries
        {
            public string Name;
            public string Currency;
            public Countries()
            {
                string defaultValue = "";
                this.Name = defaultValue;
                this.Currency = defaultValue;
            }
            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Public, unlike its sibling record classes, so code outside this form can use it.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            public short Decimals;
            public double Round;
            public bool RoundUp;
            public bool RoundDown;
            public bool Default;
            public bool Divider;
            public string StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            public double Ignore;
            public double Redebit;
            /// <summary>
            /// Defaults for a new currency: 2 decimals, Round 1.0, Suffix true, a single space in
            /// StringDivider, abbreviation shown and international code not used. RoundUp and
            /// RoundDown both start false.
            /// </summary>
            public Currencies()
            {
                string defaultValue = "";
                this.International = defaultValue;
                this.Name = defaultValue;
                this.Abbreviation = defaultValue;
                this.Suffix = true;
                this.Decimals = 2;
                this.Default = false;
                this.Round = 1.0;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0.0;
                this.Redebit = 0.0;
            }
            public void Copy(Currencies copy)
            {
                this.International = copy.International;
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
                this.Suffix = copy.Suffix;
                this.Decimals = copy.Decimals;
                this.Default = copy.Default;
                this.Round = copy.Round;
                this.RoundUp = copy.RoundUp;
                this.RoundDown = copy.RoundDown;
                this.Divider = copy.Divider;
                this.StringDivider = copy.StringDivider;
                this.UseInternational = copy.UseInternational;
                this.UseAbbreviation = copy.UseAbbreviation;
                this.Ignore = copy.Ignore;
                this.Redebit = copy.Redebit;
            }
        }

        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;
            public DocumentSize()
            {
                this.X = 0.0;
                this.Y = 0.0;
                this.Name = "";
            }
            /// <summary>
            /// Field-by-field copy from another instance; a null argument throws
            /// NullReferenceException.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }

        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                // Both fields start out as the same empty string instance. Strings are immutable,
                // so assigning one later does not affect the other.
                string defaultValue = "";
                this.Name = defaultValue;
                this.ShowName = defaultValue;
            }
        }

        private class PriceGroup
        {
            public string Name;
            public PriceGroup()
            {
                this.Name = "";
            }
            public void Copy(PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        private class StandardDiscounts
        {
            /// <summary>
            /// Same float approximation as Vats.Percentage applies to Percent.
            /// </summary>
            public float Percent;
            public StandardDiscounts()
            {
                this.Percent = 0;
            }
            public void Copy(StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        private class Terms
        {
            /// <summary>
            /// A short caps Days at 32767.
            /// </summary>
            public short Days;
            public string Name;
            public Terms()
            {
                this.Days = 0;
                this.Name = "";
            }
            public void Copy(Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        private class Titles
        {
            public string Name;
            public Titles()
            {
                this.Name = "";
            }
            public void Copy(Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        private class Units
        {
            public string Name;
            public string Abbreviation;
            public Units()
            {
                string defaultValue = "";
                this.Name = defaultValue;
                this.Abbreviation = defaultValue;
            }
            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Underlying values are None = 0, Limited = 1, Full = 2. Since None is
        /// default(UserAccess), an unset field means no access. Reordering members changes these
        /// numbers.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }

        private class Vats
        {
            public string Name;
            /// <summary>
            /// A float holds many decimal percentages only approximately, e.g. 12.3f is about
            /// 12.300000190734863. 25.5f is exact.
            /// </summary>
            public float Percentage;
            public Vats()
            {
                this.Name = "";
                this.Percentage = 0;
            }
            public void Copy(Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        private System.Windows.Forms.ToolTip toolTipListView;
        public System.Windows.Forms.CheckBox checkBoxJan;
        public System.Windows.Forms.CheckBox checkBoxFeb;
        public System.Windows.Forms.CheckBox checkBoxMar;
        public System.Windows.Forms.CheckBox checkBoxApr;
        public System.Windows.Forms.CheckBox checkBoxMay;
        public System.Windows.Forms.CheckBox checkBoxJun;
        public System.Windows.Forms.CheckBox checkBoxJul;
        public System.Windows.Forms.CheckBox checkBoxAug;
        public System.Windows.Forms.CheckBox checkBoxSep;
        public System.Windows.Forms.CheckBox checkBoxOct;
        public System.Windows.Forms.CheckBox checkBoxNov;
        public System.Windows.Forms.CheckBox checkBoxDec;
        private System.Windows.Forms.Button buttonOK;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string strHistorySqlQuery;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
        public string strDecimal;
        public string selectedLanguage;
        private static string saveFileNameBill;
        private static string saveFileNameBillRemind;
        private static string saveFileNameCreditBill;
        private static string saveFilePathBill;
        private static string saveFilePathBillRemind;
        private static string saveFilePathCreditBill;
        private static string saveFileNameDocumentCustomer;
        private static string saveFileNameDocumentAgreement;
        private static string saveFileNameDocumentCancel;
        private static string saveFilePathDocumentCustomer;
        private static string saveFilePathDocumentAgreement;
        private static string saveFilePathDocumentCancel;
        private static string saveFileNameOffer;
        private static string saveFilePathOffer;
        private static string pdfUserPassword;
        private static string pdfOwnerPassword;
        private static string pdfTitle;
        private static string pdfAuthor;
        private static string pdfSubject;
        private static string pdfKeywords;
        private static string sqlOrderResults;
        private static string emailSmptServer;
        private static string emailPort;
        private static string emailPickupDirectoryLocation;
        private static string emailFileName;
        private static string emailUsername;
        private static string emailPassword;
        private static string cultureName;
        public string noteFileFolder;
        public string customerFileFolder;
        public static string saveFileNameTextDocument;
        public static string saveFilePathTextDocument;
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
        private string formDirectory;
        private MainDatabaseTables[] mainDatabaseTable;
        private string tempDirectory;
        private string serverDirectory;
        private static string binDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private static short maxLoadAttempts;
        private static short maxSaveAttempts;
        private static short timeBetweenSaveLoad;
        public short connectionAttempt;
        public short maxConnectionAttempt;
        public Color colorChangedText;
        public Color colorSavedText;
        public Color colorInvalidText;
        private bool boolLocalServer;
        private static bool ocrUse;
        private static short ocrCustomerNumberOrder;
        private static short ocrBillNumberOrder;
        private static short ocrOrganisationNumberOrder;
        private static short minimumOcrNumber;
        private static string fillOcrNumber;
        private static short maximumOcrNumber;
        private static DocumentSize[] documentSize;
        private static Terms[] term;
        private static Units[] unit;
        public static Currencies[] currency;
        private static Vats[] vat;
        private static Countries[] country;
        private static Titles[] title;
        private static bool boolMessageValidate;
        private static bool boolMessageDelete;
        private static bool boolMessageHelp;
        private static short searchMaxResults;
        private static long minimumOrderNumber;
        private static bool separateOrderNumber;
        private static int increamentOrderNumber;
        private static long minimumTicketNumber;
        private static int increamentTicketNumber;
        private static long minimumAgreementNumber;
        private static int increamentAgreementNumber;
        private static long minimumCustomerNumber;
        private static int increamentCustomerNumber;
        private static bool generateCustomerNumber;
        private static long minimumBillNumber;
        private static int increamentBillNumber;
        private static long minimumCreditBillNumber;
        private static int increamentCreditBillNumber;
        private static long minimumFeeNumber;
        private static int increamentFeeNumber;
        private static bool ocrCustomerNumber;
        private static bool ocrBillNumber;
        private static bool ocrOrganisationNumber;
        private static short maxBillRemind;
        private static short feeBillRemind;
        private static bool maxOneBillRemind;
        private static bool boolRebillRees;
        private static bool boolUpdateFeeDescription;
        private static string strUpdateFeeDescription;
        private static StandardDiscounts[] standardDiscount;
        private static bool saveFileAuto;
        private static short saveFileResolution;
        private static short saveFileBit;
        private static string saveFileFormat;
        private static bool saveFileTransparent;
        private static bool saveFileBillPrintDate;
        private static bool saveFileBillRemindPrintDate;
        private static bool saveFileCreditBillPrintDate;
        private static bool saveFileDocumentCustomerPrintDate;
        private static bool saveFileDocumentAgreementPrintDate;
        private static bool saveFileDocumentCancelPrintDate;
        private static bool saveFileBillDocumentDate;
        private static bool saveFileBillRemindDocumentDate;
        private static bool saveFileCreditBillDocumentDate;
        private static bool saveFileDocumentCustomerDocumentDate;
        private static bool saveFileDocumentAgreementDocumentDate;
        private static bool saveFileDocumentCancelDocumentDate;
        private static bool saveFileOfferPrintDate;
        private static bool saveFileOfferDocumentDate;
        private static bool boolOptimizePerformance;
        private static bool boolAdvancedSearchAuto;
        private static bool boolAdvancedSearchOpen;
        private static bool boolUnmarkNewAuto;
        private static bool boolUnmarkNewDays;
        private static short intUnmarkNewDays;
        private static bool boolIncludeAllSubstrings;
        private static short maxDropDown;
        private static bool fillCustomerComboBoxes;
        public static int customerSearchHistory;
        private static bool boolInsertDocumentAgreement;
        private static bool boolInsertDocumentAgreementAsk;
        private static bool boolInsertDocumentCancel;
        private static bool boolInsertDocumentCancelAsk;
        private static bool pdfSecurityBill;
        private static bool pdfSecurityBillRemind;
        private static bool pdfSecurityCreditBill;
        private static bool pdfSecurityDocumentAgreement;
        private static bool pdfSecurityDocumentCustomer;
        private static bool pdfSecurityDocumentCancel;
        private static bool pdfEncrypted40Bit;
        private static bool pdfPermitAccessibilityExtractContent;
        private static bool pdfPermitAnnotations;
        private static bool pdfPermitAssembleDocument;
        private static bool pdfPermitExtractContent;
        private static bool pdfPermitFormsFill;
        private static bool pdfPermitFullQualityPrint;
        private static bool pdfPermitModifyDocument;
        private static bool pdfPermitPrint;
        private static short emailTimeOut;
        private static bool emailSpecifiedPickupDirectory;
        private static short emailWait;
        private static short emailMax;
        private static bool emailPreventSleepMode;
        private static bool emailSsl;
        public static int encodingCodePage;
        public static int intUpdateCurrentListMax;
        public static bool saveFileDateTextDocument;
        public static bool customerSuggestCity;
        public static bool customerAddCitiesCapital;
        public static bool customerAddCities;
        public static bool customerSuggestCountry;
        private static float floatPixelPerCm;
        private static PriceGroup[] priceGroup;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public string mainDirectory;
        public bool boolLoadFinished;
        private bool formOpen;

        /// <summary>
        /// Sets the month names and the caption from a language code; the bill form reads which
        /// months are checked.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            string[] names;
            if (selectedLanguage == "en")
            {
                names = "January February March April May June July August September October November December".Split(' ');
                this.Text = "Months";
            }
            else if (selectedLanguage == "no")
            {
                names = "Januar Februar Mars April Mai Juni Juli August September Oktober November Desember".Split(' ');
                this.Text = "Måneder";
            }
            else if (selectedLanguage == "de")
            {
                names = "Januar Februar Marts April Maj Juni Juli August September Oktober November December".Split(' ');
                this.Text = "Måneder";
            }
            else if (selectedLanguage == "fi")
            {
                names = "Tammikuu Helmikuu Maaliskuu Huhtikuu Toukokuu Kesäkuu Heinäkuu Elokuu Syyskuu Lokakuu Marraskuu Joulukuu".Split(' ');
                this.Text = "Kuukaudet";
            }
            else
            {
                names = "Januari Februari Mars April Maj Juni Juli Augusti September Oktober November December".Split(' ');
                this.Text = "Månader";
            }
            CheckBox[] boxes = { checkBoxJan, checkBoxFeb, checkBoxMar, checkBoxApr, checkBoxMay, checkBoxJun, checkBoxJul, checkBoxAug, checkBoxSep, checkBoxOct, checkBoxNov, checkBoxDec };
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].Text = names[i];
            }
            this.buttonOK.Text = "OK";
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            CloseForm();
        }
    }
}
