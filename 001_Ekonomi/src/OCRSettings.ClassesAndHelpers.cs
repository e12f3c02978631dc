/*
 * Sets the texts of the OCR profile form in one of five languages, disposes the form, and holds
 * the small record classes, enums and helpers that the form's settings code shares. The three Load
 * methods read the current user, server and connection from files. When a read fails for any
 * reason other than a missing file, they retry up to five times, half a second apart, and log a
 * failure after the last try. LoadUserSettings and GetDatabaseFromServer then look names up in the
 * server's users file at the path GetUsersFileName picks. Values read from files pass through
 * DeCryptString and DeCryptBool, which must mirror how the values were written. StreamString
 * frames UTF-16 text with a two-byte length so that a writer and a reader on one stream stay in
 * step.
 */
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using System.Management;
using System.Text;
using System.DirectoryServices;
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace Ekonomi
{
    public partial class OCRSettings : Form
    {
        /// <summary>
        /// Sets the caption of each listed control and of the form for the language code. "en",
        /// "no", "de" and "fi" each pick their own branch, and anything else, including "" and
        /// null, falls to the Swedish texts. Each branch assigns the same controls, so a control
        /// given a text in one branch needs one in all five, or it keeps the previous language's
        /// text after a switch. The argument is not stored: NoConnectionToServerMessage reads the
        /// selectedLanguage field, which this method leaves as it is.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                labelLengthMax.Text = "The maximum total length";
                checkBoxOrganisationNumber.Text = "Include org. number";
                labelFill.Text = "Complete with digits";
                labelLengthMin.Text = "The minimum total length";
                checkBoxBillNumber.Text = "Include invoice number";
                checkBoxCustomerNumber.Text = "Include customer number";
                columnHeader1.Text = "Name";
                labelName.Text = "Name";
                checkBoxCheckLength.Text = "Length check digit";
                checkBoxCheckModulus.Text = "Check digit";
                labelModulus.Text = "Calculation";
                groupBoxProfile.Text = "OCR profile";
                checkBoxOrganisationNumberLength.Text = "Specific length";
                checkBoxBillNumberLength.Text = "Specific length";
                checkBoxCustomerNumberLength.Text = "Specific length";
                labelStart.Text = "Begins with";
                checkBoxFillRandom.Text = "Complete with generatet number";
                labelFillPosition.Text = "Fill out position";
                groupBoxCurrency.Text = "Currency";
                buttonCurrencyRemove.Text = "Remove Selected";
                buttonCurrency.Text = "Add";
                groupBoxCompany.Text = "Company";
                buttonCompanyRemove.Text = "Remove Selected";
                buttonCompany.Text = "Add";
                buttonClose.Text = "Close";
                buttonNew.Text = "New";
                buttonDelete.Text = "Delete";
                this.Text = "OCR profile";
            }
            else if (selectedLanguage == "no")
            {
                labelLengthMax.Text = "Den maksimale totale lengden";
                checkBoxOrganisationNumber.Text = "Inkludere org. nummer";
                labelFill.Text = "Fyll ut med følgende tall";
                labelLengthMin.Text = "Den minimale totale lengden";
                checkBoxBillNumber.Text = "Inkludere fakturanummer";
                checkBoxCustomerNumber.Text = "Inkludere kundenummer";
                columnHeader1.Text = "Navn";
                labelName.Text = "Navn";
                checkBoxCheckLength.Text = "Lengdekontrollsiffer";
                checkBoxCheckModulus.Text = "Kontrollsiffer";
                labelModulus.Text = "Beregning";
                groupBoxProfile.Text = "OCR profil";
                checkBoxOrganisationNumberLength.Text = "Spesifikk lengde";
                checkBoxBillNumberLength.Text = "Spesifikk lengde";
                checkBoxCustomerNumberLength.Text = "Spesifikk lengde";
                labelStart.Text = "Begynner med";
                checkBoxFillRandom.Text = "Fyll ut med generert nummer";
                labelFillPosition.Text = "Fyll ut posisjon";
                groupBoxCurrency.Text = "Valuta";
                buttonCurrencyRemove.Text = "Fjern Valgte";
                buttonCurrency.Text = "Legg til";
                groupBoxCompany.Text = "Bedrift";
                buttonCompanyRemove.Text = "Fjern Valgte";
                buttonCompany.Text = "Legg til";
                buttonClose.Text = "Lukk";
                buttonNew.Text = "Ny";
                buttonDelete.Text = "Slett";
                this.Text = "OCR profil";
            }
            else if (selectedLanguage == "de")
            {
                labelLengthMax.Text = "Den maksimale samlede længde";
                checkBoxOrganisationNumber.Text = "Inkludere org. nummer";
                labelFill.Text = "Udfyld med følgende tal";
                labelLengthMin.Text = "Den minimale samlede længde";
                checkBoxBillNumber.Text = "Inkludere fakturanummer";
                checkBoxCustomerNumber.Text = "Inkludere kundenummer";
                columnHeader1.Text = "Navn";
                labelName.Text = "Navn";
                checkBoxCheckLength.Text = "Længdekontrolciffer";
                checkBoxCheckModulus.Text = "Kontrolciffer";
                labelModulus.Text = "Beregning";
                groupBoxProfile.Text = "OCR profil";
                checkBoxOrganisationNumberLength.Text = "Specifik længde";
                checkBoxBillNumberLength.Text = "Specifik længde";
                checkBoxCustomerNumberLength.Text = "Specifik længde";
                labelStart.Text = "Begynder med";
                checkBoxFillRandom.Text = "Udfyld med genereret nummer";
                labelFillPosition.Text = "Udfyld position";
                groupBoxCurrency.Text = "Valuta";
                buttonCurrencyRemove.Text = "Fjern Markerede";
                buttonCurrency.Text = "Tilføj";
                groupBoxCompany.Text = "Selskab";
                buttonCompanyRemove.Text = "Fjern Markerede";
                buttonCompany.Text = "Tilføj";
                buttonClose.Text = "Lukk";
                buttonNew.Text = "Ny";
                buttonDelete.Text = "Slet";
                this.Text = "OCR profil";
            }
            else if (selectedLanguage == "fi")
            {
                labelLengthMax.Text = "Högsta totala längd";
                checkBoxOrganisationNumber.Text = "Inkludera org. nummer";
                labelFill.Text = "Fyll ut med följande siffror";
                labelLengthMin.Text = "Minsta totala längd";
                checkBoxBillNumber.Text = "Inkludera fakturanummer";
                checkBoxCustomerNumber.Text = "Inkludera kundnummer";
                columnHeader1.Text = "Nimi";
                labelName.Text = "Nimi";
                checkBoxCheckLength.Text = "Längdkontrollsiffra";
                checkBoxCheckModulus.Text = "Kontrollsiffra";
                labelModulus.Text = "Beräkning";
                groupBoxProfile.Text = "OCR profil";
                checkBoxOrganisationNumberLength.Text = "Specifik längd";
                checkBoxBillNumberLength.Text = "Specifik längd";
                checkBoxCustomerNumberLength.Text = "Specifik längd";
                labelStart.Text = "Börja med";
                checkBoxFillRandom.Text = "Fyll ut med genererat nummer";
                labelFillPosition.Text = "Fyll ut position";
                groupBoxCurrency.Text = "Valuutta";
                buttonCurrencyRemove.Text = "Poista Valitut";
                buttonCurrency.Text = "Lisätä";
                groupBoxCompany.Text = "Företag";
                buttonCompanyRemove.Text = "Poista Valitut";
                buttonCompany.Text = "Lisätä";
                buttonClose.Text = "Kiinni";
                buttonNew.Text = "Uusi";
                buttonDelete.Text = "Poistaa";
                this.Text = "OCR profil";
            }
            else
            {
                labelLengthMax.Text = "Högsta totala längd";
                checkBoxOrganisationNumber.Text = "Inkludera org. nummer";
                labelFill.Text = "Fyll ut med följande siffror";
                labelLengthMin.Text = "Minsta totala längd";
                checkBoxBillNumber.Text = "Inkludera fakturanummer";
                checkBoxCustomerNumber.Text = "Inkludera kundnummer";
                columnHeader1.Text = "Namn";
                labelName.Text = "Namn";
                checkBoxCheckLength.Text = "Längdkontrollsiffra";
                checkBoxCheckModulus.Text = "Kontrollsiffra";
                labelModulus.Text = "Beräkning";
                groupBoxProfile.Text = "OCR profil";
                checkBoxOrganisationNumberLength.Text = "Specifik längd";
                checkBoxBillNumberLength.Text = "Specifik längd";
                checkBoxCustomerNumberLength.Text = "Specifik längd";
                labelStart.Text = "Börja med";
                checkBoxFillRandom.Text = "Fyll ut med genererat nummer";
                labelFillPosition.Text = "Fyll ut position";
                groupBoxCurrency.Text = "Valuta";
                buttonCurrencyRemove.Text = "Ta Bort Markerad";
                buttonCurrency.Text = "Lägg Till";
                groupBoxCompany.Text = "Företag";
                buttonCompanyRemove.Text = "Ta Bort Markerad";
                buttonCompany.Text = "Lägg Till";
                buttonClose.Text = "Stäng";
                buttonNew.Text = "Ny";
                buttonDelete.Text = "Ta Bort";
                this.Text = "OCR profil";
            }
        }

        /// <summary>
        /// Releases resources in a fixed order when disposing: the designer's components, then the
        /// base form, then the wait timer. The nested finally blocks make each later step run even
        /// if an earlier one throws, and the return inside try still passes through them. On the
        /// finalizer path (disposing false) only the base class is called, since managed objects
        /// are not to be touched there.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeManagedResources();
                    return;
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
            base.Dispose(false);
        }


        /// <summary>
        /// Pairs a table Name with a ShowName, both starting as "".
        /// </summary>
        private class MainDatabaseTables
        {
            public MainDatabaseTables()
            {
                string stringEmpty = "";
                this.Name = stringEmpty;
                this.ShowName = stringEmpty;
            }

            public string Name;
            public string ShowName;
        }

        /// <summary>
        /// A named document size with X and Y as doubles starting at 0.
        /// </summary>
        private class DocumentSize
        {
            public DocumentSize()
            {
                this.X = 0;
                this.Y = 0;
                this.Name = "";
            }

            /// <summary>
            /// Copy overwrites every field from the argument, so the target stays a separate
            /// object. As with every Copy method here, a null argument throws
            /// NullReferenceException on the first field read.
            /// </summary>
            public void Copy(OCRSettings.DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }

            public double X;
            public double Y;
            public string Name;
        }

        /// <summary>
        /// User rights as short levels for customers, products, orders and bills, plus three
        /// boolean flags. Everything starts at 0 or false, so a new instance grants nothing until
        /// it is assigned.
        /// </summary>
        private class Users
        {
            public Users()
            {
                string stringEmpty = "";
                this.Name = stringEmpty;
                this.Password = stringEmpty;
                Administrator = 0;
                Customer = 0;
                Product = 0;
                Order = 0;
                Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }

            public void Copy(OCRSettings.Users copy)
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
        }

        /// <summary>
        /// User rights per area as UserAccess levels, all None by default, with a search result cap
        /// of 1 for the areas that have one; LoadUserSettings fills one of these from the users
        /// file. A field added to this class needs a line in the constructor, in Copy and, if it is
        /// stored, in the reading order of LoadUserSettings.
        /// </summary>
        private class Users2
        {
            public Users2()
            {
                string stringEmpty = "";
                this.UserName = stringEmpty;
                this.FullName = stringEmpty;
                this.Password = stringEmpty;
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = OCRSettings.UserAccess.None;
                this.CustomerSaveNew = OCRSettings.UserAccess.None;
                this.CustomerSaveChanges = OCRSettings.UserAccess.None;
                this.CustomerDelete = OCRSettings.UserAccess.None;
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = OCRSettings.UserAccess.None;
                this.TemplateSaveNew = OCRSettings.UserAccess.None;
                this.TemplateSaveChanges = OCRSettings.UserAccess.None;
                this.TemplateDelete = OCRSettings.UserAccess.None;
                this.OrderRead = OCRSettings.UserAccess.None;
                this.OrderSaveNew = OCRSettings.UserAccess.None;
                this.OrderSaveChanges = OCRSettings.UserAccess.None;
                this.OrderDelete = OCRSettings.UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = OCRSettings.UserAccess.None;
                this.BillSaveNew = OCRSettings.UserAccess.None;
                this.BillSaveChanges = OCRSettings.UserAccess.None;
                this.BillDelete = OCRSettings.UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = OCRSettings.UserAccess.None;
                this.PaymentSaveNew = OCRSettings.UserAccess.None;
                this.PaymentSaveChanges = OCRSettings.UserAccess.None;
                this.PaymentDelete = OCRSettings.UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = OCRSettings.UserAccess.None;
                this.VerificationSaveNew = OCRSettings.UserAccess.None;
                this.VerificationSaveChanges = OCRSettings.UserAccess.None;
                this.VerificationDelete = OCRSettings.UserAccess.None;
                this.CompanyRead = OCRSettings.UserAccess.None;
                this.CompanySaveNew = OCRSettings.UserAccess.None;
                this.CompanySaveChanges = OCRSettings.UserAccess.None;
                this.CompanyDelete = OCRSettings.UserAccess.None;
                this.TicketRead = OCRSettings.UserAccess.None;
                this.TicketSaveNew = OCRSettings.UserAccess.None;
                this.TicketSaveChanges = OCRSettings.UserAccess.None;
                this.TicketDelete = OCRSettings.UserAccess.None;
                this.DocumentRead = OCRSettings.UserAccess.None;
                this.DocumentSaveNew = OCRSettings.UserAccess.None;
                this.DocumentSaveChanges = OCRSettings.UserAccess.None;
                this.DocumentDelete = OCRSettings.UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = OCRSettings.UserAccess.None;
                this.OfferSaveNew = OCRSettings.UserAccess.None;
                this.OfferSaveChanges = OCRSettings.UserAccess.None;
                this.OfferDelete = OCRSettings.UserAccess.None;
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

            public void Copy(OCRSettings.Users2 copy)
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

            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            public OCRSettings.UserAccess CustomerRead;
            public OCRSettings.UserAccess CustomerSaveNew;
            public OCRSettings.UserAccess CustomerSaveChanges;
            public OCRSettings.UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            public OCRSettings.UserAccess TemplateRead;
            public OCRSettings.UserAccess TemplateSaveNew;
            public OCRSettings.UserAccess TemplateSaveChanges;
            public OCRSettings.UserAccess TemplateDelete;
            public OCRSettings.UserAccess OrderRead;
            public OCRSettings.UserAccess OrderSaveNew;
            public OCRSettings.UserAccess OrderSaveChanges;
            public OCRSettings.UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            public OCRSettings.UserAccess BillRead;
            public OCRSettings.UserAccess BillSaveNew;
            public OCRSettings.UserAccess BillSaveChanges;
            public OCRSettings.UserAccess BillDelete;
            public int BillMaxSearchResults;
            public OCRSettings.UserAccess PaymentRead;
            public OCRSettings.UserAccess PaymentSaveNew;
            public OCRSettings.UserAccess PaymentSaveChanges;
            public OCRSettings.UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            public OCRSettings.UserAccess VerificationRead;
            public OCRSettings.UserAccess VerificationSaveNew;
            public OCRSettings.UserAccess VerificationSaveChanges;
            public OCRSettings.UserAccess VerificationDelete;
            public OCRSettings.UserAccess CompanyRead;
            public OCRSettings.UserAccess CompanySaveNew;
            public OCRSettings.UserAccess CompanySaveChanges;
            public OCRSettings.UserAccess CompanyDelete;
            public OCRSettings.UserAccess TicketRead;
            public OCRSettings.UserAccess TicketSaveNew;
            public OCRSettings.UserAccess TicketSaveChanges;
            public OCRSettings.UserAccess TicketDelete;
            public OCRSettings.UserAccess DocumentRead;
            public OCRSettings.UserAccess DocumentSaveNew;
            public OCRSettings.UserAccess DocumentSaveChanges;
            public OCRSettings.UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            public OCRSettings.UserAccess OfferRead;
            public OCRSettings.UserAccess OfferSaveNew;
            public OCRSettings.UserAccess OfferSaveChanges;
            public OCRSettings.UserAccess OfferDelete;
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
        }

        /// <summary>
        /// Payment terms: a name and a number of days, "" and 0 by default.
        /// </summary>
        private class Terms
        {
            public Terms()
            {
                this.Days = 0;
                this.Name = "";
            }

            public void Copy(OCRSettings.Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }

            public short Days;
            public string Name;
        }

        /// <summary>
        /// A unit's name and abbreviation, both "" by default.
        /// </summary>
        private class Units
        {
            public Units()
            {
                string stringEmpty = "";
                this.Name = stringEmpty;
                this.Abbreviation = stringEmpty;
            }

            public void Copy(OCRSettings.Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }

            public string Name;
            public string Abbreviation;
        }

        /// <summary>
        /// Currency settings, public unlike the other records. Suffix and UseAbbreviation start
        /// true, Decimals at 2, Round at 1 and StringDivider at a single space; the remaining flags
        /// and amounts start false or 0.
        /// </summary>
        public class Currencies
        {
            public Currencies()
            {
                string stringEmpty = "";
                this.International = stringEmpty;
                this.Name = stringEmpty;
                this.Abbreviation = stringEmpty;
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

            public void Copy(OCRSettings.Currencies copy)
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
        }
        /// <summary>
        /// A VAT entry: a name and a float percentage, 0 by default.
        /// </summary>
        private class Vats
        {
            public Vats()
            {
                this.Name = "";
                this.Percentage = 0f;
            }

            public void Copy(OCRSettings.Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }

            public string Name;
            public float Percentage;
        }

        /// <summary>
        /// A price group that holds only its name.
        /// </summary>
        private class PriceGroup
        {
            public PriceGroup()
            {
                this.Name = "";
            }

            public void Copy(OCRSettings.PriceGroup copy)
            {
                this.Name = copy.Name;
            }

            public string Name;
        }

        /// <summary>
        /// Settings for one SQL Server connection, read by ConnectToDatabase. The defaults are
        /// Windows authentication, integrated security, a user instance and a 30 second connect
        /// time-out. Username and Password reach the connection string only when
        /// WindowsAuthentication is false.
        /// </summary>
        private class DatabaseConnections
        {
            public DatabaseConnections()
            {
                string stringEmpty = "";
                this.Name = stringEmpty;
                this.FileName = stringEmpty;
                this.DataSource = stringEmpty;
                this.WindowsAuthentication = true;
                this.Username = stringEmpty;
                this.Password = stringEmpty;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            public void Copy(OCRSettings.DatabaseConnections copy)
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
        }

        /// <summary>
        /// A country name and its currency as text.
        /// </summary>
        private class Countries
        {
            public Countries()
            {
                string stringEmpty = "";
                this.Name = stringEmpty;
                this.Currency = stringEmpty;
            }

            public void Copy(OCRSettings.Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }

            public string Name;
            public string Currency;
        }

        /// <summary>
        /// Backup settings: name, folder, frequency, overwrite and message values, the Database,
        /// Settings and Users flags and a database number, all starting empty, 0 or false.
        /// </summary>
        private class Backups
        {
            public Backups()
            {
                string stringEmpty = "";
                this.Name = stringEmpty;
                this.Folder = stringEmpty;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }

            public void Copy(OCRSettings.Backups copy)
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
        /// A title entry that holds only a name.
        /// </summary>
        private class Titles
        {
            public Titles()
            {
                this.Name = "";
            }

            public void Copy(OCRSettings.Titles copy)
            {
                this.Name = copy.Name;
            }

            public string Name;
        }
        /// <summary>
        /// A standard discount as a float percent, 0 by default.
        /// </summary>
        private class StandardDiscounts
        {
            public StandardDiscounts()
            {
                this.Percent = 0f;
            }

            public void Copy(OCRSettings.StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }

            public float Percent;
        }
        /// <summary>
        /// Reads and writes strings on a stream as a two-byte big-endian byte count followed by the
        /// UTF-16 little-endian bytes of the text. Both ends must use this framing for the counts
        /// to line up.
        /// </summary>
        public class StreamString
        {
            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                // UnicodeEncoding defaults to little-endian, and GetBytes adds no byte order mark,
                // so the count covers only the text.
                this.streamEncoding = new UnicodeEncoding();
            }

            public string ReadString()
            {
                int num;
                // The high byte comes first: the bytes 0x01 and 0x2C give 1 * 256 + 44 = 300
                // bytes, which is 150 UTF-16 characters.
                num = this.ioStream.ReadByte() * 256;
                num = this.ioStream.ReadByte() + num;
                var array = new byte[num];
                int offset = 0, read;
                // Read may return fewer bytes than asked for, so the loop keeps reading until the
                // count is met. If the stream ends first, the rest of the array stays zero and
                // decodes as NUL characters.
                while (offset < num && (read = this.ioStream.Read(array, offset, num - offset)) > 0)
                {
                    offset += read;
                }
                return this.streamEncoding.GetString(array);
            }

            public int WriteString(string outString)
            {
                int num;
                var bytes = this.streamEncoding.GetBytes(outString);
                num = bytes.Length;


                int num2;
                // The two-byte prefix holds at most 65535, so longer text is cut to that many
                // bytes and the reader gets only that part.
                if (num <= 65535)
                {
                    num2 = num;
                }
                else
                {
                    num2 = 65535;
                }
                num = num2;
                // Writes the count high byte first to match ReadString: 6 bytes gives 0x00 then
                // 0x06. The cast to byte keeps the low eight bits.
                this.ioStream.WriteByte((byte)(num / 256));
                this.ioStream.WriteByte((byte)num);
                this.ioStream.Write(bytes, 0, num);
                // Flushing pushes the whole frame out at once so that a buffered stream does not
                // hold it back.
                this.ioStream.Flush();
                // The result is the full encoded length plus the two prefix bytes, taken before
                // the cap: "AB" encodes to 4 bytes and returns 6.
                return bytes.Length + 2;
            }

            public Stream ioStream;

            public UnicodeEncoding streamEncoding;
        }
        /// <summary>
        /// Kinds of SQL operation as short values, from None = 0 to SelectAndPrint = 10.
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
        /// A user's access level to an area, with the underlying values 0, 1 and 2;
        /// LoadUserSettings reads such numbers from the users file through ConvertToUserAccess.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // The booleans become "True" or "False" through concatenation, which SqlClient
            // accepts. With the defaults the string ends in Integrated Security=True;Connect
            // Timeout=30;User Instance=True.
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // Credentials are added only for SQL authentication. A connection filled in by
            // GetDatabaseFromServer keeps the default true for WindowsAuthentication and so gets
            // none.
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            // The cast unboxes the value, and anything but a DateTime throws InvalidCastException.
            // The invariant culture fixes the Gregorian calendar and the ':' time separator, which
            // a local culture could change.
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            // Only the date part is written; the time of day is dropped.
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // TrimEnd lets "Save?  " count as a question. Null, or text not ending in '?', gets
            // the plain message title.
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            // A null or empty value, or "1", reads as false, while "TRUE" and "true" both read as
            // true.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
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
            // Both ',' and '.' are replaced by the culture's decimal sign, so "12,5" and "12.5"
            // read alike. Text holding both, such as "1,234.5", ends up with two decimal signs and
            // falls back to 0, as null and "" do.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // Halves round away from zero: 7.125 with two decimals gives 7.13, and 7.5 with
            // roundOff gives 8, shown as "8.00" or "8,00" depending on the culture.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            // Two decimals are written here whatever the currency's own Decimals setting holds.
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // The currency text follows after a single space, as in "8.00 EUR".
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
                // Only ASCII 0 to 9 pass, so "A-12 3" gives "123" and digits from other scripts
                // are dropped.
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
                // Bokmål, Nynorsk and the plain Norwegian code all share the "no" texts.
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            // A time-out of 20 over 4 attempts gives 5. With zero or fewer attempts the whole
            // time-out is used instead of dividing by zero.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            // serverDirectory is joined without a separator, so it must end with one. An empty
            // fileNameFileUsers falls back to Users.bin even when advanced file settings are on.
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // The name is encoded the way the file stores it before the lookup, so the comparison
            // is made on stored forms.
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            databaseConnection2 = new DatabaseConnections();
            // The values come in a fixed order: name, file, data source, integrated security, user
            // instance, time-out. WindowsAuthentication, Username and Password are not read and
            // keep their defaults, so ConnectToDatabase builds this connection without
            // credentials.
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            // A time-out that is not a number, or is outside the short range, throws here instead
            // of returning false.
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
            return true;
        }

        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            // i is shared by the next lambda and by the direct values[i++] reads, so every read
            // moves one position along the stored row. Inserting or reordering a line shifts every
            // field after it.
            int i = 0;
            Func<string> next = () => DeCryptString(values[i++]);
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            // Admin sits at the fifth position and is read as a bool, not as a number.
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
            user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
            // Only customers, orders, bills and payments carry a search cap in the row. Templates,
            // verifications, companies and tickets go straight from one area's delete right to the
            // next area's read right.
            user.CustomerMaxSearchResults = Convert.ToInt32(next());
            user.TemplateRead = access(); user.TemplateSaveNew = access(); user.TemplateSaveChanges = access(); user.TemplateDelete = access();
            user.OrderRead = access(); user.OrderSaveNew = access(); user.OrderSaveChanges = access(); user.OrderDelete = access();
            user.OrderMaxSearchResults = Convert.ToInt32(next());
            user.BillRead = access(); user.BillSaveNew = access(); user.BillSaveChanges = access(); user.BillDelete = access();
            user.BillMaxSearchResults = Convert.ToInt32(next());
            user.PaymentRead = access(); user.PaymentSaveNew = access(); user.PaymentSaveChanges = access(); user.PaymentDelete = access();
            user.PaymentMaxSearchResults = Convert.ToInt32(next());
            user.VerificationRead = access(); user.VerificationSaveNew = access(); user.VerificationSaveChanges = access(); user.VerificationDelete = access();
            user.CompanyRead = access(); user.CompanySaveNew = access(); user.CompanySaveChanges = access(); user.CompanyDelete = access();
            user.TicketRead = access(); user.TicketSaveNew = access(); user.TicketSaveChanges = access(); user.TicketDelete = access();
            // The row ends with the Print, Settings and Backup flags. The document and offer
            // rights and the remaining flags are not read and keep the constructor's None, 1 and
            // false values.
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }

        /// <summary>
        /// Shows the no-connection text in the language held by the selectedLanguage field, with an
        /// Information icon and an OK button. Every text ends in '.', so GetMessageTitle gives the
        /// plain message title rather than the question title.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string message;
            if (selectedLanguage == "en")
            {
                message = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no")
            {
                message = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de")
            {
                message = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                message = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                message = "Det går inte att ansluta till servern.";
            }
            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Reads the current user's name and password from UI.tmp in the temp directory. A missing
        /// file returns false at once, without logging. Any other failure, such as the file being
        /// locked by another process, is retried up to five times with 500 ms pauses; after the
        /// fifth failure an error is logged and false is returned.
        /// </summary>
        private Boolean LoadCurrentUser()
        {
            // ProcessStart runs once before the loop, while ProcessStop runs in the finally of
            // every attempt, including the one that returns.
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    // BinaryReader.ReadString expects length-prefixed strings, so the file must
                    // have been written with BinaryWriter.Write(string) calls; the same holds for
                    // SI.bin and CI.tmp.
                    using (fileStream = new FileStream(tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        // The name is read before the password, so the file must hold them in that
                        // order.
                        this.currentUserName = DeCryptString(br.ReadString());
                        this.currentUserPassword = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // If the FileStream constructor itself threw, fileStream is still null,
                        // and the NullReferenceException from Close is swallowed by the empty
                        // catch.
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    // Retrying will not make a missing file appear, so the loop ends at once; the
                    // finally still calls ProcessStop.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    // The pause also follows the fifth failure, so a full run of failures takes at
                    // least 2.5 seconds.
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            // Reached only after five failed attempts, none of which was a missing file.
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The user could not be loaded", "");
            return false;
        }
        /// <summary>
        /// Loads the server settings from SI.bin in the server directory into the form's fields, in
        /// this order: local-server flag, server name, time-out, server key, TCP flag, TCP address,
        /// port, TCP time-out and TCP attempts. Failures follow LoadCurrentUser's retry pattern,
        /// except that every caught exception is logged first. A read that fails five times
        /// therefore leaves six log entries.
        /// </summary>
        private Boolean LoadCurrentServer()
        {
            // License type 11 skips the file: local server on, a time-out of 20, a fixed key and
            // TCP off. currentServer and the TCP address, port and time-outs keep whatever they
            // held, and the TCP increment is not recalculated.
            if (licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }

            ProcessStart();

            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        this.boolLocalServer = DeCryptBool(br.ReadString());

                        // MUST ensure that only the correct serial number can use the local server
                        if (licenseType == 11)
                        {
                            this.boolLocalServer = true;
                        }

                        this.currentServer = DeCryptString(br.ReadString());
                        // A field that is not a number throws FormatException and the attempt is
                        // retried. Fields assigned before the failing one keep their new values
                        // even if loading ends up returning false.
                        this.serverTimeOut = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.userDefinedServerKey = DeCryptString(br.ReadString());
                        
                        this.boolTcpClient = DeCryptBool(br.ReadString());
                        this.currentTcpIPAdress = DeCryptString(br.ReadString());
                        this.currentTcpPort = Convert.ToInt32(DeCryptString(br.ReadString()));
                        this.serverTimeOutTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.serverAttemptsTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        fileStream.Close();
                    }
                    // Derives the per-attempt TCP increment from the two values just read, so it
                    // must come after them.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception ex)
                {
                    // Logged before the missing-file check, so a missing file produces one log
                    // entry and then returns false.
                    System.DateTime ErrorDateAndTime = System.DateTime.Now;
                    SaveErrorLogEntry(ErrorDateAndTime, ex.Message, "");

                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The server information could not be loaded", "");
            return false;
        }
        /// <summary>
        /// Reads the current connection's name from CI.tmp in the temp directory. It uses the same
        /// five attempts, 500 ms pauses and immediate false on a missing file as LoadCurrentUser.
        /// Errors are not logged per attempt; a single entry is written after the fifth failure.
        /// </summary>
        private Boolean LoadCurrentConnection()
        {
            //Sets the mouse cursor to whait mode
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        this.currentConnectionName = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Creates the form's controls and the wait timer that Dispose disposes; everything else
        /// waits for the first Load.
        /// </summary>
        public OCRSettings()
        {
            InitializeComponent();
            // The timer is created without a container, so components.Dispose does not reach it
            // and Dispose disposes it on its own.
            timerWait = new System.Windows.Forms.Timer();
        }

        /// <summary>
        /// Disposes the designer's components (Dispose calls it first).
        /// </summary>
        private void DisposeManagedResources()
        {
            // components is null when the designer added no component that needs it.
            if (components != null)
            {
                components.Dispose();
            }
        }
    }
}
