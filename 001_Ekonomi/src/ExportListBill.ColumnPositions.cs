/*
 * Keeps a set of combo boxes numbered as positions 1, 2, 3 and so on, one number per enabled box,
 * and maps three type pickers to array indexes. Each check box handler turns its combo box on or
 * off, clearing its text when off, and then calls ValidateComboBoxes with that box. Each
 * SelectionChangeCommitted handler on a position box does the same call. ValidateComboBoxes
 * gathers the enabled boxes in a fixed order and caps the changed box's number at the enabled
 * count. It then clears other boxes holding the same number, gives blank boxes the lowest free
 * number, and shifts higher numbers down over gaps. The box texts are the only state it reads and
 * writes, so every non-blank text must parse with Convert.ToInt16.
 */
using System;

namespace Ekonomi
{
	public partial class ExportListBill : System.Windows.Forms.Form
	{
        /// <summary>
        /// Renumbers the enabled position boxes after comboBoxMain changed, working only through
        /// their Text values. It runs four passes in a fixed order: cap comboBoxMain, clear
        /// duplicates of it, fill blanks, then close gaps. The order matters. Duplicates must be
        /// cleared before blanks are filled so the cleared box gets a free number. The fill must
        /// run before the gap pass so new numbers are counted when gaps are found. comboBoxMain may
        /// itself be disabled, in which case its text was emptied by the caller and only the later
        /// passes do any work.
        /// </summary>
        void ValidateComboBoxes(System.Windows.Forms.ComboBox comboBoxMain)
        {
            // Counts the boxes placed into the array; once the array is built it equals intDiv.
            Int16 intY = 0;
            int intNumber;
            Int16 intZ, intW;
            // Number of enabled boxes, which is also the highest position number a box may hold.
            Int16 intDiv = 0;

            // The 28 checks count enabled boxes so the array below can be sized exactly; a box
            // added here must also be added to the filling block below, or the array gets a null
            // slot or an index past its end.
            if (comboBoxCountry.Enabled == true) intDiv += 1; ;
            if (comboBoxCity.Enabled == true) intDiv += 1; ;
            if (comboBoxZipCode.Enabled == true) intDiv += 1; ;
            if (comboBoxAddress2.Enabled == true) intDiv += 1; ;
            if (comboBoxAddress1.Enabled == true) intDiv += 1; ;
            if (comboBoxName.Enabled == true) intDiv += 1; ;
            if (comboBoxCustomerNumber.Enabled == true) intDiv += 1; ;
            if (comboBoxTermDays.Enabled == true) intDiv += 1; ;
            if (comboBoxPriceExcl.Enabled == true) intDiv += 1; ;
            if (comboBoxPriceIncl.Enabled == true) intDiv += 1; ;
            if (comboBoxPaid.Enabled == true) intDiv += 1; ;
            if (comboBoxCollect.Enabled == true) intDiv += 1; ;
            if (comboBoxRemind.Enabled == true) intDiv += 1; ;
            if (comboBoxTerminated.Enabled == true) intDiv += 1; ;
            if (comboBoxBillNumber.Enabled == true) intDiv += 1; ;
            if (comboBoxOcr.Enabled == true) intDiv += 1; ;
            if (comboBoxBillDate.Enabled == true) intDiv += 1; ;
            if (comboBoxDueDate.Enabled == true) intDiv += 1; ;
            if (comboBoxAccounted.Enabled == true) intDiv += 1; ;
            if (comboBoxCurrency.Enabled == true) intDiv += 1; ;
            if (comboBoxBilled.Enabled == true) intDiv += 1; ;
            if (comboBoxOrganisationNumber.Enabled == true) intDiv += 1; ;
            if (comboBoxFeeExcl.Enabled == true) intDiv += 1; ;
            if (comboBoxFeeIncl.Enabled == true) intDiv += 1; ;
            if (comboBoxPriceFeeExcl.Enabled == true) intDiv += 1; ;
            if (comboBoxPriceFeeIncl.Enabled == true) intDiv += 1; ;
            if (comboBoxPaymentReceived.Enabled == true) intDiv += 1; ;
            if (comboBoxPaymentLeft.Enabled == true) intDiv += 1; ;

            // Holds only the enabled boxes, in the same order as the counting block, so its length
            // is intDiv and can be 0.
            System.Windows.Forms.ComboBox[] comboBox = new System.Windows.Forms.ComboBox[intDiv];

            // intY is the next free slot and ends equal to intDiv; the Country branch writes slot
            // 0 directly, which is the same as intY because Country is checked first.
            intY = 0;
            if (comboBoxCountry.Enabled == true)
            {
                comboBox[0] = comboBoxCountry;
                intY += 1;
            }
            if (comboBoxCity.Enabled == true)
            {
                comboBox[intY] = comboBoxCity;
                intY += 1;
            }
            if (comboBoxZipCode.Enabled == true)
            {
                comboBox[intY] = comboBoxZipCode;
                intY += 1;
            }
            if (comboBoxAddress2.Enabled == true)
            {
                comboBox[intY] = comboBoxAddress2;
                intY += 1;
            }
            if (comboBoxAddress1.Enabled == true)
            {
                comboBox[intY] = comboBoxAddress1;
                intY += 1;
            }
            if (comboBoxName.Enabled == true)
            {
                comboBox[intY] = comboBoxName;
                intY += 1;
            }
            if (comboBoxCustomerNumber.Enabled == true)
            {
                comboBox[intY] = comboBoxCustomerNumber;
                intY += 1;
            }
            if (comboBoxTermDays.Enabled == true)
            {
                comboBox[intY] = comboBoxTermDays;
                intY += 1;
            }
            if (comboBoxPriceExcl.Enabled == true)
            {
                comboBox[intY] = comboBoxPriceExcl;
                intY += 1;
            }
            if (comboBoxPriceIncl.Enabled == true)
            {
                comboBox[intY] = comboBoxPriceIncl;
                intY += 1;
            }
            if (comboBoxPaid.Enabled == true)
            {
                comboBox[intY] = comboBoxPaid;
                intY += 1;
            }
            if (comboBoxCollect.Enabled == true)
            {
                comboBox[intY] = comboBoxCollect;
                intY += 1;
            }
            if (comboBoxRemind.Enabled == true)
            {
                comboBox[intY] = comboBoxRemind;
                intY += 1;
            }
            if (comboBoxTerminated.Enabled == true)
            {
                comboBox[intY] = comboBoxTerminated;
                intY += 1;
            }
            if (comboBoxBillNumber.Enabled == true)
            {
                comboBox[intY] = comboBoxBillNumber;
                intY += 1;
            }
            if (comboBoxOcr.Enabled == true)
            {
                comboBox[intY] = comboBoxOcr;
                intY += 1;
            }
            if (comboBoxBillDate.Enabled == true)
            {
                comboBox[intY] = comboBoxBillDate;
                intY += 1;
            }
            if (comboBoxDueDate.Enabled == true)
            {
                comboBox[intY] = comboBoxDueDate;
                intY += 1;
            }
            if (comboBoxAccounted.Enabled == true)
            {
                comboBox[intY] = comboBoxAccounted;
                intY += 1;
            }
            if (comboBoxCurrency.Enabled == true)
            {
                comboBox[intY] = comboBoxCurrency;
                intY += 1;
            }
            if (comboBoxBilled.Enabled == true)
            {
                comboBox[intY] = comboBoxBilled;
                intY += 1;
            }
            if (comboBoxOrganisationNumber.Enabled == true)
            {
                comboBox[intY] = comboBoxOrganisationNumber;
                intY += 1;
            }
            if (comboBoxFeeExcl.Enabled == true)
            {
                comboBox[intY] = comboBoxFeeExcl;
                intY += 1;
            }
            if (comboBoxFeeIncl.Enabled == true)
            {
                comboBox[intY] = comboBoxFeeIncl;
                intY += 1;
            }
            if (comboBoxPriceFeeExcl.Enabled == true)
            {
                comboBox[intY] = comboBoxPriceFeeExcl;
                intY += 1;
            }
            if (comboBoxPriceFeeIncl.Enabled == true)
            {
                comboBox[intY] = comboBoxPriceFeeIncl;
                intY += 1;
            }
            if (comboBoxPaymentReceived.Enabled == true)
            {
                comboBox[intY] = comboBoxPaymentReceived;
                intY += 1;
            }
            if (comboBoxPaymentLeft.Enabled == true)
            {
                comboBox[intY] = comboBoxPaymentLeft;
                intY += 1;
            }

            //Make sure numbers within indexes
            if (!String.IsNullOrEmpty(comboBoxMain.Text))
            {
                // A chosen number above the count of enabled boxes is pulled down to that count;
                // for example with 5 enabled boxes a pick of "7" becomes "5". An empty text skips
                // the check, which is the case for a box just disabled. Any other text must be
                // numeric, because Convert.ToInt16 throws on anything else.
                if (System.Convert.ToInt16(comboBoxMain.Text) > intY) comboBoxMain.Text = Convert.ToString(intY);
            }

            //Clear same values
            intZ = 0;
            // The guard keeps the do-while from running when no box is enabled, since its body
            // would index comboBox[0] of an empty array.
            if (intZ < intDiv)
            {
                do
                {
                    // Boxes are matched by Name, so comboBoxMain keeps its number and only the
                    // other boxes are compared with it.
                    if (comboBox[intZ].Name != comboBoxMain.Name)
                    {
                        // If comboBoxMain now says "2" and another box also says "2", the other
                        // box is blanked; the next pass then gives it the lowest free number, so
                        // the newer choice wins the position.
                        if (comboBox[intZ].Text == comboBoxMain.Text)
                        {
                            comboBox[intZ].Text = "";
                        }
                    }
                    intZ += 1;
                }
                while (intZ < intDiv);
            }

            //Create new value for empty boxes if some exist
            intZ = 0;
            // Same guard as above, protecting comboBox[0] when intDiv is 0.
            if (intZ < intDiv)
            {
                do
                {
                    // Each blank box gets the lowest number from 1 to intDiv that no box uses yet.
                    // Boxes are handled in array order, so earlier boxes in the fixed order get
                    // the smaller free numbers.
                    if (String.IsNullOrEmpty(comboBox[intZ].Text) && comboBox[intZ].Enabled == true)
                    {
                        //Validate
                        Int16 n = 1;
                        // k is one past the highest allowed number, so the search tries n = 1 up
                        // to intDiv.
                        int k = intDiv + 1;
                        if (n < k)
                        {
                            Int16 i;
                            bool numberFound;
                            do
                            {
                                numberFound = false;
                                // Looks through every enabled box for one whose text equals n;
                                // blank texts are skipped so they never count as a used number.
                                for (i = 0; i < intDiv; i += 1)
                                {
                                    if ((!String.IsNullOrEmpty(comboBox[i].Text)) && (System.Convert.ToInt16(comboBox[i].Text) == n))
                                    {
                                        numberFound = true;
                                        break;
                                    }
                                }
                                // Stops at the first unused n, leaving numberFound false for the
                                // assignment below.
                                if (!numberFound) break;
                                n += 1;
                            }
                            while (n < k);
                            //Value not found! Use new number.
                            if (!numberFound)
                            {
                                // With boxes "2", "" and "1", n = 1 and n = 2 are taken and n = 3
                                // is free, so the blank box becomes "3". A free n always exists
                                // here, because a blank box means at most intDiv - 1 of the
                                // numbers 1 to intDiv are in use.
                                intNumber = n; comboBox[intZ].Text = Convert.ToString(intNumber);
                            }
                        }
                    }
                    intZ += 1;
                }
                while (intZ < intDiv);
            }

            //Validate values and corrent
            intW = 1;
            // Walks each position intW from 1 to the enabled count; intQ is one past the last one
            // checked.
            int intQ = intY + 1;
            if (intW < intQ)
            {
                Int16 intV;
                bool numberExists;
                do
                {
                    numberExists = false;
                    for (intV = 0; intV < intDiv; intV += 1)
                    {
                        // Marks whether some box already holds position intW.
                        if ((!String.IsNullOrEmpty(comboBox[intV].Text)) && (System.Convert.ToInt16(comboBox[intV].Text) == intW))
                        {
                            numberExists = true;
                            break;
                        }
                    }
                    //Correction
                    if (!numberExists)
                    {
                        // A missing position shifts every higher number down by one. With values
                        // 1, 3 and 4 and a count of 3, position 2 is missing, so 3 becomes 2 and 4
                        // becomes 3, giving 1, 2, 3. Each missing position is closed by a single
                        // shift as the walk reaches it.
                        for (intV = 0; intV < intDiv; intV += 1)
                        {
                            if ((!String.IsNullOrEmpty(comboBox[intV].Text)) && (System.Convert.ToInt16(comboBox[intV].Text) > intW))
                            {
                                intNumber = System.Convert.ToInt16(comboBox[intV].Text) - 1;
                                comboBox[intV].Text = Convert.ToString(intNumber);
                            }
                        }
                    }

                    // Moves to the next position; after a shift, the number that slid into intW
                    // was already checked, and the walk goes on to intW + 1.
                    intW += 1;
                }
                while (intW < intQ);
            }
        }

