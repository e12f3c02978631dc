/*
 * Drives the bill-printing form's interface. Event handlers for the filter, merge and page-range
 * controls feed into UpdateForm, which decides which controls and output buttons are enabled from
 * the company, document type, filter checkboxes, print-list contents and the logged-in user's save
 * rights. The print list either mirrors the list built in PrintBillAddForm or is filled item by
 * item, and any change to whether it is empty must be followed by UpdateForm, because a non-empty
 * list locks the filter checkboxes. Form settings round-trip through a binary file of
 * length-prefixed strings, written by SavePrintBillForm and read back by LoadPrintBillForm in the
 * same fixed order. BillPrintResizeForm lays out controls from the current size, while
 * ShowAdvancedSettings toggles the advanced panel by widening or narrowing the form; the shared
 * showAdvanced flag drives both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using System.Threading;
using System.Net.Mail;  //SmtpClient, MailAddress, ValidateAddress
using System.Net;       //NetworkCredential

namespace Ekonomi
{
    public partial class PrintBill : System.Windows.Forms.Form
    {

        /// <summary>
        /// Recomputes the enabled and checked state of the form's controls from the current
        /// selections. It keeps no state of its own, so it can be called after any change, and
        /// every handler below that affects availability ends by calling it.
        /// </summary>
        public void UpdateForm()
        {
            // fifteen only ever holds true, so each comparison against it in this method is a
            // plain test of whether a box is checked.
            bool fifteen = true;

            toolStripStatusLabel.Text = "";

            // A non-empty print list takes the place of the filter options, so the four filter
            // boxes are unchecked and locked. When the list is empty again they are unlocked but
            // stay unchecked, because nothing here restores them.
            if (listViewPrint.Items.Count > 0)
            {
                checkBoxBillAll.Checked = false;
                checkBoxBilled.Checked = false;
                checkBoxBillDate.Checked = false;
                checkBoxIncludeTerminated.Checked = false;
                checkBoxBillAll.Enabled = false;
                checkBoxBilled.Enabled = false;
                checkBoxBillDate.Enabled = false;
                checkBoxIncludeTerminated.Enabled = false;
            }
            else
            {
                checkBoxBillAll.Enabled = true;
                checkBoxBilled.Enabled = true;
                checkBoxBillDate.Enabled = true;
                checkBoxIncludeTerminated.Enabled = true;
            }


            // Without a company, the type, bill and update sections are disabled along with the
            // print, file and email buttons.
            if (string.IsNullOrEmpty(comboBoxCompany.Text))
            {
                groupBoxType.Enabled = false;
                groupBoxBill.Enabled = false;
                groupBoxUpdate.Enabled = false;
                buttonPrint.Enabled = false;
                buttonSaveFile.Enabled = false;
                buttonEmail.Enabled = false;
            }
            else
            {
                groupBoxType.Enabled = true;
                // The new-date picker is usable only while its checkbox is ticked.
                if (checkBoxNewDate.Checked == fifteen)
                {
                    dateTimePickerNewDate.Enabled = true;
                }
                else
                {
                    dateTimePickerNewDate.Enabled = false;
                }
                
                // Only the eight known document type texts, strDocumentType[0] to [7], unlock the
                // bill and update sections. Any other text, including an empty one, falls to the
                // else branch, which disables them and all output buttons.
                if (comboBoxDocumentType.Text == strDocumentType[0] || 
                    comboBoxDocumentType.Text == strDocumentType[1] ||
                    comboBoxDocumentType.Text == strDocumentType[2] ||
                    comboBoxDocumentType.Text == strDocumentType[3] ||
                    comboBoxDocumentType.Text == strDocumentType[4] || 
                    comboBoxDocumentType.Text == strDocumentType[5] || 
                    comboBoxDocumentType.Text == strDocumentType[6] ||
                    comboBoxDocumentType.Text == strDocumentType[7])
                {
                    groupBoxBill.Enabled = true;
                    groupBoxUpdate.Enabled = true;

                    // The from and to pickers are enabled together, and only while the bill-date
                    // filter is ticked.
                    if (checkBoxBillDate.Checked == fifteen)
                    {
                        dateTimePickerBillDateFrom.Enabled = true;
                        dateTimePickerBillDateTo.Enabled = true;
                    }
                    else
                    {
                        dateTimePickerBillDateFrom.Enabled = false;
                        dateTimePickerBillDateTo.Enabled = false;
                    }

                    // Output needs some selection: at least one of the all, billed or date
                    // filters, or a non-empty print list. For example, an empty list with only the
                    // date filter ticked still enables printing.
                    if (checkBoxBillAll.Checked == false && 
                        checkBoxBilled.Checked == false && 
                        checkBoxBillDate.Checked == false && 
                        listViewPrint.Items.Count <= 0)
                    {
                        buttonPrint.Enabled = false;
                        buttonSaveFile.Enabled = false;
                        buttonEmail.Enabled = false;
                        buttonXml.Enabled = false;
                        buttonEmailXml.Enabled = false;
                    }
                    else
                    {
                       // With verification ticked, only paper and file output stay available;
                       // email and both XML buttons are disabled.
                       if(checkBoxVerification.Checked == true) {
                           buttonPrint.Enabled = true;
                           buttonSaveFile.Enabled = true;
                           buttonEmail.Enabled = false;
                           buttonXml.Enabled = false;
                           buttonEmailXml.Enabled = false;
                       }
                       else {
                           buttonPrint.Enabled = true;
                           buttonSaveFile.Enabled = true;
                           buttonEmail.Enabled = true;
                           // XML output is offered only for the first three document types, and
                           // only when verification is off.
                           if(comboBoxDocumentType.Text == strDocumentType[0] || comboBoxDocumentType.Text == strDocumentType[1] || comboBoxDocumentType.Text == strDocumentType[2]) {
                               buttonXml.Enabled = true;
                               buttonEmailXml.Enabled = true;
                           }
                           else {
                               buttonXml.Enabled = false;
                               buttonEmailXml.Enabled = false;
                           }
                       }
                    }
                }
                else
                {
                    buttonPrint.Enabled = false;
                    groupBoxBill.Enabled = false;
                    groupBoxUpdate.Enabled = false;
                    buttonSaveFile.Enabled = false;
                    buttonEmail.Enabled = false;
                    buttonXml.Enabled = false;
                    buttonEmailXml.Enabled = false;
                }

                
            }

            // The multi combo and text box follow their checkbox, whether or not a company is
            // chosen.
            if (checkBoxMulti.Checked == fifteen)
            {
                comboBoxMulti.Enabled = true;
                textBoxMulti.Enabled = true;
            }
            else
            {
                comboBoxMulti.Enabled = false;
                textBoxMulti.Enabled = false;
            }

            // All eight merge sub-options are enabled or disabled together with the merge
            // checkbox. Their checked states and texts are kept either way.
            if (checkBoxMerge.Checked == fifteen)
            {
                checkBoxMergeIgnore.Enabled = true;
                checkBoxMergeDescription.Enabled = true;
                checkBoxMergeMax.Enabled = true;
                checkBoxMergeLength.Enabled = true;
                textBoxMergeDivider.Enabled = true;
                textBoxMerge.Enabled = true;
                textBoxMergeMax.Enabled = true;
                textBoxMergeLength.Enabled = true;
            }
            else
            {
                checkBoxMergeIgnore.Enabled = false;
                checkBoxMergeDescription.Enabled = false;
                checkBoxMergeMax.Enabled = false;
                checkBoxMergeLength.Enabled = false;
                textBoxMergeDivider.Enabled = false;
                textBoxMerge.Enabled = false;
                textBoxMergeMax.Enabled = false;
                textBoxMergeLength.Enabled = false;
            }

            // The merge-order options follow their checkbox in the same way.
            if (checkBoxMergeOrder.Checked == fifteen)
            {
                checkBoxMergeOrderAgreement.Enabled = true;
                checkBoxMergeOrderAmount.Enabled = true;
                textBoxMergeOrder.Enabled = true;
            }
            else
            {
                checkBoxMergeOrderAgreement.Enabled = false;
                checkBoxMergeOrderAmount.Enabled = false;
                textBoxMergeOrder.Enabled = false;
            }

            // The marking and new-date options depend on a per-user right. Types 0, 1, 2, 4 and 7
            // check BillSaveChanges, and types 3, 5 and 6 check DocumentSaveChanges. A value of 0
            // unticks and locks both boxes; any other value unlocks them. This block runs even
            // when no company is chosen, and a type outside the array changes neither box.
            if (comboBoxDocumentType.Text == strDocumentType[0] ||
                comboBoxDocumentType.Text == strDocumentType[1] ||
                comboBoxDocumentType.Text == strDocumentType[2] ||
                comboBoxDocumentType.Text == strDocumentType[4] || 
                comboBoxDocumentType.Text == strDocumentType[7])
            {
                if (loggedInUser.BillSaveChanges == 0)
                {
                    checkBoxMarkAsBilled.Checked = false;
                    checkBoxNewDate.Checked = false;
                    checkBoxMarkAsBilled.Enabled = false;
                    checkBoxNewDate.Enabled = false;
                }
                else
                {
                    checkBoxMarkAsBilled.Enabled = true;
                    checkBoxNewDate.Enabled = true;
                }
            }
            if (comboBoxDocumentType.Text == strDocumentType[3] || 
                comboBoxDocumentType.Text == strDocumentType[5] || 
                comboBoxDocumentType.Text == strDocumentType[6])
            {
                if (loggedInUser.DocumentSaveChanges == 0)
                {
                    checkBoxMarkAsBilled.Checked = false;
                    checkBoxNewDate.Checked = false;
                    checkBoxMarkAsBilled.Enabled = false;
                    checkBoxNewDate.Enabled = false;
                }
                else
                {
                    checkBoxMarkAsBilled.Enabled = true;
                    checkBoxNewDate.Enabled = true;
                }
            }
        }


        /// <summary>
        /// The all and billed filters exclude each other. Ticking this box unticks checkBoxBilled,
        /// while unticking it leaves the other box alone.
        /// </summary>
        void checkBoxBillAll_CheckedChanged(object sender, EventArgs e)
        {
            bool fifteen = true;

            if (checkBoxBillAll.Checked == fifteen)
            {
                checkBoxBilled.Checked = false;
            }
            UpdateForm();
        }

        void checkBoxBillDate_CheckedChanged(object sender, EventArgs e)
        {
            UpdateForm();
        }

        /// <summary>
        /// Keeps the range ordered: the end picker's MinDate follows the start date, and a
        /// DateTimePicker whose value falls below a new MinDate is moved up to it. The end picker
        /// does not constrain the start picker in return.
        /// </summary>
        void dateTimePickerBillDateFrom_ValueChanged(object sender, EventArgs e)
        {
            DateTime tempDate = dateTimePickerBillDateFrom.Value;

            dateTimePickerBillDateTo.MinDate = tempDate;
        }
        void dateTimePickerBillDateTo_ValueChanged(object sender, EventArgs e)
        {
            
        }

        void checkBoxTypeBill_CheckedChanged(object sender, EventArgs e)
        {
            UpdateForm();
        }

        void checkBoxTypeCreditBill_CheckedChanged(object sender, EventArgs e)
        {
            UpdateForm();
        }

        void checkBoxTypeBillRemind_CheckedChanged(object sender, EventArgs e)
        {
            UpdateForm();
        }

        void checkBoxNewDate_CheckedChanged(object sender, EventArgs e)
        {
            UpdateForm();
        }

        /// <summary>
        /// Mirror of the all-filter handler: ticking billed unticks checkBoxBillAll before the form
        /// is refreshed.
        /// </summary>
        void checkBoxBilled_CheckedChanged(object sender, EventArgs e)
        {
            bool fifteen = true;

            if (checkBoxBilled.Checked == fifteen)
            {
                checkBoxBillAll.Checked = false;
            }
            UpdateForm();
        }


        /// <summary>
        /// Toggles the advanced panel first, so that showAdvanced and the form size are already
        /// updated when the layout is recomputed from them.
        /// </summary>
        void buttonAdvanced_Click(object sender, EventArgs e)
        {
            ShowAdvancedSettings();

            BillPrintResizeForm();
        }


        void checkBoxMulti_CheckedChanged(object sender, EventArgs e)
        {
            UpdateForm();
        }

        void checkBoxMerge_CheckedChanged(object sender, EventArgs e)
        {
            UpdateForm();
        }

        /// <summary>
        /// Writes the form's position, size and option values to PrintBill.frm in formDirectory,
        /// replacing any previous file. Every value goes out through BinaryWriter.Write(string), so
        /// each is length-prefixed, and booleans and dates are stored as text. Up to two attempts
        /// are made, with a 500 ms pause after a failure. It returns true on the first complete
        /// write and false otherwise.
        /// </summary>
        bool SavePrintBillForm()
        {
            int cnt = 0;
            FileStream printBillFile = null;
            while (cnt < 2)
            {
                try
                {
                    printBillFile = new FileStream(formDirectory + "PrintBill.frm", FileMode.Create);
                    BinaryWriter printBillBinary = new BinaryWriter(printBillFile);

                    // LoadPrintBillForm reads back the leading tag and discards it. The order of
                    // every following write must match the reads there exactly, or later fields
                    // will be assigned from the wrong values.
                    printBillBinary.Write("PrintBill");
                    printBillBinary.Write(Location.X.ToString());
                    printBillBinary.Write(Location.Y.ToString());
                    printBillBinary.Write(Size.Width.ToString());
                    printBillBinary.Write(Size.Height.ToString());

                    printBillBinary.Write(comboBoxCompany.Text);
                    // currentCompany is saved separately from the combo text, and both are
                    // restored on load.
                    printBillBinary.Write(currentCompany);
                    printBillBinary.Write(comboBoxDocumentType.Text);

                    printBillBinary.Write(checkBoxNewDate.Checked.ToString());
                    printBillBinary.Write(checkBoxMarkAsBilled.Checked.ToString());
                    // Dates are written in the current culture's short date format and parsed back
                    // with Convert.ToDateTime, so the file must be read under a culture that
                    // accepts that format.
                    printBillBinary.Write(dateTimePickerNewDate.Value.ToShortDateString());

                    printBillBinary.Write(checkBoxBillAll.Checked.ToString());
                    printBillBinary.Write(checkBoxBillDate.Checked.ToString());
                    printBillBinary.Write(checkBoxBilled.Checked.ToString());
                    printBillBinary.Write(dateTimePickerBillDateFrom.Value.ToShortDateString());
                    printBillBinary.Write(dateTimePickerBillDateTo.Value.ToShortDateString());

                    printBillBinary.Write(showAdvanced.ToString());
                    printBillBinary.Write(checkBoxMulti.Checked.ToString());
                    printBillBinary.Write(comboBoxMulti.Text);
                    printBillBinary.Write(textBoxMulti.Text);
                    printBillBinary.Write(checkBoxMerge.Checked.ToString());
                    printBillBinary.Write(checkBoxMergeIgnore.Checked.ToString());
                    printBillBinary.Write(checkBoxMergeDescription.Checked.ToString());
                    printBillBinary.Write(textBoxMergeDivider.Text);
                    printBillBinary.Write(textBoxMerge.Text); 
                    printBillBinary.Write(checkBoxBillFee.Checked.ToString()); 
                    printBillBinary.Write(checkBoxMergeOrder.Checked.ToString()); 
                    printBillBinary.Write(checkBoxMergeOrderAgreement.Checked.ToString()); 
                    printBillBinary.Write(checkBoxMergeOrderAmount.Checked.ToString()); 
                    printBillBinary.Write(textBoxMergeOrder.Text);
                    printBillBinary.Write(checkBoxMergeMax.Checked.ToString()); 
                    printBillBinary.Write(checkBoxMergeLength.Checked.ToString()); 
                    printBillBinary.Write(textBoxMergeMax.Text); 
                    printBillBinary.Write(textBoxMergeLength.Text);
                    printBillBinary.Write(checkBoxPrintSecondPage.Checked.ToString());
                    printBillBinary.Write(checkBoxPrintFileSecondPage.Checked.ToString());
                    printBillBinary.Write(checkBoxVerification.Checked.ToString());

                    // The stored directory is taken from the most recently chosen file if there is
                    // one, otherwise from the dialog's initial directory.
                    if (!string.IsNullOrEmpty(openFileDialog.FileName))
                    {
                        printBillBinary.Write(Path.GetDirectoryName(openFileDialog.FileName));
                    }
                    else
                    {
                        printBillBinary.Write(openFileDialog.InitialDirectory);
                    }
                    // Closing the FileStream flushes its buffered bytes to disk before success is
                    // reported.
                    printBillFile.Close();
                    return true;
                }
                catch (Exception)
                {
                    // If the stream was never opened, printBillFile is still null and Close
                    // throws; the inner catch absorbs that so the retry can go ahead.
                    try
                    {
                        printBillFile.Close();
                    }
                    catch (Exception) { }
                    Thread.Sleep(500);
                }
                cnt++;
            }
            // After two failed attempts, the stream is closed once more with any exception
            // ignored, and false reports that nothing was saved.
            try
            {
                printBillFile.Close();
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Restores the settings written by SavePrintBillForm, reading the strings in the same
        /// order. Up to two attempts are made with a 500 ms pause between them, but a missing file
        /// ends the loop at once. Controls are assigned as they are read, so a failure partway
        /// through leaves the earlier values applied and the later ones unchanged before the retry
        /// starts over.
        /// </summary>
        bool LoadPrintBillForm()
        {
            int cnt = 0;
            while (cnt < 2)
            {
                FileStream printBillFile = null;
                try
                {

                    printBillFile = new FileStream(formDirectory + "PrintBill.frm", FileMode.Open, FileAccess.Read);

                    BinaryReader printBillBinary = new BinaryReader(printBillFile);

                    // Skips the leading tag without checking its value.
                    printBillBinary.ReadString();

                    // Position and size go through Convert.ToInt16, so a stored value above 32767,
                    // or text that is not a whole number, throws and fails this attempt.
                    this.Location = new Point(Convert.ToInt16(printBillBinary.ReadString()),
                                              Convert.ToInt16(printBillBinary.ReadString()));

                    this.Size = new Size(new Point(Convert.ToInt16(printBillBinary.ReadString()),
                                                   Convert.ToInt16(printBillBinary.ReadString())));

                    comboBoxCompany.Text = printBillBinary.ReadString();
                    currentCompany = printBillBinary.ReadString();
                    comboBoxDocumentType.Text = printBillBinary.ReadString();

                    checkBoxNewDate.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    checkBoxMarkAsBilled.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    dateTimePickerNewDate.Value = Convert.ToDateTime(printBillBinary.ReadString());

                    checkBoxBillAll.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    checkBoxBillDate.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    checkBoxBilled.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    dateTimePickerBillDateFrom.Value = Convert.ToDateTime(printBillBinary.ReadString());
                    dateTimePickerBillDateTo.Value = Convert.ToDateTime(printBillBinary.ReadString());

                    // Only the flag is restored here; this method does not resize the form or lay
                    // it out again.
                    showAdvanced = Convert.ToBoolean(printBillBinary.ReadString());
                    checkBoxMulti.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    comboBoxMulti.Text = printBillBinary.ReadString();
                    textBoxMulti.Text = printBillBinary.ReadString();
                    checkBoxMerge.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    checkBoxMergeIgnore.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    checkBoxMergeDescription.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    textBoxMergeDivider.Text = printBillBinary.ReadString();
                    textBoxMerge.Text = printBillBinary.ReadString();
                    checkBoxBillFee.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    checkBoxMergeOrder.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    checkBoxMergeOrderAgreement.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    checkBoxMergeOrderAmount.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    textBoxMergeOrder.Text = printBillBinary.ReadString();
                    checkBoxMergeMax.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    checkBoxMergeLength.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    textBoxMergeMax.Text = printBillBinary.ReadString();
                    textBoxMergeLength.Text = printBillBinary.ReadString();
                    checkBoxPrintSecondPage.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    checkBoxPrintFileSecondPage.Checked = Convert.ToBoolean(printBillBinary.ReadString());
                    checkBoxVerification.Checked = Convert.ToBoolean(printBillBinary.ReadString());

                    // An empty stored directory falls back to templateDirectory.
                    openFileDialog.InitialDirectory = printBillBinary.ReadString();
                    if (string.IsNullOrEmpty(openFileDialog.InitialDirectory))
                    {
                        openFileDialog.InitialDirectory = templateDirectory;
                    }

                    printBillFile.Close();
                    return true;
                }
                catch (Exception e)
                {
                    // To avoid trouble, close anyway
                    try
                    {
                        printBillFile.Close();
                    }
                    catch (Exception) { }

                    // Waiting cannot make a missing file appear, so the loop ends without the
                    // retry delay and false is returned.
                    if (e is FileNotFoundException)
                    {
                        break;
                    }
                    Thread.Sleep(500);
                }
                cnt++;
            }
            return false;
        }

        /// <summary>
        /// Lays out the controls from the current form size. width and height are the amount by
        /// which the form exceeds its base design size: 490 by 588 units, or 850 by 588 with the
        /// advanced panel shown, each scaled by autoScaleRatioX or autoScaleRatioY, less
        /// autoScaleExtraX or autoScaleExtraY. That surplus is added to the widths of the
        /// stretching group boxes and list, and to the offsets of the buttons anchored to the
        /// bottom and right.
        /// </summary>
        void BillPrintResizeForm()
        {
            int height;
            int width;

            if (!showAdvanced)
            {
                // For example, with ratio 1, extras 0 and a 600 by 700 form, width is 110 and
                // height is 112. That gives a 559-wide groupBoxCompany, a 461 by 223 list and
                // buttonPrint at y 583.
                width = Size.Width - Convert.ToInt32(autoScaleRatioX * 490) - Convert.ToInt32(autoScaleExtraX);
                height = Size.Height - Convert.ToInt32(autoScaleRatioY * 588) - Convert.ToInt32(autoScaleExtraY);

                // The minimum size is reset on every layout pass: 520 by 547 units without the
                // advanced panel, and 880 by 547 with it.
                this.MinimumSize = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 520),
                                                      Convert.ToInt32(autoScaleRatioY * 547)));
            }
            else
            {
                width = Size.Width - Convert.ToInt32(autoScaleRatioX * 850) - Convert.ToInt32(autoScaleExtraX);
                height = Size.Height - Convert.ToInt32(autoScaleRatioY * 588) - Convert.ToInt32(autoScaleExtraY);

                this.MinimumSize = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 880),
                                                      Convert.ToInt32(autoScaleRatioY * 547)));
            }

            groupBoxCompany.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 449) + width,
                                                       Convert.ToInt32(autoScaleRatioY * 49)));

            groupBoxType.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 449) + width,
                                                    Convert.ToInt32(autoScaleRatioY * 49)));

            groupBoxUpdate.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 449) + width,
                                                      Convert.ToInt32(autoScaleRatioY * 61)));

            // groupBoxBill is the only group box that also grows vertically; the others keep fixed
            // heights.
            groupBoxBill.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 449) + width,
                                                    Convert.ToInt32(autoScaleRatioY * 211) + height));


            groupBoxPrint.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 449) + width,
                                                     Convert.ToInt32(autoScaleRatioY * 61)));

            // The advanced panel moves right with the extra width, so it stays beside the main
            // column.
            groupBoxAdvanced.Location = new Point(Convert.ToInt32(autoScaleRatioX * 483) + width,
                                                  Convert.ToInt32(autoScaleRatioY * 12));


            listViewPrint.Size = new Size(Convert.ToInt32(autoScaleRatioX * 351) + width,
                                          Convert.ToInt32(autoScaleRatioY * 111) + height);

            // The left-hand output buttons keep fixed x positions and follow only the bottom edge.
            // Close and Advanced also track the right edge.
            buttonPrint.Location = new Point(Convert.ToInt32(autoScaleRatioX * 12),
                                              Convert.ToInt32(autoScaleRatioY * 471) + height);

            buttonSaveFile.Location = new Point(Convert.ToInt32(autoScaleRatioX * 123),
                                              Convert.ToInt32(autoScaleRatioY * 471) + height);

            buttonEmail.Location = new Point(Convert.ToInt32(autoScaleRatioX * 234),
                                              Convert.ToInt32(autoScaleRatioY * 471) + height);

            buttonXml.Location = new Point(Convert.ToInt32(autoScaleRatioX * 123),
                                              Convert.ToInt32(autoScaleRatioY * 500) + height);

            buttonEmailXml.Location = new Point(Convert.ToInt32(autoScaleRatioX * 234),
                                              Convert.ToInt32(autoScaleRatioY * 500) + height);

            buttonClose.Location = new Point(Convert.ToInt32(autoScaleRatioX * 356) + width,
                                              Convert.ToInt32(autoScaleRatioY * 500) + height);

            buttonAdvanced.Location = new Point(Convert.ToInt32(autoScaleRatioX * 356) + width,
                                              Convert.ToInt32(autoScaleRatioY * 471) + height);
        }

        /// <summary>
        /// Toggles showAdvanced and the advanced panel, changing the form width by 360 scaled units
        /// while keeping the height. The minimum size is set before the size. When hiding, lowering
        /// the minimum first lets the form shrink. When showing, the larger minimum can grow the
        /// form at once, but the new width is still computed from the size read at the start.
        /// </summary>
        void ShowAdvancedSettings()
        {
            bool fifteen = true;
            int width;                  //form width
            int height;                 //form height
            Size tempSize = this.Size;

            width = tempSize.Width;
            height = tempSize.Height;

            if (showAdvanced == fifteen)
            {
                showAdvanced = false;
                this.MinimumSize = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 490),
                                                      Convert.ToInt32(autoScaleRatioY * 547)));

                // For example, at ratio 1 a 600-wide form becomes 960 wide when the panel is
                // shown, and returns to 600 when it is hidden.
                this.Size = new Size(new Point(width - Convert.ToInt32(autoScaleRatioX * 360),
                                               height));
                groupBoxAdvanced.Visible = false;
            }
            else
            {
                showAdvanced = true;
                this.MinimumSize = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 850),
                                                      Convert.ToInt32(autoScaleRatioY * 547)));

                this.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 360) + width,
                                               height));
                groupBoxAdvanced.Visible = true;
            }
        }

        void buttonClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// Ignore and description exclude each other only in this direction: ticking ignore unticks
        /// description, and nothing unticks ignore.
        /// </summary>
        void checkBoxMergeIgnore_CheckedChanged(object sender, EventArgs e)
        {
            bool fifteen = true;

            if (checkBoxMergeIgnore.Checked == fifteen)
            {
                checkBoxMergeDescription.Checked = false;
            }
        }

        /// <summary>
        /// Normalises the start page when focus leaves it. Both boxes are parsed with
        /// Convert.ToInt16, and if either parse fails the start box is cleared; any value not yet
        /// parsed keeps its default of 1 for the start or 9999 for the end. The start is then
        /// clamped to 1 through 9999 and written back, and a start above the end pulls the end up
        /// to match.
        /// </summary>
        void comboBoxPageFrom_Leave(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(comboBoxPageFrom.Text.Trim()))
            {
                int fromValue = 1;
                int toValue = 9999;

                try
                {
                    // For example, start "12" with end "5" keeps start 12 and changes the end to
                    // 12. Start "0" becomes 1. Start "40000" overflows Int16, so the start keeps
                    // its default and shows 1.
                    fromValue = Convert.ToInt16(comboBoxPageFrom.Text);
                    toValue = Convert.ToInt16(comboBoxPageTo.Text);
                }
                catch (Exception)
                {
                    // The box is cleared here but refilled below from fromValue, so it never stays
                    // empty.
                    comboBoxPageFrom.Text = "";
                }

                if (fromValue < 1)
                {
                    fromValue = 1;
                }
                else
                {
                    if (fromValue > 9999)
                    {
                        fromValue = 9999;
                    }
                }
                comboBoxPageFrom.Text = fromValue.ToString();

                if (fromValue > toValue)
                {
                    comboBoxPageTo.Text = fromValue.ToString();
                }
            }
        }


        /// <summary>
        /// Mirror of comboBoxPageFrom_Leave for the end page. A failed parse clears the end box,
        /// the end is clamped to 1 through 9999, and an end below the start pulls the start down.
        /// For example, end "3" with start "8" leaves both at 3.
        /// </summary>
        void comboBoxPageTo_Leave(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(comboBoxPageTo.Text.Trim()))
            {
                int fromValue = 1;
                int toValue = 9999;

                try
                {
                    toValue = Convert.ToInt16(comboBoxPageTo.Text);
                    fromValue = Convert.ToInt16(comboBoxPageFrom.Text);
                }
                catch (Exception)
                {
                    comboBoxPageTo.Text = "";
                }

                if (toValue < 1)
                {
                    toValue = 1;
                }
                else
                {
                    if (toValue > 9999)
                    {
                        toValue = 9999;
                    }
                }
                comboBoxPageTo.Text = toValue.ToString();

                if (fromValue > toValue)
                {
                    comboBoxPageFrom.Text = toValue.ToString();
                }
            }
        }

        /// <summary>
        /// Clears the printer, email and XML flags and sets only the file flag before SetAndPrint
        /// runs, so no target left over from an earlier button stays selected.
        /// </summary>
        void buttonSaveFile_Click(object sender, EventArgs e)
        {
            boolToPrinter = false;
            boolToFile = true;
            boolToEmail = false;
            boolToXml = false;

            SetAndPrint();
        }

        /// <summary>
        /// Passes the selection through the shared Module1 fields before opening PrintBillAddForm:
        /// g_int gets the document type index and g_int2 the company number. Types 0 and 4 both map
        /// to 0; every other known type maps to its own index.
        /// </summary>
        void buttonAdd_Click(object sender, EventArgs e)
        {
            string txtValue;

            if (comboBoxDocumentType.Text == strDocumentType[0] ||
                    comboBoxDocumentType.Text == strDocumentType[4])
            {
                Module1.g_int = 0;
            }
            else if (comboBoxDocumentType.Text == strDocumentType[1])
            {
                Module1.g_int = 1;
            }
            else if (comboBoxDocumentType.Text == strDocumentType[2])
            {
                Module1.g_int = 2;
            }
            else if (comboBoxDocumentType.Text == strDocumentType[3])
            {
                Module1.g_int = 3;
            }
            else if (comboBoxDocumentType.Text == strDocumentType[5])
            {
                Module1.g_int = 5;
            }
            else if (comboBoxDocumentType.Text == strDocumentType[6])
            {
                Module1.g_int = 6;
            }
            else if (comboBoxDocumentType.Text == strDocumentType[7])
            {
                Module1.g_int = 7;
            }
            else
            {
                // An unknown document type shows a message in the selected language, with the last
                // branch covering any other language code. It then sets g_int to -1 and returns
                // before the company is checked.
                if (selectedLanguage == "en")
                {
                    txtValue = "A document type must be selected.";
                }
                else if (selectedLanguage == "no")
                {
                    txtValue = "En dokumenttype må velges.";
                }
                else if (selectedLanguage == "de")
                {
                    txtValue = "En dokumenttype skal vælges.";
                }
                else if (selectedLanguage == "fi")
                {
                    txtValue = "Dokumenttityyppi on valittava";
                }
                else
                {
                    txtValue = "En dokumenttyp måste väljas.";
                }

                MessageBox.Show(txtValue, GetMessageTitle(txtValue),
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                Module1.g_int = -1;
                return;
            }


            // currentCompany is converted with Convert.ToInt64, so it must hold a whole number or
            // this throws. When no company is set, g_int2 becomes -1 and the add form is not
            // shown, while g_int keeps the index set above.
            if (currentCompany != "")
            {
                Module1.g_int2 = Convert.ToInt64(currentCompany);
                currentAction = Action.PrintBillAdd;
                MakeFormVisible(PrintBillAddForm);
            }
            else
            {
                if (selectedLanguage == "en")
                {
                    txtValue = "A company must be selected.";
                }
                else if (selectedLanguage == "no")
                {
                    txtValue = "En bedrift må velges.";
                }
                else if (selectedLanguage == "de")
                {
                    txtValue = "Et selskab skal vælges.";
                }
                else if (selectedLanguage == "fi")
                {
                    txtValue = "Ensin on valittava asiakirjatyyppi.";
                }
                else
                {
                    txtValue = "Ett företag måste väljas.";
                }

                MessageBox.Show(txtValue, GetMessageTitle(txtValue),
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                Module1.g_int2 = -1;
            }
        }

        /// <summary>
        /// Rebuilds this list from PrintBillAddForm.listViewPrint, copying the first four columns
        /// of each row in order; every source row needs at least four subitems. UpdateForm runs
        /// afterwards because whether the list is empty decides if the filter checkboxes are
        /// locked.
        /// </summary>
        void UpdatePrintList()
        {
            listViewPrint.Items.Clear();

            for (int cnt = 0; cnt < PrintBillAddForm.listViewPrint.Items.Count; cnt++)
            {
                string number = PrintBillAddForm.listViewPrint.Items[cnt].SubItems[0].Text;
                string date = PrintBillAddForm.listViewPrint.Items[cnt].SubItems[1].Text;
                string customerNumber = PrintBillAddForm.listViewPrint.Items[cnt].SubItems[2].Text;
                string name = PrintBillAddForm.listViewPrint.Items[cnt].SubItems[3].Text;

                AddItemToList(listViewPrint, number, date, customerNumber, name);
            }

            UpdateForm();
        }

        /// <summary>
        /// Clears only this form's list, leaving PrintBillAddForm's lists as they are, and then
        /// refreshes the controls.
        /// </summary>
        public void ClearPrintList()
        {
            listViewPrint.Items.Clear();
            UpdateForm();
        }

        /// <summary>
        /// Adds one row, with the number as the main text and the date, customer number and name as
        /// subitems, matching the column order UpdatePrintList reads. It does not call UpdateForm,
        /// so this call does not refresh the filter lock.
        /// </summary>
        void AddItemToList(ListView listView, string number, string date, string customerNumber, string name)
        {

            ListViewItem itemX = new ListViewItem();
            itemX.Text = number;
            itemX.SubItems.Add(date);
            itemX.SubItems.Add(customerNumber);
            itemX.SubItems.Add(name);

            listView.Items.Add(itemX);

            // The as-cast yields null when the item type does not implement IDisposable, and in
            // that case nothing is disposed.
            IDisposable disposeX = itemX as IDisposable;

            if (disposeX != null)
            {
                disposeX.Dispose();
            }
        }

        /// <summary>
        /// Public overload that always targets this form's listViewPrint.
        /// </summary>
        public void AddItemToList(string number, string date, string customerNumber, string name)
        {
            AddItemToList(listViewPrint, number, date, customerNumber, name);
        }

        /// <summary>
        /// Clicking the sorted column again flips between ascending and descending, while clicking
        /// a different column starts ascending. The column index is stored in currentColumnPrint
        /// for comparison on the next click.
        /// </summary>
        void listViewPrint_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool twelve = true;

            if (e.Column == currentColumnPrint)
            {
                if (currentSortAscendingPrint == twelve)
                {
                    currentSortAscendingPrint = false;
                }
                else
                {
                    if (currentSortAscendingPrint == false)
                    {
                        currentSortAscendingPrint = twelve;
                    }
                }
            }
            else
            {
                currentSortAscendingPrint = twelve;
            }

            currentColumnPrint = (short)e.Column;

            SortListView(listViewPrint, (short)e.Column, currentSortAscendingPrint);
        }

        void listViewPrint_KeyDown(object sender, KeyEventArgs e)
        {
            // Only a list that becomes empty needs UpdateForm, because emptiness is what unlocks
            // the filter checkboxes.
            if (e.KeyCode == Keys.Delete)
            {
                RemoveSelectedItems(listViewPrint);

                if (listViewPrint.Items.Count == 0)
                {
                    UpdateForm();
                }
            }
        }

        void ToolStripMenuItemClear_Click(object sender, EventArgs e)
        {
            ClearListView();
        }

        /// <summary>
        /// Empties this list together with the add form's print and search lists, so a later
        /// UpdatePrintList will not bring the old rows back.
        /// </summary>
        void ClearListView()
        {
            listViewPrint.Items.Clear();
            PrintBillAddForm.listViewPrint.Items.Clear();
            PrintBillAddForm.listViewSearch.Items.Clear();
            UpdateForm();
        }

        /// <summary>
        /// The Clear item is disabled when the list is empty; the menu opens at the given screen
        /// point.
        /// </summary>
        void ShowContextMenu(ListView listView, Point location)
        {
            if (listView.Items.Count < 1)
            {
                ToolStripMenuItemClear.Enabled = false;
            }
            else
            {
                ToolStripMenuItemClear.Enabled = true;
            }
            
            contextMenuStripListView.Show(location);
        }

        void listViewPrint_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // ContextMenuStrip.Show(Point) expects screen coordinates, so the click position
                // is converted from the list's client coordinates.
                ShowContextMenu(listViewPrint, listViewPrint.PointToScreen(e.Location));
            }
        }
    }
}
