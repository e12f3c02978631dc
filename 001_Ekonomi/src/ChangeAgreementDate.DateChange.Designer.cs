using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Threading;
using BarcodeLib;
using static System.DateTime;
using System.Globalization;
//  ReSharper disable RedundantAssignment LocalizableElement ExceptionNotDocumented UnusedVariable AssignNullToNotNullAttribute RedundantBoolCompare EmptyGeneralCatchClause ExceptionNotDocumentedOptional ImplicitlyCapturedClosure CoVariantArrayConversion ArgumentsStyleNamedExpression UnusedMethodReturnValue.Local
// ReSharper disable UnusedParameter.Local IdentifierTypo SpecifyACultureInStringConversionExplicitly LoopCanBeConvertedToQuery RedundantIfElseBlock JoinDeclarationAndInitializer PotentiallyConfusingSymbol

namespace Ekonomi
{
    public partial class ChangeAgreementDate : Form
    {
        private void EnsureFullRightsForAdmin()
        {
            // Only the Admin flag is checked; a non-admin user keeps the rights already set.
            if (loggedInUser.Admin == true)
            {
                // Every area gets UserAccess.Full and every search limit 32766. BackupRemote,
                // ChangePassword and the Log flags are not touched here.
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                loggedInUser.CustomerMaxSearchResults = 32766;

                loggedInUser.TemplateRead = UserAccess.Full;
                loggedInUser.TemplateSaveNew = UserAccess.Full;
                loggedInUser.TemplateSaveChanges = UserAccess.Full;
                loggedInUser.TemplateDelete = UserAccess.Full;

                loggedInUser.OrderRead = UserAccess.Full;
                loggedInUser.OrderSaveNew = UserAccess.Full;
                loggedInUser.OrderSaveChanges = UserAccess.Full;
                loggedInUser.OrderDelete = UserAccess.Full;
                loggedInUser.OrderMaxSearchResults = 32766;

                loggedInUser.BillRead = UserAccess.Full;
                loggedInUser.BillSaveNew = UserAccess.Full;
                loggedInUser.BillSaveChanges = UserAccess.Full;
                loggedInUser.BillDelete = UserAccess.Full;
                loggedInUser.BillMaxSearchResults = 32766;

                loggedInUser.PaymentRead = UserAccess.Full;
                loggedInUser.PaymentSaveNew = UserAccess.Full;
                loggedInUser.PaymentSaveChanges = UserAccess.Full;
                loggedInUser.PaymentDelete = UserAccess.Full;
                loggedInUser.PaymentMaxSearchResults = 32766;

                loggedInUser.VerificationRead = UserAccess.Full;
                loggedInUser.VerificationSaveNew = UserAccess.Full;
                loggedInUser.VerificationSaveChanges = UserAccess.Full;
                loggedInUser.VerificationDelete = UserAccess.Full;

                loggedInUser.CompanyRead = UserAccess.Full;
                loggedInUser.CompanySaveNew = UserAccess.Full;
                loggedInUser.CompanySaveChanges = UserAccess.Full;
                loggedInUser.CompanyDelete = UserAccess.Full;

                loggedInUser.TicketRead = UserAccess.Full;
                loggedInUser.TicketSaveNew = UserAccess.Full;
                loggedInUser.TicketSaveChanges = UserAccess.Full;
                loggedInUser.TicketDelete = UserAccess.Full;

                loggedInUser.DocumentRead = UserAccess.Full;
                loggedInUser.DocumentSaveNew = UserAccess.Full;
                loggedInUser.DocumentSaveChanges = UserAccess.Full;
                loggedInUser.DocumentDelete = UserAccess.Full;
                loggedInUser.DocumentMaxSearchResults = 32766;

                loggedInUser.OfferRead = UserAccess.Full;
                loggedInUser.OfferSaveNew = UserAccess.Full;
                loggedInUser.OfferSaveChanges = UserAccess.Full;
                loggedInUser.OfferDelete = UserAccess.Full;
                loggedInUser.OfferMaxSearchResults = 32766;

                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
            else
            {
                return;
            }
        }

        // Form events
        private void ChangeAgreementDate_Load(object sender, EventArgs e)
        {
            // boolLoadFinished is set at the start of LoadAtFirstRun, so the setup runs once per
            // instance even though the form is hidden and shown again.
            if (!boolLoadFinished)
                LoadAtFirstRun();
        }

        private void LoadAtFirstRun()
        {
            boolLoadFinished = true;
            valueChanged = false;
            // Stays the current time until OK stores the picked date.
            newAgreementStartDate = DateTime.Now;
            formOpen = false;

            DeclareCommonParameters();
            // Returns false on a missing or unreadable file, and the form then keeps its designer
            // position.
            LoadForm();
            ResizeFormOnce(this);
            CheckFormValues(this);
        }

        private void ChangeAgreementDate_Activated(object sender, System.EventArgs e)
        {
            // Activated fires on every focus gain; formOpen limits the reset to the first
            // activation after each show.
            if (formOpen != true)
            {
                formOpen = true;
                valueChanged = false;
                // Setting the picker raises ValueChanged when the date differs, and that enables
                // OK. OK is disabled only afterwards, so this order must be kept for the dialog to
                // open with OK off.
                dateTimePickerDate.Value = dateAgreementStart;
                // Set explicitly because ValueChanged does not fire when the picker already holds
                // this date.
                textBoxOrderAgreementStart.Text = Convert.ToDateTime(dateTimePickerDate.Value).ToShortDateString();
                RecalculateOrderAgreementDates();
                buttonOK.Enabled = false;
            }
        }

        private void ChangeAgreementDate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user's close is cancelled and the form only hidden, so the same instance, with
            // valueChanged and newAgreementStartDate, survives to be read and shown again.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        private void CloseForm()
        {
            SaveForm();
            // Clearing formOpen lets the next activation after a new Show reload the start date.
            formOpen = false;
            this.Visible = false;
        }

        private void dateTimePickerDate_ValueChanged(object sender, EventArgs e)
        {
            textBoxOrderAgreementStart.Text = dateTimePickerDate.Value.ToShortDateString();
            // Any change of the picker enables OK, including the one made by Activated, which
            // disables it again right after.
            OrderAgreementTextBoxChanged();
            RecalculateOrderAgreementDates();
        }

        private void RecalculateOrderAgreementDates()
        {
            try
            {
                DateTime dateEnd;

                // Parsed with the current culture, the same one ToShortDateString used to fill the
                // box. A parse failure, or AddMonths leaving the DateTime range, is swallowed and
                // the end date keeps its previous text.
                DateTime dateStart = Convert.ToDateTime(textBoxOrderAgreementStart.Text);
                // AddMonths clamps to the last day of the target month: 31 Jan 2024 plus 1 month
                // gives 29 Feb 2024, and plus 13 gives 28 Feb 2025.
                dateEnd = dateStart.AddMonths(intLength);
                textBoxOrderAgreementEnd.Text = dateEnd.ToShortDateString();
            }
            catch (Exception ex)
            {
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            valueChanged = true;
            // The only place the picked date is stored; Cancel and the window close leave the
            // earlier newAgreementStartDate.
            newAgreementStartDate = dateTimePickerDate.Value;
            CloseForm();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            valueChanged = false;
            CloseForm();
        }

        private void OrderAgreementTextBoxChanged()
        {
            buttonOK.Enabled = true;
        }

        private bool SaveForm()
        {
            int intSaveAttempts = 0;
            FileStream fileOut = null;

            // A failed attempt is retried up to maxSaveAttempts times, sleeping
            // timeBetweenSaveLoad after each failure; false is returned once all of them fail.
            while (intSaveAttempts < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so each save replaces the whole
                    // record. If this constructor throws on the first attempt, fileOut is still
                    // null and the Close in the catch throws, which the empty catch swallows.
                    fileOut = new FileStream(formDirectory + "ChangeAgrDate.frm", FileMode.Create);
                    BinaryWriter binaryFormSettings = new BinaryWriter(fileOut);
                    // LoadForm reads these three strings back in this order; changing the order or
                    // adding a value here means changing LoadForm the same way.
                    binaryFormSettings.Write("ChangeAgrDate"); // Form identification in the form settings file
                    binaryFormSettings.Write(Location.X.ToString());
                    binaryFormSettings.Write(Location.Y.ToString());
                    fileOut.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileOut.Close();
                        // ReSharper disable once EmptyGeneralCatchClause
                    }
                    catch (Exception)
                    {
                    }

                    Thread.Sleep(timeBetweenSaveLoad);
                }

                ++intSaveAttempts;
            }

            // Closes the stream left from the last failed attempt; when no attempt got the file
            // open, fileOut is null and the exception is swallowed.
            try
            {
                fileOut.Close();
                // ReSharper disable once EmptyGeneralCatchClause
            }
            catch (Exception)
            {
            }

            return false;
        }

