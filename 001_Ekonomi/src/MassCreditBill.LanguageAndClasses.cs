/*
 * Sets the captions of the mass credit-invoice form from a language code, and declares nested
 * record classes, two enums and the form's disposal. Each record class has a constructor that
 * gives every field a non-null starting value (empty strings, zeros, false, or the defaults
 * shown). Most of them also have a Copy method that overwrites every field from another instance
 * of the same type, so a caller can refill an existing object in place instead of replacing the
 * reference. The enums give stored short values fixed meanings. Dispose runs three release steps
 * in a fixed order, with each later step in a finally so it still runs if an earlier step throws.
 */
namespace Ekonomi {

    public partial class MassCreditBill : System.Windows.Forms.Form {

        /// <summary>
        /// Picks one branch by exact, case-sensitive string equality, so "EN" or "en-US" does not
        /// match "en" and falls through to the final branch. Every branch assigns the same fourteen
        /// texts: thirteen control captions plus the window title in this.Text. A new control that
        /// needs a caption has to be added to all five branches, or it keeps its previous text in
        /// some languages. Every control field must already be non-null when this runs, or the
        /// first assignment throws. As with any WinForms control, call it on the thread that
        /// created the form.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage) {
            // English captions. The two note check boxes end with a trailing space, as they do in
            // every branch.
            if (selectedLanguage == "en") {
                this.groupBoxCreditBill.Text = "Credit invoice";
                this.labelDate.Text = "Date";
                this.checkBoxCreditBillFinalise.Text = "Check as finalised";
                this.groupBoxNote.Text = "Note";
                this.checkBoxBillNote.Text = "Add a note to the invoice ";
                this.checkBoxCreditBillNote.Text = "Add a note to the credit invoice ";
                this.checkBoxAmount.Text = "Credit the amount if the invoice is partly paid";
                this.checkBoxAmountOnly.Text = "Credit the amount for all invoices";
                this.labelDescription.Text = "Description";
                this.buttonOK.Text = "Credit";
                this.buttonCancel.Text = "Cancel";
                this.groupBoxBill.Text = "Invoice";
                this.checkBoxTerminateBill.Text = "Mark as canceled";
                this.Text = "Credit invoices";
            } else if (selectedLanguage == "no") {
                this.groupBoxCreditBill.Text = "Kredittfaktura";
                this.labelDate.Text = "Dato";
                this.checkBoxCreditBillFinalise.Text = "Endre til fullført";
                this.groupBoxNote.Text = "Notat";
                this.checkBoxBillNote.Text = "Legg til notat til Faktura ";
                this.checkBoxCreditBillNote.Text = "Legg til notat til Kreditttfaktura ";
                this.checkBoxAmount.Text = "Kreditere beløpet om fakturaen er delvis betalt";
                this.checkBoxAmountOnly.Text = "Kreditere beløpet for alle fakuraer";
                this.labelDescription.Text = "Beskrivelse";
                this.buttonOK.Text = "Kreditere";
                this.buttonCancel.Text = "Avbryt";
                this.groupBoxBill.Text = "Faktura";
                this.checkBoxTerminateBill.Text = "Merk som avlyst";
                this.Text = "Kredittere fakturaer";
            } else if (selectedLanguage == "de") {
                this.groupBoxCreditBill.Text = "Kreditfaktura";
                this.labelDate.Text = "Dato";
                this.checkBoxCreditBillFinalise.Text = "Ændre til afsluttet";
                this.groupBoxNote.Text = "Note";
                this.checkBoxBillNote.Text = "Tilføj note til Faktura ";
                this.checkBoxCreditBillNote.Text = "Tilføj note til Kreditfaktura ";
                this.checkBoxAmount.Text = "Kreditere beløbet om fakturaen er delvist betalt";
                this.checkBoxAmountOnly.Text = "Kreditere beløbet for alle fakuraer";
                this.labelDescription.Text = "Beskrivelse";
                this.buttonOK.Text = "Kreditere";
                this.buttonCancel.Text = "Afbryd";
                this.groupBoxBill.Text = "Faktura";
                this.checkBoxTerminateBill.Text = "Markér som annuleret";
                this.Text = "Kreditere fakturaer";
            } else if (selectedLanguage == "fi") {
                this.groupBoxCreditBill.Text = "Luottolaskutus";
                this.labelDate.Text = "Päivä";
                this.checkBoxCreditBillFinalise.Text = "Tarkista viimeisteltynä";
                this.groupBoxNote.Text = "Huomautus";
                this.checkBoxBillNote.Text = "Lisää merkintä laskuun ";
                this.checkBoxCreditBillNote.Text = "Lisää merkintä luottolaskulle ";
                this.checkBoxAmount.Text = "Hyvitys belopp om fakturan är delvis betald";
                this.checkBoxAmountOnly.Text = "Hyvitys belopp för alla fakturor";
                this.labelDescription.Text = "Beskrivning";
                this.buttonOK.Text = "Hyvitys";
                this.buttonCancel.Text = "Peruuttaa";
                this.groupBoxBill.Text = "Lasku";
                this.checkBoxTerminateBill.Text = "Markera som makulerad";
                this.Text = "Hyvitys fakturor";
            } else {
                this.groupBoxCreditBill.Text = "Kreditfaktura";
                this.labelDate.Text = "Datum";
                this.checkBoxCreditBillFinalise.Text = "Markera som slutförd";
                this.groupBoxNote.Text = "Notering";
                this.checkBoxBillNote.Text = "Lägg till notering till Faktura ";
                this.checkBoxCreditBillNote.Text = "Lägg till notering till Kreditfaktura ";
                this.checkBoxAmount.Text = "Kreditera belopp om fakturan är delvis betald";
                this.checkBoxAmountOnly.Text = "Kreditera belopp för alla fakturor";
                this.labelDescription.Text = "Beskrivning";
                this.buttonOK.Text = "Kreditera";
                this.buttonCancel.Text = "Avbryt";
                this.groupBoxBill.Text = "Faktura";
                this.checkBoxTerminateBill.Text = "Markera som makulerad";
                this.Text = "Kreditera fakturor";
            }
        }

