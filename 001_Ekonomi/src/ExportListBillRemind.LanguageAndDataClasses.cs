/*
 * Defines small data holders nested inside the export-list dialog, together with the code that
 * sets the dialog's captions and releases its resources. Most holder classes set every field to a
 * known starting value in their constructor, mostly empty strings, zeros and false. Most also
 * offer a Copy method that overwrites the target's fields one by one from another instance.
 * SetSelectedLanguage writes a caption into each label, button and check box and into the form
 * title, picking one of four fixed sets by an exact match on the language code. Dispose runs the
 * component cleanup, then the base form cleanup, then disposes timerWait, chaining the steps
 * through finally blocks so each one still runs after a failure.
 */
#region Imports

using System;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;

#endregion

namespace Ekonomi
{
    public partial class ExportListBillRemind : Form
    {

        /// <summary>
        /// Both fields start as empty strings rather than null, so callers can compare or
        /// concatenate them without a null check.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            /// <summary>
            /// MainDatabaseTables has no Copy method, unlike the other holders here, so duplicating
            /// one means assigning Name and ShowName by hand. Nothing keeps the two names in step,
            /// so changing one leaves the other as it was.
            /// </summary>
            public MainDatabaseTables()
            {
                const string text = "";
                Name = text;
                ShowName = text;
            }
        }