        private bool LoadForm()
        {
            int intLoadAttempts = 0;
            FileStream fileIn = null;

            // Same retry pattern as SaveForm, bounded by maxLoadAttempts.
            while (intLoadAttempts < maxLoadAttempts)
            {
                try
                {
                    fileIn = new FileStream(formDirectory + "ChangeAgrDate.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryFormSettings = new BinaryReader(fileIn);
                    binaryFormSettings.ReadString();
                    // The first string is the identification and is skipped without being checked.
                    // Coordinates are parsed with Convert.ToInt16, so a non-number or a value
                    // outside -32768..32767 throws and is retried like an I/O failure.
                    this.Location = new Point(Convert.ToInt16(binaryFormSettings.ReadString()), Convert.ToInt16(binaryFormSettings.ReadString()));
                    fileIn.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileIn.Close();
                        // ReSharper disable once EmptyGeneralCatchClause
                    }
                    catch (Exception)
                    {
                    }

                    // A missing file means no position was ever saved, so it returns at once and
                    // the designer location stays. Other errors, including a missing directory, go
                    // on to the next attempt.
                    if (ex is FileNotFoundException)
                        return false;
                    Thread.Sleep(timeBetweenSaveLoad);
                }

                ++intLoadAttempts;
            }

            return false;
        }

