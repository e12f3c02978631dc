/*
 * Localizes and supports the database settings dialog, and defines the plain data records it uses.
 * SetSelectedLanguage picks one of five fixed caption sets from a short language code and writes
 * it into the form's controls. It works only on control state and has no links to the other
 * members. The customer folder Browse handler copies a picked folder into its text box. Dispose
 * releases the designer components, the base form and the timerWait field in a fixed order, with
 * cleanup continuing past failures. The nested classes hold settings, table names, page sizes and
 * per-user rights, and the constructors start fields at empty, zero, false or None.
 */
namespace Ekonomi {
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Windows.Forms;

    public partial class DatabaseSettings : Form {
        /// <summary>
        /// Rewrites the visible text of the dialog for a language code. Each of the five branches
        /// assigns the same 54 properties in the same order, so a second call with another code
        /// fully replaces the first call's captions. A control added to only some branches would
        /// keep stale text after a switch. Nothing is read back or returned, and nothing is stored
        /// about which language was chosen.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage) {
            // The == comparisons are exact, case-sensitive and ordinal, so "EN", "en-US" or " en"
            // match none of the named codes and fall through to the last branch.
            if (selectedLanguage == "en") {
                // groupBox2 is the frame around the customer number settings; its caption is set
                // here along with the other customer number captions.
                this.groupBox2.Text = "Customer number";
                this.checkBoxCustomerNumberGenerate.Text = "Generate customer number automatically";
                this.labelCustomerNumberIncreament.Text = "Increase with";
                this.labelCustomerNumberMin.Text = "Lowest customer number";
                this.groupBoxPriceGroup.Text = "Price group name";
                this.labelPriceGroup5.Text = "Price group 5";
                this.labelPriceGroup4.Text = "Price group 4";
                this.labelPriceGroup3.Text = "Price group 3";
                this.labelPriceGroup2.Text = "Price group 2";
                this.labelPriceGroup1.Text = "Price group 1";
                // textBoxPriceGroup1 is an editable field, not a label, so every branch writes
                // "PG1" into it. Any price group name already in that box is replaced whenever
                // this method runs, so it has to run before saved names are loaded into the box,
                // or the saved name is lost.
                this.textBoxPriceGroup1.Text = "PG1";
                this.groupBoxOrderNumber.Text = "Item ordernumber";
                this.labelFeeNumberIncreament.Text = "Increase with";
                this.labelFeeNumberMin.Text = "Lowest ordernummer for fees";
                this.labelAgreementNumberIncreament.Text = "Increase with";
                this.labelAgreementNumberMin.Text = "Lowest ordernumber for contracts";
                this.labelorderNumberIncreament.Text = "Increase with";
                // This checkbox text is longer than the others and is set in every branch, so its
                // layout must fit the longest translation, not only this one.
                this.checkBoxOrderNumberSeparate.Text = "Use separate order number systems for different item types";
                this.labelOrderNumberMin.Text = "Lowest ordernummer for items";
                this.groupBoxCreditBillNumber.Text = "Credit invoice number";
                this.labelCreditBillNumberIncreament.Text = "Increase with";
                this.labelCreditBillNumberMin.Text = "Lowest credit invoice number";
                this.groupBoxBillRemind.Text = "Reminder";
                this.checkBoxBillRemindUpdate.Text = "Update description";
                this.checkBoxBillRemindRebill.Text = "Re-bill unpaid fees";
                this.checkBoxBillRemind.Text = "Maximum one fee for each reminder";
                this.labelBillRemindFee.Text = "Add fee upon reminder";
                this.labelBillRemindMax.Text = "Maximum number of reminders";
                this.groupBoxBillNumber.Text = "Invoice number";
                this.labelBillNumberIncreament.Text = "Increase with";
                this.labelBillNumberMin.Text = "Lowest invoice number";
                // The four tab pages are captioned here in index order, customer, order, invoice
                // and case, and the other branches give the same pages the same meanings.
                this.tabPage1.Text = "Customer";
                this.groupBoxCustomerFile.Text = "Storing files on customers";
                this.buttonCustomerFileBrowse.Text = "Browse";
                this.radioButtonCustomerFileFolder.Text = "Store in directory";
                this.radioButtonCustomerFileDatabase.Text = "Store in database";
                this.radioButtonCustomerFileNone.Text = "Do not store";
                this.tabPage2.Text = "Order";
                this.groupBoxOfferNumber.Text = "Quotation- / Order number";
                this.labelOfferNumberIncrement.Text = "Increase with";
                this.labelOfferNumberMin.Text = "Lowest quotation- / Order number";
                this.tabPage3.Text = "Invoice";
                this.tabPage4.Text = "Case";
                this.groupBoxNoteFile.Text = "Storing files on notes";
                this.buttonNoteFileBrowse.Text = "Browse";
                this.radioButtonNoteFileFolder.Text = "Store in directory";
                this.radioButtonNoteFileDatabase.Text = "Store in database";
                this.radioButtonNoteFileNone.Text = "Do not store";
                this.groupBoxTicket.Text = "Case number";
                this.labelTicketNumberIncreament.Text = "Increase with";
                this.labelTicketNumberMin.Text = "Minimum case number";
                // Cancel and OK are part of the same full set, so a branch that skipped them would
                // leave the button text from the previous language.
                this.buttonCancel.Text = "Cancel";
                this.buttonOK.Text = "OK";
                // Assigning this.Text changes the form's own title bar caption, not a control's.
                this.Text = "Database settings";
            } else if (selectedLanguage == "no") {
                this.groupBox2.Text = "Kundenummer";
                this.checkBoxCustomerNumberGenerate.Text = "Generere kundenummer automatisk";
                this.labelCustomerNumberIncreament.Text = "Øke med";
                this.labelCustomerNumberMin.Text = "Laveste Kundnummer";
                this.groupBoxPriceGroup.Text = "Prisgruppenavn";
                this.labelPriceGroup5.Text = "Prisgruppe 5";
                this.labelPriceGroup4.Text = "Prisgruppe 4";
                this.labelPriceGroup3.Text = "Prisgruppe 3";
                this.labelPriceGroup2.Text = "Prisgruppe 2";
                this.labelPriceGroup1.Text = "Prisgruppe 1";
                this.textBoxPriceGroup1.Text = "PG1";
                this.groupBoxOrderNumber.Text = "Artikkelordernummer";
                this.labelFeeNumberIncreament.Text = "Øke med";
                this.labelFeeNumberMin.Text = "Minste ordrenummer for avgifter";
                this.labelAgreementNumberIncreament.Text = "Øke med";
                this.labelAgreementNumberMin.Text = "Minste ordrenummer for avtaler";
                this.labelorderNumberIncreament.Text = "Øke med";
                // This checkbox caption is rewritten here exactly as in the other branches, so
                // later code should read its Checked state and never its text.
                this.checkBoxOrderNumberSeparate.Text = "Bruk separat ordernåmmersystem för olika typer";
                this.labelOrderNumberMin.Text = "Minste artikkelordernummer";
                this.groupBoxCreditBillNumber.Text = "Kredittfakturanummer";
                this.labelCreditBillNumberIncreament.Text = "Øke med";
                this.labelCreditBillNumberMin.Text = "Minste kredittfakturanummer";
                this.groupBoxBillRemind.Text = "Påminnelse";
                this.checkBoxBillRemindUpdate.Text = "Oppdatere beskrivelse";
                this.checkBoxBillRemindRebill.Text = "Omfakturere ubetalte avgifter";
                this.checkBoxBillRemind.Text = "Maksimum en påminnesleavgift per faktura";
                this.labelBillRemindFee.Text = "Legg til avgift ved påminnelse";
                this.labelBillRemindMax.Text = "Maksimum antall purringer";
                this.groupBoxBillNumber.Text = "Fakturanummer";
                this.labelBillNumberIncreament.Text = "Øke med";
                this.labelBillNumberMin.Text = "Minste fakturanummer";
                this.tabPage1.Text = "Kunde";
                this.groupBoxCustomerFile.Text = "Lagre filer på kunder";
                this.buttonCustomerFileBrowse.Text = "Bla";
                this.radioButtonCustomerFileFolder.Text = "Lagre i mappe";
                this.radioButtonCustomerFileDatabase.Text = "Lagre i database";
                this.radioButtonCustomerFileNone.Text = "Lagre ikke";
                this.tabPage2.Text = "Ordre";
                this.groupBoxOfferNumber.Text = "Tilbud- / Ordrenummer";
                this.labelOfferNumberIncrement.Text = "Øke med";
                this.labelOfferNumberMin.Text = "Minste offert- / ordrenummer";
                this.tabPage3.Text = "Faktura";
                this.tabPage4.Text = "Sak";
                this.groupBoxNoteFile.Text = "Lagre filer på notatene";
                this.buttonNoteFileBrowse.Text = "Bla";
                this.radioButtonNoteFileFolder.Text = "Lagre i mappe";
                this.radioButtonNoteFileDatabase.Text = "Lagre i database";
                this.radioButtonNoteFileNone.Text = "Lagre ikke";
                this.groupBoxTicket.Text = "Saksnummer";
                this.labelTicketNumberIncreament.Text = "Øke med";
                this.labelTicketNumberMin.Text = "Minimum saksnummer";
                this.buttonCancel.Text = "Avbryt";
                // "OK" is the same in every branch but is still assigned, so each branch stays a
                // complete, self-contained set of captions.
                this.buttonOK.Text = "OK";
                this.Text = "Databaseinnstillinger";
            } else if (selectedLanguage == "de") {
                this.groupBox2.Text = "Kundenummer";
                this.checkBoxCustomerNumberGenerate.Text = "Generer kundenummer automatisk";
                this.labelCustomerNumberIncreament.Text = "Øges med";
                this.labelCustomerNumberMin.Text = "Laveste Kundnummer";
                this.groupBoxPriceGroup.Text = "Prisgruppenavn";
                this.labelPriceGroup5.Text = "Prisgruppe 5";
                this.labelPriceGroup4.Text = "Prisgruppe 4";
                this.labelPriceGroup3.Text = "Prisgruppe 3";
                this.labelPriceGroup2.Text = "Prisgruppe 2";
                this.labelPriceGroup1.Text = "Prisgruppe 1";
                this.textBoxPriceGroup1.Text = "PG1";
                this.groupBoxOrderNumber.Text = "Vareordernummer";
                this.labelFeeNumberIncreament.Text = "Øges med";
                this.labelFeeNumberMin.Text = "Mindste ordrenummer for gebyrer";
                this.labelAgreementNumberIncreament.Text = "Øges med";
                this.labelAgreementNumberMin.Text = "Mindste ordrenummer for aftaler";
                this.labelorderNumberIncreament.Text = "Øges med";
                this.checkBoxOrderNumberSeparate.Text = "Brug separat ordernummersystem för olika typer";
                this.labelOrderNumberMin.Text = "Mindste vareordernummer";
                this.groupBoxCreditBillNumber.Text = "Kreditfakturanummer";
                this.labelCreditBillNumberIncreament.Text = "Øges med";
                this.labelCreditBillNumberMin.Text = "Mindste kreditfakturanummer";
                this.groupBoxBillRemind.Text = "Påmindelse";
                this.checkBoxBillRemindUpdate.Text = "Opdatere beskrivelse";
                this.checkBoxBillRemindRebill.Text = "omfakturere ubetalte gebyrer";
                // Only the caption of checkBoxBillRemind changes here; its checked state is left
                // as it was, so switching language never changes a setting.
                this.checkBoxBillRemind.Text = "Højst et rykkergebyr pr faktura";
                this.labelBillRemindFee.Text = "Tilføj gebyr ved påmindelse";
                this.labelBillRemindMax.Text = "Maksimalt antal rykkere";
                this.groupBoxBillNumber.Text = "Fakturanummer";
                this.labelBillNumberIncreament.Text = "Øges med";
                this.labelBillNumberMin.Text = "Mindste fakturanummer";
                this.tabPage1.Text = "Kunde";
                this.groupBoxCustomerFile.Text = "Lagring af filer på kunder";
                this.buttonCustomerFileBrowse.Text = "Gennemse";
                this.radioButtonCustomerFileFolder.Text = "Lagra i mappe";
                this.radioButtonCustomerFileDatabase.Text = "Lagre i database";
                this.radioButtonCustomerFileNone.Text = "Lagre ikke";
                this.tabPage2.Text = "Ordre";
                this.groupBoxOfferNumber.Text = "Tilbud- / Ordrenummer";
                this.labelOfferNumberIncrement.Text = "Øges med";
                this.labelOfferNumberMin.Text = "Mindste Offer- / ordrenummer";
                this.tabPage3.Text = "Faktura";
                this.tabPage4.Text = "Sag";
                this.groupBoxNoteFile.Text = "Lagring af filer på noter";
                this.buttonNoteFileBrowse.Text = "Gennemse";
                this.radioButtonNoteFileFolder.Text = "Lagra i mappe";
                this.radioButtonNoteFileDatabase.Text = "Lagre i database";
                this.radioButtonNoteFileNone.Text = "Lagre ikke";
                this.groupBoxTicket.Text = "Sagsnummer";
                this.labelTicketNumberIncreament.Text = "Øges med";
                this.labelTicketNumberMin.Text = "Minimum sagsnimmer";
                this.buttonCancel.Text = "Afbryd";
                this.buttonOK.Text = "OK";
                this.Text = "Databaseindstillinger";
            } else if (selectedLanguage == "fi") {
                this.groupBox2.Text = "Asiakasnumero";
                this.checkBoxCustomerNumberGenerate.Text = "Generera kundnummer automatiskt";
                this.labelCustomerNumberIncreament.Text = "Öka med";
                this.labelCustomerNumberMin.Text = "Minsta Asiakasnummer";
                this.groupBoxPriceGroup.Text = "Nimi på Hintagrupper";
                this.labelPriceGroup5.Text = "Hintagrupp 5";
                this.labelPriceGroup4.Text = "Pridgrupp 4";
                this.labelPriceGroup3.Text = "Hintagrupp 3";
                this.labelPriceGroup2.Text = "Hintagrupp 2";
                this.labelPriceGroup1.Text = "Hintagrupp 1";
                this.textBoxPriceGroup1.Text = "PG1";
                this.groupBoxOrderNumber.Text = "Artikkeliordernummer";
                this.labelFeeNumberIncreament.Text = "Öka med";
                this.labelFeeNumberMin.Text = "Minsta ordernummer för avgifter";
                this.labelAgreementNumberIncreament.Text = "Öka med";
                this.labelAgreementNumberMin.Text = "Minsta ordernummer för avtal";
                this.labelorderNumberIncreament.Text = "Öka med";
                this.checkBoxOrderNumberSeparate.Text = "Använd separat ordernummersystem för olika typer";
                this.labelOrderNumberMin.Text = "Minsta artikelordernummer";
                this.groupBoxCreditBillNumber.Text = "Luottolaskutusnummer";
                this.labelCreditBillNumberIncreament.Text = "Öka med";
                this.labelCreditBillNumberMin.Text = "Minsta kreditfakturanummer";
                this.groupBoxBillRemind.Text = "Muistutus";
                this.checkBoxBillRemindUpdate.Text = "Uppdatera beskrivning";
                this.checkBoxBillRemindRebill.Text = "Noinfakturera obetalda avgifter";
                this.checkBoxBillRemind.Text = "Maximalt en muistutusavgift per faktura";
                this.labelBillRemindFee.Text = "Lägg että avgift vid muistutus";
                this.labelBillRemindMax.Text = "Maximalt antal muistutusr";
                this.groupBoxBillNumber.Text = "Laskunummer";
                this.labelBillNumberIncreament.Text = "Öka med";
                this.labelBillNumberMin.Text = "Minsta fakturanummer";
                this.tabPage1.Text = "Asiakas";
                this.groupBoxCustomerFile.Text = "Lagring av filer på kunder";
                this.buttonCustomerFileBrowse.Text = "Bläddra";
                this.radioButtonCustomerFileFolder.Text = "Lagra i katalog";
                this.radioButtonCustomerFileDatabase.Text = "Lagra i databasen";
                this.radioButtonCustomerFileNone.Text = "Lagra inte";
                this.tabPage2.Text = "Tilata";
                this.groupBoxOfferNumber.Text = "Offert- / Tilatanummer";
                this.labelOfferNumberIncrement.Text = "Öka med";
                this.labelOfferNumberMin.Text = "Minsta offert- / ordernummer";
                this.tabPage3.Text = "Lasku";
                this.tabPage4.Text = "Ärende";
                this.groupBoxNoteFile.Text = "Lagring av filer på huomautusar";
                this.buttonNoteFileBrowse.Text = "Bläddra";
                this.radioButtonNoteFileFolder.Text = "Lagra i katalog";
                this.radioButtonNoteFileDatabase.Text = "Lagra i databasen";
                this.radioButtonNoteFileNone.Text = "Lagra inte";
                this.groupBoxTicket.Text = "Ärendenummer";
                this.labelTicketNumberIncreament.Text = "Öka med";
                this.labelTicketNumberMin.Text = "Minsta Ärendenummer";
                this.buttonCancel.Text = "Peruuttaa";
                this.buttonOK.Text = "OK";
                this.Text = "Databasinställningar";
            } else {
                // When adding or renaming a control caption, this branch needs the same change as
                // the four above, because it is the one most users with an unlisted code will see.
                this.groupBox2.Text = "Kundnummer";
                this.checkBoxCustomerNumberGenerate.Text = "Generera kundnummer automatiskt";
                this.labelCustomerNumberIncreament.Text = "Öka med";
                this.labelCustomerNumberMin.Text = "Minsta Kundnummer";
                this.groupBoxPriceGroup.Text = "Namn på Prisgrupper";
                this.labelPriceGroup5.Text = "Prisgrupp 5";
                this.labelPriceGroup4.Text = "Pridgrupp 4";
                this.labelPriceGroup3.Text = "Prisgrupp 3";
                this.labelPriceGroup2.Text = "Prisgrupp 2";
                this.labelPriceGroup1.Text = "Prisgrupp 1";
                this.textBoxPriceGroup1.Text = "PG1";
                this.groupBoxOrderNumber.Text = "Artikelordernummer";
                this.labelFeeNumberIncreament.Text = "Öka med";
                this.labelFeeNumberMin.Text = "Minsta ordernummer för avgifter";
                this.labelAgreementNumberIncreament.Text = "Öka med";
                this.labelAgreementNumberMin.Text = "Minsta ordernummer för avtal";
                this.labelorderNumberIncreament.Text = "Öka med";
                this.checkBoxOrderNumberSeparate.Text = "Använd separat ordernummersystem för olika typer";
                this.labelOrderNumberMin.Text = "Minsta artikelordernummer";
                this.groupBoxCreditBillNumber.Text = "Kreditfakturanummer";
                this.labelCreditBillNumberIncreament.Text = "Öka med";
                this.labelCreditBillNumberMin.Text = "Minsta kreditfakturanummer";
                this.groupBoxBillRemind.Text = "Påminnelse";
                this.checkBoxBillRemindUpdate.Text = "Uppdatera beskrivning";
                this.checkBoxBillRemindRebill.Text = "Omfakturera obetalda avgifter";
                this.checkBoxBillRemind.Text = "Maximalt en påminnelseavgift per faktura";
                this.labelBillRemindFee.Text = "Lägg till avgift vid påminnelse";
                this.labelBillRemindMax.Text = "Maximalt antal påminnelser";
                this.groupBoxBillNumber.Text = "Fakturanummer";
                this.labelBillNumberIncreament.Text = "Öka med";
                this.labelBillNumberMin.Text = "Minsta fakturanummer";
                this.tabPage1.Text = "Kund";
                this.groupBoxCustomerFile.Text = "Lagring av filer på kunder";
                this.buttonCustomerFileBrowse.Text = "Bläddra";
                this.radioButtonCustomerFileFolder.Text = "Lagra i katalog";
                this.radioButtonCustomerFileDatabase.Text = "Lagra i databasen";
                this.radioButtonCustomerFileNone.Text = "Lagra inte";
                this.tabPage2.Text = "Order";
                this.groupBoxOfferNumber.Text = "Offert- / Ordernummer";
                this.labelOfferNumberIncrement.Text = "Öka med";
                this.labelOfferNumberMin.Text = "Minsta offert- / ordernummer";
                this.tabPage3.Text = "Faktura";
                this.tabPage4.Text = "Ärende";
                this.groupBoxNoteFile.Text = "Lagring av filer på noteringar";
                this.buttonNoteFileBrowse.Text = "Bläddra";
                this.radioButtonNoteFileFolder.Text = "Lagra i katalog";
                this.radioButtonNoteFileDatabase.Text = "Lagra i databasen";
                this.radioButtonNoteFileNone.Text = "Lagra inte";
                this.groupBoxTicket.Text = "Ärendenummer";
                this.labelTicketNumberIncreament.Text = "Öka med";
                this.labelTicketNumberMin.Text = "Minsta Ärendenummer";
                this.buttonCancel.Text = "Avbryt";
                this.buttonOK.Text = "OK";
                // The form title is set last in every branch, so a caller reading this.Text after
                // the call sees the caption for the chosen language.
                this.Text = "Databasinställningar";
            }
        }

