/*
 * Holds small data-holder classes for settings and user records, together with the color-code
 * form's language captions, color picking, permission-based button locking, on-screen placement
 * check and disposal. Each holder class sets its defaults in its constructor, and all except
 * MainDatabaseTables have a Copy method that overwrites its fields one by one from another
 * instance. The two color buttons edit the example text box and report each accepted change to
 * ColorCodeTextBoxChanged. loggedInUser decides whether the Save Changes and Delete buttons may
 * stay enabled, and selectedLanguage picks the message texts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ColorCode : Form
    {
        /// <summary>
        /// Pairs a stored name with a display name. Both start as empty strings rather than null,
        /// so callers can compare or show them without a null check.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                // Both fields get the same empty string reference, which is harmless because
                // strings are immutable and later assignments replace the reference.
                string empty = "";

                this.Name = empty;
                this.ShowName = empty;
            }
        }

        /// <summary>
        /// Holds a width/height-style pair as doubles plus a name. The code sets no unit and no
        /// range, and a new instance starts at 0.0 by 0.0 with an empty name.
        /// </summary>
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
            /// Overwrites this instance's fields from copy, so afterwards both objects are equal
            /// but independent. Name is a string, so no mutable state is shared. A null argument
            /// throws NullReferenceException on the first field read.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// User record with short permission levels for several areas and three boolean feature
        /// switches. A new instance has every level at 0 and every switch false.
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

            public Users()
            {
                string empty = "";

                this.Name = empty;
                this.Password = empty;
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
            /// Assigns Customer before Administrator, unlike the declaration order. This has no
            /// effect because each field is copied independently of the others.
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
        /// Richer user record. Each business area has Read, SaveNew, SaveChanges and Delete
        /// permissions of type UserAccess, some areas also have an int search-result limit, and
        /// there are booleans for features and for Log* switches. When adding a field, set it in
        /// the constructor and in Copy as well, or copies will keep a stale value.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            /// <summary>
            /// Stored as a short. The constructor starts it at 0, and nothing here gives meaning to
            /// other values.
            /// </summary>
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// Search-result limit for this area. It defaults to 1 rather than 0. Only Customer,
            /// Order, Bill, Payment, Document and Offer have such a limit; Template, Verification,
            /// Company and Ticket do not.
            /// </summary>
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
            /// Starts every UserAccess permission at UserAccess.None and every boolean at false, so
            /// a fresh record grants no permission until one is copied or assigned.
            /// </summary>
            public Users2()
            {
                string empty = "";

                this.UserName = empty;
                this.FullName = empty;
                this.Password = empty;
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                // The search-result limits start at 1, not 0, which is the only non-empty default
                // in this constructor.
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
            /// Copies every field declared in Users2, in declaration order. UserAccess values are
            /// copied by value, so changing a permission on one instance later does not affect the
            /// other.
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
        /// Pairs a day count with a name. Days is a short, so values above 32767 cannot be stored,
        /// and a new instance starts at 0 days.
        /// </summary>
        private class Terms
        {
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

        /// <summary>
        /// Holds a unit's full name and abbreviation, both starting empty.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string empty = "";

                this.Name = empty;
                this.Abbreviation = empty;
            }

            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Currency formatting settings. This is the only holder here declared public, so it can be
        /// reached from outside ColorCode. Defaults: Suffix true, 2 decimals, Round 1,
        /// StringDivider a single space, UseAbbreviation true, and everything else false, 0 or
        /// empty.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            /// <summary>
            /// Int16 is the same type as short, so the decimal count is limited to -32768..32767
            /// and nothing here enforces a smaller range.
            /// </summary>
            public Int16 Decimals;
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

            public Currencies()
            {
                string empty = "";

                this.International = empty;
                this.Name = empty;
                this.Abbreviation = empty;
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
            /// Copies every field. Default is assigned before Round, which differs from the
            /// declaration order but changes nothing because the assignments are independent.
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
        /// Pairs a name with a percentage stored as float. Values such as 25 or 12.5 are exact, but
        /// a value like 0.1 is only approximated in binary floating point.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;

            public Vats()
            {
                this.Name = "";
                this.Percentage = 0;
            }

            /// <summary>
            /// Copies both fields. The float is copied by value.
            /// </summary>
            public void Copy(Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Holds a single name. A new instance starts empty.
        /// </summary>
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

        /// <summary>
        /// Connection settings. The defaults turn on WindowsAuthentication, IntegratedSecurity,
        /// UserInstance and UseUserForSQLAuth, and set a ConnectTimeOut of 30. The file builds no
        /// connection string from these fields, so their combined meaning is decided elsewhere.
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
            /// <summary>
            /// Int16, so the timeout cannot exceed 32767. The constructor default is 30.
            /// </summary>
            public Int16 ConnectTimeOut;
            public bool UseUserForSQLAuth;

            public DatabaseConnections()
            {
                string empty = "";

                this.Name = empty;
                this.FileName = empty;
                this.DataSource = empty;
                this.WindowsAuthentication = true;
                this.Username = empty;
                this.Password = empty;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies every field, including Username and Password, as plain string references.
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
        /// The currency is held as a plain string, not as a Currencies instance, so any link
        /// between the two is made by matching text.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string empty = "";

                this.Name = empty;
                this.Currency = empty;
            }

            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Backup job settings. Frequency, Message and DatabaseNumber are shorts starting at 0, and
        /// the three booleans (Database, Settings, Users) start false. The code gives no meaning to
        /// particular numeric values.
        /// </summary>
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

            public Backups()
            {
                string empty = "";

                this.Name = empty;
                this.Folder = empty;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies every field, including the folder path string.
            /// </summary>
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
        /// Holds a single name, starting empty.
        /// </summary>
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

        /// <summary>
        /// Holds one discount percentage as float, starting at 0. Like Vats, fractional values may
        /// be approximated.
        /// </summary>
        private class StandardDiscounts
        {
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

        private System.Windows.Forms.Label labelComment;
        private System.Windows.Forms.Label labelCompany;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonSaveChanges;
        private System.Windows.Forms.Button buttonSaveNew;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        /// <summary>
        /// Chooses which of the two colors ValidateCheckBoxChange applies: false gives
        /// colorSavedText and true gives colorChangedText. Nothing in this file sets it, so it
        /// stays false until other code assigns it.
        /// </summary>
        private bool boolChangeText;
        private System.Windows.Forms.GroupBox groupBoxColor;
        private System.Windows.Forms.Button buttonBackColor;
        private System.Windows.Forms.Button buttonForeColor;
        private System.Windows.Forms.TextBox textBoxExample;
        private System.Windows.Forms.ColorDialog colorDialog;
        /// <summary>
        /// Read by ShowNotIdenticalMessage and CheckFormValuesX to choose message text.
        /// SetSelectedLanguage takes its own parameter and does not update this field, so captions
        /// and messages can end up in different languages if the two are not kept in step.
        /// </summary>
        public string selectedLanguage;
        /// <summary>
        /// Scaling ratios read only by CheckFormValuesX. When neither ratio is above 1.0, that
        /// method skips the minimum-size scaling.
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        /// <summary>
        /// Foreground colors that ValidateCheckBoxChange applies to check boxes for the saved and
        /// changed states.
        /// </summary>
        public Color colorSavedText;
        public Color colorChangedText;
        /// <summary>
        /// Created together with the form and readonly, so it is the same instance for the form's
        /// whole life. Dispose releases it last, inside the nested finally.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
        /// <summary>
        /// Must be assigned before either EnabledChanged handler runs; a null value there throws
        /// NullReferenceException.
        /// </summary>
        private Users2 loggedInUser;
        /// <summary>
        /// Runs on every change of the button's Enabled state and forces it back off when the
        /// user's CustomerSaveChanges permission is UserAccess.None. Setting Enabled to false
        /// inside the handler raises EnabledChanged once more. That second call finds the button
        /// already disabled, so the property does not change, no further event fires, and there is
        /// no loop.
        /// </summary>
        private void buttonSaveChanges_EnabledChanged(object sender, EventArgs e)
        {
            if (this.loggedInUser.CustomerSaveChanges == UserAccess.None)
            {
                this.buttonSaveChanges.Enabled = false;
            }
        }

        /// <summary>
        /// Same pattern as the Save Changes handler, but driven by CustomerDelete. Other code can
        /// enable the button freely, and this handler immediately switches it off again when the
        /// permission is None.
        /// </summary>
        private void buttonDelete_EnabledChanged(object sender, EventArgs e)
        {
            if (this.loggedInUser.CustomerDelete == UserAccess.None)
            {
                this.buttonDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Colors a check box's text according to boolChangeText. Callers pass the check box, and
        /// the method reads only the flag and the two color fields.
        /// </summary>
        private void ValidateCheckBoxChange(System.Windows.Forms.CheckBox checkBoxName)
        {
            if (!this.boolChangeText)
            {
                checkBoxName.ForeColor = this.colorSavedText;
            }
            else
            {
                checkBoxName.ForeColor = this.colorChangedText;
            }
        }

        /// <summary>
        /// Fills every caption on the form for "en", "no", "de" or "fi". The comparison is exact
        /// and case-sensitive, so "EN", an empty string, null or any other value falls through to
        /// the final branch. Calling it again simply overwrites every caption.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                this.labelComment.Text = "Comment";
                this.labelCompany.Text = "Company";
                this.buttonClose.Text = "Close";
                this.labelName.Text = "Name";
                this.buttonClear.Text = "Clear";
                this.buttonDelete.Text = "Delete";
                this.buttonSaveChanges.Text = "Save Changes";
                this.buttonSaveNew.Text = "Save New";
                this.columnHeaderName.Text = "Name";
                this.groupBoxColor.Text = "Colors";
                this.buttonBackColor.Text = "Background";
                this.buttonForeColor.Text = "Text";
                // Also replaces the example box's text, so switching language discards whatever
                // the user typed there. The box's colors are not changed.
                this.textBoxExample.Text = "Example";
                this.Text = "Color codes";
            }
            else if (selectedLanguage == "no")
            {
                this.labelComment.Text = "Kommentar";
                this.labelCompany.Text = "Bedrift";
                this.buttonClose.Text = "Lukk";
                this.labelName.Text = "Navn";
                this.buttonClear.Text = "Tøm";
                this.buttonDelete.Text = "Slett";
                this.buttonSaveChanges.Text = "Lagre Endring";
                this.buttonSaveNew.Text = "Lagre Ny";
                this.columnHeaderName.Text = "Navn";
                this.groupBoxColor.Text = "Farger";
                this.buttonBackColor.Text = "Bakgrunn";
                this.buttonForeColor.Text = "Tekst";
                this.textBoxExample.Text = "Eksempel";
                this.Text = "Fargekoder";
            }
            else if (selectedLanguage == "de")
            {
                this.labelComment.Text = "Kommentar";
                this.labelCompany.Text = "Selskab";
                this.buttonClose.Text = "Lukk";
                this.labelName.Text = "Navn";
                this.buttonClear.Text = "Tøm";
                this.buttonDelete.Text = "Slet";
                this.buttonSaveChanges.Text = "Gem Ændring";
                this.buttonSaveNew.Text = "Gem Ny";
                this.columnHeaderName.Text = "Navn";
                this.groupBoxColor.Text = "Farver";
                this.buttonBackColor.Text = "Baggrunn";
                this.buttonForeColor.Text = "Tekst";
                this.textBoxExample.Text = "Eksempel";
                this.Text = "Farvekoder";
            }
            else if (selectedLanguage == "fi")
            {
                this.labelComment.Text = "Kommentti";
                this.labelCompany.Text = "Företag";
                this.buttonClose.Text = "Kiinni";
                this.labelName.Text = "Nimi";
                this.buttonClear.Text = "Tyhjentää";
                this.buttonDelete.Text = "Poistaa";
                this.buttonSaveChanges.Text = "Säästä Muutos";
                this.buttonSaveNew.Text = "Säästä Uusi";
                this.columnHeaderName.Text = "Nimi";
                this.groupBoxColor.Text = "Färger";
                this.buttonBackColor.Text = "Bakgrund";
                this.buttonForeColor.Text = "Text";
                this.textBoxExample.Text = "Exempel";
                this.Text = "Färgkoder";
            }
            else
            {
                this.labelComment.Text = "Kommentar";
                this.labelCompany.Text = "Företag";
                this.buttonClose.Text = "Stäng";
                this.labelName.Text = "Namn";
                this.buttonClear.Text = "Rensa";
                this.buttonDelete.Text = "Ta Bort";
                this.buttonSaveChanges.Text = "Spara Ändring";
                this.buttonSaveNew.Text = "Spara Ny";
                this.columnHeaderName.Text = "Namn";
                this.groupBoxColor.Text = "Färger";
                this.buttonBackColor.Text = "Bakgrund";
                this.buttonForeColor.Text = "Text";
                this.textBoxExample.Text = "Exempel";
                this.Text = "Färgkoder";
            }
        }

        /// <summary>
        /// Opens the color dialog preset to the example's current text color. Cancel returns with
        /// nothing changed. A chosen color equal to the background is refused with a message, and
        /// any other accepted color is applied and reported.
        /// </summary>
        private void buttonForeColor_Click(object sender, EventArgs e)
        {
            Color color1 = this.textBoxExample.ForeColor;
            this.colorDialog.Color = color1;
            if (this.colorDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            Color color2 = this.colorDialog.Color;
            // Color equality compares the named or known state as well as the ARGB value. For
            // example, Color.Red and Color.FromArgb(255, 0, 0) are not equal, so the same visible
            // color chosen two different ways can pass this check.
            if (this.textBoxExample.BackColor == color2)
            {
                ShowNotIdenticalMessage();
            }
            else
            {
                // Reads the dialog's color again. This is the same value as color2, because the
                // dialog has not been shown since.
                Color color3 = this.colorDialog.Color;
                this.textBoxExample.ForeColor = color3;
                // Runs only after a color has actually been applied, so canceled or rejected picks
                // never mark the example as changed.
                ColorCodeTextBoxChanged();
            }
        }

        /// <summary>
        /// Mirror of buttonForeColor_Click for the background. A chosen color equal to the current
        /// text color is refused, and the same Color equality rules apply.
        /// </summary>
        private void buttonBackColor_Click(object sender, EventArgs e)
        {
            Color color1 = this.textBoxExample.BackColor;
            this.colorDialog.Color = color1;
            if (this.colorDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            Color color2 = this.colorDialog.Color;
            if (this.textBoxExample.ForeColor == color2)
            {
                ShowNotIdenticalMessage();
            }
            else
            {
                Color color3 = this.colorDialog.Color;
                this.textBoxExample.BackColor = color3;
                ColorCodeTextBoxChanged();
            }
        }

        /// <summary>
        /// Chooses the warning text by the selectedLanguage field, using the same exact matching
        /// and final-branch fallback as SetSelectedLanguage. The box title comes from
        /// GetMessageTitle applied to that text.
        /// </summary>
        private void ShowNotIdenticalMessage()
        {
            string str;
            if (this.selectedLanguage == "en")
            {
                str = "Text color and background color cannot be identical.";
            }
            else if (this.selectedLanguage == "no")
            {
                str = "Tekst- og bakgrunnsfarge kan ikke være identiske.";
            }
            else if (this.selectedLanguage == "de")
            {
                str = "Tekstfarve og baggrundsfarve kan ikke være identiske.";
            }
            else if (this.selectedLanguage == "fi")
            {
                str = "Tekstin väri ja taustaväri eivät voi olla samanlaisia.";
            }
            else
            {
                str = "Text- och bakgrundsfärg kan inte vara identiska.";
            }
            // Shows the box with an OK button and the Asterisk icon. Unlike the prompt in
            // CheckFormValuesX, no owner window is passed.
            System.Windows.Forms.MessageBox.Show(str, GetMessageTitle(str), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Keeps a form on screen. The usable width is the sum of all screens' working-area widths,
        /// which treats the screens as if placed side by side; the height is taken from the primary
        /// screen only, with 700 if no screen reports Primary. Example: two screens 1920 and 1280
        /// wide give desktopWidth 3200. The method first handles a fully offscreen position, then
        /// clamps the edges, then the size, then optionally scales MinimumSize.
        /// </summary>
        private void CheckFormValuesX(Form form)
        {
            bool isPrimary = true;
            int desktopWidth = 0;
            string str;
            int desktopHeight = 700;
            foreach (Screen allScreen in Screen.AllScreens)
            {
                if (allScreen.Primary == isPrimary)
                {
                    desktopHeight = allScreen.WorkingArea.Height;
                }
                desktopWidth = allScreen.WorkingArea.Width + desktopWidth;
            }
            // Triggers when the top-left corner lies past the right or bottom limit minus a
            // 3-pixel margin. Answering No returns at once, so none of the later clamps or
            // resizing run. Answering Yes moves the form to (3, 3) and continues.
            if (desktopWidth < form.Location.X + 3 || desktopHeight < form.Location.Y + 3)
            {
                if (this.selectedLanguage == "en")
                {
                    str = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (this.selectedLanguage == "no")
                {
                    str = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (this.selectedLanguage == "de")
                {
                    str = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (this.selectedLanguage == "fi")
                {
                    str = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    str = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                if (System.Windows.Forms.MessageBox.Show(this, str, GetMessageTitle(str), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                form.Location = new Point(3, 3);
            }
            // Pulls the right edge inside the desktop. Example: desktopWidth 1920, width 800, X
            // 1500 gives 2300 > 1920, so X becomes 1120. If the form is wider than the desktop the
            // result would be negative, and it is raised to 3 instead.
            if (form.Width + form.Location.X > desktopWidth)
            {
                int num = desktopWidth - form.Width;
                if (num < 3)
                {
                    num = 3;
                }
                form.Location = new Point(num, form.Location.Y);
            }
            // Same clamp for the bottom edge against the primary screen's height, again with a
            // floor of 3.
            if (form.Height + form.Location.Y > desktopHeight)
            {
                int num = desktopHeight - form.Height;
                if (num < 3)
                {
                    num = 3;
                }
                form.Location = new Point(form.Location.X, num);
            }
            // Fixes a position left of or above the origin. The clamps above never produce values
            // below 3, so these checks only catch positions that were already negative.
            if (form.Location.X < 0)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < 0)
            {
                form.Location = new Point(form.Location.X, 3);
            }
            // Shrinks an oversized width to desktopWidth minus 6, but never below the form's
            // MinimumSize width. Example: desktopWidth 1280 and width 1400 give 1274. The new size
            // is assigned to this form, while the measurements are read from form.
            if (form.Width > desktopWidth)
            {
                int num = desktopWidth - 6;
                if (num < form.MinimumSize.Width)
                {
                    num = form.MinimumSize.Width;
                }
                this.Size = new Size(new Point(num, form.Height));
            }
            // Same shrink for height against the primary screen's height, with the MinimumSize
            // height as the floor.
            if (form.Height > desktopHeight)
            {
                int num = desktopHeight - 6;
                if (num < form.MinimumSize.Height)
                {
                    num = form.MinimumSize.Height;
                }
                this.Size = new Size(new Point(form.Width, num));
            }
            // Ends here when neither scale ratio exceeds 1.0, or when MinimumSize equals
            // MaximumSize in both dimensions (a fixed-size form that should not be stretched).
            if (this.autoScaleRatioX <= 1.0 && this.autoScaleRatioY <= 1.0 || form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
            {
                return;
            }
            System.Windows.Forms.MessageBox.Show("31", "form->MinimumSize", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            // Applies 30% of the extra horizontal scale and 80% of the extra vertical scale.
            // Example: both ratios 1.5 give portionX 1.15 and portionY 1.4, so a 400 by 300
            // minimum becomes 460 by 420.
            double portionX = (this.autoScaleRatioX - 1) * 0.3 + 1;
            double portionY = (this.autoScaleRatioY - 1) * 0.8 + 1;
            int minWidth = form.MinimumSize.Width;
            int minHeight = form.MinimumSize.Height;
            // Scales only a dimension whose minimum differs from its maximum, so a dimension fixed
            // by min equal to max keeps its value.
            if (form.MinimumSize.Width != form.MaximumSize.Width)
            {
                // Convert.ToInt32 rounds to the nearest integer, and exact halves go to the even
                // neighbor. For example, 402.5 becomes 402.
                minWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * portionX);
                // A MaximumSize of 0 means no maximum in Windows Forms, so the cap applies only
                // when a positive maximum is set.
                if (minWidth > form.MaximumSize.Width && form.MaximumSize.Width > 0)
                {
                    minWidth = form.MaximumSize.Width;
                }
                System.Windows.Forms.MessageBox.Show(portionX.ToString(), "portionX", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                System.Windows.Forms.MessageBox.Show(minWidth.ToString(), "newMinimumWidth", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                System.Windows.Forms.MessageBox.Show("41", "form->MinimumSize", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            if (form.MinimumSize.Height != form.MaximumSize.Height)
            {
                minHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * portionY);
                if (minHeight > form.MaximumSize.Height && form.MaximumSize.Height > 0)
                {
                    minHeight = form.MaximumSize.Height;
                }
            }
            // Setting a MinimumSize larger than the current size makes Windows Forms enlarge the
            // form to match, so this line can change the form's size as well as its limit.
            form.MinimumSize = new Size(minWidth, minHeight);
            System.Windows.Forms.MessageBox.Show(form.MinimumSize.ToString(), "form->MinimumSize", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// On an explicit dispose, DisposeComponents runs first, then the base form is disposed,
        /// then timerWait. The nested finally blocks still reach base.Dispose and the timer's
        /// Dispose if an earlier step throws. On the finalizer path (disposing false) only the base
        /// is called, and managed objects such as the timer are left alone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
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
                base.Dispose(false);
            }
        }
    }
}