        public void SetSelectedLanguage(string selectedLanguage)
        {
            // Codes are compared exactly and case-sensitively; "EN", null or any other code gets
            // the texts of the final else branch.
            if (selectedLanguage == "en")
            {
                this.buttonCancel.Text = "Cancel";
                this.buttonOK.Text = "OK";
                this.labelOrderAgreementPeriodEnd.Text = "-";
                this.labelPeriod.Text = "Contract period";
                this.labelDate.Text = "Contract start";
                this.Text = "Change period";
            }
            else if (selectedLanguage == "no")
            {
                this.buttonCancel.Text = "Avbryt";
                this.buttonOK.Text = "OK";
                this.labelOrderAgreementPeriodEnd.Text = "-";
                this.labelPeriod.Text = "Avtalsperiode";
                this.labelDate.Text = "Avtal startdato";
                this.Text = "Endre periode";
            }
            else if (selectedLanguage == "de")
            {
                this.buttonCancel.Text = "Afbryd";
                this.buttonOK.Text = "OK";
                this.labelOrderAgreementPeriodEnd.Text = "-";
                this.labelPeriod.Text = "Aftalsperiode";
                this.labelDate.Text = "Aftal startdato";
                this.Text = "Ændre periode";
            }
            else
            {
                this.buttonCancel.Text = "Avbryt";
                this.buttonOK.Text = "OK";
                this.labelOrderAgreementPeriodEnd.Text = "-";
                this.labelPeriod.Text = "Avtalsperiod";
                this.labelDate.Text = "Avtal startdatum";
                this.Text = "Ändra avtalsperiod";
            }
        }

        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            //Constructors
            //------------
            public MainDatabaseTables()
            {
                string selectString = "";

                this.Name = selectString;
                this.ShowName = selectString;
            }
        }

        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            //Constructors
            //------------
            public DocumentSize()
            {
                X = 0;
                Y = 0;
                Name = "";
            }

            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        // The users table is intentionally not seeded with any data.
        // The user should create a username and password the first time Skapa Faktura + is up and running.
        // Once there is a record in the table, access to Settings and Users form are reserved to Administrator ("A")
        private class Users
        {
            public string Name;
            public string Password;
            public short Administrator; //Properties: 0=no access, 1=full access
            public short Customer; //Properties: 0=no access, 1=search, 2=full change
            public short Product; //Properties: 0=no access, 1=search, 2=full change
            public short Order; //Properties:  0=no access, 1=search, 2=full change
            public short Bill; //Properties:  0=no access, 1=search, 2=full change
            public bool Print; //Properties: false=no access, true=check print
            public bool Settings; //Properties: false=no access, true=full access
            public bool Backup; //Properties: false=no access, true=full access

