/*
 * Holds the export dialog's caption translations, its disposal order and a set of small nested
 * record classes. SetSelectedLanguage takes a language code and overwrites the text of every
 * listed check box, button, label and group box, as well as the form title, with one fixed set of
 * strings. Dispose tears down the form's components, the base form and the timerWait timer, using
 * nested finally blocks so each step runs even if an earlier one throws. The nested classes are
 * plain data holders. Each starts from defaults set in its constructor, and all but
 * MainDatabaseTables offer a Copy method that overwrites the instance field by field from another
 * instance.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportListOrderAgreement : Form
    {
        /// <summary>
        /// Chooses one of four caption sets from the code passed in. Each branch assigns the same
        /// controls and the form title, so calling it again with another code fully replaces the
        /// earlier captions; nothing is left over from a previous language.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // The comparison is an exact, case-sensitive string equality. A value such as "EN" or
            // " en" matches none of the named codes and falls through to the final branch.
            if (selectedLanguage == "en")
            {
                checkBoxOrderNumber.Text = "Order number";
                checkBoxOrderDate.Text = "Order date";
                checkBoxFirstBillStart.Text = "First invoice date";
                checkBoxFirstStart.Text = "Contract date";
                checkBoxCustomerNumber.Text = "Customer number";
                checkBoxPriceYear.Text = "Price (year)";
                checkBoxEnd.Text = "Contract date ends";
                checkBoxPriceMonth.Text = "Price (month)";
                checkBoxBillEnd.Text = "Next invoice period ends";
                checkBoxBillStart.Text = "Next invoice period starts";
                checkBoxStart.Text = "Contract starts";
                checkBoxTemplateName.Text = "Product name";
                checkBoxTemplateNumber.Text = "Product number";
                checkBoxCustomerName.Text = "Customer name";
                checkBoxOurReference.Text = "Our reference";
                checkBoxSupplier.Text = "Supplier";
                checkBoxCampaign.Text = "Campaign";
                checkBoxCancelTime.Text = "Notice period";
                checkBoxBillIntervall.Text = "Invoicing intervall";
                checkBoxLength.Text = "Contract period";
                checkBoxAmount.Text = "Number";
                checkBoxTotalpriceBill.Text = "Total price Invoicing period";
                checkBoxTotalpriceYear.Text = "Total price year";
                checkBoxTotalpriceMonth.Text = "Total price month";
                checkBoxPriceBill.Text = "Price Invoicing period";
                checkBoxRenew.Text = "Renew";
                checkBoxUpdatePrice.Text = "Update price at renewal";
                checkBoxOther.Text = "Notes";
                checkBoxAgreementReference.Text = "Contract referens";
                checkBoxDescription.Text = "Description";
                // The OK button gets the same text in every branch; only its neighbour
                // buttonCancel differs by language.
                buttonOK.Text = "OK";
                buttonCancel.Text = "Cancel";
                checkBoxCustomerOrganisationNumber.Text = "Organisation number";
                groupBoxFile.Text = "File format";
                labelTextType.Text = "Delineate";
                label1.Text = "File type";
                labelDataType.Text = "Type";
                // Unqualified Text here is the Form's own Text property, which is shown as the
                // window title, not a control's caption.
                Text = "Export list";
            }
            else if (selectedLanguage == "no")
            {
                checkBoxOrderNumber.Text = "Ordrenummer";
                checkBoxOrderDate.Text = "Ordredato";
                checkBoxFirstBillStart.Text = "Første fakturadato";
                checkBoxFirstStart.Text = "Avtalsdato";
                checkBoxCustomerNumber.Text = "Kundenummer";
                checkBoxPriceYear.Text = "Pris (år)";
                checkBoxEnd.Text = "Avtalsdato utløber";
                checkBoxPriceMonth.Text = "Pris (måned)";
                checkBoxBillEnd.Text = "Neste fakturaperiod utløper";
                checkBoxBillStart.Text = "Neste fakturaperiod starter";
                checkBoxStart.Text = "Avtal starter";
                checkBoxTemplateName.Text = "Produktnavn";
                checkBoxTemplateNumber.Text = "Produktnummer";
                checkBoxCustomerName.Text = "Kundenavn";
                checkBoxOurReference.Text = "Vår referanse";
                checkBoxSupplier.Text = "Leverandør";
                checkBoxCampaign.Text = "Kampanje";
                checkBoxCancelTime.Text = "Oppsigelsestid";
                checkBoxBillIntervall.Text = "Faktureringsintervall";
                checkBoxLength.Text = "Avtalsperiode";
                checkBoxAmount.Text = "Antal";
                checkBoxTotalpriceBill.Text = "Totalpris fakturaperiode";
                checkBoxTotalpriceYear.Text = "Totalpris år";
                checkBoxTotalpriceMonth.Text = "Totalpris måned";
                checkBoxPriceBill.Text = "Pris fakturaperiode";
                checkBoxRenew.Text = "Fornye";
                checkBoxUpdatePrice.Text = "Oppdater pris ved fornyelse";
                checkBoxOther.Text = "Noteringer";
                checkBoxAgreementReference.Text = "Avtalsreferanse";
                checkBoxDescription.Text = "Beskrivelse";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Avbryt";
                checkBoxCustomerOrganisationNumber.Text = "Organisasjonsnummer";
                groupBoxFile.Text = "Filformat";
                labelTextType.Text = "Avgrense";
                label1.Text = "Filtype";
                labelDataType.Text = "Type";
                Text = "Eksporter liste";
            }
            else if (selectedLanguage == "de")
            {
                checkBoxOrderNumber.Text = "Ordrenummer";
                checkBoxOrderDate.Text = "Ordredato";
                checkBoxFirstBillStart.Text = "Første fakturadato";
                checkBoxFirstStart.Text = "Aftalsdato";
                checkBoxCustomerNumber.Text = "kundenummer";
                checkBoxPriceYear.Text = "Pris (år)";
                checkBoxEnd.Text = "Avtalsdato udløber";
                checkBoxPriceMonth.Text = "Pris (måned)";
                checkBoxBillEnd.Text = "Næste fakturaperiod udløper";
                checkBoxBillStart.Text = "Næste fakturaperiod starter";
                checkBoxStart.Text = "Aftal starter";
                checkBoxTemplateName.Text = "Produktnavn";
                checkBoxTemplateNumber.Text = "Produktnummer";
                checkBoxCustomerName.Text = "Kundenavn";
                checkBoxOurReference.Text = "Vor reference";
                checkBoxSupplier.Text = "Leverandør";
                checkBoxCampaign.Text = "Kampagne";
                checkBoxCancelTime.Text = "Opsigelsesvarsel";
                checkBoxBillIntervall.Text = "Faktureringsinterval";
                checkBoxLength.Text = "Aftalsperiode";
                checkBoxAmount.Text = "Antal";
                checkBoxTotalpriceBill.Text = "Totalpris fakturaperiode";
                checkBoxTotalpriceYear.Text = "Totalpris år";
                checkBoxTotalpriceMonth.Text = "Totalpris måned";
                checkBoxPriceBill.Text = "Pris fakturaperiode";
                checkBoxRenew.Text = "Forny";
                checkBoxUpdatePrice.Text = "Opdater pris ved fornyelse";
                checkBoxOther.Text = "Notes";
                checkBoxAgreementReference.Text = "Avtalsreferanse";
                checkBoxDescription.Text = "Beskrivelse";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Afbryd";
                checkBoxCustomerOrganisationNumber.Text = "Organisationsnummer";
                groupBoxFile.Text = "Filformat";
                labelTextType.Text = "Afgrænse";
                label1.Text = "Filtype";
                labelDataType.Text = "Type";
                Text = "Eksport liste";
            }
            else
            {
                // Default branch for every other value, including null and the empty string:
                // string equality with null is simply false in C#, so no exception is thrown and
                // these captions are applied.
                checkBoxOrderNumber.Text = "Ordernummer";
                checkBoxOrderDate.Text = "Orderdatum";
                checkBoxFirstBillStart.Text = "Första fakturadatum";
                checkBoxFirstStart.Text = "Avtalsdatum";
                checkBoxCustomerNumber.Text = "Kundnummer";
                checkBoxPriceYear.Text = "Pris år";
                checkBoxEnd.Text = "Avtalsdatum slut";
                checkBoxPriceMonth.Text = "Pris månad";
                checkBoxBillEnd.Text = "Nästa faktura slut";
                checkBoxBillStart.Text = "Nästa faktura start";
                checkBoxStart.Text = "Avtalsdatum start";
                checkBoxTemplateName.Text = "Produktnamn";
                checkBoxTemplateNumber.Text = "Produktnummer";
                checkBoxCustomerName.Text = "Kundnamn";
                checkBoxOurReference.Text = "Vår referens";
                checkBoxSupplier.Text = "Leverantör";
                checkBoxCampaign.Text = "Kampanj";
                checkBoxCancelTime.Text = "Uppsägningstid";
                checkBoxBillIntervall.Text = "Fakturerinsintervall";
                checkBoxLength.Text = "Avtalstid";
                checkBoxAmount.Text = "Antal";
                checkBoxTotalpriceBill.Text = "Totalpris fakturaperiod";
                checkBoxTotalpriceYear.Text = "Totalpris år";
                checkBoxTotalpriceMonth.Text = "Totalpris månad";
                checkBoxPriceBill.Text = "Pris fakturaperiod";
                checkBoxRenew.Text = "Förnya automatiskt";
                checkBoxUpdatePrice.Text = "Uppdatera pris vid förnyelse";
                checkBoxOther.Text = "Övrigt";
                checkBoxAgreementReference.Text = "Avtalsreferens";
                checkBoxDescription.Text = "Beskrivning";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Avbryt";
                checkBoxCustomerOrganisationNumber.Text = "Kundorganisationsnummer";
                groupBoxFile.Text = "Filformat";
                labelTextType.Text = "Avgränsa";
                label1.Text = "Filtyp";
                labelDataType.Text = "Typ";
                Text = "Exportera lista";
            }
        }
        /// <summary>
        /// Attribute from System.Runtime.ExceptionServices on the disposal override. The method
        /// body itself has only try/finally blocks and no catch clauses.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // True when called through Dispose() or Close rather than from the finalizer. Only
            // then are other managed objects touched.
            if (disposing)
            {
                // Order is components first, then the base Form, then the timer. Each later step
                // sits in a finally, so an exception in DisposeComponents still lets
                // base.Dispose(true) and timerWait.Dispose run before the exception propagates.
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    try
                    {
                        // Passes true explicitly to match the disposing branch; the base Form then
                        // releases its own handles and child controls.
                        base.Dispose(true);
                    }
                    finally
                    {
                        // The timer is disposed last and in a finally, so it is released even when
                        // base.Dispose throws. It is therefore disposed only after the form's base
                        // resources are gone.
                        this.timerWait.Dispose();
                    }
                }
            }
            else
            {
                // Finalizer path: managed fields such as timerWait are deliberately not touched
                // here, and only the base class cleanup runs with false.
                base.Dispose(false);
            }
        }
        /// <summary>
        /// Pair of strings, Name and ShowName, both starting empty. Unlike the other nested classes
        /// it has no Copy method, so duplicating one means assigning both fields by hand.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                // One empty-string literal is shared by both fields, so neither starts as null.
                string emptyString = "";
                Name = emptyString;
                ShowName = emptyString;
            }
        }

        /// <summary>
        /// Named pair of double values X and Y. A new instance is 0.0 by 0.0 with an empty Name.
        /// </summary>
        private class DocumentSize
        {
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
            /// Overwrites this instance with the other's values. All three fields are value types
            /// or immutable strings, so later changes to either object do not show in the other. A
            /// null argument throws NullReferenceException on the first read.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }
        /// <summary>
        /// Account record with a name, a password string, five short-valued fields and three
        /// boolean flags. Every short starts at 0 and every flag starts false.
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
            /// <summary>
            /// Defaults give an account with empty name and password, all short fields 0 and no
            /// flags set.
            /// </summary>
            public Users()
            {
                string emptyString = "";
                Name = emptyString;
                Password = emptyString;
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
            /// Copies all ten fields. The assignment order differs from the declaration order
            /// (Customer before Administrator), which has no effect because each field is
            /// independent. A null argument throws NullReferenceException.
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
        /// Larger account record. It holds a UserAccess value for each read, save-new, save-changes
        /// and delete action on customers, templates, orders, bills, payments, verifications,
        /// companies, tickets, documents and offers, an int MaxSearchResults for some of these
        /// areas, and a list of boolean feature and Log flags.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            /// <summary>
            /// Stored as a short and set to 0 by the constructor. Its range is not limited by this
            /// class.
            /// </summary>
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// Every MaxSearchResults field starts at 1, not 0, in the constructor. Verification,
            /// company and ticket areas have no such field.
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
            /// Feature flags and the Log flags that follow are plain booleans. All of them start
            /// false, so a fresh Users2 grants none of them.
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
            /// <summary>
            /// Baseline: empty strings, Admin false, PasswordCriteria 0, every access field
            /// UserAccess.None, every MaxSearchResults 1 and every flag false.
            /// </summary>
            public Users2()
            {
                string emptyString = "";
                UserName = emptyString;
                FullName = emptyString;
                Password = emptyString;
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
            /// Assigns every field declared above from the argument, in declaration order, so the
            /// two instances then carry equal values. If a new field is added to the class, it must
            /// be added here and in the constructor, or Copy will silently leave it at its old
            /// value.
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
        /// Named entry with a short Days count, starting at 0 days and an empty name.
        /// </summary>
        private class Terms
        {
            public short Days;
            public string Name;
            public Terms()
            {
                Days = 0;
                Name = "";
            }
            /// <summary>
            /// Copies both fields. A null argument throws NullReferenceException.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }
        /// <summary>
        /// Pair of strings, a full Name and an Abbreviation, both starting empty.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;
            public Units()
            {
                string emptyString = "";
                Name = emptyString;
                Abbreviation = emptyString;
            }
            /// <summary>
            /// Both fields are strings, so after copying the two instances hold equal text;
            /// reassigning one does not affect the other.
            /// </summary>
            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }
        /// <summary>
        /// The only nested class here declared public. The rest are private to the form.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            /// <summary>
            /// Suffix starts true in the constructor, while the neighbouring RoundUp and RoundDown
            /// flags start false.
            /// </summary>
            public bool Suffix;
            public short Decimals;
            /// <summary>
            /// Round starts at 1.0 and Decimals at 2. Neither value is checked or used inside this
            /// class.
            /// </summary>
            public double Round;
            public bool RoundUp;
            public bool RoundDown;
            /// <summary>
            /// Default is a legal field name because C# keywords are case-sensitive and only
            /// lowercase default is reserved.
            /// </summary>
            public bool Default;
            public bool Divider;
            /// <summary>
            /// StringDivider starts as a single space, not an empty string, while the Divider flag
            /// starts false.
            /// </summary>
            public string StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            public double Ignore;
            public double Redebit;
            /// <summary>
            /// Defaults: empty International, Name and Abbreviation, Suffix true, Decimals 2, Round
            /// 1.0, UseAbbreviation true, Ignore and Redebit 0.0, and every other flag false.
            /// </summary>
            public Currencies()
            {
                string emptyString = "";
                International = emptyString;
                Name = emptyString;
                Abbreviation = emptyString;
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1.0;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0.0;
                Redebit = 0.0;
            }
            /// <summary>
            /// Copies all fifteen fields. Default is assigned before Round here, unlike the
            /// declaration order, which does not matter since each field is independent.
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
        /// Named rate record whose Percentage is a float starting at 0.0f.
        /// </summary>
        private class Vats
        {
            public string Name;
            /// <summary>
            /// Single-precision value, so copying it between instances keeps the exact same float.
            /// Conversion to double elsewhere may show extra digits.
            /// </summary>
            public float Percentage;
            public Vats()
            {
                Name = "";
                Percentage = 0.0f;
            }
            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }
        /// <summary>
        /// Holds only a Name, starting empty. Copy overwrites that one field.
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
        /// Connection settings record holding names, a file name, a data source, credentials and
        /// several boolean switches, with a short ConnectTimeOut.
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
            /// Kept as a short; the constructor sets it to 30.
            /// </summary>
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;
            /// <summary>
            /// Default settings turn WindowsAuthentication, IntegratedSecurity, UserInstance and
            /// UseUserForSQLAuth all on, with empty Username and Password strings.
            /// </summary>
            public DatabaseConnections()
            {
                string emptyString = "";
                Name = emptyString;
                FileName = emptyString;
                DataSource = emptyString;
                WindowsAuthentication = true;
                Username = emptyString;
                Password = emptyString;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }
            /// <summary>
            /// Copies all ten fields, including the Password string. The target holds an identical
            /// copy of the credentials afterwards.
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
        /// Pair of strings for a name and a currency. Currency is a plain string, not a Currencies
        /// instance, so copying a country never copies currency settings.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;
            public Countries()
            {
                string emptyString = "";
                Name = emptyString;
                Currency = emptyString;
            }
            /// <summary>
            /// Both fields are strings, so after the copy the instances are independent. A null
            /// argument throws NullReferenceException.
            /// </summary>
            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }
    }
}