        private class DocumentSize
        {
            /// <summary>
            /// X and Y are plain doubles with no range check, so zero, negative or NaN values are
            /// stored exactly as given. A new instance is 0.0 by 0.0 with an empty Name until a
            /// caller or Copy fills it in.
            /// </summary>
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
            /// This is a field-by-field copy, and afterwards both objects refer to the same Name
            /// string, which strings being immutable makes harmless. Passing null throws
            /// NullReferenceException. Copying an object onto itself changes nothing.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        private class Users
        {
            public string Name;
            public string Password;
            /// <summary>
            /// Administrator, Customer, Product, Order and Bill are shorts, so each can hold any
            /// value from -32768 to 32767. Print, Settings and Backup are bools that can only be on
            /// or off.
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
            /// A new user starts with every short field at 0 and every bool flag false.
            /// </summary>
            public Users()
            {
                const string text = "";
                Name = text;
                Password = text;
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
            /// Every field of the class is copied here. A field added to the class must also be
            /// added here and to the constructor, or copies keep the target's old value.
            /// </summary>
            public void Copy(Users copy)
            {
                // Every field is a string, short or bool, so once Copy returns, later changes to
                // the source never reach the target. For example, setting copy.Bill to 2
                // afterwards leaves this object's Bill at the value it was given here. A null
                // argument throws at this first read, before any field changes.
                Name = copy.Name;
                Password = copy.Password;
                // Customer is assigned before Administrator, which differs from the declaration
                // order. Each assignment is independent of the others, so the order has no effect
                // on the result.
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
        /// A new Users2 grants nothing: every UserAccess field is None, Admin is false and every
        /// bool flag is false.
        /// </summary>
        private class Users2
        {
            /// <summary>
            /// Permissions come in groups of Read, SaveNew, SaveChanges and Delete for each area.
            /// Customer, Order, Bill, Payment, Document and Offer also carry a MaxSearchResults
            /// int. Template, Verification, Company and Ticket have only the four access fields.
            /// </summary>
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            /// <summary>
            /// Every access field in this class is typed UserAccess, and UserAccess.None is the
            /// only member of that type used in the shown code.
            /// </summary>
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// CustomerMaxSearchResults is an int with no bound enforced here. The constructor
            /// starts it at 1, and Copy carries the source's value over unchanged, including zero
            /// or negative values.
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
            /// <summary>
            /// The bool fields after the access groups have no Read, SaveNew, SaveChanges or Delete
            /// split. The Log fields come in single and Multi pairs for Select, Update, Insert and
            /// Delete, followed by single LogExport, LogPrint and LogEmail fields.
            /// </summary>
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

            public Users2()
            {
                // All three strings start empty rather than null, so UserName, FullName and
                // Password can be read or compared on a fresh instance without a null check.
                const string text = "";
                UserName = text;
                FullName = text;
                Password = text;
                Admin = false;
                PasswordCriteria = 0;
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // The MaxSearchResults fields start at 1 rather than 0, unlike the other numeric
                // field PasswordCriteria.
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
            /// This overwrites the whole permission set of the target with the source's. A field
            /// added to the class must be added here as well as in the constructor.
            /// </summary>
            public void Copy(Users2 copy)
            {
                // The first read is copy.UserName, so a null argument throws
                // NullReferenceException before any field of this object has changed. Passing this
                // object itself copies each field onto itself and leaves everything as it was.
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

        private class Terms
        {
            /// <summary>
            /// Days is a short, so it holds at most 32767. Negative values are not rejected here.
            /// </summary>
            public short Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = "";
            }

            /// <summary>
            /// Days is a short and Name is a string, so after Copy a later reassignment of either
            /// field on the source leaves the target's values unchanged.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                const string text = "";
                Name = text;
                Abbreviation = text;
            }

            /// <summary>
            /// Both fields are strings, so the target ends up sharing the source's text.
            /// Reassigning the source's Name or Abbreviation afterwards does not change the target.
            /// </summary>
            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Unlike the other nested classes this one is public, so code outside the dialog can
        /// create and copy it.
        /// </summary>
        public class Currencies
        {
            /// <summary>
            /// International, Name and Abbreviation are three separate labels for one currency.
            /// UseInternational and UseAbbreviation are independent bools, so both can be true at
            /// once, and nothing here chooses between them.
            /// </summary>
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            /// <summary>
            /// Decimals is a short with no range check, so a negative or very large count is stored
            /// as given.
            /// </summary>
            public short Decimals;
            public double Round;
            /// <summary>
            /// RoundUp and RoundDown are also independent. A new instance has both false, and no
            /// code here prevents both from being set to true.
            /// </summary>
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
            /// The defaults are Decimals 2, Round 1.0, a single space in StringDivider, and Suffix
            /// and UseAbbreviation on. Ignore and Redebit start at 0.0.
            /// </summary>
            public Currencies()
            {
                const string text = "";
                International = text;
                Name = text;
                Abbreviation = text;
                Suffix = true;
                Decimals = 2;
                // Default starts false, so a newly created currency is never flagged as the
                // default until a caller sets it.
                Default = false;
                Round = 1.0;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                // StringDivider holds a single space from the start even though Divider is false.
                // The two fields are set independently of each other.
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0.0;
                Redebit = 0.0;
            }

            /// <summary>
            /// All fifteen fields are copied. Default is copied too, so copying an entry also
            /// copies its Default flag.
            /// </summary>
            public void Copy(Currencies copy)
            {
                // Every field is a string, bool, short or double, so a later change to the source
                // never shows up in the target. For example, copying from a freshly constructed
                // Currencies resets the target's Decimals to 2 and its Round to 1.0.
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

        private class Vats
        {
            public string Name;
            /// <summary>
            /// A float keeps about seven significant digits. Values such as 25 or 12.5 are stored
            /// exactly, but a value like 0.1 is only approximated, so equality tests on Percentage
            /// can fail.
            /// </summary>
            public float Percentage;

            public Vats()
            {
                Name = "";
                // Percentage starts at 0, so an entry that was never set reads as zero percent.
                Percentage = 0f;
            }

            /// <summary>
            /// Percentage is copied as the same float value, so a copied value compares equal to
            /// its source even when it is an approximation such as 0.1f.
            /// </summary>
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

            /// <summary>
            /// Copy has only Name to transfer. A null argument throws NullReferenceException and
            /// leaves Name unchanged.
            /// </summary>
            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }

        private class DatabaseConnections
        {
            public string Name;
            public string FileName;
            public string DataSource;
            /// <summary>
            /// WindowsAuthentication, IntegratedSecurity, UserInstance and UseUserForSQLAuth are
            /// four separate bools. Nothing here keeps them consistent with each other or with
            /// Username and Password.
            /// </summary>
            public bool WindowsAuthentication;
            public string Username;
            public string Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            /// <summary>
            /// A short caps this value at 32767.
            /// </summary>
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// A new connection defaults to Windows authentication, integrated security,
            /// UserInstance on, UseUserForSQLAuth on and a ConnectTimeOut of 30. Username and
            /// Password start empty.
            /// </summary>
            public DatabaseConnections()
            {
                const string text = "";
                Name = text;
                FileName = text;
                DataSource = text;
                WindowsAuthentication = true;
                Username = text;
                Password = text;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copy duplicates Username and Password along with the other connection settings. A
            /// null argument throws when copy.Name is read, before any field of this object
            /// changes.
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

        private class Countries
        {
            public string Name;
            /// <summary>
            /// Currency is a string, not a reference to a Currencies instance, so nothing here ties
            /// it to an existing currency entry.
            /// </summary>
            public string Currency;

            public Countries()
            {
                const string text = "";
                Name = text;
                Currency = text;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        private partial class Backups
        {
            /// <summary>
            /// Frequency, Message and DatabaseNumber are shorts, and Overwrite, Database, Settings
            /// and Users are bools. No range or consistency check applies to any of them in this
            /// class.
            /// </summary>
            public string Name;
            public string Folder;
            public short Frequency;
            public bool Overwrite;
            public short Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public short DatabaseNumber;
        }

        /// <summary>
        /// Sets every visible caption for one language code. Matching is exact and case-sensitive,
        /// so "EN" or "en-US" gets the last block, not the English one.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // Every branch must assign the same set of controls. If a branch leaves a control out
            // and the language changes while the dialog is open, that control keeps the caption
            // from the previous language.
            if (selectedLanguage == "en")
            {
                // Captions are assigned directly to the controls, so the controls must already
                // exist; if groupBoxFile were still null, this first assignment would throw
                // NullReferenceException. As with any Windows Forms control, these properties must
                // be set from the UI thread.
                groupBoxFile.Text = "File format";
                labelTextType.Text = "Delineate";
                labelFileType.Text = "File type";
                labelDataType.Text = "Type";
                buttonCancel.Text = "Cancel";
                buttonOK.Text = "OK";
                checkBoxCurrency.Text = "Currency";
                // Many check boxes come in pairs, one for the invoice and one with a Remind suffix
                // for the reminder, such as checkBoxDueDate and checkBoxDueDateRemind. Each branch
                // has to caption both members of every pair.
                checkBoxAccounted.Text = "Accounted (invoice)";
                checkBoxDueDate.Text = "Due date (faktura)";
                checkBoxBillDate.Text = "Invoce date";
                checkBoxOcr.Text = "OCR";
                checkBoxBillNumber.Text = "Invoice number";
                checkBoxTerminated.Text = "Terminated (faktura)";
                checkBoxRemindDate.Text = "Reminder date";
                checkBoxPaid.Text = "Paid (faktura)";
                // The Incl and Excl pairs, such as checkBoxPriceIncl with checkBoxPriceExcl and
                // checkBoxFeeIncl with checkBoxFeeExcl, differ only in whether VAT is included.
                // Each branch marks that difference in its own words.
                checkBoxPriceIncl.Text = "Amount (incl VAT)";
                checkBoxPriceExcl.Text = "Amount (excl VAT)";
                checkBoxTermDays.Text = "Payment Terms (days)";
                checkBoxCountry.Text = "Country";
                checkBoxCity.Text = "City";
                checkBoxZipCode.Text = "Zip code";
                checkBoxAddress2.Text = "Address 2";
                checkBoxAddress1.Text = "Address 1";
                checkBoxName.Text = "Customer name";
                checkBoxCustomerNumber.Text = "Customer number";
                checkBoxDueDateRemind.Text = "Due date (reminder)";
                checkBoxAccountedRemind.Text = "Accounted (reminder)";
                checkBoxTerminatedRemind.Text = "Terminated (reminder)";
                checkBoxPaidRemind.Text = "Paid (reminder)";
                checkBoxNumber.Text = "Remindernummer";
                checkBoxFeeExcl.Text = "Reminder fee (excl VAT)";
                checkBoxFeeIncl.Text = "Reminder fee (incl VAT)";
                checkBoxCount.Text = "Följdnowmmer";
                checkBoxBilledRemind.Text = "Finalised (reminder)";
                checkBoxOrganisationNumber.Text = "Organisation number";
                checkBoxPaymentLeft.Text = "Remaining amount";
                checkBoxPaymentReceived.Text = "Payment exists";
                // Text here is the form's own title bar caption, not a control's.
                Text = "Export list";
            }
            else if (selectedLanguage == "no")
            {
                // Only the exact code "no" reaches this block. A code such as "nb" or "NO" falls
                // through to the last block instead.
                groupBoxFile.Text = "Filformat";
                labelTextType.Text = "Avgrense";
                labelFileType.Text = "Filtype";
                labelDataType.Text = "Type";
                buttonCancel.Text = "Avbryt";
                buttonOK.Text = "OK";
                checkBoxCurrency.Text = "Valuta";
                checkBoxAccounted.Text = "Bokførd (faktura)";
                checkBoxDueDate.Text = "Forfallsdato (faktura)";
                checkBoxBillDate.Text = "Fakturadato";
                checkBoxOcr.Text = "OCR";
                checkBoxBillNumber.Text = "Fakturanummer";
                checkBoxTerminated.Text = "Avlyst (faktura)";
                checkBoxRemindDate.Text = "Påminnelsedato";
                checkBoxPaid.Text = "Betald (faktura)";
                checkBoxPriceIncl.Text = "Beløp (ink MVA)";
                checkBoxPriceExcl.Text = "Beløp (eks MVA)";
                checkBoxTermDays.Text = "Betalingsvilkår (dager)";
                checkBoxCountry.Text = "Land";
                checkBoxCity.Text = "By";
                checkBoxZipCode.Text = "Postnummer";
                checkBoxAddress2.Text = "Adresse 2";
                checkBoxAddress1.Text = "Adresse 1";
                checkBoxName.Text = "Kundenavn";
                checkBoxCustomerNumber.Text = "Kundenummer";
                checkBoxDueDateRemind.Text = "Forfallsdato (påminnelse)";
                checkBoxAccountedRemind.Text = "Bokførd (påminnelse)";
                checkBoxTerminatedRemind.Text = "Avlyst (påminnelse)";
                checkBoxPaidRemind.Text = "Betald (påminnelse)";
                checkBoxNumber.Text = "Påminnelsenåmmer";
                checkBoxFeeExcl.Text = "Purregebyr (eks MVA)";
                checkBoxFeeIncl.Text = "Purregebyr (ink MVA)";
                checkBoxCount.Text = "Följdnåmmer";
                checkBoxBilledRemind.Text = "Fullført (påminnelse)";
                checkBoxOrganisationNumber.Text = "Organisasjonsnummer";
                checkBoxPaymentLeft.Text = "Resterende beløp";
                checkBoxPaymentReceived.Text = "Betaling finnes";
                Text = "Eksporter liste";
            }
            else if (selectedLanguage == "de")
            {
                // Only the exact code "de" selects this block. Any other spelling or case ends in
                // the final fallback.
                groupBoxFile.Text = "Filformat";
                labelTextType.Text = "Afgrænse";
                labelFileType.Text = "Filtype";
                labelDataType.Text = "Type";
                buttonCancel.Text = "Afbryd";
                buttonOK.Text = "OK";
                checkBoxCurrency.Text = "Valuta";
                checkBoxAccounted.Text = "Bogført(faktura)";
                checkBoxDueDate.Text = "Forfaldsdato (faktura)";
                checkBoxBillDate.Text = "Fakturadato";
                checkBoxOcr.Text = "OCR";
                checkBoxBillNumber.Text = "Fakturanummer";
                checkBoxTerminated.Text = "Annuleret (faktura)";
                checkBoxRemindDate.Text = "Påmindelsedato";
                checkBoxPaid.Text = "Betald (faktura)";
                checkBoxPriceIncl.Text = "Beløb (ink moms)";
                checkBoxPriceExcl.Text = "Beløb (eks moms)";
                checkBoxTermDays.Text = "Betalingsbetingelser (dage)";
                checkBoxCountry.Text = "Land";
                checkBoxCity.Text = "By";
                checkBoxZipCode.Text = "Postnummer";
                checkBoxAddress2.Text = "Adresse 2";
                checkBoxAddress1.Text = "Adresse 1";
                checkBoxName.Text = "Kundenavn";
                checkBoxCustomerNumber.Text = "kundenummer";
                checkBoxDueDateRemind.Text = "Forfaldsdato (påmindelse)";
                checkBoxAccountedRemind.Text = "Bogført (påmindelse)";
                checkBoxTerminatedRemind.Text = "Annuleret (påmindelse)";
                checkBoxPaidRemind.Text = "Betald (påmindelse)";
                checkBoxNumber.Text = "Påmindelsenummer";
                checkBoxFeeExcl.Text = "Rykkergebyr (eks moms)";
                checkBoxFeeIncl.Text = "Rykkergebyr (ink moms)";
                checkBoxCount.Text = "Följdnummer";
                checkBoxBilledRemind.Text = "Afsluttet (påmindelse)";
                checkBoxOrganisationNumber.Text = "Organisationsnummer";
                checkBoxPaymentLeft.Text = "Resterende beløb";
                checkBoxPaymentReceived.Text = "Betaling eksisterer";
                Text = "Eksport liste";
            }
            else
            {
                // The final block is the fallback: null, the empty string and any code not matched
                // above all land here. Comparing null with == returns false rather than throwing,
                // so SetSelectedLanguage(null) sets these captions without an exception.
                groupBoxFile.Text = "Filformat";
                labelTextType.Text = "Avgränsa";
                labelFileType.Text = "Filtyp";
                labelDataType.Text = "Typ";
                buttonCancel.Text = "Avbryt";
                buttonOK.Text = "OK";
                checkBoxCurrency.Text = "Valuta";
                checkBoxAccounted.Text = "Bokförd (faktura)";
                checkBoxDueDate.Text = "Förfallodatum (faktura)";
                checkBoxBillDate.Text = "Fakturadatum";
                checkBoxOcr.Text = "OCR";
                checkBoxBillNumber.Text = "Fakturanummer";
                checkBoxTerminated.Text = "Makulerad (faktura)";
                checkBoxRemindDate.Text = "Påminnelsedatum";
                checkBoxPaid.Text = "Betald (faktura)";
                checkBoxPriceIncl.Text = "Belopp (inkl moms)";
                checkBoxPriceExcl.Text = "Belopp (exkl moms)";
                checkBoxTermDays.Text = "Betalningsvillkor (dagar)";
                checkBoxCountry.Text = "Land";
                checkBoxCity.Text = "Ort";
                checkBoxZipCode.Text = "Postnummer";
                checkBoxAddress2.Text = "Adress 2";
                checkBoxAddress1.Text = "Adress 1";
                checkBoxName.Text = "Kundnamn";
                checkBoxCustomerNumber.Text = "Kundnummer";
                checkBoxDueDateRemind.Text = "Förfallodatum (påminnelse)";
                checkBoxAccountedRemind.Text = "Bokförd (påminnelse)";
                checkBoxTerminatedRemind.Text = "Makulerad (påminnelse)";
                checkBoxPaidRemind.Text = "Betald (påminnelse)";
                checkBoxNumber.Text = "Påminnelsenummer";
                checkBoxFeeExcl.Text = "Påminnelseavgift (exkl moms)";
                checkBoxFeeIncl.Text = "Påminnelseavgift (inkl moms)";
                checkBoxCount.Text = "Följdnummer";
                checkBoxBilledRemind.Text = "Slutförd (påminnelse)";
                checkBoxOrganisationNumber.Text = "Organisationsnummer";
                checkBoxPaymentLeft.Text = "Återsstående belopp";
                checkBoxPaymentReceived.Text = "Inbetalning finns";
                // The form title is the last assignment in every branch, so it changes only after
                // all control captions for the chosen language are in place.
                Text = "Exportera lista";
            }
        }

        /// <summary>
        /// The attribute opts this method in to handling corrupted-state exceptions, which the
        /// runtime on .NET Framework 4 and later otherwise keeps from managed handlers.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose call passes true. The finalizer passes false, and on that
            // path other managed objects may already have been finalized, so they must not be
            // touched.
            if (disposing)
            {
                // Each later step sits in a finally block, so it still runs when an earlier step
                // throws. If DisposeComponents() throws, the base form is still disposed, and if that throws,
                // timerWait is still disposed. When a later step throws as well, its exception
                // replaces the earlier one.
                try
                {
                    // This runs first, while the form, its controls and timerWait are all still
                    // undisposed.
                    DisposeComponents();
                }
                finally
                {
                    // Because timerWait is disposed only after base.Dispose(true), code that runs
                    // during the form's own disposal, such as a Disposed event handler, can still
                    // use timerWait.
                    try
                    {
                        // The base Form disposes its child controls here.
                        base.Dispose(true);
                    }
                    finally
                    {
                        // timerWait is disposed last, after the form itself, even if both earlier
                        // steps failed.
                        timerWait.Dispose();
                    }
                }
            }
            else
            {
                // On the finalizer path only the base class cleans up. DisposeComponents() and timerWait are left
                // alone because they are managed objects.
                base.Dispose(false);
            }
        }
    }
}
