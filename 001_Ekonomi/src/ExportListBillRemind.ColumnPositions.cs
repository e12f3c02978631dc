/*
 * Keeps the column-position drop-downs on this export form consistent, so that each enabled
 * drop-down holds its own number from 1 up to the count of enabled drop-downs. Each check box
 * enables or disables its drop-down, clearing the text when disabling. Each check-box change and
 * each committed drop-down selection then calls ValidateComboBoxes with the drop-down that
 * changed. That method clears other drop-downs that clash with the changed one, gives empty
 * enabled ones the lowest unused number, and shifts higher numbers down to close a gap. The three
 * type handlers map the chosen text back to its index in a string array and store it in form
 * fields.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportListBillRemind : Form
    {
        /// <summary>
        /// Rebuilds the numbering of all enabled position drop-downs around comboBoxMain, the one
        /// that just changed, in four passes: clamp its value to the enabled count, clear any other
        /// box holding the same value, fill empty boxes with the lowest free value, then close a
        /// gap left below the top. For example, with A=1, B=2, C=3 and the user picking 1 in C, A
        /// is cleared, then refilled with 3, giving A=3, B=2, C=1. Every non-empty text is read
        /// with Convert.ToInt16, which throws a FormatException for text that is not a whole
        /// number.
        /// </summary>
        private void ValidateComboBoxes(ComboBox comboBoxMain)
        {
            short shoI;
            // shoJ counts the enabled drop-downs. Starting at 1 when Country is enabled is the
            // same as incrementing from 0, so shoJ ranges from 0 to 31.
            short shoJ = 0;
            if (comboBoxCountry.Enabled == true) shoJ = 1;
            if (comboBoxCity.Enabled == true) shoJ++;
            if (comboBoxZipCode.Enabled == true) shoJ++;
            if (comboBoxAddress2.Enabled == true) shoJ++;
            if (comboBoxAddress1.Enabled == true) shoJ++;
            if (comboBoxName.Enabled == true) shoJ++;
            if (comboBoxCustomerNumber.Enabled == true) shoJ++;
            if (comboBoxTermDays.Enabled == true) shoJ++;
            if (comboBoxPriceExcl.Enabled == true) shoJ++;
            if (comboBoxPriceIncl.Enabled == true) shoJ++;
            if (comboBoxPaid.Enabled == true) shoJ++;
            if (comboBoxRemindDate.Enabled == true) shoJ++;
            if (comboBoxTerminated.Enabled == true) shoJ++;
            if (comboBoxBillNumber.Enabled == true) shoJ++;
            if (comboBoxOcr.Enabled == true) shoJ++;
            if (comboBoxBillDate.Enabled == true) shoJ++;
            if (comboBoxDueDate.Enabled == true) shoJ++;
            if (comboBoxAccounted.Enabled == true) shoJ++;
            if (comboBoxCurrency.Enabled == true) shoJ++;
            if (comboBoxAccountedRemind.Enabled == true) shoJ++;
            if (comboBoxDueDateRemind.Enabled == true) shoJ++;
            if (comboBoxTerminatedRemind.Enabled == true) shoJ++;
            if (comboBoxPaidRemind.Enabled == true) shoJ++;
            if (comboBoxNumber.Enabled == true) shoJ++;
            if (comboBoxBilledRemind.Enabled == true) shoJ++;
            if (comboBoxCount.Enabled == true) shoJ++;
            if (comboBoxFeeExcl.Enabled == true) shoJ++;
            if (comboBoxFeeIncl.Enabled == true) shoJ++;
            if (comboBoxOrganisationNumber.Enabled == true) shoJ++;
            if (comboBoxPaymentReceived.Enabled == true) shoJ++;
            if (comboBoxPaymentLeft.Enabled == true) shoJ++;
            // The array is sized exactly to the enabled count. The fill below must test the same
            // controls as the count above, or an index runs past the end or a slot stays null.
            var cboArray1 = new ComboBox [shoJ];
            shoI = 0;
            // Copies the enabled boxes in a fixed order, using shoI as the next free slot. When
            // the copying ends, shoI equals shoJ. This order decides which empty box is filled
            // first in the fill pass.
            if (comboBoxCountry.Enabled == true)
            {
                cboArray1[0] = comboBoxCountry;
                shoI = 1;
            }

            if (comboBoxCity.Enabled == true)
            {
                cboArray1[shoI] = comboBoxCity;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxZipCode.Enabled == true)
            {
                cboArray1[shoI] = comboBoxZipCode;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxAddress2.Enabled == true)
            {
                cboArray1[shoI] = comboBoxAddress2;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxAddress1.Enabled == true)
            {
                cboArray1[shoI] = comboBoxAddress1;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxName.Enabled == true)
            {
                cboArray1[shoI] = comboBoxName;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxCustomerNumber.Enabled == true)
            {
                cboArray1[shoI] = comboBoxCustomerNumber;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxTermDays.Enabled == true)
            {
                cboArray1[shoI] = comboBoxTermDays;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxPriceExcl.Enabled == true)
            {
                cboArray1[shoI] = comboBoxPriceExcl;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxPriceIncl.Enabled == true)
            {
                cboArray1[shoI] = comboBoxPriceIncl;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxPaid.Enabled == true)
            {
                cboArray1[shoI] = comboBoxPaid;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxRemindDate.Enabled == true)
            {
                cboArray1[shoI] = comboBoxRemindDate;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxTerminated.Enabled == true)
            {
                cboArray1[shoI] = comboBoxTerminated;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxBillNumber.Enabled == true)
            {
                cboArray1[shoI] = comboBoxBillNumber;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxOcr.Enabled == true)
            {
                cboArray1[shoI] = comboBoxOcr;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxBillDate.Enabled == true)
            {
                cboArray1[shoI] = comboBoxBillDate;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxDueDate.Enabled == true)
            {
                cboArray1[shoI] = comboBoxDueDate;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxAccounted.Enabled == true)
            {
                cboArray1[shoI] = comboBoxAccounted;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxCurrency.Enabled == true)
            {
                cboArray1[shoI] = comboBoxCurrency;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxAccountedRemind.Enabled == true)
            {
                cboArray1[shoI] = comboBoxAccountedRemind;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxDueDateRemind.Enabled == true)
            {
                cboArray1[shoI] = comboBoxDueDateRemind;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxTerminatedRemind.Enabled == true)
            {
                cboArray1[shoI] = comboBoxTerminatedRemind;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxPaidRemind.Enabled == true)
            {
                cboArray1[shoI] = comboBoxPaidRemind;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxNumber.Enabled == true)
            {
                cboArray1[shoI] = comboBoxNumber;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxBilledRemind.Enabled == true)
            {
                cboArray1[shoI] = comboBoxBilledRemind;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxCount.Enabled == true)
            {
                cboArray1[shoI] = comboBoxCount;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxFeeExcl.Enabled == true)
            {
                cboArray1[shoI] = comboBoxFeeExcl;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxFeeIncl.Enabled == true)
            {
                cboArray1[shoI] = comboBoxFeeIncl;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxOrganisationNumber.Enabled == true)
            {
                cboArray1[shoI] = comboBoxOrganisationNumber;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxPaymentReceived.Enabled == true)
            {
                cboArray1[shoI] = comboBoxPaymentReceived;
                shoI = (short)(shoI + 1);
            }

            if (comboBoxPaymentLeft.Enabled == true)
            {
                cboArray1[shoI] = comboBoxPaymentLeft;
                shoI = (short)(shoI + 1);
            }

            // Clamps the changed box to the highest valid position. With 5 boxes enabled, a typed
            // or stale 7 becomes 5. An empty text is skipped, and a disabled box was cleared by
            // its check-box handler before this call, so it is skipped too.
            if (!string.IsNullOrEmpty(comboBoxMain.Text) && Convert.ToInt16(comboBoxMain.Text) > shoI)
            {
                short i = shoI;
                comboBoxMain.Text = i.ToString();
            }

            // Clash pass. Every other box showing the same text as comboBoxMain is emptied, so the
            // box the user just set keeps its number and the other box gets a new one in the next
            // pass.
            var num = (short)0;
            if (num < shoJ)
            {
                do
                {
                    // True only when the box is not comboBoxMain and its text equals
                    // comboBoxMain's text. When comboBoxMain is empty, only boxes that are already
                    // empty match, so clearing them changes nothing.
                    if (!(cboArray1[num].Name == comboBoxMain.Name | !(cboArray1[num].Text == comboBoxMain.Text)))
                    {
                        cboArray1[num].Text = "";
                    }

                    ++num;
                }
                while (num < shoJ);
            }

            // shoH is the scan index used in the gap pass further down.
            short shoH;
            num = 0;
            if (num < shoJ)
            {
                do
                {
                    // Fill pass. Every enabled box left empty, whether newly checked or cleared by
                    // the clash pass, gets the smallest number from 1 to shoJ that no box
                    // currently shows.
                    if (string.IsNullOrEmpty(cboArray1[num].Text) && cboArray1[num].Enabled == true)
                    {
                        short sh3 = 1;
                        int num1 = shoJ + 1;
                        var booFree = false;
                        // Tries candidate numbers from 1 upward until one is unused. The box being
                        // filled is empty, so at most shoJ-1 boxes hold numbers and at least one
                        // value in 1..shoJ is free. For example, with shoJ=3 and values 1 and 2
                        // taken, the search stops at 3.
                        while (sh3 < num1 && !booFree)
                        {
                            booFree = true;
                            // Scans every box, including the empty one being filled, which the
                            // empty-text test skips. A match on any box marks the candidate as
                            // taken.
                            for (short matches = 0; matches < shoJ; matches++)
                            {
                                if (!string.IsNullOrEmpty(cboArray1[matches].Text) &&
                                    Convert.ToInt16(cboArray1[matches].Text) == sh3)
                                {
                                    booFree = false;
                                    break;
                                }
                            }

                            if (!booFree)
                                sh3++;
                        }

                        // The number is written back at once, so a later empty box in the same
                        // pass sees it as taken and receives the next free value.
                        if (booFree)
                        {
                            short shoFree = sh3;
                            cboArray1[num].Text = shoFree.ToString();
                        }
                    }

                    ++num;
                }
                while (num < shoJ);
            }

            // Gap pass. Each position from 1 to shoI that no box holds causes every larger value
            // to drop by one. For example, after B (holding 2) is unchecked in A=1, B=2, C=3, the
            // enabled boxes are A=1 and C=3. Position 2 is missing, so C becomes 2.
            var sh1 = (short)1;
            int intBlock1Index = shoI + 1;
            if (sh1 < intBlock1Index)
            {
                do
                {
                    var booFound = false;
                    shoH = 0;
                    // The guard keeps the inner do-while from indexing an empty array when no box
                    // is enabled.
                    if (0 < shoJ)
                    {
                        do
                        {
                            // Stops at the first box showing this position. One holder is enough
                            // to mark the position as used.
                            if (!string.IsNullOrEmpty(cboArray1[shoH].Text) &&
                                Convert.ToInt16(cboArray1[shoH].Text) == sh1)
                            {
                                booFound = true;
                                break;
                            }
                            shoH = (short)(shoH + 1);
                        }
                        while (shoH < shoJ);
                    }

                    // Only runs when the position is missing. Values below it are left alone, and
                    // each value above it moves down one step, preserving the relative order of
                    // the boxes.
                    if (!booFound)
                    {
                        short num2 = 0;
                        if (num2 < shoJ)
                        {
                            do
                            {
                                if (!string.IsNullOrEmpty(cboArray1[num2].Text) &&
                                    Convert.ToInt16(cboArray1[num2].Text) > (int)sh1)
                                {
                                    int num1 = Convert.ToInt16(cboArray1[num2].Text) - 1;
                                    cboArray1[num2].Text = num1.ToString();
                                }

                                ++num2;
                            }
                            while (num2 < shoJ);
                        }
                    }

                    // Moves to the next position. The shifted values are checked against that
                    // position in the next round.
                    ++sh1;
                }
                while (sh1 < intBlock1Index);
            }
        }

        /// <summary>
        /// Disabling clears the text before validation, so the box drops out of the array and its
        /// number becomes a gap that the gap pass closes. Enabling leaves the text as it is,
        /// normally empty after an earlier disable, so the fill pass gives it the lowest free
        /// number.
        /// </summary>
        private void checkBoxBillNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxBillNumber.Checked)
            {
                comboBoxBillNumber.Enabled = false;
                comboBoxBillNumber.Text = "";
            }
            else
                comboBoxBillNumber.Enabled = true;
            // Passing the toggled box as comboBoxMain means a newly enabled box that still shows a
            // number keeps it, and any other box with that number is renumbered.
            ValidateComboBoxes(comboBoxBillNumber);
        }

        private void checkBoxOcr_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxOcr.Checked)
            {
                comboBoxOcr.Enabled = false;
                comboBoxOcr.Text = "";
            }
            else
                comboBoxOcr.Enabled = true;
            ValidateComboBoxes(comboBoxOcr);
        }

        private void checkBoxCustomerNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxCustomerNumber.Checked)
            {
                comboBoxCustomerNumber.Enabled = false;
                comboBoxCustomerNumber.Text = "";
            }
            else
                comboBoxCustomerNumber.Enabled = true;
            ValidateComboBoxes(comboBoxCustomerNumber);
        }

        private void checkBoxName_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxName.Checked)
            {
                comboBoxName.Enabled = false;
                comboBoxName.Text = "";
            }
            else
                comboBoxName.Enabled = true;
            ValidateComboBoxes(comboBoxName);
        }

        private void checkBoxAddress1_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxAddress1.Checked)
            {
                comboBoxAddress1.Enabled = false;
                comboBoxAddress1.Text = "";
            }
            else
                comboBoxAddress1.Enabled = true;
            ValidateComboBoxes(comboBoxAddress1);
        }

        private void checkBoxAddress2_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxAddress2.Checked)
            {
                comboBoxAddress2.Enabled = false;
                comboBoxAddress2.Text = "";
            }
            else
                comboBoxAddress2.Enabled = true;
            ValidateComboBoxes(comboBoxAddress2);
        }

        private void checkBoxZipCode_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxZipCode.Checked)
            {
                comboBoxZipCode.Enabled = false;
                comboBoxZipCode.Text = "";
            }
            else
                comboBoxZipCode.Enabled = true;
            ValidateComboBoxes(comboBoxZipCode);
        }

        private void checkBoxCity_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxCity.Checked)
            {
                comboBoxCity.Enabled = false;
                comboBoxCity.Text = "";
            }
            else
                comboBoxCity.Enabled = true;
            ValidateComboBoxes(comboBoxCity);
        }

        private void checkBoxCountry_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxCountry.Checked)
            {
                comboBoxCountry.Enabled = false;
                comboBoxCountry.Text = "";
            }
            else
                comboBoxCountry.Enabled = true;
            // Country is first in the array order, so when several boxes are empty in one pass, it
            // gets the lowest free number first.
            ValidateComboBoxes(comboBoxCountry);
        }

        private void checkBoxTermDays_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxTermDays.Checked)
            {
                comboBoxTermDays.Enabled = false;
                comboBoxTermDays.Text = "";
            }
            else
                comboBoxTermDays.Enabled = true;
            ValidateComboBoxes(comboBoxTermDays);
        }

        private void checkBoxBillDate_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxBillDate.Checked)
            {
                comboBoxBillDate.Enabled = false;
                comboBoxBillDate.Text = "";
            }
            else
                comboBoxBillDate.Enabled = true;
            ValidateComboBoxes(comboBoxBillDate);
        }

        private void checkBoxDueDate_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxDueDate.Checked)
            {
                comboBoxDueDate.Enabled = false;
                comboBoxDueDate.Text = "";
            }
            else
                comboBoxDueDate.Enabled = true;
            ValidateComboBoxes(comboBoxDueDate);
        }

        private void checkBoxPriceExcl_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxPriceExcl.Checked)
            {
                comboBoxPriceExcl.Enabled = false;
                comboBoxPriceExcl.Text = "";
            }
            else
                comboBoxPriceExcl.Enabled = true;
            ValidateComboBoxes(comboBoxPriceExcl);
        }

        private void checkBoxPriceIncl_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxPriceIncl.Checked)
            {
                comboBoxPriceIncl.Enabled = false;
                comboBoxPriceIncl.Text = "";
            }
            else
                comboBoxPriceIncl.Enabled = true;
            ValidateComboBoxes(comboBoxPriceIncl);
        }

        private void checkBoxPaid_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxPaid.Checked)
            {
                comboBoxPaid.Enabled = false;
                comboBoxPaid.Text = "";
            }
            else
                comboBoxPaid.Enabled = true;
            ValidateComboBoxes(comboBoxPaid);
        }

        private void checkBoxTerminated_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxTerminated.Checked)
            {
                comboBoxTerminated.Enabled = false;
                comboBoxTerminated.Text = "";
            }
            else
                comboBoxTerminated.Enabled = true;
            ValidateComboBoxes(comboBoxTerminated);
        }

        private void checkBoxAccounted_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxAccounted.Checked)
            {
                comboBoxAccounted.Enabled = false;
                comboBoxAccounted.Text = "";
            }
            else
                comboBoxAccounted.Enabled = true;
            ValidateComboBoxes(comboBoxAccounted);
        }

        private void checkBoxCurrency_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxCurrency.Checked)
            {
                comboBoxCurrency.Enabled = false;
                comboBoxCurrency.Text = "";
            }
            else
                comboBoxCurrency.Enabled = true;
            ValidateComboBoxes(comboBoxCurrency);
        }

        private void checkBoxRemindDate_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxRemindDate.Checked)
            {
                comboBoxRemindDate.Enabled = false;
                comboBoxRemindDate.Text = "";
            }
            else
                comboBoxRemindDate.Enabled = true;
            ValidateComboBoxes(comboBoxRemindDate);
        }

        private void checkBoxDueDateRemind_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxDueDateRemind.Checked)
            {
                comboBoxDueDateRemind.Enabled = false;
                comboBoxDueDateRemind.Text = "";
            }
            else
                comboBoxDueDateRemind.Enabled = true;
            ValidateComboBoxes(comboBoxDueDateRemind);
        }

        private void checkBoxPaidRemind_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxPaidRemind.Checked)
            {
                comboBoxPaidRemind.Enabled = false;
                comboBoxPaidRemind.Text = "";
            }
            else
                comboBoxPaidRemind.Enabled = true;
            ValidateComboBoxes(comboBoxPaidRemind);
        }

        private void checkBoxTerminatedRemind_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxTerminatedRemind.Checked)
            {
                comboBoxTerminatedRemind.Enabled = false;
                comboBoxTerminatedRemind.Text = "";
            }
            else
                comboBoxTerminatedRemind.Enabled = true;
            ValidateComboBoxes(comboBoxTerminatedRemind);
        }

        private void checkBoxAccountedRemind_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxAccountedRemind.Checked)
            {
                comboBoxAccountedRemind.Enabled = false;
                comboBoxAccountedRemind.Text = "";
            }
            else
                comboBoxAccountedRemind.Enabled = true;
            ValidateComboBoxes(comboBoxAccountedRemind);
        }

        private void checkBoxNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxNumber.Checked)
            {
                comboBoxNumber.Enabled = false;
                comboBoxNumber.Text = "";
            }
            else
                comboBoxNumber.Enabled = true;
            ValidateComboBoxes(comboBoxNumber);
        }

        /// <summary>
        /// This handler toggles and validates comboBoxFeeExcl, using the same
        /// disable-clear-validate order as the other check-box handlers.
        /// </summary>
        private void checkBoxFee_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxFeeExcl.Checked)
            {
                comboBoxFeeExcl.Enabled = false;
                comboBoxFeeExcl.Text = "";
            }
            else
                comboBoxFeeExcl.Enabled = true;
            ValidateComboBoxes(comboBoxFeeExcl);
        }

        /// <summary>
        /// Looks up the chosen data type's index in strDataType and stores it in both intDataType
        /// and intFileType before ValidateFileComboBoxes runs, so that method sees the new values.
        /// </summary>
        private void comboBoxDataType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            short index = 0;
            // Linear search by exact text. If nothing matches, both fields keep their previous
            // values, but ValidateFileComboBoxes is still called.
            while (index < strDataType.Length)
            {
                if (comboBoxDataType.Text == strDataType[index])
                {
                    intDataType = index;
                    intFileType = index;
                    break;
                }

                index++;
            }

            ValidateFileComboBoxes();
        }

        /// <summary>
        /// Stores the index of the chosen text type in intTextType. Text not found in strTextType
        /// leaves the field unchanged.
        /// </summary>
        private void comboBoxTextType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            short index = 0;
            while (index < strTextType.Length)
            {
                if (comboBoxTextType.Text == strTextType[index])
                {
                    intTextType = index;
                    break;
                }

                index++;
            }
        }

        /// <summary>
        /// Stores the index of the chosen file type in intFileType. This can overwrite the value
        /// set by a data-type selection, and no other validation is triggered here.
        /// </summary>
        private void comboBoxFileType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            short index = 0;
            while (index < strFileType.Length)
            {
                if (comboBoxFileType.Text == strFileType[index])
                {
                    intFileType = index;
                    break;
                }

                index++;
            }
        }

        /// <summary>
        /// A committed selection passes the box itself as comboBoxMain, so the value just chosen
        /// wins. Any other box holding it is cleared and refilled with the lowest free number, and
        /// values above the enabled count are clamped.
        /// </summary>
        private void comboBoxBillNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxBillNumber);
        }

        private void comboBoxOcr_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxOcr);
        }

        private void comboBoxCustomerNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxCustomerNumber);
        }

        private void comboBoxName_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxName);
        }

        private void comboBoxAddress1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxAddress1);
        }

        private void comboBoxAddress2_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxAddress2);
        }

        private void comboBoxZipCode_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxZipCode);
        }

        private void comboBoxCity_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxCity);
        }

        private void comboBoxCountry_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxCountry);
        }

        private void comboBoxTermDays_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxTermDays);
        }

        private void comboBoxBillDate_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxBillDate);
        }

        private void comboBoxDueDate_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxDueDate);
        }

        private void comboBoxPriceExcl_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPriceExcl);
        }

        private void comboBoxPriceIncl_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPriceIncl);
        }

        private void comboBoxPaid_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPaid);
        }

        private void comboBoxTerminated_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxTerminated);
        }

        private void comboBoxAccounted_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxAccounted);
        }

        private void comboBoxCurrency_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxCurrency);
        }

        private void comboBoxRemindDate_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxRemindDate);
        }

        private void comboBoxDueDateRemind_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxDueDateRemind);
        }

        private void comboBoxPaidRemind_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPaidRemind);
        }

        private void comboBoxTerminatedRemind_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxTerminatedRemind);
        }

        private void comboBoxAccountedRemind_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxAccountedRemind);
        }

        private void comboBoxNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxNumber);
        }

        /// <summary>
        /// A committed selection in comboBoxFeeExcl revalidates around that box.
        /// </summary>
        private void comboBoxFee_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxFeeExcl);
        }

        /// <summary>
        /// Same disable-clear-validate order as above, here for comboBoxCount.
        /// </summary>
        private void checkBoxCount_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxCount.Checked)
            {
                comboBoxCount.Enabled = false;
                comboBoxCount.Text = "";
            }
            else
                comboBoxCount.Enabled = true;
            ValidateComboBoxes(comboBoxCount);
        }

        /// <summary>
        /// Toggles comboBoxFeeIncl. It is validated separately from comboBoxFeeExcl, and the two
        /// get independent positions.
        /// </summary>
        private void checkBoxFeeIncl_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxFeeIncl.Checked)
            {
                comboBoxFeeIncl.Enabled = false;
                comboBoxFeeIncl.Text = "";
            }
            else
                comboBoxFeeIncl.Enabled = true;
            ValidateComboBoxes(comboBoxFeeIncl);
        }

        /// <summary>
        /// Toggles comboBoxBilledRemind. Unchecking it frees its position and closes the gap among
        /// the remaining boxes.
        /// </summary>
        private void checkBoxBilledRemind_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxBilledRemind.Checked)
            {
                comboBoxBilledRemind.Enabled = false;
                comboBoxBilledRemind.Text = "";
            }
            else
                comboBoxBilledRemind.Enabled = true;
            ValidateComboBoxes(comboBoxBilledRemind);
        }

        private void comboBoxCount_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxCount);
        }

        private void comboBoxFeeIncl_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxFeeIncl);
        }

        private void comboBoxBilledRemind_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxBilledRemind);
        }

        /// <summary>
        /// Toggles comboBoxOrganisationNumber. When checked with an empty text, it receives the
        /// lowest position not shown by another enabled box.
        /// </summary>
        private void checkBoxOrganisationNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxOrganisationNumber.Checked)
            {
                comboBoxOrganisationNumber.Enabled = false;
                comboBoxOrganisationNumber.Text = "";
            }
            else
                comboBoxOrganisationNumber.Enabled = true;
            ValidateComboBoxes(comboBoxOrganisationNumber);
        }

        private void comboBoxOrganisationNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxOrganisationNumber);
        }

        /// <summary>
        /// Toggles comboBoxPaymentLeft, which is last in the array order and so is the last empty
        /// box to be filled in a pass.
        /// </summary>
        private void checkBoxPaymentLeft_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxPaymentLeft.Checked)
            {
                comboBoxPaymentLeft.Enabled = false;
                comboBoxPaymentLeft.Text = "";
            }
            else
                comboBoxPaymentLeft.Enabled = true;
            ValidateComboBoxes(comboBoxPaymentLeft);
        }

        private void comboBoxPaymentLeft_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPaymentLeft);
        }

        /// <summary>
        /// Toggles comboBoxPaymentReceived. Clearing the text before validation matters, because a
        /// disabled box that still showed a number would not be in the array but could still be
        /// compared as comboBoxMain.
        /// </summary>
        private void checkBoxPaymentReceived_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxPaymentReceived.Checked)
            {
                comboBoxPaymentReceived.Enabled = false;
                comboBoxPaymentReceived.Text = "";
            }
            else
                comboBoxPaymentReceived.Enabled = true;
            ValidateComboBoxes(comboBoxPaymentReceived);
        }

        /// <summary>
        /// Revalidates around comboBoxPaymentReceived after a committed pick, moving any box that
        /// held the same number.
        /// </summary>
        private void comboBoxPaymentReceived_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPaymentReceived);
        }
    }
}
