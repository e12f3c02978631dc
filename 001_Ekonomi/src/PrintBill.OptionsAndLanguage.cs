/*
 * Partial PrintBill form code that handles the option controls, validates typed limits, starts the
 * printer, file, e-mail and e-invoice output paths, sets every visible caption for the chosen
 * language, and holds helpers for placeholder replacement, e-invoice dates and tax subtotals. The
 * output buttons set the shared boolToPrinter, boolToFile, boolToEmail and boolToXml flags before
 * SetAndPrint runs, so the chosen route is already fixed when printing starts. The e-mail routes
 * first ask the database whether any active e-mail template exists. If one does, they open
 * EmailAddForm, and printing waits until that form's OK handler calls SetAndPrint. Any language
 * code other than en, no, de or fi falls back to Swedish, both here and in the message texts.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class PrintBill : System.Windows.Forms.Form
    {

        /// <summary>
        /// Required method for changing the combobox thats display other bills than bills.
        /// </summary>
        private void comboBoxDocumentType_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            // The list is cleared before UpdateForm so rows loaded for the previous document type
            // do not stay next to the refreshed form state.
            ClearListView();
            UpdateForm();
        }

        /// <summary>
        /// Required method for resizing the form.
        /// </summary>
        private void PrintBill_SizeChanged(object sender, System.EventArgs e)
        {
            BillPrintResizeForm();
        }

        /// <summary>
        /// Required method for enabling or disabling checkboxes MergeOrderAmount and MergeOrderAgreement.
        /// </summary>
        private void checkBoxMergeOrder_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateForm();
        }

        /// <summary>
        /// Required method for enabling or disabling checkboxes MergeIgnore and MergeDivider.
        /// Call the method from CheckedChanged-event.
        /// </summary>
        private void checkBoxMergeDescription_CheckedChanged(object sender, System.EventArgs e)
        {
            bool boolCheck = true;

            // The divider box is usable only while description merging is on. Checking merge also
            // clears Ignore description, so this handler never leaves both options set. Unchecking
            // merge leaves Ignore as it is.
            textBoxMergeDivider.Enabled = checkBoxMergeDescription.Checked;
            if (checkBoxMergeDescription.Checked == boolCheck)
            {
                checkBoxMergeIgnore.Checked = false;
            }
        }

        /// <summary>
        /// Required method for validating the combobox Multi.
        /// Call this method from the LostFocus-event.
        /// </summary>
        private void comboBoxMulti_Leave(object sender, System.EventArgs e)
        {
            // Clamps the typed multiplier to the range 1 to 999. Any value that cannot be used
            // clears the box instead of showing a number.
            short multiShort = 0;

            try
            {
                // Convert.ToInt16 throws on non-numeric text and on values outside the short
                // range. For example "abc" or "40000" falls to the catch and becomes 0, which is
                // then cleared below.
                multiShort = Convert.ToInt16(comboBoxMulti.Text);
            }
            catch (Exception)
            {
                multiShort = 0;
            }

            // Worked cases: "1500" is stored as 999, "0" or "-3" empties the box, and "007" is
            // written back as "7" because the parsed number, not the typed text, is shown.
            if (multiShort > 999)
            {
                multiShort = 999;
            }
            else if (multiShort < 1)
            {
                comboBoxMulti.Text = "";
                return;
            }

            short i = multiShort;
            comboBoxMulti.Text = (i).ToString();
        }

        /// <summary>
        /// Required method for enabling or disabling textboxes MergeMaxItems.
        /// Call the method from CheckedChanged-event.
        /// </summary>
        private void checkBoxMergeMax_CheckedChanged(object sender, System.EventArgs e)
        {
            textBoxMergeMax.Enabled = checkBoxMergeMax.Checked;
        }

        /// <summary>
        /// Required method for enabling or disabling textbox MergeMaxLength.
        /// Call the method from CheckedChanged-event.
        /// </summary>
        private void checkBoxMergeLength_CheckedChanged(object sender, System.EventArgs e)
        {
            textBoxMergeLength.Enabled = checkBoxMergeLength.Checked;
        }

        /// <summary>
        /// Required method for validating textboxes.
        /// Call this method from the LostFocus-event of the textboxes.
        /// </summary>
        private void textBoxMergeMax_Leave(object sender, System.EventArgs e)
        {
            // An empty box is skipped, so clearing the field keeps it blank instead of running it
            // through GetIntFromString.
            if (textBoxMergeMax.Text != "")
            {
                // Uses the same 999 ceiling as the multiplier combobox. The merge length field
                // below passes 9999 instead.
                textBoxMergeMax.Text = GetIntFromString(textBoxMergeMax.Text, false, 999);
            }
        }

        /// <summary>
        /// Required method for validating textboxes.
        /// Call this method from the LostFocus-event of the textboxes.
        /// </summary>
        private void textBoxMergeLength_Leave(object sender, System.EventArgs e)
        {
            if (textBoxMergeLength.Text != "")
            {
                textBoxMergeLength.Text = GetIntFromString(textBoxMergeLength.Text, false, 9999);
            }
        }

        private void buttonEmail_Click(object sender, System.EventArgs e)
        {
            // All four flags are written on every output button, so flags from an earlier button
            // press can never mix with this one.
            boolToPrinter = false;
            boolToFile = false;
            boolToEmail = true;
            boolToXml = false;
            // currentAction tells the rest of the form that an e-mail is being built while
            // EmailAddForm is open.
            currentAction = Action.EmailAdd;

            // With no active template, only an information message is shown and EmailAddForm never
            // opens. A database error also lands here, because CheckIfEmailTemplateExists returns
            // false after reporting it.
            if (CheckIfEmailTemplateExists() == false)
            {
                string stringMessage;

                if (selectedLanguage == "en")
                {
                    stringMessage = "You must create at least one e-mail template to create new e-mails.";
                }
                else if (selectedLanguage == "no")
                {
                    stringMessage = "Du må opprette minst en e-postmal for å opprette nye e-poster.";
                }
                else if (selectedLanguage == "de")
                {
                    stringMessage = "Du skal oprette mindst en e-mail-skabelon for at oprette nye e-mails.";
                }
                else if (selectedLanguage == "fi")
                {
                    stringMessage = "Luo uusia sähköpostiviestejä varten ainakin yksi sähköpostimalli.";
                }
                else
                {
                    // Any language code not matched above, including null, gets the Swedish text.
                    stringMessage = "Du måste skapa minst en e-postmall för att kunna skapa nya eposter.";
                }

                MessageBox.Show(stringMessage, GetMessageTitle(stringMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // The insert flags on EmailAddForm are set right after the form is shown. Sending
                // then continues from EmailAddForm_buttonOK_Click.
                MakeFormVisible(EmailAddForm);
                EmailAddForm.insertWithoutFrom = true;
                EmailAddForm.insertWithoutTo = true;
                EmailAddForm.insertAsk = false;
            }
        }

        /// <summary>
        /// Same as buttonEmail_Click, except that boolToXml is also set, so the e-mail carries the
        /// e-invoice output. This path opens the form through MakeDialogFormVisible instead of
        /// MakeFormVisible.
        /// </summary>
        private void buttonEmailXml_Click(object sender, System.EventArgs e)
        {
            boolToPrinter = false;
            boolToFile = false;
            boolToEmail = true;
            boolToXml = true;
            currentAction = Action.EmailAdd;

            if (CheckIfEmailTemplateExists() == false)
            {
                string stringMessage;

                if (selectedLanguage == "en")
                {
                    stringMessage = "You must create at least one e-mail template to create new e-mails.";
                }
                else if (selectedLanguage == "no")
                {
                    stringMessage = "Du må opprette minst en e-postmal for å opprette nye e-poster.";
                }
                else if (selectedLanguage == "de")
                {
                    stringMessage = "Du skal oprette mindst en e-mail-skabelon for at oprette nye e-mails.";
                }
                else if (selectedLanguage == "fi")
                {
                    stringMessage = "Luo uusia sähköpostiviestejä varten ainakin yksi sähköpostimalli.";
                }
                else
                {
                    stringMessage = "Du måste skapa minst en e-postmall för att kunna skapa nya eposter.";
                }

                MessageBox.Show(stringMessage, GetMessageTitle(stringMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MakeDialogFormVisible(EmailAddForm);
                EmailAddForm.insertWithoutFrom = true;
                EmailAddForm.insertWithoutTo = true;
                EmailAddForm.insertAsk = false;
            }
        }

        private void EmailAddForm_buttonOK_Click(System.Object sender, System.EventArgs e)
        {
            // The e-mail form is closed first. SetAndPrint then runs with the output flags left by
            // whichever e-mail button opened it.
            EmailAddForm.Close();
            SetAndPrint();
        }

        /// <summary>
        /// The parameter hides the selectedLanguage field, and this method only sets captions
        /// without storing the code. The field that the message texts in this class read has to be
        /// set elsewhere. Any code other than en, no, de or fi takes the final Swedish branch.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en") // English
            {
                buttonPrint.Text = "Print";
                groupBoxCompany.Text = "Company";
                groupBoxBill.Text = "Printing preferences";
                checkBoxIncludeTerminated.Text = "Include cancelede";
                buttonAdd.Text = "Add";
                columnHeader1.Text = "Number";
                columnHeader2.Text = "Date";
                columnHeader3.Text = "Customer number";
                columnHeader4.Text = "Customer name";
                checkBoxBilled.Text = "Finalised";
                labelPageTo.Text = "to";
                labelPage.Text = "Pages: ";
                labelBillDate.Text = "to";
                checkBoxBillDate.Text = "Date from";
                checkBoxBillAll.Text = "Not finalised";
                groupBoxType.Text = "Document type";
                checkBoxMarkAsBilled.Text = "Check as finalised";
                checkBoxNewDate.Text = "Update date";
                groupBoxUpdate.Text = "Update non-finalised documents";
                buttonAdvanced.Text = "Advanced";
                groupBoxAdvanced.Text = "Advanced";
                checkBoxMergeLength.Text = "Maximum length of description";
                checkBoxMergeMax.Text = "Maximum number of items";
                checkBoxMergeOrderAmount.Text = "Update amount instead of price";
                checkBoxMergeOrderAgreement.Text = "Include items with different contract periods";
                labelMergeOrder.Text = "Number";
                checkBoxMergeOrder.Text = "Merge items from the same order";
                checkBoxBillFee.Text = "Separate administration fee from items";
                checkBoxMergeDescription.Text = "Merge description with separator";
                checkBoxMergeIgnore.Text = "Ignore description";
                labelMerge.Text = "Number";
                checkBoxMerge.Text = "Merge identical items";
                labelMulti.Text = "Number";
                checkBoxMulti.Text = "Multiply quantity / divide amount with months";
                buttonClose.Text = "Close";
                buttonSaveFile.Text = "Save File";
                ToolStripMenuItemClear.Text = "Clear";
                groupBoxPrint.Text = "Printing";
                checkBoxVerification.Text = "Verification";
                checkBoxPrintFileSecondPage.Text = "Save file with back page";
                checkBoxPrintSecondPage.Text = "Print with back page";
                buttonEmail.Text = "Send File";
                buttonXml.Text = "e-Invoice";                
                buttonEmailXml.Text = "Send e-Invoice";
                this.Text = "Print";
            }
            else if (selectedLanguage == "no") // Norwegian
            {
                buttonPrint.Text = "Skriv ut";
                groupBoxCompany.Text = "Bedrift";
                groupBoxBill.Text = "Utskriftsinnstillinger";
                checkBoxIncludeTerminated.Text = "Inkludere avlyste";
                buttonAdd.Text = "Legg til";
                columnHeader1.Text = "Nummer";
                columnHeader2.Text = "Dato";
                columnHeader3.Text = "Kundenummer";
                columnHeader4.Text = "Kundenavn";
                checkBoxBilled.Text = "Fullført";
                labelPageTo.Text = "til";
                labelPage.Text = "Sider: ";
                labelBillDate.Text = "til";
                checkBoxBillDate.Text = "Dato fra";
                checkBoxBillAll.Text = "Ikke fullført";
                groupBoxType.Text = "Dokumenttype";
                checkBoxMarkAsBilled.Text = "Endre til fullført";
                checkBoxNewDate.Text = "Oppdater dato";
                groupBoxUpdate.Text = "Oppdatere ikke slutførte dokumenter";
                buttonAdvanced.Text = "Avansert";
                groupBoxAdvanced.Text = "Avansert";
                checkBoxMergeLength.Text = "Maksimal lengde på beskrivelsen";
                checkBoxMergeMax.Text = "Maksimalt antall elementer";
                checkBoxMergeOrderAmount.Text = "Oppdatering antall i stedet for pris";
                checkBoxMergeOrderAgreement.Text = "Inkluder elementer med ulike avtalsperiodene";
                labelMergeOrder.Text = "Nummer";
                checkBoxMergeOrder.Text = "Slå sammen elementer fra samme order";
                checkBoxBillFee.Text = "Skill administrasjonsgebyr fra elementer";
                checkBoxMergeDescription.Text = "Slå sammen beskrivelse med en separator";
                checkBoxMergeIgnore.Text = "Ignorer beskrivelse";
                labelMerge.Text = "Nummer";
                checkBoxMerge.Text = "slå sammen identiske elementer";
                labelMulti.Text = "Nummer";
                checkBoxMulti.Text = "Multipliser antall / dele beløpet med måneder";
                buttonClose.Text = "Lukk";
                buttonSaveFile.Text = "Lagre Fil";
                ToolStripMenuItemClear.Text = "Tøm";
                groupBoxPrint.Text = "Utskrift";
                checkBoxVerification.Text = "Verifikasjon";
                checkBoxPrintFileSecondPage.Text = "Lagre fil med bakside";
                checkBoxPrintSecondPage.Text = "Skriv ut med bakside";
                buttonEmail.Text = "Send Fil";
                buttonXml.Text = "e-Faktura";                
                buttonEmailXml.Text = "Send e-Faktura";
                this.Text = "Skriv ut";
            }
            else if (selectedLanguage == "de") // Danish
            {
                buttonPrint.Text = "Print";
                groupBoxCompany.Text = "Selskab";
                groupBoxBill.Text = "Udskriftsindstillinger";
                checkBoxIncludeTerminated.Text = "Inkludere annulerete";
                buttonAdd.Text = "Tilføj";
                columnHeader1.Text = "Nummer";
                columnHeader2.Text = "Dato";
                columnHeader3.Text = "Kundenummer";
                columnHeader4.Text = "Kundenavn";
                checkBoxBilled.Text = "Afsluttet";
                labelPageTo.Text = "til";
                labelPage.Text = "Sider: ";
                labelBillDate.Text = "til";
                checkBoxBillDate.Text = "Dato fra";
                checkBoxBillAll.Text = "Ikke afsluttet";
                groupBoxType.Text = "Dokumenttype";
                checkBoxMarkAsBilled.Text = "Ændre til afsluttet";
                checkBoxNewDate.Text = "Opdater dato";
                groupBoxUpdate.Text = "Opdater ikke afsluttet dokumenter";
                buttonAdvanced.Text = "Avanceret";
                groupBoxAdvanced.Text = "Avanceret";
                checkBoxMergeLength.Text = "Maksimal længde af beskrivelsen";
                checkBoxMergeMax.Text = "Maksimalt antal elementer";
                checkBoxMergeOrderAmount.Text = "Opdater antal i stedet for pris";
                checkBoxMergeOrderAgreement.Text = "Inkludere elementer med forskellige aftalsperioder";
                labelMergeOrder.Text = "Nummer";
                checkBoxMergeOrder.Text = "Flet elementer fra samme ordrer";
                checkBoxBillFee.Text = "Adskill administrationsgebyr fra elementer";
                checkBoxMergeDescription.Text = "Flet beskrivelse med en separator";
                checkBoxMergeIgnore.Text = "Ignorer beskrivelse";
                labelMerge.Text = "Nummer";
                checkBoxMerge.Text = "Flet identiske elementer";
                labelMulti.Text = "Nummer";
                checkBoxMulti.Text = "Gange antallet / dividere beløbet med måneder";
                buttonClose.Text = "Lukk";
                buttonSaveFile.Text = "Gem fil";
                ToolStripMenuItemClear.Text = "Tøm";
                groupBoxPrint.Text = "Udskrift";
                checkBoxVerification.Text = "Verifikation";
                checkBoxPrintFileSecondPage.Text = "Gem fil med bagside";
                checkBoxPrintSecondPage.Text = "Udskriv med bagside";
                buttonEmail.Text = "Send Fil";
                buttonXml.Text = "e-Faktura";                
                buttonEmailXml.Text = "Send e-Faktura";
                this.Text = "Udskrivning";
            }
            else if (selectedLanguage == "fi") // Finnish
            {
                // The fi branch leaves buttonXml and buttonEmailXml with whatever text they
                // already had, because it assigns no caption to them.
                buttonPrint.Text = "Skriv Ut";
                groupBoxCompany.Text = "Företag";
                groupBoxBill.Text = "Utskriftskriterier";
                checkBoxIncludeTerminated.Text = "Inkludera makulerade";
                buttonAdd.Text = "Lisätä";
                columnHeader1.Text = "Numero";
                columnHeader2.Text = "Päivä";
                columnHeader3.Text = "Asiakasnumero";
                columnHeader4.Text = "Asiakkaan nimi";
                checkBoxBilled.Text = "Slutförd";
                labelPageTo.Text = "että";
                labelPage.Text = "Sidor: ";
                labelBillDate.Text = "että";
                checkBoxBillDate.Text = "Päivä från";
                checkBoxBillAll.Text = "Ej slutförd";
                groupBoxType.Text = "Dokumenttyp";
                checkBoxMarkAsBilled.Text = "Tarkista viimeisteltynä";
                checkBoxNewDate.Text = "Updatera datum";
                groupBoxUpdate.Text = "Updatera ej slutförda dokument";
                buttonAdvanced.Text = "Avancerat";
                groupBoxAdvanced.Text = "Avancerat";
                checkBoxMergeLength.Text = "Maximal längd på beskrivning";
                checkBoxMergeMax.Text = "Maximalt antal poster";
                checkBoxMergeOrderAmount.Text = "Uppdatera antal istället för pris";
                checkBoxMergeOrderAgreement.Text = "Inkludera poster med olika avtalsperioder";
                labelMergeOrder.Text = "Numero";
                checkBoxMergeOrder.Text = "Slå ihop poster från samma avtalsorder";
                checkBoxBillFee.Text = "Separera aviavgift från poster";
                checkBoxMergeDescription.Text = "Slå ihop beskrivning med separator";
                checkBoxMergeIgnore.Text = "Ignorera beskrivning";
                labelMerge.Text = "Numero";
                checkBoxMerge.Text = "Slå ihop identiska poster";
                labelMulti.Text = "Numero";
                checkBoxMulti.Text = "Multiplicera antal / dividera belopp med månader";
                buttonClose.Text = "Kiinni";
                buttonSaveFile.Text = "Spara Tiedosto";
                ToolStripMenuItemClear.Text = "Tyhjentää";
                groupBoxPrint.Text = "Utskrift";
                checkBoxVerification.Text = "Verifikation";
                checkBoxPrintFileSecondPage.Text = "Spara fil med baksida";
                checkBoxPrintSecondPage.Text = "Skriv ut med baksida";
                buttonEmail.Text = "Sänd E-post";
                this.Text = "Skriv ut";
            }
            else // Swedish
            {
                buttonPrint.Text = "Skriv Ut";
                groupBoxCompany.Text = "Företag";
                groupBoxBill.Text = "Utskriftskriterier";
                checkBoxIncludeTerminated.Text = "Inkludera makulerade";
                buttonAdd.Text = "Lägg Till";
                columnHeader1.Text = "Nummer";
                columnHeader2.Text = "Datum";
                columnHeader3.Text = "Kundnummer";
                columnHeader4.Text = "Kundnamn";
                checkBoxBilled.Text = "Slutförd";
                labelPageTo.Text = "till";
                labelPage.Text = "Sidor: ";
                labelBillDate.Text = "till";
                checkBoxBillDate.Text = "Datum från";
                checkBoxBillAll.Text = "Ej slutförd";
                groupBoxType.Text = "Dokumenttyp";
                checkBoxMarkAsBilled.Text = "Markera som slutförd";
                checkBoxNewDate.Text = "Updatera datum";
                groupBoxUpdate.Text = "Updatera ej slutförda dokument";
                buttonAdvanced.Text = "Avancerat";
                groupBoxAdvanced.Text = "Avancerat";
                checkBoxMergeLength.Text = "Maximal längd på beskrivning";
                checkBoxMergeMax.Text = "Maximalt antal poster";
                checkBoxMergeOrderAmount.Text = "Uppdatera antal istället för pris";
                checkBoxMergeOrderAgreement.Text = "Inkludera poster med olika avtalsperioder";
                labelMergeOrder.Text = "Nummer";
                checkBoxMergeOrder.Text = "Slå ihop poster från samma avtalsorder";
                checkBoxBillFee.Text = "Separera aviavgift från poster";
                checkBoxMergeDescription.Text = "Slå ihop beskrivning med separator";
                checkBoxMergeIgnore.Text = "Ignorera beskrivning";
                labelMerge.Text = "Nummer";
                checkBoxMerge.Text = "Slå ihop identiska poster";
                labelMulti.Text = "Nummer";
                checkBoxMulti.Text = "Multiplicera antal / dividera belopp med månader";
                buttonClose.Text = "Stäng";
                buttonSaveFile.Text = "Spara Fil";
                ToolStripMenuItemClear.Text = "Rensa";
                groupBoxPrint.Text = "Utskrift";
                checkBoxVerification.Text = "Verifikation";
                checkBoxPrintFileSecondPage.Text = "Spara fil med baksida";
                checkBoxPrintSecondPage.Text = "Skriv ut med baksida";
                buttonEmail.Text = "Sänd Fil";
                buttonXml.Text = "e-Faktura";                
                buttonEmailXml.Text = "Sänd e-Faktura";
                this.Text = "Skriv ut";
            }
        }

        /// <summary>
        /// Replaces a template placeholder in a print object's text. The key is trimmed and
        /// uppercased, and if it does not start with % it is wrapped as %KEY%. For example, " name
        /// " becomes "%NAME%", while "%name%" becomes "%NAME%" without extra wrapping.
        /// </summary>
        private void ReplaceCheckStringWithText(PrintObject localPrintObject, string checkString, string newTextString)
        {
            bool boolCheck = true; // Standardvärdet.
            checkString = checkString.Trim().ToUpper();

            // An empty key is ignored entirely. This also keeps the Substring call below from
            // running on an empty string.
            if (checkString != "")
            {
                if (checkString.Substring(0, 1) != "%")
                {
                    string tempString = "%";
                    checkString = tempString + checkString + tempString;
                }

                // String.Replace is ordinal and case-sensitive, so only placeholders written in
                // uppercase in the template are matched.
                localPrintObject.Text = localPrintObject.Text.Replace(checkString, newTextString);
                // Barcode content is replaced only for objects flagged as barcodes. BarcodeText on
                // other objects is never touched.
                if (localPrintObject.Barcode == boolCheck)
                {
                    localPrintObject.BarcodeText = localPrintObject.BarcodeText.Replace(checkString, newTextString);
                }
            }
        }
        
        /// <summary>
        /// Returns true when at least one EmailTemplate row has Active = 'True'. The result comes
        /// from HasRows alone, and the single Read does not change it.
        /// </summary>
        private bool CheckIfEmailTemplateExists()
        {
            SqlCommand sqlCommand;
            SqlConnection sqlConnection = new SqlConnection();
            bool boolValue = false;
            
            // The connection is created by ConnectToDatabase from databaseConnection2. It is
            // opened inside the try, so the finally block closes it whether the query succeeds,
            // returns or throws.
            sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string commandString = "";

                commandString = "SELECT EmailTemplateID FROM EmailTemplate WHERE Active = 'True'";
                // The query string has no format placeholders, so string.Format returns it
                // unchanged.
                sqlCommand.CommandText = string.Format(commandString, this.Name);
                sqlConnection.Open();
                SqlDataReader dataReader = sqlCommand.ExecuteReader();
                if (dataReader.HasRows == true)
                {
                    dataReader.Read();
                    boolValue = true;
                }
                return boolValue;
            }
            catch (SqlException sqlException)
            {
                // SQL errors are reported through SqlExceptionError and treated as "no template".
                // Other exception types are not caught here and pass to the caller after the
                // connection is closed.
                SqlExceptionError(sqlException);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Produces the e-invoice output directly, with no template check or e-mail form.
        /// currentAction keeps whatever value it already had.
        /// </summary>
        private void buttonXml_Click(object sender, System.EventArgs e)
        {
            boolToPrinter = false;
            boolToFile = false;
            boolToEmail = false;
            boolToXml = true;

            SetAndPrint();
        }

        /// <summary>
        /// Normalises a date string to the four-digit-year, month, day form joined by hyphens.
        /// Parsing follows the current culture.
        /// </summary>
        private string GetPeppolDateFormat(string date)
        {
            try
            {
                // A null string converts to DateTime.MinValue instead of throwing, so it is
                // formatted rather than replaced by today.
                DateTime tempDate = Convert.ToDateTime(date);
                return tempDate.ToString("yyyy-MM-dd");
            }
            catch (Exception)
            {
                // Unparseable input quietly becomes the current local date instead of failing the
                // document.
                return DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Adds a tax rate to the taxSubtotalArray.
        /// </summary>
        private int GetIndexForARate(TaxSubtotal[] taxSubtotalArray, double taxRate)
        {
            // The array acts as a fixed set of slots that the caller owns and that is changed in
            // place. The returned index points at the slot for this rate, and -1 means the rate is
            // new and every slot is already used.
            bool boolValue = true;
            int taxSubtotalArrayLength = taxSubtotalArray.Length;

            // Find if tax rate already exists
            for (int i = 0, loopTo = taxSubtotalArrayLength; i < loopTo; i++)
            {
                var taxSubtotal = taxSubtotalArray[i];
                // Rates are matched by exact double equality, so a rate that differs only by
                // rounding gets a slot of its own. The non-short-circuit & evaluates both
                // conditions, but the result is the same as &&.
                if (taxSubtotal.Used == boolValue & taxSubtotal.TaxRate == taxRate)
                {
                    return i;
                }
            }

            // Find the first not used space in the array and add the tax rate
            for (int i = 0, loopTo1 = taxSubtotalArrayLength; i < loopTo1; i++)
            {
                // Example with three slots holding 25 and 12, and the third slot free: rate 12
                // returns 1, rate 6 claims and returns 2, and a later rate 0 returns -1. Because
                // the first loop runs first, a rate already in the array is never stored twice.
                if (!taxSubtotalArray[i].Used)
                {
                    // Writing through the array element marks the stored slot itself, so later
                    // calls see this rate as used.
                    taxSubtotalArray[i].Used = true;
                    taxSubtotalArray[i].TaxRate = taxRate;
                    return i;
                }
            }

            // Return -1 if the array is full and the tax rate does not exists
            return -1;
        }

        private void checkBoxVerification_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling verification refreshes the form state in the same way as changing the
            // merge-order option.
            UpdateForm();
        }
    }
}
