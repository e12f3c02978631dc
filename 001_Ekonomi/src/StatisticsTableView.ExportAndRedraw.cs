/*
 * Exports the grid to a delimited text file, rebuilds the chart from the grid rows, and saves the
 * chart's appearance settings to a binary profile file. The font and color menu handlers share one
 * fontDialog and one colorDialog, store the result in form fields, and then call UpdateCharts.
 * RedrawChart reads each grid row as area number (column 0), chart type name (1), axis (2), series
 * name (3) and data values (4 onward). It checks that the names are distinct, aligns chart types,
 * creates the chart areas and then adds one series per row. SaveStatisticsTableViewForm writes its
 * values as strings in a fixed order, and that order is the file layout. Every user message is
 * chosen from selectedLanguage, and the final else branch serves any code not listed.
 */
namespace Ekonomi
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    public partial class StatisticsTableView : Form
    {
        /// <summary>
        /// Returns true only after the whole file has been written and closed. It returns false
        /// when the dialog is not confirmed, when the file name is empty, when the user picks
        /// Cancel after a write error, or when every attempt has failed. Grid columns 0 and 1 are
        /// never exported: both the header loop and the row loops start at column 2.
        /// </summary>
        private bool ExportDataToFile()
        {
            string filter = "";
            string title = "";

            // Only the filter captions and the dialog title change with the language. The five
            // filter entries keep the same order in every branch, because the delimiter is later
            // chosen by entry position.
            if (selectedLanguage == "en")
            {
                filter = "SKV|*.skv|TSV|*.tsv|CSV comma-separated|*.csv|CSV semicolon-separated|*.csv|Text file|*.txt";
                title = "Export to file";
            }
            else if (selectedLanguage == "no")
            {
                filter = "SKV|*.skv|TSV|*.tsv|CSV kommaseparert|*.csv|CSV semikolonseparert|*.csv|Text file|*.txt";
                title = "Eksporter til fil";
            }
            else if (selectedLanguage == "de")
            {
                filter = "SKV|*.skv|TSV|*.tsv|CSV komma separeret|*.csv|CSV semikolonsepareret|*.csv|Text file|*.txt";
                title = "Eksporter til fil";
            }
            else if (selectedLanguage == "fi")
            {
                filter = "SKV|*.skv|TSV|*.tsv|CSV pilkulla erotettu|*.csv|CSV puolipisteillä erotetut|*.csv|Text file|*.txt";
                title = "Vie tiedostoon";
            }
            else
            {
                filter = "SKV|*.skv|TSV|*.tsv|CSV kolonavgränsad|*.csv|CSV semikolonavgränsad|*.csv|Textfil|*.txt";
                title = "Exportera till fil";
            }

            saveFileDialog.Filter = filter;
            saveFileDialog.Title = title;
            // Clearing the name means the dialog never suggests the name used in the previous
            // export.
            saveFileDialog.FileName = "";

            String strLine;
            String strDel;
            String strMessage;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // A confirmed dialog with an empty name is treated the same as a cancel.
                if (string.IsNullOrEmpty(saveFileDialog.FileName) == true) { return false; }

                // FilterIndex is 1-based and counts the filter entries in order: 1 gives ";", 2
                // gives a tab, 3 gives ",", 4 gives ";", and 5 (plain text) gives a tab. Any other
                // index also gives a tab. For example, picking the fourth entry, semicolon CSV,
                // writes fields such as "Jan;Feb".
                if (saveFileDialog.FilterIndex == 1)
                {
                    strDel = ";";
                }
                else if (saveFileDialog.FilterIndex == 2)
                {
                    strDel = "\t";
                }
                else if (saveFileDialog.FilterIndex == 3)
                {
                    strDel = ",";
                }
                else if (saveFileDialog.FilterIndex == 4)
                {
                    strDel = ";";
                }
                else if (saveFileDialog.FilterIndex == 5)
                {
                    strDel = "\t";
                }
                else
                {
                    strDel = "\t";
                }

                StreamWriter objStreamWriter = null;

                int intAttemps;
                // Allows up to five write attempts. Each failure shows a Retry/Cancel box, and
                // Retry moves on to the next pass. If the fifth attempt fails and the user still
                // picks Retry, the loop ends and the method falls through to return false.
                for (intAttemps = 1; intAttemps <= 5; intAttemps = ((intAttemps + 1)))
                {
                    try
                    {
                        // FileMode.Create truncates an existing file. Text is encoded with the
                        // code page in encodingCodePage, so the characters that can be written
                        // depend on that page.
                        objStreamWriter = new StreamWriter(new FileStream(saveFileDialog.FileName, FileMode.Create), Encoding.GetEncoding(encodingCodePage));

                        strLine = "";
                        Int16 intDatagridViewColumn;
                        // Builds the header line from the HeaderText of columns 2 through the last
                        // column. A delimiter is added before each field once the line already
                        // holds some text.
                        for (intDatagridViewColumn = 2; intDatagridViewColumn <= (dataGridView.Columns.Count - 1); intDatagridViewColumn += 1)
                        {
                            if (strLine != "") { strLine = strLine + strDel; }
                            strLine = strLine + dataGridView.Columns[intDatagridViewColumn].HeaderText;
                        }
                        objStreamWriter.WriteLine(strLine);

                        Int16 intDatagridViewRow;
                        // Writes one line per grid row, using the same columns as the header so
                        // the fields line up under their captions. Each cell is written through
                        // Value.ToString().
                        for (intDatagridViewRow = 0; intDatagridViewRow <= (dataGridView.Rows.Count - 1); intDatagridViewRow += 1)
                        {
                            strLine = "";
                            for (intDatagridViewColumn = 2; intDatagridViewColumn <= (dataGridView.Columns.Count - 1); intDatagridViewColumn += 1)
                            {
                                if (strLine != "") { strLine = strLine + strDel; }
                                strLine = strLine + dataGridView.Rows[intDatagridViewRow].Cells[intDatagridViewColumn].Value.ToString();
                            }
                            objStreamWriter.WriteLine(strLine);
                        }
                        // Closing flushes the written text to disk before true is returned. The
                        // finally block still runs after this.
                        objStreamWriter.Close();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        DialogResult question = DialogResult.None;
                        if (selectedLanguage == "en")
                        {
                            strMessage = "Unable to write to file. Make sure the file is not being used by another application.";
                        }
                        else if (selectedLanguage == "no")
                        {
                            strMessage = "Kan ikke skrive til fil. Pass på at filen ikke brukes av et annet program.";
                        }
                        else if (selectedLanguage == "de")
{
    strMessage = "Kan ikke skrive til fil. Sørg for, at filen ikke bruges af et andet program.";
}
else if (selectedLanguage == "fi")
{
    strMessage = "Tiedostoa ei voi kirjoittaa. Varmista, että toinen sovellus ei käytä tiedostoa.";
}
else
{
    strMessage = "Kan inte skriva till filen. Kontrollera att filen inte används av ett annat program.";
}

question = System.Windows.Forms.DialogResult.None;
// Cancel ends the export with false. Retry leaves the catch block, so the for loop opens the file
// again from the start.
if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Hand) == System.Windows.Forms.DialogResult.Cancel)
{
    return false;
}
                    }
                    finally
                    {
                        // Runs on every exit from the try, including both return statements. Any
                        // exception from this second Close is swallowed so it cannot replace the
                        // method's result. That includes the case where the writer was never
                        // created because the FileStream constructor threw.
                        try
                        {
                            objStreamWriter.Close();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
                // Reached only after all five attempts failed and Retry was chosen each time.
                return false;
            }
            // Reached when the save dialog is closed with anything other than OK.
            return false;
        }

        private void ToolStripMenuItemClose_Click(object sender, System.EventArgs e) // Avsluta
        {
            this.CloseForm();
        }

        /// <summary>
        /// Seeds the dialog from the stored fontTitle and colorTitle when a title font has already
        /// been chosen. Otherwise it uses the first chart title's font and color. When neither
        /// exists, it returns without showing a dialog. UpdateCharts runs even when the dialog is
        /// cancelled.
        /// </summary>
        private void titelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Font myFont;

            myFont = this.fontTitle;
            if (myFont != null)
            {
                fontDialog.Font = myFont;
                fontDialog.Color = this.colorTitle;
            }
            else
            {
                if (!(chart.Titles.Count <= 0))
                {
                    fontDialog.Font = chart.Titles[0].Font;
                    fontDialog.Color = chart.Titles[0].ForeColor;
                }
                else
                {
                    return;
                }
            }
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                fontTitle = fontDialog.Font;
                colorTitle = fontDialog.Color;
            }
            UpdateCharts();
        }

        /// <summary>
        /// Edits both fontLegend and colorLegend. The same colorLegend is also changed by
        /// ToolStripMenuItemColorSerie_Click, so the two menu items always show and set one shared
        /// color.
        /// </summary>
        private void serieToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fontDialog.Font = fontLegend;
            fontDialog.Color = colorLegend;
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                fontLegend = fontDialog.Font;
                colorLegend = fontDialog.Color;
            }
            UpdateCharts();
        }

        /// <summary>
        /// Seeding the dialog with the current value means Cancel leaves colorBackground unchanged.
        /// UpdateCharts is called either way. The other color handlers below follow the same
        /// pattern.
        /// </summary>
        private void ToolStripMenuItemColorBackground_Click(object sender, EventArgs e)
        {
            colorDialog.Color = colorBackground;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                colorBackground = colorDialog.Color;
            }
            UpdateCharts();
        }

        private void ToolStripMenuItemColorChart_Click(object sender, EventArgs e)
        {
            colorDialog.Color = colorChart;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                colorChart = colorDialog.Color;
            }
            UpdateCharts();
        }

        private void ToolStripMenuItemColorTitle_Click(object sender, EventArgs e)
        {
            colorDialog.Color = colorTitle;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                colorTitle = colorDialog.Color;
            }
            UpdateCharts();
        }

        /// <summary>
        /// Writes to colorLegend, the same field the serie font handler sets together with
        /// fontLegend.
        /// </summary>
        private void ToolStripMenuItemColorSerie_Click(object sender, EventArgs e)
        {
            colorDialog.Color = colorLegend;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                colorLegend = colorDialog.Color;
            }
            UpdateCharts();
        }

        /// <summary>
        /// Flips the check mark by hand and then calls UpdateCharts. The menu item's Checked value
        /// is what gets stored by SaveStatisticsTableViewForm.
        /// </summary>
        private void toolStripMenuItemIsValueShownAsLabel_Click(object sender, EventArgs e)
        {
            if (toolStripMenuItemIsValueShownAsLabel.Checked == true)
            {
                toolStripMenuItemIsValueShownAsLabel.Checked = false;
            }
            else
            {
                toolStripMenuItemIsValueShownAsLabel.Checked = true;
            }
            UpdateCharts();
        }

        /// <summary>
        /// Sets fontLabel and colorLabel together. colorLabel can also be changed alone through
        /// ToolStripMenuItemColorValueLabel_Click.
        /// </summary>
        private void ToolStripMenuItemFontValueLabel_Click(object sender, EventArgs e)
        {
            fontDialog.Font = fontLabel;
            fontDialog.Color = colorLabel;
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                fontLabel = fontDialog.Font;
                colorLabel = fontDialog.Color;
            }
            UpdateCharts();
        }

        private void ToolStripMenuItemColorValueLabel_Click(object sender, EventArgs e)
        {
            colorDialog.Color = colorLabel;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                colorLabel = colorDialog.Color;
            }
            UpdateCharts();
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
           
        }

        private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Toggles the check state the same way as the value-label item and then calls
        /// UpdateCharts. This Checked value is also written to the profile file.
        /// </summary>
        private void toolStripMenuItemHideAxisLabel_Click(object sender, EventArgs e)
        {
            if (toolStripMenuItemHideAxisLabel.Checked == true)
            {
                toolStripMenuItemHideAxisLabel.Checked = false;
            }
            else
            {
                toolStripMenuItemHideAxisLabel.Checked = true;
            }
            UpdateCharts();
        }

        /// <summary>
        /// Rebuilds every chart area and series from the grid. It may also rewrite grid cells:
        /// mismatched chart type names are replaced, and data cells get their decimal separator
        /// normalised. If two rows share a name, it shows a message and returns before anything is
        /// cleared, so the previous chart stays on screen.
        /// </summary>
        public void RedrawChart() // Ritar om chart
        {
            // ritar om
            Int16 dataGridViewRow;
            String strMessage;

            // kontrollera att kolumn 3 texten är unik
            for (dataGridViewRow = 0; dataGridViewRow <= (dataGridView.Rows.Count - 1); dataGridViewRow += 1)
            {
                // Compares every pair of rows by their column 3 text and skips a row compared with
                // itself. The first duplicate found stops the whole redraw. This keeps series
                // names distinct, since they are used as Series names below.
                Int16 dataGridViewRow2;
                for (dataGridViewRow2 = 0; dataGridViewRow2 <= (dataGridView.Rows.Count - 1); dataGridViewRow2 += 1)
                {
                    if ((dataGridView.Rows[dataGridViewRow].Cells[3].Value.ToString() == dataGridView.Rows[dataGridViewRow2].Cells[3].Value.ToString() && dataGridViewRow != dataGridViewRow2))
                    {
                        if (selectedLanguage == "en")
                        {
                            strMessage = "The text for two rows can not be identical.";
                        }
                        else if (selectedLanguage == "no")
                        {
                            strMessage = "Teksten for to rader kan ikke være identisk.";
                        }
                        else if (selectedLanguage == "de")
                        {
                            strMessage = "Teksten til to rækker kan ikke være identisk.";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            strMessage = "Kahden rivin teksti ei voi olla identtinen.";
                        }
                        else
                        {
                            strMessage = "Texten för två rader kan inte vara identisk.";
                        }

                        MessageBox.Show(strMessage, GetMessageTitle(strMessage), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                }
            }

            // Done only after validation has passed. With an empty grid the chart is left with no
            // series or areas, and UpdateCharts is not called.
            chart.Series.Clear();
            chart.ChartAreas.Clear();

            if (dataGridView.Rows.Count != 0) // om finns rad
            {
                // dataGridView.Rows[dataGridViewRow].Cells[0] = graftyp chartArea="1" chartArea="2"
                // dataGridView.Rows[dataGridViewRow].Cells[1] = typ myDataGridView
                // dataGridView.Rows[dataGridViewRow].Cells[2] = axel
                // dataGridView.Rows[dataGridViewRow].Cells[3] = benämning
                // dataGridView.Rows[dataGridViewRow].Cells[4] = data
                // dataGridViewRow 0...

                String strFirstChartType;
                // Row 0's chart type name is the reference. intCompatible keeps the default 2 when
                // that name is not found in chartType.
                strFirstChartType = dataGridView.Rows[0].Cells[1].Value.ToString();
                Int16 intCompatible = 2;
                Int16 intChartType;
                for (intChartType = 0; intChartType <= (chartType.Length - 1); intChartType += 1)
                {
                    if (dataGridView.Rows[0].Cells[1].Value.ToString() == chartType[intChartType].Name)
                    {
                        intCompatible = chartType[intChartType].Compatible;
                        break;
                    }
                }

                // Any row whose chart type has a different Compatible group is overwritten in the
                // grid with row 0's type name. For example, if row 0 is in group 1 and row 3 is in
                // group 2, row 3's column 1 becomes row 0's name. Rows whose name is not in
                // chartType are left as they are.
                for (dataGridViewRow = 0; dataGridViewRow <= (dataGridView.Rows.Count - 1); dataGridViewRow += 1)
                {
                    Int16 intChartType2;
                    for (intChartType2 = 0; intChartType2 <= (chartType.Length - 1); intChartType2 += 1)
                    {
                        if (dataGridView.Rows[dataGridViewRow].Cells[1].Value.ToString() == chartType[intChartType2].Name)
                        {
                            if (chartType[intChartType2].Compatible != intCompatible)
                            {
                                dataGridView.Rows[dataGridViewRow].Cells[1].Value = strFirstChartType;
                                break;
                            }
                        }
                    }
                }

            Int16 chartAreaNumber;

                Int16 intLastArea;
                // Finds the highest area number in column 0, with a floor of 1. Column values 1, 3
                // and 2 give intLastArea = 3. Convert.ToInt16 throws if a cell is not a number in
                // the Int16 range.
                intLastArea = 1;
                for (dataGridViewRow = 0; dataGridViewRow <= (dataGridView.Rows.Count - 1); dataGridViewRow += 1)
                {
                    Int16 myInteger;
                    myInteger = Convert.ToInt16(dataGridView.Rows[dataGridViewRow].Cells[0].Value);
                    intLastArea = ((intLastArea) >= (myInteger) ? (intLastArea) : (myInteger));
                }

                Int16 number;
                // Creates exactly intLastArea areas, so area numbers 1 to intLastArea each have
                // one area, even when a number is never used.
                for (number = 0; number <= (intLastArea - 1); number += 1)
                {
                    ChartArea charArea = new ChartArea();
                    chart.ChartAreas.Add(charArea);
                }

                // Every area after the first is aligned to area 0 by name.
                for (chartAreaNumber = 1; chartAreaNumber <= (chart.ChartAreas.Count - 1); chartAreaNumber += 1)
                {
                    chart.ChartAreas[chartAreaNumber].AlignWithChartArea = chart.ChartAreas[0].Name;
                }

                // Série per rad
                for (dataGridViewRow = 0; dataGridViewRow <= (dataGridView.Rows.Count - 1); dataGridViewRow += 1)
                {
                    // One series per row, named after column 3. Its chart type starts as
                    // chartType[1] and is replaced by the matching chartType entry when the name
                    // in column 1 is found.
                    Series serie;
                    serie = new Series(dataGridView.Rows[dataGridViewRow].Cells[3].Value.ToString(), dataGridView.Columns.Count - 4);
                    serie.ChartType = chartType[1].Type;
                    {
                        Int16 intChartType3;
                        for (intChartType3 = 0; intChartType3 <= (chartType.Length - 1); intChartType3 += 1)
                        {
                            if (dataGridView.Rows[dataGridViewRow].Cells[1].Value.ToString() == chartType[intChartType3].Name)
                            {
                                serie.ChartType = chartType[intChartType3].Type;
                                break;
                            }
                        }
                    }

                    // Column 0 holds a 1-based area number, so the value n maps to ChartAreas[n -
                    // 1]. For example, 2 places the series in the second area.
                    serie.ChartArea = chart.ChartAreas[((Convert.ToInt16(dataGridView.Rows[dataGridViewRow].Cells[0].Value)) - 1)].Name;

                    // A row whose axis value is one of dataType[0], [1] or [2] is moved to the
                    // secondary Y axis if another row in the same area has an axis value outside
                    // those three. For example, in area 1, a dataType[0] row next to a row with
                    // some other axis value goes to the secondary axis, and the other row stays on
                    // the primary axis.
                    if ((dataGridView.Rows[dataGridViewRow].Cells[2].Value.ToString() == dataType[0] || dataGridView.Rows[dataGridViewRow].Cells[2].Value.ToString() == dataType[1] || dataGridView.Rows[dataGridViewRow].Cells[2].Value.ToString() == dataType[2]))
                    {
                        Int16 dataGridViewRow2;
                        for (dataGridViewRow2 = 0; dataGridViewRow2 <= (dataGridView.Rows.Count - 1); dataGridViewRow2 += 1)
                        {
                            if ((dataGridViewRow2 != dataGridViewRow && dataGridView.Rows[dataGridViewRow2].Cells[0].Value.ToString() == dataGridView.Rows[dataGridViewRow].Cells[0].Value.ToString() && (dataGridView.Rows[dataGridViewRow2].Cells[2].Value.ToString() != dataType[0] && dataGridView.Rows[dataGridViewRow2].Cells[2].Value.ToString() != dataType[1] && dataGridView.Rows[dataGridViewRow2].Cells[2].Value.ToString() != dataType[2])))
                            {
                                serie.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
                            }
                        }
                    }

                    // Data per kolumn
                    Int16 intDataGridViewColumn;
                    // Each data column from index 4 onward becomes one point. XValue is the column
                    // index, so the first data column sits at X = 4, and the axis label is that
                    // column's header text.
                    for (intDataGridViewColumn = 4; intDataGridViewColumn <= (dataGridView.Columns.Count - 1); intDataGridViewColumn += 1)
                    {
                        DataPoint myDataPoint;
                        myDataPoint = new DataPoint();
                        double[] myYValueArray;
                        myYValueArray = new double[1];
                        try
                        {
                            // Both "," and "." are replaced with strDecimal, and the result is
                            // written back into the cell before parsing. With strDecimal "," the
                            // value 1.5 becomes "1,5". Any value that still fails to convert is
                            // plotted as 0, and the cell keeps its rewritten text.
                            dataGridView.Rows[dataGridViewRow].Cells[intDataGridViewColumn].Value = (dataGridView.Rows[dataGridViewRow].Cells[intDataGridViewColumn].Value.ToString().Replace(",", this.strDecimal));
                            dataGridView.Rows[dataGridViewRow].Cells[intDataGridViewColumn].Value = (dataGridView.Rows[dataGridViewRow].Cells[intDataGridViewColumn].Value.ToString().Replace(".", this.strDecimal));
                            myYValueArray[0] = Convert.ToDouble(dataGridView.Rows[dataGridViewRow].Cells[intDataGridViewColumn].Value);
                        }
                        catch (Exception myF)
                        {
                            myYValueArray[0] = 0;
                        }
                        myDataPoint.YValues = myYValueArray;
                        myDataPoint.XValue = intDataGridViewColumn;
                        myDataPoint.AxisLabel = dataGridView.Columns[intDataGridViewColumn].HeaderText;
                        serie.Points.Add(myDataPoint);
                    }

                    chart.Series.Add(serie);
                }

                // Applies the stored fonts and colors through UpdateCharts and then forces an
                // immediate repaint instead of waiting for the next paint message.
                UpdateCharts();
                chart.Invalidate();
                chart.Refresh();
            }
        }

        /// <summary>
        /// Toggles the button text between strButton_Chart and strButton_DataGridView. Any other
        /// text becomes strButton_Chart. The form is then validated and the chart rebuilt.
        /// </summary>
        private void buttonSwitch_Click(object sender, EventArgs e)
        {
            if (buttonSwitch.Text == strButton_Chart)
            {
                buttonSwitch.Text = strButton_DataGridView;
            }
            else
            {
                buttonSwitch.Text = strButton_Chart;
            }
            this.ValidateForm();
            RedrawChart();
        }

        /// <summary>
        /// Every value is written with BinaryWriter.Write(string), so the file is a sequence of
        /// length-prefixed strings. Booleans, numbers and colors are stored as their ToString text,
        /// and the order of writes is the format a reader has to follow. Up to maxSaveAttempts
        /// tries are made. With showErrorMessage, the first failure shows a message and returns
        /// false; without it, failures are retried silently.
        /// </summary>
        private bool SaveStatisticsTableViewForm(String fileName, bool showErrorMessage)
        {
            // Used only as the right-hand side of the Checked and font-style comparisons.
            const bool D = true;
            BinaryWriter wf = default(BinaryWriter);
            FileStream fs = null;

            String strMessage;
            Int32 intIndex;
            short myInteger;

            for (intIndex = 0; intIndex < maxSaveAttempts; intIndex += 1)
            {
                try
                {
                    fs = new FileStream(fileName, FileMode.Create);
                    wf = new BinaryWriter(fs);

                    // The first string identifies the file. It is followed by the menu check
                    // states, the 3D text box contents, a palette code, five fonts, seven colors
                    // and the border width.
                    wf.Write("StatProfile"); // databasidentitet, dvs databasens tidiga namn = StatProfile

                    // standarddata
                    wf.Write((this.ToolStripMenuItem3D.Checked).ToString());
                    wf.Write((this.toolStripMenuItemIsValueShownAsLabel.Checked).ToString());
                    wf.Write((this.toolStripMenuItemHideAxisLabel.Checked).ToString());
                    wf.Write((this.ToolStripMenuItemClustered.Checked).ToString());
                    wf.Write((this.ToolStripMenuItemLightStyleNone.Checked).ToString());
                    wf.Write((this.ToolStripMenuItemLightStyleSimplistic.Checked).ToString());
                    wf.Write((this.ToolStripMenuItemLightStyleRealistic.Checked).ToString());
                    wf.Write((this.toolStripTextBoxInclination.Text));
                    wf.Write((this.toolStripTextBoxPerspective.Text));
                    wf.Write((this.toolStripTextBoxPointDepth.Text));
                    wf.Write((this.toolStripTextBoxPointGapDepth.Text));
                    wf.Write((this.toolStripTextBoxRotation.Text));
                    wf.Write((this.toolStripTextBoxWallWidth.Text));
                    wf.Write((this.toolStripTextBoxAngleXAxis.Text));
                    // Stores the first checked palette item in this order as a code from "0" to
                    // "8". "0" is also written when no palette item is checked.
                    if (ToolStripMenuItemPaletteExcel.Checked == D) wf.Write("0");
                    else if (ToolStripMenuItemPaletteBright.Checked == D) wf.Write("1");
                    else if (ToolStripMenuItemPalettePastel.Checked == D) wf.Write("2");
                    else if (ToolStripMenuItemPaletteBrightPastel.Checked == D) wf.Write("3");
                    else if (ToolStripMenuItemPaletteFire.Checked == D) wf.Write("4");
                    else if (ToolStripMenuItemPaletteSeaGreen.Checked == D) wf.Write("5");
                    else if (ToolStripMenuItemPaletteChocolate.Checked == D) wf.Write("6");
                    else if (ToolStripMenuItemPaletteBerry.Checked == D) wf.Write("7");
                    else if (ToolStripMenuItemPaletteSemiTransparent.Checked == D) wf.Write("8");
                    else wf.Write("0");

                    wf.Write(fontTitle.Name);
                    wf.Write(fontTitle.Size.ToString());
                    // Only one style is recorded per font. The first true flag in the order bold,
                    // italic, underline, strikeout gives codes 1 to 4, and 0 means regular. A bold
                    // italic font is stored as 1, so its italic flag is lost. The same mapping is
                    // used for the other four fonts.
                    if (fontTitle.Bold == D) myInteger = 1;
                    else if (fontTitle.Italic == D) myInteger = 2;
                    else if (fontTitle.Underline == D) myInteger = 3;
                    else if (fontTitle.Strikeout == D) myInteger = 4;
                    else myInteger = 0;
                    wf.Write(myInteger.ToString());
                    wf.Write(fontLegend.Name);
                    wf.Write(fontLegend.Size.ToString());
                    if (fontLegend.Bold == D) myInteger = 1;
                    else if (fontLegend.Italic == D) myInteger = 2;
                    else if (fontLegend.Underline == D) myInteger = 3;
                    else if (fontLegend.Strikeout == D) myInteger = 4;
                    else myInteger = 0;
                    wf.Write(myInteger.ToString());
                    wf.Write(fontLabel.Name);
                    wf.Write(fontLabel.Size.ToString());
                    if (fontLabel.Bold == D) myInteger = 1;
                    else if (fontLabel.Italic == D) myInteger = 2;
                    else if (fontLabel.Underline == D) myInteger = 3;
                    else if (fontLabel.Strikeout == D) myInteger = 4;
                    else myInteger = 0;
                    wf.Write(myInteger.ToString());
                    wf.Write(fontXAxis.Name);
                    wf.Write(fontXAxis.Size.ToString());
                    if (fontXAxis.Bold == D) myInteger = 1;
                    else if (fontXAxis.Italic == D) myInteger = 2;
                    else if (fontXAxis.Underline == D) myInteger = 3;
                    else if (fontXAxis.Strikeout == D) myInteger = 4;
                    else myInteger = 0;
                    wf.Write(myInteger.ToString());
                    wf.Write(fontYAxis.Name);
                    wf.Write(fontYAxis.Size.ToString());
                    if (fontYAxis.Bold == D) myInteger = 1;
                    else if (fontYAxis.Italic == D) myInteger = 2;
                    else if (fontYAxis.Underline == D) myInteger = 3;
                    else if (fontYAxis.Strikeout == D) myInteger = 4;
                    else myInteger = 0;
                    wf.Write(myInteger.ToString());

                    // Each color is written as four decimal strings, A then R then G then B, each
                    // from 0 to 255. The color order is title, legend, background, chart, label, X
                    // axis and Y axis.
                    myInteger = Convert.ToInt16(colorTitle.A);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorTitle.R);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorTitle.G);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorTitle.B);
                    wf.Write(myInteger.ToString());

                    myInteger = Convert.ToInt16(colorLegend.A);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorLegend.R);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorLegend.G);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorLegend.B);
                    wf.Write(myInteger.ToString());

                    myInteger = Convert.ToInt16(colorBackground.A);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorBackground.R);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorBackground.G);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorBackground.B);
                    wf.Write(myInteger.ToString());

                    myInteger = Convert.ToInt16(colorChart.A);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorChart.R);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorChart.G);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorChart.B);
                    wf.Write(myInteger.ToString());

                    myInteger = Convert.ToInt16(colorLabel.A);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorLabel.R);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorLabel.G);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorLabel.B);
                    wf.Write(myInteger.ToString());

                    myInteger = Convert.ToInt16(colorXAxis.A);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorXAxis.R);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorXAxis.G);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorXAxis.B);
                    wf.Write(myInteger.ToString());

                    myInteger = Convert.ToInt16(colorYAxis.A);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorYAxis.R);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorYAxis.G);
                    wf.Write(myInteger.ToString());
                    myInteger = Convert.ToInt16(colorYAxis.B);
                    wf.Write(myInteger.ToString());

                    wf.Write((this.toolStripTextBoxBorderWidth.Text));

                    // Closing the FileStream flushes everything written through wf before true is
                    // returned.
                    fs.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    // Closes whatever was opened before the failure. An exception from Close,
                    // including when fs was never assigned, is ignored.
                    try { fs.Close(); }
                    catch (Exception ex2) { }
                    if (showErrorMessage == true)
                    {
                        if (selectedLanguage == "en")
                        {
                            strMessage = "Could not save the file :\r\n\r\n" + ex.Message;
                        }
                        else if (selectedLanguage == "no")
                        {
                            strMessage = "Kunne ikke lagre filen:\r\n\r\n" + ex.Message;
                        }
                        else if (selectedLanguage == "de")
                        {
                            strMessage = "Kunne ikke gemme filen:\r\n\r\n" + ex.Message;
                        }
                        else if (selectedLanguage == "fi")
                        {
                            strMessage = "Tiedostoa ei voi tallentaa:\r\n\r\n" + ex.Message;
                        }
                        else
                        {
                            strMessage = "Kunde inte spara filen:\r\n\r\n" + ex.Message;
                        }
                        MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            // Reached only when showErrorMessage is false and every attempt failed.
            try { fs.Close(); }
            catch (Exception ex) { }
            return false;
        }

        /// <summary>
        /// Same save, with a message shown to the user on the first failure.
        /// </summary>
        private bool SaveStatisticsTableViewForm(String fileName)
        {
            return SaveStatisticsTableViewForm(fileName, true);
        }

        private bool SaveStatisticsTableViewForm()
        {
            // Saves silently to StatProfile.eep. binDirectory is joined by plain concatenation, so
            // it must already end with a path separator for the file to land inside that
            // directory.
            return SaveStatisticsTableViewForm(this.binDirectory + "StatProfile.eep", false);
        }
    }
} // End OF namespace Ekonomi