        /// <summary>
        /// Turning a check box off disables its combo box and blanks it, so the box drops out of
        /// the array and its number becomes a gap. Turning it on re-enables the box, and a blank
        /// box then gets the lowest free number.
        /// </summary>
        private void checkBoxBillNumber_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxBillNumber.Checked)
            {
                comboBoxBillNumber.Enabled = false;
                // Blanking is needed so the cap and duplicate passes skip this box. For example,
                // unchecking a box that held "3" out of 1 to 4 leaves 1, 2, 4, and the gap pass
                // turns 4 into 3.
                comboBoxBillNumber.Text = "";
            }
            else
            {
                comboBoxBillNumber.Enabled = true;
            }
            // Runs the renumbering whether the box was turned on or off.
            ValidateComboBoxes(comboBoxBillNumber);
        }

        /// <summary>
        /// Same on/off and renumber pattern as above, for the Ocr pair.
        /// </summary>
        private void checkBoxOcr_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxOcr.Checked)
            {
                comboBoxOcr.Enabled = false;
                comboBoxOcr.Text = "";
            }
            else
            {
                comboBoxOcr.Enabled = true;
            }
            ValidateComboBoxes(comboBoxOcr);
        }

        /// <summary>
        /// Same on/off and renumber pattern, for the customer number pair.
        /// </summary>
        private void checkBoxCustomerNumber_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxCustomerNumber.Checked)
            {
                comboBoxCustomerNumber.Enabled = false;
                comboBoxCustomerNumber.Text = "";
            }
            else
            {
                comboBoxCustomerNumber.Enabled = true;
            }
            ValidateComboBoxes(comboBoxCustomerNumber);
        }

        /// <summary>
        /// Same pattern for the name pair.
        /// </summary>
        private void checkBoxName_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxName.Checked)
            {
                comboBoxName.Enabled = false;
                comboBoxName.Text = "";
            }
            else
            {
                comboBoxName.Enabled = true;
            }
            ValidateComboBoxes(comboBoxName);
        }

        /// <summary>
        /// Same pattern for the first address pair.
        /// </summary>
        private void checkBoxAddress1_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxAddress1.Checked)
            {
                comboBoxAddress1.Enabled = false;
                comboBoxAddress1.Text = "";
            }
            else
            {
                comboBoxAddress1.Enabled = true;
            }
            ValidateComboBoxes(comboBoxAddress1);
        }

        /// <summary>
        /// Same pattern for the second address pair.
        /// </summary>
        private void checkBoxAddress2_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxAddress2.Checked)
            {
                comboBoxAddress2.Enabled = false;
                comboBoxAddress2.Text = "";
            }
            else
            {
                comboBoxAddress2.Enabled = true;
            }
            ValidateComboBoxes(comboBoxAddress2);
        }

        /// <summary>
        /// Same pattern for the zip code pair.
        /// </summary>
        private void checkBoxZipCode_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxZipCode.Checked)
            {
                comboBoxZipCode.Enabled = false;
                comboBoxZipCode.Text = "";
            }
            else
            {
                comboBoxZipCode.Enabled = true;
            }
            ValidateComboBoxes(comboBoxZipCode);
        }

        /// <summary>
        /// Same pattern for the city pair. With 1, 2 and 3 already used by others, re-checking a
        /// blank city box gives it "4".
        /// </summary>
        private void checkBoxCity_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxCity.Checked)
            {
                comboBoxCity.Enabled = false;
                comboBoxCity.Text = "";
            }
            else
            {
                comboBoxCity.Enabled = true;
            }
            ValidateComboBoxes(comboBoxCity);
        }

        /// <summary>
        /// Same pattern for the country pair; country comes first in the array, so it gets the
        /// smallest free number when several boxes are blank.
        /// </summary>
        private void checkBoxCountry_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxCountry.Checked)
            {
                comboBoxCountry.Enabled = false;
                comboBoxCountry.Text = "";
            }
            else
            {
                comboBoxCountry.Enabled = true;
            }
            ValidateComboBoxes(comboBoxCountry);
        }

        /// <summary>
        /// Same pattern for the term days pair.
        /// </summary>
        private void checkBoxTermDays_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxTermDays.Checked)
            {
                comboBoxTermDays.Enabled = false;
                comboBoxTermDays.Text = "";
            }
            else
            {
                comboBoxTermDays.Enabled = true;
            }
            ValidateComboBoxes(comboBoxTermDays);
        }

        /// <summary>
        /// Same pattern for the bill date pair.
        /// </summary>
        private void checkBoxBillDate_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxBillDate.Checked)
            {
                comboBoxBillDate.Enabled = false;
                comboBoxBillDate.Text = "";
            }
            else
            {
                comboBoxBillDate.Enabled = true;
            }
            ValidateComboBoxes(comboBoxBillDate);
        }

        /// <summary>
        /// Same pattern for the due date pair.
        /// </summary>
        private void checkBoxDueDate_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxDueDate.Checked)
            {
                comboBoxDueDate.Enabled = false;
                comboBoxDueDate.Text = "";
            }
            else
            {
                comboBoxDueDate.Enabled = true;
            }
            ValidateComboBoxes(comboBoxDueDate);
        }

        /// <summary>
        /// Same pattern for the price excl pair.
        /// </summary>
        private void checkBoxPriceExcl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxPriceExcl.Checked)
            {
                comboBoxPriceExcl.Enabled = false;
                comboBoxPriceExcl.Text = "";
            }
            else
            {
                comboBoxPriceExcl.Enabled = true;
            }
            ValidateComboBoxes(comboBoxPriceExcl);
        }

        /// <summary>
        /// Same pattern for the price incl pair.
        /// </summary>
        private void checkBoxPriceIncl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxPriceIncl.Checked)
            {
                comboBoxPriceIncl.Enabled = false;
                comboBoxPriceIncl.Text = "";
            }
            else
            {
                comboBoxPriceIncl.Enabled = true;
            }
            ValidateComboBoxes(comboBoxPriceIncl);
        }

        /// <summary>
        /// Same pattern for the paid pair.
        /// </summary>
        private void checkBoxPaid_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxPaid.Checked)
            {
                comboBoxPaid.Enabled = false;
                comboBoxPaid.Text = "";
            }
            else
            {
                comboBoxPaid.Enabled = true;
            }
            ValidateComboBoxes(comboBoxPaid);
        }

        /// <summary>
        /// Same pattern for the collect pair.
        /// </summary>
        private void checkBoxCollect_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxCollect.Checked)
            {
                comboBoxCollect.Enabled = false;
                comboBoxCollect.Text = "";
            }
            else
            {
                comboBoxCollect.Enabled = true;
            }
            ValidateComboBoxes(comboBoxCollect);
        }

        /// <summary>
        /// Same pattern for the remind pair.
        /// </summary>
        private void checkBoxRemind_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxRemind.Checked)
            {
                comboBoxRemind.Enabled = false;
                comboBoxRemind.Text = "";
            }
            else
            {
                comboBoxRemind.Enabled = true;
            }
            ValidateComboBoxes(comboBoxRemind);
        }

        /// <summary>
        /// Same pattern for the terminated pair.
        /// </summary>
        private void checkBoxTerminated_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxTerminated.Checked)
            {
                comboBoxTerminated.Enabled = false;
                comboBoxTerminated.Text = "";
            }
            else
            {
                comboBoxTerminated.Enabled = true;
            }
            ValidateComboBoxes(comboBoxTerminated);
        }

        /// <summary>
        /// Same pattern for the accounted pair.
        /// </summary>
        private void checkBoxAccounted_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxAccounted.Checked)
            {
                comboBoxAccounted.Enabled = false;
                comboBoxAccounted.Text = "";
            }
            else
            {
                comboBoxAccounted.Enabled = true;
            }
            ValidateComboBoxes(comboBoxAccounted);
        }

        /// <summary>
        /// Same pattern for the currency pair.
        /// </summary>
        private void checkBoxCurrency_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxCurrency.Checked)
            {
                comboBoxCurrency.Enabled = false;
                comboBoxCurrency.Text = "";
            }
            else
            {
                comboBoxCurrency.Enabled = true;
            }
            ValidateComboBoxes(comboBoxCurrency);
        }

        /// <summary>
        /// Finds the position of the picked text in strDataType and stores it in intDataType and
        /// intFileType. The file type index is therefore reset by every data type pick. A text not
        /// in the array leaves both indexes unchanged, and ValidateFileComboBoxes still runs.
        /// </summary>
        private void comboBoxDataType_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            short intX = 0;
            // The guard keeps the do-while from reading strDataType[0] when the array is empty.
            if (intX < strDataType.Length)
            {
                do
                {
                    if (comboBoxDataType.Text == strDataType[intX])
                    {
                        // The index is the array position, so with strDataType holding three
                        // entries a pick matching the second entry stores 1.
                        intDataType = intX;
                        intFileType = intX;
                        break;
                    }
                    intX += 1;
                }
                while (intX < strDataType.Length);
            }
            // Called after the indexes are updated, so it sees the new intDataType and
            // intFileType.
            ValidateFileComboBoxes();
        }

        /// <summary>
        /// Stores the array position of the picked text in intTextType; an unmatched text leaves
        /// the old index in place.
        /// </summary>
        private void comboBoxTextType_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            short intX = 0;
            if (intX < strTextType.Length)
            {
                do
                {
                    if (comboBoxTextType.Text == strTextType[intX])
                    {
                        intTextType = intX;
                        break;
                    }
                    intX += 1;
                }
                while (intX < strTextType.Length);
            }
        }

        /// <summary>
        /// Stores the array position of the picked text in intFileType. A later data type pick
        /// overwrites this, so the file type must be chosen after the data type to stick.
        /// </summary>
        private void comboBoxFileType_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            short intX = 0;
            if (intX < strFileType.Length)
            {
                do
                {
                    if (comboBoxFileType.Text == strFileType[intX])
                    {
                        intFileType = intX;
                        break;
                    }
                    intX += 1;
                }
                while (intX < strFileType.Length);
            }
        }

        /// <summary>
        /// Runs after the user commits a new number in the bill number box, with that box as the
        /// one whose choice wins.
        /// </summary>
        private void comboBoxBillNumber_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxBillNumber);
        }

        /// <summary>
        /// Renumbers with the Ocr box as the one whose choice wins.
        /// </summary>
        private void comboBoxOcr_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxOcr);
        }

        /// <summary>
        /// Renumbers with the customer number box as the one whose choice wins.
        /// </summary>
        private void comboBoxCustomerNumber_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxCustomerNumber);
        }

        /// <summary>
        /// Renumbers with the name box as the one whose choice wins.
        /// </summary>
        private void comboBoxName_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxName);
        }

        private void comboBoxAddress1_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxAddress1);
        }

        private void comboBoxAddress2_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxAddress2);
        }

        private void comboBoxZipCode_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxZipCode);
        }

        private void comboBoxCity_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxCity);
        }

        private void comboBoxCountry_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxCountry);
        }

        /// <summary>
        /// Renumbers with the term days box as the one whose choice wins.
        /// </summary>
        private void comboBoxTermDays_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxTermDays);
        }

        private void comboBoxBillDate_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxBillDate);
        }

        private void comboBoxDueDate_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxDueDate);
        }

        /// <summary>
        /// Renumbers with the price excl box as the one whose choice wins.
        /// </summary>
        private void comboBoxPriceExcl_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxPriceExcl);
        }

        private void comboBoxPriceIncl_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxPriceIncl);
        }

        private void comboBoxPaid_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxPaid);
        }

        private void comboBoxCollect_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxCollect);
        }

        private void comboBoxRemind_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxRemind);
        }

        private void comboBoxTerminated_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxTerminated);
        }

        /// <summary>
        /// Renumbers with the accounted box as the one whose choice wins.
        /// </summary>
        private void comboBoxAccounted_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxAccounted);
        }

        private void comboBoxCurrency_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxCurrency);
        }

        /// <summary>
        /// Same on/off and renumber pattern for the billed pair.
        /// </summary>
        private void checkBoxBilled_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxBilled.Checked)
            {
                comboBoxBilled.Enabled = false;
                comboBoxBilled.Text = "";
            }
            else
            {
                comboBoxBilled.Enabled = true;
            }
            ValidateComboBoxes(comboBoxBilled);
        }

        /// <summary>
        /// Renumbers with the billed box as the one whose choice wins.
        /// </summary>
        private void comboBoxBilled_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxBilled);
        }

        /// <summary>
        /// Same on/off and renumber pattern for the organisation number pair.
        /// </summary>
        private void checkBoxOrganisationNumber_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxOrganisationNumber.Checked)
            {
                comboBoxOrganisationNumber.Enabled = false;
                comboBoxOrganisationNumber.Text = "";
            }
            else
            {
                comboBoxOrganisationNumber.Enabled = true;
            }
            ValidateComboBoxes(comboBoxOrganisationNumber);
        }

        private void comboBoxOrganisationNumber_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxOrganisationNumber);
        }

        /// <summary>
        /// Same on/off and renumber pattern for the fee excl pair.
        /// </summary>
        private void checkBoxFeeExcl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxFeeExcl.Checked)
            {
                comboBoxFeeExcl.Enabled = false;
                comboBoxFeeExcl.Text = "";
            }
            else
            {
                comboBoxFeeExcl.Enabled = true;
            }
            ValidateComboBoxes(comboBoxFeeExcl);
        }

        /// <summary>
        /// Same pattern for the fee incl pair.
        /// </summary>
        private void checkBoxFeeIncl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxFeeIncl.Checked)
            {
                comboBoxFeeIncl.Enabled = false;
                comboBoxFeeIncl.Text = "";
            }
            else
            {
                comboBoxFeeIncl.Enabled = true;
            }
            ValidateComboBoxes(comboBoxFeeIncl);
        }

        /// <summary>
        /// Same pattern for the price fee excl pair.
        /// </summary>
        private void checkBoxPriceFeeExcl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxPriceFeeExcl.Checked)
            {
                comboBoxPriceFeeExcl.Enabled = false;
                comboBoxPriceFeeExcl.Text = "";
            }
            else
            {
                comboBoxPriceFeeExcl.Enabled = true;
            }
            ValidateComboBoxes(comboBoxPriceFeeExcl);
        }

        /// <summary>
        /// Same pattern for the price fee incl pair.
        /// </summary>
        private void checkBoxPriceFeeIncl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxPriceFeeIncl.Checked)
            {
                comboBoxPriceFeeIncl.Enabled = false;
                comboBoxPriceFeeIncl.Text = "";
            }
            else
            {
                comboBoxPriceFeeIncl.Enabled = true;
            }
            ValidateComboBoxes(comboBoxPriceFeeIncl);
        }

        /// <summary>
        /// Renumbers with the fee excl box as the one whose choice wins.
        /// </summary>
        private void comboBoxFeeExcl_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxFeeExcl);
        }

        private void comboBoxFeeIncl_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxFeeIncl);
        }

        private void comboBoxPriceFeeExcl_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxPriceFeeExcl);
        }

        private void comboBoxPriceFeeIncl_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxPriceFeeIncl);
        }

        /// <summary>
        /// Same on/off and renumber pattern for the payment left pair; this box is last in the
        /// array, so it gets the largest free number when several boxes are blank.
        /// </summary>
        private void checkBoxPaymentLeft_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxPaymentLeft.Checked)
            {
                comboBoxPaymentLeft.Enabled = false;
                comboBoxPaymentLeft.Text = "";
            }
            else
            {
                comboBoxPaymentLeft.Enabled = true;
            }
            ValidateComboBoxes(comboBoxPaymentLeft);
        }

        private void comboBoxPaymentLeft_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxPaymentLeft);
        }

        /// <summary>
        /// Same on/off and renumber pattern for the payment received pair.
        /// </summary>
        private void checkBoxPaymentReceived_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!checkBoxPaymentReceived.Checked)
            {
                comboBoxPaymentReceived.Enabled = false;
                comboBoxPaymentReceived.Text = "";
            }
            else
            {
                comboBoxPaymentReceived.Enabled = true;
            }
            ValidateComboBoxes(comboBoxPaymentReceived);
        }

        /// <summary>
        /// Renumbers with the payment received box as the one whose choice wins.
        /// </summary>
        private void comboBoxPaymentReceived_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ValidateComboBoxes(comboBoxPaymentReceived);
        }
    }
}
