/*
 * Handles formatting, file and language work for the TextEditor form's rich text box. The style
 * and font handlers first call GetSelectedText. They then rewrite the range held in intSelectStart
 * and intSelectLength one character at a time, call SetSelectedText, and end with GetFontValues,
 * which mirrors the font at the selection back into the two boxes and the button states. Open
 * tries a file as RTF and then as plain text. Save always writes RTF. Both retry with a pause
 * between attempts. Open, Save, New and Clear share currentDocumentFile, the path Save writes to,
 * and textChanged, the dirty flag that the change events set and that successful loads, saves and
 * Clear reset. SetSelectedLanguage relabels menus and buttons, while prompts, filters and messages
 * pick their wording from the selectedLanguage field when they run. Small nested data classes with
 * field-by-field Copy methods close the file.
 */
using BarcodeLib;
using System;
using System.Data;
using System.DirectoryServices;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Management.Instrumentation;
using System.Security.Cryptography;
using System.IO.Ports;
using System.Threading;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class TextEditor : System.Windows.Forms.Form
    {

#region |BUTTONS|

        // || BUTTON: FONT
        private void buttonUnderline_Click(System.Object sender, System.EventArgs e)
        {

            // styra om markerkursor kommer i urval
            GetSelectedText();
            // fStyle is the bit each character gets in place of its own underline bit.
            // FontStyle.Regular is 0, so choosing it removes the underline, and choosing Underline
            // adds it; the character's other style bits are kept.
            System.Drawing.FontStyle fStyle;
            // The direction of the toggle comes from the selection as a whole: an underlined
            // selection turns it off, anything else turns it on. RichTextBox gives a null
            // SelectionFont when the selected characters differ in font, so the Underline read
            // throws and the catch picks Underline, which underlines every character in a mixed
            // selection.
            try
            {
                // om text är understruken
                if (richTextBox.SelectionFont.Underline)
                    fStyle = FontStyle.Regular;

                // om text ska understrykas
                else
                    fStyle = FontStyle.Underline;

            }
            catch (Exception)
            {
                // byt till understruken stil
                fStyle = FontStyle.Underline;
            }

                // loop varje utvald tecken
                for (int j = this.intSelectStart; j <= intSelectStart + intSelectLength - 1; j++)
            {
                // start markerat tecken
                richTextBox.Select(j, 1);

                // get selected font
                Font tmpFont = richTextBox.SelectionFont;

                // skapa ny font med ny stil
                tmpFont = new Font(tmpFont.Name, tmpFont.Size, (tmpFont.Style & ~FontStyle.Underline) | fStyle);

                // sätt ny font till richtextbox
                richTextBox.SelectionFont = tmpFont;
            }

            // sätt markerat text igen
            this.SetSelectedText();

            // aktualisera font värden
            GetFontValues();
        }

        // Bold and italic turn the selection's style on and off as underline does.
        private void buttonBold_Click(System.Object sender, System.EventArgs e)
        {
            // Passing the single Bold flag makes SetSelectionStyle clear and set only the bold
            // bit, so each character keeps its own italic, underline and strikeout bits.
            SetSelectionStyle(FontStyle.Bold);
        }

        private void buttonItalic_Click(System.Object sender, System.EventArgs e)
        {
            // Italic goes through the same toggle with only the italic bit masked, leaving bold
            // and underline on each character as they were.
            SetSelectionStyle(FontStyle.Italic);
        }

        /// <summary>
        /// As buttonUnderline_Click: the style, or regular where the selection has it already, is
        /// given to each selected character in its own font name and size.
        /// </summary>
        private void SetSelectionStyle(FontStyle style)
        {
            // The loop below walks intSelectStart and intSelectLength rather than the live
            // selection, because each Select(j, 1) moves the live selection. So the range has to
            // be read before anything else.
            GetSelectedText();
            // fStyle starts as the requested style. When SelectionFont is null, as for a selection
            // whose characters differ in font, the HasFlag call throws, the empty catch keeps that
            // value, and the style is switched on for every character.
            FontStyle fStyle = style;
            try
            {
                // HasFlag tests only the requested bit. A selection in Bold | Italic counts as
                // bold, so clicking Bold on it gives fStyle Regular and turns bold off while
                // italic stays.
                if (richTextBox.SelectionFont.Style.HasFlag(style))
                    fStyle = FontStyle.Regular;
            }
            catch (Exception)
            {
            }
            // The range runs from start to start + length - 1 inclusive. Start 5 and length 3
            // visit characters 5, 6 and 7. Length 0 visits nothing, and the method then only
            // restores the selection and refreshes the toolbar.
            for (int j = this.intSelectStart; j <= intSelectStart + intSelectLength - 1; j++)
            {
                // Each character is selected on its own so that SelectionFont returns a single,
                // non-mixed font whose name and size can be carried over. One assignment to a
                // whole mixed selection would give every character the same font.
                richTextBox.Select(j, 1);
                Font tmpFont = richTextBox.SelectionFont;
                // Worked example: a character in Bold | Underline, with style Bold and fStyle
                // Regular, gives ((Bold | Underline) & ~Bold) | Regular = Underline. With fStyle
                // Bold, a Regular character becomes Bold and an Italic one becomes Bold | Italic.
                richTextBox.SelectionFont = new Font(tmpFont.Name, tmpFont.Size, (tmpFont.Style & ~style) | fStyle);
            }
            // The loop leaves a one-character selection at the last visited index, so the stored
            // range is put back before the toolbar is read from it.
            this.SetSelectedText();
            // If the characters still differ in name or size after the toggle, SelectionFont stays
            // null. GetFontValues then empties both boxes and leaves the buttons as they were.
            GetFontValues();
        }

        // Font name and size: a choice in the box while it has the focus, or a typed value and
        // Return, sets each selected character's font as EmailView's editor does.
        private void comboBoxFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a change made while the font box has the focus applies a font. A change while
            // it lacks the focus, such as one made from code, leaves the text as it is.
            if (comboBoxFont.Focused)
                SetSelectionFont();
        }

        private void comboBoxSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The same focus rule holds for the size box, so refilling it from code while the
            // focus is elsewhere writes nothing back into the text.
            if (comboBoxSize.Focused)
                SetSelectionFont();
        }

        private void comboBoxFontSize_KeyDown(object sender, KeyEventArgs e)
        {
            // The handler reads both boxes through SetSelectionFont, so Return applies the typed
            // name and the typed size together, even when only one of them was edited.
            if (e.KeyCode == Keys.Return)
                SetSelectionFont();
        }

        /// <summary>
        /// Gives each selected character the name and size in the boxes (an empty box keeps the
        /// character's own; a size is kept between 1 and 99, as EmailView's SetSize keeps it), in
        /// its own style. A name that is no font, or a size that is no number, changes nothing.
        /// </summary>
        private void SetSelectionFont()
        {
            // The range is stored before the size is read. The loop below walks that stored range,
            // not whatever selection is live when the box's event arrives.
            GetSelectedText();
            // size stays 0 when the size box is empty. In the loop, 0 is the sign to keep each
            // character's own size.
            float size = 0;
            // float.TryParse follows the current culture's decimal separator. Text such as "abc"
            // returns here before any character is touched, so no font is changed and the toolbar
            // is not refreshed.
            if (comboBoxSize.Text != "" && !float.TryParse(comboBoxSize.Text, out size))
                return;
            // Worked clamp: "150" gives 99, "0" and "-4" give 1, and "12" stays 12. A parsed size
            // therefore never ends at 0, which would mean keep the character's own size.
            if (comboBoxSize.Text != "")
                size = Math.Min(99, Math.Max(1, size));
            // The try wraps the whole loop, so an exception while building a Font stops at that
            // character. Characters before it keep their new font, the rest keep their old one,
            // and the restore and refresh below still run.
            try
            {
                for (int j = this.intSelectStart; j <= intSelectStart + intSelectLength - 1; j++)
                {
                    // Selecting one character at a time lets each keep its own style, and its own
                    // name or size wherever the matching box is empty.
                    richTextBox.Select(j, 1);
                    Font tmpFont = richTextBox.SelectionFont;
                    // Worked example: with the font box empty and size 14, an Arial 10 Bold
                    // character becomes Arial 14 Bold and a Times 12 Italic one becomes Times 14
                    // Italic. With the size box empty and the name Verdana, both keep their sizes
                    // and styles.
                    richTextBox.SelectionFont = new Font(comboBoxFont.Text == "" ? tmpFont.Name : comboBoxFont.Text, size > 0 ? size : tmpFont.Size, tmpFont.Style);
                }
            }
            catch (Exception)
            {
            }
            // The loop leaves the last character selected, so the stored range is restored before
            // the toolbar is refreshed from it.
            this.SetSelectedText();
            GetFontValues();
        }

        // || CUSTOM: Get font values
        private void GetFontValues()
        {
            // true
            bool t = true;

            // Fontnamn
            try
            {
                // SelectionFont is null when the selected characters differ in font, so the Name
                // read throws and the box is emptied. An empty box is also what SetSelectionFont
                // reads as "keep each character's own name".
                comboBoxFont.Text = richTextBox.SelectionFont.Name;
            }
            catch (Exception)
            {
                comboBoxFont.Text = "";
            }

            // Storlek på font
            try
            {
                // Size.ToString here and float.TryParse in SetSelectionFont both use the current
                // culture, so a size shown here parses back to the same value. A null font empties
                // this box as well.
                comboBoxSize.Text = richTextBox.SelectionFont.Size.ToString();
            }
            catch (Exception)
            {
                comboBoxSize.Text = "";
            }

            // One try covers every button, so with a null SelectionFont the first Bold read throws
            // and none of the style or alignment buttons change; they keep the state of the last
            // refresh. Flat marks an active state and Standard an inactive one.
            try
            {
                // Bold
                if (richTextBox.SelectionFont.Bold == t)
                    this.buttonBold.FlatStyle = FlatStyle.Flat;
                else
                    this.buttonBold.FlatStyle = FlatStyle.Standard;

                // Italic
                if (richTextBox.SelectionFont.Italic == t)
                    this.buttonItalic.FlatStyle = FlatStyle.Flat;
                else
                    this.buttonItalic.FlatStyle = FlatStyle.Standard;

                // Underline
                if (richTextBox.SelectionFont.Underline == t)
                    this.buttonUnderline.FlatStyle = FlatStyle.Flat;
                else
                    this.buttonUnderline.FlatStyle = FlatStyle.Standard;

                // Alignment
                if (richTextBox.SelectionAlignment == HorizontalAlignment.Left)
                {
                    // Each alignment branch sets all three buttons, so exactly one of left, center
                    // and right is flat and no earlier state lingers.
                    this.buttonAlignRight.FlatStyle = FlatStyle.Standard;
                    this.buttonAlignCenter.FlatStyle = FlatStyle.Standard;
                    this.buttonAlignLeft.FlatStyle = FlatStyle.Flat;
                }
                else if (richTextBox.SelectionAlignment == HorizontalAlignment.Center)
                {
                    this.buttonAlignRight.FlatStyle = FlatStyle.Standard;
                    this.buttonAlignCenter.FlatStyle = FlatStyle.Flat;
                    this.buttonAlignLeft.FlatStyle = FlatStyle.Standard;
                }
                else if (richTextBox.SelectionAlignment == HorizontalAlignment.Right)
                {
                    this.buttonAlignRight.FlatStyle = FlatStyle.Flat;
                    this.buttonAlignCenter.FlatStyle = FlatStyle.Standard;
                    this.buttonAlignLeft.FlatStyle = FlatStyle.Standard;
                }
                else
                {
                    // Varken left, right, center
                    this.buttonAlignRight.FlatStyle = FlatStyle.Standard;
                    this.buttonAlignCenter.FlatStyle = FlatStyle.Standard;
                    this.buttonAlignLeft.FlatStyle = FlatStyle.Standard;
                }

            }
            catch (Exception)
            {

            }

        }

        // || METHOD: Mouse up
        private void richTextBox_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // MouseUp comes after a click or drag has set the selection, so the toolbar shows the
            // font of what was just selected or of the caret position.
            GetFontValues();
        }

        // || BUTTON: Font | visa typsnittsdialog
        private void buttonFont_Click(System.Object sender, EventArgs e)
        {

            // set markerat
            GetSelectedText();

            // The dialog opens at the selection's font and colour, as EmailView's font button does.
            this.fontDialog.Font = richTextBox.SelectionFont;
            this.fontDialog.Color = richTextBox.SelectionColor;

            // om resultat från YES/OK
            if (this.fontDialog.ShowDialog() == DialogResult.OK)
            {
                // OK gives the whole selection the single font from the dialog, so differences in
                // name, size or style between the selected characters are replaced. Cancel changes
                // nothing, but SetSelectedText still runs.
                richTextBox.SelectionFont = this.fontDialog.Font;
                // The colour is read back on OK together with the font. A dialog whose colour was
                // left untouched writes the same colour back.
                richTextBox.SelectionColor = this.fontDialog.Color;
            }

            // sätt markerat text igen
            SetSelectedText();
        }

        // || BUTTON: Color | visa färgdialog
        private void buttonColor_Click(System.Object sender, EventArgs e)
        {

            // set markerat
            GetSelectedText();

            // current color var ska börja
            Color newColor;
            // The shared colorDialog opens at the selection's current text colour. On Cancel the
            // text keeps its colour and only the selection is restored.
            Color c = richTextBox.SelectionColor;

            // current color som dialog färg
            this.colorDialog.Color = c;

            // om resultat från YES/OK
            if (this.colorDialog.ShowDialog() == DialogResult.OK)
            {
                // get selected color
                newColor = this.colorDialog.Color;

                // On OK the chosen colour goes to all selected characters in one assignment, not
                // character by character as in the style handlers.
                richTextBox.SelectionColor = newColor;
            }

            // sätt markerat text igen
            SetSelectedText();
        }

        // || BUTTON: Color | visa färgdialog
        private void buttonBackColor_Click(System.Object sender, EventArgs e)
        {

            // set markerat
            GetSelectedText();

            // current color var ska börja
            Color newColor;
            // colorDialog is shared with the text-colour button, so it is reseeded here from
            // SelectionBackColor and does not open at the last text colour chosen.
            Color c = richTextBox.SelectionBackColor;

            // current color som dialog färg
            this.colorDialog.Color = c;

            // om resultat från YES/OK
            if (this.colorDialog.ShowDialog() == DialogResult.OK)
            {
                // get selected color
                newColor = this.colorDialog.Color;

                // SelectionBackColor colours only behind the selected characters. The control's
                // own BackColor, whose change raises BackColorChanged, stays as it is.
                richTextBox.SelectionBackColor = newColor;
            }

            // sätt markerat text igen
            SetSelectedText();
        }

        // || BUTTON: Alignment | center
        private void buttonAlignCenter_Click(System.Object sender, System.EventArgs e)
        {
            // SelectionAlignment applies to each paragraph the selection touches, or to the
            // caret's paragraph when nothing is selected. GetFontValues then makes this button
            // flat and the other two standard.
            richTextBox.SelectionAlignment = HorizontalAlignment.Center;
            GetFontValues();
        }

        // || BUTTON: Alignment | right
        private void buttonAlignRight_Click(System.Object sender, System.EventArgs e)
        {
            // No GetSelectedText bracket is needed here, because the alignment is set in one
            // assignment without moving the selection.
            richTextBox.SelectionAlignment = HorizontalAlignment.Right;
            GetFontValues();
        }

        // || BUTTON: Alignment | left
        private void buttonAlignLeft_Click(System.Object sender, System.EventArgs e)
        {
            // Left alignment follows the same steps as center and right.
            richTextBox.SelectionAlignment = HorizontalAlignment.Left;
            GetFontValues();
        }