        /// <summary>
        /// Pairs a Name with a ShowName, both starting as empty strings. Unlike most classes here
        /// it has no Copy method, so refilling an instance means assigning both fields by hand.
        /// </summary>
        private class MainDatabaseTables {
            public string Name;
            public string ShowName;

            public MainDatabaseTables() {
                this.Name = "";
                this.ShowName = "";
            }
        }

        /// <summary>
        /// Holds a named pair of double values, X and Y, which both start at 0.
        /// </summary>
        private class DocumentSize {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize() {
                this.X = 0;
                this.Y = 0;
                this.Name = "";
            }

            /// <summary>
            /// Overwrites all three fields from copy. A null copy throws a NullReferenceException
            /// on the first read. Strings are immutable, so sharing the Name reference cannot let
            /// later edits on one object show through in the other.
            /// </summary>
            public void Copy(DocumentSize copy) {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds a name and password, five short-valued areas (Administrator, Customer, Product,
        /// Order, Bill) and three bool flags. All numbers start at 0 and all flags at false.
        /// </summary>
        private class Users {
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

            public Users() {
                this.Name = "";
                this.Password = "";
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
            /// Copies all ten fields. The assignment order differs from the declaration order,
            /// which has no effect because each field is set independently. A new field must be
            /// added here as well, or Copy silently leaves it at its old value.
            /// </summary>
            public void Copy(Users copy) {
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
        /// Holds a user's identity, a password, an Admin flag and a PasswordCriteria number, then
        /// per-area permissions as UserAccess levels. Every area has Read, SaveNew, SaveChanges and
        /// Delete levels. Only six areas also have a MaxSearchResults int: Customer, Order, Bill,
        /// Payment, Document and Offer. Verification, Company, Ticket and Template have none.
        /// </summary>
        private class Users2 {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;

            /// <summary>
            /// Each UserAccess field holds one of None, Limited or Full. Because None is 0, it is
            /// also what an unassigned UserAccess field would read as.
            /// </summary>
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// Starts at 1 in the constructor, not 0.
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
            /// General feature flags, all false after construction.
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

            /// <summary>
            /// One bool per logged operation kind, all false after construction.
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
            /// Sets every access level to UserAccess.None, every flag to false, PasswordCriteria to
            /// 0, and each of the six search limits to 1. A freshly constructed user therefore has
            /// no access and no flags set.
            /// </summary>
            public Users2() {
                this.UserName = "";
                this.FullName = "";
                this.Password = "";
                this.Admin = false;
                this.PasswordCriteria = 0;

                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                // This 1 repeats for OrderMaxSearchResults, BillMaxSearchResults,
                // PaymentMaxSearchResults, DocumentMaxSearchResults and OfferMaxSearchResults
                // below.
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
            /// Copies every field, grouped as in the declarations. A field added to the class needs
            /// a line both here and in the constructor, otherwise copies keep the target's old
            /// value for it. A null copy throws on the first read.
            /// </summary>
            public void Copy(Users2 copy) {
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
        /// Holds a Name with a short Days count that starts at 0.
        /// </summary>
        private class Terms {
            public short Days;
            public string Name;

            public Terms() {
                this.Days = 0;
                this.Name = "";
            }

            /// <summary>
            /// Overwrites both fields from copy. A null argument throws.
            /// </summary>
            public void Copy(Terms copy) {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds a Name with an Abbreviation, both starting empty.
        /// </summary>
        private class Units {
            public string Name;
            public string Abbreviation;

            public Units() {
                this.Name = "";
                this.Abbreviation = "";
            }
            public void Copy(Units copy) {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// The only nested record class here declared public, so it is visible outside
        /// MassCreditBill, unlike the private ones. Its constructor does not start everything at
        /// zero, false or empty: several fields get non-trivial defaults.
        /// </summary>
        public class Currencies {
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

            public Currencies() {
                this.International = "";
                this.Name = "";
                this.Abbreviation = "";
                // Non-zero defaults: Suffix true, Decimals 2, Round 1, StringDivider a single
                // space, and UseAbbreviation true. International, Name and Abbreviation start
                // empty. Ignore and Redebit start at 0, and the other flags at false.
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
            /// Copies all fifteen fields, including Default and the rounding settings. Copying into
            /// an existing instance therefore replaces its defaults entirely.
            /// </summary>
            public void Copy(Currencies copy) {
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
        /// Holds a Name with a float Percentage that starts at 0.
        /// </summary>
        private class Vats {
            public string Name;
            public float Percentage;

            public Vats() {
                this.Name = "";
                this.Percentage = 0;
            }
            /// <summary>
            /// Overwrites both fields. A null argument throws.
            /// </summary>
            public void Copy(Vats copy) {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Holds only a Name, starting empty.
        /// </summary>
        private class PriceGroup {
            public string Name;

            public PriceGroup() {
                this.Name = "";
            }
            public void Copy(PriceGroup copy) {
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds the settings of one named connection entry: a file name, a data source,
        /// credentials and a set of flags.
        /// </summary>
        private class DatabaseConnections {
            public string Name;
            public string FileName;
            public string DataSource;
            public bool WindowsAuthentication;
            public string Username;
            public string Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// Four of the five flags start true: WindowsAuthentication, IntegratedSecurity,
            /// UserInstance and UseUserForSQLAuth. ConnectTimeOut starts at 30, and the strings
            /// start empty.
            /// </summary>
            public DatabaseConnections() {
                this.Name = "";
                this.FileName = "";
                this.DataSource = "";
                this.WindowsAuthentication = true;
                this.Username = "";
                this.Password = "";
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, Password included. A null argument throws.
            /// </summary>
            public void Copy(DatabaseConnections copy) {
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
        /// Holds a Name with a Currency string, both starting empty. Currency is a plain string,
        /// not a Currencies object.
        /// </summary>
        private class Countries {
            public string Name;
            public string Currency;

            public Countries() {
                this.Name = "";
                this.Currency = "";
            }
            public void Copy(Countries copy) {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Holds a named backup entry with a Folder, short Frequency, Message and DatabaseNumber
        /// values, and four bool flags. All start at zero, false or empty.
        /// </summary>
        private class Backups {
            public string Name;
            public string Folder;
            public short Frequency;
            public bool Overwrite;
            public short Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public short DatabaseNumber;

            public Backups() {
                this.Name = "";
                this.Folder = "";
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }
            /// <summary>
            /// Copies all nine fields. A null argument throws.
            /// </summary>
            public void Copy(Backups copy) {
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
        /// Holds only a Name, starting empty.
        /// </summary>
        private class Titles {
            public string Name;

            public Titles() {
                this.Name = "";
            }
            public void Copy(Titles copy) {
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds only a float Percent, starting at 0.
        /// </summary>
        private class StandardDiscounts {
            public float Percent;

            public StandardDiscounts() {
                this.Percent = 0;
            }
            public void Copy(StandardDiscounts copy) {
                Percent = copy.Percent;
            }
        }


        /// <summary>
        /// Each member has an explicit short value from 0 to 10. A stored number therefore keeps
        /// its meaning even if the members are reordered or new ones are inserted. Multi variants
        /// follow their single counterparts, and the last two pair Select with export or print.
        /// </summary>
        private enum SqlTransactionType : short {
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
            SelectAndPrint = 10,
        }

        /// <summary>
        /// The values 0, 1 and 2 are explicit. None is 0, so default(UserAccess) and any zeroed
        /// storage read as None.
        /// </summary>
        public enum UserAccess : short {
            None = 0,
            Limited = 1,
            Full = 2,
        }

        /// <summary>
        /// When disposing is true, three steps run in nested try/finally blocks: ReleaseComponents,
        /// then base.Dispose, then timerWait.Dispose. An exception in an earlier step still lets
        /// the later ones run, and the first exception still propagates afterwards.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                // ReleaseComponents runs before the base Form disposes its own resources.
                try {
                    this.ReleaseComponents();
                } finally {
                    // Nested in the first finally, so the base form is disposed even if
                    // ReleaseComponents throws.
                    try {
                        base.Dispose(disposing);
                    } finally {
                        // The innermost finally, so the timer is disposed even when base.Dispose
                        // throws. It is disposed last.
                        this.timerWait.Dispose();
                    }
                }
            } else {
                // The finalizer path (disposing false) skips ReleaseComponents and the timer, and
                // only passes the call to the base class.
                base.Dispose(disposing);
            }
        }
    }
}
