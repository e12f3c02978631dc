/*
 * Localizes the company form's captions, saves and restores the form's screen position through a
 * small binary file, saves the company when one checkbox is toggled, tears the form down, and
 * declares the private record classes the form works with. SetSelectedLanguage rewrites the
 * captions in one pass, so it can be called again at any time to switch language. SaveForm and
 * LoadForm share one file, Company.frm in formDirectory, and one format: a tag string followed by
 * X and Y as text. Both retry failed attempts with a pause of timeBetweenSaveLoad between them and
 * report the outcome as a bool instead of throwing. The nested record classes are plain field
 * holders; most set their defaults in a constructor and offer Copy to overwrite one instance's
 * fields from another.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Company : Form
    {
        /// <summary>
        /// Picks the caption set by exact, case-sensitive comparison of the code. "en", "no", "de"
        /// and "fi" each have a branch, and anything else, including null, an empty string or "EN",
        /// falls through to the final branch with Swedish captions. Every branch assigns the same
        /// set of controls, so calling this again fully replaces the previous language. A control
        /// added to the form must be added to all five branches, or it keeps whatever text it had
        /// before the switch.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // English branch. Besides labels and buttons it also sets the tab page titles, a list
            // column header and the window title.
            if (selectedLanguage == "en")
            {
                this.labelCustomerCountry.Text = "Country";
                this.labelCustomerCity.Text = "City";
                this.labelCustomerZipCode.Text = "Zip code";
                this.labelCustomerAddress2.Text = "Address 2";
                this.labelCustomerAddress1.Text = "Address 1";
                this.labelCustomerName.Text = "Name";
                this.labelCustomerOrganisationNumber.Text = "Org. number";
                this.buttonNew.Text = "New";
                this.buttonDelete.Text = "Delete";
                this.buttonClose.Text = "Close";
                this.labelOurReferenceTitle.Text = "Title";
                this.buttonOurReferenceDelete.Text = "Delete";
                this.buttonOurReferenceClear.Text = "Clear";
                this.buttonOurReferenceSaveChanges.Text = "Save Changes";
                this.buttonOurReferenceSaveNew.Text = "Save New";
                this.labelOurReferencePhone.Text = "Phone";
                this.labelOurReferenceEmail.Text = "E-mail";
                this.labelOurReferenceOther.Text = "Notes";
                this.labelOurReferenceName.Text = "Name";
                this.columnHeaderYourReferenceName.Text = "Name";
                // The Browse buttons for template paths 1 to 4 and 7 are named buttonBillBrowseN,
                // but those for paths 5 and 6 are named buttonBrowse5 and buttonBrowse6, so a
                // search by the buttonBillBrowse pattern alone misses two of them.
                this.buttonBillBrowse4.Text = "Browse";
                this.buttonBillBrowse3.Text = "Browse";
                this.buttonBillBrowse2.Text = "Browse";
                this.buttonBillBrowse1.Text = "Browse";
                // Tab page titles are set here as well, so the tab headers follow the language
                // along with the controls inside them.
                this.tabPageReference.Text = "Our reference";
                this.labelOurReferenceUser.Text = "Associate with users";
                this.checkBoxCommon.Text = "All companies";
                this.tabPageBill.Text = "Printing templates";
                // labelBillPath1 to labelBillPath7 name the seven kinds of printing template, from
                // invoice to quotation. Every branch keeps the same numbering, so a path label's
                // meaning never changes with the language.
                this.labelBillPath7.Text = "Quotation";
                this.buttonBillBrowse7.Text = "Browse";
                this.labelBillPath6.Text = "Contract documents";
                this.labelBillPath5.Text = "Customer documents";
                this.buttonBrowse6.Text = "Browse";
                this.buttonBrowse5.Text = "Browse";
                this.labelBillPath4.Text = "Termination confirmation";
                this.labelBillPath3.Text = "Credit invoice";
                this.labelBillPath2.Text = "Reminder";
                this.labelBillPath1.Text = "Invoice";
                this.labelBillFileName.Text = "File for printing template";
                this.button1.Text = "button1";
                this.labelEmail.Text = "E-mail";
                this.labelPhone.Text = "Phone";
                this.labelFax.Text = "Fax";
                this.labelWeb.Text = "Webpage";
                // Bankgiro and PlusGiro carry the same text in every branch, so they need no
                // change when a language is added.
                this.labelBankgiro.Text = "Bankgiro";
                this.labelPlusGiro.Text = "PlusGiro";
                this.labelDomicile.Text = "Registered office";
                this.labelAccount.Text = "Account no";
                this.groupBoxBankAccount.Text = "Account";
                this.labelVatNumber.Text = "VAT number";
                // Setting this.Text changes the caption in the form's own title bar, not the text
                // of a control.
                this.Text = "Company";
            }
            else if (selectedLanguage == "no")
            {
                // Norwegian branch. It assigns the same controls in the same order as the English
                // one, so the two can be compared line by line when editing.
                this.labelCustomerCountry.Text = "Land";
                this.labelCustomerCity.Text = "By";
                this.labelCustomerZipCode.Text = "Postnummer";
                this.labelCustomerAddress2.Text = "Adresse 2";
                this.labelCustomerAddress1.Text = "Adresse 1";
                this.labelCustomerName.Text = "Navn";
                this.labelCustomerOrganisationNumber.Text = "Org. nummer";
                this.buttonNew.Text = "Ny";
                this.buttonDelete.Text = "Slett";
                this.buttonClose.Text = "Lukk";
                this.labelOurReferenceTitle.Text = "Titel";
                this.buttonOurReferenceDelete.Text = "Slett";
                this.buttonOurReferenceClear.Text = "Tøm";
                this.buttonOurReferenceSaveChanges.Text = "Lagre Endring";
                this.buttonOurReferenceSaveNew.Text = "Lagre Ny";
                this.labelOurReferencePhone.Text = "Telefon";
                this.labelOurReferenceEmail.Text = "E-post";
                this.labelOurReferenceOther.Text = "Notat";
                this.labelOurReferenceName.Text = "Navn";
                this.columnHeaderYourReferenceName.Text = "Navn";
                this.buttonBillBrowse4.Text = "Bla";
                this.buttonBillBrowse3.Text = "Bla";
                this.buttonBillBrowse2.Text = "Bla";
                this.buttonBillBrowse1.Text = "Bla";
                this.tabPageReference.Text = "Vår referanse";
                this.labelOurReferenceUser.Text = "Assosiere med brukere";
                this.checkBoxCommon.Text = "Alle bedrifter";
                this.tabPageBill.Text = "Utskriftsmaler";
                this.labelBillPath7.Text = "Tilbud";
                this.buttonBillBrowse7.Text = "Bla";
                this.labelBillPath6.Text = "Avtalsdokument";
                this.labelBillPath5.Text = "Kundedokument";
                this.buttonBrowse6.Text = "Bla";
                this.buttonBrowse5.Text = "Bla";
                this.labelBillPath4.Text = "Oppsigelsebekreftelse";
                this.labelBillPath3.Text = "Kredittfaktura";
                this.labelBillPath2.Text = "Påminnelse";
                this.labelBillPath1.Text = "Faktura";
                this.labelBillFileName.Text = "Fil for utskriftsmal";
                this.button1.Text = "button1";
                this.labelEmail.Text = "E-post";
                this.labelPhone.Text = "Telefon";
                this.labelFax.Text = "Faks";
                this.labelWeb.Text = "Nettsted";
                this.labelBankgiro.Text = "Bankgiro";
                this.labelPlusGiro.Text = "PlusGiro";
                this.labelDomicile.Text = "Sted";
                this.labelAccount.Text = "Kontonr";
                this.groupBoxBankAccount.Text = "Konto";
                this.labelVatNumber.Text = "Momsnummer";
                this.Text = "Bedrift";
            }
            else if (selectedLanguage == "de")
            {
                // Branch for the "de" code. It assigns the same controls in the same order as the
                // branches above.
                this.labelCustomerCountry.Text = "Land";
                this.labelCustomerCity.Text = "By";
                this.labelCustomerZipCode.Text = "Postnummer";
                this.labelCustomerAddress2.Text = "Adresse 2";
                this.labelCustomerAddress1.Text = "Adresse 1";
                this.labelCustomerName.Text = "Navn";
                this.labelCustomerOrganisationNumber.Text = "Org. nummer";
                this.buttonNew.Text = "Ny";
                this.buttonDelete.Text = "Slet";
                this.buttonClose.Text = "Lukk";
                this.labelOurReferenceTitle.Text = "Titel";
                this.buttonOurReferenceDelete.Text = "Slet";
                this.buttonOurReferenceClear.Text = "Tøm";
                this.buttonOurReferenceSaveChanges.Text = "Gem Ændring";
                this.buttonOurReferenceSaveNew.Text = "Gem Ny";
                this.labelOurReferencePhone.Text = "Telefon";
                this.labelOurReferenceEmail.Text = "E-mail";
                this.labelOurReferenceOther.Text = "Notes";
                this.labelOurReferenceName.Text = "Navn";
                this.columnHeaderYourReferenceName.Text = "Navn";
                this.buttonBillBrowse4.Text = "Gennemse";
                this.buttonBillBrowse3.Text = "Gennemse";
                this.buttonBillBrowse2.Text = "Gennemse";
                this.buttonBillBrowse1.Text = "Gennemse";
                this.tabPageReference.Text = "Vor reference";
                this.labelOurReferenceUser.Text = "Tilknytning med brugere";
                this.checkBoxCommon.Text = "Alle Selskaber";
                this.tabPageBill.Text = "Udskriftsskabeloner";
                this.labelBillPath7.Text = "Tilbud";
                this.buttonBillBrowse7.Text = "Gennemse";
                this.labelBillPath6.Text = "Aftalsdokument";
                this.labelBillPath5.Text = "Kundedokument";
                this.buttonBrowse6.Text = "Gennemse";
                this.buttonBrowse5.Text = "Gennemse";
                this.labelBillPath4.Text = "opsigelsebekræftelse";
                this.labelBillPath3.Text = "Kreditfaktura";
                this.labelBillPath2.Text = "Påmindelse";
                this.labelBillPath1.Text = "Faktura";
                this.labelBillFileName.Text = "Fil til udskriftsskabeloner";
                this.button1.Text = "button1";
                this.labelEmail.Text = "E-mail";
                this.labelPhone.Text = "Telefon";
                this.labelFax.Text = "Fax";
                this.labelWeb.Text = "Websted";
                this.labelBankgiro.Text = "Bankgiro";
                this.labelPlusGiro.Text = "PlusGiro";
                this.labelDomicile.Text = "Hjemsted";
                this.labelAccount.Text = "Kontonr";
                this.groupBoxBankAccount.Text = "Konto";
                this.labelVatNumber.Text = "Momsnummer";
                this.Text = "Selskab";
            }
            else if (selectedLanguage == "fi")
            {
                // Branch for the "fi" code. It assigns the same controls in the same order as the
                // branches above.
                this.labelCustomerCountry.Text = "Land";
                this.labelCustomerCity.Text = "Ort";
                this.labelCustomerZipCode.Text = "Esinenummer";
                this.labelCustomerAddress2.Text = "Adress 2";
                this.labelCustomerAddress1.Text = "Adress 1";
                this.labelCustomerName.Text = "Nimi";
                this.labelCustomerOrganisationNumber.Text = "Organisationsnr";
                this.buttonNew.Text = "Uusi";
                this.buttonDelete.Text = "Poistaa";
                this.buttonClose.Text = "Kiinni";
                this.labelOurReferenceTitle.Text = "Titel";
                this.buttonOurReferenceDelete.Text = "Poistaa";
                this.buttonOurReferenceClear.Text = "Tyhjentää";
                this.buttonOurReferenceSaveChanges.Text = "Säästä Muutos";
                this.buttonOurReferenceSaveNew.Text = "Säästä Uusi";
                this.labelOurReferencePhone.Text = "Telefonnummer";
                this.labelOurReferenceEmail.Text = "E-post";
                this.labelOurReferenceOther.Text = "Övrigt";
                this.labelOurReferenceName.Text = "Nimi";
                this.columnHeaderYourReferenceName.Text = "Nimi";
                this.buttonBillBrowse4.Text = "Bläddra";
                this.buttonBillBrowse3.Text = "Bläddra";
                this.buttonBillBrowse2.Text = "Bläddra";
                this.buttonBillBrowse1.Text = "Bläddra";
                this.tabPageReference.Text = "Vår referens";
                this.labelOurReferenceUser.Text = "Associera med användare";
                this.checkBoxCommon.Text = "Kaikki företag";
                this.tabPageBill.Text = "Utskriftsmallar";
                this.labelBillPath7.Text = "Offert";
                this.buttonBillBrowse7.Text = "Bläddra";
                this.labelBillPath6.Text = "Avtalsdokument";
                this.labelBillPath5.Text = "Asiakasdokument";
                this.buttonBrowse6.Text = "Bläddra";
                this.buttonBrowse5.Text = "Bläddra";
                this.labelBillPath4.Text = "Uppsägningsbekräftelse";
                this.labelBillPath3.Text = "Luottolaskutus";
                this.labelBillPath2.Text = "Muistutus";
                this.labelBillPath1.Text = "Lasku";
                this.labelBillFileName.Text = "Tiedosto för utskriftsmall";
                this.button1.Text = "button1";
                this.labelEmail.Text = "E-post";
                this.labelPhone.Text = "Telefon";
                this.labelFax.Text = "Fax";
                this.labelWeb.Text = "Hemsida";
                this.labelBankgiro.Text = "Bankgiro";
                this.labelPlusGiro.Text = "PlusGiro";
                this.labelDomicile.Text = "Säte";
                this.labelAccount.Text = "Bankkonto";
                this.groupBoxBankAccount.Text = "Bankkonto";
                this.labelVatNumber.Text = "Momsreg. nr";
                this.Text = "Företag";
            }
            else
            {
                // Fallback branch, reached for any code not matched above, so it is what an unset
                // or unknown language setting shows. It assigns groupBoxBankAccount before
                // labelAccount, the reverse of the other branches, which changes nothing because
                // each assignment is independent.
                this.labelCustomerCountry.Text = "Land";
                this.labelCustomerCity.Text = "Ort";
                this.labelCustomerZipCode.Text = "Postnummer";
                this.labelCustomerAddress2.Text = "Adress 2";
                this.labelCustomerAddress1.Text = "Adress 1";
                this.labelCustomerName.Text = "Namn";
                this.labelCustomerOrganisationNumber.Text = "Organisationsnr";
                this.buttonNew.Text = "Ny";
                this.buttonDelete.Text = "Ta Bort";
                this.buttonClose.Text = "Stäng";
                this.labelOurReferenceTitle.Text = "Titel";
                this.buttonOurReferenceDelete.Text = "Ta Bort";
                this.buttonOurReferenceClear.Text = "Rensa";
                this.buttonOurReferenceSaveChanges.Text = "Spara Ändring";
                this.buttonOurReferenceSaveNew.Text = "Spara Ny";
                this.labelOurReferencePhone.Text = "Telefonnummer";
                this.labelOurReferenceEmail.Text = "E-post";
                this.labelOurReferenceOther.Text = "Övrigt";
                this.labelOurReferenceName.Text = "Namn";
                this.columnHeaderYourReferenceName.Text = "Namn";
                this.buttonBillBrowse4.Text = "Bläddra";
                this.buttonBillBrowse3.Text = "Bläddra";
                this.buttonBillBrowse2.Text = "Bläddra";
                this.buttonBillBrowse1.Text = "Bläddra";
                this.tabPageReference.Text = "Vår referens";
                this.labelOurReferenceUser.Text = "Associera med användare";
                this.checkBoxCommon.Text = "Alla företag";
                this.tabPageBill.Text = "Utskriftsmallar";
                this.labelBillPath7.Text = "Offert";
                this.buttonBillBrowse7.Text = "Bläddra";
                this.labelBillPath6.Text = "Avtalsdokument";
                this.labelBillPath5.Text = "Kunddokument";
                this.buttonBrowse6.Text = "Bläddra";
                this.buttonBrowse5.Text = "Bläddra";
                this.labelBillPath4.Text = "Uppsägningsbekräftelse";
                this.labelBillPath3.Text = "Kreditfaktura";
                this.labelBillPath2.Text = "Påminnelse";
                this.labelBillPath1.Text = "Faktura";
                this.labelBillFileName.Text = "Fil för utskriftsmall";
                this.button1.Text = "button1";
                this.labelEmail.Text = "E-post";
                this.labelPhone.Text = "Telefon";
                this.labelFax.Text = "Fax";
                this.labelWeb.Text = "Hemsida";
                this.labelBankgiro.Text = "Bankgiro";
                this.labelPlusGiro.Text = "PlusGiro";
                this.labelDomicile.Text = "Säte";
                this.groupBoxBankAccount.Text = "Bankkonto";
                this.labelAccount.Text = "Kontonr";
                this.labelVatNumber.Text = "Momsreg. nr";
                this.Text = "Företag";
            }
        }

        /// <summary>
        /// Writes the form's current top-left screen position to Company.frm in formDirectory,
        /// replacing any earlier file because FileMode.Create truncates it. BinaryWriter stores
        /// each string with a length prefix, and LoadForm reads the three strings back in the same
        /// order, so the two methods must change together. Up to maxSaveAttempts tries are made;
        /// with 3 and a file held open elsewhere, each try fails, each is followed by a pause, and
        /// the method returns false. The MarshalAs attribute only affects how the bool is passed to
        /// unmanaged code.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveForm()
        {
            // The stream is declared outside the loop so the catch and the final cleanup can reach
            // the one opened by the latest attempt.
            FileStream fileStream = null;
            int num = 0;
            while (num < this.maxSaveAttempts)
            {
                try
                {
                    fileStream = new FileStream(this.formDirectory + "Company.frm", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    // A fixed tag is written first. LoadForm reads it and discards it without
                    // checking its value.
                    binaryWriter.Write("Company");
                    // Coordinates are stored as decimal text, not binary ints. LoadForm converts
                    // them back with Convert.ToInt16, so a coordinate outside -32768 to 32767
                    // saves without error but makes every later load fail.
                    binaryWriter.Write(this.Location.X.ToString());
                    binaryWriter.Write(this.Location.Y.ToString());
                    // Closing the FileStream writes out its buffer and releases the file so the
                    // next save or load can open it. Returning here ends the retry loop on the
                    // first success.
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    // Closing here releases a stream left open by a failure after it was created.
                    // If the constructor itself threw on the first attempt, fileStream is still
                    // null, and the NullReferenceException from Close is swallowed by the empty
                    // catch.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // Pauses timeBetweenSaveLoad milliseconds before the next try, which gives
                    // another holder of the file time to release it. The pause also follows the
                    // last failed try.
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
                num++;
            }
            // Reached only after every attempt has failed, and each failing attempt has already
            // closed its stream. This Close therefore acts on a closed or null stream, and any
            // exception from it is ignored. With maxSaveAttempts at zero or less, the loop never
            // runs and the method returns false without touching the file.
            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Reads Company.frm as written by SaveForm and moves the form to the stored position. The
        /// first string is skipped, then X and Y are parsed from text. Text that is not a number,
        /// or a value outside the Int16 range such as 40000, throws inside the try; Location is
        /// then left unchanged and the attempt is retried like an I/O failure. Returns true only
        /// once Location has been set.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadForm()
        {
            FileStream fileStream = null;
            int num = 0;
            while (num < this.maxLoadAttempts)
            {
                try
                {
                    // The file is opened for reading only, so loading does not need write access
                    // to formDirectory.
                    fileStream = new FileStream(this.formDirectory + "Company.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    binaryReader.ReadString();
                    // For example, a file holding the tag, "120" and "85" gives Point(120, 85).
                    // Both coordinates are parsed before Location changes, so a bad Y never moves
                    // the form halfway.
                    Point location = new Point((int)Convert.ToInt16(binaryReader.ReadString()), (int)Convert.ToInt16(binaryReader.ReadString()));
                    this.Location = location;
                    fileStream.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // A missing file ends loading at once with false, without a pause or a retry.
                    // A missing directory raises DirectoryNotFoundException, which is not a
                    // FileNotFoundException, so like every other failure it goes on to the pause
                    // and another attempt.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
                num++;
            }
            // After maxLoadAttempts failures, the form keeps the position it already had.
            return false;
        }

        /// <summary>
        /// Saves the company when the checkbox's state changes while the checkbox has keyboard
        /// focus, which is the case when the user clicks it or toggles it from the keyboard. A
        /// change set in code while another control has focus still raises this event but skips
        /// SaveCompany.
        /// </summary>
        private void checkBoxFskatt_CheckedChanged(object sender, EventArgs e)
        {
            // Comparing Focused with a local true is the same test as reading Focused directly.
            bool focused = true;
            if (this.checkBoxFskatt.Focused == focused)
            {
                this.SaveCompany();
            }
        }
        /// <summary>
        /// With disposing true, the form's components are released first, then the base Form, then
        /// timerWait. Each step sits in a finally of the step before, so an exception in
        /// DisposeComponents or base.Dispose still lets the later steps run before it propagates.
        /// With disposing false, only the base class is called and managed members such as
        /// timerWait are left alone, as the standard dispose pattern requires on the finalizer
        /// path.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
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
            else
            {
                base.Dispose(false);
            }
        }
        /// <summary>
        /// Pairs a table's Name with a ShowName. Both start as empty strings rather than null.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                string text = "";
                this.Name = text;
                this.ShowName = text;
            }
        }
        /// <summary>
        /// Holds two doubles, X and Y, and a Name, which start at 0.0, 0.0 and the empty string.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;
            public DocumentSize()
            {
                this.X = 0.0;
                this.Y = 0.0;
                this.Name = "";
            }
            /// <summary>
            /// Overwrites this instance's three fields from copy. Both objects then hold the same
            /// Name string, which is harmless because strings are immutable. A null copy throws
            /// NullReferenceException before any field changes.
            /// </summary>
            public void Copy(Company.DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }
        /// <summary>
        /// User record with a name, a password, five short-valued fields and three boolean
        /// permissions, all starting as empty, zero or false.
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
                string text = "";
                this.Name = text;
                this.Password = text;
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
            /// Copies all ten fields from copy. The order of assignment differs from the order of
            /// declaration, which has no effect because the fields are independent. A field added
            /// to the class must also be added here, or copies keep their old value for it.
            /// </summary>
            public void Copy(Company.Users copy)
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
        }
        /// <summary>
        /// Larger user record. It holds a login name and full name, a password, an admin flag and a
        /// PasswordCriteria number, then one UserAccess level each for read, save new, save changes
        /// and delete in every area. Only Customer, Order, Bill, Payment, Document and Offer also
        /// have a maximum search-result count. Boolean switches follow, for features and for which
        /// kinds of action are logged.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            public Company.UserAccess CustomerRead;
            public Company.UserAccess CustomerSaveNew;
            public Company.UserAccess CustomerSaveChanges;
            public Company.UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            public Company.UserAccess TemplateRead;
            public Company.UserAccess TemplateSaveNew;
            public Company.UserAccess TemplateSaveChanges;
            public Company.UserAccess TemplateDelete;
            public Company.UserAccess OrderRead;
            public Company.UserAccess OrderSaveNew;
            public Company.UserAccess OrderSaveChanges;
            public Company.UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            public Company.UserAccess BillRead;
            public Company.UserAccess BillSaveNew;
            public Company.UserAccess BillSaveChanges;
            public Company.UserAccess BillDelete;
            public int BillMaxSearchResults;
            public Company.UserAccess PaymentRead;
            public Company.UserAccess PaymentSaveNew;
            public Company.UserAccess PaymentSaveChanges;
            public Company.UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            public Company.UserAccess VerificationRead;
            public Company.UserAccess VerificationSaveNew;
            public Company.UserAccess VerificationSaveChanges;
            public Company.UserAccess VerificationDelete;
            public Company.UserAccess CompanyRead;
            public Company.UserAccess CompanySaveNew;
            public Company.UserAccess CompanySaveChanges;
            public Company.UserAccess CompanyDelete;
            public Company.UserAccess TicketRead;
            public Company.UserAccess TicketSaveNew;
            public Company.UserAccess TicketSaveChanges;
            public Company.UserAccess TicketDelete;
            public Company.UserAccess DocumentRead;
            public Company.UserAccess DocumentSaveNew;
            public Company.UserAccess DocumentSaveChanges;
            public Company.UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            public Company.UserAccess OfferRead;
            public Company.UserAccess OfferSaveNew;
            public Company.UserAccess OfferSaveChanges;
            public Company.UserAccess OfferDelete;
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
            /// Every access level starts at UserAccess.None and every switch at false, but each
            /// MaxSearchResults starts at 1 rather than 0, so a fresh record never carries a zero
            /// limit.
            /// </summary>
            public Users2()
            {
                string text = "";
                this.UserName = text;
                this.FullName = text;
                this.Password = text;
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = Company.UserAccess.None;
                this.CustomerSaveNew = Company.UserAccess.None;
                this.CustomerSaveChanges = Company.UserAccess.None;
                this.CustomerDelete = Company.UserAccess.None;
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = Company.UserAccess.None;
                this.TemplateSaveNew = Company.UserAccess.None;
                this.TemplateSaveChanges = Company.UserAccess.None;
                this.TemplateDelete = Company.UserAccess.None;
                this.OrderRead = Company.UserAccess.None;
                this.OrderSaveNew = Company.UserAccess.None;
                this.OrderSaveChanges = Company.UserAccess.None;
                this.OrderDelete = Company.UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = Company.UserAccess.None;
                this.BillSaveNew = Company.UserAccess.None;
                this.BillSaveChanges = Company.UserAccess.None;
                this.BillDelete = Company.UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = Company.UserAccess.None;
                this.PaymentSaveNew = Company.UserAccess.None;
                this.PaymentSaveChanges = Company.UserAccess.None;
                this.PaymentDelete = Company.UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = Company.UserAccess.None;
                this.VerificationSaveNew = Company.UserAccess.None;
                this.VerificationSaveChanges = Company.UserAccess.None;
                this.VerificationDelete = Company.UserAccess.None;
                this.CompanyRead = Company.UserAccess.None;
                this.CompanySaveNew = Company.UserAccess.None;
                this.CompanySaveChanges = Company.UserAccess.None;
                this.CompanyDelete = Company.UserAccess.None;
                this.TicketRead = Company.UserAccess.None;
                this.TicketSaveNew = Company.UserAccess.None;
                this.TicketSaveChanges = Company.UserAccess.None;
                this.TicketDelete = Company.UserAccess.None;
                this.DocumentRead = Company.UserAccess.None;
                this.DocumentSaveNew = Company.UserAccess.None;
                this.DocumentSaveChanges = Company.UserAccess.None;
                this.DocumentDelete = Company.UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = Company.UserAccess.None;
                this.OfferSaveNew = Company.UserAccess.None;
                this.OfferSaveChanges = Company.UserAccess.None;
                this.OfferDelete = Company.UserAccess.None;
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
            /// Copies every field from copy, one assignment per field in declaration order. A new
            /// field must also be added here, or copies will keep this instance's old value for it.
            /// </summary>
            public void Copy(Company.Users2 copy)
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
        }
        /// <summary>
        /// Payment term record with a day count held as a short and a display Name. Days starts at
        /// 0 and Name as an empty string.
        /// </summary>
        private class Terms
        {
            public short Days;
            public string Name;
            public Terms()
            {
                this.Days = 0;
                this.Name = "";
            }
            /// <summary>
            /// Overwrites both fields from copy. A null copy throws before anything changes.
            /// </summary>
            public void Copy(Company.Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }
        /// <summary>
        /// Unit record with a full Name and an Abbreviation, both starting as empty strings.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;
            public Units()
            {
                string text = "";
                this.Name = text;
                this.Abbreviation = text;
            }
            /// <summary>
            /// Overwrites both strings from copy. Sharing the string references is harmless because
            /// strings are immutable.
            /// </summary>
            public void Copy(Company.Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }
        public partial class Currencies
        {
            /// <summary>
            /// Currency record made of plain public fields for naming, decimal count and rounding.
            /// RoundUp and RoundDown are separate flags, and these declarations neither link them
            /// nor give any field an initial value.
            /// </summary>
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
    }
}
