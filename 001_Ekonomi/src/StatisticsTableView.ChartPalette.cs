/*
 * Configures the look of the statistics chart and the context menu that controls it.
 * AsignStandardColorsAndFonts fills the shared font and color fields. UpdateCharts reads the
 * menu's check marks and text boxes and pushes them, together with those fields, onto every chart
 * area, series, title and legend. Menu click handlers first change check marks or text and then
 * call UpdateCharts or SetPalette, so the menu state is the single source the chart is rebuilt
 * from. UpdateMenuFromChart puts that menu state back to its defaults, and the chart only changes
 * on the next UpdateCharts call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi {
    public partial class StatisticsTableView : Form {
        /// <summary>
        /// Fills the label, title, legend and axis font and color fields that UpdateCharts later
        /// assigns. It must run before UpdateCharts, or those assignments use whatever the fields
        /// held before. Default fonts are read from freshly created chart elements, and the colors
        /// are fixed values except the label color, which takes a new Series' default.
        /// </summary>
        public void AsignStandardColorsAndFonts() {
            Series masterSeries = new Series();
            // A new Font is built from the name, size and style, so the field does not hold the
            // temporary series' own font object, which is disposed at the end of this method.
            fontLabel = new Font(masterSeries.Font.Name, masterSeries.Font.Size, masterSeries.Font.Style);
            colorLabel = masterSeries.LabelForeColor;

            Title masterTitle = new Title();
            fontTitle = new Font(masterTitle.Font.Name, masterTitle.Font.Size, masterTitle.Font.Style);
            colorTitle = Color.Black;
            Chart masterChart = new Chart();
            colorBackground = Color.White;
            ChartArea masterChartArea = new ChartArea();
            colorChart = Color.White;

            Legend masterLegend = new Legend();
            fontLegend = new Font(masterLegend.Font.Name, masterLegend.Font.Size, masterLegend.Font.Style);
            colorLegend = Color.Black;

            fontXAxis = new Font(
                masterChartArea.AxisX.LabelStyle.Font.Name,
                masterChartArea.AxisX.LabelStyle.Font.Size,
                masterChartArea.AxisX.LabelStyle.Font.Style
            );
            colorXAxis = Color.Black;

            fontYAxis = new Font(
                masterChartArea.AxisX.LabelStyle.Font.Name,
                masterChartArea.AxisX.LabelStyle.Font.Size,
                masterChartArea.AxisX.LabelStyle.Font.Style
            );
            colorYAxis = Color.Black;

            // The temporary elements were only needed to read defaults, so they are disposed once
            // their fonts have been copied.
            if(masterSeries != null) { masterSeries.Dispose(); }
            if(masterChartArea != null) { masterChartArea.Dispose(); }
            if( masterTitle != null) { masterTitle.Dispose(); }
            if (masterChart != null) { masterChart.Dispose(); }
            if (masterChartArea != null) { masterChartArea.Dispose(); }
            if (masterLegend != null) { masterLegend.Dispose(); }
        }
        /// <summary>
        /// Each palette handler follows the same three steps: clear every palette check, check its
        /// own item, then apply it. This keeps exactly one palette item checked, which SetPalette
        /// relies on.
        /// </summary>
        private void ToolStripMenuItemPaletteExcel_Click(object sender, EventArgs e) {
            ResetToolStripMenuItemPalette();

            ToolStripMenuItemPaletteExcel.Checked = true;

            SetPalette();
        }

        private void ToolStripMenuItemPaletteBright_Click(object sender, EventArgs e) {
            ResetToolStripMenuItemPalette();

            ToolStripMenuItemPaletteBright.Checked = true;

            SetPalette();
        }

        private void ToolStripMenuItemPalettePastel_Click(object sender, EventArgs e) {
            ResetToolStripMenuItemPalette();

            ToolStripMenuItemPalettePastel.Checked = true;

            SetPalette();
        }

        private void ToolStripMenuItemPaletteBrightPastel_Click(object sender, EventArgs e) {
            ResetToolStripMenuItemPalette();

            ToolStripMenuItemPaletteBrightPastel.Checked = true;

            SetPalette();
        }

        private void ToolStripMenuItemPaletteFire_Click(object sender, EventArgs e) {
            ResetToolStripMenuItemPalette();

            ToolStripMenuItemPaletteFire.Checked = true;

            SetPalette();
        }

        private void ToolStripMenuItemPaletteSeaGreen_Click(object sender, EventArgs e) {
            ResetToolStripMenuItemPalette();

            ToolStripMenuItemPaletteSeaGreen.Checked = true;

            SetPalette();
        }

        private void ToolStripMenuItemPaletteChocolate_Click(object sender, EventArgs e) {
            ResetToolStripMenuItemPalette();

            ToolStripMenuItemPaletteChocolate.Checked = true;

            SetPalette();
        }

        private void ToolStripMenuItemPaletteBerry_Click(object sender, EventArgs e) {
            ResetToolStripMenuItemPalette();

            ToolStripMenuItemPaletteBerry.Checked = true;

            SetPalette();
        }

        private void ToolStripMenuItemPaletteSemiTransparent_Click(object sender, EventArgs e) {
            ResetToolStripMenuItemPalette();

            ToolStripMenuItemPaletteSemiTransparent.Checked = true;

            SetPalette();
        }
        /// <summary>
        /// Clears all nine palette check marks. Callers check one item afterwards, so the menu
        /// behaves like a radio group.
        /// </summary>
        private void ResetToolStripMenuItemPalette() {
            ToolStripMenuItemPaletteExcel.Checked = false;
            ToolStripMenuItemPaletteBright.Checked = false;
            ToolStripMenuItemPalettePastel.Checked = false;
            ToolStripMenuItemPaletteBrightPastel.Checked = false;
            ToolStripMenuItemPaletteFire.Checked = false;
            ToolStripMenuItemPaletteSeaGreen.Checked = false;
            ToolStripMenuItemPaletteChocolate.Checked = false;
            ToolStripMenuItemPaletteBerry.Checked = false;
            ToolStripMenuItemPaletteSemiTransparent.Checked = false;
        }
        /// <summary>
        /// Applies the first checked palette item in the order listed below. If no item is checked,
        /// the chart's current palette is left unchanged. UpdateCharts also calls this at its end,
        /// so a rebuild keeps the selected palette.
        /// </summary>
        public void SetPalette() {
            bool testBool = true;
            if (ToolStripMenuItemPaletteExcel.Checked == testBool) {
                chart.Palette = ChartColorPalette.Excel;
            } else if (ToolStripMenuItemPaletteBright.Checked == testBool) {
                chart.Palette = ChartColorPalette.Bright;
            } else if (ToolStripMenuItemPalettePastel.Checked == testBool) {
                chart.Palette = ChartColorPalette.Pastel;
            } else if (ToolStripMenuItemPaletteBrightPastel.Checked == testBool) {
                chart.Palette = ChartColorPalette.BrightPastel;
            } else if (ToolStripMenuItemPaletteFire.Checked == testBool) {
                chart.Palette = ChartColorPalette.Fire;
            } else if (ToolStripMenuItemPaletteSeaGreen.Checked == testBool) {
                chart.Palette = ChartColorPalette.SeaGreen;
            } else if (ToolStripMenuItemPaletteChocolate.Checked == testBool) {
                chart.Palette = ChartColorPalette.Chocolate;
            } else if (ToolStripMenuItemPaletteBerry.Checked == testBool) {
                chart.Palette = ChartColorPalette.Berry;
            } else if (ToolStripMenuItemPaletteSemiTransparent.Checked == testBool) {
                chart.Palette = ChartColorPalette.SemiTransparent;
            }
        }
        /// <summary>
        /// A right click opens the context menu at the cursor. e.Location is relative to the chart,
        /// so it is converted to screen coordinates, which ContextMenuStrip.Show(Point) expects.
        /// </summary>
        private void chart_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Right) {
                Point mousePoint = chart.PointToScreen(e.Location);
                contextMenuStrip.Show(mousePoint);
            }
        }
        private void toolStripTextBoxTitle_Leave(object sender, EventArgs e) {
        }
        /// <summary>
        /// Toggles the 3D check mark and sets Enable3D on every chart area to match. UpdateCharts
        /// then applies the remaining 3D settings, such as inclination and rotation, when 3D is on.
        /// </summary>
        private void ToolStripMenuItem3D_Click(object sender, EventArgs e) {
            if (!ToolStripMenuItem3D.Checked) {
                ToolStripMenuItem3D.Checked = true;
                for (int noOfChartArea = 0; noOfChartArea < chart.ChartAreas.Count; noOfChartArea++) {
                    chart.ChartAreas[noOfChartArea].Area3DStyle.Enable3D = true;
                }
            } else {
                ToolStripMenuItem3D.Checked = false;
                for (int noOfChartArea = 0; noOfChartArea < chart.ChartAreas.Count; noOfChartArea++) {
                    chart.ChartAreas[noOfChartArea].Area3DStyle.Enable3D = false;
                }
            }
            UpdateCharts();
        }
        private void toolStripTextBoxInclination_Leave(object sender, EventArgs e) {
        }
        /// <summary>
        /// Runs when the context menu opens or closes, so values typed into its text boxes reach
        /// the chart without a separate apply button.
        /// </summary>
        private void contextMenuStrip_VisibleChanged(object sender, EventArgs e) {
            UpdateCharts();
            SetPalette();
        }
        /// <summary>
        /// Resets the menu to its default settings (BrightPastel, 3D off, inclination 30, rotation
        /// 30, point depths 100, wall width 7, border width 4, and so on) without reading anything
        /// from the chart. The chart keeps its old look until UpdateCharts is called.
        /// </summary>
        public void UpdateMenuFromChart() {
            ResetToolStripMenuItemPalette();
            ToolStripMenuItemPaletteBrightPastel.Checked = true;
            ToolStripMenuItem3D.Checked = false;
            toolStripTextBoxInclination.Text = "30";
            ToolStripMenuItemClustered.Checked = false;
            ToolStripMenuItemIsRightAngleAxes.Checked = true;
            ToolStripMenuItemLightStyleNone.Checked = false;
            ToolStripMenuItemLightStyleSimplistic.Checked = true;
            ToolStripMenuItemLightStyleRealistic.Checked = false;
            toolStripTextBoxPerspective.Text = "0";
            toolStripTextBoxPointDepth.Text = "100";
            toolStripTextBoxPointGapDepth.Text = "100";
            toolStripTextBoxRotation.Text = "30";
            toolStripTextBoxWallWidth.Text = "7";
            toolStripMenuItemHideAxisLabel.Checked = false;
            toolStripTextBoxAngleXAxis.Text = "0";
            toolStripTextBoxBorderWidth.Text = "4";
        }
        /// <summary>
        /// Rebuilds the chart's appearance from the menu state and the shared font and color
        /// fields. First it rewrites each text box with its cleaned value. Then it applies the 3D
        /// settings, per-area axis styling and visibility, series border width and labels, titles,
        /// legends and colors, and finally the palette.
        /// </summary>
        public void UpdateCharts() {
            bool testBool = true;
            //Remove letters and ckeck max
            toolStripTextBoxInclination.Text = GetIntFromString(toolStripTextBoxInclination.Text, false, 90);
            toolStripTextBoxPerspective.Text = GetIntFromString(toolStripTextBoxPerspective.Text, false, 100);
            toolStripTextBoxPointDepth.Text = GetIntFromString(toolStripTextBoxPointDepth.Text, false, 1000);
            toolStripTextBoxPointGapDepth.Text = GetIntFromString(toolStripTextBoxPointGapDepth.Text, false, 1000);
            toolStripTextBoxRotation.Text = GetIntFromString(toolStripTextBoxRotation.Text, false, 180);
            toolStripTextBoxWallWidth.Text = GetIntFromString(toolStripTextBoxWallWidth.Text, false, 30);
            toolStripTextBoxAngleXAxis.Text = GetIntFromString(toolStripTextBoxAngleXAxis.Text, false, 90);
            toolStripTextBoxBorderWidth.Text = GetIntFromString(toolStripTextBoxBorderWidth.Text, false, 50);

            // Update Chart & Axis
            if (!ToolStripMenuItem3D.Checked) {
                for (short noOfChartArea = 0; noOfChartArea < chart.ChartAreas.Count; noOfChartArea++) {
                    chart.ChartAreas[noOfChartArea].Area3DStyle.Enable3D = false;
                }
            } else {
                for (short noOfChartArea = 0; noOfChartArea < chart.ChartAreas.Count; noOfChartArea++) {
                    //Uppdate chartarea
                    chart.ChartAreas[noOfChartArea].Area3DStyle.Enable3D = true;
                    // Each 3D property sits in its own try block. If converting the text or
                    // setting the property throws, that property keeps its previous value and the
                    // remaining properties are still applied.
                    try {
                        chart.ChartAreas[noOfChartArea].Area3DStyle.Inclination = Convert.ToInt16(toolStripTextBoxInclination.Text);
                    } catch (Exception) {
                        ;
                    }
                    chart.ChartAreas[noOfChartArea].Area3DStyle.IsClustered = ToolStripMenuItemClustered.Checked;
                    chart.ChartAreas[noOfChartArea].Area3DStyle.IsRightAngleAxes = ToolStripMenuItemIsRightAngleAxes.Checked;
                    // The first checked light style wins, in the order None, Simplistic,
                    // Realistic. If none is checked, the area's current light style stays.
                    if (ToolStripMenuItemLightStyleNone.Checked == testBool) {
                        chart.ChartAreas[noOfChartArea].Area3DStyle.LightStyle = LightStyle.None;
                    } else if (ToolStripMenuItemLightStyleSimplistic.Checked == testBool) {
                        chart.ChartAreas[noOfChartArea].Area3DStyle.LightStyle = LightStyle.Simplistic;
                    } else if (ToolStripMenuItemLightStyleRealistic.Checked == testBool) {
                        chart.ChartAreas[noOfChartArea].Area3DStyle.LightStyle = LightStyle.Realistic;
                    }
                    try {
                        chart.ChartAreas[noOfChartArea].Area3DStyle.Perspective = Convert.ToInt16(toolStripTextBoxPerspective.Text);
                    } catch (Exception) {
                        ;
                    }
                    try {
                        chart.ChartAreas[noOfChartArea].Area3DStyle.PointDepth = Convert.ToInt16(toolStripTextBoxPointDepth.Text);
                    } catch (Exception) {
                        ;
                    }
                    try {
                        chart.ChartAreas[noOfChartArea].Area3DStyle.PointGapDepth = Convert.ToInt16(toolStripTextBoxPointGapDepth.Text);
                    } catch (Exception) {
                        ;
                    }
                    try {
                        chart.ChartAreas[noOfChartArea].Area3DStyle.Rotation = Convert.ToInt16(toolStripTextBoxRotation.Text);
                    } catch (Exception) {
                        ;
                    }
                    try {
                        chart.ChartAreas[noOfChartArea].Area3DStyle.WallWidth = Convert.ToInt16(toolStripTextBoxWallWidth.Text);
                    } catch (Exception) {
                        ;
                    }
                }
            }
            // Axis styling is applied to every area whether or not 3D is on. The primary and
            // secondary axes get the same fonts and colors, and an X interval of 1 asks for a
            // label at every category.
            for (short noOfChartArea = 0; noOfChartArea < chart.ChartAreas.Count; noOfChartArea++) {
                chart.ChartAreas[noOfChartArea].AxisX.Interval = 1;
                chart.ChartAreas[noOfChartArea].AxisX.LabelStyle.Font = fontXAxis;
                chart.ChartAreas[noOfChartArea].AxisX.LabelStyle.ForeColor = colorXAxis;
                // Unlike the 3D values, this conversion is not wrapped in try, so an exception
                // here stops the rest of UpdateCharts.
                chart.ChartAreas[noOfChartArea].AxisX.LabelStyle.Angle = Convert.ToInt32(toolStripTextBoxAngleXAxis.Text);
                chart.ChartAreas[noOfChartArea].AxisX2.LabelStyle.Font = fontXAxis;
                chart.ChartAreas[noOfChartArea].AxisX2.LabelStyle.ForeColor = colorXAxis;
                chart.ChartAreas[noOfChartArea].AxisX2.LabelStyle.Angle = Convert.ToInt32(toolStripTextBoxAngleXAxis.Text);
                chart.ChartAreas[noOfChartArea].AxisY.LabelStyle.Font = fontYAxis;
                chart.ChartAreas[noOfChartArea].AxisY.LabelStyle.ForeColor = colorYAxis;
                chart.ChartAreas[noOfChartArea].AxisY2.LabelStyle.Font = fontYAxis;
                chart.ChartAreas[noOfChartArea].AxisY2.LabelStyle.ForeColor = colorYAxis;
                // An area is shown only if at least one series names it in its ChartArea property.
                // For example, with areas "A" and "B" and all series assigned to "A", area "B" is
                // hidden.
                bool chartAreaVisible = false;
                for (short noOfSeries = 0; noOfSeries < chart.Series.Count; noOfSeries++) {
                    if (chart.Series[noOfSeries].ChartArea == chart.ChartAreas[noOfChartArea].Name) {
                        chartAreaVisible = true;
                        break;
                    }
                }
                chart.ChartAreas[noOfChartArea].Visible = chartAreaVisible;
            }
            for (short noOfSeries = 0; noOfSeries < chart.Series.Count; noOfSeries++) {
                // Every series gets the same border width from the text box, converted without a
                // try block.
                chart.Series[noOfSeries].BorderWidth = Convert.ToInt32(toolStripTextBoxBorderWidth.Text);
            }

            // Indexes Titles[0], so the chart must hold at least one title. An empty or
            // whitespace-only text hides that title rather than showing a blank one.
            chart.Titles[0].Text = toolStripTextBoxTitle.Text;
            if (toolStripTextBoxTitle.Text.Trim() == "") {
                chart.Titles[0].Visible = false;
            } else {
                chart.Titles[0].Visible = true;
            }

            if (toolStripMenuItemIsValueShownAsLabel.Checked == testBool) {
                for (short noOfSeries = 0; noOfSeries < chart.Series.Count; noOfSeries++) {
                    chart.Series[noOfSeries].IsValueShownAsLabel = true;
                }
            } else {
                for (short noOfSeries = 0; noOfSeries < chart.Series.Count; noOfSeries++) {
                    chart.Series[noOfSeries].IsValueShownAsLabel = false;
                }
            }
            chart.BackColor = colorBackground;
            // All titles share one Font instance from fontTitle, and the same holds below for
            // legends and series labels.
            for (short noOfTitle = 0; noOfTitle < chart.Titles.Count; noOfTitle++) {
                chart.Titles[noOfTitle].Font = fontTitle;
                chart.Titles[noOfTitle].ForeColor = colorTitle;
            }
            for (short noOfChartArea = 0; noOfChartArea < chart.ChartAreas.Count; noOfChartArea++) {
                chart.ChartAreas[noOfChartArea].BackColor = colorChart;
            }
            for (short noOfLegend = 0; noOfLegend < chart.Legends.Count; noOfLegend++) {
                chart.Legends[noOfLegend].Font = fontLegend;
                chart.Legends[noOfLegend].ForeColor = colorLegend;
                // Legends take the chart's background color, so they do not stand out as separate
                // boxes.
                chart.Legends[noOfLegend].BackColor = colorBackground;
            }
            for (short noOfSeries = 0; noOfSeries < chart.Series.Count; noOfSeries++) {
                chart.Series[noOfSeries].LabelForeColor = colorLabel;
                chart.Series[noOfSeries].Font = fontLabel;
            }

            // The hide loop stops one short of the count, so the last chart area keeps its X-axis
            // labels. With three areas, areas 0 and 1 are hidden and area 2 stays labelled. With a
            // single area, nothing is hidden.
            if (toolStripMenuItemHideAxisLabel.Checked == testBool) {
                for (short noOfChart = 0; noOfChart < chart.ChartAreas.Count - 1; noOfChart++) {
                    chart.ChartAreas[noOfChart].AxisX.LabelStyle.Enabled = false;
                }
            } else {
                for (short noOfChart = 0; noOfChart < chart.ChartAreas.Count; noOfChart++) {
                    chart.ChartAreas[noOfChart].AxisX.LabelStyle.Enabled = true;
                }
            }

            // The palette is applied last, after all other series styling.
            SetPalette();
        }
        private void StatisticsTableView_VisibleChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Flips the clustered check mark by hand and rebuilds the chart. The new value only has an
        /// effect while 3D is on, because UpdateCharts sets IsClustered only in that branch.
        /// </summary>
        private void ToolStripMenuItemClustered_Click(object sender, EventArgs e) {
            bool testBool = true;
            if (ToolStripMenuItemClustered.Checked == testBool) {
                ToolStripMenuItemClustered.Checked = false;
            } else {
                ToolStripMenuItemClustered.Checked = true;
            }
            UpdateCharts();
        }

        /// <summary>
        /// Flips the right-angle-axes check mark and rebuilds. Like clustering, it takes effect
        /// only when 3D is enabled.
        /// </summary>
        private void ToolStripMenuItemIsRightAngleAxes_Click(object sender, EventArgs e) {
            bool testBool = true;
            if (ToolStripMenuItemIsRightAngleAxes.Checked == testBool) {
                ToolStripMenuItemIsRightAngleAxes.Checked = false;
            } else {
                ToolStripMenuItemIsRightAngleAxes.Checked = true;
            }
            UpdateCharts();
        }

        /// <summary>
        /// The three light style handlers check their own item and clear the other two, so
        /// UpdateCharts always finds exactly one checked.
        /// </summary>
        private void ToolStripMenuItemLightStyleNone_Click(object sender, EventArgs e) {
            ToolStripMenuItemLightStyleNone.Checked = true;
            ToolStripMenuItemLightStyleSimplistic.Checked = false;
            ToolStripMenuItemLightStyleRealistic.Checked = false;
            UpdateCharts();
        }

        private void ToolStripMenuItemLightStyleSimplistic_Click(object sender, EventArgs e) {
            ToolStripMenuItemLightStyleNone.Checked = false;
            ToolStripMenuItemLightStyleSimplistic.Checked = true;
            ToolStripMenuItemLightStyleRealistic.Checked = false;
            UpdateCharts();
        }

        private void ToolStripMenuItemLightStyleRealistic_Click(object sender, EventArgs e) {
            ToolStripMenuItemLightStyleNone.Checked = false;
            ToolStripMenuItemLightStyleSimplistic.Checked = false;
            ToolStripMenuItemLightStyleRealistic.Checked = true;
            UpdateCharts();
        }
        /// <summary>
        /// Asks for a file name and saves the chart as an image. The format comes from the chosen
        /// filter entry, not from the file extension.
        /// </summary>
        private void ToolStripMenuItemSaveImage_Click(object sender, EventArgs e) {
            saveFileDialog.Filter = "Bitmap|*.bmp|EMF|*.emf|EMF-dual|*.emf|EMF+|*.emf|Gig|*.gif|Jpeg|*.jpg|Png|*.png|Tiff|*.tif";
            // The dialog title depends on selectedLanguage. Any value not matched here falls
            // through to the last title.
            if(selectedLanguage == "en") {
                saveFileDialog.Title = "Save image file";
            } else if (selectedLanguage == "no") {
                saveFileDialog.Title = "Lagre bildefil";
            } else if (selectedLanguage == "de") {
                saveFileDialog.Title = "Gem billedfil";
            } else if (selectedLanguage == "fi") {
                saveFileDialog.Title = "Tallenna kuvatiedosto";
            } else {
                saveFileDialog.Title = "Spara bildfil";
            }
            // Clearing the name keeps the dialog from suggesting the previous save's file.
            saveFileDialog.FileName = "";
            if (saveFileDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(saveFileDialog.FileName)) {
                ChartImageFormat imageFormatType;
                // FilterIndex is 1-based and follows the order of the description and pattern
                // pairs in Filter. The three EMF entries share the *.emf pattern and differ only
                // by index; for example, index 3 gives EmfDual. Any index outside 1 to 8 returns
                // without saving.
                if (saveFileDialog.FilterIndex == 1) {
                    imageFormatType = ChartImageFormat.Bmp;
                } else if (saveFileDialog.FilterIndex == 2) {
                    imageFormatType = ChartImageFormat.Emf;
                } else if (saveFileDialog.FilterIndex == 3) {
                    imageFormatType = ChartImageFormat.EmfDual;
                } else if (saveFileDialog.FilterIndex == 4) {
                    imageFormatType = ChartImageFormat.EmfPlus;
                } else if (saveFileDialog.FilterIndex == 5) {
                    imageFormatType = ChartImageFormat.Gif;
                } else if (saveFileDialog.FilterIndex == 6) {
                    imageFormatType = ChartImageFormat.Jpeg;
                } else if (saveFileDialog.FilterIndex == 7) {
                    imageFormatType = ChartImageFormat.Png;
                } else if (saveFileDialog.FilterIndex == 8) {
                    imageFormatType = ChartImageFormat.Tiff;
                } else {
                    return;
                }
                chart.SaveImage(saveFileDialog.FileName, imageFormatType);
            }
        }

        /// <summary>
        /// Hands the export over to ExportDataToFile. No chart settings are changed here.
        /// </summary>
        private void ToolStripMenuItemExport_Click(object sender, EventArgs e) {
            ExportDataToFile();
        }
    }
}
