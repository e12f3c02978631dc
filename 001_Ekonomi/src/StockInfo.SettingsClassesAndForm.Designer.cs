using System.Windows.Forms;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Data.Sql;
using System.Media;
using System.Management;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization.Charting;
using BarcodeLib;
using System.Collections.Concurrent;

namespace Ekonomi
{
    public partial class StockInfo : Form
    {
        #region Enumerations
        /// <summary>
        /// Members take the values 0 to 10 in declaration order, and None is 0, the default of the
        /// type. Inserting or reordering a member renumbers every later one, so a value already
        /// held as a short would then name a different operation. Add new kinds at the end.
        /// </summary>
        private enum SqlTransactionType : short
        {
            None,
            Select,
            MultiSelect,
            Update,
            MultiUpdate,
            Insert,
            MultiInsert,
            Delete,
            MultiDelete,
            SelectAndExport,
            SelectAndPrint
        }
        /// <summary>
        /// None is 0, so a field of this type that is never assigned reads as None. The numeric
        /// order None &lt; Limited &lt; Full lets levels be compared with &lt; and &gt;, so keep
        /// that order if any comparison relies on it.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }
        #endregion
        #region Structures
        /// <summary>
        /// Each record type here follows the same pattern. The constructor gives every string a
        /// non-null starting value, and Copy overwrites each field from another instance of the
        /// same type. When a field is added, both the constructor and Copy must be updated.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                Name = "";
                Abbreviation = "";
            }
            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                Name = "";
                Currency = "";
            }
            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }
        private class Terms
        {
            /// <summary>
            /// A short, so Days can hold at most 32767.
            /// </summary>
            public short Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = "";
            }
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }
        private class Titles
        {
            public string Name;

            public Titles()
            {
                Name = "";
            }
            public void Copy(Titles copy)
            {
                Name = copy.Name;
            }
        }
        private class Vats
        {
            public string Name;
            /// <summary>
            /// A float keeps about seven significant digits. 25 or 12.5 are stored exactly but 0.1
            /// is not, so a computed rate may differ slightly from the entered one when compared
            /// for equality.
            /// </summary>
            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0;
            }
            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }
        private class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                Name = "";
            }
            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }
        private class StandardDiscounts
        {
            /// <summary>
            /// Has the same float precision as Vats.Percentage, so 12.5 is exact but 0.1 is held
            /// only approximately.
            /// </summary>
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0;
            }
            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }
        /// <summary>
        /// This is the only public record type here, so code outside StockInfo can reference it.
        /// The others are reachable only inside StockInfo.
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
            /// Suffix and UseAbbreviation start on, Decimals is 2, Round is 1 and StringDivider is
            /// a single space. Ignore and Redebit start at 0. With both RoundUp and RoundDown
            /// false, neither direction is chosen.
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
            /// Copies all fifteen fields, Default among them. Copying the default currency into
            /// another entry therefore marks that entry as default as well, so clear Default
            /// afterwards if only one entry may carry it.
            /// </summary>
            public void Copy(Currencies copy)
            {
                International = copy.International;
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
                Suffix = copy.Suffix;
                Decimals = copy.Decimals;
                Default = copy.Default;
                Round = copy.Round;
                RoundUp = copy.RoundUp;
                RoundDown = copy.RoundDown;
                Divider = copy.Divider;
                StringDivider = copy.StringDivider;
                UseInternational = copy.UseInternational;
                UseAbbreviation = copy.UseAbbreviation;
                Ignore = copy.Ignore;
                Redebit = copy.Redebit;
            }
        }
        private class Backups
        {
            public string Name;
            public string Folder;
            public short Frequency;
            public bool Overwrite;
            public short Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public short DatabaseNumber;

            /// <summary>
            /// Every numeric field starts at 0 and every flag off, so a new job has Database,
            /// Settings and Users all false until one is set.
            /// </summary>
            public Backups()
            {
                Name = "";
                Folder = "";
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }
            public void Copy(Backups copy)
            {
                Name = copy.Name;
                Folder = copy.Folder;
                Frequency = copy.Frequency;
                Overwrite = copy.Overwrite;
                Message = copy.Message;
                Database = copy.Database;
                Settings = copy.Settings;
                Users = copy.Users;
                DatabaseNumber = copy.DatabaseNumber;
            }
        }
        /// <summary>
        /// Template, Verification, Company and Ticket carry only the four access levels. The other
        /// areas also have a max-search-results limit.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            //Customer
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            //Template
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;
            //Order
            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            //Bill
            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;
            //Payment
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            //Verification
            public UserAccess VerificationRead;
            public UserAccess VerificationSaveNew;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationDelete;
            //Company
            public UserAccess CompanyRead;
            public UserAccess CompanySaveNew;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanyDelete;
            //Ticket
            public UserAccess TicketRead;
            public UserAccess TicketSaveNew;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketDelete;
            //Document
            public UserAccess DocumentRead;
            public UserAccess DocumentSaveNew;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            //Offer
            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public int OfferMaxSearchResults;
            public bool Print;
            public bool Settings;
            public bool Backup;
            public bool BackupRemote;
            public bool PrintTemplate;
            public bool MassUpdate;
            public bool Export;
            public bool Email;
            public bool ChangePassword;
            /// <summary>
            /// There is one logging flag for each SqlTransactionType kind except None, with
            /// LogExport and LogPrint matching SelectAndExport and SelectAndPrint. LogEmail has no
            /// counterpart there.
            /// </summary>
            public bool LogSelect;
            public bool LogMultiSelect;
            public bool LogUpdate;
            public bool LogMultiUpdate;
            public bool LogInsert;
            public bool LogMultiInsert;
            public bool LogDelete;
            public bool LogMultiDelete;
            public bool LogExport;
            public bool LogPrint;
            public bool LogEmail;

            /// <summary>
            /// A new profile starts with the lowest settings. It is not admin, every access level
            /// is None, every feature and logging flag is off, and each max-search-results limit is
            /// 1 rather than 0.
            /// </summary>
            public Users2()
            {
                string strEmpty = "";
                UserName = strEmpty;
                FullName = strEmpty;
                Password = strEmpty;
                Admin = false;
                PasswordCriteria = 0;
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                CustomerMaxSearchResults = 1;
                TemplateRead = UserAccess.None;
                TemplateSaveNew = UserAccess.None;
                TemplateSaveChanges = UserAccess.None;
                TemplateDelete = UserAccess.None;
                OrderRead = UserAccess.None;
                OrderSaveNew = UserAccess.None;
                OrderSaveChanges = UserAccess.None;
                OrderDelete = UserAccess.None;
                OrderMaxSearchResults = 1;
                BillRead = UserAccess.None;
                BillSaveNew = UserAccess.None;
                BillSaveChanges = UserAccess.None;
                BillDelete = UserAccess.None;
                BillMaxSearchResults = 1;
                PaymentRead = UserAccess.None;
                PaymentSaveNew = UserAccess.None;
                PaymentSaveChanges = UserAccess.None;
                PaymentDelete = UserAccess.None;
                PaymentMaxSearchResults = 1;
                VerificationRead = UserAccess.None;
                VerificationSaveNew = UserAccess.None;
                VerificationSaveChanges = UserAccess.None;
                VerificationDelete = UserAccess.None;
                CompanyRead = UserAccess.None;
                CompanySaveNew = UserAccess.None;
                CompanySaveChanges = UserAccess.None;
                CompanyDelete = UserAccess.None;
                TicketRead = UserAccess.None;
                TicketSaveNew = UserAccess.None;
                TicketSaveChanges = UserAccess.None;
                TicketDelete = UserAccess.None;
                DocumentRead = UserAccess.None;
                DocumentSaveNew = UserAccess.None;
                DocumentSaveChanges = UserAccess.None;
                DocumentDelete = UserAccess.None;
                DocumentMaxSearchResults = 1;
                OfferRead = UserAccess.None;
                OfferSaveNew = UserAccess.None;
                OfferSaveChanges = UserAccess.None;
                OfferDelete = UserAccess.None;
                OfferMaxSearchResults = 1;
                Print = false;
                Settings = false;
                Backup = false;
                BackupRemote = false;
                PrintTemplate = false;
                MassUpdate = false;
                Export = false;
                Email = false;
                ChangePassword = false;
                LogSelect = false;
                LogMultiSelect = false;
                LogUpdate = false;
                LogMultiUpdate = false;
                LogInsert = false;
                LogMultiInsert = false;
                LogDelete = false;
                LogMultiDelete = false;
                LogExport = false;
                LogPrint = false;
                LogEmail = false;
            }

            /// <summary>
            /// Overwrites every field of this instance with the values from copy, Password
            /// included. The two objects stay independent afterwards, since only enum values,
            /// numbers and immutable strings are shared. A field added to the class but left out
            /// here keeps its old value in the target. Passing null throws NullReferenceException
            /// on the first assignment.
            /// </summary>
            public void Copy(Users2 copy)
            {
                this.UserName = copy.UserName;
                this.FullName = copy.FullName;
                this.Password = copy.Password;
                this.Admin = copy.Admin;
                this.PasswordCriteria = copy.PasswordCriteria;
                this.CustomerRead = copy.CustomerRead;
                this.CustomerSaveNew = copy.CustomerSaveNew;
                this.CustomerSaveChanges = copy.CustomerSaveChanges;
                this.CustomerDelete = copy.CustomerDelete;
                this.CustomerMaxSearchResults = copy.CustomerMaxSearchResults;
                this.TemplateRead = copy.TemplateRead;
                this.TemplateSaveNew = copy.TemplateSaveNew;
                this.TemplateSaveChanges = copy.TemplateSaveChanges;
                this.TemplateDelete = copy.TemplateDelete;
                this.OrderRead = copy.OrderRead;
                this.OrderSaveNew = copy.OrderSaveNew;
                this.OrderSaveChanges = copy.OrderSaveChanges;
                this.OrderDelete = copy.OrderDelete;
                this.OrderMaxSearchResults = copy.OrderMaxSearchResults;
                this.BillRead = copy.BillRead;
                this.BillSaveNew = copy.BillSaveNew;
                this.BillSaveChanges = copy.BillSaveChanges;
                this.BillDelete = copy.BillDelete;
                this.BillMaxSearchResults = copy.BillMaxSearchResults;
                this.PaymentRead = copy.PaymentRead;
                this.PaymentSaveNew = copy.PaymentSaveNew;
                this.PaymentSaveChanges = copy.PaymentSaveChanges;
                this.PaymentDelete = copy.PaymentDelete;
                this.PaymentMaxSearchResults = copy.PaymentMaxSearchResults;
                this.VerificationRead = copy.VerificationRead;
                this.VerificationSaveNew = copy.VerificationSaveNew;
                this.VerificationSaveChanges = copy.VerificationSaveChanges;
                this.VerificationDelete = copy.VerificationDelete;
                this.CompanyRead = copy.CompanyRead;
                this.CompanySaveNew = copy.CompanySaveNew;
                this.CompanySaveChanges = copy.CompanySaveChanges;
                this.CompanyDelete = copy.CompanyDelete;
                this.TicketRead = copy.TicketRead;
                this.TicketSaveNew = copy.TicketSaveNew;
                this.TicketSaveChanges = copy.TicketSaveChanges;
                this.TicketDelete = copy.TicketDelete;
                this.DocumentRead = copy.DocumentRead;
                this.DocumentSaveNew = copy.DocumentSaveNew;
                this.DocumentSaveChanges = copy.DocumentSaveChanges;
                this.DocumentDelete = copy.DocumentDelete;
                this.DocumentMaxSearchResults = copy.DocumentMaxSearchResults;
                this.OfferRead = copy.OfferRead;
                this.OfferSaveNew = copy.OfferSaveNew;
                this.OfferSaveChanges = copy.OfferSaveChanges;
                this.OfferDelete = copy.OfferDelete;
                this.OfferMaxSearchResults = copy.OfferMaxSearchResults;
                this.Print = copy.Print;
                this.Settings = copy.Settings;
                this.Backup = copy.Backup;
                this.BackupRemote = copy.BackupRemote;
                this.PrintTemplate = copy.PrintTemplate;
                this.MassUpdate = copy.MassUpdate;
                this.Export = copy.Export;
                this.Email = copy.Email;
                this.ChangePassword = copy.ChangePassword;
                this.LogSelect = copy.LogSelect;
                this.LogMultiSelect = copy.LogMultiSelect;
                this.LogUpdate = copy.LogUpdate;
                this.LogMultiUpdate = copy.LogMultiUpdate;
                this.LogInsert = copy.LogInsert;
                this.LogMultiInsert = copy.LogMultiInsert;
                this.LogDelete = copy.LogDelete;
                this.LogMultiDelete = copy.LogMultiDelete;
                this.LogExport = copy.LogExport;
                this.LogPrint = copy.LogPrint;
                this.LogEmail = copy.LogEmail;
            }
        }
        private class DatabaseConnections
        {
            public string Name;
            public string FileName;
            public string DataSource;
            public bool WindowsAuthentication;
            public string Username;
            public string Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            /// <summary>
            /// A short, so the largest timeout it can hold is 32767.
            /// </summary>
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// Windows authentication, integrated security and user instance all start on, and
            /// ConnectTimeOut starts at 30. Username and Password start empty rather than null.
            /// </summary>
            public DatabaseConnections()
            {
                string strEmpty = "";
                Name = strEmpty;
                FileName = strEmpty;
                DataSource = strEmpty;
                WindowsAuthentication = true;
                Username = strEmpty;
                Password = strEmpty;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }
            public void Copy(DatabaseConnections copy)
            {
                Name = copy.Name;
                FileName = copy.FileName;
                DataSource = copy.DataSource;
                WindowsAuthentication = copy.WindowsAuthentication;
                Username = copy.Username;
                Password = copy.Password;
                IntegratedSecurity = copy.IntegratedSecurity;
                UserInstance = copy.UserInstance;
                ConnectTimeOut = copy.ConnectTimeOut;
                UseUserForSQLAuth = copy.UseUserForSQLAuth;
            }
        }
        #endregion

        #region OcrSettings
        private bool ocrUse=false;//Should we use OCR on bill?
        private short ocrCustomerNumberOrder=1;//What order should we print field
        private short ocrBillNumberOrder=2;//What order should we print field
        private short ocrOrganisationNumberOrder=2;//What order should we print field
        private short maximumOcrNumber=11;
        private short minimumOcrNumber=11;
        private string fillOcrNumber="Left";
        #endregion

        public double autoScaleRatioX=0;
        public double autoScaleRatioY=0;
        public double autoScaleExtraX=0;
        public double autoScaleExtraY=0;

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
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
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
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
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        // The stock values of the template service that the main window shows and saves: it
        // fills, reads and watches these boxes itself (Form1's TemplateService jobs).
        public System.Windows.Forms.TextBox textBoxTemplateServiceValue;
        public System.Windows.Forms.TextBox textBoxTemplateServiceOrderPoint;
        public System.Windows.Forms.TextBox textBoxWarehouse;
        public System.Windows.Forms.TextBox textBoxStockLocation;
        public System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelTemplateServiceValue;
        private System.Windows.Forms.Label labelTemplateServiceOrderPoint;
        private System.Windows.Forms.Label labelWarehouse;
        private System.Windows.Forms.Label labelStockLocation;
        public bool boolLoadFinished = false;
        public short licenseType;

        /// <summary>
        /// Creates the form's controls; the main window sets the rest before it shows the form.
        /// </summary>
        public StockInfo()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelTemplateServiceValue = new System.Windows.Forms.Label();
            this.textBoxTemplateServiceValue = new System.Windows.Forms.TextBox();
            this.labelTemplateServiceOrderPoint = new System.Windows.Forms.Label();
            this.textBoxTemplateServiceOrderPoint = new System.Windows.Forms.TextBox();
            this.labelWarehouse = new System.Windows.Forms.Label();
            this.textBoxWarehouse = new System.Windows.Forms.TextBox();
            this.labelStockLocation = new System.Windows.Forms.Label();
            this.textBoxStockLocation = new System.Windows.Forms.TextBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            System.Windows.Forms.Label[] labels = { labelTemplateServiceValue, labelTemplateServiceOrderPoint, labelWarehouse, labelStockLocation };
            System.Windows.Forms.TextBox[] textBoxes = { textBoxTemplateServiceValue, textBoxTemplateServiceOrderPoint, textBoxWarehouse, textBoxStockLocation };
            string[] names = { "TemplateServiceValue", "TemplateServiceOrderPoint", "Warehouse", "StockLocation" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Name = "label" + names[i];
                labels[i].Location = new System.Drawing.Point(12, 15 + i * 28);
                labels[i].Size = new System.Drawing.Size(110, 20);
                textBoxes[i].Name = "textBox" + names[i];
                textBoxes[i].Location = new System.Drawing.Point(128, 12 + i * 28);
                textBoxes[i].Size = new System.Drawing.Size(160, 20);
                this.Controls.Add(labels[i]);
                this.Controls.Add(textBoxes[i]);
            }
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Location = new System.Drawing.Point(213, 126);
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            this.Controls.Add(this.buttonClose);
            this.ClientSize = new System.Drawing.Size(300, 161);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "StockInfo";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StockInfo_FormClosing);
            this.SetSelectedLanguage("");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The texts in the given language ("en"; any other gives the Swedish texts).
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.selectedLanguage = selectedLanguage;
            bool en = selectedLanguage == "en";
            this.Text = en ? "Stock" : "Lager";
            this.labelTemplateServiceValue.Text = en ? "Value" : "Värde";
            this.labelTemplateServiceOrderPoint.Text = en ? "Order point" : "Beställningspunkt";
            this.labelWarehouse.Text = en ? "Warehouse" : "Lager";
            this.labelStockLocation.Text = en ? "Stock location" : "Lagerplats";
            this.buttonClose.Text = en ? "Close" : "Stäng";
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Closing only hides the form: the main window keeps it and shows it again.
        /// </summary>
        private void StockInfo_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }
    }
}
