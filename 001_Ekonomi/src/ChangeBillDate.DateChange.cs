/*
 * Lets a user move the start of an invoice period within an agreement. The date picker and the two
 * step buttons shift the start by intBillIntervall months, and the end text box is recomputed from
 * the start. OK leaves the result in valueChanged and newBillStartDate, then hides the form.
 * Cancel and user closes also hide it rather than dispose it. The form's screen location is saved
 * to a small binary file on each close and restored on load, with a bounded number of retries. The
 * flag formOpen makes Activated set up the picker range and values only once per showing. The
 * nested classes are plain data holders with field-by-field Copy methods; EnsureFullRightsForAdmin
 * raises an admin's rights on loggedInUser, and StreamString reads length-prefixed UTF-16 strings.
 */
using System;
using System.IO;
using System.Drawing;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using System.Management;
using Microsoft.Win32;
using ZXing;
using System.Text;
using System.Data.OleDb;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Runtime.ExceptionServices;

namespace Ekonomi
{
    public partial class ChangeBillDate : Form
    {

        /// <summary>
        /// Pair of strings; the constructor sets both to the same empty string, so neither field is
        /// null on a new instance.
        /// </summary>
        private class MainDatabaseTables //declare
		{
            public string Name;//declare
            public string ShowName;//declare

			public MainDatabaseTables() {
                string x;

                x ="";
                this.Name =x;
                this.ShowName =x;
            }
        }

        /// <summary>
        /// Two double dimensions and a name. A new instance holds zero, zero and an empty name.
        /// </summary>
        private class DocumentSize //declare
        {
            public System.Double X;//declare
            public System.Double Y;//declare
            public string Name;//declare

            public DocumentSize()
            {
                this.X = 0;
                this.Y = 0;
                this.Name = "";
            }

            /// <summary>
            /// Overwrites all three fields from the argument. A null argument throws
            /// NullReferenceException before any field changes.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds a name, a password, five short-valued levels and three bool flags. A new instance
        /// has every level at 0 and every flag false.
        /// </summary>
        private class Users { //declare
            public string Name;//declare
            public string Password;//declare
            public short Administrator;//declare
            public short Customer;//declare
            public short Product;//declare
            public short Order;//declare
            public short Bill;//declare
            public bool Print;//declare
            public bool Settings;//declare
            public bool Backup;//declare

            public Users()
            {
                string x;

                x = "";
                this.Name = x;
                this.Password = x;
                this.Administrator = 0;
                this.Customer = 0;
                this.Product = 0;
                this.Order = 0;
                this.Bill = 0;
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
            }

            /// <summary>
            /// Assigns all ten fields from the argument. The fields are independent, so the order
            /// of the assignments does not matter.
            /// </summary>
            public void Copy(Users copy)
            {
                this.Name = copy.Name;
                this.Password = copy.Password;
                this.Customer = copy.Customer;
                this.Administrator = copy.Administrator;
                this.Product = copy.Product;
                this.Order = copy.Order;
                this.Bill = copy.Bill;
                this.Print = copy.Print;
                this.Settings = copy.Settings;
                this.Backup = copy.Backup;
            }
        }

