/*
 * Runs a search dialog for incoming payments. It sets the dialog's captions in one of four
 * languages, keeps the filter controls consistent while they are edited, and hides the window
 * instead of destroying it. The constructor creates timerWait and randNum before the designer code
 * runs. Load does one-time setup, guarded by boolLoadFinished. Activated reloads file settings
 * once per showing, guarded by formOpen, which CloseForm resets, and firstLoad makes only the
 * first showing clear the filters. The nested classes are settings records: each constructor gives
 * defaults, and most have a field-by-field Copy.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace Ekonomi
{
    public partial class PaymentSearch : Form
    {
        /// <summary>
        /// Picks one of four caption sets by exact, case-sensitive comparison: "en", "no" and "de"
        /// have their own branches, and every other value, null and "fi" included, falls to the
        /// Swedish else branch. Each branch assigns the same controls in the same order and then
        /// the form caption. A control added to one branch must be added to all four, or it keeps
        /// the previous language's text when the language is switched.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // A null argument compares unequal to every literal here, so it reaches the else
            // branch without an exception.
            if (selectedLanguage == "en")
            {
                buttonClear.Text = "Clear";
                buttonCancel.Text = "Close";
                buttonSearch.Text = "Search";
                checkBoxAccountedNo.Text = "No";
                checkBoxAccountedYes.Text = "Yes";
                labelAccounted.Text = "Accounted";
                labelDate.Text = "to";
                checkBoxDate.Text = "Date";
                checkBoxVerifiedNo.Text = "No";
                checkBoxVerifiedYes.Text = "Yes";
                labelVerified.Text = "Verified";
                checkBoxCurrency.Text = "Currency";
                checkBoxCreated.Text = "Created";
                labelModified.Text = "to";
                checkBoxModified.Text = "Last changed";
                labelCreated.Text = "to";
                labelComment.Text = "Comment";
                labelBill.Text = "Invoicenowmmer / OCR";
                checkBoxTerminatedNo.Text = "No";
                checkBoxTerminatedYes.Text = "Yes";
                labelTerminated.Text = "Terminated";
                labelAmount.Text = "amount";
                labelAmountTo.Text = "to";
                labelReference.Text = "Reference / OCR";
                labelInfo.Text = "Other textfields";
                checkBoxBillReferenceNo.Text = "No";
                checkBoxBillReferenceYes.Text = "Yes";
                labelBillReference.Text = "Invoice";
                checkBoxImportedNo.Text = "No";
                checkBoxImportedYes.Text = "Yes";
                labelImported.Text = "Imported";
                checkBoxDoNotAccountNo.Text = "No";
                checkBoxDoNotAccountYes.Text = "Yes";
                labelDoNotAccount.Text = "Do not account";
                // Text without a control name is the form's own title bar caption.
                Text = "Search inpayment";
            }
            else if (selectedLanguage == "no")
            {
                buttonClear.Text = "Tøm";
                buttonCancel.Text = "Lukk";
                buttonSearch.Text = "Søk";
                checkBoxAccountedNo.Text = "Nei";
                checkBoxAccountedYes.Text = "Ja";
                labelAccounted.Text = "Bokførd";
                labelDate.Text = "til";
                checkBoxDate.Text = "Dato";
                checkBoxVerifiedNo.Text = "Nei";
                checkBoxVerifiedYes.Text = "Ja";
                labelVerified.Text = "Verifisert";
                checkBoxCurrency.Text = "Valuta";
                checkBoxCreated.Text = "Opprettet";
                labelModified.Text = "til";
                checkBoxModified.Text = "Siste endret";
                labelCreated.Text = "til";
                labelComment.Text = "Kommentar";
                labelBill.Text = "Fakturanåmmer / OCR";
                checkBoxTerminatedNo.Text = "Nei";
                checkBoxTerminatedYes.Text = "Ja";
                labelTerminated.Text = "Avlyst";
                labelAmount.Text = "beløp";
                labelAmountTo.Text = "til";
                labelReference.Text = "Referanse / OCR";
                labelInfo.Text = "Andre tekstfält";
                checkBoxBillReferenceNo.Text = "Nei";
                checkBoxBillReferenceYes.Text = "Ja";
                labelBillReference.Text = "Faktura";
                checkBoxImportedNo.Text = "Nei";
                checkBoxImportedYes.Text = "Ja";
                labelImported.Text = "Importert";
                checkBoxDoNotAccountNo.Text = "Nei";
                checkBoxDoNotAccountYes.Text = "Ja";
                labelDoNotAccount.Text = "Ikke bokfør";
                Text = "Søk inbetaling";
            }
            else if (selectedLanguage == "de")
            {
                // This branch is reached when GetSelectedLanguage turns a Danish UI culture into
                // "de". The two codes must change together, or Danish users fall through to the
                // Swedish texts.
                buttonClear.Text = "Tøm";
                buttonCancel.Text = "Lukk";
                buttonSearch.Text = "Søg";
                checkBoxAccountedNo.Text = "Nej";
                checkBoxAccountedYes.Text = "Ja";
                labelAccounted.Text = "Bogført";
                labelDate.Text = "til";
                checkBoxDate.Text = "Dato";
                checkBoxVerifiedNo.Text = "Nej";
                checkBoxVerifiedYes.Text = "Ja";
                labelVerified.Text = "Bekræftet";
                checkBoxCurrency.Text = "Valuta";
                checkBoxCreated.Text = "Oprettet";
                labelModified.Text = "til";
                checkBoxModified.Text = "Sidst ændret";
                labelCreated.Text = "til";
                labelComment.Text = "Kommentar";
                labelBill.Text = "Fakturanummer / OCR";
                checkBoxTerminatedNo.Text = "Nej";
                checkBoxTerminatedYes.Text = "Ja";
                labelTerminated.Text = "Annuleret";
                labelAmount.Text = "beløb";
                labelAmountTo.Text = "til";
                labelReference.Text = "Reference / OCR";
                labelInfo.Text = "Andre tekstfält";
                checkBoxBillReferenceNo.Text = "Nej";
                checkBoxBillReferenceYes.Text = "Ja";
                labelBillReference.Text = "Faktura";
                checkBoxImportedNo.Text = "Nej";
                checkBoxImportedYes.Text = "Ja";
                labelImported.Text = "Importeret";
                checkBoxDoNotAccountNo.Text = "Nej";
                checkBoxDoNotAccountYes.Text = "Ja";
                labelDoNotAccount.Text = "Ikke bogfør";
                Text = "Søg inbetaling";
            }
            else
            {
                // Also reached for "fi", which GetSelectedLanguage can return but which has no
                // branch of its own, so a Finnish UI culture gets these Swedish texts.
                buttonClear.Text = "Rensa";
                buttonCancel.Text = "Stäng";
                buttonSearch.Text = "Sök";
                checkBoxAccountedNo.Text = "Nej";
                checkBoxAccountedYes.Text = "Ja";
                labelAccounted.Text = "Bokförd";
                labelDate.Text = "till";
                checkBoxDate.Text = "Datum";
                checkBoxVerifiedNo.Text = "Nej";
                checkBoxVerifiedYes.Text = "Ja";
                labelVerified.Text = "Verifierad";
                checkBoxCurrency.Text = "Valuta";
                checkBoxCreated.Text = "Skapad";
                labelModified.Text = "till";
                checkBoxModified.Text = "Senast ändrad";
                labelCreated.Text = "till";
                labelComment.Text = "Kommentar";
                labelBill.Text = "Fakturanummer / OCR";
                checkBoxTerminatedNo.Text = "Nej";
                checkBoxTerminatedYes.Text = "Ja";
                labelTerminated.Text = "Makulerad";
                labelAmount.Text = "Belopp";
                labelAmountTo.Text = "till";
                labelReference.Text = "Referens / OCR";
                labelInfo.Text = "Andra textfält";
                checkBoxBillReferenceNo.Text = "Nej";
                checkBoxBillReferenceYes.Text = "Ja";
                labelBillReference.Text = "Faktura";
                checkBoxImportedNo.Text = "Nej";
                checkBoxImportedYes.Text = "Ja";
                labelImported.Text = "Importerad";
                checkBoxDoNotAccountNo.Text = "Nej";
                checkBoxDoNotAccountYes.Text = "Ja";
                labelDoNotAccount.Text = "Bokför ej";
                Text = "Sök inbetalning";
            }
        }

        /// <summary>
        /// A pair of strings, Name and ShowName. Unlike most of the other records here, it has no
        /// Copy method.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            

            /// <summary>
            /// Both fields start as empty strings rather than null, so a fresh instance can go
            /// straight into string operations.
            /// </summary>
            public MainDatabaseTables()
            {
                String empty = "";

                Name = empty;
                ShowName = empty;
            }
        }

        /// <summary>
        /// A named pair of doubles, X and Y, that starts at zero with an empty name.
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
                Name = "";
            }

            /// <summary>
            /// Overwrites this instance's fields with those of copy, so the two objects stay
            /// separate afterwards. A null argument throws a NullReferenceException on the first
            /// read. The other Copy methods in this file follow the same pattern.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// A user record with short-valued fields, three boolean flags and a name and password.
        /// Every number starts at zero and every flag at false.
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
                String empty = "";

                Name = empty;
                Password = empty;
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
            /// Copies all ten fields. The assignments are independent, so their order does not
            /// matter, but a field added to the class must be added here too. Otherwise Copy leaves
            /// that field at the target's old value.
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
        /// Backed by Int16, so a value converts to and from a short with a plain cast. The numbers
        /// are written out, so reordering the members does not change them.
        /// </summary>
        public enum UserAccess : Int16
        {
            None = 0,
            Limited = 1,
            Full = 2
        }

        /// <summary>
        /// Also backed by Int16 with explicit values 0 to 10, so each member keeps its number if
        /// the list is reordered or extended at the end.
        /// </summary>
        private enum SqlTransactionType : Int16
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
        /// A user record in a wider form than Users. Each area has read, save-new, save-changes and
        /// delete levels of type UserAccess, and some areas also have a maximum search result
        /// count. It ends with feature flags and a set of Log flags named after the
        /// SqlTransactionType cases.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public Boolean Admin;
            public Int16 PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public Int32 CustomerMaxSearchResults;
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;
            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public Int32 OrderMaxSearchResults;
            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public Int32 BillMaxSearchResults;
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public Int32 PaymentMaxSearchResults;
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
            public Int32 DocumentMaxSearchResults;
            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public Int32 OfferMaxSearchResults;
            public Boolean Print;
            public Boolean Settings;
            public Boolean Backup;
            public Boolean BackupRemote;
            public Boolean PrintTemplate;
            public Boolean MassUpdate;
            public Boolean Export;
            public Boolean Email;
            public Boolean ChangePassword;
            public Boolean LogSelect;
            public Boolean LogMultiSelect;
            public Boolean LogUpdate;
            public Boolean LogMultiUpdate;
            public Boolean LogInsert;
            public Boolean LogMultiInsert;
            public Boolean LogDelete;
            public Boolean LogMultiDelete;
            public Boolean LogExport;
            public Boolean LogPrint;
            public Boolean LogEmail;


            /// <summary>
            /// A new instance grants nothing: every UserAccess field is None, every Boolean is
            /// false, and PasswordCriteria is 0. The six MaxSearchResults fields, for Customer,
            /// Order, Bill, Payment, Document and Offer, start at 1 rather than 0.
            /// </summary>
            public Users2()
            {
                String empty = "";

                UserName = empty;
                FullName = empty;
                Password = empty;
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
            /// Copies every one of the class's fields, in declaration order. A field added to the
            /// class must also be added both here and in the constructor, or Copy will silently
            /// keep the target's old value for it.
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

        /// <summary>
        /// A name with an Int16 day count, starting at zero days and an empty name.
        /// </summary>
        private class Terms
        {
            public Int16 Days;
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

        /// <summary>
        /// A name with an abbreviation, both starting empty.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;


            public Units()
            {
                String empty = "";

                Name = empty;
                Abbreviation = empty;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Public, unlike the other record classes here, so code outside the form can use it as
        /// PaymentSearch.Currencies. It holds a currency's naming, decimals, rounding and separator
        /// settings.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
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


            /// <summary>
            /// Most fields start at false, zero or empty. The exceptions are Suffix true, Decimals
            /// 2, Round 1, StringDivider a single space and UseAbbreviation true. RoundUp and
            /// RoundDown both start false.
            /// </summary>
            public Currencies()
            {
                String empty = "";

                International = empty;
                Name = empty;
                Abbreviation = empty;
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
            /// Copies all fifteen fields. Default is assigned earlier than its declared position,
            /// which has no effect because each assignment stands alone.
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
        /// A name with a float Percentage, starting at an empty name and zero.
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

            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Holds only a name, which starts empty.
        /// </summary>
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

        /// <summary>
        /// Connection settings for a database. The defaults are all true for WindowsAuthentication,
        /// IntegratedSecurity, UserInstance and UseUserForSQLAuth, with a ConnectTimeOut of 30.
        /// ConnectTimeOut is an Int16, so it cannot exceed 32767.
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
                String empty = "";

                Name = empty;
                FileName = empty;
                DataSource = empty;
                WindowsAuthentication = true;
                Username = empty;
                Password = empty;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, including Username and Password, into this instance.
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
        /// A country name with a currency, held as a string; both start empty.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;


            public Countries()
            {
                String empty = "";

                Name = empty;
                Currency = empty;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Backup settings: a name, a folder, short codes for Frequency, Message and
        /// DatabaseNumber, and flags for what is included. Everything starts at zero, false or
        /// empty.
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
                String empty = "";

                Name = empty;
                Folder = empty;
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
        /// Holds only a name, which starts empty.
        /// </summary>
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

        /// <summary>
        /// Holds one float Percent, which starts at zero.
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

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // disposing is true for an explicit Dispose call and false when the finalizer runs.
            // Only the true path touches DisposeComponents and timerWait, because other managed
            // objects must not be used from a finalizer.
            if (disposing)
            {
                // The nested try/finally blocks fix the order: DisposeComponents first, then the base form, then
                // timerWait. Each later step runs even if an earlier one throws. If more than one
                // step throws, the caller sees only the last exception, because an exception
                // thrown in a finally block replaces the one in flight.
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
                        // The constructor creates timerWait without a container, so the form's
                        // component container does not release it; it has to be disposed here by
                        // hand.
                        timerWait.Dispose();
                    }
                }
            }
            else
                base.Dispose(false);
        }
        /// <summary>
        /// randNum and timerWait are created before InitializeComponent, so both already exist when
        /// any designer code or early event handler runs.
        /// </summary>
        public PaymentSearch()
        {
            randNum = new Random();
            timerWait = new System.Windows.Forms.Timer();
            InitializeComponent();
        }

        /// <summary>
        /// The setup block runs at most once per form instance, because boolLoadFinished stays true
        /// for the form's lifetime even though the window is only hidden between uses.
        /// </summary>
        private void PaymentSearch_Load(object sender, System.EventArgs e)
        {
            // Activated runs before Load, so the first-run work is done once, here.
            if (boolLoadFinished != true)
            {
                // The flag is set before the setup calls, so a second Load raised during them
                // finds it already set and skips the block.
                boolLoadFinished = true;
                DeclareCommonParameters();
                CheckFormValues(this);
                // Resetting formOpen here means the Activated event that follows still sees a
                // closed form and runs LoadFileSettings.
                formOpen = false;
            }
        }

        /// <summary>
        /// Activated fires every time the window gains focus. The formOpen guard limits the
        /// settings reload to once per showing: switching to another window and back does nothing,
        /// while a hide through CloseForm followed by a new showing reloads.
        /// </summary>
        private void PaymentSearch_Activated(object sender, System.EventArgs e)
        {
            if (formOpen != true)
            {
                formOpen = true;
                // Runs on each new showing, so file settings changed while the dialog was hidden
                // take effect the next time it appears.
                LoadFileSettings();
                // The form is cleared the first time it is shown only, so a search can be refined.
                if (firstLoad != true)
                {
                    ClearForm();
                    // Set after ClearForm, so from the second showing onward the filters entered
                    // last time are kept.
                    firstLoad = true;
                }
            }
        }

        /// <summary>
        /// e.Cancel becomes true only for UserClosing; other close reasons, such as the application
        /// ending, let the form really close. CloseForm runs in both cases, so formOpen is reset
        /// either way.
        /// </summary>
        private void PaymentSearch_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Closing only hides the window, so Form1 can show it again.
            e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;
            CloseForm();
        }

        /// <summary>
        /// formOpen is cleared before the window is hidden, so the next Activated sees a new
        /// showing. Hiding keeps the instance and every value the user entered.
        /// </summary>
        public void CloseForm()
        {
            formOpen = false;
            this.Visible = false;
        }

        /// <summary>
        /// Hides the dialog without disposing it, so the filters stay as entered.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            CloseForm();
        }

        private void buttonClear_Click(object sender, System.EventArgs e)
        {
            ClearForm();
        }

        /// <summary>
        /// Puts every filter back to its neutral state. All Yes/No boxes end unchecked, all date
        /// ranges end at the current time and disabled, the currency box ends disabled, and every
        /// text field ends empty.
        /// </summary>
        private void ClearForm()
        {
            checkBoxAccountedYes.Checked = false;
            checkBoxAccountedNo.Checked = false;
            checkBoxVerifiedYes.Checked = false;
            checkBoxVerifiedNo.Checked = false;
            checkBoxTerminatedYes.Checked = false;
            checkBoxTerminatedNo.Checked = false;
            checkBoxBillReferenceYes.Checked = false;
            checkBoxBillReferenceNo.Checked = false;
            checkBoxImportedYes.Checked = false;
            checkBoxImportedNo.Checked = false;
            checkBoxDoNotAccountYes.Checked = false;
            checkBoxDoNotAccountNo.Checked = false;

            checkBoxDate.Checked = false;
            checkBoxCreated.Checked = false;
            checkBoxModified.Checked = false;
            // The From pickers are set before their To pickers. Each To value then gets a
            // DateTime.Now read later than its From value, so it is never below the MinDate set
            // from the From value.
            dateTimePickerDateFrom.Value = DateTime.Now;
            dateTimePickerDateTo.Value = DateTime.Now;
            dateTimePickerCreatedFrom.Value = DateTime.Now;
            dateTimePickerCreatedTo.Value = DateTime.Now;
            dateTimePickerModifiedFrom.Value = DateTime.Now;
            dateTimePickerModifiedTo.Value = DateTime.Now;
            // Each To picker's MinDate is set from its From picker here too, so the range rule
            // holds after a clear even without a ValueChanged event.
            dateTimePickerDateTo.MinDate = dateTimePickerDateFrom.Value;
            dateTimePickerCreatedTo.MinDate = dateTimePickerCreatedFrom.Value;
            dateTimePickerModifiedTo.MinDate = dateTimePickerModifiedFrom.Value;
            // Enabled is set directly because unchecking a box that was already unchecked raises
            // no CheckedChanged. Without these lines a picker could stay enabled after a clear.
            dateTimePickerDateFrom.Enabled = false;
            dateTimePickerDateTo.Enabled = false;
            dateTimePickerCreatedFrom.Enabled = false;
            dateTimePickerCreatedTo.Enabled = false;
            dateTimePickerModifiedFrom.Enabled = false;
            dateTimePickerModifiedTo.Enabled = false;

            checkBoxCurrency.Checked = false;
            // Disabled directly for the same reason as the date pickers.
            comboBoxCurrency.Enabled = false;

            textBoxAmountFrom.Text = "";
            textBoxAmountTo.Text = "";
            textBoxBill.Text = "";
            textBoxReference.Text = "";
            textBoxInfo.Text = "";
            textBoxComment.Text = "";
        }

        /// <summary>
        /// A shared Leave handler that replaces the text of whatever control raised it with
        /// ProperSqlString's result. The cast throws InvalidCastException if it is ever wired to a
        /// sender that is not a Control.
        /// </summary>
        private void controlBox_Leave(object sender, System.EventArgs e)
        {
            Control box = (Control)sender;
            box.Text = ProperSqlString(box.Text);
        }

        /// <summary>
        /// Reformats the lower amount through ConvertToPrice with no rounding to whole units and no
        /// currency, so only the two-decimal text remains. For example, "12,5" becomes 12.50 in the
        /// current culture's decimal sign, and text that is no number becomes zero.
        /// </summary>
        private void textBoxAmountFrom_Leave(object sender, System.EventArgs e)
        {
            // An empty amount means no limit and stays empty.
            if (textBoxAmountFrom.Text.Trim() != "")
            {
                textBoxAmountFrom.Text = ConvertToPrice(comboBoxCurrency.Text, textBoxAmountFrom.Text, false, false);
            }
        }

        /// <summary>
        /// Same rule as the lower amount. The two amounts are formatted on their own and are not
        /// compared with each other.
        /// </summary>
        private void textBoxAmountTo_Leave(object sender, System.EventArgs e)
        {
            if (textBoxAmountTo.Text.Trim() != "")
            {
                textBoxAmountTo.Text = ConvertToPrice(comboBoxCurrency.Text, textBoxAmountTo.Text, false, false);
            }
        }

        /// <summary>
        /// Only the enabled state follows the checkbox. The amount handlers read
        /// comboBoxCurrency.Text even while the box is disabled, but ConvertToPrice ignores it
        /// because they pass showCurrency as false.
        /// </summary>
        private void checkBoxCurrency_CheckedChanged(object sender, System.EventArgs e)
        {
            comboBoxCurrency.Enabled = checkBoxCurrency.Checked;
        }

        /// <summary>
        /// Both ends of the date range are switched together, so a range is either fully in use or
        /// fully off.
        /// </summary>
        private void checkBoxDate_CheckedChanged(object sender, System.EventArgs e)
        {
            dateTimePickerDateFrom.Enabled = checkBoxDate.Checked;
            dateTimePickerDateTo.Enabled = checkBoxDate.Checked;
        }

        /// <summary>
        /// If From is moved past the current To value, raising MinDate makes the picker lift To up
        /// to the new minimum. For example, with From moved to the 10th while To shows the 5th, To
        /// becomes the 10th.
        /// </summary>
        private void dateTimePickerDateFrom_ValueChanged(object sender, System.EventArgs e)
        {
            // The To date can't fall before the From date.
            dateTimePickerDateTo.MinDate = dateTimePickerDateFrom.Value;
        }

        /// <summary>
        /// Switches both ends of the created-date range together.
        /// </summary>
        private void checkBoxCreated_CheckedChanged(object sender, System.EventArgs e)
        {
            dateTimePickerCreatedFrom.Enabled = checkBoxCreated.Checked;
            dateTimePickerCreatedTo.Enabled = checkBoxCreated.Checked;
        }

        private void dateTimePickerCreatedFrom_ValueChanged(object sender, System.EventArgs e)
        {
            // The To date can't fall before the From date.
            dateTimePickerCreatedTo.MinDate = dateTimePickerCreatedFrom.Value;
        }

        /// <summary>
        /// Switches both ends of the last-changed range together.
        /// </summary>
        private void checkBoxModified_CheckedChanged(object sender, System.EventArgs e)
        {
            dateTimePickerModifiedFrom.Enabled = checkBoxModified.Checked;
            dateTimePickerModifiedTo.Enabled = checkBoxModified.Checked;
        }

        private void dateTimePickerModifiedFrom_ValueChanged(object sender, System.EventArgs e)
        {
            // The To date can't fall before the From date.
            dateTimePickerModifiedTo.MinDate = dateTimePickerModifiedFrom.Value;
        }

        /// <summary>
        /// Trace: the user checks No while Yes is checked. No's handler sees No focused and checked
        /// and unchecks Yes. Yes's handler then runs, finds Yes not focused, and does nothing, so
        /// there is no loop. The Space key also counts, because the box has focus then. Changes
        /// made in code, as in ClearForm, leave the partner alone.
        /// </summary>
        private void checkBoxAccountedYes_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only a click by the user clears the other box; both may stay unchecked.
            if (checkBoxAccountedYes.Focused == true && checkBoxAccountedYes.Checked == true)
            {
                checkBoxAccountedNo.Checked = false;
            }
        }

        /// <summary>
        /// Mirror of the Yes handler. Any new Yes/No pair needs both halves of this pattern, or
        /// checking one box leaves its partner checked.
        /// </summary>
        private void checkBoxAccountedNo_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only a click by the user clears the other box; both may stay unchecked.
            if (checkBoxAccountedNo.Focused == true && checkBoxAccountedNo.Checked == true)
            {
                checkBoxAccountedYes.Checked = false;
            }
        }

        /// <summary>
        /// Verified pair, with the same focus and partner rule as the Accounted pair.
        /// </summary>
        private void checkBoxVerifiedYes_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only a click by the user clears the other box; both may stay unchecked.
            if (checkBoxVerifiedYes.Focused == true && checkBoxVerifiedYes.Checked == true)
            {
                checkBoxVerifiedNo.Checked = false;
            }
        }

        private void checkBoxVerifiedNo_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only a click by the user clears the other box; both may stay unchecked.
            if (checkBoxVerifiedNo.Focused == true && checkBoxVerifiedNo.Checked == true)
            {
                checkBoxVerifiedYes.Checked = false;
            }
        }

        /// <summary>
        /// Terminated pair, with the same focus and partner rule.
        /// </summary>
        private void checkBoxTerminatedYes_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only a click by the user clears the other box; both may stay unchecked.
            if (checkBoxTerminatedYes.Focused == true && checkBoxTerminatedYes.Checked == true)
            {
                checkBoxTerminatedNo.Checked = false;
            }
        }

        private void checkBoxTerminatedNo_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only a click by the user clears the other box; both may stay unchecked.
            if (checkBoxTerminatedNo.Focused == true && checkBoxTerminatedNo.Checked == true)
            {
                checkBoxTerminatedYes.Checked = false;
            }
        }

        /// <summary>
        /// BillReference pair, with the same focus and partner rule.
        /// </summary>
        private void checkBoxBillReferenceYes_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only a click by the user clears the other box; both may stay unchecked.
            if (checkBoxBillReferenceYes.Focused == true && checkBoxBillReferenceYes.Checked == true)
            {
                checkBoxBillReferenceNo.Checked = false;
            }
        }

        private void checkBoxBillReferenceNo_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only a click by the user clears the other box; both may stay unchecked.
            if (checkBoxBillReferenceNo.Focused == true && checkBoxBillReferenceNo.Checked == true)
            {
                checkBoxBillReferenceYes.Checked = false;
            }
        }

        /// <summary>
        /// Imported pair, with the same focus and partner rule.
        /// </summary>
        private void checkBoxImportedYes_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only a click by the user clears the other box; both may stay unchecked.
            if (checkBoxImportedYes.Focused == true && checkBoxImportedYes.Checked == true)
            {
                checkBoxImportedNo.Checked = false;
            }
        }

        private void checkBoxImportedNo_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only a click by the user clears the other box; both may stay unchecked.
            if (checkBoxImportedNo.Focused == true && checkBoxImportedNo.Checked == true)
            {
                checkBoxImportedYes.Checked = false;
            }
        }

        /// <summary>
        /// DoNotAccount pair, with the same focus and partner rule.
        /// </summary>
        private void checkBoxDoNotAccountYes_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only a click by the user clears the other box; both may stay unchecked.
            if (checkBoxDoNotAccountYes.Focused == true && checkBoxDoNotAccountYes.Checked == true)
            {
                checkBoxDoNotAccountNo.Checked = false;
            }
        }

        private void checkBoxDoNotAccountNo_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only a click by the user clears the other box; both may stay unchecked.
            if (checkBoxDoNotAccountNo.Focused == true && checkBoxDoNotAccountNo.Checked == true)
            {
                checkBoxDoNotAccountYes.Checked = false;
            }
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // CurrentUICulture is read on each call, so a change to the thread's UI culture shows
            // up on the next call. The three Norwegian codes all map to "no"; for example, a
            // Nynorsk culture gives "nn" and so "no".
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
        /// The title of a message box for the given text: a question gets the question title,
        /// anything else the message title, in the selected language.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // A null message gets the message title. TrimEnd lets a question followed by spaces or
            // a line break still get the question title, so "Delete?\n" counts as a question.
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
            // A null text is treated as empty and gives "". Only the ASCII characters '0' to '9'
            // are kept, so digits from other scripts are dropped along with letters. For example,
            // "SE12-34 56" gives "123456".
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
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // Every comma and every point becomes the culture's decimal sign before parsing. Text
            // with both a thousands and a decimal sign, such as "1.234,50", then has two decimal
            // signs, fails to parse and becomes 0.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // AwayFromZero sends exact halves outward. With roundOff, "2,5" becomes 3 and "-2,5"
            // becomes -3; without it the value keeps two decimals.
            value = Math.Round(value, roundOff ? 0 : 2, MidpointRounding.AwayFromZero);
            // Always writes two decimals in the current culture with no thousands grouping, even
            // after rounding to whole units. For example, 1234567.5 becomes "1234567.50" in a
            // culture that uses a point.
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // The currency text is appended as given after a single space, even when it is
                // empty.
                text += " " + currency;
            }
            return text;
        }
    }
}
