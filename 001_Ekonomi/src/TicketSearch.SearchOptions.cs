/*
 * Holds the small record classes kept inside the TicketSearch form (table names, document sizes,
 * users and their access settings, payment terms, units, currencies, VAT rates and price groups),
 * plus the form's criteria logic. Each record starts with fixed defaults, and all of them except
 * MainDatabaseTables have a Copy method that overwrites an existing instance field by field. On
 * the form, paired Yes/No checkboxes for finalised and follow-up act as a one-of-two choice when
 * the user clicks them. ValidateForm enables the matching date-range checkbox only while Yes is
 * checked, each date checkbox enables its From/To pickers, and each From picker sets its To
 * picker's MinDate. ClearForm resets every criterion and ends by calling ValidateForm.
 * SetSelectedLanguage sets the captions, and Dispose releases the components and timerWait.
 */
#region REFERENCES
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
#endregion

namespace Ekonomi
{
    public partial class TicketSearch : Form
    {
        #region PRIVATE CLASSES

        /// <summary>
        /// Pairs a Name with a ShowName, both starting as empty strings. Unlike the other record
        /// classes here it has no Copy method, so duplicating one means assigning both fields by
        /// hand.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                string s = "";
                Name = s;
                ShowName = s;
            }
        }

        /// <summary>
        /// Holds two double dimensions, X and Y, and a Name. A new instance starts at 0, 0 and an
        /// empty string.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;
            public DocumentSize()
            {
                X = 0d;
                Y = 0d;
                Name = "";
            }

            /// <summary>
            /// Overwrites this instance's three fields from copy instead of building a new object,
            /// so the caller must already hold an instance. A null copy throws
            /// NullReferenceException on the first read, before any field changes.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Stores a name, a password, five short fields and three boolean flags. A new instance
        /// starts with empty strings, zeros and false throughout.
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
                string s = "";
                Name = s;
                Password = s;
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
            /// Assigns all ten fields from copy in place. A field added to Users needs a line here
            /// and in the constructor, otherwise copies keep whatever value the target already had.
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
        /// Groups UserAccess settings (read, save new, save changes, delete) for ten areas. Six of
        /// those areas also carry a max-search-results count, and the class ends with boolean
        /// permission flags and boolean logging flags.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            /// <summary>
            /// A short that starts at 0; nothing in this file reads it.
            /// </summary>
            public short PasswordCriteria;
            // Customer
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            // Template
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;
            // Order
            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            // Bill
            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;
            // Payment
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            // Verification
            public UserAccess VerificationRead;
            public UserAccess VerificationSaveNew;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationDelete;
            // Company
            public UserAccess CompanyRead;
            public UserAccess CompanySaveNew;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanyDelete;
            // Ticket
            public UserAccess TicketRead;
            public UserAccess TicketSaveNew;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketDelete;
            // Document
            public UserAccess DocumentRead;
            public UserAccess DocumentSaveNew;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            // Offer
            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public int OfferMaxSearchResults;
            // Permissions
            public bool Print;
            public bool Settings;
            public bool Backup;
            public bool BackupRemote;
            public bool PrintTemplate;
            public bool MassUpdate;
            public bool Export;
            public bool Email;
            public bool ChangePassword;
            // Logging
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
            /// Every UserAccess field starts at UserAccess.None and every flag at false. A fresh
            /// Users2 therefore grants nothing until fields are set or copied in.
            /// </summary>
            public Users2()
            {
                string s = "";
                UserName = s;
                FullName = s;
                Password = s;
                Admin = false;
                PasswordCriteria = 0;
                // Customer
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // Each MaxSearchResults field starts at 1, not 0. Template, Verification, Company
                // and Ticket have no such count, so those sections set only their four access
                // fields.
                CustomerMaxSearchResults = 1;
                // Template
                TemplateRead = UserAccess.None;
                TemplateSaveNew = UserAccess.None;
                TemplateSaveChanges = UserAccess.None;
                TemplateDelete = UserAccess.None;
                // Order
                OrderRead = UserAccess.None;
                OrderSaveNew = UserAccess.None;
                OrderSaveChanges = UserAccess.None;
                OrderDelete = UserAccess.None;
                OrderMaxSearchResults = 1;
                // Bill
                BillRead = UserAccess.None;
                BillSaveNew = UserAccess.None;
                BillSaveChanges = UserAccess.None;
                BillDelete = UserAccess.None;
                BillMaxSearchResults = 1;
                // Payment
                PaymentRead = UserAccess.None;
                PaymentSaveNew = UserAccess.None;
                PaymentSaveChanges = UserAccess.None;
                PaymentDelete = UserAccess.None;
                PaymentMaxSearchResults = 1;
                // Verification
                VerificationRead = UserAccess.None;
                VerificationSaveNew = UserAccess.None;
                VerificationSaveChanges = UserAccess.None;
                VerificationDelete = UserAccess.None;
                // Company
                CompanyRead = UserAccess.None;
                CompanySaveNew = UserAccess.None;
                CompanySaveChanges = UserAccess.None;
                CompanyDelete = UserAccess.None;
                // Ticket
                TicketRead = UserAccess.None;
                TicketSaveNew = UserAccess.None;
                TicketSaveChanges = UserAccess.None;
                TicketDelete = UserAccess.None;
                // Document
                DocumentRead = UserAccess.None;
                DocumentSaveNew = UserAccess.None;
                DocumentSaveChanges = UserAccess.None;
                DocumentDelete = UserAccess.None;
                DocumentMaxSearchResults = 1;
                // Offer
                OfferRead = UserAccess.None;
                OfferSaveNew = UserAccess.None;
                OfferSaveChanges = UserAccess.None;
                OfferDelete = UserAccess.None;
                OfferMaxSearchResults = 1;
                // Permissions
                Print = false;
                Settings = false;
                Backup = false;
                BackupRemote = false;
                PrintTemplate = false;
                MassUpdate = false;
                Export = false;
                Email = false;
                ChangePassword = false;
                // Logging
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
            /// Overwrites every field in place, section by section, in the same order as the
            /// declarations. A field added to Users2 needs a line here and in the constructor, or
            /// Copy leaves it at the target's old value. A null copy throws before anything
            /// changes.
            /// </summary>
            public void Copy(Users2 copy)
            {
                UserName = copy.UserName;
                FullName = copy.FullName;
                Password = copy.Password;
                Admin = copy.Admin;
                PasswordCriteria = copy.PasswordCriteria;
                // Customer
                CustomerRead = copy.CustomerRead;
                CustomerSaveNew = copy.CustomerSaveNew;
                CustomerSaveChanges = copy.CustomerSaveChanges;
                CustomerDelete = copy.CustomerDelete;
                CustomerMaxSearchResults = copy.CustomerMaxSearchResults;
                // Template
                TemplateRead = copy.TemplateRead;
                TemplateSaveNew = copy.TemplateSaveNew;
                TemplateSaveChanges = copy.TemplateSaveChanges;
                TemplateDelete = copy.TemplateDelete;
                // Order
                OrderRead = copy.OrderRead;
                OrderSaveNew = copy.OrderSaveNew;
                OrderSaveChanges = copy.OrderSaveChanges;
                OrderDelete = copy.OrderDelete;
                OrderMaxSearchResults = copy.OrderMaxSearchResults;
                // Bill
                BillRead = copy.BillRead;
                BillSaveNew = copy.BillSaveNew;
                BillSaveChanges = copy.BillSaveChanges;
                BillDelete = copy.BillDelete;
                BillMaxSearchResults = copy.BillMaxSearchResults;
                // Payment
                PaymentRead = copy.PaymentRead;
                PaymentSaveNew = copy.PaymentSaveNew;
                PaymentSaveChanges = copy.PaymentSaveChanges;
                PaymentDelete = copy.PaymentDelete;
                PaymentMaxSearchResults = copy.PaymentMaxSearchResults;
                // Verification
                VerificationRead = copy.VerificationRead;
                VerificationSaveNew = copy.VerificationSaveNew;
                VerificationSaveChanges = copy.VerificationSaveChanges;
                VerificationDelete = copy.VerificationDelete;
                // Company
                CompanyRead = copy.CompanyRead;
                CompanySaveNew = copy.CompanySaveNew;
                CompanySaveChanges = copy.CompanySaveChanges;
                CompanyDelete = copy.CompanyDelete;
                // Ticket
                TicketRead = copy.TicketRead;
                TicketSaveNew = copy.TicketSaveNew;
                TicketSaveChanges = copy.TicketSaveChanges;
                TicketDelete = copy.TicketDelete;
                // Document
                DocumentRead = copy.DocumentRead;
                DocumentSaveNew = copy.DocumentSaveNew;
                DocumentSaveChanges = copy.DocumentSaveChanges;
                DocumentDelete = copy.DocumentDelete;
                DocumentMaxSearchResults = copy.DocumentMaxSearchResults;
                // Offer
                OfferRead = copy.OfferRead;
                OfferSaveNew = copy.OfferSaveNew;
                OfferSaveChanges = copy.OfferSaveChanges;
                OfferDelete = copy.OfferDelete;
                OfferMaxSearchResults = copy.OfferMaxSearchResults;
                // Permissions
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
                BackupRemote = copy.BackupRemote;
                PrintTemplate = copy.PrintTemplate;
                MassUpdate = copy.MassUpdate;
                Export = copy.Export;
                Email = copy.Email;
                ChangePassword = copy.ChangePassword;
                // Logging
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
        /// Pairs a short Days count with a Name. A new instance starts at 0 days and an empty name.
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
            /// Overwrites Days and Name from copy in place; the receiving instance must already
            /// exist.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds a unit Name and its Abbreviation, both starting as empty strings.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;
            public Units()
            {
                string s = "";
                Name = s;
                Abbreviation = s;
            }

            /// <summary>
            /// Overwrites both strings from copy in place.
            /// </summary>
            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// The only public nested class here, so code outside TicketSearch can refer to it as
        /// TicketSearch.Currencies. It holds naming, display and rounding settings for one
        /// currency.
        /// </summary>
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
            public Currencies()
            {
                string s = "";
                International = s;
                Name = s;
                Abbreviation = s;
                // The defaults are: suffix placement on, two decimals, Round 1, both RoundUp and
                // RoundDown off, the divider off with a single space as its string, and the
                // abbreviation used rather than the international code. Ignore and Redebit start
                // at 0.
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1d;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0d;
                Redebit = 0d;
            }

            /// <summary>
            /// Copies all fifteen fields from copy into this instance. Default is copied along with
            /// the rest, so copying a default currency into another record marks that record
            /// default too.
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
        /// Holds a Name and a float Percentage, starting at an empty string and 0f.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;
            public Vats()
            {
                Name = "";
                Percentage = 0f;
            }

            /// <summary>
            /// Overwrites Name and Percentage from copy in place.
            /// </summary>
            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Holds only a Name, starting empty. Copy below overwrites it in place.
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
        #endregion

        #region EVENTS

        /// <summary>
        /// Validates the form elements.
        /// </summary>
        private void ValidateForm()
        {
            // The Finalised and FollowUp date checkboxes stay usable only while their Yes box is
            // checked. With No checked, or with neither box checked, the date filter is switched
            // off.
            bool yes = true;
            if (checkBoxFinalisedYes.Checked == yes)
            {
                checkBoxFinalised.Enabled = true;
            }
            else
            {
                // Checked is cleared before Enabled so no disabled box stays checked. If
                // checkBoxFinalised has its CheckedChanged handler attached, that handler then
                // also disables the Finalised pickers.
                checkBoxFinalised.Checked = false;
                checkBoxFinalised.Enabled = false;
            }

            if (checkBoxFollowUpYes.Checked == yes)
            {
                // Same rule as above, applied to the follow-up pair.
                checkBoxFollowUp.Enabled = true;
            }
            else
            {
                checkBoxFollowUp.Checked = false;
                checkBoxFollowUp.Enabled = false;
            }
        }

        /// <summary>
        /// Clears the form.
        /// </summary>
        private void ClearForm()
        {
            // All four Yes/No boxes end unchecked, meaning neither yes nor no is selected for
            // finalised or follow-up. The ValidateForm call at the end then turns off both date
            // checkboxes.
            checkBoxFinalisedYes.Checked = false;
            checkBoxFinalisedNo.Checked = false;
            checkBoxFollowUpYes.Checked = false;
            checkBoxFollowUpNo.Checked = false;
            checkBoxCreated.Checked = false;
            // Within each pair, From is set before To. A DateTimePicker throws
            // ArgumentOutOfRangeException when Value is set below MinDate. When a From
            // ValueChanged handler is attached, it lowers To's MinDate first, so To can safely
            // move back to now even after an earlier From date later than now.
            dateTimePickerCreatedFrom.Value = DateTime.Now;
            dateTimePickerCreatedTo.Value = DateTime.Now;
            checkBoxModified.Checked = false;
            dateTimePickerModifiedFrom.Value = DateTime.Now;
            dateTimePickerModifiedTo.Value = DateTime.Now;
            checkBoxDate.Checked = false;
            dateTimePickerDateFrom.Value = DateTime.Now;
            dateTimePickerDateTo.Value = DateTime.Now;
            checkBoxFollowUp.Checked = false;
            dateTimePickerFollowUpFrom.Value = DateTime.Now;
            dateTimePickerFollowUpTo.Value = DateTime.Now;
            checkBoxFinalised.Checked = false;
            dateTimePickerFinalisedFrom.Value = DateTime.Now;
            dateTimePickerFinalisedTo.Value = DateTime.Now;
            // Set minimum value for "to date"
            DateTime temp = dateTimePickerDateFrom.Value;
            // Each To picker gets its From picker's value as MinDate again here, so the limit also
            // holds when no ValueChanged event fired, for example when From already held this
            // value.
            dateTimePickerDateTo.MinDate = temp;
            temp = dateTimePickerCreatedFrom.Value;
            dateTimePickerCreatedTo.MinDate = temp;
            temp = dateTimePickerModifiedFrom.Value;
            dateTimePickerModifiedTo.MinDate = temp;
            temp = dateTimePickerFollowUpFrom.Value;
            dateTimePickerFollowUpTo.MinDate = temp;
            temp = dateTimePickerFinalisedFrom.Value;
            dateTimePickerFinalisedTo.MinDate = temp;
            // Disable controls
            dateTimePickerCreatedFrom.Enabled = false;
            // The pickers are disabled directly as well as through their checkboxes, so they end
            // disabled whether or not the CheckedChanged handlers ran.
            dateTimePickerCreatedTo.Enabled = false;
            dateTimePickerModifiedFrom.Enabled = false;
            dateTimePickerModifiedTo.Enabled = false;
            dateTimePickerDateFrom.Enabled = false;
            dateTimePickerDateTo.Enabled = false;
            dateTimePickerFollowUpFrom.Enabled = false;
            dateTimePickerFollowUpTo.Enabled = false;
            dateTimePickerFinalisedFrom.Enabled = false;
            dateTimePickerFinalisedTo.Enabled = false;

            // Clear controls
            textBoxCustomer.Text = "";
            // For the combo boxes only the shown Text is cleared; their item lists stay loaded.
            textBoxTitle.Text = "";
            textBoxTitleNote.Text = "";
            textBoxTextNote.Text = "";
            comboBoxCompany.Text = "";
            comboBoxCustomerGroup.Text = "";
            comboBoxOurReference.Text = "";
            // Validate form
            ValidateForm();
        }

        /// <summary>
        /// Handles the Leave event.
        /// </summary>
        private void controlBox_Leave(System.Object sender, System.EventArgs e)
        {
            // Sql formatting
            Control control = (Control)sender;
            // On leaving a control, its text is replaced with what ProperSqlString returns for it.
            // The cast throws InvalidCastException if this handler is ever attached to a sender
            // that is not a Control.
            control.Text = ProperSqlString(control.Text);
        }

        /// <summary>
        /// Both Modified pickers follow this checkbox's state, so the range can be edited only
        /// while the filter is on.
        /// </summary>
        private void checkBoxModified_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            bool yes = true;
            if (checkBoxModified.Checked == yes)
            {
                dateTimePickerModifiedFrom.Enabled = true;
                dateTimePickerModifiedTo.Enabled = true;
            }
            else
            {
                dateTimePickerModifiedFrom.Enabled = false;
                dateTimePickerModifiedTo.Enabled = false;
            }
        }

        /// <summary>
        /// Both Created pickers follow this checkbox's state.
        /// </summary>
        private void checkBoxCreated_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            bool yes = true;
            if (checkBoxCreated.Checked == yes)
            {
                dateTimePickerCreatedFrom.Enabled = true;
                dateTimePickerCreatedTo.Enabled = true;
            }
            else
            {
                dateTimePickerCreatedFrom.Enabled = false;
                dateTimePickerCreatedTo.Enabled = false;
            }
        }

        /// <summary>
        /// Both Date pickers follow this checkbox's state.
        /// </summary>
        private void checkBoxDate_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            bool yes = true;
            if (checkBoxDate.Checked == yes)
            {
                dateTimePickerDateFrom.Enabled = true;
                dateTimePickerDateTo.Enabled = true;
            }
            else
            {
                dateTimePickerDateFrom.Enabled = false;
                dateTimePickerDateTo.Enabled = false;
            }
        }

        /// <summary>
        /// Both FollowUp pickers follow this checkbox's state. ValidateForm can uncheck this box,
        /// which disables the pickers through this handler.
        /// </summary>
        private void checkBoxFollowUp_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            bool yes = true;
            if (checkBoxFollowUp.Checked == yes)
            {
                dateTimePickerFollowUpFrom.Enabled = true;
                dateTimePickerFollowUpTo.Enabled = true;
            }
            else
            {
                dateTimePickerFollowUpFrom.Enabled = false;
                dateTimePickerFollowUpTo.Enabled = false;
            }
        }

        /// <summary>
        /// Both Finalised pickers follow this checkbox's state. ValidateForm can uncheck this box,
        /// which disables the pickers through this handler.
        /// </summary>
        private void checkBoxFinalised_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            bool yes = true;
            if (checkBoxFinalised.Checked == yes)
            {
                dateTimePickerFinalisedFrom.Enabled = true;
                dateTimePickerFinalisedTo.Enabled = true;
            }
            else
            {
                dateTimePickerFinalisedFrom.Enabled = false;
                dateTimePickerFinalisedTo.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps To on or after From. Raising MinDate above To's current value makes the picker
        /// move To up to it. For example, From 10 March with To on 5 March leaves To on 10 March.
        /// </summary>
        private void dateTimePickerCreatedFrom_ValueChanged(System.Object sender, System.EventArgs e)
        {
            DateTime temp = dateTimePickerCreatedFrom.Value;
            dateTimePickerCreatedTo.MinDate = temp;
        }

        /// <summary>
        /// Keeps the Modified To date on or after its From date, as for Created.
        /// </summary>
        private void dateTimePickerModifiedFrom_ValueChanged(System.Object sender, System.EventArgs e)
        {
            DateTime temp = dateTimePickerModifiedFrom.Value;
            dateTimePickerModifiedTo.MinDate = temp;
        }

        /// <summary>
        /// Keeps the Date To value on or after its From value.
        /// </summary>
        private void dateTimePickerDateFrom_ValueChanged(System.Object sender, System.EventArgs e)
        {
            DateTime temp = dateTimePickerDateFrom.Value;
            dateTimePickerDateTo.MinDate = temp;
        }

        /// <summary>
        /// Keeps the FollowUp To date on or after its From date.
        /// </summary>
        private void dateTimePickerFollowUpFrom_ValueChanged(System.Object sender, System.EventArgs e)
        {
            DateTime temp = dateTimePickerFollowUpFrom.Value;
            dateTimePickerFollowUpTo.MinDate = temp;
        }

        /// <summary>
        /// Keeps the Finalised To date on or after its From date.
        /// </summary>
        private void dateTimePickerFinalisedFrom_ValueChanged(System.Object sender, System.EventArgs e)
        {
            DateTime temp = dateTimePickerFinalisedFrom.Value;
            dateTimePickerFinalisedTo.MinDate = temp;
        }

        private void checkBoxFinalisedYes_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            bool yes = true;
            // Only the focused box, meaning the one the user is acting on, clears its partner.
            // When the user checks Yes while No is checked, this clears No. No's own handler then
            // runs, finds No unfocused and does not uncheck Yes in turn. Programmatic changes,
            // such as those in ClearForm, clear nothing.
            if (checkBoxFinalisedYes.Focused == yes && checkBoxFinalisedYes.Checked == yes)
            {
                checkBoxFinalisedNo.Checked = false;
            }
            // ValidateForm runs on both checking and unchecking, so the Finalised date checkbox is
            // enabled or disabled to match.
            ValidateForm();
        }

        private void checkBoxFollowUpYes_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            bool yes = true;
            // Same focus rule as the Finalised pair: checking Yes by hand unchecks No, and the
            // resulting No event stops because No is not focused.
            if (checkBoxFollowUpYes.Focused == yes && checkBoxFollowUpYes.Checked == yes)
            {
                checkBoxFollowUpNo.Checked = false;
            }
            ValidateForm();
        }

        /// <summary>
        /// Mirror of the Yes handler. Checking No by hand unchecks Yes, and ValidateForm then
        /// disables and unchecks the Finalised date checkbox.
        /// </summary>
        private void checkBoxFinalisedNo_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            bool yes = true;
            if (checkBoxFinalisedNo.Focused == yes && checkBoxFinalisedNo.Checked == yes)
            {
                checkBoxFinalisedYes.Checked = false;
            }
            ValidateForm();
        }

        /// <summary>
        /// Mirror of the FollowUp Yes handler. Checking No by hand unchecks Yes, and ValidateForm
        /// then turns off the FollowUp date filter.
        /// </summary>
        private void checkBoxFollowUpNo_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            bool yes = true;
            if (checkBoxFollowUpNo.Focused == yes && checkBoxFollowUpNo.Checked == yes)
            {
                checkBoxFollowUpYes.Checked = false;
            }
            ValidateForm();
        }

        /// <summary>
        /// Resets every criterion through ClearForm without closing the form.
        /// </summary>
        private void buttonClear_Click(System.Object sender, System.EventArgs e)
        {
            ClearForm();
        }

        /// <summary>
        /// Closing goes through CloseForm rather than calling Close directly.
        /// </summary>
        private void buttonCancel_Click(System.Object sender, System.EventArgs e)
        {
            CloseForm();
        }

        private void comboBoxCompany_SelectionChangeCommitted(System.Object sender, System.EventArgs e)
        {
            // SelectionChangeCommitted fires on a user's choice in the company list, not on
            // programmatic changes. The current reference text is saved here because
            // LoadOurReference reloads the reference list. Writing the text back afterwards keeps
            // the user's entry even if the new list lacks it.
            string ourReference = comboBoxOurReference.Text;
            // Load ourReferences
            LoadOurReference();
            // Restore ourReference
            comboBoxOurReference.Text = ourReference;
        }

        #endregion

        #region PUBLIC FUNCTIONS

        /// <summary>
        /// Sets every caption, including the window title through Text, for a language code. The
        /// comparison is exact and case-sensitive, so "EN" or null falls through to the last
        /// branch. The five branches assign the same controls in the same order, so a new control
        /// needs a line in all of them.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // Only the exact strings "en", "no", "de" and "fi" get their own branch.
            if (selectedLanguage == "en")
            {
                labelTitleNote.Text = "Note title";
                labelTitle.Text = "Title";
                labelCompany.Text = "Company";
                labelCustomerGroup.Text = "Customer group";
                buttonClear.Text = "Clear";
                buttonCancel.Text = "Close";
                buttonSearch.Text = "Search";
                labelDate.Text = "to";
                checkBoxDate.Text = "Date";
                checkBoxFinalisedNo.Text = "No";
                checkBoxFinalisedYes.Text = "Yes";
                labelFinalised.Text = "Closed";
                checkBoxCreated.Text = "Created";
                labelModified.Text = "to";
                checkBoxModified.Text = "Last changed";
                labelCreated.Text = "to";
                labelTextNote.Text = "Text note";
                labelCustomer.Text = "Customer";
                checkBoxFollowUpNo.Text = "No";
                checkBoxFollowUpYes.Text = "Yes";
                labelFollowUp.Text = "Follow up";
                labelFinalised2.Text = "to";
                checkBoxFollowUp.Text = "Follow up";
                labelFollowUp2.Text = "to";
                checkBoxFinalised.Text = "Closed";
                labelOurReference.Text = "Our reference";
                Text = "Search case";
            }
            else if (selectedLanguage == "no")
            {
                labelTitleNote.Text = "Titel notat";
                labelTitle.Text = "Titel";
                labelCompany.Text = "Bedrift";
                labelCustomerGroup.Text = "Kundegruppe";
                buttonClear.Text = "Tøm";
                buttonCancel.Text = "Lukk";
                buttonSearch.Text = "Søk";
                labelDate.Text = "til";
                checkBoxDate.Text = "Dato";
                checkBoxFinalisedNo.Text = "Nei";
                checkBoxFinalisedYes.Text = "Ja";
                labelFinalised.Text = "Lukket";
                checkBoxCreated.Text = "Opprettet";
                labelModified.Text = "til";
                checkBoxModified.Text = "Sist endret";
                labelCreated.Text = "til";
                labelTextNote.Text = "Tekst notat";
                labelCustomer.Text = "Kunde";
                checkBoxFollowUpNo.Text = "Nei";
                checkBoxFollowUpYes.Text = "Ja";
                labelFollowUp.Text = "Oppfølging";
                labelFinalised2.Text = "til";
                checkBoxFollowUp.Text = "Oppfølging";
                labelFollowUp2.Text = "til";
                checkBoxFinalised.Text = "Lukket";
                labelOurReference.Text = "Vår referanse";
                Text = "Søk sak";
            }
            else if (selectedLanguage == "de")
            {
                labelTitleNote.Text = "Titel notering";
                labelTitle.Text = "Titel";
                labelCompany.Text = "Selskab";
                labelCustomerGroup.Text = "Kundegruppe";
                buttonClear.Text = "Tøm";
                buttonCancel.Text = "Lukk";
                buttonSearch.Text = "Søg";
                labelDate.Text = "til";
                checkBoxDate.Text = "Dato";
                checkBoxFinalisedNo.Text = "Nej";
                checkBoxFinalisedYes.Text = "Ja";
                labelFinalised.Text = "Lukket";
                checkBoxCreated.Text = "Oprettet";
                labelModified.Text = "til";
                checkBoxModified.Text = "Sidst ændret";
                labelCreated.Text = "til";
                labelTextNote.Text = "Tekst notering";
                labelCustomer.Text = "Kunde";
                checkBoxFollowUpNo.Text = "Nej";
                checkBoxFollowUpYes.Text = "Ja";
                labelFollowUp.Text = "Opfølgning";
                labelFinalised2.Text = "til";
                checkBoxFollowUp.Text = "Opfølgning";
                labelFollowUp2.Text = "til";
                checkBoxFinalised.Text = "Lukket";
                labelOurReference.Text = "Vor reference";
                Text = "Søk sag";
            }
            else if (selectedLanguage == "fi")
            {
                labelTitleNote.Text = "Titel huomautus";
                labelTitle.Text = "Titel";
                labelCompany.Text = "Företag";
                labelCustomerGroup.Text = "Asiakasgrupp";
                buttonClear.Text = "Tyhjentää";
                buttonCancel.Text = "Kiinni";
                buttonSearch.Text = "Hae";
                labelDate.Text = "että";
                checkBoxDate.Text = "Päivä";
                checkBoxFinalisedNo.Text = "Ei";
                checkBoxFinalisedYes.Text = "Joo";
                labelFinalised.Text = "Avslutad";
                checkBoxCreated.Text = "Skapad";
                labelModified.Text = "että";
                checkBoxModified.Text = "Viimeksi muutettu";
                labelCreated.Text = "että";
                labelTextNote.Text = "Text huomautus";
                labelCustomer.Text = "Asiakas";
                checkBoxFollowUpNo.Text = "Ei";
                checkBoxFollowUpYes.Text = "Joo";
                labelFollowUp.Text = "Seuranta";
                labelFinalised2.Text = "että";
                checkBoxFollowUp.Text = "Seuranta";
                labelFollowUp2.Text = "että";
                checkBoxFinalised.Text = "Avslutad";
                labelOurReference.Text = "Vår referens";
                Text = "XXXX";
            }
            else
            {
                // Set Swedish as default
                labelTitleNote.Text = "Titel notering";
                // Any code not matched above, including an empty string or null, reaches this
                // branch.
                labelTitle.Text = "Titel";
                labelCompany.Text = "Företag";
                labelCustomerGroup.Text = "Kundgrupp";
                buttonClear.Text = "Rensa";
                buttonCancel.Text = "Stäng";
                buttonSearch.Text = "Sök";
                labelDate.Text = "till";
                checkBoxDate.Text = "Datum";
                checkBoxFinalisedNo.Text = "Nej";
                checkBoxFinalisedYes.Text = "Ja";
                labelFinalised.Text = "Avslutad";
                checkBoxCreated.Text = "Skapad";
                labelModified.Text = "till";
                checkBoxModified.Text = "Senast ändrad";
                labelCreated.Text = "till";
                labelTextNote.Text = "Text notering";
                labelCustomer.Text = "Kund";
                checkBoxFollowUpNo.Text = "Nej";
                checkBoxFollowUpYes.Text = "Ja";
                labelFollowUp.Text = "Följ upp";
                labelFinalised2.Text = "till";
                checkBoxFollowUp.Text = "Följ upp";
                labelFollowUp2.Text = "till";
                checkBoxFinalised.Text = "Avslutad";
                labelOurReference.Text = "Vår referens";
                Text = "Sök ärende";
            }
        }

        #endregion

        #region CLASS EXCEPTION HANDLING

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // disposing is true for an explicit Dispose call and false from the finalizer. Only the true
            // path touches managed objects.
            if (disposing)
            {
                // The nested finally blocks make base.Dispose(true) run even if DisposeComponents() throws, and
                // make timerWait.Dispose run even if base.Dispose throws.
                try
                {
                    // Components are disposed before the base Form, and timerWait is disposed
                    // last.
                    DisposeComponents();
                }
                finally
                {
                    try
                    {
                        // base.Dispose(true) runs even when DisposeComponents throws, because it
                        // sits in a finally block.
                        base.Dispose(true);
                    }
                    finally
                    {
                        // timerWait is disposed only on the explicit-dispose path, never from the
                        // finalizer. It is still reached when base.Dispose throws.
                        timerWait.Dispose();
                    }
                }
            }
            else
            {
                // On the finalizer path only the base class cleanup runs, and no managed fields of
                // this form are touched.
                base.Dispose(false);
            }
        }
        #endregion
    }
}