        /// <summary>
        /// Per-user rights: four UserAccess values (read, save new, save changes, delete) for each
        /// area, a result cap for some areas, and bool flags for features and logging.
        /// </summary>
        private class Users2
        {
            public string UserName;//declare
            public string FullName;//declare
            public string Password;//declare
            public bool Admin;//declare
            public short PasswordCriteria;//declare
            public UserAccess CustomerRead;//declare
            public UserAccess CustomerSaveNew;//declare
            public UserAccess CustomerSaveChanges;//declare
            public UserAccess CustomerDelete;//declare
            public int CustomerMaxSearchResults;//declare
            public UserAccess TemplateRead;//declare
            public UserAccess TemplateSaveNew;//declare
            public UserAccess TemplateSaveChanges;//declare
            public UserAccess TemplateDelete;//declare
            public UserAccess OrderRead;//declare
            public UserAccess OrderSaveNew;//declare
            public UserAccess OrderSaveChanges;//declare
            public UserAccess OrderDelete;//declare
            public int OrderMaxSearchResults;//declare
            public UserAccess BillRead;//declare
            public UserAccess BillSaveNew;//declare
            public UserAccess BillSaveChanges;//declare
            public UserAccess BillDelete;//declare
            public int BillMaxSearchResults;//declare
            public UserAccess PaymentRead;//declare
            public UserAccess PaymentSaveNew;//declare
            public UserAccess PaymentSaveChanges;//declare
            public UserAccess PaymentDelete;//declare
            public int PaymentMaxSearchResults;//declare
            public UserAccess VerificationRead;//declare
            public UserAccess VerificationSaveNew;//declare
            public UserAccess VerificationSaveChanges;//declare
            public UserAccess VerificationDelete;//declare
            public UserAccess CompanyRead;//declare
            public UserAccess CompanySaveNew;//declare
            public UserAccess CompanySaveChanges;//declare
            public UserAccess CompanyDelete;//declare
            public UserAccess TicketRead;//declare
            public UserAccess TicketSaveNew;//declare
            public UserAccess TicketSaveChanges;//declare
            public UserAccess TicketDelete;//declare
            public UserAccess DocumentRead;//declare
            public UserAccess DocumentSaveNew;//declare
            public UserAccess DocumentSaveChanges;//declare
            public UserAccess DocumentDelete;//declare
            public int DocumentMaxSearchResults;//declare
            public UserAccess OfferRead;//declare
            public UserAccess OfferSaveNew;//declare
            public UserAccess OfferSaveChanges;//declare
            public UserAccess OfferDelete;//declare
            public int OfferMaxSearchResults;//declare
            public bool Print;//declare
            public bool Settings;//declare
            public bool Backup;//declare
            public bool BackupRemote;
            public bool PrintTemplate;//declare
            public bool MassUpdate;//declare
            public bool Export;//declare
            public bool Email;//declare
            public bool ChangePassword;//declare
            public bool LogSelect;//declare
            public bool LogMultiSelect;//declare
            public bool LogUpdate;//declare
            public bool LogMultiUpdate;//declare
            public bool LogInsert;//declare
            public bool LogMultiInsert;//declare
            public bool LogDelete;//declare
            public bool LogMultiDelete;//declare
            public bool LogExport;//declare
            public bool LogPrint;//declare
            public bool LogEmail;//declare

            /// <summary>
            /// A fresh instance grants nothing: every UserAccess starts at None, every
            /// max-search-results value at 1, and every bool at false. Any right has to be set
            /// after construction.
            /// </summary>
            public Users2()
            {
                string x;

                x = "";
                this.UserName = x;
                this.FullName = x;
                this.Password = x;
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = UserAccess.None;
                this.TemplateSaveNew = UserAccess.None;
                this.TemplateSaveChanges = UserAccess.None;
                this.TemplateDelete = UserAccess.None;
                this.OrderRead = UserAccess.None;
                this.OrderSaveNew = UserAccess.None;
                this.OrderSaveChanges = UserAccess.None;
                this.OrderDelete = UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = UserAccess.None;
                this.BillSaveNew = UserAccess.None;
                this.BillSaveChanges = UserAccess.None;
                this.BillDelete = UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = UserAccess.None;
                this.PaymentSaveNew = UserAccess.None;
                this.PaymentSaveChanges = UserAccess.None;
                this.PaymentDelete = UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = UserAccess.None;
                this.VerificationSaveNew = UserAccess.None;
                this.VerificationSaveChanges = UserAccess.None;
                this.VerificationDelete = UserAccess.None;
                this.CompanyRead = UserAccess.None;
                this.CompanySaveNew = UserAccess.None;
                this.CompanySaveChanges = UserAccess.None;
                this.CompanyDelete = UserAccess.None;
                this.TicketRead = UserAccess.None;
                this.TicketSaveNew = UserAccess.None;
                this.TicketSaveChanges = UserAccess.None;
                this.TicketDelete = UserAccess.None;
                this.DocumentRead = UserAccess.None;
                this.DocumentSaveNew = UserAccess.None;
                this.DocumentSaveChanges = UserAccess.None;
                this.DocumentDelete = UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = UserAccess.None;
                this.OfferSaveNew = UserAccess.None;
                this.OfferSaveChanges = UserAccess.None;
                this.OfferDelete = UserAccess.None;
                this.OfferMaxSearchResults = 1;
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
                this.BackupRemote = false;
                this.PrintTemplate = false;
                this.MassUpdate = false;
                this.Export = false;
                this.Email = false;
                this.ChangePassword = false;
                this.LogSelect = false;
                this.LogMultiSelect = false;
                this.LogUpdate = false;
                this.LogMultiUpdate = false;
                this.LogInsert = false;
                this.LogMultiInsert = false;
                this.LogDelete = false;
                this.LogMultiDelete = false;
                this.LogExport = false;
                this.LogPrint = false;
                this.LogEmail = false;
            }

