/*
 * Manages an email editor form. It turns the attachment list into one " | "-joined string and
 * back, switches the form between editable and read-only and between message and template mode,
 * and checks address fields when focus leaves them. It also applies font, size, style, color and
 * alignment to the rich text body. Formatting relies on shared fields: GetSelectedText saves the
 * selection range and SetSelectedText restores it, while MarkSelectedText keeps an RTF copy in
 * tempRtf that UnmarkSelectedText writes back. The size and font combo boxes depend on Enter
 * taking that copy before Leave, KeyDown or SelectedIndexChanged restore it and apply the change,
 * and GetFontValues reflects the current selection back into the toolbar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using System.Management;
using Microsoft.Win32;
using System.Net.Mail;
using System.IO.Compression;

namespace Ekonomi
{
    public partial class EmailView : Form
    {
        /// <summary>
        /// Rebuilds the attachments field from the attachment list view. Each row gives column 0
        /// and column 1 joined by a backslash, and rows are separated by " | ". For example, rows
        /// ("C:\Docs", "a.pdf") and ("D:\X", "b.txt") give "C:\Docs\a.pdf | D:\X\b.txt" before
        /// ProperSqlString runs.
        /// </summary>
        private void UpdateAttachmentsFromList()
        {
            int intA;

            // Resetting first keeps entries from an earlier call from surviving when the list has
            // since shrunk or been emptied.
            attachments = "";
            if (0 < EmailAttachmentsForm.listView.Items.Count)
            {
                for (intA = 0; intA < EmailAttachmentsForm.listView.Items.Count; intA++)
                {
                    // The separator goes in only once something is already stored, so the result
                    // never starts with " | ".
                    if (attachments != "") attachments = attachments + " | ";
                    attachments = attachments + EmailAttachmentsForm.listView.Items[intA].SubItems[0].Text + @"\" + EmailAttachmentsForm.listView.Items[intA].SubItems[1].Text;
                }
            }

            // The field keeps the ProperSqlString result, not the raw joined text, so every later
            // reader of attachments sees that form.
            attachments = ProperSqlString(attachments);
        }

        /// <summary>
        /// Does the reverse of UpdateAttachmentsFromList. It splits attachments on "|" and adds one
        /// list row for each piece that is not blank.
        /// </summary>
        public void UpdateListFromAttachments()
        {
            int intA;
            string[] words;

            // Clearing first means repeated calls do not add the same rows twice.
            EmailAttachmentsForm.ClearAttachments();

            words = GetWords(attachments, "|");
            if (0 < words.Length)
            {
                for (intA = 0; intA < words.Length; intA++)
                {
                    // The blank check trims the piece, but the piece is passed to AddAttachment
                    // exactly as GetWords returned it.
                    if (words[intA].Trim() != "") EmailAttachmentsForm.AddAttachment(words[intA]);
                }
            }
        }

        /// <summary>
        /// Turns a "|"-separated list of paths into a display string of file names only, joined by
        /// " ; ". If GetWords yields "C:\Docs\a.pdf" and "D:\X\b.txt", the result is "a.pdf ;
        /// b.txt". strAttachments must not be null, because Trim is called on it.
        /// </summary>
        public string GetFilesFromAttachments(string strAttachments)
        {
            short shortA;
            string[] words;
            string strValue;

            // Blank or whitespace-only input returns an empty string at once, without splitting.
            if (strAttachments.Trim() == "") return "";

            strValue = "";

            words = GetWords(strAttachments, "|");
            for (shortA = 0; shortA < words.Length; shortA++)
            {
                if (words[shortA].Trim() != "")
                {
                    if (strValue != "") strValue = strValue + " ; ";
                    try
                    {
                        // A piece that GetFileName rejects adds no name, and the loop carries on
                        // with the next piece.
                        strValue = strValue + System.IO.Path.GetFileName(words[shortA]);
                    }
                    catch (Exception Ex)
                    {
                    }
                }
            }

            return strValue;
        }

        private void buttonTo_Click(object sender, EventArgs e)
        {
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Unlocks the address, subject and body fields and enables the To, From and attachment-add
        /// controls. It then sets the mode: when boolTemplate is true the Name field shows and the
        /// schedule box is hidden; when it is false the schedule box shows and Name is hidden.
        /// </summary>
        public void EnableForm(bool boolTemplate)
        {
            buttonTo.Enabled = true;
            buttonFrom.Enabled = true;
            textBoxFrom.ReadOnly = false;
            textBoxTo.ReadOnly = false;
            textBoxCc.ReadOnly = false;
            textBoxBcc.ReadOnly = false;
            textBoxSubject.ReadOnly = false;
            richTextBox.ReadOnly = false;
            checkBoxScheduled.Enabled = true;
            EmailAttachmentsForm.buttonAdd.Enabled = true;

            if (!boolTemplate)
            {
                checkBoxScheduled.Visible = true;
                labelName.Visible = false;
                textBoxName.Visible = false;
            }
            else
            {
                checkBoxScheduled.Visible = false;
                // Unchecking here matters because the picker lines below read Checked, so template
                // mode always hides the date and time pickers.
                checkBoxScheduled.Checked = false;
                labelName.Visible = true;
                textBoxName.Visible = true;
            }

            // The pickers follow the schedule box only after the mode is set. They are visible
            // only in message mode with the box checked.
            dateTimePickerDate.Visible = checkBoxScheduled.Checked;
            dateTimePickerTime.Visible = checkBoxScheduled.Checked;
        }

        /// <summary>
        /// Shorthand for message mode.
        /// </summary>
        public void EnableForm()
        {
            EnableForm(false);
        }

        /// <summary>
        /// Locks every field and control that EnableForm unlocks. The mode part is the same as in
        /// EnableForm, so the visibility of Name and the schedule box depends only on boolTemplate,
        /// not on which method ran.
        /// </summary>
        public void DisableForm(bool boolTemplate)
        {
            buttonTo.Enabled = false;
            buttonFrom.Enabled = false;
            textBoxFrom.ReadOnly = true;
            textBoxTo.ReadOnly = true;
            textBoxCc.ReadOnly = true;
            textBoxBcc.ReadOnly = true;
            textBoxSubject.ReadOnly = true;
            richTextBox.ReadOnly = true;
            // In message mode the schedule box stays visible but disabled and keeps its Checked
            // state, so a scheduled message still shows its pickers.
            checkBoxScheduled.Enabled = false;
            EmailAttachmentsForm.buttonAdd.Enabled = false;

            if (!boolTemplate)
            {
                checkBoxScheduled.Visible = true;
                labelName.Visible = false;
                textBoxName.Visible = false;
            }
            else
            {
                checkBoxScheduled.Visible = false;
                checkBoxScheduled.Checked = false;
                labelName.Visible = true;
                textBoxName.Visible = true;
            }

            dateTimePickerDate.Visible = checkBoxScheduled.Checked;
            dateTimePickerTime.Visible = checkBoxScheduled.Checked;
        }

        public void DisableForm()
        {
            DisableForm(false);
        }

        /// <summary>
        /// Empties every text field, the body and both forms of the attachment data, which are the
        /// attachments string and the list view. ReadOnly and Enabled states and the captions are
        /// left as they are. buttonResend is hidden here and must be shown again by whatever code
        /// needs it.
        /// </summary>
        public void ClearForm()
        {
            buttonResend.Visible = false;

            checkBoxScheduled.Checked = false;
            labelInfo.Text = "";
            textBoxFrom.Text = "";
            textBoxTo.Text = "";
            textBoxCc.Text = "";
            textBoxBcc.Text = "";
            textBoxSubject.Text = "";

            richTextBox.Text = "";

            textBoxAttachments.Text = "";
            attachments = "";

            textBoxName.Text = "";

            EmailAttachmentsForm.listView.Items.Clear();
        }

        /// <summary>
        /// Keeps the same rule EnableForm and DisableForm apply: the pickers are shown only while
        /// scheduling is checked.
        /// </summary>
        private void checkBoxSchedule_CheckedChanged(object sender, EventArgs e)
        {
            dateTimePickerDate.Visible = checkBoxScheduled.Checked;
            dateTimePickerTime.Visible = checkBoxScheduled.Checked;
        }

        private void checkBoxScheduled_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void textBoxFrom_MouseClick(object sender, MouseEventArgs e)
        {
            SelectWordInTextBox(textBoxFrom);
        }

        /// <summary>
        /// ReadOnly == !true means the address is rewritten and checked only while the box is
        /// editable. Unlike the To and Bcc handlers, this one passes 1 as a second argument to
        /// ValidateEmailInTextBox.
        /// </summary>
        private void textBoxFrom_Leave(object sender, EventArgs e)
        {
            bool boolValidated = true;

            if (textBoxFrom.ReadOnly == !boolValidated)
            {
                textBoxFrom.Text = GetProperEmailAddressList(textBoxFrom.Text);
                ValidateEmailInTextBox(textBoxFrom, 1);
            }
        }

        private void textBoxTo_MouseClick(object sender, MouseEventArgs e)
        {
            SelectWordInTextBox(textBoxTo);
        }

        /// <summary>
        /// Same editable-only check as for From, using the one-argument validation call.
        /// </summary>
        private void textBoxTo_Leave(object sender, EventArgs e)
        {
            bool boolValidated = true;

            if (textBoxTo.ReadOnly == !boolValidated)
            {
                textBoxTo.Text = GetProperEmailAddressList(textBoxTo.Text);
                ValidateEmailInTextBox(textBoxTo);
            }
        }

        /// <summary>
        /// Unlike the From, To and Bcc handlers, this one runs even when the box is read-only.
        /// </summary>
        private void textBoxCc_Leave(object sender, EventArgs e)
        {
            textBoxCc.Text = GetProperEmailAddressList(textBoxCc.Text);
            ValidateEmailInTextBox(textBoxCc);
        }

        private void textBoxBcc_Leave(object sender, EventArgs e)
        {
            bool boolValidated = true;

            if (textBoxBcc.ReadOnly == !boolValidated)
            {
                textBoxBcc.Text = GetProperEmailAddressList(textBoxBcc.Text);
                ValidateEmailInTextBox(textBoxBcc);
            }
        }

        private void textBoxCc_MouseClick(object sender, MouseEventArgs e)
        {
            SelectWordInTextBox(textBoxCc);
        }

        private void textBoxBcc_MouseClick(object sender, MouseEventArgs e)
        {
            SelectWordInTextBox(textBoxBcc);
        }

        /// <summary>
        /// Control.Visible reads false until the form is actually displayed, so ValidateForm's Name
        /// check only becomes meaningful here. Running it on every activation also re-checks after
        /// returning from another window.
        /// </summary>
        private void EmailView_Activated(object sender, EventArgs e)
        {
            ValidateForm();
        }

        /// <summary>
        /// Saves the caret range into intSelectStart and intSelectLength. The per-character loops
        /// in SetSize, SetFont and the style buttons walk this saved range, not the live selection.
        /// </summary>
        private void GetSelectedText()
        {
            intSelectStart = richTextBox.SelectionStart;
            intSelectLength = richTextBox.SelectionLength;
        }

        /// <summary>
        /// Restores the saved range and gives focus back to the body, so the user sees the same
        /// selection after a dialog or combo box has had focus.
        /// </summary>
        private void SetSelectedText()
        {
            richTextBox.Select(intSelectStart, intSelectLength);
            richTextBox.Focus();
        }

        /// <summary>
        /// Highlights the selection in light blue so it stays visible while a combo box has focus.
        /// It undoes the highlight by restoring the whole RTF copy rather than tracking the old
        /// back colors.
        /// </summary>
        private void MarkSelectedText()
        {
            Color selectedColor;

            // The copy must be taken before the back color changes, or the highlight would become
            // part of the copy.
            tempRtf = richTextBox.Rtf;
            selectedColor = Color.LightBlue;
            richTextBox.SelectionBackColor = selectedColor;
        }

        private void UnmarkSelectedText()
        {
            // This replaces the whole body with the last saved copy, so any edit made to the text
            // after that copy was taken is lost as well.
            richTextBox.Rtf = tempRtf;
        }

        /// <summary>
        /// Opens the font dialog preloaded with the selection's font and color, and applies both
        /// only on OK.
        /// </summary>
        private void buttonFont_Click(object sender, EventArgs e)
        {
            Color selectedColor;

            GetSelectedText();

            fontDialog.Font = richTextBox.SelectionFont;
            selectedColor = richTextBox.SelectionColor;
            fontDialog.Color = selectedColor;

            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                richTextBox.SelectionFont = fontDialog.Font;
                selectedColor = fontDialog.Color;
                richTextBox.SelectionColor = selectedColor;
            }

            // The selection is restored on Cancel too, because the dialog took focus away from the
            // body.
            SetSelectedText();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            richTextBox.Rtf = richTextBox.Rtf.Replace("%%%", "What the f--k");

            SetSize();
        }

        /// <summary>
        /// Applies the size from comboBoxSize to every character in the saved range, keeping each
        /// character's font name and style. Working per character matters because a mixed selection
        /// has no single font to copy. The text is parsed with the current culture and clamped to
        /// 1..99: "0" becomes 1 and the box shows "1", and "150" becomes 99. Text that does not
        /// parse, such as "abc", clears the box and returns with no size change.
        /// </summary>
        private void SetSize()
        {
            int intA;
            float sizef;
            Font textFont;

            // The highlight is removed first because UnmarkSelectedText writes the whole saved RTF
            // back. Doing that after resizing would undo the resizing.
            UnmarkSelectedText();

            SetSelectedText();

            sizef = 0;
            try
            {
                sizef = Convert.ToSingle(comboBoxSize.Text);
            }
            catch (Exception Ex)
            {
                comboBoxSize.Text = "";
                return;
            }
            if (sizef < 1)
            {
                sizef = 1;
                comboBoxSize.Text = "1";
            }
            else if (sizef > 99)
            {
                sizef = 99;
                comboBoxSize.Text = "99";
            }

            // With a zero-length saved range the loop does not run, so nothing changes.
            for (intA = intSelectStart; intA < (intSelectLength + intSelectStart); intA++)
            {
                richTextBox.Select(intA, 1);
                textFont = richTextBox.SelectionFont;
                textFont = new Font(textFont.Name, sizef, textFont.Style);
                richTextBox.SelectionFont = textFont;
            }

            SetSelectedText();
        }

        /// <summary>
        /// Applies the font name from comboBoxFont to each character in the saved range, keeping
        /// that character's size and style. Any exception in the loop clears the combo box, and
        /// characters changed before it keep the new font.
        /// </summary>
        private void SetFont()
        {
            Font textFont;
            int intA;

            UnmarkSelectedText();
            SetSelectedText();

            try
            {
                for (intA = intSelectStart; intA < (intSelectLength + intSelectStart); intA++)
                {
                    richTextBox.Select(intA, 1);
                    textFont = richTextBox.SelectionFont;
                    textFont = new Font(comboBoxFont.Text, textFont.Size, textFont.Style);
                    richTextBox.SelectionFont = textFont;
                }
            }
            catch (Exception Ex)
            {
                comboBoxFont.Text = "";
            }

            // Taking a fresh copy after the change lets the later UnmarkSelectedText in
            // comboBoxFont_Leave remove only the highlight instead of undoing the new font.
            tempRtf = richTextBox.Rtf;

            SetSelectedText();
        }

        /// <summary>
        /// Return applies the typed size without leaving the box.
        /// </summary>
        private void comboBoxSize_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SetSize();
            }
        }

        private void comboBoxSize_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The Focused check means only a change the user makes in the box applies a size. Text
        /// that GetFontValues writes into the box while the body has focus does not reformat
        /// anything.
        /// </summary>
        private void comboBoxSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool focused = true;

            if (comboBoxSize.Focused == focused)
            {
                SetSize();
            }
        }

        /// <summary>
        /// Saves the range and highlights it when focus enters the box, before any size is chosen.
        /// </summary>
        private void comboBoxSize_Enter(object sender, EventArgs e)
        {
            GetSelectedText();
            MarkSelectedText();
        }

        /// <summary>
        /// SetSize takes no fresh copy, so the restore here undoes any size applied while the box
        /// had focus. The size is then applied again from the box's final text to the unhighlighted
        /// text.
        /// </summary>
        private void comboBoxSize_Leave(object sender, EventArgs e)
        {
            UnmarkSelectedText();
            SetSelectedText();
            SetSize();
        }

        private void comboBoxFont_Enter(object sender, EventArgs e)
        {
            GetSelectedText();
            MarkSelectedText();
        }

        /// <summary>
        /// Only the highlight needs removing here, because SetFont refreshes the saved copy after
        /// each change. If no font was applied, this restores the text as it was on Enter.
        /// </summary>
        private void comboBoxFont_Leave(object sender, EventArgs e)
        {
            UnmarkSelectedText();
        }

        private void comboBoxFont_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SetFont();
            }
        }

        /// <summary>
        /// Same focus check as for the size box, so reflected values do not trigger SetFont.
        /// </summary>
        private void comboBoxFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool focused = true;

            if (comboBoxFont.Focused == focused)
            {
                SetFont();
            }
        }

        /// <summary>
        /// Toggles bold over the saved range, one character at a time, so other style bits survive.
        /// For example, a character that is Bold|Italic with fontStyle Regular gives (Bold|Italic
        /// &amp; ~Bold) | Regular = Italic.
        /// </summary>
        private void buttonBold_Click(object sender, EventArgs e)
        {
            int intA;
            Font textFont;
            FontStyle fontStyle = FontStyle.Regular;

            GetSelectedText();

            try
            {
                // Bold is set unless the selection is already bold. SelectionFont is null when the
                // selection mixes fonts, and the exception sends that case to Bold.
                if (!richTextBox.SelectionFont.Bold)
                {
                    fontStyle = FontStyle.Bold;
                }
                else
                {
                    fontStyle = FontStyle.Regular;
                }
            }
            catch (Exception Ex)
            {
                fontStyle = FontStyle.Bold;
            }

            for (intA = intSelectStart; intA < (intSelectLength + intSelectStart); intA++)
            {
                richTextBox.Select(intA, 1);
                textFont = richTextBox.SelectionFont;
                textFont = new Font(textFont.Name, textFont.Size, (textFont.Style & ~FontStyle.Bold) | fontStyle);
                richTextBox.SelectionFont = textFont;
            }

            SetSelectedText();
            // Refreshes the toolbar so the B button's flat look matches the new state.
            GetFontValues();
        }

        /// <summary>
        /// Works like buttonBold_Click but toggles only the Italic bit on each character in the
        /// saved range.
        /// </summary>
        private void buttonItalic_Click(object sender, EventArgs e)
        {
            int intA;
            Font textFont;
            FontStyle fontStyle = FontStyle.Regular;

            GetSelectedText();

            try
            {
                // Italic is set unless the selection is already italic; a mixed selection with no
                // common font also becomes Italic.
                if (!richTextBox.SelectionFont.Italic)
                {
                    fontStyle = FontStyle.Italic;
                }
                else
                {
                    fontStyle = FontStyle.Regular;
                }
            }
            catch (Exception Ex)
            {
                fontStyle = FontStyle.Italic;
            }

            for (intA = intSelectStart; intA < (intSelectLength + intSelectStart); intA++)
            {
                richTextBox.Select(intA, 1);
                textFont = richTextBox.SelectionFont;
                textFont = new Font(textFont.Name, textFont.Size, (textFont.Style & ~FontStyle.Italic) | fontStyle);
                richTextBox.SelectionFont = textFont;
            }

            SetSelectedText();
            GetFontValues();
        }

        /// <summary>
        /// Works like buttonBold_Click but toggles only the Underline bit on each character in the
        /// saved range.
        /// </summary>
        private void buttonUnderline_Click(object sender, EventArgs e)
        {
            int intA;
            Font textFont;
            FontStyle fontStyle = FontStyle.Regular;

            GetSelectedText();

            try
            {
                // Underline is toggled in the same way; the other style bits are kept.
                if (!richTextBox.SelectionFont.Underline)
                {
                    fontStyle = FontStyle.Underline;
                }
                else
                {
                    fontStyle = FontStyle.Regular;
                }
            }
            catch (Exception Ex)
            {
                fontStyle = FontStyle.Underline;
            }

            for (intA = intSelectStart; intA < (intSelectLength + intSelectStart); intA++)
            {
                richTextBox.Select(intA, 1);
                textFont = richTextBox.SelectionFont;
                textFont = new Font(textFont.Name, textFont.Size, (textFont.Style & ~FontStyle.Underline) | fontStyle);
                richTextBox.SelectionFont = textFont;
            }

            SetSelectedText();
            GetFontValues();
        }


        /// <summary>
        /// KeyDown fires before the key is processed, so the toolbar shows the formatting at the
        /// caret as it was before this key's effect.
        /// </summary>
        private void richTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            GetFontValues();
        }

        private void GetFontValues()
        {
            bool boolValue;
            float fontSize;

            boolValue = true;

            // The try blocks absorb the null SelectionFont of a mixed selection.
            try
            {
                comboBoxFont.Text = richTextBox.SelectionFont.Name;
            }
            catch (Exception Ex)
            {
                comboBoxFont.Text = "";
            }

            try
            {
                fontSize = richTextBox.SelectionFont.Size;
                comboBoxSize.Text = fontSize.ToString();
            }
            catch (Exception Ex)
            {
                comboBoxSize.Text = "";
            }

            // The style checks test for null explicitly instead of relying on a catch.
            if (richTextBox.SelectionFont != null && richTextBox.SelectionFont.Bold == boolValue)
                buttonBold.FlatStyle = FlatStyle.Flat;
            else
                buttonBold.FlatStyle = FlatStyle.Standard;

            if (richTextBox.SelectionFont != null && richTextBox.SelectionFont.Italic == boolValue)
                buttonItalic.FlatStyle = FlatStyle.Flat;
            else
                buttonItalic.FlatStyle = FlatStyle.Standard;

            if (richTextBox.SelectionFont != null && richTextBox.SelectionFont.Underline == boolValue)
                buttonUnderline.FlatStyle = FlatStyle.Flat;
            else
                buttonUnderline.FlatStyle = FlatStyle.Standard;

            // Any alignment value other than these three leaves all three buttons Standard.
            if (richTextBox.SelectionAlignment == HorizontalAlignment.Left)
            {
                buttonAlignRight.FlatStyle = FlatStyle.Standard;
                buttonAlignCenter.FlatStyle = FlatStyle.Standard;
                buttonAlignLeft.FlatStyle = FlatStyle.Flat;
            }
            else if (richTextBox.SelectionAlignment == HorizontalAlignment.Center)
            {
                buttonAlignRight.FlatStyle = FlatStyle.Standard;
                buttonAlignCenter.FlatStyle = FlatStyle.Flat;
                buttonAlignLeft.FlatStyle = FlatStyle.Standard;
            }
            else if (richTextBox.SelectionAlignment == HorizontalAlignment.Right)
            {
                buttonAlignRight.FlatStyle = FlatStyle.Flat;
                buttonAlignCenter.FlatStyle = FlatStyle.Standard;
                buttonAlignLeft.FlatStyle = FlatStyle.Standard;
            }
            else
            {
                buttonAlignRight.FlatStyle = FlatStyle.Standard;
                buttonAlignCenter.FlatStyle = FlatStyle.Standard;
                buttonAlignLeft.FlatStyle = FlatStyle.Standard;
            }
        }

        private void richTextBox_MouseUp(object sender, MouseEventArgs e)
        {
            GetFontValues();
        }

        /// <summary>
        /// Preloads the dialog with the selection's text color and sets the color only on OK. The
        /// selection is restored either way.
        /// </summary>
        private void buttonColor_Click(object sender, EventArgs e)
        {
            Color selectedColor;

            GetSelectedText();

            selectedColor = richTextBox.SelectionColor;
            colorDialog.Color = selectedColor;

            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                selectedColor = colorDialog.Color;
                richTextBox.SelectionColor = selectedColor;
            }

            SetSelectedText();
        }

        /// <summary>
        /// Same flow as buttonColor_Click but for the background color, reusing the same
        /// colorDialog.
        /// </summary>
        private void buttonBackColor_Click(object sender, EventArgs e)
        {
            Color selectedColor;

            GetSelectedText();

            selectedColor = richTextBox.SelectionBackColor;
            colorDialog.Color = selectedColor;

            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                selectedColor = colorDialog.Color;
                richTextBox.SelectionBackColor = selectedColor;
            }

            SetSelectedText();
        }

        /// <summary>
        /// Alignment applies to whole paragraphs in the selection. GetFontValues then updates which
        /// alignment button looks pressed.
        /// </summary>
        private void buttonAlignCenter_Click(object sender, EventArgs e)
        {
            richTextBox.SelectionAlignment = HorizontalAlignment.Center;

            GetFontValues();
        }

        private void buttonAlignRight_Click(object sender, EventArgs e)
        {
            richTextBox.SelectionAlignment = HorizontalAlignment.Right;

            GetFontValues();
        }

        private void buttonAlignLeft_Click(object sender, EventArgs e)
        {
            richTextBox.SelectionAlignment = HorizontalAlignment.Left;

            GetFontValues();
        }

        /// <summary>
        /// Shared TextChanged handler: the tooltip is refreshed from whichever control raised the
        /// event, so sender must be a Control.
        /// </summary>
        private void controlAny_TextChanged(object sender, EventArgs e)
        {
            Control control;

            control = (Control)sender;
            SetControlToolTip(toolTip, control);
        }

        /// <summary>
        /// Name also re-runs ValidateForm, because an empty Name blocks OK in template mode.
        /// </summary>
        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            SetControlToolTip(toolTip, textBoxName);
            ValidateForm();
        }

        /// <summary>
        /// OK is disabled only when the Name field is visible and blank or whitespace. In message
        /// mode Name is hidden, so OK stays enabled.
        /// </summary>
        public void ValidateForm()
        {
            bool boolValidated = true;

            if ((textBoxName.Visible == boolValidated) && (textBoxName.Text.Trim() == ""))
            {
                buttonOK.Enabled = false;
            }
            else
            {
                buttonOK.Enabled = true;
            }
        }

        /// <summary>
        /// Sets every caption for the given code. "en", "no" and "de" have their own branches, and
        /// any other value, including null, takes the final branch. Every branch also clears the
        /// body text, so calling this after loading a message erases its body.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                labelSubject.Text = "Subject";
                labelBcc.Text = "BCC";
                labelCc.Text = "Copy";
                buttonAttachments.Text = "Attachments";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Cancel";
                buttonTo.Text = "To";
                buttonFrom.Text = "From";
                checkBoxScheduled.Text = "According to schedule";
                labelInfo.Text = "Info";
                labelName.Text = "Name";
                checkBoxPriority.Text = "Priority";
                richTextBox.Text = "";
                buttonBackColor.Text = "Background color";
                buttonColor.Text = "Color";
                buttonUnderline.Text = "U";
                buttonItalic.Text = "I";
                buttonBold.Text = "B";
                buttonFont.Text = "Font";
                buttonResend.Text = "Restore";
                this.Text = "E-mail";
            }
            else if (selectedLanguage == "no")
            {
                labelSubject.Text = "Emne";
                labelBcc.Text = "Blindkopi";
                labelCc.Text = "Kopi";
                buttonAttachments.Text = "Vedlegg";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Avbryt";
                buttonTo.Text = "Til";
                buttonFrom.Text = "Fra";
                checkBoxScheduled.Text = "Ifølge tidsplan";
                labelInfo.Text = "Info";
                labelName.Text = "Navn";
                checkBoxPriority.Text = "Prioritet";
                richTextBox.Text = "";
                buttonBackColor.Text = "Bakgrunnsfarge";
                buttonColor.Text = "Farge";
                buttonUnderline.Text = "U";
                buttonItalic.Text = "I";
                buttonBold.Text = "B";
                buttonFont.Text = "Font";
                buttonResend.Text = "Tilbakestill";
                this.Text = "E-post";
            }
            else if (selectedLanguage == "de")
            {
                labelSubject.Text = "Emne";
                labelBcc.Text = "Blindkopi";
                labelCc.Text = "Kopi";
                buttonAttachments.Text = "Vedhæftede filer";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Afbryd";
                buttonTo.Text = "Til";
                buttonFrom.Text = "Fra";
                checkBoxScheduled.Text = "Planmæssigt";
                labelInfo.Text = "Info";
                labelName.Text = "Navn";
                checkBoxPriority.Text = "Prioritet";
                richTextBox.Text = "";
                buttonBackColor.Text = "Baggrundsfarve";
                buttonColor.Text = "Farve";
                buttonUnderline.Text = "U";
                buttonItalic.Text = "I";
                buttonBold.Text = "B";
                buttonFont.Text = "Font";
                buttonResend.Text = "Genoprette";
                this.Text = "E-mail";
            }
            else
            {
                labelSubject.Text = "Ämne";
                labelBcc.Text = "Hemlig kopia";
                labelCc.Text = "Kopia";
                buttonAttachments.Text = "Bilagor";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Avbryt";
                buttonTo.Text = "Till";
                buttonFrom.Text = "Från";
                checkBoxScheduled.Text = "Enligt schema";
                labelInfo.Text = "Info";
                labelName.Text = "Namn";
                checkBoxPriority.Text = "Prioritet";
                richTextBox.Text = "";
                buttonBackColor.Text = "Bakgrundsfärg";
                buttonColor.Text = "Textfärg";
                buttonUnderline.Text = "U";
                buttonItalic.Text = "I";
                buttonBold.Text = "B";
                buttonFont.Text = "Typsnitt";
                buttonResend.Text = "Återställ";
                this.Text = "E-post";
            }
        }

        /// <summary>
        /// Holds two strings that start empty, not null.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string strValue;

                strValue = "";
                this.Name = strValue;
                this.ShowName = strValue;
            }
        }

        /// <summary>
        /// Holds one user's name, password, short-valued fields and bool flags. Every field starts
        /// at an empty string, 0 or false.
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
                string strValue;

                strValue = "";
                this.Name = strValue;
                this.Password = strValue;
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
            /// Overwrites all ten fields of this instance with those of copy. A null copy throws.
            /// </summary>
            public void Copy(Users copy)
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

        private partial class Users2
        {
            /// <summary>
            /// Users2 declares no constructor here, so its strings start null, its bools false and
            /// its ints 0, unlike Users, whose strings start empty.
            /// </summary>
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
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
        }

        /// <summary>
        /// Holds two doubles and a name, starting at 0.0, 0.0 and an empty string.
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
            /// Overwrites X, Y and Name from copy. A null copy throws.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }
    }
}
