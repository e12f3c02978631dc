/*
 * Holds the ErrorReport form's state and setup: the nested entry types for users, currencies, VAT
 * rates and database tables, the many settings, text and connection fields, and a few text and
 * number helpers. The constructor names the form and hooks Load and FormClosing. Load runs
 * DeclareCommonParameters the first time only, guarded by boolLoadFinished. A close by the user is
 * turned into hiding, so one instance can be shown again. SetSelectedLanguage records the language
 * code and picks the caption. None of the fields has an initializer, so each starts at null, 0,
 * false or the default Color until other code sets it.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Members that the other pieces of ErrorReport use: fields and nested classes as the other
    /// forms declare them, and the helpers the pieces call.
    /// </summary>
    public partial class ErrorReport : Form
    {
        /// <summary>
        /// Access levels backed by short, so a level converts directly to and from the short values
        /// that access settings are kept in.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }
        /// <summary>
        /// One user: name, password, a short access value for each area, and flags for printing,
        /// settings and backup.
        /// </summary>
        private class Users
        {
            public string Name;
            public string Password;
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;

            /// <summary>
            /// A new entry grants nothing: empty name and password, 0 in every area, and all three
            /// flags off.
            /// </summary>
            public Users()
            {
                string noInitString = "";
                Name = noInitString;
                Password = noInitString;
                Administrator = 0;
                Customer = 0;
                Product = 0;
                Order = 0;
                Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }
            /// <summary>
            /// Copies every field from the given entry into this one, so after the call both hold
            /// the same values; a field added to the class needs a line here too, or copies keep
            /// its old value.
            /// </summary>
            public void Copy(Users copy)
            {
                Name = copy.Name;
                Password = copy.Password;
                Customer = copy.Customer;
                Administrator = copy.Administrator;
                Product = copy.Product;
                Order = copy.Order;
                Bill = copy.Bill;
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
            }
        }
        /// <summary>
        /// Public, unlike the other entry types here, because its instances are reachable from
        /// outside ErrorReport.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            public Int16 Decimals;
            public bool Default;
            public Double Round;
            public bool RoundUp;
            public bool RoundDown;
            public bool Divider;
            public string StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            public double Ignore;
            public double Redebit;

            /// <summary>
            /// Defaults: abbreviation shown after the amount, two decimals, a rounding step of 1, a
            /// space as digit group divider, no rounding up or down, and not the default currency.
            /// </summary>
            public Currencies()
            {
                International = "";
                Name = "";
                Abbreviation = "";
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0;
                Redebit = 0;
               

            }

            /// <summary>
            /// Copies all fifteen fields; as with Users.Copy, a new field must be added here as
            /// well.
            /// </summary>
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
        /// <summary>
        /// One VAT rate: its name and its percentage as a float, starting as "" and 0.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0;
            }

            /// <summary>
            /// Copies both fields from the given rate.
            /// </summary>
            public void Copy(Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }
    
        public string strDecimal;
        /// <summary>
        /// OCR reference settings: whether OCR is used, the order of its parts and the allowed
        /// length range; all start at false, 0 or null.
        /// </summary>
        private bool ocrUse;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maximumOcrNumber;
        public string mainDirectory;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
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
        /// <summary>
        /// Texts in the selected language; GetMessageTitle reads strStandard_QuestionMessage from
        /// this group and returns null while it is unset.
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
        private string thisProgramName;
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
        private string thisProgramVersion;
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
        private DateTime thisProgramVersionDate;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string formDirectory;
        private string tempDirectory;
        private string serverDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private MainDatabaseTables[] mainDatabaseTable;
        private short maxLoadAttempts;
        /// <summary>
        /// Text colours for saved and invalid input; as they have no initializer, both are the
        /// empty Color until set.
        /// </summary>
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
        private ToolTip toolTipListView;
        private string strHistorySqlQuery;
        public short connectionAttempt;
        public short maxConnectionAttempt;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        /// <summary>
        /// A database table's name and the name to show for it, both starting as "".
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string noInitString = "";
                Name = noInitString;
                ShowName = noInitString;
            }
        }
    
        /// <summary>
        /// The title of a message box for the given text: a question gets the question title,
        /// anything else the message title, in the selected language.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // Blanks after the '?' are trimmed, so "Send the report? " is a question; null text
            // gets the plain message title.
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }
        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            // Null reads as empty; only the ASCII digits 0 to 9 count, so "SE-123 45" gives
            // "12345".
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }
        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // ',' and '.' both become the culture's decimal sign before parsing, so "7,25" and
            // "7.25" read alike; text with both, such as "1,234.5", fails to parse and counts as
            // 0.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // Midpoints go away from zero: with roundOff, "2.5" becomes 3 and prints as "3.00" in
            // the culture's format.
            value = Math.Round(value, roundOff ? 0 : 2, MidpointRounding.AwayFromZero);
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                text += " " + currency;
            }
            return text;
        }
        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // Only the two-letter code is used: "nb-NO" and "nn-NO" give "no", and "sv-FI" gives
            // "" like "sv-SE".
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }
    
        /// <summary>
        /// Public, so other code can read and set these without going through the form's methods.
        /// </summary>
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        /// <summary>
        /// Set by ErrorReport_Load the first time it runs, so DeclareCommonParameters is never run
        /// twice by Load.
        /// </summary>
        public bool boolLoadFinished;
        public short licenseType;
        public string strCanSendReports;

        public ErrorReport()
        {
            // Only the name and the two handlers are set here; the caption comes from
            // SetSelectedLanguage.
            this.Name = "ErrorReport";
            this.Load += new EventHandler(this.ErrorReport_Load);
            this.FormClosing += new FormClosingEventHandler(this.ErrorReport_FormClosing);
        }

        /// <summary>
        /// The common parameters are declared once, on the first load.
        /// </summary>
        private void ErrorReport_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
            {
                // The flag is set before DeclareCommonParameters runs, so it stays true even if
                // that call throws.
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        /// <summary>
        /// The form is only hidden, so that Form1 can show the same instance again.
        /// </summary>
        private void ErrorReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user is cancelled; closes for other reasons, such as the
            // application ending, go ahead, but the form is hidden in every case.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.Visible = false;
        }

        /// <summary>
        /// Sets the caption in the given language ("en", "no", "de" with the Danish texts, "fi";
        /// any other code gives Swedish), as the other forms' SetSelectedLanguage do.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // The code is stored before the caption is set; any code other than the four listed,
            // "" included, gives the Swedish caption "Felrapport".
            this.selectedLanguage = selectedLanguage;
            if (selectedLanguage == "en")
            {
                this.Text = "Error report";
            }
            else if (selectedLanguage == "no")
            {
                this.Text = "Feilrapport";
            }
            else if (selectedLanguage == "de")
            {
                this.Text = "Fejlrapport";
            }
            else if (selectedLanguage == "fi")
            {
                this.Text = "Virheraportti";
            }
            else
            {
                this.Text = "Felrapport";
            }
        }
    }
}