#endregion
#region |METHODS|

        // || METHOD: Key down
        private void richTextBox_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyDown is raised before the key takes effect. After an arrow key, the toolbar
            // therefore shows the font at the caret's previous position, not its new one.
            GetFontValues();
        }

        // || MENU ITEM: Open
        private void ToolStripMenuItemOpen_Click(System.Object sender, System.EventArgs e)
        {
            // Open offers to save unsaved changes before showing the file dialog.
            OpenFile();
        }

        // || Method: Open file
        private void OpenFile()
        {

            // strTextMessageAnswer holds the save prompt in the language picked from the
            // selectedLanguage field. Codes other than "en", "no", "de" and "fi" get the last
            // branch.
            string strTextMessageAnswer;
            // strFullFileName holds the could-not-open message text, not a path.
            string strFullFileName = "";

            // Choice whether to save current document first
            if (selectedLanguage == "en")
                strTextMessageAnswer = "Do you want to save current document first?";
            else if (selectedLanguage == "no")
                strTextMessageAnswer = "Ønsker du å lagre gjeldende dokument først?";
            else if (selectedLanguage == "de")
                strTextMessageAnswer = "Vil du gemme det aktuelle dokument først?";
            else if (selectedLanguage == "fi")
                strTextMessageAnswer = "Haluatko tallentaa nykyisen asiakirjan ensin?";
            else
                strTextMessageAnswer = "Vill du spara nuvarande dokument först?";
            // SaveBeforeAction asks only when textChanged is set and returns nothing, so the open
            // dialog follows whatever the user answers.
            this.SaveBeforeAction(strTextMessageAnswer);

            // Filter
            if (selectedLanguage == "en")
                openFileDialog.Filter = "RichTextFormat|*.rtf|Text|*.txt|All|*.*";
            else if (selectedLanguage == "no")
                openFileDialog.Filter = "RichTextFormat|*.rtf|Tekst|*.txt|Alle|*.*";
            else if (selectedLanguage == "de")
                openFileDialog.Filter = "RichTextFormat|*.rtf|Tekst|*.txt|Alle|*.*";
            else if (selectedLanguage == "fi")
                openFileDialog.Filter = "RichTextFormat|*.rtf|Teksti|*.txt|Kaikki|*.*";
            else
                openFileDialog.Filter = "RichTextFormat|*.rtf|Text|*.txt|Alla|*.*";

            // Rensa filnamn
            openFileDialog.FileName = "";

            // Om open file dialog gav result
            if (openFileDialog.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(openFileDialog.FileName))
            {
                // Ladda in dokumentet
                try
                {

                }
                catch (Exception)
                {
                    MessageBox.Show("XXX.", "XXX", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // försök skapa rtf document
                if (OpenFileRtf(openFileDialog.FileName) != true)
                {
                    // försök skapa text document
                    if (OpenFileText(openFileDialog.FileName) != true)
                    {

                        // Could not open file
                        if (selectedLanguage == "en")
                            strFullFileName = "Could not open file. Make sure the file is not used by another application.";
                        else if (selectedLanguage == "no")
                            strFullFileName = "Kunne ikke åpne filen. Pass på at filen ikke brukes av et annet program.";
                        else if (selectedLanguage == "de")
                            strFullFileName = "Kunne ikke åbne filen. Sørg for, at filen ikke bruges af et andet program.";
                        else if (selectedLanguage == "fi")
                            strFullFileName = "Tiedostoa ei voitu avata. Varmista, että toinen sovellus ei käytä tiedostoa.";
                        else
                            strFullFileName = "Kunde inte öppna filen. Se till att filen inte används av ett annat program.";
                        // This point is reached only when both RTF and plain-text loading failed.
                        // A missing file arrives here quickly, since each reader gives up on
                        // FileNotFoundException without waiting.
                        MessageBox.Show(strFullFileName, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }

        // || Method: Open file in rtf format
        private bool OpenFileRtf(string fileName)
        {
            // LoadFile(string) reads the file as RTF, so a plain-text file fails on every attempt.
            // OpenFileRtf then returns false only after maxLoadAttempts tries and as many pauses,
            // and OpenFile goes on to read it as text. A file held by another program can succeed
            // on a later attempt.
            for (int i = 0; i < maxLoadAttempts; i++)
            {
                try
                {
                    // Open file
                    richTextBox.LoadFile(fileName);

                    // Reset variables
                    textChanged = false;
                    // A successful RTF load makes this path the save target, so Save later writes
                    // back to it without a dialog. textChanged is cleared after the load so that
                    // the loaded content starts as unchanged.
                    currentDocumentFile = fileName;

                    // Return true
                    return true;
                }
                catch (Exception ex1)
                {
                    // Thrown if the file that we are attempting to open does not exists on our disk.
                    if (ex1 is System.IO.FileNotFoundException)
                        return false;
                    // Thread.Sleep takes milliseconds, so timeBetweenSaveLoad is the pause in ms,
                    // spent on the calling thread. A FileNotFoundException returns before this
                    // pause.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // This point is reached after every attempt failed. OpenFile treats false as the cue
            // to try plain text.
            return false;
        }

        // || Method: Open file in text format
        private bool OpenFileText(string fileName)
        {
            // myFile starts null so the catch can try to close it even when the FileStream
            // constructor threw. The NullReferenceException that close then raises is caught by
            // the inner catch.
            System.IO.StreamReader myFile = null;
            string strNextLine;
            // StreamReader over a stream reads UTF-8 unless a byte order mark names another
            // encoding. strText collects the whole file so that the box is assigned once.
            string strText = "";

            // This method retries like OpenFileRtf, up to maxLoadAttempts times with the same
            // pause, and gives up at once on a missing file.
            for (int i = 0; i < maxLoadAttempts; i++)
            {
                try
                {
                    // Open file
                    myFile = new System.IO.StreamReader(new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read));

                    // Read all lines in file and write to text buffer
                    while ((strNextLine = myFile.ReadLine()) != null)
                    {
                        // ReadLine drops each line break, whether \r\n, \n or \r, and \n is
                        // appended instead. "a\r\nb" becomes "a\nb\n", so non-empty content always
                        // ends with a line break.
                        strText = strText + strNextLine + "\n";
                    }

                    // Write buffer to textbox
                    this.richTextBox.Text = strText;

                    // Close document
                    myFile.Close();

                    // Reset variables
                    textChanged = false;
                    // The Text assignment above raises TextChanged, so textChanged is reset after
                    // it. An empty currentDocumentFile sends the next Save through SaveFileAs, so
                    // Save never writes RTF over the loaded text file without asking.
                    currentDocumentFile = "";

                    // Return true
                    return true;
                }
                catch (Exception ex2)
                {

                    // Close document
                    try { myFile.Close(); }
                    catch (Exception) { }

                    // Thrown if the file that we are attempting to open does not exists on our disk.
                    if (ex2 is System.IO.FileNotFoundException)
                        return false;
                    // The file was closed just before this pause, so the next attempt can open it
                    // again.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // false reaches OpenFile, which then shows the could-not-open message.
            return false;
        }

        // || MENU ITEM: Save as
        private void ToolStripMenuItemSaveAs_Click(System.Object sender, System.EventArgs e)
        {
            // Save as always asks for a path, even when currentDocumentFile already holds one.
            SaveFileAs();
        }

        // || Method: Save file as
        private void SaveFileAs()
        {

            // Filter
            if (selectedLanguage == "en")
                this.saveFileDialog.Filter = "RichTextFormat|*.rtf|All|*.*";
            else if (selectedLanguage == "no")
                this.saveFileDialog.Filter = "RichTextFormat|*.rtf|Alle|*.*";
            else if (selectedLanguage == "de")
                this.saveFileDialog.Filter = "RichTextFormat|*.rtf|Alle|*.*";
            else if (selectedLanguage == "fi")
                this.saveFileDialog.Filter = "RichTextFormat|*.rtf|Kaikki|*.*";
            else
                this.saveFileDialog.Filter = "RichTextFormat|*.rtf|Alla|*.*";

            // Rensa filname
            this.saveFileDialog.FileName = "";

            // Save as dialog
            if (this.saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !String.IsNullOrEmpty(this.saveFileDialog.FileName))
                if (SaveFileRtf(this.saveFileDialog.FileName) != true)
                {
                    // SaveFileRtf writes RTF whatever filter or extension was chosen, so a name
                    // ending in .txt still gets RTF content. A cancelled dialog or an empty name
                    // skips both the save and this message.
                    string strFileCouldNotBeSaved;
                    if (selectedLanguage == "en")
                        strFileCouldNotBeSaved = "The file could not be saved.";
                    else if (selectedLanguage == "no")
                        strFileCouldNotBeSaved = "Filen kunne ikke lagres.";
                    else if (selectedLanguage == "de")
                        strFileCouldNotBeSaved = "Filen kunne ikke gemmes.";
                    else if (selectedLanguage == "fi")
                        strFileCouldNotBeSaved = "Tiedostoa ei voitu tallentaa.";
                    else
                        strFileCouldNotBeSaved = "Filen kunde inte sparas.";
                    // The message appears only after SaveFileRtf has used all its attempts. A
                    // successful save has already made the new path the document's save target.
                    MessageBox.Show(strFileCouldNotBeSaved, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
        }

        // || Menu item: Save
        private void ToolStripMenuItemSave_Click(System.Object sender, System.EventArgs e)
        {
            // A document with a path saves in place. One loaded as plain text, or never saved, has
            // an empty path and goes through SaveFileAs.
            if (currentDocumentFile != "")
            {
                if (SaveFileRtf(currentDocumentFile) != true)
                {
                    string strFileCouldNotBeSaved;
                    if (selectedLanguage == "en")
                        strFileCouldNotBeSaved = "The file could not be saved.";
                    else if (selectedLanguage == "no")
                        strFileCouldNotBeSaved = "Filen kunne ikke lagres.";
                    else if (selectedLanguage == "de")
                        strFileCouldNotBeSaved = "Filen kunne ikke gemmes.";
                    else if (selectedLanguage == "fi")
                        strFileCouldNotBeSaved = "Tiedostoa ei voitu tallentaa.";
                    else
                        strFileCouldNotBeSaved = "Filen kunde inte sparas.";
                    // On failure textChanged stays set, because only a successful SaveFileRtf
                    // clears it, so the next New or Open asks again.
                    MessageBox.Show(strFileCouldNotBeSaved, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
                SaveFileAs();
        }

        // || MENU ITEM: New
        private void ToolStripMenuItemNew_Click(System.Object sender, System.EventArgs e)
        {
            // New uses the same save-first prompt as Open before clearing the box.
            string strTextMessageAnswer;

            // Choice whether to save current document first
            if (selectedLanguage == "en")
                strTextMessageAnswer = "Do you want to save current document first?";
            else if (selectedLanguage == "no")
                strTextMessageAnswer = "Ønsker du å lagre gjeldende dokument først?";
            else if (selectedLanguage == "de")
                strTextMessageAnswer = "Vil du gemme det aktuelle dokument først?";
            else if (selectedLanguage == "fi")
                strTextMessageAnswer = "Haluatko tallentaa nykyisen asiakirjan ensin?";
            else
                strTextMessageAnswer = "Vill du spara nuvarande dokument först?";
            // SaveBeforeAction returns nothing, so Clear below runs whatever the answer or the
            // save's result.
            this.SaveBeforeAction(strTextMessageAnswer);

            // Clear text
            Clear();
        }

        // || Method: Clear
        private void Clear()
        {
            // Setting Text raises TextChanged, so textChanged is reset after the assignment, not
            // before. This order keeps an empty new document from counting as changed.
            richTextBox.Text = "";
            textChanged = false;
            // An empty path makes the next Save ask for a file name.
            currentDocumentFile = "";
        }

        // || Menu item: Close
        private void ToolStripMenuItemClose_Click(System.Object sender, System.EventArgs e)
        {
            CloseForm();
        }

        // || METHOD: Save before action
        private void SaveBeforeAction(string messageText)
        {
            // true
            bool t = true;

            // Message box confirmation
            if (textChanged == t)                   // If text has been changed and not saved
                if (MessageBox.Show(this, messageText, GetMessageTitle(messageText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    // Answering Yes saves a named document in place; otherwise it opens the
                    // save-as dialog. Answering No, or a document with no unsaved change, does
                    // nothing here, and the caller goes on in every case.
                    if (currentDocumentFile != "") // om dokument har ett namn och plats spara som vanligt
                        SaveFileRtf(currentDocumentFile);
                    else                            // om ej finns filnamn, request save as
                        SaveFileAs();
                }
        }

        // || METHOD: Save in rtf
        private bool SaveFileRtf(string fileName)
        {

            // sök repetera flera gånger
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                // Every exception is retried, not only one from a locked file, so a path that can
                // never be written costs maxSaveAttempts pauses before false. Worked example: with
                // 3 attempts and a 500 ms pause, three failures wait 1.5 s, since a pause follows
                // the last failure too.
                try
                {
                    // Save document in rtf format
                    richTextBox.SaveFile(fileName);

                    // Reset variables
                    currentDocumentFile = fileName;
                    // On success the path becomes the save target and the dirty flag clears. On
                    // failure both keep their previous values.
                    textChanged = false;

                    // Dokumentet sparat, stop loop
                    return true;
                }
                catch (Exception)
                {
                    // This is the pause between tries in milliseconds, the same value the load
                    // methods use.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }

            // Could not save document
            return false;
        }

#endregion
#region |EVENTS CHANGED|

        // || EVENT: Text changed
        private void richTextBox_TextChanged(System.Object sender, System.EventArgs e)
        {
            // SaveBeforeAction reads this flag. The Text assignments in Clear and OpenFileText
            // raise TextChanged, which is why those methods reset the flag after them.
            textChanged = true;
        }

        // || EVENT: Font changed
        private void richTextBox_FontChanged(System.Object sender, System.EventArgs e)
        {
            // FontChanged follows the control's own Font property. Setting SelectionFont, as the
            // toolbar does, does not change that property.
            textChanged = true;
        }

        // || EVENT: Fore color changed
        private void richTextBox_ForeColorChanged(System.Object sender, System.EventArgs e)
        {
            // ForeColorChanged likewise follows the control's ForeColor, not SelectionColor set by
            // buttonColor_Click.
            textChanged = true;
        }

        // || EVENT: Back color changed
        private void richTextBox_BackColorChanged(System.Object sender, System.EventArgs e)
        {
            // BackColorChanged follows the control's BackColor, not the SelectionBackColor set by
            // buttonBackColor_Click.
            textChanged = true;
        }

#endregion
#region |LANGUAGE|

        // Set language
        public void SetSelectedLanguage(string selectedLanguage)
        {

            // Load selected language
            if (selectedLanguage == "en")
            {
                // Arkiv
                this.menuStrip.Text = "menowStrip1";
                // The parameter hides the selectedLanguage field and is not stored. The prompts,
                // filters and messages elsewhere therefore keep using the field's value, which
                // this method leaves as it is. Each branch sets the same menu items, buttons and
                // form title, so a switch leaves no label from the previous language.
                this.arkivToolStripMenuItem.Text = "Archive";

                // Ny
                this.ToolStripMenuItemNew.Text = "New";
                // Öppna
                this.ToolStripMenuItemOpen.Text = "Open";
                // Spara
                this.ToolStripMenuItemSave.Text = "Save";
                // Spara som
                this.ToolStripMenuItemSaveAs.Text = "Save as...";
                // Stäng
                this.ToolStripMenuItemClose.Text = "Close";

                // Bakgrundsfärg
                this.buttonBackColor.Text = "Background color";
                // Textfärg
                this.buttonColor.Text = "Color";
                // Understruken
                this.buttonUnderline.Text = "U";
                // Kursiv
                this.buttonItalic.Text = "I";
                // Fet
                this.buttonBold.Text = "B";
                // Typsnitt
                this.buttonFont.Text = "Font";

                // Arbetsyta titel
                this.Text = "Text editor";
            }
            else if (selectedLanguage == "no")
            {
                // Arkiv
                this.menuStrip.Text = "menåStrip1";
                this.arkivToolStripMenuItem.Text = "Arkiv";

                // Ny
                this.ToolStripMenuItemNew.Text = "Ny";
                // Öppna
                this.ToolStripMenuItemOpen.Text = "Åpne";
                // Spara
                this.ToolStripMenuItemSave.Text = "Lagre";
                // Spara som
                this.ToolStripMenuItemSaveAs.Text = "Lagre som...";
                // Stäng
                this.ToolStripMenuItemClose.Text = "Lukk";

                // Bakgrundsfärg
                this.buttonBackColor.Text = "Bakgrunnsfarge";
                // Textfärg
                this.buttonColor.Text = "Farge";
                // Understruken
                this.buttonUnderline.Text = "U";
                // Kursiv
                this.buttonItalic.Text = "I";
                // Fet
                this.buttonBold.Text = "B";
                // Typsnitt
                this.buttonFont.Text = "Font";

                // Arbetsyta titel
                this.Text = "Tekstredigerer";
            }
            else if (selectedLanguage == "de")
            {
                // Arkiv
                this.menuStrip.Text = "menuStrip1";
                this.arkivToolStripMenuItem.Text = "Arkiv";

                // Ny
                this.ToolStripMenuItemNew.Text = "Ny";
                // Öppna
                this.ToolStripMenuItemOpen.Text = "Åbne";
                // Spara
                this.ToolStripMenuItemSave.Text = "Gem";
                // Spara som
                this.ToolStripMenuItemSaveAs.Text = "Gem som...";
                // Stäng
                this.ToolStripMenuItemClose.Text = "Lukk";

                // Bakgrundsfärg
                this.buttonBackColor.Text = "Baggrundsfarve";
                // Textfärg
                this.buttonColor.Text = "Farve";
                // Understruken
                this.buttonUnderline.Text = "U";
                // Kursiv
                this.buttonItalic.Text = "I";
                // Fet
                this.buttonBold.Text = "B";
                // Typsnitt
                this.buttonFont.Text = "Skrifttype";

                // Arbetsyta titel
                this.Text = "Tekst editor";
            }
            else if (selectedLanguage == "fi")
            {
                // Arkiv
                this.menuStrip.Text = "menuStrip1";
                this.arkivToolStripMenuItem.Text = "Arkiv";

                // Ny
                this.ToolStripMenuItemNew.Text = "Uusi";
                // Öppna
                this.ToolStripMenuItemOpen.Text = "Öppna...";
                // Spara
                this.ToolStripMenuItemSave.Text = "Spara";
                // Spara som
                this.ToolStripMenuItemSaveAs.Text = "Spara som...";
                // Stäng
                this.ToolStripMenuItemClose.Text = "Kiinni";

                // Bakgrundsfärg
                this.buttonBackColor.Text = "Bakgrundsfärg";
                // Textfärg
                this.buttonColor.Text = "Textfärg";
                // Understruken
                this.buttonUnderline.Text = "U";
                // Kursiv
                this.buttonItalic.Text = "I";
                // Fet
                this.buttonBold.Text = "B";
                // Typsnitt
                this.buttonFont.Text = "Tyyppisnitt";

                // Arbetsyta titel
                this.Text = "Tekstieditori";
            }
            else // default swedish
            {
                // Arkiv
                this.menuStrip.Text = "menuStrip1";
                // Any code not matched above, including null or a different case such as "EN",
                // lands here, because the comparisons are exact and case-sensitive.
                this.arkivToolStripMenuItem.Text = "Arkiv";

                // Ny
                this.ToolStripMenuItemNew.Text = "Ny";
                // Öppna
                this.ToolStripMenuItemOpen.Text = "Öppna...";
                // Spara
                this.ToolStripMenuItemSave.Text = "Spara";
                // Spara som
                this.ToolStripMenuItemSaveAs.Text = "Spara som...";
                // Stäng
                this.ToolStripMenuItemClose.Text = "Stäng";

                // Bakgrundsfärg
                this.buttonBackColor.Text = "Bakgrundsfärg";
                // Textfärg
                this.buttonColor.Text = "Textfärg";
                // Understruken
                this.buttonUnderline.Text = "U";
                // Kursiv
                this.buttonItalic.Text = "I";
                // Fet
                this.buttonBold.Text = "B";
                // Typsnitt
                this.buttonFont.Text = "Typsnitt";

                // Arbetsyta titel
                this.Text = "Textredigerare";
            }

        }

#endregion

        // MainDatabaseTables
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            /// <summary>
            /// Both fields start as "", not null, after construction.
            /// </summary>
            public MainDatabaseTables()
            {
                string empty = "";
                this.Name = empty;
                this.ShowName = empty;
            }

        }

        // DocumentSize
        private class DocumentSize
        {
            /// <summary>
            /// X and Y are plain doubles with no unit fixed here. A new instance is 0 by 0 with an
            /// empty Name.
            /// </summary>
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                this.X = 0;
                this.Y = 0;
                this.Name = "";
            }
            /// <summary>
            /// Copy overwrites all three fields from another instance instead of sharing that
            /// instance. A null argument throws NullReferenceException.
            /// </summary>
            public void Copy(TextEditor.DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }

        }

        // Users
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
            /// <summary>
            /// A new user has empty name and password, all five short fields at 0 and all three
            /// flags false.
            /// </summary>
            public Users()
            {
                string empty = "";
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
            /// Copy takes all ten fields. Strings are immutable, so sharing their references with
            /// copy behaves like copying them.
            /// </summary>
            public void Copy(TextEditor.Users copy)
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

        // Users2
        private class Users2
        {
            /// <summary>
            /// Users2 holds a UserAccess value for each of read, save new, save changes and delete
            /// across ten areas. Only customers, orders, bills, payments, documents and offers also
            /// carry a search-result limit.
            /// </summary>
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            public TextEditor.UserAccess CustomerRead;
            public TextEditor.UserAccess CustomerSaveNew;
            public TextEditor.UserAccess CustomerSaveChanges;
            public TextEditor.UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            public TextEditor.UserAccess TemplateRead;
            public TextEditor.UserAccess TemplateSaveNew;
            public TextEditor.UserAccess TemplateSaveChanges;
            public TextEditor.UserAccess TemplateDelete;
            public TextEditor.UserAccess OrderRead;
            public TextEditor.UserAccess OrderSaveNew;
            public TextEditor.UserAccess OrderSaveChanges;
            public TextEditor.UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            public TextEditor.UserAccess BillRead;
            public TextEditor.UserAccess BillSaveNew;
            public TextEditor.UserAccess BillSaveChanges;
            public TextEditor.UserAccess BillDelete;
            public int BillMaxSearchResults;
            public TextEditor.UserAccess PaymentRead;
            public TextEditor.UserAccess PaymentSaveNew;
            public TextEditor.UserAccess PaymentSaveChanges;
            public TextEditor.UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            public TextEditor.UserAccess VerificationRead;
            public TextEditor.UserAccess VerificationSaveNew;
            public TextEditor.UserAccess VerificationSaveChanges;
            public TextEditor.UserAccess VerificationDelete;
            public TextEditor.UserAccess CompanyRead;
            public TextEditor.UserAccess CompanySaveNew;
            public TextEditor.UserAccess CompanySaveChanges;
            public TextEditor.UserAccess CompanyDelete;
            public TextEditor.UserAccess TicketRead;
            public TextEditor.UserAccess TicketSaveNew;
            public TextEditor.UserAccess TicketSaveChanges;
            public TextEditor.UserAccess TicketDelete;
            public TextEditor.UserAccess DocumentRead;
            public TextEditor.UserAccess DocumentSaveNew;
            public TextEditor.UserAccess DocumentSaveChanges;
            public TextEditor.UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            public TextEditor.UserAccess OfferRead;
            public TextEditor.UserAccess OfferSaveNew;
            public TextEditor.UserAccess OfferSaveChanges;
            public TextEditor.UserAccess OfferDelete;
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
            public Users2()
            {
                // A new Users2 grants nothing: every access field is UserAccess.None, every flag
                // is false and PasswordCriteria is 0.
                string empty = "";
                this.UserName = empty;
                this.FullName = empty;
                this.Password = empty;
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                // The search-result limits start at 1, not 0, here and for orders, bills,
                // payments, documents and offers below.
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = UserAccess.None;
                this.TemplateSaveNew = UserAccess.None;
                this.TemplateSaveChanges = UserAccess.None;
                this.TemplateDelete = UserAccess.None;
                this.OrderRead = UserAccess.None;
                this.OrderSaveNew = UserAccess.None;
                this.OrderSaveChanges = UserAccess.None;
                this.OrderDelete = UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = UserAccess.None;
                this.BillSaveNew = UserAccess.None;
                this.BillSaveChanges = UserAccess.None;
                this.BillDelete = UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = UserAccess.None;
                this.PaymentSaveNew = UserAccess.None;
                this.PaymentSaveChanges = UserAccess.None;
                this.PaymentDelete = UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = UserAccess.None;
                this.VerificationSaveNew = UserAccess.None;
                this.VerificationSaveChanges = UserAccess.None;
                this.VerificationDelete = UserAccess.None;
                this.CompanyRead = UserAccess.None;
                this.CompanySaveNew = UserAccess.None;
                this.CompanySaveChanges = UserAccess.None;
                this.CompanyDelete = UserAccess.None;
                this.TicketRead = UserAccess.None;
                this.TicketSaveNew = UserAccess.None;
                this.TicketSaveChanges = UserAccess.None;
                this.TicketDelete = UserAccess.None;
                this.DocumentRead = UserAccess.None;
                this.DocumentSaveNew = UserAccess.None;
                this.DocumentSaveChanges = UserAccess.None;
                this.DocumentDelete = UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = UserAccess.None;
                this.OfferSaveNew = UserAccess.None;
                this.OfferSaveChanges = UserAccess.None;
                this.OfferDelete = UserAccess.None;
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
            /// Copy takes every one of the 71 fields in declaration order. A field added to the
            /// class has to be added here and to the constructor as well, or copies will keep the
            /// old value.
            /// </summary>
            public void Copy(TextEditor.Users2 copy)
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

        // Terms
        private class Terms
        {
            public short Days;
            public string Name;
            /// <summary>
            /// Days is a short, so it holds at most 32767. A new instance has 0 days and an empty
            /// Name.
            /// </summary>
            public Terms()
            {
                this.Days = 0;
                this.Name = "";
            }

            /// <summary>
            /// Copy overwrites both fields from another Terms. A null argument throws
            /// NullReferenceException.
            /// </summary>
            public void Copy(TextEditor.Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }

        }

        // Unit
        private partial class Units
        {
            public string Name;
            public string Abbreviation;
        }

    }

}