            /// <summary>
            /// Field-by-field copy of every member. A field added to the class must also be added
            /// here and in the constructor, or Copy will leave its old value on the target.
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

        /// <summary>
        /// A short day count paired with a name, both empty or zero on construction.
        /// </summary>
        private class Terms
        {
            public short Days;//declare
            public string Name;//declare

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

        /// <summary>
        /// Name and abbreviation strings, both empty on construction.
        /// </summary>
        private class Units //declare
        {
            public string Name;//declare
            public string Abbreviation;//declare

            public Units()
            {
                string x;

                x = "";
                this.Name = x;
                this.Abbreviation = x;
            }

            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Currency formatting settings, and the only nested data class here that is public. The
        /// constructor's defaults are: suffix placement on, 2 decimals, Round 1, no rounding
        /// direction, a single space as StringDivider (with Divider off), and the abbreviation used
        /// instead of the international code. Ignore and Redebit start at 0.
        /// </summary>
        public class Currencies //declare
        {
            public string International;//declare
            public string Name;//declare
            public string Abbreviation;//declare
            public bool Suffix;//declare
            public short Decimals;//declare
            public double Round;//declare
            public bool RoundUp;//declare
            public bool RoundDown;//declare
            public bool Default;//declare
            public bool Divider;//declare
            public string StringDivider;//declare
            public bool UseInternational;//declare
            public bool UseAbbreviation;//declare
            public double Ignore;//declare
            public double Redebit;//declare

            public Currencies()
            {
                string x;

                x = "";
                this.International = x;
                this.Name = x;
                this.Abbreviation = x;
                this.Suffix = true;
                this.Decimals = 2;
                this.Default = false;
                this.Round = 1;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0;
                this.Redebit = 0;
            }

            /// <summary>
            /// Copies all fifteen fields. Strings are shared references, which is harmless because
            /// strings are immutable.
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
        /// A name with a float percentage, empty and 0 on construction.
        /// </summary>
        private class Vats //declare
        {
            public string Name;//declare
            public float Percentage;//declare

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

        /// <summary>
        /// Holds only a name, empty on construction.
        /// </summary>
        private class PriceGroup //declare
        {
            public string Name;//declare

            public PriceGroup()
            {
                this.Name = "";
            }

