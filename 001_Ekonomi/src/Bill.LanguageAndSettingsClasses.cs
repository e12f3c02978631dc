/*
 * Sets the Bill form's captions in one of four languages, disposes the form, and declares the
 * small record classes that the form keeps settings, users, rights and service rows in.
 * SetSelectedLanguage only writes text into controls, so it can run only after those controls have
 * been created. Dispose chains three steps so that each one still runs when an earlier step
 * throws. The records share one pattern: a constructor that puts every field at a fixed default,
 * with strings starting empty, and a Copy method that overwrites each field in place from another
 * instance. No record checks ranges or keeps its fields consistent, so that is up to the caller.
 */
using BarcodeLib;
using Microsoft.Win32;
using System;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Management;
using System.Net.Mail;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Bill : Form
    {
        /// <summary>
        /// Sets every user-visible caption on the form from a two-letter language code. Each branch
        /// assigns the same controls in the same order. A control added to one branch must be added
        /// to all four, or it keeps the text left by the previous call, which can be another
        /// language.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // The comparison is ordinal and case-sensitive, so "EN" or "en-US" does not match here
            // and gets the Swedish captions.
            if (selectedLanguage == "en")
            {
                // Every branch sets 35 control captions in this order and then the form title.
                // Because the order is the same, the four blocks can be compared line by line when
                // a control is added or renamed.
                buttonCreateBill.Text = "Execute";
                labelBillDate.Text = "Invoce date";
                groupBoxBill.Text = "Invoice";
                checkBoxBillException.Text = "Use other exceptions";
                checkBoxMonths.Text = "Set other months for contract Invoicing";
                buttonMonths.Text = "Months";
                buttonBillException.Text = "Exceptions";
                checkBoxIgnoreBillMonths.Text = "Ignore specified months";
                groupBoxBillDueDate.Text = "Due date";
                checkBoxBillDueDate.Text = "Date";
                checkBoxBillDueDays.Text = "Use payment terms from the customer";
                groupBoxBillSpecific.Text = "Customers";
                buttonSearchCustomerBill.Text = "Search";
                buttonClearBill.Text = "Clear";
                buttonRemoveBill.Text = "Remove Selected";
                buttonAddBill.Text = "Add";
                // The two column headers are captioned customer number and customer name, in that
                // order. Swapping the captions here without swapping the columns would put the
                // wrong heading over each column.
                columnHeader3.Text = "Customer number";
                columnHeader4.Text = "Customer name";
                groupBoxRemind.Text = "Reminder";
                labelBillRemindDate.Text = "Reminder date";
                labelRemindDueDate.Text = "Due date";
                checkBoxRemindFee.Text = "Apply fee";
                labelRemindBillDate.Text = "Invoice date from";
                labelRemindDueDays.Text = "Days due (minimum)";
                groupBoxFee.Text = "Late fee";
                // label1 and label2 get the same invoice-date-from and days-due wording as the
                // reminder labels above, so if that wording should match, both pairs need editing
                // in every branch.
                label1.Text = "Invoice date from";
                label2.Text = "Days due";
                groupBoxBillFinal.Text = "Final invoice";
                labelCancelDateFinal.Text = "Cancel date if not already canceled";
                groupBoxBillDueDateFinal.Text = "Due date";
                checkBoxBillDueDateFinal.Text = "Specified date";
                checkBoxBillDueDaysFinal.Text = "Use payment terms from the customer";
                labelBillDateFinal.Text = "Invoce date";
                buttonClose.Text = "Close";
                // The quoted part repeats another setting's caption word for word. If that caption
                // changes, this text has to change in all four branches as well.
                checkBoxIgnoreDaysBeforeBill.Text = "Ignore 'Min. days before billing period'";
                // Text is the form's own title bar caption.
                Text = "Invoicing";
            }
            else if (selectedLanguage == "no")
            {
                // Reached only for the exact code "no". Each line pairs with the line at the same
                // position in the English block.
                buttonCreateBill.Text = "Utfør";
                labelBillDate.Text = "Fakturadato";
                groupBoxBill.Text = "Faktura";
                checkBoxBillException.Text = "Bruke andre unntak";
                checkBoxMonths.Text = "Angi andre måneder for avtalsfakturering";
                buttonMonths.Text = "Måneder";
                buttonBillException.Text = "Unntak";
                checkBoxIgnoreBillMonths.Text = "Ignorer spesifiserte måneder";
                groupBoxBillDueDate.Text = "Forfallsdato";
                checkBoxBillDueDate.Text = "Dato";
                checkBoxBillDueDays.Text = "Bruk kundens betalingsbetingelser";
                groupBoxBillSpecific.Text = "Kunder";
                buttonSearchCustomerBill.Text = "Søk";
                buttonClearBill.Text = "Tøm listen";
                buttonRemoveBill.Text = "Fjern valgte";
                buttonAddBill.Text = "Legg til";
                columnHeader3.Text = "Kundenummer";
                columnHeader4.Text = "Kundenavn";
                groupBoxRemind.Text = "Påminnelse";
                labelBillRemindDate.Text = "Påminnelsedato";
                labelRemindDueDate.Text = "Forfallsdato";
                checkBoxRemindFee.Text = "Påfør avgift";
                labelRemindBillDate.Text = "Fakturadato fra";
                labelRemindDueDays.Text = "Dager etter forfall";
                groupBoxFee.Text = "Sen avgift";
                label1.Text = "Fakturadato fra";
                label2.Text = "Dager etter forfall";
                groupBoxBillFinal.Text = "Sluttfaktura";
                labelCancelDateFinal.Text = "Oppsigelsesdato for ikke oppsagte";
                groupBoxBillDueDateFinal.Text = "Forfallsdato";
                checkBoxBillDueDateFinal.Text = "Angitt dato";
                checkBoxBillDueDaysFinal.Text = "Bruk kundens betalingsbetingelser";
                labelBillDateFinal.Text = "Fakturadato";
                buttonClose.Text = "Lukk";
                checkBoxIgnoreDaysBeforeBill.Text = "Ignorer 'Minst dager før fakturaperiode'";
                Text = "Fakturering";
            }
            else if (selectedLanguage == "de")
            {
                // Reached only for the exact code "de". Like the other blocks, it writes the same
                // 35 control captions and then the title.
                buttonCreateBill.Text = "Udfør";
                labelBillDate.Text = "Fakturadato";
                groupBoxBill.Text = "Faktura";
                checkBoxBillException.Text = "Bruge andre undtagelser";
                checkBoxMonths.Text = "Angi andre måneder for aftalsfakturering";
                buttonMonths.Text = "Måneder";
                buttonBillException.Text = "Undtagelser";
                checkBoxIgnoreBillMonths.Text = "Ignorer specificerede måneder";
                groupBoxBillDueDate.Text = "Forfaldsdato";
                checkBoxBillDueDate.Text = "Dato";
                checkBoxBillDueDays.Text = "Brug kundens betalingsbetingelser";
                groupBoxBillSpecific.Text = "Kunder";
                buttonSearchCustomerBill.Text = "Søg";
                buttonClearBill.Text = "Rydde listen";
                buttonRemoveBill.Text = "Fjern markerede";
                buttonAddBill.Text = "Tilføj";
                columnHeader3.Text = "kundenummer";
                columnHeader4.Text = "Kundenavn";
                groupBoxRemind.Text = "Påmindelse";
                labelBillRemindDate.Text = "Påmindelsedato";
                labelRemindDueDate.Text = "Forfaldsdato";
                checkBoxRemindFee.Text = "Pålægg gebyr";
                labelRemindBillDate.Text = "Fakturadato fra";
                labelRemindDueDays.Text = "Dage forfaldne";
                groupBoxFee.Text = "Sent gebyr";
                label1.Text = "Fakturadato fra";
                label2.Text = "Dage forfaldne";
                groupBoxBillFinal.Text = "Endelige faktura";
                labelCancelDateFinal.Text = "Opsigelsesdato for ikke opsagte";
                groupBoxBillDueDateFinal.Text = "Forfaldsdato";
                checkBoxBillDueDateFinal.Text = "Bestemt dato";
                checkBoxBillDueDaysFinal.Text = "Brug kundens betalingsbetingelser";
                labelBillDateFinal.Text = "Fakturadato";
                buttonClose.Text = "Lukk";
                checkBoxIgnoreDaysBeforeBill.Text = "Ignorer 'Minst dage før fakturaperiode'";
                Text = "Fakturering";
            }
            else
            {
                // Any other code lands here, including null, because the string == operator
                // returns false against null instead of throwing. This block is therefore also the
                // fallback for an unknown code.
                buttonCreateBill.Text = "Utför";
                labelBillDate.Text = "Fakturadatum";
                groupBoxBill.Text = "Faktura";
                checkBoxBillException.Text = "Använd andra undantag";
                checkBoxMonths.Text = "Ange andra månader för avtal";
                buttonMonths.Text = "Månader";
                buttonBillException.Text = "Undantag";
                checkBoxIgnoreBillMonths.Text = "Ignorera specifiserade månader";
                groupBoxBillDueDate.Text = "Förfallodatum";
                checkBoxBillDueDate.Text = "Datum";
                checkBoxBillDueDays.Text = "Använd kundens betalningsvillkor";
                groupBoxBillSpecific.Text = "Kunder";
                buttonSearchCustomerBill.Text = "Sök";
                buttonClearBill.Text = "Rensa Lista";
                buttonRemoveBill.Text = "Ta Bort Markerad";
                buttonAddBill.Text = "Lägg Till";
                columnHeader3.Text = "Kundnummer";
                columnHeader4.Text = "Kundnamn";
                groupBoxRemind.Text = "Påminnelse";
                labelBillRemindDate.Text = "Påminnelsedatum";
                labelRemindDueDate.Text = "Förfallodatum";
                checkBoxRemindFee.Text = "Påför avgift";
                labelRemindBillDate.Text = "Fakturadatum från";
                // Only this block and the English one mark the reminder days as a minimum in the
                // caption. The "no" and "de" blocks use the plain wording.
                labelRemindDueDays.Text = "Dagar förfallen (minst)";
                groupBoxFee.Text = "Förseningsavgift";
                label1.Text = "Fakturadatum från";
                label2.Text = "Dagar förfallen";
                groupBoxBillFinal.Text = "Slutfaktura";
                labelCancelDateFinal.Text = "Uppsägningsdatum för ej uppsagda";
                groupBoxBillDueDateFinal.Text = "Förfallodatum";
                checkBoxBillDueDateFinal.Text = "Exakt datum";
                checkBoxBillDueDaysFinal.Text = "Använd kundens betalningsvillkor";
                labelBillDateFinal.Text = "Fakturadatum";
                buttonClose.Text = "Stäng";
                checkBoxIgnoreDaysBeforeBill.Text = "Ignorera 'Minst dagar innan fakturaperiod'";
                // The "no", "de" and fallback blocks all set the same title text, so only the
                // English code changes what the title bar shows.
                Text = "Fakturering";
            }
        }

        /// <summary>
        /// Opts this method in to corrupted-state exceptions, such as access violations, which .NET
        /// Framework 4 otherwise withholds from the method's exception handling.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose call takes this branch. On the finalizer path (disposing
            // false), only the base class runs, so managed members such as timerWait are left
            // alone while they may already have been finalized.
            if (disposing)
            {
                // The nested try/finally blocks make each later step run even when an earlier one
                // throws: base.Dispose still runs if DisposeComponents fails, and timerWait is
                // still disposed if base.Dispose fails. If more than one step throws, the
                // exception from the later step replaces the earlier one, and only that one
                // reaches the caller.
                try
                {
                    // DisposeComponents is the first step, so it runs while the base form has not
                    // yet been disposed.
                    DisposeComponents();
                }
                finally
                {
                    try
                    {
                        // disposing is always true on this path, so the base form takes its full
                        // disposal route, which covers the controls it contains.
                        base.Dispose(disposing);
                    }
                    finally
                    {
                        // This runs last, after the form's own disposal, and runs whether or not
                        // that disposal succeeded.
                        timerWait.Dispose();
                    }
                }
            }
            else
            {
                // Passing false keeps the base class on its finalizer path, where the standard
                // dispose pattern touches no other managed objects.
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Both names start empty rather than null, as do the string fields of the other records
        /// here. String members can therefore be compared or measured without a null check until
        /// something assigns null.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            /// <summary>
            /// Both fields get the same empty string instance. Strings are immutable, so assigning
            /// one field later never changes the other.
            /// </summary>
            public MainDatabaseTables()
            {
                string text = "";
                Name = text;
                ShowName = text;
            }
        }

        private class DocumentSize
        {
            /// <summary>
            /// X and Y are doubles with no unit fixed in this class. A fresh DocumentSize is zero
            /// by zero with an empty Name until Copy or an assignment fills it.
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
            /// Copy overwrites this instance in place, so any code holding a reference to it sees
            /// the new values. Strings end up shared with the source object. Passing null throws a
            /// NullReferenceException before any field changes. The other record classes' Copy
            /// methods follow the same rule.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Module rights are short levels, while Print, Settings and Backup are on/off flags. A new
        /// Users has level 0 and false everywhere.
        /// </summary>
        private class Users
        {
            /// <summary>
            /// Password is an ordinary string field. The constructor and Copy treat it the same way
            /// as Name, with no transformation.
            /// </summary>
            public string Name;
            public string Password;
            /// <summary>
            /// Each module level is a short that starts at 0. Nothing in the class limits it, so
            /// any value from -32768 to 32767 can be stored.
            /// </summary>
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            /// <summary>
            /// Print, Settings and Backup are plain flags that all start false. Copy transfers them
            /// along with the levels.
            /// </summary>
            public bool Print;
            public bool Settings;
            public bool Backup;

            public Users()
            {
                string text = "";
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
            /// Copies every field, Password included, though not in declaration order. A field
            /// added to Users must be added here and in the constructor, or Copy leaves it at its
            /// old value.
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
        /// Rights are held per module and per action as UserAccess values, next to plain on/off
        /// flags. A new Users2 has None for every action and false for every flag, so it grants
        /// nothing until values are assigned or copied in.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            /// <summary>
            /// Admin is a separate bool beside the per-action rights. Nothing here ties it to any
            /// UserAccess value, so setting Admin leaves every action at None.
            /// </summary>
            public bool Admin;
            /// <summary>
            /// PasswordCriteria is a short that starts at 0. Its values are not interpreted
            /// anywhere in this class.
            /// </summary>
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// Only Customer, Order, Bill, Payment, Document and Offer have a MaxSearchResults
            /// count. Template, Verification, Company and Ticket have the four actions without any
            /// limit field.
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
            /// From here on the rights are plain bools rather than UserAccess values, so they can
            /// only be on or off.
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
            /// <summary>
            /// The Log flags come in single and Multi pairs for select, update, insert and delete.
            /// Export, print and email have one flag each.
            /// </summary>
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
                string text = "";
                UserName = text;
                FullName = text;
                Password = text;
                Admin = false;
                PasswordCriteria = 0;
                // Every action is set to None explicitly rather than left at the field's default
                // value, so the starting rights are visible in this constructor.
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // The per-module search limits start at 1 rather than 0, in every module that has
                // one.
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
            /// Mirrors every field of the class one for one. A field added to Users2 needs a line
            /// here as well as in the constructor, or a copy keeps its old value for that field
            /// without any error.
            /// </summary>
            public void Copy(Users2 copy)
            {
                UserName = copy.UserName;
                FullName = copy.FullName;
                Password = copy.Password;
                Admin = copy.Admin;
                PasswordCriteria = copy.PasswordCriteria;
                // Actions are copied as whole UserAccess values, so the target gets exactly the
                // source's level for each action.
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
            /// Days is a short, so a term longer than 32767 days cannot be stored. A new Terms
            /// starts at 0 days with an empty Name.
            /// </summary>
            public short Days;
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

        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string text = "";
                Name = text;
                Abbreviation = text;
            }

            /// <summary>
            /// Both strings are copied by reference. Because strings are immutable, the source and
            /// target still cannot affect each other.
            /// </summary>
            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Unlike the other records in this file, this class is public, so it can be used outside
        /// Bill.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            /// <summary>
            /// Suffix starts true and is copied like every other flag. No code here reads it.
            /// </summary>
            public bool Suffix;
            /// <summary>
            /// Decimals is a short that starts at 2. Nothing in the class limits it to a
            /// non-negative value.
            /// </summary>
            public short Decimals;
            public double Round;
            /// <summary>
            /// RoundUp and RoundDown are independent bools. The class itself does not prevent both
            /// from being true at once.
            /// </summary>
            public bool RoundUp;
            public bool RoundDown;
            /// <summary>
            /// Default is kept per record. Nothing in this class keeps it unique across several
            /// Currencies.
            /// </summary>
            public bool Default;
            public bool Divider;
            /// <summary>
            /// StringDivider is copied separately from Divider, so a copied currency keeps the
            /// source's divider text even when Divider is off.
            /// </summary>
            public string StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            /// <summary>
            /// Ignore and Redebit are doubles that both start at 0.0. No code here uses them.
            /// </summary>
            public double Ignore;
            public double Redebit;

            /// <summary>
            /// A new currency starts with Suffix and UseAbbreviation on, UseInternational off, 2
            /// decimals and a Round of 1.0. Both RoundUp and RoundDown start off. StringDivider
            /// holds a space even though Divider starts off, so turning Divider on has a value
            /// ready.
            /// </summary>
            public Currencies()
            {
                string text = "";
                International = text;
                Name = text;
                Abbreviation = text;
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
            /// Copies all fifteen fields, Default included. Copying a default currency onto another
            /// record therefore makes that record a default as well.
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

        private class Vats
        {
            public string Name;
            /// <summary>
            /// Percentage is a float and Copy transfers it unchanged. A value such as 12.5 is held
            /// exactly, while one such as 25.1 is only approximated, so compare it with a tolerance
            /// rather than with ==.
            /// </summary>
            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0f;
            }

            /// <summary>
            /// Name and the float Percentage are carried over unchanged. No rounding happens in
            /// between.
            /// </summary>
            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        private class PriceGroup
        {
            /// <summary>
            /// A price group is identified only by its Name, which starts empty.
            /// </summary>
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

        private class DatabaseConnections
        {
            public string Name;
            public string FileName;
            /// <summary>
            /// DataSource, FileName and Name are independent strings. No connection string is built
            /// from them here.
            /// </summary>
            public string DataSource;
            /// <summary>
            /// WindowsAuthentication and IntegratedSecurity are two separate flags that both start
            /// true. Copy carries them one by one, so each keeps its own value.
            /// </summary>
            public bool WindowsAuthentication;
            public string Username;
            public string Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            public short ConnectTimeOut;
            /// <summary>
            /// UseUserForSQLAuth also starts true, next to the authentication flags above.
            /// </summary>
            public bool UseUserForSQLAuth;

            /// <summary>
            /// A new connection defaults to Windows authentication with integrated security, a user
            /// instance and UseUserForSQLAuth on, with a ConnectTimeOut of 30. ConnectTimeOut is a
            /// short, so it cannot exceed 32767.
            /// </summary>
            public DatabaseConnections()
            {
                string text = "";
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
            /// Copy includes Username and Password, so the target ends up holding the same
            /// credential text as the source.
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
            /// Currency is plain text, not a reference to a Currencies object. Copy simply passes
            /// the text along.
            /// </summary>
            public string Currency;

            public Countries()
            {
                string text = "";
                Name = text;
                Currency = text;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        private class Backups
        {
            public string Name;
            public string Folder;
            /// <summary>
            /// Frequency and Message are shorts that start at 0. Their meaning is not defined in
            /// this class.
            /// </summary>
            public short Frequency;
            public bool Overwrite;
            public short Message;
            /// <summary>
            /// Database, Settings and Users are separate bools that each start false, so a new
            /// Backups has none of the three turned on.
            /// </summary>
            public bool Database;
            public bool Settings;
            public bool Users;
            /// <summary>
            /// DatabaseNumber is a short that starts at 0.
            /// </summary>
            public short DatabaseNumber;

            /// <summary>
            /// Every backup option starts off, with Frequency, Message and DatabaseNumber at 0.
            /// </summary>
            public Backups()
            {
                string text = "";
                Name = text;
                Folder = text;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// All nine fields are copied. A field added to Backups needs a line here and in the
            /// constructor.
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

        private class Titles
        {
            /// <summary>
            /// Titles holds only a Name, which starts empty.
            /// </summary>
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

        private class StandardDiscounts
        {
            /// <summary>
            /// Percent is a float, like Vats.Percentage, and a fresh record holds 0 percent. Copy
            /// transfers it without rounding.
            /// </summary>
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0f;
            }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        private partial class ServicePosts
        {
            /// <summary>
            /// HasBeenMerged starts false and is only set in this constructor.
            /// </summary>
            public bool HasBeenMerged;
            public string OrderServiceID;
            public string CustomerID;
            public string CustomerNumber;
            public string OrganisationNumber;
            public string Number;
            public string Name;
            /// <summary>
            /// TermDays is a short, like Terms.Days, so the two can hold the same range.
            /// </summary>
            public short TermDays;
            public string BillID;
            public string TemplateServiceID;
            /// <summary>
            /// The amount and price fields are doubles, so sums can carry binary rounding error:
            /// 0.1 + 0.2 evaluates to 0.30000000000000004, not 0.3.
            /// </summary>
            public double Amount;
            public double Price;
            public double EachPriceExcl;
            public double EachPriceIncl;
            public double PriceExcl;
            public double PriceIncl;
            public double PriceExclDiscounted;
            public double PriceInclDiscounted;
            public double Discount;
            public string Description;
            public DateTime BillDate;
            public string Unit;
            public string Currency;
            public string VatText;
            /// <summary>
            /// VatPercent is a float while Vat is a double. Arithmetic that mixes them is done in
            /// double precision.
            /// </summary>
            public float VatPercent;
            public double Vat;
            public bool CustomerSchedule;
            /// <summary>
            /// CustomerIntervall is a short that starts at 0, beside CustomerSchedule, which starts
            /// false.
            /// </summary>
            public short CustomerIntervall;
            public DateTime CustomerBillDate;
            public bool PostFinalised;
            /// <summary>
            /// RowCount is a short that starts at 1, unlike the other numbers here.
            /// </summary>
            public short RowCount;
            public string OurReference;
            public string Campaign;
            public string Supplier;
            public string Other;
            public string OfferID;
            public string TermID;
            public string TermDeliveryID;
            public DateTime OrderDate;
            public string OrderNumber;

            /// <summary>
            /// Every string starts empty except OfferID, TermID and TermDeliveryID, which start as
            /// the text "-1". A check for an unset value therefore has to differ between those
            /// three and the other ID fields such as BillID or OrderServiceID.
            /// </summary>
            public ServicePosts()
            {
                // HasBeenMerged is set before the string fields, but the order has no effect
                // because each assignment is independent.
                HasBeenMerged = false;
                string text = "";
                OrderServiceID = text;
                CustomerID = text;
                CustomerNumber = text;
                OrganisationNumber = text;
                Number = text;
                Name = text;
                TermDays = 0;
                BillID = text;
                TemplateServiceID = text;
                Amount = 0.0;
                Price = 0.0;
                EachPriceExcl = 0.0;
                EachPriceIncl = 0.0;
                PriceExcl = 0.0;
                PriceIncl = 0.0;
                PriceExclDiscounted = 0.0;
                PriceInclDiscounted = 0.0;
                Discount = 0.0;
                Description = text;
                // DateTime.Now is read three times, here and for CustomerBillDate and OrderDate.
                // The three dates can differ by a few ticks, or by a whole day if construction
                // spans midnight, so do not expect them to compare equal. They are local time, not
                // UTC.
                DateTime now = DateTime.Now;
                BillDate = now;
                var text2 = "";
                Unit = text2;
                Currency = text2;
                VatText = text2;
                VatPercent = 0f;
                Vat = 0.0;
                CustomerSchedule = false;
                CustomerIntervall = 0;
                now = DateTime.Now;
                CustomerBillDate = now;
                PostFinalised = false;
                // RowCount starts at 1, while every other numeric field in this constructor starts
                // at 0.
                RowCount = 1;
                string empty = "";
                OurReference = empty;
                Campaign = empty;
                Supplier = empty;
                Other = empty;
                string text3 = "-1";
                OfferID = text3;
                TermID = text3;
                TermDeliveryID = text3;
                // OrderNumber gets the empty string, not "-1" like the three IDs just above it.
                OrderNumber = empty;
                now = DateTime.Now;
                // OrderDate is the last DateTime.Now read, so it is never earlier than BillDate or
                // CustomerBillDate.
                OrderDate = now;
            }
        }
    }
}
