/*
 * Sets the SalesTools window's captions for a chosen language code and declares the plain data
 * holders the form keeps settings and user rights in. SetSelectedLanguage compares the code
 * against four literals and lets anything else, including null, fall to a final branch; every
 * branch rewrites the same eleven texts. The nested classes carry no behaviour beyond a
 * constructor that fills defaults and, for all but MainDatabaseTables, a Copy method that
 * overwrites every field from another instance, letting a caller refresh an existing object in
 * place. Two short-backed enums give user access levels and SQL operation kinds.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Security.Principal;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Web;
using System.Management;
using System.Runtime.CompilerServices;
using System.DirectoryServices;
using System.Security.Cryptography;


namespace Ekonomi
{
    public partial class SalesTools : Form
    {
        #region Public form functions
        /// <summary>
        /// Changes only the Text of ten controls and of the form itself; checked states and
        /// selections are untouched, so calling it again simply switches the captions.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // Comparison is exact and case-sensitive, so "EN" or "en-US" does not match and
            // receives the final branch's texts.
            if (selectedLanguage == "en")
            {
                // Each branch assigns the same eleven members in the same order, so a new caption
                // needs a line in all five branches or it keeps the previous language's text after
                // a switch.
                checkBoxDock.Text = "Dock windows";
                // Both chart Text values are "chart1" in every branch, so they do not vary with
                // language.
                chartCustomer.Text = "chart1";
                buttonAction.Text = "Next Customer";
                groupBoxAction.Text = "Action for Next Customer";
                radioButtonActionOpenAndCall.Text = "Select and call";
                radioButtonActionOpen.Text = "Open";
                checkBoxAssignNew.Text = "Assign new customer if required";
                checkBoxCustomerTab.Text = "Go to the Custom tab";
                chartColorCode.Text = "chart1";
                buttonClose.Text = "Close";
                // This Text is the form's own title caption.
                Text = "Sales tools";
            }
            else if (selectedLanguage == "no")
            {
                checkBoxDock.Text = "Dokk vindu";
                chartCustomer.Text = "chart1";
                buttonAction.Text = "Neste kunde";
                groupBoxAction.Text = "Handling for neste kunde";
                radioButtonActionOpenAndCall.Text = "Åpne og ring";
                radioButtonActionOpen.Text = "Åpne";
                checkBoxAssignNew.Text = "Tilordne ny kunde hvis nødvendig";
                checkBoxCustomerTab.Text = "Gå til Kunde-fanen";
                chartColorCode.Text = "chart1";
                buttonClose.Text = "Lukk";
                Text = "Salgsverktøy";
            }
            else if (selectedLanguage == "de")
            {
                // Chosen only by the exact code "de"; like every branch, its texts are fixed
                // literals with no lookup behind them.
                checkBoxDock.Text = "Dock vindue";
                chartCustomer.Text = "chart1";
                buttonAction.Text = "Næste Kunde";
                groupBoxAction.Text = "Handling til Næste Kunde";
                radioButtonActionOpenAndCall.Text = "Åbn og ring";
                radioButtonActionOpen.Text = "Åbne";
                checkBoxAssignNew.Text = "Tildel ny kunde, hvis det kræves";
                checkBoxCustomerTab.Text = "Gå til Kunde-fanen";
                chartColorCode.Text = "chart1";
                buttonClose.Text = "Lukk";
                Text = "Salgsværktøjer";
            }
            else if (selectedLanguage == "fi")
            {
                checkBoxDock.Text = "Dock-ikkuna";
                chartCustomer.Text = "chart1";
                buttonAction.Text = "Seuraava asiakas";
                groupBoxAction.Text = "Toimi seuraavalle asiakkaalle";
                radioButtonActionOpenAndCall.Text = "Avaa ja soita";
                radioButtonActionOpen.Text = "Öppna";
                checkBoxAssignNew.Text = "Määritä tarvittaessa uusi asiakas";
                checkBoxCustomerTab.Text = "Siirry asiakas-välilehteen";
                chartColorCode.Text = "chart1";
                buttonClose.Text = "Kiinni";
                Text = "Myyntityökalut";
            }
            else
            {
                // Reached for every code not matched above, including null, since == on a null
                // string returns false rather than throwing.
                checkBoxDock.Text = "Docka fönster";
                chartCustomer.Text = "chart1";
                buttonAction.Text = "Nästa Kund";
                groupBoxAction.Text = "Åtgärd för Nästa Kund";
                radioButtonActionOpenAndCall.Text = "Öppna och ring";
                radioButtonActionOpen.Text = "Öppna";
                checkBoxAssignNew.Text = "Tilldela ny Kund vid behov";
                checkBoxCustomerTab.Text = "Gå till Kund-fliken";
                chartColorCode.Text = "chart1";
                buttonClose.Text = "Stäng";
                Text = "Säljverktyg";
            }
        }
        #endregion
        //***************************************************************************
        #region Public form defaults
        private class MainDatabaseTables
        {
            public String Name;
            public String ShowName;

            /// <summary>
            /// Both strings start empty rather than null, so callers can compare or concatenate
            /// without a null check; unlike the other classes here it has no Copy method.
            /// </summary>
            public MainDatabaseTables()
            {
                string name = "";

                Name = name;
                ShowName = name;
            }
        }

        private class DocumentSize
        {
            /// <summary>
            /// X and Y are doubles starting at 0; no unit is fixed by this code.
            /// </summary>
            public double X;
            public double Y;
            public String Name;

            public DocumentSize()
            {
                X = 0;
                Y = 0;
                Name = "";
            }

            /// <summary>
            /// Reads the argument's fields directly, so a null argument throws
            /// NullReferenceException, while copying an instance onto itself leaves it unchanged;
            /// the other Copy methods below behave the same way.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        //*************************************************************************************************
        private class Users
        {
            public String Name;
            public String Password;
            /// <summary>
            /// Access levels here are plain shorts, while Users2 uses the UserAccess enum; both
            /// start at 0, which for UserAccess is None.
            /// </summary>
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;

            /// <summary>
            /// A new Users has empty strings, every level 0 and every flag off.
            /// </summary>
            public Users()
            {
                string name = "";

                Name = name;
                Password = name;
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
            /// Copies all ten fields; a field added to the class needs a line here too, or copies
            /// keep the target's old value.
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
        /// Members take values in declaration order, None = 0, Limited = 1 and Full = 2, stored as
        /// short, so comparisons rank them Full &gt; Limited &gt; None; inserting a member would
        /// shift those numbers.
        /// </summary>
        public enum UserAccess : short { None, Limited, Full };

        /// <summary>
        /// Per-area rights: each of ten areas (Customer, Template, Order, Bill, Payment,
        /// Verification, Company, Ticket, Document, Offer) has Read, SaveNew, SaveChanges and
        /// Delete levels, six also have a MaxSearchResults cap, and feature flags and eleven Log
        /// flags follow.
        /// </summary>
        private class Users2
        {
            public String UserName;
            public String FullName;
            public String Password;
            public bool Admin;
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;
            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            public UserAccess VerificationRead;
            public UserAccess VerificationSaveNew;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationDelete;
            public UserAccess CompanyRead;
            public UserAccess CompanySaveNew;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanyDelete;
            public UserAccess TicketRead;
            public UserAccess TicketSaveNew;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketDelete;
            public UserAccess DocumentRead;
            public UserAccess DocumentSaveNew;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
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
            /// A new Users2 grants nothing: Admin is false, every access level is None and every
            /// bool flag is false.
            /// </summary>
            public Users2()
            {
                string name = "";

                UserName = name;
                FullName = name;
                Password = name;
                Admin = false;
                PasswordCriteria = 0;
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // Each of the six MaxSearchResults caps starts at 1 rather than 0, so a fresh
                // object still holds a positive limit.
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
            /// Copies every field declared above, Password included; adding a field to the class
            /// needs a matching line here or copies keep the target's old value.
            /// </summary>
            public void Copy(Users2 copy)
            {
                UserName = copy.UserName;
                FullName = copy.FullName;
                Password = copy.Password;
                Admin = copy.Admin;
                PasswordCriteria = copy.PasswordCriteria;
                CustomerRead = copy.CustomerRead;
                CustomerSaveNew = copy.CustomerSaveNew;
                CustomerSaveChanges = copy.CustomerSaveChanges;
                CustomerDelete = copy.CustomerDelete;
                CustomerMaxSearchResults = copy.CustomerMaxSearchResults;
                TemplateRead = copy.TemplateRead;
                TemplateSaveNew = copy.TemplateSaveNew;
                TemplateSaveChanges = copy.TemplateSaveChanges;
                TemplateDelete = copy.TemplateDelete;
                OrderRead = copy.OrderRead;
                OrderSaveNew = copy.OrderSaveNew;
                OrderSaveChanges = copy.OrderSaveChanges;
                OrderDelete = copy.OrderDelete;
                OrderMaxSearchResults = copy.OrderMaxSearchResults;
                BillRead = copy.BillRead;
                BillSaveNew = copy.BillSaveNew;
                BillSaveChanges = copy.BillSaveChanges;
                BillDelete = copy.BillDelete;
                BillMaxSearchResults = copy.BillMaxSearchResults;
                PaymentRead = copy.PaymentRead;
                PaymentSaveNew = copy.PaymentSaveNew;
                PaymentSaveChanges = copy.PaymentSaveChanges;
                PaymentDelete = copy.PaymentDelete;
                PaymentMaxSearchResults = copy.PaymentMaxSearchResults;
                VerificationRead = copy.VerificationRead;
                VerificationSaveNew = copy.VerificationSaveNew;
                VerificationSaveChanges = copy.VerificationSaveChanges;
                VerificationDelete = copy.VerificationDelete;
                CompanyRead = copy.CompanyRead;
                CompanySaveNew = copy.CompanySaveNew;
                CompanySaveChanges = copy.CompanySaveChanges;
                CompanyDelete = copy.CompanyDelete;
                TicketRead = copy.TicketRead;
                TicketSaveNew = copy.TicketSaveNew;
                TicketSaveChanges = copy.TicketSaveChanges;
                TicketDelete = copy.TicketDelete;
                DocumentRead = copy.DocumentRead;
                DocumentSaveNew = copy.DocumentSaveNew;
                DocumentSaveChanges = copy.DocumentSaveChanges;
                DocumentDelete = copy.DocumentDelete;
                DocumentMaxSearchResults = copy.DocumentMaxSearchResults;
                OfferRead = copy.OfferRead;
                OfferSaveNew = copy.OfferSaveNew;
                OfferSaveChanges = copy.OfferSaveChanges;
                OfferDelete = copy.OfferDelete;
                OfferMaxSearchResults = copy.OfferMaxSearchResults;
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
                BackupRemote = copy.BackupRemote;
                PrintTemplate = copy.PrintTemplate;
                MassUpdate = copy.MassUpdate;
                Export = copy.Export;
                Email = copy.Email;
                ChangePassword = copy.ChangePassword;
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

        //*************************************************************************************************
        private class Terms
        {
            /// <summary>
            /// Days is a short, so values above 32767 cannot be stored.
            /// </summary>
            public short Days;
            public String Name;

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

        //*************************************************************************************************
        private class Units
        {
            public String Name;
            public String Abbreviation;

            public Units()
            {
                string name = "";

                Name = name;
                Abbreviation = name;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        //*************************************************************************************************
        public class Currencies
        {
            /// <summary>
            /// The only data class here declared public, so code outside SalesTools can create and
            /// read it.
            /// </summary>
            public String International;
            public String Name;
            public String Abbreviation;
            public bool Suffix;
            public short Decimals;
            public double Round;
            public bool RoundUp;
            public bool RoundDown;
            public bool Default;
            public bool Divider;
            public String StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            public double Ignore;
            public double Redebit;

            public Currencies()
            {
                string name = "";

                International = name;
                Name = name;
                Abbreviation = name;
                // A new currency is suffixed, uses the abbreviation rather than the international
                // code, has two decimals, Round 1 with RoundUp and RoundDown both off, Divider off
                // with a single space in StringDivider, and Ignore and Redebit at 0.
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
            /// Copies all fifteen fields; a new field needs a line here as well.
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

        //*************************************************************************************************
        private class Vats
        {
            public String Name;
            /// <summary>
            /// Percentage is a float, so values are kept at single precision.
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

        //*************************************************************************************************
        private class PriceGroup
        {
            public String Name;

            public PriceGroup()
            {
                Name = "";
            }

            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }

        //*************************************************************************************************
        private class DatabaseConnections
        {
            public String Name;
            public String FileName;
            public String DataSource;
            public Boolean WindowsAuthentication;
            public String Username;
            public String Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            public DatabaseConnections()
            {
                string name = "";

                Name = name;
                FileName = name;
                DataSource = name;
                // Defaults lean on Windows sign-in: WindowsAuthentication and IntegratedSecurity
                // true with empty Username and Password, plus UserInstance and UseUserForSQLAuth
                // true and ConnectTimeOut 30.
                WindowsAuthentication = true;
                Username = name;
                Password = name;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, including the stored Password string.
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

        //*************************************************************************************************
        private class Countries
        {
            public String Name;
            /// <summary>
            /// Currency is a plain string rather than a Currencies object.
            /// </summary>
            public String Currency;

            public Countries()
            {
                string name = "";

                Name = name;
                Currency = name;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        //*************************************************************************************************
        private class Backups
        {
            public String Name;
            public String Folder;
            public short Frequency;
            public bool Overwrite;
            public short Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public short DatabaseNumber;

            public Backups()
            {
                string name = "";

                Name = name;
                Folder = name;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                // Frequency, Message and DatabaseNumber start at 0, and the Database, Settings and
                // Users flags all start off.
                DatabaseNumber = 0;
            }
            /// <summary>
            /// Copies all nine fields; a new field needs a line here as well.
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

        //*************************************************************************************************      
        private class Titles
        {
            public String Name;

            public Titles()
            {
                Name = "";
            }

            public void Copy(Titles copy)
            {
                Name = copy.Name;
            }
        }

        //*************************************************************************************************
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                // Percent is a float starting at 0.
                Percent = 0;
            }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        //*************************************************************************************************
        private enum SqlTransactionType : short
        {
            /// <summary>
            /// Members take 0 to 10 in order (None = 0, Select = 1, up to SelectAndPrint = 10)
            /// stored as short; inserting one in the middle shifts every later value wherever these
            /// numbers are stored or compared.
            /// </summary>
            None, Select, MultiSelect, Update, MultiUpdate, Insert, MultiInsert, Delete, MultiDelete, SelectAndExport, SelectAndPrint
        };
        #endregion
    }
}