            public void Copy(PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Connection settings. The constructor defaults are Windows authentication, integrated
        /// security and user instance on, a connect timeout of 30, and UseUserForSQLAuth on. The
        /// name, file, data source and credentials start empty.
        /// </summary>
        private class DatabaseConnections //declare
        {
            public string Name;//declare
            public string FileName;//declare
            public string DataSource;//declare
            public bool WindowsAuthentication;//declare
            public string Username;//declare
            public string Password;//declare
            public bool IntegratedSecurity;//declare
            public bool UserInstance;//declare
            public short ConnectTimeOut;//declare
            public bool UseUserForSQLAuth;//declare

            public DatabaseConnections()
            {
                string x;

                x = "";
                this.Name = x;
                this.FileName = x;
                this.DataSource = x;
                this.WindowsAuthentication = true;
                this.Username = x;
                this.Password = x;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten settings from the argument, credentials included.
            /// </summary>
            public void Copy(DatabaseConnections copy)
            {
                this.Name = copy.Name;
                this.FileName = copy.FileName;
                this.DataSource = copy.DataSource;
                this.WindowsAuthentication = copy.WindowsAuthentication;
                this.Username = copy.Username;
                this.Password = copy.Password;
                this.IntegratedSecurity = copy.IntegratedSecurity;
                this.UserInstance = copy.UserInstance;
                this.ConnectTimeOut = copy.ConnectTimeOut;
                this.UseUserForSQLAuth = copy.UseUserForSQLAuth;
            }
        }

        /// <summary>
        /// Country name and currency string, both empty on construction.
        /// </summary>
        private class Countries //declare
        {
            public string Name;//declare
            public string Currency;//declare

            public Countries()
            {
                string x;

                x = "";
                this.Name = x;
                this.Currency = x;
            }

            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Backup job settings. The constructor zeroes every short, sets every bool to false and
        /// leaves both strings empty.
        /// </summary>
        private class Backups //declare
        {
            public string Name;//declare
            public string Folder;//declare
            public short Frequency;//declare
            public bool Overwrite;//declare
            public short Message;//declare
            public bool Database;//declare
            public bool Settings;//declare
            public bool Users;//declare
            public short DatabaseNumber;//declare

            public Backups()
            {
                string x;

                x = "";
                this.Name = x;
                this.Folder = x;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }

            public void Copy(Backups copy)
            {
                this.Name = copy.Name;
                this.Folder = copy.Folder;
                this.Frequency = copy.Frequency;
                this.Overwrite = copy.Overwrite;
                this.Message = copy.Message;
                this.Database = copy.Database;
                this.Settings = copy.Settings;
                this.Users = copy.Users;
                this.DatabaseNumber = copy.DatabaseNumber;
            }
        }

        /// <summary>
        /// Single name field with an inline constructor and copy.
        /// </summary>
        private class Titles //declare
        {
            public string Name;//declare
            public Titles() { this.Name = ""; }
            public void Copy(Titles copy) { this.Name = copy.Name; }
        }

        /// <summary>
        /// Single float percent that starts at 0.
        /// </summary>
        private class StandardDiscounts //declare
        {
            public float Percent;//declare
            public StandardDiscounts() { this.Percent = 0; }
            public void Copy(StandardDiscounts copy) { this.Percent = copy.Percent; }
        }


        /// <summary>
        /// The user whose rights EnsureFullRightsForAdmin may raise. It must be non-null before
        /// that method runs, or the Admin read throws.
        /// </summary>
        private Users2 loggedInUser;


        /// <summary>
        /// When Admin is true, sets the four UserAccess values of every area to Full, every
        /// max-search-results value to 32766, and Print, Settings, Backup, PrintTemplate,
        /// MassUpdate, Export and Email to true. BackupRemote, ChangePassword and all Log flags
        /// keep their values. A non-admin user is left unchanged.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            bool b;

            // The comparison with b is the same as testing Admin directly.
            b = true;
            if (this.loggedInUser.Admin == b)
            {
                this.loggedInUser.CustomerRead = UserAccess.Full;
                this.loggedInUser.CustomerSaveNew = UserAccess.Full;
                this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
                this.loggedInUser.CustomerDelete = UserAccess.Full;
                this.loggedInUser.CustomerMaxSearchResults = 32766;
                this.loggedInUser.TemplateRead = UserAccess.Full;
                this.loggedInUser.TemplateSaveNew = UserAccess.Full;
                this.loggedInUser.TemplateSaveChanges = UserAccess.Full;
                this.loggedInUser.TemplateDelete = UserAccess.Full;
                this.loggedInUser.OrderRead = UserAccess.Full;
                this.loggedInUser.OrderSaveNew = UserAccess.Full;
                this.loggedInUser.OrderSaveChanges = UserAccess.Full;
                this.loggedInUser.OrderDelete = UserAccess.Full;
                this.loggedInUser.OrderMaxSearchResults = 32766;
                this.loggedInUser.BillRead = UserAccess.Full;
                this.loggedInUser.BillSaveNew = UserAccess.Full;
                this.loggedInUser.BillSaveChanges = UserAccess.Full;
                this.loggedInUser.BillDelete = UserAccess.Full;
                this.loggedInUser.BillMaxSearchResults = 32766;
                this.loggedInUser.PaymentRead = UserAccess.Full;
                this.loggedInUser.PaymentSaveNew = UserAccess.Full;
                this.loggedInUser.PaymentSaveChanges = UserAccess.Full;
                this.loggedInUser.PaymentDelete = UserAccess.Full;
                this.loggedInUser.PaymentMaxSearchResults = 32766;
                this.loggedInUser.VerificationRead = UserAccess.Full;
                this.loggedInUser.VerificationSaveNew = UserAccess.Full;
                this.loggedInUser.VerificationSaveChanges = UserAccess.Full;
                this.loggedInUser.VerificationDelete = UserAccess.Full;
                this.loggedInUser.CompanyRead = UserAccess.Full;
                this.loggedInUser.CompanySaveNew = UserAccess.Full;
                this.loggedInUser.CompanySaveChanges = UserAccess.Full;
                this.loggedInUser.CompanyDelete = UserAccess.Full;
                this.loggedInUser.TicketRead = UserAccess.Full;
                this.loggedInUser.TicketSaveNew = UserAccess.Full;
                this.loggedInUser.TicketSaveChanges = UserAccess.Full;
                this.loggedInUser.TicketDelete = UserAccess.Full;
                this.loggedInUser.DocumentRead = UserAccess.Full;
                this.loggedInUser.DocumentSaveNew = UserAccess.Full;
                this.loggedInUser.DocumentSaveChanges = UserAccess.Full;
                this.loggedInUser.DocumentDelete = UserAccess.Full;
                this.loggedInUser.DocumentMaxSearchResults = 32766;
                this.loggedInUser.OfferRead = UserAccess.Full;
                this.loggedInUser.OfferSaveNew = UserAccess.Full;
                this.loggedInUser.OfferSaveChanges = UserAccess.Full;
                this.loggedInUser.OfferDelete = UserAccess.Full;
                this.loggedInUser.OfferMaxSearchResults = 32766;
                this.loggedInUser.Print = true;
                this.loggedInUser.Settings = true;
                this.loggedInUser.Backup = true;
                this.loggedInUser.PrintTemplate = true;
                this.loggedInUser.MassUpdate = true;
                this.loggedInUser.Export = true;
                this.loggedInUser.Email = true;
            }
        }

        /// <summary>
        /// Resets the outcome fields: no change, and a start date of now. It also clears formOpen,
        /// so the first Activated does the picker setup. After that it runs the common setup,
        /// restores the saved location, and applies the one-time resize and value checks.
        /// </summary>
        private void ChangeBillDate_Load(System.Object sender, System.EventArgs e)
        {
            valueChanged = false;
            newBillStartDate = DateTime.Now;
            formOpen = false;
            DeclareCommonParameters();
            LoadForm();
            ResizeFormOnce(this);
            CheckFormValues(this);
        }

        private void ChangeBillDate_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // A user's close is cancelled and turned into a hide, so the same instance and its
            // fields can be shown again.
            e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;
            // Runs for every close, so the location is saved and the form hidden even when the
            // close is not cancelled. CloseForm also clears formOpen.
            CloseForm();
        }

        /// <summary>
        /// The text box mirrors the picker in short-date form, OK is enabled, and the end box is
        /// recomputed as start plus intBillIntervall months.
        /// </summary>
        private void dateTimePicker1_ValueChanged(System.Object sender, System.EventArgs e)
        {
            textBoxOrderAgreementBillStart.Text = dateTimePickerDate.Value.ToShortDateString();
            OrderAgreementTextBoxChanged();
            RecalculateOrderAgreementDates();
        }

        /// <summary>
        /// Steps back one interval, but only while the shown start is on or after
        /// dateAgreementStart. For example, with intBillIntervall 3, a start in the fourth month of
        /// a year moves to the first month. Any exception, from parsing or from the picker's range,
        /// is swallowed, and the click then does nothing further.
        /// </summary>
        private void buttonOrderAgreementPreviousPeriod_Click(System.Object sender, System.EventArgs e)
        {
            try 
            {
                DateTime nextBillStartDate;
				if (Convert.ToDateTime(textBoxOrderAgreementBillStart.Text) >= dateAgreementStart) {
                    nextBillStartDate = Convert.ToDateTime(textBoxOrderAgreementBillStart.Text).AddMonths(-intBillIntervall);
                    textBoxOrderAgreementBillStart.Text = nextBillStartDate.ToShortDateString();
                    RecalculateOrderAgreementDates();
                    OrderAgreementTextBoxChanged();
                    // Re-reads the date from the text box. The short-date round trip drops the
                    // time of day, so the picker gets midnight of that day.
                    nextBillStartDate = Convert.ToDateTime(textBoxOrderAgreementBillStart.Text);
					dateTimePickerDate.Value = nextBillStartDate;
				}
			} catch (Exception) {
				
			}
		}

        /// <summary>
        /// Steps forward one interval, but only while the shown end is on or before
        /// dateAgreementEnd. This test uses the end box, while the backward step tests the start
        /// box.
        /// </summary>
        private void buttonOrderAgreementNextPeriod_Click(System.Object sender, System.EventArgs e)
        {
            try {
            DateTime nextBillStartDate;
            	if (Convert.ToDateTime(textBoxOrderAgreementBillEnd.Text) <= dateAgreementEnd)
                {
                    // The new start is the old start plus one interval, so the new period begins
                    // at the old period's end. For example, with an interval of 1, a start in
                    // month 5 becomes month 6.
                    nextBillStartDate = Convert.ToDateTime(textBoxOrderAgreementBillStart.Text).AddMonths(intBillIntervall);
                    textBoxOrderAgreementBillStart.Text = nextBillStartDate.ToShortDateString();
                    RecalculateOrderAgreementDates();
                    OrderAgreementTextBoxChanged();
                    nextBillStartDate = Convert.ToDateTime(textBoxOrderAgreementBillStart.Text);
					dateTimePickerDate.Value = nextBillStartDate;
				}
			} catch (Exception) {}
		}

        /// <summary>
        /// Every period change enables OK. Activated disables it, so OK is only available after the
        /// user has changed something.
        /// </summary>
        private void OrderAgreementTextBoxChanged()
        {
            buttonOK.Enabled = true;
        }

        /// <summary>
        /// Takes the picker's value, not the text box, as the new start. Setting valueChanged to
        /// true is what marks the result as accepted.
        /// </summary>
        private void buttonOK_Click(System.Object sender, System.EventArgs e)
        {
            valueChanged = true;
            newBillStartDate = dateTimePickerDate.Value;
            CloseForm();
        }

        /// <summary>
        /// Leaves newBillStartDate as it is but marks that no change was accepted.
        /// </summary>
        private void buttonCancel_Click(System.Object sender, System.EventArgs e)
        {
            valueChanged = false;
            CloseForm();
        }

        /// <summary>
        /// Saves the location first and ignores whether the save worked. It clears formOpen so the
        /// next Activated sets up again, and hides the form instead of disposing it.
        /// </summary>
        private void CloseForm()
        {
            SaveForm();
            formOpen = false;
            this.Visible = false;
        }

        /// <summary>
        /// Activated fires on every focus return. The formOpen guard limits the setup to the first
        /// activation after each showing.
        /// </summary>
        private void ChangeBillDate_Activated(System.Object sender, System.EventArgs e)
        {
            if (formOpen != true)
            {
                formOpen = true;
                valueChanged = false;
                DateTime minDate;

                // MinDate becomes the earlier of dateBillStart and one interval before
                // dateAgreementStart. For example, with interval 1 and the agreement starting in
                // month 5, the floor is month 4, unless dateBillStart is earlier, in which case
                // dateBillStart is the floor.
                if (dateBillStart > (dateAgreementStart.AddMonths(-intBillIntervall)))
                {
                    minDate = (dateAgreementStart.AddMonths(-intBillIntervall));
                    this.dateTimePickerDate.MinDate = minDate;
                }
                else
                {
                    dateTimePickerDate.MinDate = dateBillStart;
                }
                // MaxDate becomes the later of dateBillStart and dateAgreementEnd. Together with
                // the floor above, this keeps dateBillStart inside the range for the assignment
                // below.
                if (dateBillStart < dateAgreementEnd)
                {
                    dateTimePickerDate.MaxDate = dateAgreementEnd;
                }
                else
                {
                    dateTimePickerDate.MaxDate = dateBillStart;
                }
                dateTimePickerDate.Value = dateBillStart;
                textBoxOrderAgreementBillStart.Text = Convert.ToDateTime(dateTimePickerDate.Value).ToShortDateString();
                RecalculateOrderAgreementDates();
                // Placed after the value and text are set, so any enabling caused by those
                // assignments is undone and OK starts disabled.
                buttonOK.Enabled = false;
            }
        }

        /// <summary>
        /// End = parsed start + intBillIntervall months. AddMonths clamps the day to the target
        /// month's length, so day 31 plus one month into a 30-day month gives day 30. If the start
        /// text does not parse, the end box keeps its old text.
        /// </summary>
        private void RecalculateOrderAgreementDates()
        {
            try
            {
                DateTime nextBillEndDate;

                nextBillEndDate = Convert.ToDateTime(textBoxOrderAgreementBillStart.Text).AddMonths(intBillIntervall);
                textBoxOrderAgreementBillEnd.Text = nextBillEndDate.ToShortDateString();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes three length-prefixed strings to formDirectory plus "ChangeBillDate.frm": the
        /// form name, then X and Y as text. FileMode.Create replaces any earlier file. It retries
        /// up to maxSaveAttempts times, sleeping timeBetweenSaveLoad between tries, and returns
        /// false if every attempt fails.
        /// </summary>
        private System.Boolean SaveForm()
        {
            FileStream ioStream = null;
            BinaryWriter binWriter;
            System.Int32 attemps = 0;
            while (attemps < maxSaveAttempts)
            {
                try
                {
                    ioStream = new FileStream(formDirectory + "ChangeBillDate.frm", System.IO.FileMode.Create);
                    binWriter = new BinaryWriter(ioStream);
                    binWriter.Write("ChangeBillDate");
                    binWriter.Write(this.Location.X.ToString());
                    binWriter.Write(this.Location.Y.ToString());
                    ioStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    // If the FileStream constructor itself threw, ioStream may be null or an
                    // earlier closed stream. The inner catch absorbs the resulting exception.
                    try
                    {
                        ioStream.Close();
                    }
                    catch (Exception) { }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                attemps = attemps + 1;
            }
            try
            {
                // Closes the last stream once more after all attempts have failed. Closing an
                // already closed stream, or a null reference, is absorbed here.
                ioStream.Close();
            }
            catch (Exception) { }
                return false;
        }

        /// <summary>
        /// Reads the layout SaveForm writes and moves the form to the stored point. Returns true on
        /// success and false when the file is missing or every attempt fails, in which case the
        /// location is left unchanged.
        /// </summary>
        private System.Boolean LoadForm()
        {
            FileStream ioStream = null;
            BinaryReader binReader;
            System.Int32 attempts = 0;
            while (attempts < maxLoadAttempts)
            {
                try
                {
                    ioStream = new FileStream(formDirectory + "ChangeBillDate.frm", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    binReader = new BinaryReader(ioStream);
                    // The stored form name is read only to advance past it; its value is not
                    // checked.
                    binReader.ReadString();
                    // Convert.ToInt16 accepts only -32768 to 32767. A coordinate outside that
                    // range, or text that does not parse, throws and is treated like any other
                    // failed attempt.
                    this.Location = new System.Drawing.Point(Convert.ToInt16(binReader.ReadString()), Convert.ToInt16(binReader.ReadString()));
                    ioStream.Close();
                    return true;
                }
                catch (Exception exc)
                {
                    try
                    {
                        ioStream.Close();
                    }
                    catch (Exception) { }
                    // A missing file is the normal first-run case, so it returns at once without
                    // retrying. A missing directory raises DirectoryNotFoundException, which is
                    // not caught here and is retried like other errors.
                    if (exc is FileNotFoundException) { return false; }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                attempts = attempts + 1;
            }
            return false;
        }

        /// <summary>
        /// Matching is exact and case-sensitive on "en", "no" and "de". Any other value, including
        /// null or "EN", falls to the last set of texts. The arrow and dash texts are the same in
        /// every branch.
        /// </summary>
        public void SetSelectedLanguage(System.String selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                labelOrderAgreementChangePeriod.Text = "Change period";
                buttonOrderAgreementNextPeriod.Text = ">>";
                buttonOrderAgreementPreviousPeriod.Text = "<<";
                labelDate.Text = "Invoice start";
                labelPeriod.Text = "Invoice period";
                labelOrderAgreementPeriodEnd.Text = "-";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Cancel";
                this.Text = "Change period";
            }
            else if (selectedLanguage == "no")
            {
                labelOrderAgreementChangePeriod.Text = "Endre periode";
                buttonOrderAgreementNextPeriod.Text = ">>";
                buttonOrderAgreementPreviousPeriod.Text = "<<";
                labelDate.Text = "Faktura startdato";
                labelPeriod.Text = "Fakturaperiode";
                labelOrderAgreementPeriodEnd.Text = "-";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Avbryt";
                this.Text = "Endre periode";
            }
            else if (selectedLanguage == "de")
            {
                labelOrderAgreementChangePeriod.Text = "Ændre periode";
                buttonOrderAgreementNextPeriod.Text = ">>";
                buttonOrderAgreementPreviousPeriod.Text = "<<";
                labelDate.Text = "Faktura startdato";
                labelPeriod.Text = "Fakturaperiode";
                labelOrderAgreementPeriodEnd.Text = "-";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Afbryd";
                this.Text = "Ændre periode";
            }
            else
            {
                labelOrderAgreementChangePeriod.Text = "Ändra fakturaperiod";
                buttonOrderAgreementNextPeriod.Text = ">>";
                buttonOrderAgreementPreviousPeriod.Text = "<<";
                labelDate.Text = "Faktura startdatum";
                labelPeriod.Text = "Fakturaperiod";
                labelOrderAgreementPeriodEnd.Text = "-";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Avbryt";
                this.Text = "Ändra fakturaperiod";
            }
        }

        public partial class StreamString
        {
            /// <summary>
            /// The stream ReadString consumes. StreamString neither opens nor closes it.
            /// </summary>
            public Stream ioStream;
            /// <summary>
            /// UTF-16 little-endian decoder, so the length prefix counts bytes, which is two per
            /// character.
            /// </summary>
            public UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new UnicodeEncoding();
            }

            /// <summary>
            /// Reads a two-byte big-endian byte count and then that many bytes. For example, the
            /// prefix bytes 1 and 2 give 1*256+2 = 258 bytes, which decode to 129 characters. The
            /// largest possible count is 65535.
            /// </summary>
            public string ReadString()
            {
                int len;

                // At end of stream ReadByte returns -1, so the length becomes negative and
                // allocating the buffer throws OverflowException.
                len = this.ioStream.ReadByte() * 256;
                len = this.ioStream.ReadByte() + len;
                var inBuffer = new byte[len];
                int offset = 0, read;
                // Read may return fewer bytes than asked, so the loop repeats until the count is
                // filled. If the stream ends early, the unfilled bytes stay zero and decode as NUL
                // characters.
                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }

                return streamEncoding.GetString(inBuffer);
            }
        }

        /// <summary>
        /// The attribute lets this method's handlers see corrupted-state exceptions. The nested
        /// finally blocks make base.Dispose and the timer's disposal run even when DisposeComponents throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        this.timerWait.Dispose();
                    }
                }
            }
            else
            {
                // On the finalizer path only the base class runs, and managed members such as
                // timerWait are not touched.
                base.Dispose(false);
            }
        }


    }//class

}
