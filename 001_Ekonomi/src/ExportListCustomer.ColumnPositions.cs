/*
 * Keeps the column-position combo boxes of the customer export form numbered as a set 1..n with no
 * gaps over the enabled columns, and records which data, text and file type entries the user
 * picked. Each check box handler enables or disables one column's combo box, clearing its text
 * when disabling, and each column SelectionChangeCommitted handler passes its box to
 * ValidateComboBoxes as the box just changed. ValidateComboBoxes rebuilds its list of enabled
 * boxes on every call, so the combo boxes' Text values are the only state the handlers share. The
 * three type handlers map the selected text to its index in a matching string array and store it
 * in form fields.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportListCustomer : Form
    {
        /// <summary>
        /// Reconciles the position numbers after comboBoxMain changed, in four passes whose order
        /// matters: clamp the main box to the column count, clear any other box holding the same
        /// number, give each empty enabled box the smallest free number, then close gaps left by
        /// numbers that disappeared. Clearing duplicates before filling empties is what turns a
        /// pick into a swap, and filling before renumbering keeps freshly assigned numbers inside
        /// the gap closing. Every non-empty Text is read with Convert.ToInt16, so each must hold a
        /// whole number in short range.
        /// </summary>
        private void ValidateComboBoxes(System.Windows.Forms.ComboBox comboBoxMain)
        {
            #region Variables
            
            // Constant true, so each "Enabled == fldBool" test only asks whether the box is
            // enabled.
            bool fldBool = true;
            bool fldFound;
            short intCount;
            short intOnLine;
            short i;
            short j;
            short j1;
            short j2;
            short k;
            short d;
            short iValue;
            short iValue1;
            // Holds only the enabled boxes, in the fixed order listed below; that order decides
            // which empty box receives the lower number in the Empty pass.
            System.Windows.Forms.ComboBox[] comboBoxID;

            #endregion

            #region Initialize

            // First pass counts the enabled boxes so the array can be sized exactly; this chain
            // and the filling chain below must test the same boxes in the same order, or the array
            // would overrun or keep null slots.
            intOnLine = 0;
            if (this.comboBoxCompany.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxCustomerNumber.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxOrganisationNumber.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxName.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxAddress1.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxAddress2.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxZipCode.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxCity.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxCountry.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxPhone.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxFax.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxWeb.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxEmail.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxTermDays.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxYourReference.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxOurReference.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxInterest.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxOther.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxPostCountry.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxPostCity.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxPostZipCode.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxPostAddress2.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            if (this.comboBoxPostAddress1.Enabled == fldBool)
                intOnLine = (short)(intOnLine + 1);
            // With no enabled boxes the array is empty; every loop below is guarded so it is never
            // indexed in that case.
            comboBoxID = new System.Windows.Forms.ComboBox[intOnLine];
            intCount = 0;
            if (this.comboBoxCompany.Enabled == fldBool)
            {
                // Company is first in the order, so it can go straight into slot 0; from here
                // intCount is the next free slot.
                comboBoxID[0] = this.comboBoxCompany;
                intCount = 1;
            }
            if (this.comboBoxCustomerNumber.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxCustomerNumber;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxOrganisationNumber.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxOrganisationNumber;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxName.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxName;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxAddress1.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxAddress1;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxAddress2.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxAddress2;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxZipCode.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxZipCode;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxCity.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxCity;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxCountry.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxCountry;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxPhone.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxPhone;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxFax.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxFax;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxWeb.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxWeb;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxEmail.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxEmail;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxTermDays.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxTermDays;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxYourReference.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxYourReference;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxOurReference.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxOurReference;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxInterest.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxInterest;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxOther.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxOther;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxPostCountry.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxPostCountry;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxPostCity.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxPostCity;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxPostZipCode.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxPostZipCode;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxPostAddress2.Enabled == fldBool)
            {
                comboBoxID[intCount] = this.comboBoxPostAddress2;
                intCount = (short)(intCount + 1);
            }
            if (this.comboBoxPostAddress1.Enabled == fldBool)
            {
                // After the last box intCount equals intOnLine, and the later passes use the two
                // interchangeably as the column count.
                comboBoxID[intCount] = this.comboBoxPostAddress1;
                intCount = (short)(intCount + 1);
            }

            #endregion

            #region Max

            // A main box that was just disabled had its text cleared by its check box handler, so
            // it skips this clamp and is not in comboBoxID either.
            if (!String.IsNullOrEmpty(comboBoxMain.Text))
            {
                // Example: three enabled boxes and the user picks 5, so the text becomes 3; the
                // next pass then clears whichever other box already held 3.
                if (Convert.ToInt16(comboBoxMain.Text) > intCount)
                    comboBoxMain.Text = intCount.ToString();
            }

            #endregion

            #region Remove double value

            // Boxes are told apart by Name rather than by reference. Example: A=1, B=2, C=3 and
            // the user sets C to 1; A is cleared here and receives 3 in the Empty pass, so A and C
            // have swapped numbers.
            i = 0;
            // The do-while runs its body once before testing, so without this guard an empty array
            // would be indexed at 0.
            if (0 < intOnLine)
            {
                do
                {
                    // When the main text is empty only other empty boxes match, and setting them
                    // to an empty string changes nothing.
                    if (comboBoxID[i].Name != comboBoxMain.Name && comboBoxID[i].Text == comboBoxMain.Text)
                    {
                        comboBoxID[i].Text = "";
                    }

                    i = (short)(i + 1);
                }
                while (i < intOnLine);
            }

            #endregion

            #region Empty

            // Fills every empty box with the smallest number from 1..intOnLine that no box holds,
            // which is how a newly checked column gets its position.
            j = 0;
            if (0 < intOnLine)
            {
                do
                {
                    // The Enabled test always passes here since comboBoxID holds only enabled
                    // boxes; the real filter is the empty text.
                    if (String.IsNullOrEmpty(comboBoxID[j].Text) && comboBoxID[j].Enabled == fldBool)
                    {
                        // A free number always exists in 1..intOnLine because this box holds none,
                        // so at most intOnLine−1 numbers are in use. Example: texts "2", "", ""
                        // give the first empty box 1 and the second 3.
                        iValue = 1;
                        j1 = (short)(intOnLine + 1);
                        while (iValue < j1)
                        {
                            k = 0;
                            // Scans all boxes for one holding iValue, skipping empty ones so
                            // Convert.ToInt16 never sees an empty string; reaching intOnLine means
                            // iValue is unused.
                            while (k < intOnLine && (String.IsNullOrEmpty(comboBoxID[k].Text) || Convert.ToInt16(comboBoxID[k].Text) != iValue))
                            {
                                k = (short)(k + 1);
                            }
                            if (k >= intOnLine)
                            {
                                // Written at once so later empty boxes in this same pass see the
                                // number as taken.
                                comboBoxID[j].Text = iValue.ToString();
                                break;
                            }
                            iValue = (short)(iValue + 1);
                        }
                    }
                    j = (short)(j + 1);
                }
                while (j < intOnLine);
            }

            #endregion

            #region Renumber

            // Closes gaps: for each d from 1 to intCount, if no box holds d, every number above d
            // drops by one. Example: boxes 1, 2, 3 and the box with 2 is unchecked; it is cleared
            // and left out of comboBoxID, so the rest read 1, 3, and at d=2 the 3 becomes 2.
            d = 1;
            j2 = (short)(intCount + 1);
            // j2 is the exclusive upper bound for d; the test skips the pass when no box is
            // enabled.
            if (1 < j2)
            {
                do
                {
                    fldFound = false;
                    i = 0;
                    if (0 < intOnLine)
                    {
                        do
                        {
                            // Stops at the first box holding d, since one holder is enough to keep
                            // d.
                            if (!String.IsNullOrEmpty(comboBoxID[i].Text) && Convert.ToInt16(comboBoxID[i].Text) == d)
                            {
                                fldFound = true;
                                break;
                            }
                            i = (short)(i + 1);
                        } while (i < intOnLine);
                    }

                    if (!fldFound)
                    {
                        i = 0;
                        if (0 < intOnLine)
                        {
                            do
                            {
                                // Only numbers above the missing d move, so boxes below it keep
                                // their positions and relative order is preserved.
                                if (!String.IsNullOrEmpty(comboBoxID[i].Text) && Convert.ToInt16(comboBoxID[i].Text) > d)
                                {
                                    // Parses the text again because the value may already have
                                    // been lowered for an earlier missing d.
                                    iValue1 = (short)(Convert.ToInt16(comboBoxID[i].Text) - 1);
                                    comboBoxID[i].Text = iValue1.ToString();
                                }
                                i = (short)(i + 1);
                            }
                            while (i < intOnLine);
                        }
                    }
                    // d advances after a shift, so the number that just moved down into d is not
                    // rechecked for this d.
                    d = (short)(d + 1);
                }
                while (d < j2);
            }

            #endregion
        }

        /// <summary>
        /// Unchecking disables the box and clears its text before validating, so it drops out of
        /// comboBoxID and Renumber closes the gap its number leaves; checking only enables it, and
        /// an empty text then gets the smallest free number in the Empty pass.
        /// </summary>
        private void checkBoxCompany_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxCompany.Checked == false)
            {
                this.comboBoxCompany.Enabled = false;
                this.comboBoxCompany.Text = "";
            }
            else
                this.comboBoxCompany.Enabled = true;
            ValidateComboBoxes(this.comboBoxCompany);
        }

        /// <summary>
        /// Same enable, clear and validate sequence as the company check box, applied to the
        /// customer number column.
        /// </summary>
        private void checkBoxCustomerNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxCustomerNumber.Checked == false)
            {
                this.comboBoxCustomerNumber.Enabled = false;
                this.comboBoxCustomerNumber.Text = "";
            }
            else
                this.comboBoxCustomerNumber.Enabled = true;
            ValidateComboBoxes(this.comboBoxCustomerNumber);
        }

        private void checkBoxOrganisationNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxOrganisationNumber.Checked == false)
            {
                this.comboBoxOrganisationNumber.Enabled = false;
                this.comboBoxOrganisationNumber.Text = "";
            }
            else
                this.comboBoxOrganisationNumber.Enabled = true;
            ValidateComboBoxes(this.comboBoxOrganisationNumber);
        }

        /// <summary>
        /// The box is passed as comboBoxMain even when just disabled; its cleared text means the
        /// clamp is skipped and, in the duplicate pass, it matches only other empty boxes.
        /// </summary>
        private void checkBoxName_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxName.Checked == false)
            {
                this.comboBoxName.Enabled = false;
                this.comboBoxName.Text = "";
            }
            else
                this.comboBoxName.Enabled = true;
            ValidateComboBoxes(this.comboBoxName);
        }

        private void checkBoxAddress1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxAddress1.Checked == false)
            {
                this.comboBoxAddress1.Enabled = false;
                this.comboBoxAddress1.Text = "";
            }
            else
                this.comboBoxAddress1.Enabled = true;
            ValidateComboBoxes(this.comboBoxAddress1);
        }

        private void checkBoxAddress2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxAddress2.Checked == false)
            {
                this.comboBoxAddress2.Enabled = false;
                this.comboBoxAddress2.Text = "";
            }
            else
                this.comboBoxAddress2.Enabled = true;
            ValidateComboBoxes(this.comboBoxAddress2);
        }

        private void checkBoxZipCode_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxZipCode.Checked == false)
            {
                this.comboBoxZipCode.Enabled = false;
                this.comboBoxZipCode.Text = "";
            }
            else
                this.comboBoxZipCode.Enabled = true;
            ValidateComboBoxes(this.comboBoxZipCode);
        }

        private void checkBoxCity_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxCity.Checked == false)
            {
                this.comboBoxCity.Enabled = false;
                this.comboBoxCity.Text = "";
            }
            else
                this.comboBoxCity.Enabled = true;
            ValidateComboBoxes(this.comboBoxCity);
        }

        private void checkBoxCountry_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxCountry.Checked == false)
            {
                this.comboBoxCountry.Enabled = false;
                this.comboBoxCountry.Text = "";
            }
            else
                this.comboBoxCountry.Enabled = true;
            ValidateComboBoxes(this.comboBoxCountry);
        }

        private void checkBoxPhone_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxPhone.Checked == false)
            {
                this.comboBoxPhone.Enabled = false;
                this.comboBoxPhone.Text = "";
            }
            else
                this.comboBoxPhone.Enabled = true;
            ValidateComboBoxes(this.comboBoxPhone);
        }

        private void checkBoxFax_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxFax.Checked == false)
            {
                this.comboBoxFax.Enabled = false;
                this.comboBoxFax.Text = "";
            }
            else
                this.comboBoxFax.Enabled = true;
            ValidateComboBoxes(this.comboBoxFax);
        }

        private void checkBoxWeb_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxWeb.Checked == false)
            {
                this.comboBoxWeb.Enabled = false;
                this.comboBoxWeb.Text = "";
            }
            else
                this.comboBoxWeb.Enabled = true;
            ValidateComboBoxes(this.comboBoxWeb);
        }

        /// <summary>
        /// Checking leaves any existing text in place, so a box enabled with a number already set
        /// keeps it and may clear another box holding that number.
        /// </summary>
        private void checkBoxPostAddress1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxPostAddress1.Checked == false)
            {
                this.comboBoxPostAddress1.Enabled = false;
                this.comboBoxPostAddress1.Text = "";
            }
            else
                this.comboBoxPostAddress1.Enabled = true;
            ValidateComboBoxes(this.comboBoxPostAddress1);
        }

        private void checkBoxPostAddress2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxPostAddress2.Checked == false)
            {
                this.comboBoxPostAddress2.Enabled = false;
                this.comboBoxPostAddress2.Text = "";
            }
            else
                this.comboBoxPostAddress2.Enabled = true;
            ValidateComboBoxes(this.comboBoxPostAddress2);
        }

        private void checkBoxPostZipCode_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxPostZipCode.Checked == false)
            {
                this.comboBoxPostZipCode.Enabled = false;
                this.comboBoxPostZipCode.Text = "";
            }
            else
                this.comboBoxPostZipCode.Enabled = true;
            ValidateComboBoxes(this.comboBoxPostZipCode);
        }

        private void checkBoxPostCity_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxPostCity.Checked == false)
            {
                this.comboBoxPostCity.Enabled = false;
                this.comboBoxPostCity.Text = "";
            }
            else
                this.comboBoxPostCity.Enabled = true;
            ValidateComboBoxes(this.comboBoxPostCity);
        }

        private void checkBoxPostCountry_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxPostCountry.Checked == false)
            {
                this.comboBoxPostCountry.Enabled = false;
                this.comboBoxPostCountry.Text = "";
            }
            else
                this.comboBoxPostCountry.Enabled = true;
            ValidateComboBoxes(this.comboBoxPostCountry);
        }

        /// <summary>
        /// The email column follows the same pattern; its place in comboBoxID sits after Web and
        /// before TermDays, not in the order these handlers appear.
        /// </summary>
        private void checkBoxEmail_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxEmail.Checked == false)
            {
                this.comboBoxEmail.Enabled = false;
                this.comboBoxEmail.Text = "";
            }
            else
                this.comboBoxEmail.Enabled = true;
            ValidateComboBoxes(this.comboBoxEmail);
        }

        private void checkBoxTermDays_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxTermDays.Checked == false)
            {
                this.comboBoxTermDays.Enabled = false;
                this.comboBoxTermDays.Text = "";
            }
            else
                this.comboBoxTermDays.Enabled = true;
            ValidateComboBoxes(this.comboBoxTermDays);
        }

        private void checkBoxYourReference_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxYourReference.Checked == false)
            {
                this.comboBoxYourReference.Enabled = false;
                this.comboBoxYourReference.Text = "";
            }
            else
                this.comboBoxYourReference.Enabled = true;
            ValidateComboBoxes(this.comboBoxYourReference);
        }

        private void checkBoxOurReference_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxOurReference.Checked == false)
            {
                this.comboBoxOurReference.Enabled = false;
                this.comboBoxOurReference.Text = "";
            }
            else
                this.comboBoxOurReference.Enabled = true;
            ValidateComboBoxes(this.comboBoxOurReference);
        }

        private void checkBoxInterest_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxInterest.Checked == false)
            {
                this.comboBoxInterest.Enabled = false;
                this.comboBoxInterest.Text = "";
            }
            else
                this.comboBoxInterest.Enabled = true;
            ValidateComboBoxes(this.comboBoxInterest);
        }

        private void checkBoxOther_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxOther.Checked == false)
            {
                this.comboBoxOther.Enabled = false;
                this.comboBoxOther.Text = "";
            }
            else
                this.comboBoxOther.Enabled = true;
            ValidateComboBoxes(this.comboBoxOther);
        }

        /// <summary>
        /// Runs after the user commits a pick from the list, passing this box as the main one so
        /// its new number wins over any other box that held it.
        /// </summary>
        private void comboBoxCompany_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxCompany);
        }

        /// <summary>
        /// Same as the company handler: this box's committed number is kept and any duplicate
        /// elsewhere is cleared and refilled.
        /// </summary>
        private void comboBoxCustomerNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxCustomerNumber);
        }

        private void comboBoxOrganisationNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxOrganisationNumber);
        }

        private void comboBoxName_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxName);
        }

        private void comboBoxAddress1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxAddress1);
        }

        private void comboBoxAddress2_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxAddress2);
        }

        private void comboBoxZipCode_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxZipCode);
        }

        private void comboBoxCity_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxCity);
        }

        private void comboBoxCountry_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxCountry);
        }

        private void comboBoxPhone_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxPhone);
        }

        private void comboBoxFax_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxFax);
        }

        private void comboBoxWeb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxWeb);
        }

        /// <summary>
        /// The post address boxes are collected in reverse order, PostCountry first and
        /// PostAddress1 last, which affects which empty box gets the lower number.
        /// </summary>
        private void comboBoxPostAddress1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxPostAddress1);
        }

        private void comboBoxPostAddress2_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxPostAddress2);
        }

        private void comboBoxPostZipCode_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxPostZipCode);
        }

        private void comboBoxPostCity_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxPostCity);
        }
        
        private void comboBoxPostCountry_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxPostCountry);
        }

        private void comboBoxEmail_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxEmail);
        }

        private void comboBoxTermDays_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxTermDays);
        }

        private void comboBoxYourReference_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxYourReference);
        }

        private void comboBoxOurReference_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxOurReference);
        }

        private void comboBoxInterest_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxInterest);
        }

        /// <summary>
        /// The Other column gets the same treatment as every other column box.
        /// </summary>
        private void comboBoxOther_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(this.comboBoxOther);
        }

        /// <summary>
        /// Finds the index of the chosen text in strDataType and stores it in both intDataType and
        /// intFileType, so a data type pick also sets the file type index to the same position;
        /// with no match both keep their previous values, and ValidateFileComboBoxes runs either
        /// way.
        /// </summary>
        private void comboBoxDataType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            short i;

            i = 0;
            // Guards the do-while so an empty strDataType is never indexed.
            if (0 < this.strDataType.Length)
            {
                do
                {
                    // Exact, case-sensitive string comparison; the first matching entry wins if
                    // the array holds duplicates.
                    if (this.comboBoxDataType.Text == this.strDataType[i])
                    {
                        this.intDataType = i;
                        this.intFileType = i;
                        break;
                    }
                    i = (short)(i + 1);
                }
                while (i < this.strDataType.Length);
            }
            ValidateFileComboBoxes();
        }
        
        /// <summary>
        /// Stores the position of the chosen text within strTextType in intTextType; if the text is
        /// not found, intTextType is left unchanged.
        /// </summary>
        private void comboBoxTextType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            short i;

            i = 0;
            if (0 < this.strTextType.Length)
            {
                do
                {
                    if (this.comboBoxTextType.Text == this.strTextType[i])
                    {
                        this.intTextType = i;
                        break;
                    }
                    i = (short)(i + 1);
                }
                while (i < this.strTextType.Length);
            }
        }

        /// <summary>
        /// Overrides the intFileType index that a data type pick set, using the position of the
        /// chosen text within strFileType; an unmatched text leaves the current value.
        /// </summary>
        private void comboBoxFileType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            short i;

            i = 0;
            if (0 < this.strFileType.Length)
            {
                do
                {
                    if (this.comboBoxFileType.Text == this.strFileType[i])
                    {
                        this.intFileType = i;
                        break;
                    }
                    i = (short)(i + 1);
                }
                while (i < this.strFileType.Length);
            }
        }
    }
}
