/*
 * Keeps each export field's check box and its column combo box in step, and relabels the form for
 * a chosen language. Ticking a field's check box enables its column box, and unticking it disables
 * and blanks that box. After either change, and after every choice the user commits in a column
 * box, the box concerned is passed to ValidateComboBoxes. Two scans walk the form's controls up to
 * three levels deep: one reports whether any check box is ticked, the other whether any enabled
 * combo box is still blank. SetSelectedLanguage rewrites captions only and never touches ticks,
 * column numbers or list contents, so it can run before or after the user's choices.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The handlers that ExportListTemplateService's designer wires and that stand in none of its
    /// pieces, as ExportListStock has them: a field's check box turns its column box on or off,
    /// and every change keeps the column numbers in order (ValidateComboBoxes); OK's checks.
    /// </summary>
    public partial class ExportListTemplateService : Form
    {
        private void checkBoxBalance_CheckedChanged(object sender, EventArgs e)
        {
            // The box is usable exactly while its field is ticked, so Enabled also marks the
            // column as exported for CheckIfComboBoxEmabledAndEmpty, which skips disabled boxes.
            comboBoxBalance.Enabled = checkBoxBalance.Checked;
            // Unticking blanks the column number so a dropped field keeps no stale position. A
            // later tick finds the box blank, and AnyComboBoxEmpty reports it until the user picks
            // a number.
            if (!checkBoxBalance.Checked)
            {
                comboBoxBalance.Text = "";
            }
            // Called last, so ValidateComboBoxes sees the box already enabled or disabled and,
            // after an untick, already blank.
            ValidateComboBoxes(comboBoxBalance);
        }

        /// <summary>
        /// Same three steps in the same order as the Balance handler, here for the buffer column.
        /// Every CheckedChanged handler down to Warehouse repeats this shape with its own check box
        /// and column box.
        /// </summary>
        private void checkBoxBuffer_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxBuffer.Enabled = checkBoxBuffer.Checked;
            if (!checkBoxBuffer.Checked)
            {
                comboBoxBuffer.Text = "";
            }
            ValidateComboBoxes(comboBoxBuffer);
        }

        private void checkBoxCurrency_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxCurrency.Enabled = checkBoxCurrency.Checked;
            if (!checkBoxCurrency.Checked)
            {
                comboBoxCurrency.Text = "";
            }
            ValidateComboBoxes(comboBoxCurrency);
        }

        private void checkBoxDescription_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxDescription.Enabled = checkBoxDescription.Checked;
            if (!checkBoxDescription.Checked)
            {
                comboBoxDescription.Text = "";
            }
            ValidateComboBoxes(comboBoxDescription);
        }

        private void checkBoxOrderPoint_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxOrderPoint.Enabled = checkBoxOrderPoint.Checked;
            if (!checkBoxOrderPoint.Checked)
            {
                comboBoxOrderPoint.Text = "";
            }
            ValidateComboBoxes(comboBoxOrderPoint);
        }

        private void checkBoxPrice1_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxPrice1.Enabled = checkBoxPrice1.Checked;
            if (!checkBoxPrice1.Checked)
            {
                comboBoxPrice1.Text = "";
            }
            ValidateComboBoxes(comboBoxPrice1);
        }

        private void checkBoxPrice2_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxPrice2.Enabled = checkBoxPrice2.Checked;
            if (!checkBoxPrice2.Checked)
            {
                comboBoxPrice2.Text = "";
            }
            ValidateComboBoxes(comboBoxPrice2);
        }

        private void checkBoxPrice3_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxPrice3.Enabled = checkBoxPrice3.Checked;
            if (!checkBoxPrice3.Checked)
            {
                comboBoxPrice3.Text = "";
            }
            ValidateComboBoxes(comboBoxPrice3);
        }

        private void checkBoxPrice4_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxPrice4.Enabled = checkBoxPrice4.Checked;
            if (!checkBoxPrice4.Checked)
            {
                comboBoxPrice4.Text = "";
            }
            ValidateComboBoxes(comboBoxPrice4);
        }

        private void checkBoxPrice5_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxPrice5.Enabled = checkBoxPrice5.Checked;
            if (!checkBoxPrice5.Checked)
            {
                comboBoxPrice5.Text = "";
            }
            ValidateComboBoxes(comboBoxPrice5);
        }

        private void checkBoxStockLocation_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxStockLocation.Enabled = checkBoxStockLocation.Checked;
            if (!checkBoxStockLocation.Checked)
            {
                comboBoxStockLocation.Text = "";
            }
            ValidateComboBoxes(comboBoxStockLocation);
        }

        private void checkBoxStockValue_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxStockValue.Enabled = checkBoxStockValue.Checked;
            if (!checkBoxStockValue.Checked)
            {
                comboBoxStockValue.Text = "";
            }
            ValidateComboBoxes(comboBoxStockValue);
        }

        private void checkBoxSupplier_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxSupplier.Enabled = checkBoxSupplier.Checked;
            if (!checkBoxSupplier.Checked)
            {
                comboBoxSupplier.Text = "";
            }
            ValidateComboBoxes(comboBoxSupplier);
        }

        private void checkBoxUnit_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxUnit.Enabled = checkBoxUnit.Checked;
            if (!checkBoxUnit.Checked)
            {
                comboBoxUnit.Text = "";
            }
            ValidateComboBoxes(comboBoxUnit);
        }

        private void checkBoxValue_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxValue.Enabled = checkBoxValue.Checked;
            if (!checkBoxValue.Checked)
            {
                comboBoxValue.Text = "";
            }
            ValidateComboBoxes(comboBoxValue);
        }

        private void checkBoxVat_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxVat.Enabled = checkBoxVat.Checked;
            if (!checkBoxVat.Checked)
            {
                comboBoxVat.Text = "";
            }
            ValidateComboBoxes(comboBoxVat);
        }

        private void checkBoxWarehouse_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxWarehouse.Enabled = checkBoxWarehouse.Checked;
            if (!checkBoxWarehouse.Checked)
            {
                comboBoxWarehouse.Text = "";
            }
            ValidateComboBoxes(comboBoxWarehouse);
        }

        /// <summary>
        /// SelectionChangeCommitted is raised only when the user picks an item, not when code sets
        /// Text or SelectedIndex. Blanking a box in a CheckedChanged handler, or any other change
        /// made from code, therefore never calls back into these handlers.
        /// </summary>
        private void comboBoxBalance_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxBalance);
        }

        private void comboBoxBuffer_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxBuffer);
        }

        private void comboBoxCurrency_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxCurrency);
        }

        private void comboBoxDescription_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxDescription);
        }

        private void comboBoxOrderPoint_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxOrderPoint);
        }

        private void comboBoxPrice1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPrice1);
        }

        private void comboBoxPrice2_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPrice2);
        }

        private void comboBoxPrice3_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPrice3);
        }

        private void comboBoxPrice4_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPrice4);
        }

        private void comboBoxPrice5_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPrice5);
        }

        private void comboBoxStockLocation_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxStockLocation);
        }

        private void comboBoxStockValue_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxStockValue);
        }

        private void comboBoxSupplier_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxSupplier);
        }

        private void comboBoxUnit_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxUnit);
        }

        private void comboBoxValue_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxValue);
        }

        private void comboBoxVat_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxVat);
        }

        private void comboBoxWarehouse_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxWarehouse);
        }

        /// <summary>
        /// The template name and number boxes go through the same ValidateComboBoxes call when the
        /// user commits a choice in them.
        /// </summary>
        private void comboBoxTemplateName_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxTemplateName);
        }

        private void comboBoxTemplateNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxTemplateNumber);
        }

        /// <summary>
        /// An error the form can't handle itself is shown to the user with the step it came from.
        /// </summary>
        private static class ProgramCode
        {
            /// <summary>
            /// Nested inside a private class, so only code of ExportListTemplateService can reach
            /// it, as ProgramCode.MessageDisplay.Error(message, title).
            /// </summary>
            public static class MessageDisplay
            {
                public static void Error(string message, string title)
                {
                    // MessageBox.Show is modal, so the caller waits until the user presses OK. The
                    // result is discarded because OK is the only button.
                    MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Matches by type name, so any control whose type name contains "CheckBox" counts,
        /// including subclasses.
        /// </summary>
        private bool CheckIfCheckBoxAndTicked(Control control) {
            // GetType().ToString() yields the full type name, such as
            // System.Windows.Forms.CheckBox, so the test is a substring match on that name. The
            // cast then takes any control so named to be a CheckBox.
            if (control.GetType().ToString().Contains("CheckBox")){
                return ((CheckBox)control).Checked;
            }//CheckBox
            // Every unmatched control, such as a label, button or panel, counts as not ticked.
            return false;
        }

        /// <summary>
        /// Searches the form and two levels of child controls only; a check box nested deeper is
        /// not found.
        /// </summary>
        private bool AnyCheckBoxTicked() {
            // boolTrue is simply the constant true, so comparing with it is the same as testing
            // the result directly.
            bool boolTrue = true;

            // Walks depth first: one top-level control, then its children, then their children,
            // before moving on to the next top-level control. It returns at the first ticked box.
            // Example: if the only ticked box sits inside a group box, the scan returns true at
            // the second level without visiting the remaining controls.
            foreach (Control childControl in Controls) {
                if (CheckIfCheckBoxAndTicked(childControl) == boolTrue) {
                    return boolTrue;
                }//CheckTextBoxAndtext

                foreach (Control grandChildControl in childControl.Controls) {
                    if (CheckIfCheckBoxAndTicked(grandChildControl) == boolTrue) {
                        return boolTrue;
                    }//CheckTextBoxAndtext

                    foreach (Control greatGrandChildControl in grandChildControl.Controls){
                        if (CheckIfCheckBoxAndTicked(greatGrandChildControl) == boolTrue){
                            return true;
                        }//CheckTextBoxAndtext
                    }//ScrollControl
                }//Control
            }//Control
            // Reached only when no check box in the three levels is ticked, which includes a form
            // with no controls.
            return false;
        }

        /// <summary>
        /// Only enabled combo boxes count, so the boxes of unticked columns may stay empty.
        /// Whitespace counts as empty.
        /// </summary>
        private bool CheckIfComboBoxEmabledAndEmpty(Control control){
            bool boolTrue = true;

            // Like the check-box test, this matches any control whose full type name contains
            // "ComboBox" and then casts it.
            if (control.GetType().ToString().Contains("ComboBox")){
                ComboBox cbox = (ComboBox)control;
                // Example: an enabled box holding "  " trims to "" and counts as empty. A disabled
                // box holding "" does not, and neither does an enabled box holding "3".
                if (cbox.Enabled == boolTrue && cbox.Text.Trim() == ""){
                    return true;
                }//CheckBox
            }//ComboBox
            // Every control that is not a combo box gives false.
            return false;
        }

        /// <summary>
        /// Searches the same three levels as AnyCheckBoxTicked. The delimiter, file type and text
        /// type boxes are included when they are found there.
        /// </summary>
        private bool AnyComboBoxEmpty() {
            bool boolTrue = true;

            // Same depth-first order and early return as AnyCheckBoxTicked. True means at least
            // one enabled box is blank, but not which one, so a caller that must point the user at
            // a box has to search again.
            foreach (Control childControl in Controls) {
                if (CheckIfComboBoxEmabledAndEmpty(childControl) == boolTrue) {
                    return boolTrue;
                }//CheckTextBoxAndtext

                foreach (Control grandChildControl in childControl.Controls) {
                    if (CheckIfComboBoxEmabledAndEmpty(grandChildControl) == boolTrue) {
                        return boolTrue;
                    }//CheckTextBoxAndtext

                    foreach (Control greatGrandChildControl in grandChildControl.Controls){
                        if (CheckIfComboBoxEmabledAndEmpty(greatGrandChildControl) == boolTrue){
                            return true;
                        }//CheckTextBoxAndtext
                    }//ScrollControl
                }//Control
            }//Control
            // False when every enabled combo box in the three levels has text, and also when none
            // exists.
            return false;
        }
    
        /// <summary>
        /// The codes are matched exactly and with case, so any other code gets the Swedish texts of the
        /// last branch, as ExportListTemplateFee has it.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // The codes are compared with ==, so a null code matches no branch and falls to the
            // last one instead of throwing. Codes such as "EN" or "en-US" land there too.
            if (selectedLanguage == "en")
            {
                // Every branch sets the same twenty-six texts, so a later call with another code
                // replaces all captions from an earlier call. A caption added to one branch must
                // be added to all four, or it keeps whatever an earlier call left.
                this.checkBoxTemplateNumber.Text = "Product number";
                this.checkBoxTemplateName.Text = "Product name";
                this.checkBoxDescription.Text = "Description";
                this.checkBoxSupplier.Text = "Supplier";
                this.checkBoxUnit.Text = "Unit";
                this.checkBoxPrice1.Text = "Price (1)";
                this.checkBoxPrice2.Text = "Price (2)";
                this.checkBoxPrice3.Text = "Price (3)";
                this.checkBoxPrice4.Text = "Price (4)";
                this.checkBoxPrice5.Text = "Price (5)";
                this.checkBoxVat.Text = "VAT (%)";
                this.checkBoxCurrency.Text = "Currency";
                this.checkBoxValue.Text = "Value";
                this.checkBoxBalance.Text = "Balance";
                this.checkBoxBuffer.Text = "Buffer stock";
                this.checkBoxOrderPoint.Text = "Order point";
                this.checkBoxStockLocation.Text = "Stock location";
                this.checkBoxStockValue.Text = "Stock value";
                this.checkBoxWarehouse.Text = "Warehouse";
                // Only the captions of the file-format group box and its labels change here. The
                // items in its combo boxes stay as they are in every language.
                this.groupBoxFile.Text = "File format";
                this.labelTextType.Text = "Delineate";
                this.label1.Text = "File type";
                this.labelDataType.Text = "Type";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Cancel";
                // this.Text is the window's title bar caption.
                this.Text = "Export list";
            }
            else if (selectedLanguage == "no")
            {
                this.checkBoxTemplateNumber.Text = "Produktnummer";
                this.checkBoxTemplateName.Text = "Produktnavn";
                this.checkBoxDescription.Text = "Beskrivelse";
                this.checkBoxSupplier.Text = "Leverandør";
                this.checkBoxUnit.Text = "Enhet";
                this.checkBoxPrice1.Text = "Pris (1)";
                this.checkBoxPrice2.Text = "Pris (2)";
                this.checkBoxPrice3.Text = "Pris (3)";
                this.checkBoxPrice4.Text = "Pris (4)";
                this.checkBoxPrice5.Text = "Pris (5)";
                this.checkBoxVat.Text = "Moms (%)";
                this.checkBoxCurrency.Text = "Valuta";
                this.checkBoxValue.Text = "Verdi";
                this.checkBoxBalance.Text = "Saldo";
                this.checkBoxBuffer.Text = "Bufferlager";
                this.checkBoxOrderPoint.Text = "Bestillingspunkt";
                this.checkBoxStockLocation.Text = "Lagerplass";
                this.checkBoxStockValue.Text = "Lagerverdi";
                this.checkBoxWarehouse.Text = "Lagersted";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Avgrense";
                this.label1.Text = "Filtype";
                this.labelDataType.Text = "Type";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Avbryt";
                this.Text = "Eksporter liste";
            }
            else if (selectedLanguage == "de")
            {
                this.checkBoxTemplateNumber.Text = "Produktnummer";
                this.checkBoxTemplateName.Text = "Produktnavn";
                this.checkBoxDescription.Text = "Beskrivelse";
                this.checkBoxSupplier.Text = "Leverandør";
                this.checkBoxUnit.Text = "Enhed";
                this.checkBoxPrice1.Text = "Pris (1)";
                this.checkBoxPrice2.Text = "Pris (2)";
                this.checkBoxPrice3.Text = "Pris (3)";
                this.checkBoxPrice4.Text = "Pris (4)";
                this.checkBoxPrice5.Text = "Pris (5)";
                this.checkBoxVat.Text = "Moms (%)";
                this.checkBoxCurrency.Text = "Valuta";
                this.checkBoxValue.Text = "Værdi";
                this.checkBoxBalance.Text = "Saldo";
                this.checkBoxBuffer.Text = "Bufferlager";
                this.checkBoxOrderPoint.Text = "Bestillingspunkt";
                this.checkBoxStockLocation.Text = "Lagerplads";
                this.checkBoxStockValue.Text = "Lagerværdi";
                this.checkBoxWarehouse.Text = "Lagersted";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Afgrænse";
                this.label1.Text = "Filtype";
                this.labelDataType.Text = "Type";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Afbryd";
                this.Text = "Eksport liste";
            }
            else
            {
                // Reached for every code other than the three above, so a caption changed here
                // changes for all such codes at once.
                this.checkBoxTemplateNumber.Text = "Produktnummer";
                this.checkBoxTemplateName.Text = "Produktnamn";
                this.checkBoxDescription.Text = "Beskrivning";
                this.checkBoxSupplier.Text = "Leverantör";
                this.checkBoxUnit.Text = "Enhet";
                this.checkBoxPrice1.Text = "Pris (1)";
                this.checkBoxPrice2.Text = "Pris (2)";
                this.checkBoxPrice3.Text = "Pris (3)";
                this.checkBoxPrice4.Text = "Pris (4)";
                this.checkBoxPrice5.Text = "Pris (5)";
                this.checkBoxVat.Text = "Moms (%)";
                this.checkBoxCurrency.Text = "Valuta";
                this.checkBoxValue.Text = "Värde";
                this.checkBoxBalance.Text = "Saldo";
                this.checkBoxBuffer.Text = "Buffertlager";
                this.checkBoxOrderPoint.Text = "Beställningspunkt";
                this.checkBoxStockLocation.Text = "Lagerplats";
                this.checkBoxStockValue.Text = "Lagervärde";
                this.checkBoxWarehouse.Text = "Lagerställe";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Avgränsa";
                this.label1.Text = "Filtyp";
                this.labelDataType.Text = "Typ";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Avbryt";
                this.Text = "Exportera lista";
            }
        }
    }
}