        /// <summary>
        /// Fills the customer file folder text box from the shared folderBrowserDialog field. The
        /// same dialog instance is reused each time, so a path picked earlier stays in its
        /// SelectedPath.
        /// </summary>
        private void buttonCustomerFileBrowse_Click(object sender, EventArgs e) {
            // The && evaluates from the left, so SelectedPath is read only after the user pressed
            // OK. Cancel, closing the dialog, or an OK with an empty path all leave the text box
            // unchanged, and no empty string is ever written into it.
            if ((this.folderBrowserDialog.ShowDialog() == DialogResult.OK) && !string.IsNullOrEmpty(this.folderBrowserDialog.SelectedPath)) {
                // Only the text box is updated here. The storage radio buttons are not touched, so
                // picking a folder does not by itself switch the mode to directory storage.
                this.textBoxCustomerFileFolder.Text = this.folderBrowserDialog.SelectedPath;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                try {
                    // DisposeComponents runs before the base form is disposed, while the controls still exist.
                    this.DisposeComponents();
                } finally {
                    // The nested finally blocks make each later step run even when an earlier one
                    // throws. base.Dispose(true) runs if DisposeComponents fails, and timerWait is disposed if
                    // the base call fails. If several steps throw, the caller sees only the last
                    // exception.
                    try {
                        base.Dispose(true);
                    } finally {
                        this.timerWait.Dispose();
                    }
                }
            } else {
                // The finalizer path only passes false to the base class and leaves DisposeComponents and
                // timerWait alone, since those objects may already have been finalized.
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Pairs a table's Name with a ShowName. Both fields start as empty strings rather than
        /// null, so code can concatenate or compare them on a fresh instance without null checks.
        /// </summary>
        private class MainDatabaseTables {
            public string Name;
            public string ShowName;

            public MainDatabaseTables() {
                // Both fields are given the same empty string. Strings are immutable, so later
                // assigning one field never changes the other.
                string empty = string.Empty;
                this.Name = empty;
                this.ShowName = empty;
            }
        }

        /// <summary>
        /// Holds a named document size as two doubles, X and Y. A new instance is all zero with an
        /// empty name, so a size that was never filled in can be recognised by X and Y both being
        /// 0.0.
        /// </summary>
        private class DocumentSize {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize() {
                // The units of X and Y are set by whoever fills them; these defaults only make the
                // new instance zero-sized.
                this.X = 0.0;
                this.Y = 0.0;
                this.Name = "";
            }

            /// <summary>
            /// Overwrites this instance in place with the values of copy instead of returning a new
            /// object, so every existing reference to this instance sees the new size. Passing null
            /// throws a NullReferenceException on the first read. Copying an instance onto itself
            /// leaves it unchanged.
            /// </summary>
            public void Copy(DatabaseSettings.DocumentSize copy) {
                this.X = copy.X;
                this.Y = copy.Y;
                // Name is copied as a reference, which is enough because strings cannot be
                // modified; later changes to one instance's Name never reach the other.
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds one user's login name, password and rights. Five rights are short values and three
        /// are bools. A fresh instance has empty strings, all shorts at 0 and all bools false, so
        /// it grants nothing until values are assigned.
        /// </summary>
        private class Users {
            public string Name;
            public string Password;
            /// <summary>
            /// These five rights are shorts, not bools. The code here only ever sets them to 0 or
            /// copies them, so any meaning of other values lies with the code that reads them.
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
            /// Every field is set explicitly here, including those that would already be 0 or
            /// false, so the defaults stay visible in one place.
            /// </summary>
            public Users() {
                string empty = string.Empty;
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
            /// Copies all ten fields of copy onto this instance, overwriting it in place. The
            /// fields are independent, so Customer being assigned before Administrator makes no
            /// difference. A field added to Users must also be added here and in the constructor,
            /// or Copy will quietly leave it at its old value.
            /// </summary>
            public void Copy(DatabaseSettings.Users copy) {
                this.Name = copy.Name;
                // The password string is copied as a reference along with the other fields, so
                // after Copy both instances hold the same value.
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

        private partial class Users2 {
            /// <summary>
            /// Users2 is a fuller per-user record than Users: login and full name, password, an
            /// admin flag and a PasswordCriteria number. It adds a UserAccess level per action for
            /// each data area, search limits for some areas, feature switches and logging flags.
            /// </summary>
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            /// <summary>
            /// PasswordCriteria starts at 0 in the constructor. No values are read or checked here,
            /// so its accepted range lies with the code that reads it.
            /// </summary>
            public short PasswordCriteria;
            /// <summary>
            /// Each data area has the same four UserAccess fields: Read, SaveNew, SaveChanges and
            /// Delete. Rights are set per action, so a user can be allowed to read an area without
            /// being allowed to change it.
            /// </summary>
            public DatabaseSettings.UserAccess CustomerRead;
            public DatabaseSettings.UserAccess CustomerSaveNew;
            public DatabaseSettings.UserAccess CustomerSaveChanges;
            public DatabaseSettings.UserAccess CustomerDelete;
            /// <summary>
            /// Six of the ten areas (customer, order, bill, payment, document and offer) carry a
            /// MaxSearchResults count. The template, verification, company and ticket areas have
            /// access levels only.
            /// </summary>
            public int CustomerMaxSearchResults;
            /// <summary>
            /// Template rights follow the same four-action pattern as the customer area but have no
            /// search limit field.
            /// </summary>
            public DatabaseSettings.UserAccess TemplateRead;
            public DatabaseSettings.UserAccess TemplateSaveNew;
            public DatabaseSettings.UserAccess TemplateSaveChanges;
            public DatabaseSettings.UserAccess TemplateDelete;
            public DatabaseSettings.UserAccess OrderRead;
            public DatabaseSettings.UserAccess OrderSaveNew;
            public DatabaseSettings.UserAccess OrderSaveChanges;
            public DatabaseSettings.UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            public DatabaseSettings.UserAccess BillRead;
            public DatabaseSettings.UserAccess BillSaveNew;
            public DatabaseSettings.UserAccess BillSaveChanges;
            public DatabaseSettings.UserAccess BillDelete;
            public int BillMaxSearchResults;
            public DatabaseSettings.UserAccess PaymentRead;
            public DatabaseSettings.UserAccess PaymentSaveNew;
            public DatabaseSettings.UserAccess PaymentSaveChanges;
            public DatabaseSettings.UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            /// <summary>
            /// Verification, company and ticket areas also have only the four access fields, with
            /// no search limit.
            /// </summary>
            public DatabaseSettings.UserAccess VerificationRead;
            public DatabaseSettings.UserAccess VerificationSaveNew;
            public DatabaseSettings.UserAccess VerificationSaveChanges;
            public DatabaseSettings.UserAccess VerificationDelete;
            public DatabaseSettings.UserAccess CompanyRead;
            public DatabaseSettings.UserAccess CompanySaveNew;
            public DatabaseSettings.UserAccess CompanySaveChanges;
            public DatabaseSettings.UserAccess CompanyDelete;
            public DatabaseSettings.UserAccess TicketRead;
            public DatabaseSettings.UserAccess TicketSaveNew;
            public DatabaseSettings.UserAccess TicketSaveChanges;
            public DatabaseSettings.UserAccess TicketDelete;
            public DatabaseSettings.UserAccess DocumentRead;
            public DatabaseSettings.UserAccess DocumentSaveNew;
            public DatabaseSettings.UserAccess DocumentSaveChanges;
            public DatabaseSettings.UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            public DatabaseSettings.UserAccess OfferRead;
            public DatabaseSettings.UserAccess OfferSaveNew;
            public DatabaseSettings.UserAccess OfferSaveChanges;
            public DatabaseSettings.UserAccess OfferDelete;
            public int OfferMaxSearchResults;
            /// <summary>
            /// These bools are feature switches that are not tied to a data area, such as printing,
            /// settings, backup, export and e-mail. All start false.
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
            /// The logging flags come in single and Multi pairs for select, update, insert and
            /// delete, plus single flags for export, print and email. Each pair member is a
            /// separate field, so the one-row and many-row variants can be turned on independently.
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
            /// A new Users2 grants nothing. Names and password are empty, Admin is false, every
            /// UserAccess field is UserAccess.None, every feature and logging flag is false, and
            /// every search limit is 1.
            /// </summary>
            public Users2() {
                string empty = string.Empty;
                this.UserName = empty;
                this.FullName = empty;
                this.Password = empty;
                this.Admin = false;
                this.PasswordCriteria = 0;
                // Every access field of every area is set to UserAccess.None, so a user created
                // without further setup cannot read, create, change or delete anything.
                this.CustomerRead = DatabaseSettings.UserAccess.None;
                this.CustomerSaveNew = DatabaseSettings.UserAccess.None;
                this.CustomerSaveChanges = DatabaseSettings.UserAccess.None;
                this.CustomerDelete = DatabaseSettings.UserAccess.None;
                // The search limits start at 1 rather than 0, so a fresh user's limit is a small
                // positive count instead of zero.
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = DatabaseSettings.UserAccess.None;
                this.TemplateSaveNew = DatabaseSettings.UserAccess.None;
                this.TemplateSaveChanges = DatabaseSettings.UserAccess.None;
                this.TemplateDelete = DatabaseSettings.UserAccess.None;
                this.OrderRead = DatabaseSettings.UserAccess.None;
                this.OrderSaveNew = DatabaseSettings.UserAccess.None;
                this.OrderSaveChanges = DatabaseSettings.UserAccess.None;
                this.OrderDelete = DatabaseSettings.UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = DatabaseSettings.UserAccess.None;
                this.BillSaveNew = DatabaseSettings.UserAccess.None;
                this.BillSaveChanges = DatabaseSettings.UserAccess.None;
                this.BillDelete = DatabaseSettings.UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = DatabaseSettings.UserAccess.None;
                this.PaymentSaveNew = DatabaseSettings.UserAccess.None;
                this.PaymentSaveChanges = DatabaseSettings.UserAccess.None;
                this.PaymentDelete = DatabaseSettings.UserAccess.None;
                // PaymentMaxSearchResults gets the same default of 1 as the other five limits.
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = DatabaseSettings.UserAccess.None;
                this.VerificationSaveNew = DatabaseSettings.UserAccess.None;
                this.VerificationSaveChanges = DatabaseSettings.UserAccess.None;
                this.VerificationDelete = DatabaseSettings.UserAccess.None;
                this.CompanyRead = DatabaseSettings.UserAccess.None;
                this.CompanySaveNew = DatabaseSettings.UserAccess.None;
                this.CompanySaveChanges = DatabaseSettings.UserAccess.None;
                this.CompanyDelete = DatabaseSettings.UserAccess.None;
                this.TicketRead = DatabaseSettings.UserAccess.None;
                this.TicketSaveNew = DatabaseSettings.UserAccess.None;
                this.TicketSaveChanges = DatabaseSettings.UserAccess.None;
                this.TicketDelete = DatabaseSettings.UserAccess.None;
                this.DocumentRead = DatabaseSettings.UserAccess.None;
                this.DocumentSaveNew = DatabaseSettings.UserAccess.None;
                this.DocumentSaveChanges = DatabaseSettings.UserAccess.None;
                this.DocumentDelete = DatabaseSettings.UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = DatabaseSettings.UserAccess.None;
                this.OfferSaveNew = DatabaseSettings.UserAccess.None;
                this.OfferSaveChanges = DatabaseSettings.UserAccess.None;
                this.OfferDelete = DatabaseSettings.UserAccess.None;
                this.OfferMaxSearchResults = 1;
                // The feature switches and all logging flags start false, so nothing is logged and
                // no extra feature is enabled until the record is filled from stored settings.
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
                // A field added to Users2 needs its default here as well, since this constructor
                // sets every field explicitly and keeps the all-off starting state complete.
                this.LogEmail = false;
            }
        }
    }
}
