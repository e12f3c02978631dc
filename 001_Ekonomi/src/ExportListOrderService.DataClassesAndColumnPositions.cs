/*
 * Manages an export-list dialog and declares a set of small nested data-holder classes. Each
 * optional-field check box enables or disables its matching combo box, clearing the combo's text
 * when it is switched off. In every case the combo box is then passed to ValidateComboBoxes. The
 * data, text and file type combos turn the chosen text into an index into strDataType, strTextType
 * or strFileType and store it in intDataType, intTextType or intFileType. SetSelectedLanguage
 * relabels the dialog, and Dispose tears it down. Most nested classes pair a constructor that sets
 * default values with a Copy method that assigns every field from another instance.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.IO.Ports;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.VisualStyles;

using BarcodeLib;

#endregion

namespace Ekonomi
{
    #region ExportListOrderService
    public partial class ExportListOrderService : Form
    {
        /// <summary>
        /// Unticking the Amount box disables comboBoxAmount and blanks its text, so no earlier
        /// column choice stays visible while the field is off. Ticking it only re-enables the combo
        /// and does not restore any earlier text. ValidateComboBoxes is called after either branch,
        /// with this combo passed in.
        /// </summary>
        private void checkBoxAmount_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxAmount.Checked)
            {
                comboBoxAmount.Enabled = false;
                // The text is cleared after Enabled is set to false, so ValidateComboBoxes
                // receives the combo already disabled and empty.
                comboBoxAmount.Text = "";
            }
            else
            {
                comboBoxAmount.Enabled = true;
            }
            // The call sits outside the if/else, so validation runs both when the field is
            // switched on and when it is switched off.
            ValidateComboBoxes(comboBoxAmount);
        }
        /// <summary>
        /// This follows the same enable, disable and clear pattern as
        /// checkBoxAmount_CheckedChanged, applied to the Our reference pair. Validation runs
        /// whichever way the box was toggled.
        /// </summary>
        private void checkBoxOurReference_CheckedChanged(object sender, EventArgs eventArgs)
        {
            if (!checkBoxOurReference.Checked)
            {
                comboBoxOurReference.Enabled = false;
                // Clearing the text here means a later re-enable starts with an empty combo.
                comboBoxOurReference.Text = "";
            }
            else
            {
                comboBoxOurReference.Enabled = true;
            }
            ValidateComboBoxes(comboBoxOurReference);
        }
        /// <summary>
        /// This applies the same pattern to the Campaign pair: unticking disables comboBoxCampaign
        /// and empties it, ticking re-enables it, and ValidateComboBoxes runs in both cases.
        /// </summary>
        private void checkBoxCampaign_CheckedChanged(object sender, EventArgs eventArgs)
        {
            if (!checkBoxCampaign.Checked)
            {
                comboBoxCampaign.Enabled = false;
                comboBoxCampaign.Text = "";
            }
            else
            {
                comboBoxCampaign.Enabled = true;
            }
            ValidateComboBoxes(comboBoxCampaign);
        }
        /// <summary>
        /// This applies the same pattern to the Supplier pair. The combo is disabled and emptied
        /// when the box is cleared and re-enabled when it is ticked, and it is then validated.
        /// </summary>
        private void checkBoxSupplier_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxSupplier.Checked)
            {
                comboBoxSupplier.Enabled = false;
                comboBoxSupplier.Text = "";
            }
            else
            {
                comboBoxSupplier.Enabled = true;
            }
            ValidateComboBoxes(comboBoxSupplier);
        }
        /// <summary>
        /// This applies the same pattern to the Description pair, ending with ValidateComboBoxes on
        /// comboBoxDescription.
        /// </summary>
        private void checkBoxDescription_CheckedChanged(object sender, EventArgs eventArgs)
        {
            if (!checkBoxDescription.Checked)
            {
                comboBoxDescription.Enabled = false;
                comboBoxDescription.Text = "";
            }
            else
            {
                comboBoxDescription.Enabled = true;
            }
            ValidateComboBoxes(comboBoxDescription);
        }
        /// <summary>
        /// This applies the same pattern to the Other pair. It is the last of the six toggle
        /// handlers, and each of the six pairs a check box with its own combo box.
        /// </summary>
        private void checkBoxOther_CheckedChanged(object sender, EventArgs eventArgs)
        {
            if (!checkBoxOther.Checked)
            {
                comboBoxOther.Enabled = false;
                comboBoxOther.Text = "";
            }
            else
            {
                comboBoxOther.Enabled = true;
            }
            ValidateComboBoxes(comboBoxOther);
        }
        /// <summary>
        /// Each one-line handler below passes its own combo box to ValidateComboBoxes. WinForms
        /// raises SelectionChangeCommitted only when the user commits a choice in the list, so
        /// setting SelectedIndex or Text from code does not trigger validation here.
        /// </summary>
        private void comboBoxOrderNumber_SelectionChangeCommitted(object sender, EventArgs e) { ValidateComboBoxes(comboBoxOrderNumber); }
        private void comboBoxOrderDate_SelectionChangeCommitted(object sender, EventArgs e) { ValidateComboBoxes(comboBoxOrderDate); }
        private void comboBoxCustomerNumber_SelectionChangeCommitted(object sender, EventArgs e) { ValidateComboBoxes(comboBoxCustomerNumber); }
        private void comboBoxCustomerName_SelectionChangeCommitted(object sender, EventArgs e) { ValidateComboBoxes(comboBoxCustomerName); }
        private void comboBoxCustomerOrganisationNumber_SelectionChangeCommitted(object sender, EventArgs e) { ValidateComboBoxes(comboBoxCustomerOrganisationNumber); }
        private void comboBoxTemplateNumber_SelectionChangeCommitted(object sender, EventArgs e) { ValidateComboBoxes(comboBoxTemplateNumber); }
        private void comboBoxTemplateName_SelectionChangeCommitted(object sender, EventArgs e) { ValidateComboBoxes(comboBoxTemplateName); }
        private void comboBoxAgreementReference_SelectionChangeCommitted(object sender, EventArgs e) { ValidateComboBoxes(comboBoxAgreementReference); }
        private void comboBoxPrice_SelectionChangeCommitted(object sender, EventArgs e) { ValidateComboBoxes(comboBoxPrice); }
        private void comboBoxTotalprice_SelectionChangeCommitted(object sender, EventArgs e) { ValidateComboBoxes(comboBoxTotalprice); }
        /// <summary>
        /// The Amount combo is validated both from this handler and from
        /// checkBoxAmount_CheckedChanged, so one validation path covers a list choice and a toggle.
        /// </summary>
        private void comboBoxAmount_SelectionChangeCommitted(object sender, EventArgs e) { ValidateComboBoxes(comboBoxAmount); }
        private void comboBoxOurReference_SelectionChangeCommitted(object sender, EventArgs e) { ValidateComboBoxes(comboBoxOurReference); }
        private void comboBoxCampaign_SelectionChangeCommitted(object sender, EventArgs e) { ValidateComboBoxes(comboBoxCampaign); }
        private void comboBoxSupplier_SelectionChangeCommitted(object sender, EventArgs e) { ValidateComboBoxes(comboBoxSupplier); }
        private void comboBoxDescription_SelectionChangeCommitted(object sender, EventArgs e) { ValidateComboBoxes(comboBoxDescription); }
        private void comboBoxOther_SelectionChangeCommitted(object sender, EventArgs e) { ValidateComboBoxes(comboBoxOther); }
        /// <summary>
        /// This does a linear, case-sensitive search of strDataType for the combo's exact text. The
        /// first match stores its index in intDataType and also in intFileType. For example, if the
        /// text equals strDataType[2], both fields become 2. If no entry matches, for instance when
        /// the text is empty, both fields keep their previous values.
        /// </summary>
        private void comboBoxDataType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The loop counter is a short and is assigned directly to the int fields, so each
            // stored value is an array index counted from zero.
            for (short IndexNumber = 0; IndexNumber < strDataType.Length; IndexNumber++)
            {
                if (comboBoxDataType.Text == strDataType[IndexNumber])
                {
                    intDataType = IndexNumber;
                    // Choosing a data type overwrites any file type picked earlier with the same
                    // index. A file type must therefore be chosen after the data type to stick.
                    intFileType = IndexNumber;
                    // The break stops the search at the first match, so if strDataType holds
                    // duplicate entries, the lower index wins.
                    break;
                }
            }

            // ValidateFileComboBoxes runs whether or not a match was found.
            ValidateFileComboBoxes();
        }
        /// <summary>
        /// This uses the same lookup as the data type handler, against strTextType, and sets only
        /// intTextType. No validation call follows, and intFileType and intDataType are left
        /// untouched.
        /// </summary>
        private void comboBoxTextType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            for (short IndexNumber = 0; IndexNumber < strTextType.Length; IndexNumber++)
            {
                if (comboBoxTextType.Text == strTextType[IndexNumber])
                {
                    // If two entries are equal, the first one's index is kept because the loop
                    // breaks immediately.
                    intTextType = IndexNumber;
                    break;
                }
            }
        }
        /// <summary>
        /// This sets only intFileType, by first exact match in strFileType. A later data type
        /// selection replaces this value, as comboBoxDataType_SelectionChangeCommitted shows.
        /// </summary>
        private void comboBoxFileType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            for (short IndexNumber = 0; IndexNumber < strFileType.Length; IndexNumber++)
            {
                if (comboBoxFileType.Text == strFileType[IndexNumber])
                {
                    // With no match, intFileType keeps its last value, which may have come from
                    // the data type handler.
                    intFileType = IndexNumber;
                    break;
                }
            }
        }

        /// <summary>
        /// The language code is compared exactly and case-sensitively. "en", "no" and "de" each get
        /// their own label set, and every other value falls through to the last branch, including
        /// null, an empty string or "EN". Each branch assigns the same twenty-three controls, and
        /// the final Text assignment sets the form's own caption.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // A null selectedLanguage is handled: == on strings returns false here rather than
            // throwing.
            if (selectedLanguage == "en")
            {
                groupBoxFile.Text = "File format";
                labelTextType.Text = "Delineate";
                label1.Text = "File type";
                labelDataType.Text = "Type";
                checkBoxCustomerOrganisationNumber.Text = "Organisation number";
                checkBoxCustomerName.Text = "Customer name";
                checkBoxTemplateNumber.Text = "Product number";
                checkBoxTemplateName.Text = "Product name";
                checkBoxCustomerNumber.Text = "Customer number";
                checkBoxOrderDate.Text = "Order date";
                checkBoxOrderNumber.Text = "Order number";
                buttonCancel.Text = "Cancel";
                buttonOK.Text = "OK";
                checkBoxDescription.Text = "Description";
                checkBoxAgreementReference.Text = "Contract referens";
                checkBoxOther.Text = "Notes";
                checkBoxTotalprice.Text = "Total amount";
                checkBoxAmount.Text = "Number";
                checkBoxCampaign.Text = "Campaign";
                checkBoxSupplier.Text = "Supplier";
                checkBoxOurReference.Text = "Our reference";
                // In this branch the price box's label starts with a lowercase letter, unlike its
                // neighbours.
                checkBoxPrice.Text = "amount";
                // Text without a control prefix is the Form's title bar caption.
                Text = "Export list";
            }
            else if (selectedLanguage == "no")
            {
                groupBoxFile.Text = "Filformat";
                labelTextType.Text = "Avgrense";
                label1.Text = "Filtype";
                labelDataType.Text = "Type";
                checkBoxCustomerOrganisationNumber.Text = "Organisasjonsnummer";
                checkBoxCustomerName.Text = "Kundenavn";
                checkBoxTemplateNumber.Text = "Produktnummer";
                checkBoxTemplateName.Text = "Produktnavn";
                checkBoxCustomerNumber.Text = "Kundenummer";
                checkBoxOrderDate.Text = "Ordredato";
                checkBoxOrderNumber.Text = "Ordrenummer";
                buttonCancel.Text = "Avbryt";
                buttonOK.Text = "OK";
                checkBoxDescription.Text = "Beskrivelse";
                checkBoxAgreementReference.Text = "Avtalsreferanse";
                checkBoxOther.Text = "Noteringer";
                checkBoxTotalprice.Text = "Totalbeløp";
                checkBoxAmount.Text = "Antal";
                checkBoxCampaign.Text = "Kampanje";
                checkBoxSupplier.Text = "Leverandør";
                checkBoxOurReference.Text = "Vår referanse";
                checkBoxPrice.Text = "beløp";
                Text = "Eksporter liste";
            }
            else if (selectedLanguage == "de")
            {
                // This branch sets the same controls as the others, so a control added to the form
                // must be added to all four branches to be relabelled in every language.
                groupBoxFile.Text = "Filformat";
                labelTextType.Text = "Afgrænse";
                label1.Text = "Filtype";
                labelDataType.Text = "Type";
                checkBoxCustomerOrganisationNumber.Text = "Organisationsnummer";
                checkBoxCustomerName.Text = "Kundenavn";
                checkBoxTemplateNumber.Text = "Produktnummer";
                checkBoxTemplateName.Text = "Produktnavn";
                checkBoxCustomerNumber.Text = "kundenummer";
                checkBoxOrderDate.Text = "Ordredato";
                checkBoxOrderNumber.Text = "Ordrenummer";
                buttonCancel.Text = "Afbryd";
                buttonOK.Text = "OK";
                checkBoxDescription.Text = "Beskrivelse";
                checkBoxAgreementReference.Text = "Avtalsreferanse";
                checkBoxOther.Text = "Notes";
                checkBoxTotalprice.Text = "Totalbeløb";
                checkBoxAmount.Text = "Antal";
                checkBoxCampaign.Text = "Kampagne";
                checkBoxSupplier.Text = "Leverandør";
                checkBoxOurReference.Text = "Vor reference";
                checkBoxPrice.Text = "beløb";
                Text = "Eksport liste";
            }
            else
            {
                // Any unrecognised language code lands here, so this label set also acts as the
                // default.
                groupBoxFile.Text = "Filformat";
                labelTextType.Text = "Avgränsa";
                label1.Text = "Filtyp";
                labelDataType.Text = "Typ";
                checkBoxCustomerOrganisationNumber.Text = "Kundorganisationsnummer";
                checkBoxCustomerName.Text = "Kundnamn";
                checkBoxTemplateNumber.Text = "Produktnummer";
                checkBoxTemplateName.Text = "Produktnamn";
                checkBoxCustomerNumber.Text = "Kundnummer";
                checkBoxOrderDate.Text = "Orderdatum";
                checkBoxOrderNumber.Text = "Ordernummer";
                buttonCancel.Text = "Avbryt";
                buttonOK.Text = "OK";
                checkBoxDescription.Text = "Beskrivning";
                checkBoxAgreementReference.Text = "Avtalsreferens";
                checkBoxOther.Text = "Övrigt";
                checkBoxTotalprice.Text = "Totalbelopp";
                checkBoxAmount.Text = "Antal";
                checkBoxCampaign.Text = "Kampanj";
                checkBoxSupplier.Text = "Leverantör";
                checkBoxOurReference.Text = "Vår referens";
                checkBoxPrice.Text = "Belopp";
                Text = "Exportera lista";
            }
        }

        /// <summary>
        /// Teardown runs DisposeComponents(), then base.Dispose(true), then timerWait.Dispose(). Each later step
        /// sits in a finally block, so it still runs when an earlier step throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // When disposing is false, only base.Dispose(false) runs, and DisposeComponents and
            // timerWait are not touched.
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
                        timerWait.Dispose();
                    }
                }
                // Returning here keeps base.Dispose(false) from also running after
                // base.Dispose(true) has completed.
                return;
            }
            base.Dispose(false);
        }

        #region MainDatabaseTables

        /// <summary>
        /// MainDatabaseTables pairs a Name with a ShowName. Unlike most classes below it has no
        /// Copy method, so a copy must assign both fields by hand.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                // A single empty string local is assigned to both fields, so a new instance never
                // holds null in either one.
                string empty = "";

                Name = empty;
                ShowName = empty;
            }
        }

        #endregion

        #region DocumentSize
        /// <summary>
        /// DocumentSize holds two double dimensions and a name. The constructor starts it at 0, 0
        /// and an empty name.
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
            /// Copy assigns each field from the argument onto this instance, overwriting the
            /// previous values. Because the fields are doubles and a string, later changes to copy
            /// do not alter this object. Passing null throws a NullReferenceException at the first
            /// field read.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }
        #endregion

        #region Users
        /// <summary>
        /// Users holds a name, a password, five short fields and three bool flags. The shorts start
        /// at 0 and the bools at false.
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
                // Name and Password start as empty strings rather than null.
                string empty = "";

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
            /// Copy assigns all ten fields. It takes Customer before Administrator, but the order
            /// has no effect because each assignment is independent. A field added to the class
            /// must also be added here, or Copy leaves it unchanged.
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
        #endregion

        #region Users2
        /// <summary>
        /// Users2 holds a user name, full name, password, an Admin flag and a short
        /// PasswordCriteria. It also holds UserAccess levels for read, save-new, save-changes and
        /// delete in ten areas, plus MaxSearchResults caps for six of those areas: Customer, Order,
        /// Bill, Payment, Document and Offer. The remaining fields are bool permission and Log
        /// flags.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// Template, Verification, Company and Ticket have no MaxSearchResults field. Only the
            /// six areas listed on the class carry such a cap.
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
            /// A new Users2 starts with every access level at UserAccess.None, every bool at false
            /// and PasswordCriteria at 0. Each of the six MaxSearchResults caps starts at 1 rather
            /// than 0.
            /// </summary>
            public Users2()
            {
                string empty = "";

                UserName = empty;
                FullName = empty;
                Password = empty;
                Admin = false;
                PasswordCriteria = 0;
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // The cap defaults to 1, so a fresh instance allows one result in this area until
                // it is raised.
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
            /// Copy assigns each of the 71 fields in declaration order, with one line per field, so
            /// the target ends up field-for-field equal to the argument. Adding a field means
            /// updating the constructor and this method together. Otherwise new instances or copies
            /// miss the new field.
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
        #endregion

        #region Terms
        /// <summary>
        /// Terms pairs a short day count with a name. Both start at zero or empty.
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
            /// Copy overwrites both fields. A null argument throws on reading copy.Days.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }
        #endregion

        #region Units
        /// <summary>
        /// Units pairs a Name with an Abbreviation. Both start as the same empty string local.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;
            public Units()
            {
                string empty = "";

                Name = empty;
                Abbreviation = empty;
            }
            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }
        #endregion

        #region Currencies
        /// <summary>
        /// Currencies is the only public nested data class in this file; the others are private. It
        /// holds naming, formatting and rounding settings for one currency.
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
            /// <summary>
            /// The defaults are Suffix true, Decimals 2, Round 1, a single space in StringDivider,
            /// and UseAbbreviation true. All other flags start false, Ignore and Redebit start at
            /// 0, and the three name strings start empty.
            /// </summary>
            public Currencies()
            {
                string empty = "";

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
            /// Copy assigns all fifteen fields. It lists Default before Round, unlike the
            /// declaration order, but the assignments do not depend on each other. Passing null
            /// throws at the first read.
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
        #endregion

        #region Vats
        /// <summary>
        /// Vats holds a name and a float Percentage that starts at 0.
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

            /// <summary>
            /// Copy assigns both fields. The float is copied by value, so changing copy afterwards
            /// does not affect this instance.
            /// </summary>
            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }
        #endregion

        #region PriceGroup
        /// <summary>
        /// PriceGroup carries only a Name, which starts empty.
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

        #region DatabaseConnections
        /// <summary>
        /// DatabaseConnections holds the settings for one database connection, including Username
        /// and Password as plain strings.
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
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;
            /// <summary>
            /// WindowsAuthentication, IntegratedSecurity, UserInstance and UseUserForSQLAuth all
            /// start true, and ConnectTimeOut starts at 30. Name, FileName, DataSource, Username
            /// and Password start empty.
            /// </summary>
            public DatabaseConnections()
            {
                string empty = "";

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
            /// Copy assigns all ten fields, including Password, so the target ends up holding the
            /// same credential strings as the argument.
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
        #endregion

        #region Countries
        /// <summary>
        /// Countries pairs a country Name with a Currency string. Both start empty.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;
            public Countries()
            {
                string empty = "";

                Name = empty;
                Currency = empty;
            }
            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }
        #endregion

        #region Backups
        /// <summary>
        /// Backups describes one backup entry with nine fields. It has a name and folder, short
        /// Frequency, Message and DatabaseNumber values, and bool flags for Overwrite, Database,
        /// Settings and Users.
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
            /// <summary>
            /// Every short starts at 0 and every bool starts false, so a new entry selects neither
            /// database, settings nor users.
            /// </summary>
            public Backups()
            {
                string empty = "";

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

            /// <summary>
            /// Copy assigns all nine fields in declaration order.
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
        #endregion

        #region Titles
        /// <summary>
        /// Titles carries only a Name, which starts empty.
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
        #endregion

        #region StandardDiscounts
        /// <summary>
        /// StandardDiscounts wraps a single float Percent that starts at 0.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0;
            }

            /// <summary>
            /// Copy assigns only Percent, which is the class's single field.
            /// </summary>
            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }
        #endregion

        #region StreamString
        public partial class StreamString
        {
            /// <summary>
            /// ioStream and streamEncoding have no initialiser, so both stay null until they are
            /// assigned.
            /// </summary>
            public Stream ioStream;
            public UnicodeEncoding streamEncoding;
        }
        #endregion

    }
    #endregion
}