            //Constructors
            //------------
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

            public void Copy(Users copy)
            {
                // Copies all ten fields one by one; a new field must be added here and in the
                // constructor.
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

        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria; //Properties: 0=none, 1=a-zA-Z or 0-9, 2=a-zA-Z and 0-9

            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;

            //Page Security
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

            public bool Print; //Properties: false=no access, true= access
            public bool Settings; //Properties: false=no access, true= access
            public bool Backup; //Properties: false=no access, true= access
            public bool BackupRemote;
            public bool PrintTemplate;
            public bool MassUpdate;
            public bool Export;
            public bool Email;
            public bool ChangePassword; //Properties: false=no access, true= access

            public bool LogSelect; //Properties: false=no access, true=full access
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

            //Constructors
            //------------
            public Users2()
            {
                const string empty = "";

                // Defaults grant nothing: every area None, every flag false and each search limit
                // 1. EnsureFullRightsForAdmin raises these for administrators.
                this.UserName = empty;
                this.FullName = empty;
                this.Password = empty;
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

            public void Copy(Users2 copy)
            {
                // Field-by-field copy; a field added to Users2 must be added here, in the
                // constructor, and in EnsureFullRightsForAdmin if administrators should get it.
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

        private class Terms
        {
            public short Days;
            public string Name;

            //Constructors
            //------------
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

        private class Units
        {
            public string Name;
            public string Abbreviation;

            //Constructors
            //------------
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

            // Constructors
            public Currencies()
            {
                const string empty = "";

                this.International = empty;
                this.Name = empty;
                this.Abbreviation = empty;
                this.Suffix = true; //Initial examples are Norwegian
                this.Decimals = 2; //Initial examples are Norwegian
                this.Default = false;
                this.Round = 1.00;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0.00;
                this.Redebit = 0.00;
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

        private class Vats
        {
            public string Name;
            public float Percentage;

            // Constructors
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

        private class PriceGroup
        {
            public string Name;

            // Constructors
            public PriceGroup()
            {
                this.Name = "";
            }

            public void Copy(PriceGroup copy)
            {
                this.Name = copy.Name;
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
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            // Constructors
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

        // ReSharper disable once UnusedMember.Local
        private class Countries
        {
            public string Name;
            public string Currency;

            //Constructors
            //------------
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

        private class Backups
        {
            public string Name;
            public string Folder;
            public short Frequency;
            //Properties:  0 = no auto, 1 = each load, 2 = hour, 3 = day, 4 = week, 5 = month, 6 = year, 7 = weekdays (Mon-Fri)
            public bool Overwrite;
            public short Message;
            //Properties:  0 = no message, 1 = message if fail, 2 = message always

            public bool Database;
            public bool Settings;
            public bool Users;
            public short DatabaseNumber;

            //Constructors
            //------------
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

        private class Titles
        {
            public string Name;

            //Constructors
            //------------
            public Titles()
            {
                string empty = "";
                this.Name = empty;
            }

            public void Copy(Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        private class StandardDiscounts
        {
            public float Percent;

            //Constructors
            //------------
            public StandardDiscounts()
            {
                Percent = 0;
            }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        //The next section is a special list of classes for sendind and receiving strings over the server
        //-----------------------------------------------------------------------------------------------
        /// <summary>   String stream. </summary>

        public class StreamString
        {
            /// <summary>   The this stream. </summary>
            public Stream ioStream;

            /// <summary>   The this stream encoding. </summary>
            public UnicodeEncoding streamEncoding;

            /// <summary>   Initializes a new instance of the <see cref="StreamString" /> class. </summary>
            ///
            /// <param name="ioStream"> The input/output stream. </param>

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                // The parameterless UnicodeEncoding is little-endian and GetBytes adds no byte
                // order mark, so the other end must frame and decode strings the same way.
                streamEncoding = new UnicodeEncoding();
            }

            /// <summary>   Reads a string. </summary>
            ///
            /// <returns>   The input received as a string. </returns>

            public string ReadString()
            {
                int len;
                // The length arrives as a two-byte big-endian prefix, high byte first; bytes 0x01
                // 0x2C give 1 * 256 + 44 = 300. At end of stream ReadByte returns -1, which makes
                // the length negative, and creating the buffer then throws.
                len = ioStream.ReadByte() * 256;
                len = ioStream.ReadByte() + len;
                var inBuffer = new byte[len];
                int offset = 0, read;
                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }

                // The prefix counts bytes, not characters; UnicodeEncoding uses two bytes per
                // UTF-16 code unit, so "Hi" arrives as 4 bytes.
                return streamEncoding.GetString(inBuffer);
            }

            /// <summary>   Writes a string. </summary>
            ///
            /// <param name="outString">    The outgoing string. </param>
            ///
            /// <returns>   The length of the string transmitted. </returns>

            public int WriteString(string outString)
            {
                int len;
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                len = outBuffer.Length;
                // The two-byte prefix cannot hold more than 65535, so a longer encoding is cut to
                // that many bytes and the rest is not sent.
                len = len <= ushort.MaxValue ? len : ushort.MaxValue;
                // High byte first, to match ReadString; 300 is sent as 1 (300 / 256) and 44 (the
                // cast keeps only 300 mod 256).
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)len);
                ioStream.Write(outBuffer, 0, len);
                ioStream.Flush();

                // This counts the full encoded length plus the two prefix bytes, so for a capped
                // string it is larger than what went out: 70000 encoded bytes return 70002 while
                // 65537 are written.
                return outBuffer.Length + 2;
            }
        }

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
            SelectAndPrint = 10,
        }

        //Properties:  0, 1 or 2 for: No, Limited or Full
        public enum UserAccess : short
        {
            /// <summary>
            /// Values rise with the level of access, so numeric comparisons follow None &lt;
            /// Limited &lt; Full.
            /// </summary>
            None = 0,
            Limited = 1,
            Full = 2,
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The nested finally blocks make base.Dispose and timerWait.Dispose run even if an
                // earlier step throws.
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
                        timerWait.Dispose();
                    }
                }
            }
            else
            {
                // On the finalizer path only the base class is called, and managed members such as
                // timerWait are not touched.
                base.Dispose(false);
            }
        }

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

        private MainDatabaseTables[] mainDatabaseTable;
        private Users2 loggedInUser;
        public string selectedLanguage;
        public string mainDirectory = @"C:\Stockinfo\EconExact\";
        public string strStandard_Message;
        public string strStandard_YourReference;
        public string strStandard_Verification;
        public string strStandard_Ticket;
        public string strStandard_TemplateService;
        public string strStandard_TemplateFee;
        public string strStandard_TemplateAgreement;
        public string strStandard_TableNote;
        public string strStandard_QuestionMessage;
        public string strStandard_Payment;
        public string strStandard_OurReference;
        public string strStandard_OrderService;
        public string strStandard_OrderFee;
        public string strStandard_OrderAgreement;
        public string strStandard_Offer;
        public string strStandard_OCRfile;
        public string strStandard_DocumentCustomer;
        public string strStandard_DocumentCancel;
        public string strStandard_DocumentAgreement;
        public string strStandard_Customer;
        public string strStandard_CreditBill;
        public string strStandard_Company;
        public string strStandard_BillRemind;
        public string strStandard_Bill;
        public string strDecimal;
        private DatabaseConnections databaseConnection2;
        public string strStandard_Yes;
        public string strStandard_UnknownFormat;
        public string strStandard_Tickets;
        public string strStandard_ThatMatchesCriteria;
        public string strStandard_TextDocument;
        public string strStandard_Terminated;
        public string strStandard_Template;
        public string strStandard_StoredFileDirectory;
        public string strStandard_StoredFileDatabase;
        public string strStandard_StockTransaction;
        public string strStandard_SearchString;
        public string strStandard_Search;
        public string strStandard_PrintedFile;
        public string strStandard_PrimaryConnection;
        public string strStandard_OrgNr;
        public string strStandard_Order;
        public string strStandard_Offers;
        public string strStandard_Note;
        public string strStandard_None;
        public string strStandard_No;
        public string strStandard_NewName;
        public string strStandard_Files;
        public string strStandard_ErrorMessage;
        public string strStandard_EmailTemplate;
        public string strStandard_Email;
        public string strStandard_DocumentsCustomer;
        public string strStandard_DocumentsCancel;
        public string strStandard_DocumentsAgreement;
        public string strStandard_Documents;
        public string strStandard_Document;
        public string strStandard_CustomerNumber;
        public string strStandard_CustomerName;
        public string strStandard_Custom;
        public string strStandard_CreditBills;
        public string strStandard_CreatedFiles;
        public string strStandard_CouldNotFindAny;
        public string strStandard_CancelConfirm;
        public string strStandard_Bills;
        public string strStandard_BillReminds;
        public string strStandard_All;
        public int timeBetweenSaveLoad;
        private short minimumOcrNumber = 11;
        private System.Windows.Forms.Label labelOrderAgreementPeriodEnd;
        private bool formOpen;
        public Color colorChangedText;
        public bool useAdvancedFileSettings;
        private System.Windows.Forms.TextBox textBoxOrderAgreementStart;
        private short ocrOrganisationNumberOrder = 2;
        private short ocrCustomerNumberOrder = 1;
        private short ocrBillNumberOrder = 2;
        public int maxSaveAttempts;
        public string formDirectory;
        private string fillOcrNumber = "Left";
        public string fileNameFileUsers;
        private DateTime thisProgramVersionDate;
        private short serverTimeOutTcp;
        public string serverDirectory;
        private short serverAttemptsTcp;
        public int maxLoadAttempts;
        public string fileNameFileSettings;
        public bool boolLoadFinished = false;
        public string binDirectory;
        public double autoScaleRatioY = 0;
        public double autoScaleRatioX = 0;
        public string webDirectory;
        public string userDefinedServerKey;
        public System.Windows.Forms.ToolTip toolTipListView;
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
        private string thisProgramVersion;
        public string thisProgramName;
        private System.Windows.Forms.TextBox textBoxOrderAgreementEnd;
        public string templateDirectory;
        public string tempDirectory;
        public string strHistorySqlQuery;
        public string sqlOrderResults;
        private int serverTimeOutTcpIncrement;
        public string serverPipe;
        public string serverKey;
        public string saveFilePathTextDocument;
        public string saveFilePathOffer;
        public string saveFilePathDocumentCustomer;
        public string saveFilePathDocumentCancel;
        public string saveFilePathDocumentAgreement;
        public string saveFilePathCreditBill;
        public string saveFilePathBillRemind;
        public string saveFilePathBill;
        public string saveFileNameTextDocument;
        public string saveFileNameOffer;
        public string saveFileNameDocumentCustomer;
        public string saveFileNameDocumentCancel;
        public string saveFileNameDocumentAgreement;
        public string saveFileNameCreditBill;
        public string saveFileNameBillRemind;
        public string saveFileNameBill;
        public string resourcesDirectory;
        private bool releaseVersion;
        public string pdfUserPassword;
        public string pdfTitle;
        public string pdfSubject;
        public string pdfOwnerPassword;
        public string pdfKeywords;
        public string pdfAuthor;
        private bool ocrUse = false;
        public string noteFileFolder;
        private short maximumOcrNumber = 11;
        public int maxConnectionAttempt;
        public string localUserName;
        public string localMachineName;
        public string localIpAddress;
        public string exeDirectory;
        public string emailUsername;
        public string emailSmptServer;
        public string emailPort;
        public string emailPickupDirectoryLocation;
        public string emailPassword;
        public string emailFileName;
        public string databaseDirectory;
        public string customerFileFolder;
        public string currentUserPassword;
        public string currentUserName;
        public int currentTcpPort;
        public string currentTcpIPAdress;
        public string currentServer;
        public string currentConnectionName;
        public CultureInfo cultureSql;
        public string cultureName;
        public int connectionAttempt;
        public Color colorSavedText;
        public Color colorInvalidText;
        public bool boolTcpClient;
        public bool boolLocalServer;
        public string backupDirectory;
    /// <summary>
    /// Pins the form at its current size plus the extra scaling margins, so the user can no longer
    /// resize it. The order matters: WinForms clamps Size to MinimumSize and MaximumSize, so
    /// MaximumSize is raised first to let the form grow, Size is set next, and MinimumSize is set
    /// last to lock it. With MinimumSize set first, a smaller target would be held back by the old
    /// minimum. Each step has its own try block, so a failure in one step does not stop the others.
    /// A failed step can leave the form resizable or at its old size.
    /// </summary>
    private void ResizeFormOnce(System.Windows.Forms.Form form) {
      System.Drawing.Size tempSize=form.Size;
      // Convert.ToInt32 rounds halves to the nearest even number, so an extra of 2.5 adds 2 and
      // 3.5 adds 4. For example, a 440x309 form with extras 10.6 and 4.4 becomes 451x313. With
      // both extras at their default of 0, the form is locked at its present size.
      System.Drawing.Size rightSize=new System.Drawing.Size(tempSize.Width+System.Convert.ToInt32(autoScaleExtraX), tempSize.Height+System.Convert.ToInt32(autoScaleExtraY));
      try {
        form.MaximumSize=rightSize;
      } catch (System.Exception) {}
      try {
        form.Size=rightSize;
      } catch (System.Exception) {}
      try {
        form.MinimumSize=rightSize;
      } catch (System.Exception) {}
    }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		private void DisposeComponents()
		{
			// The null check is needed because InitializeComponent never creates components, so
			// without it this call would throw.
			if (components != null) {
				components.Dispose();
			}
		}

        private System.ComponentModel.Container components;
        public double autoScaleExtraY = 0;
        public double autoScaleExtraX = 0;

        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.DateTimePicker dateTimePickerDate;
        private System.Windows.Forms.Label labelPeriod;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Set by the main window before it shows the form: the agreement's start date and its
        /// length in months.
        /// </summary>
        public DateTime dateAgreementStart = DateTime.Now;
        public int intLength;
        /// <summary>
        /// Read by the main window after the form closes: whether OK was clicked, and the new
        /// start date.
        /// </summary>
        public bool valueChanged;
        public DateTime newAgreementStartDate;
        public short showToolTipListView;
        public short licenseType;

        /// <summary>
        /// Creates the form's controls; everything else waits for the first Load.
        /// </summary>
        public ChangeAgreementDate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The new start date, the agreement period it gives, and OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDate = new System.Windows.Forms.Label();
            this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.labelPeriod = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementStart = new System.Windows.Forms.TextBox();
            this.labelOrderAgreementPeriodEnd = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementEnd = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelDate.Location = new System.Drawing.Point(12, 15);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerDate.Location = new System.Drawing.Point(118, 12);
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            this.dateTimePickerDate.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerDate.ValueChanged += new System.EventHandler(this.dateTimePickerDate_ValueChanged);
            this.labelPeriod.Location = new System.Drawing.Point(12, 43);
            this.labelPeriod.Name = "labelPeriod";
            this.labelPeriod.Size = new System.Drawing.Size(100, 20);
            this.textBoxOrderAgreementStart.Location = new System.Drawing.Point(118, 40);
            this.textBoxOrderAgreementStart.Name = "textBoxOrderAgreementStart";
            this.textBoxOrderAgreementStart.ReadOnly = true;
            this.textBoxOrderAgreementStart.Size = new System.Drawing.Size(80, 20);
            this.labelOrderAgreementPeriodEnd.Location = new System.Drawing.Point(202, 43);
            this.labelOrderAgreementPeriodEnd.Name = "labelOrderAgreementPeriodEnd";
            this.labelOrderAgreementPeriodEnd.Size = new System.Drawing.Size(12, 20);
            this.textBoxOrderAgreementEnd.Location = new System.Drawing.Point(218, 40);
            this.textBoxOrderAgreementEnd.Name = "textBoxOrderAgreementEnd";
            this.textBoxOrderAgreementEnd.ReadOnly = true;
            this.textBoxOrderAgreementEnd.Size = new System.Drawing.Size(80, 20);
            this.buttonOK.Location = new System.Drawing.Point(142, 72);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new System.Drawing.Point(223, 72);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.ClientSize = new System.Drawing.Size(310, 107);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.labelDate, this.dateTimePickerDate, this.labelPeriod, this.textBoxOrderAgreementStart, this.labelOrderAgreementPeriodEnd, this.textBoxOrderAgreementEnd, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeAgreementDate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.ChangeAgreementDate_Load);
            this.Activated += new System.EventHandler(this.ChangeAgreementDate_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChangeAgreementDate_FormClosing);
            this.SetSelectedLanguage("");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
