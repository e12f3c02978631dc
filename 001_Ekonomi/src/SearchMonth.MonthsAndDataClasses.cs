/*
 * Defines the nested record types the form works with, plus the month Yes/No checkbox handlers,
 * the Clear button, language setup and disposal. Each record class sets safe defaults in its
 * constructor: strings become empty rather than null, numbers become zero or a small fixed value,
 * and flags become false or true. Each Copy method overwrites every field of the receiver from
 * another instance, field by field, so the receiver keeps its own identity while taking on the
 * other's values. The checkbox handlers react only to direct user interaction. Disposal closes the
 * SQL connection first, then runs the base form's Dispose, then disposes timerWait, with each step
 * guarded so the later steps still run if an earlier one throws.
 */
using System;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Windows.Forms;
using BarcodeLib;
using System.Windows.Forms.DataVisualization.Charting;
using System.Security.Cryptography;
using System.Management;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using ZXing;
using System.Reflection.Emit;

namespace Ekonomi
{
    public partial class SearchMonth : System.Windows.Forms.Form
    {
        /// <summary>
        /// Pairs an internal table name with the text shown for it; both fields start as empty
        /// strings so reads and comparisons never meet null.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string nul = string.Empty;
                Name = nul;
                ShowName = nul;
            }
        }
        /// <summary>
        /// Holds two double dimensions under a name; a fresh instance is 0 by 0 with an empty name.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                X = 0;
                Y = 0;
                Name = string.Empty;
            }

            /// <summary>
            /// Overwrites all three fields from copy. Passing null throws NullReferenceException on
            /// the first read, before any field changes.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }
        /// <summary>
        /// Per-user record with a name, a password, five Int16 levels and three boolean menu flags;
        /// a new instance has every level at 0 and every flag false.
        /// </summary>
        private class Users
        {
            public string Name;
            public string Password;
            public Int16 Administrator;
            public Int16 Customer;
            public Int16 Product;
            public Int16 Order;
            public Int16 Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;

            public Users()
            {
                string nul = string.Empty;
                Name = nul;
                Password = nul;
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
            /// Assigns all ten fields from copy. The fields are independent, so the order of the
            /// assignments has no effect on the result.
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
        /// Backed by short with explicit values 0 to 10, so a stored number keeps its meaning if
        /// members are reordered. Most operations come as a single and a Multi pair, for example
        /// Update = 3 and MultiUpdate = 4, and the last two members combine a select with an export
        /// or a print.
        /// </summary>
        private enum SqlTransactionType : short
        {
            None = 0,
            Select = 1,
            MultiSelect = 2,
            Update = 3,
            MultiUpdate = 4,
            Insert = 5,
            MultiInsert = 6,
            Delete = 7,
            MultiDelete = 8,
            SelectAndExport = 9,
            SelectAndPrint = 10
        }
        /// <summary>
        /// Wider per-user profile: identity and password fields, a UserAccess level for read,
        /// save-new, save-changes and delete in each menu area, a result cap for the searchable
        /// areas, menu-strip flags, and audit-log flags.
        /// </summary>
        private class Users2
        {
            //General
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            /// <summary>
            /// Int16 that starts at 0 in the constructor and is carried over unchanged by Copy.
            /// </summary>
            public Int16 PasswordCriteria;
            //Customer Menu
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// Result cap for customer searches; the constructor starts it at 1 rather than 0.
            /// </summary>
            public Int32 CustomerMaxSearchResults;
            //Template Menu
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;
            //Order Menu
            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public Int32 OrderMaxSearchResults;
            //Bill Menu
            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public Int32 BillMaxSearchResults;
            //Payment Menu
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public Int32 PaymentMaxSearchResults;
            //Verification Menu
            public UserAccess VerificationRead;
            public UserAccess VerificationSaveNew;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationDelete;
            //Company Menu
            public UserAccess CompanyRead;
            public UserAccess CompanySaveNew;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanyDelete;
            /// <summary>
            /// The Ticket permissions sit in the Company group, and both the constructor and Copy
            /// keep them there.
            /// </summary>
            public UserAccess TicketRead;
            public UserAccess TicketSaveNew;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketDelete;
            //Document Menu
            public UserAccess DocumentRead;
            public UserAccess DocumentSaveNew;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentDelete;
            public Int32 DocumentMaxSearchResults;
            //Offer Menu
            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public Int32 OfferMaxSearchResults;
            //MenuStrip
            public bool Print;
            public bool Settings;
            public bool Backup;
            public bool BackupRemote;
            public bool PrintTemplate;
            public bool MassUpdate;
            public bool Export;
            public bool Email;
            public bool ChangePassword;
            //Auditlog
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
            /// Builds the most restrictive profile: Admin false, every UserAccess field None, every
            /// menu and log flag false, and each MaxSearchResults cap at 1, so a search under a
            /// fresh profile is capped at 1 result rather than 0.
            /// </summary>
            public Users2()
            {
                String nul = String.Empty;
                //General
                UserName = nul;
                FullName = nul;
                Password = nul;
                Admin = false;
                PasswordCriteria = 0;
                //Customer Menu
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // Each of the six search caps (Customer, Order, Bill, Payment, Document, Offer)
                // starts at 1; Template, Verification and Company have no cap field.
                CustomerMaxSearchResults = 1;
                //Template Menu
                TemplateRead = UserAccess.None;
                TemplateSaveNew = UserAccess.None;
                TemplateSaveChanges = UserAccess.None;
                TemplateDelete = UserAccess.None;
                //Order Menu
                OrderRead = UserAccess.None;
                OrderSaveNew = UserAccess.None;
                OrderSaveChanges = UserAccess.None;
                OrderDelete = UserAccess.None;
                OrderMaxSearchResults = 1; ;
                //Bill Menu
                BillRead = UserAccess.None;
                BillSaveNew = UserAccess.None;
                BillSaveChanges = UserAccess.None;
                BillDelete = UserAccess.None;
                BillMaxSearchResults = 1;
                //Payment Menu
                PaymentRead = UserAccess.None;
                PaymentSaveNew = UserAccess.None;
                PaymentSaveChanges = UserAccess.None;
                PaymentDelete = UserAccess.None;
                PaymentMaxSearchResults = 1;
                //Verification Menu
                VerificationRead = UserAccess.None;
                VerificationSaveNew = UserAccess.None;
                VerificationSaveChanges = UserAccess.None;
                VerificationDelete = UserAccess.None;
                //Company Menu
                CompanyRead = UserAccess.None;
                CompanySaveNew = UserAccess.None;
                CompanySaveChanges = UserAccess.None;
                CompanyDelete = UserAccess.None;
                TicketRead = UserAccess.None;
                TicketSaveNew = UserAccess.None;
                TicketSaveChanges = UserAccess.None;
                TicketDelete = UserAccess.None;
                //Document Menu
                DocumentRead = UserAccess.None;
                DocumentSaveNew = UserAccess.None;
                DocumentSaveChanges = UserAccess.None;
                DocumentDelete = UserAccess.None;
                DocumentMaxSearchResults = 1;
                //Offer Menu
                OfferRead = UserAccess.None;
                OfferSaveNew = UserAccess.None;
                OfferSaveChanges = UserAccess.None;
                OfferDelete = UserAccess.None;
                OfferMaxSearchResults = 1;
                //MenuStrip
                Print = false;
                Settings = false;
                Backup = false;
                BackupRemote = false;
                PrintTemplate = false;
                MassUpdate = false;
                Export = false;
                Email = false;
                ChangePassword = false;
                //Auditlog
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
            /// Mirrors every field from copy in the same groups as the declarations. Any new field
            /// must be added to the declarations, the constructor and this method together, or
            /// copies will keep the default value for it.
            /// </summary>
            public void Copy(Users2 copy)
            {
                //General
                UserName = copy.UserName;
                FullName = copy.FullName;
                Password = copy.Password;
                Admin = copy.Admin;
                PasswordCriteria = copy.PasswordCriteria;
                //Customer Menu
                CustomerRead = copy.CustomerRead;
                CustomerSaveNew = copy.CustomerSaveNew;
                CustomerSaveChanges = copy.CustomerSaveChanges;
                CustomerDelete = copy.CustomerDelete;
                CustomerMaxSearchResults = copy.CustomerMaxSearchResults;
                //Template Menu
                TemplateRead = copy.TemplateRead;
                TemplateSaveNew = copy.TemplateSaveNew;
                TemplateSaveChanges = copy.TemplateSaveChanges;
                TemplateDelete = copy.TemplateDelete;
                //Order Menu
                OrderRead = copy.OrderRead;
                OrderSaveNew = copy.OrderSaveNew;
                OrderSaveChanges = copy.OrderSaveChanges;
                OrderDelete = copy.OrderDelete;
                OrderMaxSearchResults = copy.OrderMaxSearchResults;
                //Bill Menu
                BillRead = copy.BillRead;
                BillSaveNew = copy.BillSaveNew;
                BillSaveChanges = copy.BillSaveChanges;
                BillDelete = copy.BillDelete;
                BillMaxSearchResults = copy.BillMaxSearchResults;
                //Payment Menu
                PaymentRead = copy.PaymentRead;
                PaymentSaveNew = copy.PaymentSaveNew;
                PaymentSaveChanges = copy.PaymentSaveChanges;
                PaymentDelete = copy.PaymentDelete;
                PaymentMaxSearchResults = copy.PaymentMaxSearchResults;
                //Verification Menu
                VerificationRead = copy.VerificationRead;
                VerificationSaveNew = copy.VerificationSaveNew;
                VerificationSaveChanges = copy.VerificationSaveChanges;
                VerificationDelete = copy.VerificationDelete;
                //Company Menu
                CompanyRead = copy.CompanyRead;
                CompanySaveNew = copy.CompanySaveNew;
                CompanySaveChanges = copy.CompanySaveChanges;
                CompanyDelete = copy.CompanyDelete;
                TicketRead = copy.TicketRead;
                TicketSaveNew = copy.TicketSaveNew;
                TicketSaveChanges = copy.TicketSaveChanges;
                TicketDelete = copy.TicketDelete;
                //Document Menu
                DocumentRead = copy.DocumentRead;
                DocumentSaveNew = copy.DocumentSaveNew;
                DocumentSaveChanges = copy.DocumentSaveChanges;
                DocumentDelete = copy.DocumentDelete;
                DocumentMaxSearchResults = copy.DocumentMaxSearchResults;
                //Offer Menu
                OfferRead = copy.OfferRead;
                OfferSaveNew = copy.OfferSaveNew;
                OfferSaveChanges = copy.OfferSaveChanges;
                OfferDelete = copy.OfferDelete;
                OfferMaxSearchResults = copy.OfferMaxSearchResults;
                //MenuStrip
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
                BackupRemote = copy.BackupRemote;
                PrintTemplate = copy.PrintTemplate;
                MassUpdate = copy.MassUpdate;
                Export = copy.Export;
                Email = copy.Email;
                ChangePassword = copy.ChangePassword;
                //Auditlog
                LogSelect = copy.LogSelect;
                LogMultiSelect = copy.LogMultiSelect;
                LogUpdate = copy.LogUpdate;
                LogMultiUpdate = copy.LogMultiUpdate;
                LogInsert = copy.LogInsert;
                LogMultiInsert = copy.LogMultiInsert;
                LogDelete = copy.LogDelete;
                LogMultiDelete = copy.LogMultiDelete;
                LogExport = copy.LogExport;
                LogPrint = copy.LogPrint;
                LogEmail = copy.LogEmail;
            }
        }
        /// <summary>
        /// Named term with an Int16 day count; a fresh instance has 0 days and an empty name.
        /// </summary>
        private class Terms
        {
            public Int16 Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = string.Empty;
            }

            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }
        /// <summary>
        /// Unit name with its abbreviation, both starting empty.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string nul = string.Empty;
                Name = nul;
                Abbreviation = nul;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Currency formatting record. Unlike its sibling records it is public, so code outside
        /// SearchMonth can name the type.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            public Int16 Decimals;
            public Double Round;
            public bool RoundUp;
            public bool RoundDown;
            public bool Default;
            public bool Divider;
            public string StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            public double Ignore;
            public double Redebit;

            public Currencies()
            {
                string nul = string.Empty;
                International = nul;
                Name = nul;
                Abbreviation = nul;
                // Defaults: suffix placement on, 2 decimals, Round at 1, both rounding directions
                // off, the divider off but its text preset to a single space, and the abbreviation
                // used instead of the international code. Ignore and Redebit start at 0.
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
            /// Copies all fifteen fields, including StringDivider, so the receiver takes copy's
            /// divider text even when Divider is false.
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
        /// <summary>
        /// VAT entry whose Percentage is a float starting at 0.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;

            public Vats()
            {
                Name = string.Empty;
                Percentage = 0;
            }

            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }
        /// <summary>
        /// Price group identified only by its name.
        /// </summary>
        private class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                Name = string.Empty;
            }

            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }
        /// <summary>
        /// Settings that describe one database connection: a display name, a file name, a data
        /// source, the authentication choice with its username and password, instance options and a
        /// timeout.
        /// </summary>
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
            public Int16 ConnectTimeOut;
            public bool UseUserForSQLAuth;

            public DatabaseConnections()
            {
                string nul = string.Empty;
                Name = nul;
                FileName = nul;
                DataSource = nul;
                // Defaults favour Windows and integrated authentication with UserInstance and
                // UseUserForSQLAuth on. ConnectTimeOut is an Int16 starting at 30, and the
                // credential strings start empty.
                WindowsAuthentication = true;
                Username = nul;
                Password = nul;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, so the receiver takes copy's credentials as well as its
            /// connection options.
            /// </summary>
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
        /// <summary>
        /// Country name with an associated currency, held as a string and not as a Currencies
        /// instance.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string nul = string.Empty;
                Name = nul;
                Currency = nul;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }
        /// <summary>
        /// Backup job settings: name, folder, Int16 frequency and message codes, an overwrite flag,
        /// three flags for what to include, and a database number. Every field starts at zero,
        /// false or empty.
        /// </summary>
        private class Backups
        {
            public string Name;
            public string Folder;
            public Int16 Frequency;
            public bool Overwrite;
            public Int16 Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public Int16 DatabaseNumber;

            public Backups()
            {
                string nul = string.Empty;
                Name = nul;
                Folder = nul;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies all nine fields from copy.
            /// </summary>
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
        /// Single-name record; Copy takes over only Name.
        /// </summary>
        private class Titles
        {
            public string Name;

            public Titles()
            {
                Name = string.Empty;
            }

            public void Copy(Titles copy)
            {
                Name = copy.Name;
            }
        }
        /// <summary>
        /// Wraps one float percentage that starts at 0.
        /// </summary>
        private class StandardDiscounts
        {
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
        /// Keeps the April Yes and No boxes from both being ticked when the user picks Yes. The
        /// same pattern repeats for May through December below.
        /// </summary>
        private void checkBoxAprYes_CheckedChanged(object sender, System.EventArgs e)
        {
            // nul is just the constant true, so both comparisons below test for true.
            bool nul = true;
            // The Focused check limits the clearing to clicks by the user. A Checked change made
            // by code while focus is elsewhere leaves the No box as it is. Example: the user ticks
            // Yes while No is ticked, both tests pass, and No is cleared. If code ticks Yes while
            // the focus is elsewhere, both boxes stay ticked.
            if (checkBoxAprYes.Focused == nul && checkBoxAprYes.Checked == nul)
            {
                // Only the No box is cleared; unticking Yes leaves No unchanged.
                checkBoxAprNo.Checked = false;
            }
        }

        private void checkBoxMayYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxMayYes.Focused == nul && checkBoxMayYes.Checked == nul)
            {
                checkBoxMayNo.Checked = false;
            }
        }

        private void checkBoxJunYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxJunYes.Focused == nul && checkBoxJunYes.Checked == nul)
            {
                checkBoxJunNo.Checked = false;
            }
        }

        private void checkBoxJulYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxJulYes.Focused == nul && checkBoxJulYes.Checked == nul)
            {
                checkBoxJulNo.Checked = false;
            }
        }

        private void checkBoxAugYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxAugYes.Focused == nul && checkBoxAugYes.Checked == nul)
            {
                checkBoxAugNo.Checked = false;
            }
        }

        private void checkBoxSepYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxSepYes.Focused == nul && checkBoxSepYes.Checked == nul)
            {
                checkBoxSepNo.Checked = false;
            }
        }

        private void checkBoxOctYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxOctYes.Focused == nul && checkBoxOctYes.Checked == nul)
            {
                checkBoxOctNo.Checked = false;
            }
        }

        private void checkBoxNovYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxNovYes.Focused == nul && checkBoxNovYes.Checked == nul)
            {
                checkBoxNovNo.Checked = false;
            }
        }

        private void checkBoxDecYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxDecYes.Focused == nul && checkBoxDecYes.Checked == nul)
            {
                checkBoxDecNo.Checked = false;
            }
        }

        /// <summary>
        /// Delegates all clearing to ResetValues; the handler itself holds no state.
        /// </summary>
        private void buttonClear_Click(object sender, System.EventArgs e)
        {
            ResetValues();
        }

        /// <summary>
        /// Sets the captions of all twelve month labels, their Yes/No boxes, the three buttons and
        /// the window title from a language code. The comparisons are exact and case-sensitive, so
        /// "EN", or a null code, matches none of the named branches and gets the final branch's
        /// captions.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // Month captions are set per branch because they are not the same in every language;
            // for example the "no" branch uses "Mai", "Okt" and "Des".
            if (selectedLanguage == "en")
            {
                this.checkBoxJanNo.Text = "No";
                this.checkBoxJanYes.Text = "Yes";
                this.labelJan.Text = "Jan";
                this.checkBoxFebNo.Text = "No";
                this.checkBoxFebYes.Text = "Yes";
                this.labelFeb.Text = "Feb";
                this.checkBoxMarNo.Text = "No";
                this.checkBoxMarYes.Text = "Yes";
                this.labelMar.Text = "Mar";
                this.checkBoxAprNo.Text = "No";
                this.checkBoxAprYes.Text = "Yes";
                this.labelApr.Text = "Apr";
                this.checkBoxMayNo.Text = "No";
                this.checkBoxMayYes.Text = "Yes";
                this.labelMay.Text = "May";
                this.checkBoxJunNo.Text = "No";
                this.checkBoxJunYes.Text = "Yes";
                this.labelJun.Text = "Jun";
                this.checkBoxJulNo.Text = "No";
                this.checkBoxJulYes.Text = "Yes";
                this.labelJul.Text = "Jul";
                this.checkBoxAugNo.Text = "No";
                this.checkBoxAugYes.Text = "Yes";
                this.labelAug.Text = "Aug";
                this.checkBoxSepNo.Text = "No";
                this.checkBoxSepYes.Text = "Yes";
                this.labelSep.Text = "Sep";
                this.checkBoxOctNo.Text = "No";
                this.checkBoxOctYes.Text = "Yes";
                this.labelOct.Text = "Oct";
                this.checkBoxNovNo.Text = "No";
                this.checkBoxNovYes.Text = "Yes";
                this.labelNov.Text = "Nov";
                this.checkBoxDecNo.Text = "No";
                this.checkBoxDecYes.Text = "Yes";
                this.labelDec.Text = "Dec";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Cancel";
                this.buttonClear.Text = "Clear";
                this.Text = "Months";
            }
            else if (selectedLanguage == "no")
            {
                this.checkBoxJanNo.Text = "Nei";
                this.checkBoxJanYes.Text = "Ja";
                this.labelJan.Text = "Jan";
                this.checkBoxFebNo.Text = "Nei";
                this.checkBoxFebYes.Text = "Ja";
                this.labelFeb.Text = "Feb";
                this.checkBoxMarNo.Text = "Nei";
                this.checkBoxMarYes.Text = "Ja";
                this.labelMar.Text = "Mar";
                this.checkBoxAprNo.Text = "Nei";
                this.checkBoxAprYes.Text = "Ja";
                this.labelApr.Text = "Apr";
                this.checkBoxMayNo.Text = "Nei";
                this.checkBoxMayYes.Text = "Ja";
                this.labelMay.Text = "Mai";
                this.checkBoxJunNo.Text = "Nei";
                this.checkBoxJunYes.Text = "Ja";
                this.labelJun.Text = "Jun";
                this.checkBoxJulNo.Text = "Nei";
                this.checkBoxJulYes.Text = "Ja";
                this.labelJul.Text = "Jul";
                this.checkBoxAugNo.Text = "Nei";
                this.checkBoxAugYes.Text = "Ja";
                this.labelAug.Text = "Aug";
                this.checkBoxSepNo.Text = "Nei";
                this.checkBoxSepYes.Text = "Ja";
                this.labelSep.Text = "Sep";
                this.checkBoxOctNo.Text = "Nei";
                this.checkBoxOctYes.Text = "Ja";
                this.labelOct.Text = "Okt";
                this.checkBoxNovNo.Text = "Nei";
                this.checkBoxNovYes.Text = "Ja";
                this.labelNov.Text = "Nov";
                this.checkBoxDecNo.Text = "Nei";
                this.checkBoxDecYes.Text = "Ja";
                this.labelDec.Text = "Des";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Avbryt";
                this.buttonClear.Text = "Tøm";
                this.Text = "Måneder";
            }
            else if (selectedLanguage == "de")
            {
                this.checkBoxJanNo.Text = "Nej";
                this.checkBoxJanYes.Text = "Ja";
                this.labelJan.Text = "Jan";
                this.checkBoxFebNo.Text = "Nej";
                this.checkBoxFebYes.Text = "Ja";
                this.labelFeb.Text = "Feb";
                this.checkBoxMarNo.Text = "Nej";
                this.checkBoxMarYes.Text = "Ja";
                this.labelMar.Text = "Mar";
                this.checkBoxAprNo.Text = "Nej";
                this.checkBoxAprYes.Text = "Ja";
                this.labelApr.Text = "Apr";
                this.checkBoxMayNo.Text = "Nej";
                this.checkBoxMayYes.Text = "Ja";
                this.labelMay.Text = "Maj";
                this.checkBoxJunNo.Text = "Nej";
                this.checkBoxJunYes.Text = "Ja";
                this.labelJun.Text = "Jun";
                this.checkBoxJulNo.Text = "Nej";
                this.checkBoxJulYes.Text = "Ja";
                this.labelJul.Text = "Jul";
                this.checkBoxAugNo.Text = "Nej";
                this.checkBoxAugYes.Text = "Ja";
                this.labelAug.Text = "Aug";
                this.checkBoxSepNo.Text = "Nej";
                this.checkBoxSepYes.Text = "Ja";
                this.labelSep.Text = "Sep";
                this.checkBoxOctNo.Text = "Nej";
                this.checkBoxOctYes.Text = "Ja";
                this.labelOct.Text = "Okt";
                this.checkBoxNovNo.Text = "Nej";
                this.checkBoxNovYes.Text = "Ja";
                this.labelNov.Text = "Nov";
                this.checkBoxDecNo.Text = "Nej";
                this.checkBoxDecYes.Text = "Ja";
                this.labelDec.Text = "Dec";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Afbryd";
                this.buttonClear.Text = "Tøm";
                this.Text = "Måneder";
            }
            else
            {
                this.checkBoxJanNo.Text = "Nej";
                this.checkBoxJanYes.Text = "Ja";
                this.labelJan.Text = "Jan";
                this.checkBoxFebNo.Text = "Nej";
                this.checkBoxFebYes.Text = "Ja";
                this.labelFeb.Text = "Feb";
                this.checkBoxMarNo.Text = "Nej";
                this.checkBoxMarYes.Text = "Ja";
                this.labelMar.Text = "Mar";
                this.checkBoxAprNo.Text = "Nej";
                this.checkBoxAprYes.Text = "Ja";
                this.labelApr.Text = "Apr";
                this.checkBoxMayNo.Text = "Nej";
                this.checkBoxMayYes.Text = "Ja";
                this.labelMay.Text = "Maj";
                this.checkBoxJunNo.Text = "Nej";
                this.checkBoxJunYes.Text = "Ja";
                this.labelJun.Text = "Jun";
                this.checkBoxJulNo.Text = "Nej";
                this.checkBoxJulYes.Text = "Ja";
                this.labelJul.Text = "Jul";
                this.checkBoxAugNo.Text = "Nej";
                this.checkBoxAugYes.Text = "Ja";
                this.labelAug.Text = "Aug";
                this.checkBoxSepNo.Text = "Nej";
                this.checkBoxSepYes.Text = "Ja";
                this.labelSep.Text = "Sep";
                this.checkBoxOctNo.Text = "Nej";
                this.checkBoxOctYes.Text = "Ja";
                this.labelOct.Text = "Okt";
                this.checkBoxNovNo.Text = "Nej";
                this.checkBoxNovYes.Text = "Ja";
                this.labelNov.Text = "Nov";
                this.checkBoxDecNo.Text = "Nej";
                this.checkBoxDecYes.Text = "Ja";
                this.labelDec.Text = "Dec";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Avbryt";
                this.buttonClear.Text = "Rensa";
                this.Text = "Månader";
            }
        }

        /// <summary>
        /// With disposing true, the three cleanup steps run in nested try/finally blocks, so each
        /// later step runs even if an earlier one throws, and the first exception still propagates
        /// afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The SQL connection is closed before anything else, while the form's other
                // members are still available.
                try { SqlConnectionClose(); }
                finally
                {
                    try { base.Dispose(disposing); }
                    finally
                    {
                        // timerWait is disposed last, after the base form's disposal, and it is
                        // reached even if base.Dispose throws.
                        timerWait.Dispose();
                    }
                }
            }
            else base.Dispose(disposing);
        }
    }
}
