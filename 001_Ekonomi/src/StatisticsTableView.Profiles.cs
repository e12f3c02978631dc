/*
 * Reads and writes chart view settings for the statistics form as profile files, and handles the
 * menu commands that open, save, reset and restyle those settings. The loader reads a fixed
 * sequence of length-prefixed strings through BinaryReader and checks a leading marker. It then
 * writes the values into menu check states, tool strip text boxes, and the shared font and color
 * fields that the dialog handlers also change before calling UpdateCharts. Its overloads differ in
 * file path and in whether failures are reported. Every text shown to the user is picked by
 * comparing selectedLanguage against four codes, with a final fallback branch.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms.DataVisualization.Charting;

using Ekonomi;

namespace Ekonomi
{
    public partial class StatisticsTableView: Form
    {
        /// <summary>
        /// Reads a profile in a fixed field order and applies each value as soon as it is read, so
        /// a failure part-way leaves the earlier settings applied and the later ones unchanged. It
        /// returns true only after the last field. It returns false on a wrong marker, on any read
        /// or conversion error when showErrorMessage is true, or after maxLoadAttempts failed tries
        /// when it is false. The file must hold exactly: marker, seven booleans, seven integers,
        /// palette code, five fonts of three strings each, seven colors of four strings each, and a
        /// border width.
        /// </summary>
        private bool LoadStatisticsTableViewForm(string fileName, bool showErrorMessage)
        {
            // Counts failed tries. Only the silent mode reaches the end of the loop body, because
            // with messages on every catch path returns. If maxLoadAttempts is zero or negative
            // the loop never runs and the method returns false.
            short attempts = 0;
            while (attempts < maxLoadAttempts)
            {
                // Declared outside try so that catch and finally can close it. It stays null when
                // the FileStream constructor throws, for example with FileNotFoundException, and
                // the empty catches around Close then absorb the resulting NullReferenceException.
                FileStream fileStream = null;
                try
                {
                    fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                    // BinaryReader.ReadString reads a length-prefixed string, so every value in
                    // the file, booleans and numbers included, is stored as text and converted
                    // here. Reading past the end of a short file throws EndOfStreamException,
                    // which goes to the outer catch.
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    string strValue = "";
                    // The first string must equal the marker exactly. A mismatch is reported even
                    // in silent mode, and it ends the method without a retry because the return
                    // happens inside try.
                    if (binaryReader.ReadString() != "StatProfile")
                    {
                        string tempStr = "";
                        // Texts are chosen by exact match on selectedLanguage; any code other than
                        // the four tested, null included, takes the last branch.
                        if (selectedLanguage == "en")
                        {
                            tempStr = "The file is incorrect format.";
                        }
                        else if (selectedLanguage == "no")
                        {
                            tempStr = "Filen er feil format.";
                        }
                        else if (selectedLanguage == "de")
                        {
                            tempStr = "Filen er forkert format.";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            tempStr = "Tiedosto on väärä muoto.";
                        }
                        else
                        {
                            tempStr = "Filen har fel format.";
                        }
                        MessageBox.Show(tempStr, GetMessageTitle(tempStr), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        try
                        {
                            // Closed here before returning; the finally block calls Close again,
                            // which does nothing on an already closed FileStream.
                            fileStream.Close();
                        }
                        catch (Exception)
                        {

                        }
                        return false;
                    }
                    // Convert.ToBoolean accepts True or False in any letter case. Any other text
                    // throws FormatException, which aborts the load while the menu items set
                    // before it keep their new state.
                    ToolStripMenuItem3D.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    toolStripMenuItemIsValueShownAsLabel.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    toolStripMenuItemHideAxisLabel.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    ToolStripMenuItemClustered.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    // The three light-style items are each set from their own stored flag, so this
                    // code does not force exactly one of them to be checked.
                    ToolStripMenuItemLightStyleNone.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    ToolStripMenuItemLightStyleSimplistic.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    ToolStripMenuItemLightStyleRealistic.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    strValue = "";
                    // The value is read before it is validated, so the reader always moves past
                    // this field even when the value is rejected, and later fields stay aligned.
                    strValue = binaryReader.ReadString();
                    try
                    {
                        // Convert.ToInt16 is only a check here: the text box gets the raw string
                        // when it parses as a 16-bit integer, for example "30". "abc" throws
                        // FormatException and "40000" throws OverflowException; either leaves the
                        // box's current text untouched while the load continues.
                        Convert.ToInt16(strValue);
                        toolStripTextBoxInclination.Text = strValue;
                    }
                    catch (Exception)
                    {

                    }
                    // Perspective uses the same check: a rejected value is skipped and does not
                    // stop the load.
                    strValue = binaryReader.ReadString();
                    try
                    {
                        Convert.ToInt16(strValue);
                        toolStripTextBoxPerspective.Text = strValue;
                    }
                    catch (Exception)
                    {

                    }
                    // Point depth, validated the same way as the fields before it.
                    strValue = binaryReader.ReadString();
                    try
                    {
                        Convert.ToInt16(strValue);
                        toolStripTextBoxPointDepth.Text = strValue;
                    }
                    catch (Exception)
                    {

                    }
                    // Point gap depth, validated the same way.
                    strValue = binaryReader.ReadString();
                    try
                    {
                        Convert.ToInt16(strValue);
                        toolStripTextBoxPointGapDepth.Text = strValue;
                    }
                    catch (Exception)
                    {

                    }
                    // Rotation, validated the same way; a negative number such as "-30" passes
                    // because Int16 allows it.
                    strValue = binaryReader.ReadString();
                    try
                    {
                        Convert.ToInt16(strValue);
                        toolStripTextBoxRotation.Text = strValue;
                    }
                    catch (Exception)
                    {

                    }
                    // Wall width, validated the same way.
                    strValue = binaryReader.ReadString();
                    try
                    {
                        Convert.ToInt16(strValue);
                        toolStripTextBoxWallWidth.Text = strValue;
                    }
                    catch (Exception)
                    {

                    }
                    // X-axis angle is the last of the seven integer fields in this block; the
                    // border width comes much later, after the colors.
                    strValue = binaryReader.ReadString();
                    try
                    {
                        Convert.ToInt16(strValue);
                        toolStripTextBoxAngleXAxis.Text = strValue;
                    }
                    catch (Exception)
                    {

                    }
                    strValue = binaryReader.ReadString();
                    // The reset call runs before exactly one palette item is checked below.
                    ResetToolStripMenuItemPalette();
                    // Codes "1" to "8" select named palettes. Anything else, such as "0", "9" or
                    // an empty string, falls to the Excel item, so this step never throws.
                    if (strValue == "1")
                    {
                        ToolStripMenuItemPaletteBright.Checked = true;
                    }
                    else if (strValue == "2")
                    {
                        ToolStripMenuItemPalettePastel.Checked = true;
                    }
                    else if (strValue == "3")
                    {
                        ToolStripMenuItemPaletteBrightPastel.Checked = true;
                    }
                    else if (strValue == "4")
                    {
                        ToolStripMenuItemPaletteFire.Checked = true;
                    }
                    else if (strValue == "5")
                    {
                        ToolStripMenuItemPaletteSeaGreen.Checked = true;
                    }
                    else if (strValue == "6")
                    {
                        ToolStripMenuItemPaletteChocolate.Checked = true;
                    }
                    else if (strValue == "7")
                    {
                        ToolStripMenuItemPaletteBerry.Checked = true;
                    }
                    else if (strValue == "8")
                    {
                        ToolStripMenuItemPaletteSemiTransparent.Checked = true;
                    }
                    else
                    {
                        ToolStripMenuItemPaletteExcel.Checked = true;
                    }
                    // These defaults are overwritten by the first font record. Each of the five
                    // font records is a family name, a size and a style code.
                    float fvalue = 10.0F;
                    short style = 0;
                    FontStyle tempfontstyle = FontStyle.Regular;
                    strValue = binaryReader.ReadString();
                    // Convert.ToSingle parses with the current culture, so a size such as "10.5"
                    // may be read as a different number, or throw, where the decimal separator is
                    // a comma. A FormatException aborts the load.
                    fvalue = Convert.ToSingle(binaryReader.ReadString());
                    style = Convert.ToInt16(binaryReader.ReadString());
                    // Only one style flag is restored. Codes 0 to 4 map to Regular, Bold, Italic,
                    // Underline and Strikeout; any other code, such as 7 or -1, becomes Regular.
                    if (style == 0)
                    {
                        tempfontstyle = FontStyle.Regular;
                    }
                    else if (style == 1)
                    {
                        tempfontstyle = FontStyle.Bold;
                    }
                    else if (style == 2)
                    {
                        tempfontstyle = FontStyle.Italic;
                    }
                    else if (style == 3)
                    {
                        tempfontstyle = FontStyle.Underline;
                    }
                    else if (style == 4)
                    {
                        tempfontstyle = FontStyle.Strikeout;
                    }
                    else
                    {
                        tempfontstyle = FontStyle.Regular;
                    }
                    // The previous title font is disposed before the field is replaced, because a
                    // Font holds a GDI+ handle. A failing Dispose is ignored.
                    if (fontTitle != null)
                    {
                        try
                        {
                            fontTitle.Dispose();
                        }
                        catch (Exception)
                        {

                        }
                    }
                    // The Font constructor throws ArgumentException for a size that is zero,
                    // negative or not finite, which sends control to the outer catch.
                    fontTitle = new Font(strValue, fvalue, tempfontstyle);
                    // Legend font record, decoded the same way as the title font.
                    strValue = binaryReader.ReadString();
                    fvalue = Convert.ToSingle(binaryReader.ReadString());
                    style = Convert.ToInt16(binaryReader.ReadString());
                    if (style == 0)
                    {
                        tempfontstyle = FontStyle.Regular;
                    }
                    else if (style == 1)
                    {
                        tempfontstyle = FontStyle.Bold;
                    }
                    else if (style == 2)
                    {
                        tempfontstyle = FontStyle.Italic;
                    }
                    else if (style == 3)
                    {
                        tempfontstyle = FontStyle.Underline;
                    }
                    else if (style == 4)
                    {
                        tempfontstyle = FontStyle.Strikeout;
                    }
                    else
                    {
                        tempfontstyle = FontStyle.Regular;
                    }
                    if (fontLegend != null)
                    {
                        try
                        {
                            fontLegend.Dispose();
                        }
                        catch (Exception)
                        {

                        }
                    }
                    fontLegend = new Font(strValue, fvalue, tempfontstyle);
                    // Label font record, decoded the same way.
                    strValue = binaryReader.ReadString();
                    fvalue = Convert.ToSingle(binaryReader.ReadString());
                    style = Convert.ToInt16(binaryReader.ReadString());
                    if (style == 0)
                    {
                        tempfontstyle = FontStyle.Regular;
                    }
                    else if (style == 1)
                    {
                        tempfontstyle = FontStyle.Bold;
                    }
                    else if (style == 2)
                    {
                        tempfontstyle = FontStyle.Italic;
                    }
                    else if (style == 3)
                    {
                        tempfontstyle = FontStyle.Underline;
                    }
                    else if (style == 4)
                    {
                        tempfontstyle = FontStyle.Strikeout;
                    }
                    else
                    {
                        tempfontstyle = FontStyle.Regular;
                    }
                    if (fontLabel != null)
                    {
                        try
                        {
                            fontLabel.Dispose();
                        }
                        catch (Exception)
                        {

                        }
                    }
                    fontLabel = new Font(strValue, fvalue, tempfontstyle);
                    // X-axis font record, decoded the same way.
                    strValue = binaryReader.ReadString();
                    fvalue = Convert.ToSingle(binaryReader.ReadString());
                    style = Convert.ToInt16(binaryReader.ReadString());
                    if (style == 0)
                    {
                        tempfontstyle = FontStyle.Regular;
                    }
                    else if (style == 1)
                    {
                        tempfontstyle = FontStyle.Bold;
                    }
                    else if (style == 2)
                    {
                        tempfontstyle = FontStyle.Italic;
                    }
                    else if (style == 3)
                    {
                        tempfontstyle = FontStyle.Underline;
                    }
                    else if (style == 4)
                    {
                        tempfontstyle = FontStyle.Strikeout;
                    }
                    else
                    {
                        tempfontstyle = FontStyle.Regular;
                    }
                    if (fontXAxis != null)
                    {
                        try
                        {
                            fontXAxis.Dispose();
                        }
                        catch (Exception)
                        {

                        }
                    }
                    fontXAxis = new Font(strValue, fvalue, tempfontstyle);
                    // Y-axis font record, the last of the five font records.
                    strValue = binaryReader.ReadString();
                    fvalue = Convert.ToSingle(binaryReader.ReadString());
                    style = Convert.ToInt16(binaryReader.ReadString());
                    if (style == 0)
                    {
                        tempfontstyle = FontStyle.Regular;
                    }
                    else if (style == 1)
                    {
                        tempfontstyle = FontStyle.Bold;
                    }
                    else if (style == 2)
                    {
                        tempfontstyle = FontStyle.Italic;
                    }
                    else if (style == 3)
                    {
                        tempfontstyle = FontStyle.Underline;
                    }
                    else if (style == 4)
                    {
                        tempfontstyle = FontStyle.Strikeout;
                    }
                    else
                    {
                        tempfontstyle = FontStyle.Regular;
                    }
                    if (fontYAxis != null)
                    {
                        try
                        {
                            fontYAxis.Dispose();
                        }
                        catch (Exception)
                        {

                        }
                    }
                    fontYAxis = new Font(strValue, fvalue, tempfontstyle);
                    // Seven color records follow, each made of four integer strings, in the order
                    // title, legend, background, chart, label, X axis and Y axis.
                    short rvalue = 0;
                    short gvalue = 0;
                    short bvalue = 0;
                    short avalue = 0;
                    rvalue = Convert.ToInt16(binaryReader.ReadString());
                    gvalue = Convert.ToInt16(binaryReader.ReadString());
                    bvalue = Convert.ToInt16(binaryReader.ReadString());
                    avalue = Convert.ToInt16(binaryReader.ReadString());
                    // Color.FromArgb with four integers takes alpha first, then red, green and
                    // blue. The first stored number is therefore used as alpha and the fourth as
                    // blue: 255, 0, 128, 64 gives an opaque color with red 0, green 128 and blue
                    // 64. Any number outside 0 to 255 throws ArgumentException and aborts the
                    // load.
                    Color col = Color.FromArgb(rvalue, gvalue, bvalue, avalue);
                    colorTitle = col;
                    // Legend color, with the same channel order as the title color.
                    rvalue = Convert.ToInt16(binaryReader.ReadString());
                    gvalue = Convert.ToInt16(binaryReader.ReadString());
                    bvalue = Convert.ToInt16(binaryReader.ReadString());
                    avalue = Convert.ToInt16(binaryReader.ReadString());
                    Color col2 = Color.FromArgb(rvalue, gvalue, bvalue, avalue);
                    colorLegend = col2;
                    // Background color.
                    rvalue = Convert.ToInt16(binaryReader.ReadString());
                    gvalue = Convert.ToInt16(binaryReader.ReadString());
                    bvalue = Convert.ToInt16(binaryReader.ReadString());
                    avalue = Convert.ToInt16(binaryReader.ReadString());
                    Color col3 = Color.FromArgb(rvalue, gvalue, bvalue, avalue);
                    colorBackground = col3;
                    // Chart color.
                    rvalue = Convert.ToInt16(binaryReader.ReadString());
                    gvalue = Convert.ToInt16(binaryReader.ReadString());
                    bvalue = Convert.ToInt16(binaryReader.ReadString());
                    avalue = Convert.ToInt16(binaryReader.ReadString());
                    Color col4 = Color.FromArgb(rvalue, gvalue, bvalue, avalue);
                    colorChart = col4;
                    // Label color.
                    rvalue = Convert.ToInt16(binaryReader.ReadString());
                    gvalue = Convert.ToInt16(binaryReader.ReadString());
                    bvalue = Convert.ToInt16(binaryReader.ReadString());
                    avalue = Convert.ToInt16(binaryReader.ReadString());
                    Color col5 = Color.FromArgb(rvalue, gvalue, bvalue, avalue);
                    colorLabel = col5;
                    // X-axis color.
                    rvalue = Convert.ToInt16(binaryReader.ReadString());
                    gvalue = Convert.ToInt16(binaryReader.ReadString());
                    bvalue = Convert.ToInt16(binaryReader.ReadString());
                    avalue = Convert.ToInt16(binaryReader.ReadString());
                    Color col6 = Color.FromArgb(rvalue, gvalue, bvalue, avalue);
                    colorXAxis = col6;
                    // Y-axis color, the last color record.
                    rvalue = Convert.ToInt16(binaryReader.ReadString());
                    gvalue = Convert.ToInt16(binaryReader.ReadString());
                    bvalue = Convert.ToInt16(binaryReader.ReadString());
                    avalue = Convert.ToInt16(binaryReader.ReadString());
                    Color col7 = Color.FromArgb(rvalue, gvalue, bvalue, avalue);
                    colorYAxis = col7;
                    strValue = "";
                    // The border width is the final field and gets the same Int16 check as the
                    // earlier text boxes.
                    strValue = binaryReader.ReadString();
                    try
                    {
                        Convert.ToInt16(strValue);
                        toolStripTextBoxBorderWidth.Text = strValue;
                    }
                    catch (Exception)
                    {

                    }
                    // Reaching this point means every field was read; anything stored after the
                    // border width is ignored.
                    fileStream.Close();
                    return true;
                }
                catch (Exception e)
                {
                    // Any read, conversion or font error lands here, and values applied before the
                    // failure remain in effect.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {

                    }
                    // With messages off, the error is swallowed and the loop reads the whole file
                    // again from the start, up to maxLoadAttempts times.
                    if (showErrorMessage == true)
                    {
                        // A missing file gets its own message; every other exception shows its
                        // Message text after the localized prefix.
                        if (e is System.IO.FileNotFoundException)
                        {
                            string tempStr = "";
                            if (selectedLanguage == "en")
                            {
                                tempStr = "Could not find the file.";
                            }
                            else if (selectedLanguage == "no")
                            {
                                tempStr = "Kunne ikke finne filen.";
                            }
                            else if (selectedLanguage == "de")
                            {
                                tempStr = "Kunne ikke finde filen.";
                            }
                            else if (selectedLanguage == "fi")
                            {
                                tempStr = "Tiedostoa ei löytynyt.";
                            }
                            else
                            {
                                tempStr = "Kunde inte hitta filen.";
                            }
                            MessageBox.Show(tempStr, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                        else
                        {
                            string tempStr = "";
                            if (selectedLanguage == "en")
                            {
                                tempStr = "Could not open the file :\r\n\r\n" + e.Message;
                            }
                            else if (selectedLanguage == "no")
                            {
                                tempStr = "Kunne ikke åpne filen:\r\n\r\n" + e.Message;
                            }
                            else if (selectedLanguage == "de")
                            {
                                tempStr = "Kunne ikke åbne filen:\r\n\r\n" + e.Message;
                            }
                            else if (selectedLanguage == "fi")
                            {
                                tempStr = "Tiedostoa ei voitu avata:\r\n\r\n" + e.Message;
                            }
                            else
                            {
                                tempStr = "Kunde inte öppna filen:\r\n\r\n" + e.Message;
                            }
                            MessageBox.Show(tempStr, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                }
                finally
                {
                    // Runs after every return and after a swallowed error, so the stream is closed
                    // before the next attempt opens the file again.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {

                    }
                }
                // Reached only in silent mode after a failure.
                attempts = (short)(attempts + Convert.ToInt16(1));
            }
            // Every silent attempt failed, or the loop never ran.
            return false;
        }
        /// <summary>
        /// Used for a file the user picked, so failures are reported in a message box.
        /// </summary>
        private bool LoadStatisticsTableViewForm(string fileName)
        {
            return LoadStatisticsTableViewForm(fileName, true);
        }
        /// <summary>
        /// Loads StatProfile.eep from binDirectory without any messages. binDirectory is joined by
        /// plain concatenation, so it must already end with a path separator. The result tells the
        /// caller whether the stored profile was applied.
        /// </summary>
        public bool LoadStatisticsTableViewForm()
        {
            return LoadStatisticsTableViewForm(binDirectory + "StatProfile.eep", false);
        }
        /// <summary>
        /// Opens the font dialog preloaded with the X-axis font and color and stores both only on
        /// OK. The charts are redrawn even after Cancel.
        /// </summary>
        private void ToolStripMenuItemFontXAxis_Click(object sender, EventArgs e)
        {
            fontDialog.Font = fontXAxis;
            fontDialog.Color = colorXAxis;
            if (fontDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                fontXAxis = fontDialog.Font;
                colorXAxis = fontDialog.Color;
            }
            UpdateCharts();
        }
        /// <summary>
        /// Same as the X-axis handler, for the Y-axis font and color.
        /// </summary>
        private void ToolStripMenuItemFontYAxis_Click(object sender, EventArgs e)
        {
            fontDialog.Font = fontYAxis;
            fontDialog.Color = colorYAxis;
            if (fontDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                fontYAxis = fontDialog.Font;
                colorYAxis = fontDialog.Color;
            }
            UpdateCharts();
        }
        /// <summary>
        /// Changes only the X-axis color; the X-axis font stays as it is.
        /// </summary>
        private void ToolStripMenuItemColorXAxis_Click(object sender, EventArgs e)
        {
            colorDialog.Color = colorXAxis;
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                colorXAxis = colorDialog.Color;
            }
            UpdateCharts();
        }
        /// <summary>
        /// Changes only the Y-axis color and redraws the charts whatever the dialog result.
        /// </summary>
        private void ToolStripMenuItemColorYAxis_Click(object sender, EventArgs e)
        {
            colorDialog.Color = colorYAxis;
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                colorYAxis = colorDialog.Color;
            }
            UpdateCharts();
        }
        /// <summary>
        /// Writes the current settings through the parameterless save and reports the result in the
        /// selected language. The success message uses GetMessageTitle for its caption and the
        /// failure message uses strStandard_ErrorMessage.
        /// </summary>
        private void toolStripMenuItemSaveStandardProfile_Click(object sender, EventArgs e)
        {
            if (SaveStatisticsTableViewForm() == true)
            {
                string tempStr = "";
                if (selectedLanguage == "en")
                {
                    tempStr = "Current settings have been saved as the default profile.";
                }
                else if (selectedLanguage == "no")
                {
                    tempStr = "Nåværende innstillinger er lagret som standardprofil.";
                }
                else if (selectedLanguage == "de")
                {
                    tempStr = "Nuværende indstillinger er blevet gemt som standardprofil.";
                }
                else if (selectedLanguage == "fi")
                {
                    tempStr = "Nykyiset asetukset on tallennettu oletusprofiiliksi.";
                }
                else
                {
                    tempStr = "Nuvarande inställningar har sparats som standardprofil.";
                }
                MessageBox.Show(tempStr, GetMessageTitle(tempStr), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                string tempStr = "";
                if (selectedLanguage == "en")
                {
                    tempStr = "The default profile could not be saved. Make sure you have the right permission.";
                }
                else if (selectedLanguage == "no")
                {
                    tempStr = "Standardprofilen kunne ikke lagres. Pass på at du har riktig tillatelse.";
                }
                else if (selectedLanguage == "de")
                {
                    tempStr = "Standardprofilen kunne ikke gemmes. Sørg for, at du har den rigtige tilladelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    tempStr = "Oletusprofiilia ei voitu tallentaa. Varmista, että sinulla on oikea lupa.";
                }
                else
                {
                    tempStr = "Det gick inte att spara standardprofilen. Kontrollera att du har rätt behörighet.";
                }
                MessageBox.Show(tempStr, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Saves to a file the user picks; only a failed save shows a message.
        /// </summary>
        private void toolStripMenuItemSaveProfile_Click(object sender, EventArgs e)
        {
            // Filter and title follow the selected language, and every branch uses the .eep
            // extension.
            if (selectedLanguage == "en")
            {
                saveFileDialog.Filter = "Profile|*.eep";
                saveFileDialog.Title = "Save profile";
            }
            else if (selectedLanguage == "no")
            {
                saveFileDialog.Filter = "Profil|*.eep";
                saveFileDialog.Title = "Lagre profil";
            }
            else if (selectedLanguage == "de")
            {
                saveFileDialog.Filter = "Profil|*.eep";
                saveFileDialog.Title = "Gem profil";
            }
            else if (selectedLanguage == "fi")
            {
                saveFileDialog.Filter = "Profiili|*.eep";
                saveFileDialog.Title = "Tallenna profiili";
            }
            else
            {
                saveFileDialog.Filter = "Profil|*.eep";
                saveFileDialog.Title = "Spara profil";
            }
            // Cleared so the dialog opens with an empty name rather than the one last used.
            saveFileDialog.FileName = "";
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (!string.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    if (!SaveStatisticsTableViewForm(saveFileDialog.FileName))
                    {
                        string tempStr = "";
                        if (selectedLanguage == "en")
                        {
                            tempStr = "The profile could not be saved. Make sure you have the right permission.";
                        }
                        else if (selectedLanguage == "no")
                        {
                            tempStr = "Profilen kunne ikke lagres. Pass på at du har riktig tillatelse.";
                        }
                        else if (selectedLanguage == "de")
                        {
                            tempStr = "Profilen kunne ikke gemmes. Sørg for, at du har den rigtige tilladelse.";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            tempStr = "Profiilia ei voitu tallentaa. Varmista, että sinulla on oikea lupa.";
                        }
                        else
                        {
                            tempStr = "Det gick inte att spara profilen. Kontrollera att du har rätt behörighet.";
                        }
                        MessageBox.Show(tempStr, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
        /// <summary>
        /// Lets the user pick a profile and applies it with error messages enabled.
        /// </summary>
        private void toolStripMenuItemOpenProfile_Click(object sender, EventArgs e)
        {
            if (selectedLanguage == "en")
            {
                // The filter also offers all files, so a file that is not a profile can be picked;
                // the loader's marker check then rejects it.
                openFileDialog.Filter = "Profile|*.eep|All|*.*";
                openFileDialog.Title = "Open profile";
            }
            else if (selectedLanguage == "no")
            {
                openFileDialog.Filter = "Profil|*.eep|Alle|*.*";
                openFileDialog.Title = "Åpne profil";
            }
            else if (selectedLanguage == "de")
            {
                openFileDialog.Filter = "Profil|*.eep|Alle|*.*";
                openFileDialog.Title = "Åben profil";
            }
            else if (selectedLanguage == "fi")
            {
                openFileDialog.Filter = "Profiili|*.eep|Kaikki|*.*";
                openFileDialog.Title = "Avaa profiili";
            }
            else
            {
                openFileDialog.Filter = "Profil|*.eep|Alla|*.*";
                openFileDialog.Title = "Öppna profil";
            }
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (!string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    LoadStatisticsTableViewForm(openFileDialog.FileName);
                    // UpdateCharts runs whatever the load returns, so after a partial load the
                    // charts show the fields applied before the error.
                    UpdateCharts();
                }
            }
        }
        private void ToolStripMenuItemResetProfile_Click(object sender, EventArgs e)
        {
            // The three steps run in this order, so the chart redraw comes last and sees what the
            // two calls before it set.
            UpdateMenuFromChart();
            AsignStandardColorsAndFonts();
            UpdateCharts();
        }
    }
}
