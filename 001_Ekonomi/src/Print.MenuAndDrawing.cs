/*
 * Handles the template designer's menu commands, tool buttons and property edits, and paints the
 * page canvas and its two rulers. Most handlers change shared form state (template size in pixels,
 * page count, margin rectangle, the printObject array and the undo buffers) and then redraw by
 * calling CreateGraphics on the cached canvas Graphics. Size changes follow a fixed order: set the
 * template size, recompute margins, resize the panels with SetPanel, recreate the cached Graphics
 * with NewGraphics, then redraw. Deletion shifts later objects down one slot and rewrites stored
 * undo indices to match. Printing saves the design to a temporary file, rearranges back-page
 * objects, prints page by page and reloads that file.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Print : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs only when AskToSaveChanges returns true. The design is then emptied, the property
        /// panel and ID lists are refreshed, and the canvas is cleared and redrawn. templateChanged
        /// is reset last so the new blank design starts out unmodified.
        /// </summary>
        private void toolStripMenuItemNew_Click(object sender, EventArgs e)
        {
            if (AskToSaveChanges())
            {
                ClearAll();
                UpdateProperties(true);
                CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                PopulateIDComboBoxes();
                ValidateCurrentFileName();
                templateChanged = false;
            }
        }

        /// <summary>
        /// Resets the editor to a design with no file name, no selection and no undo history.
        /// Zeroing intUndo makes Undo a no-op until Backup records a new step, and disabling Undo
        /// Delete drops the single deleted-object backup.
        /// </summary>
        private void ClearAll()
        {
            templateChanged = false;
            strCurrentFileName = "";
            toolStripMenuItemUndoDelete.Enabled = false;
            SelectedObject.Type = ObjectTypes.None;
            ClearObjects();
            intUndo = 0;
        }

        /// <summary>
        /// Recreates the cached Graphics of the canvas and both ruler panels so later drawing uses
        /// the panels' current sizes. Any exception from disposing the old objects is ignored, so
        /// the new ones are created in every case.
        /// </summary>
        private void NewGraphics()
        {
            try
            {
                if (graphicsPanel != null)
                    graphicsPanel.Dispose();
                if (graphicsPanelWidth != null)
                    graphicsPanelWidth.Dispose();
                if (graphicsPanelHeight != null)
                    graphicsPanelHeight.Dispose();
            }
            catch (Exception)
            {
            }
            graphicsPanel = panelGraphics.CreateGraphics();
            graphicsPanelWidth = panelWidth.CreateGraphics();
            graphicsPanelHeight = panelHeight.CreateGraphics();
        }

        /// <summary>
        /// Sets the canvas scroll area to the template width by all pages stacked vertically, caps
        /// the canvas and ruler panels at that size plus a small scaled border, and fits them to
        /// the form with fixed scaled offsets. Example with scale 1, an 800x1100 px template and 2
        /// pages: scroll minimum 800x2200, canvas maximum 820x2220. Objects too close to the right
        /// or bottom edge are then pulled back inside.
        /// </summary>
        private void SetPanel()
        {
            int panelGraphicsMarginWidth = intTemplateX;
            int panelGraphicsMarginHeight = intNumberPages * intTemplateY;

            Size size = new Size(panelGraphicsMarginWidth, panelGraphicsMarginHeight);

            panelGraphics.AutoScrollMargin = size;

            System.Drawing.Size size2 = new Size(intTemplateX, intNumberPages * intTemplateY);

            panelGraphics.AutoScrollMinSize = size2;

            // The 20-unit border is multiplied by the auto-scale ratio so it grows with the form's
            // scaling.
            panelGraphicsMarginWidth = Convert.ToInt32(autoScaleRatioX * 20)+ intTemplateX;
            panelGraphicsMarginHeight = Convert.ToInt32(autoScaleRatioY * 20)+ intNumberPages * intTemplateY;
            Point point1 = new Point(panelGraphicsMarginWidth, panelGraphicsMarginHeight);
            Size size3 = new Size(point1);
            panelGraphics.MaximumSize = size3;

            // The horizontal ruler is 31 scaled units high and the vertical ruler 31 scaled units
            // wide; each spans the same length as the canvas.
            Point point2 = new Point(Convert.ToInt32(autoScaleRatioX * 20) + intTemplateX, Convert.ToInt32(autoScaleRatioY * 31));
            Size size4 = new Size(point2);

            panelWidth.MaximumSize = size4;

            Point point3 = new Point(Convert.ToInt32(autoScaleRatioX * 31), Convert.ToInt32(autoScaleRatioY * 20) + intNumberPages * intTemplateY);
            Size size5 = new Size(point3);

            panelHeight.MaximumSize = size5;

            // Size here is the form's own size; the canvas takes it minus 341 scaled units across
            // and 144 down, leaving room for the other controls.
            Point point4 = new Point( Size.Width - Convert.ToInt32(autoScaleRatioX * 341),Size.Height - Convert.ToInt32(autoScaleRatioY * 144));

            Size size6 = new Size(point4);

            panelGraphics.Size = size6;
            Point point5 = new Point(Convert.ToInt32(autoScaleRatioX * 31), Size.Height - Convert.ToInt32(autoScaleRatioY * 144));
            Size size7 = new Size(point5);

            panelHeight.Size = size7;

            Point point6 = new Point(Size.Width - Convert.ToInt32(autoScaleRatioX * 341),Convert.ToInt32(autoScaleRatioY * 31));

            Size size8 = new Size(point6);
            panelWidth.Size = size8;

            try
            {
                // Keeps every object at least 10 px inside the right edge and the bottom of the
                // last page. Example: template width 800 and X = 795 gives 805 > 800, so X becomes
                // 790. Any exception, such as a Convert.ToInt16 overflow, stops the loop silently.
                int i = 0;
                PrintObject[] printObjects = printObject;

                for (i = 0; i < printObjects.Length; i++)
                {
                    PrintObject obj = printObjects[i];

                    int xMax = intTemplateX;
                    if (obj.X + 10  > xMax)
                        obj.X = Convert.ToInt16(xMax - 10);
                    PrintObject po = printObject[i];
                    int yMax = intNumberPages * intTemplateY;
                    if (po.Y + 10  > yMax)
                        po.Y = Convert.ToInt16(yMax - 10);
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Picking "custom" does nothing here; the pixel and cm boxes set a custom size instead.
        /// </summary>
        private void comboBoxDocumentSize_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (comboBoxDocumentSize.Text != strStandard_Custom)
            {
                int i = 0;
                // The named size is found by a linear search through documentSize, whose X and Y
                // are in centimetres. If no name matches, the template size stays as it was but
                // the margin, panel and redraw steps still run.
                if (0 < documentSize.Length)
                {
                    do
                    {
                        if ((documentSize[i].Name == comboBoxDocumentSize.Text))
                            break;
                        i++;
                    } while (i < documentSize.Length);
                    if (i < documentSize.Length)
                    {
                        // Example: a 21 x 29.7 cm entry with floatPixelPerCm at 37.8 gives 794 x
                        // 1123 px after rounding.
                        intTemplateX = Convert.ToInt32(documentSize[i].X * floatPixelPerCm);
                        intTemplateY = Convert.ToInt32(documentSize[i].Y * floatPixelPerCm);
                    }
                }
                // SetMargins reads the new template size, and SetPanel must resize the panels
                // before NewGraphics takes fresh Graphics from them.
                SetMargins();
                SetPanel();
                UpdateDocumentProperties();
                NewGraphics();
                CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                panelGraphics.Focus();
            }
        }

        /// <summary>
        /// Acts only when propertyChanged is set. Both boxes must parse as short values; otherwise
        /// the stored size is kept.
        /// </summary>
        private void maskedTextBoxDocumentPixel_Leave(object sender, EventArgs e)
        {
            if (propertyChanged)
            {
                short proposedX, proposedY;
                // Sizes below 100 px on either axis, and a box left empty, are rejected, and the
                // text boxes are reset from the current values.
                if (short.TryParse(maskedTextBoxDocumentPixelWidth.Text, out proposedX) && short.TryParse(maskedTextBoxDocumentPixelHeight.Text, out proposedY) && (proposedX >= 100) && (proposedY >= 100))
                {
                    intTemplateX = proposedX;
                    intTemplateY = proposedY;
                    SetMargins();
                    UpdateDocumentProperties();
                    SetPanel();
                    NewGraphics();
                    CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                }
                else
                {
                    // propertyChanged is cleared before UpdateDocumentProperties rewrites the
                    // boxes from the stored values, so the rejected input is discarded.
                    propertyChanged = false;
                    UpdateDocumentProperties();
                }
            }
        }

        /// <summary>
        /// Converts the centimetre boxes to pixels with floatPixelPerCm. If either box fails to
        /// parse, the boxes are restored from the current size and nothing changes.
        /// </summary>
        private void maskedTextBoxDocumentCm_Leave(object sender, EventArgs e)
        {
            if (propertyChanged)
            {
                float width, height;
                double x;
                try
                {
                    width = Convert.ToSingle(textBoxDocumentCmWidth.Text);
                    height = Convert.ToSingle(textBoxDocumentCmHeight.Text);
                }
                catch (Exception)
                {
                    UpdateDocumentProperties();
                    return;
                }
                x = (double)floatPixelPerCm * width;
                // Each axis is limited to 9999 px, which keeps the later Convert.ToInt16 calls
                // within range. Example: 20 cm at 37.8 px/cm is 756 px and is accepted.
                if (x <= 9999 && (double)floatPixelPerCm * height <= 9999)
                {
                    intTemplateX = Convert.ToInt16((float)x);
                    intTemplateY = Convert.ToInt16(floatPixelPerCm * height);
                    SetMargins();
                    UpdateDocumentProperties();
                    SetPanel();
                    NewGraphics();
                    CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                }
                else
                {
                    UpdateDocumentProperties();
                }
            }
        }

        private void toolStripMenuItemSaveTemplate_Click(object sender, EventArgs e)
        {
            SaveChanges();
            ValidateCurrentFileName();
        }

        /// <summary>
        /// Without a current file name the user is asked where to save; otherwise the current file
        /// is overwritten.
        /// </summary>
        private void SaveChanges()
        {
            if (string.IsNullOrEmpty(strCurrentFileName))
                SaveTemplateDialog();
            else
                SaveTemplate(strCurrentFileName);
        }

        /*
            Delete functions
        */

        private void toolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            // The menu delete removes the selected object without asking for confirmation.
            DeleteObject(SelectedObject.ArrayNumber);
        }

        /// <summary>
        /// With askFirst the user confirms in the selected UI language, and Cancel leaves
        /// everything untouched.
        /// </summary>
        private void DeleteObject(short arrayNumber, bool askFirst)
        {
            string strMessage;
            if (askFirst == true)
            {
                if (selectedLanguage == "en")
                    strMessage = "Do you want to delete this object?";
                else if (selectedLanguage == "no")
                    strMessage = "Vil du slette dette objektet?";
                else if (selectedLanguage == "de")
                    strMessage = "Vil du slette dette objekt?";
                else if (selectedLanguage == "fi")
                    strMessage = "Haluat siis poistaa tämän objektin?";
                else
                    strMessage = "Vill du ta bort objektet?";

                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OKCancel, MessageBoxIcon.Question)== System.Windows.Forms.DialogResult.Cancel)
                    return;
            }
            // The deleted object is kept in backupObject, which holds only one object, so Undo
            // Delete can restore only the latest deletion.
            backupObject.Copy(printObject[arrayNumber]);
            toolStripMenuItemUndoDelete.Enabled = true;

            // Each later object is copied one slot down. Example: deleting index 2 of 5 copies
            // slot 3 into 2 and slot 4 into 3. Deleting the final index skips the loop.
            int i = arrayNumber;
            if (i < printObject.Length - 1)
            {
                int s = i + 1;
                int j;

                do
                {
                    printObject[i].Copy(printObject[s]);
                    // Undo entries that point at the moved slot s are renumbered to i so Undo
                    // still restores into the right slot. In the example, entries 3 and 4 become 2
                    // and 3.
                    for (j = 0; (j < undoArrayNumber.Length); j++)
                    {
                        short[] s2 = undoArrayNumber;
                        int x = j;
                        if (s2[x] == s)
                        {
                            s2[x] = Convert.ToInt16(i);
                        }
                    }
                    i = i + 1;
                    s = s + 1;
                }
                while (i < printObject.Length - 1);
            }

            // Selection and hover are cleared because the array indices they held may now refer to
            // different objects.
            templateChanged = true;
            SelectedObject.Type = ObjectTypes.None;
            HoveredObject.Type = ObjectTypes.None;
            PopulateIDComboBoxes();
            UpdateProperties(true);
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        private void DeleteObject(short arrayNumber)
        {
            DeleteObject(arrayNumber, false);
        }

        /// <summary>
        /// Restores backupObject into the first inactive slot found, that is, one where GetActive
        /// returns false. If no slot is inactive nothing is restored, yet the menu item is still
        /// disabled.
        /// </summary>
        private void toolStripMenuItemUndoDelete_Click(object sender, EventArgs e)
        {
            toolStripMenuItemUndoDelete.Enabled = false;
            int i = 0;
            if (0 < printObject.Length)
            {
                do
                {
                    if (printObject[i].GetActive() == false)
                        break;
                    i = i + 1;
                }
                while (i < printObject.Length);
                if (i < printObject.Length)
                {
                    printObject[i].Copy(backupObject);
                    CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                    templateChanged = true;
                }
            }
        }

        private void Print_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The tool buttons set DrawingMode and show a cross cursor on the canvas; the mode decides
        /// what the next canvas click adds or adjusts.
        /// </summary>
        private void buttonLineHorizontal_Click(object sender, EventArgs e)
        {
            panelGraphics.Cursor = Cursors.Cross;
            DrawingMode = DrawingModes.AddHorizontal;
        }

        private void buttonLineVertical_Click(object sender, EventArgs e)
        {
            panelGraphics.Cursor = Cursors.Cross;
            DrawingMode = DrawingModes.AddVertical;
        }

        private void buttonRectangle_Click(object sender, EventArgs e)
        {
            panelGraphics.Cursor = Cursors.Cross;
            DrawingMode = DrawingModes.AddRectangle;
        }

        private void buttonImage_Click(object sender, EventArgs e)
        {
            panelGraphics.Cursor = Cursors.Cross;
            DrawingMode = DrawingModes.AddImage;
        }

        private void buttonBarcode_Click(object sender, EventArgs e)
        {
            panelGraphics.Cursor = Cursors.Cross;
            DrawingMode = DrawingModes.AddBarcode;
        }

        /// <summary>
        /// The template is saved to a temporary file first because FixSecondPages moves and hides
        /// objects and changes the page count. Reloading the file after printing restores the
        /// design as it was before printing, and the template keeps its own file name and any
        /// unsaved change.
        /// </summary>
        private void toolStripMenuItemPrintDialog_Click(object sender, EventArgs e)
        {
            if (printDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The file name and the changed flag are captured here because ClearAll resets
                // both before the temporary copy is reloaded.
                string fileName = strCurrentFileName;
                bool changed = templateChanged;
                SaveTemplate(tempDirectory + "prtdTemp.tmp");
                FixSecondPages();
                // Print raises PrintPage once for each page until HasMorePages is false.
                printDocument.Print();
                ClearAll();
                LoadTemplate(tempDirectory + "prtdTemp.tmp");
                strCurrentFileName = fileName;
                templateChanged = changed;
                ValidateCurrentFileName();
            }
        }

        /// <summary>
        /// Returns false and changes nothing when no object is marked as back page; otherwise it
        /// asks whether to print back pages and returns true for either answer.
        /// </summary>
        private bool FixSecondPages()
        {
            int i;
            short j;
            string strMessage;

            for (i = 0; i < printObject.Length; i++)
            {
                if (printObject[i].SecondPage == true)
                    break;
            }
            if (i == printObject.Length)
                return false;

            if (selectedLanguage == "en")
                strMessage = "Should the back page be printed?";
            else if (selectedLanguage == "no")
                strMessage = "Skal baksiden skrives ut?";
            else if (selectedLanguage == "de")
                strMessage = "Skal bagsiden udskrives?";
            else if (selectedLanguage == "fi")
                strMessage = "Pitäisikö tausta sivun painaa?";
            else
                strMessage = "Ska baksidan skrivas ut?";

            System.Windows.Forms.DialogResult dialogResult = MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dialogResult == System.Windows.Forms.DialogResult.Yes)
            {
                // On Yes, front objects strictly inside page j (j ≥ 1) move down j pages, so page
                // j becomes page 2j. Example with T = 1000: Y = 1500 on page 1 becomes 2500 on
                // page 2. Page 0 stays put. An object moved down no longer falls inside the
                // smaller j still to be checked, so it is shifted only once.
                for (i = 0; i < printObject.Length; i++)
                {
                    for (j = Convert.ToInt16(intNumberPages - 1); j > 0; j--)
                    {
                        if ((printObject[i].SecondPage == false) && (printObject[i].Y > j * intTemplateY) && (printObject[i].Y < (j + 1) * intTemplateY))
                        {
                            printObject[i].Y += Convert.ToInt16(j * intTemplateY);
                        }
                    }
                }

                for (i = 0; i < printObject.Length; i++)
                {
                    // Back objects strictly inside page j move down j+1 pages, so they land on
                    // page 2j+1. Example: Y = 300 on page 0 becomes 1300 on page 1. Objects
                    // exactly on a page boundary are not moved because both comparisons are
                    // strict.
                    for (j = Convert.ToInt16(intNumberPages + 1); j >= 0; j--)
                    {
                        PrintObject po = printObject[i];

                        if (po.SecondPage == true)
                        {
                            short y = po.Y;
                            if (y > j * intTemplateY)
                            {
                                int num = (j + 1) * intTemplateY;
                                if (y < num)
                                    po.Y = Convert.ToInt16(y + num);
                            }
                        }
                    }
                }

                // With the page count doubled, any back object now past the last page is hidden
                // rather than printed.
                intNumberPages = Convert.ToInt16(intNumberPages * 2);
                for (i = 0; i < printObject.Length; i++)
                {
                    if ((printObject[i].SecondPage == true) && (printObject[i].Y > intNumberPages * intTemplateY))
                    {
                        printObject[i].Visible = false;
                    }
                }
            }
            else
            {
                // On No every back-page object is hidden, so only front pages print.
                for (i = 0; i < printObject.Length; i++)
                {
                    if (printObject[i].SecondPage == true)
                    {
                        printObject[i].Visible = false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// intPageToPrint counts the page being printed across calls. Example with 2 pages: the
        /// first call draws page 0 and asks for more; the second draws page 1, the counter reaches
        /// 2, and printing stops. Resetting the counter to 0 readies it for the next print job.
        /// </summary>
        private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.HasMorePages = true;
            CreateGraphics(e.Graphics, true, true, intPageToPrint);
            short intPage = Convert.ToInt16(intPageToPrint + 1);
            intPageToPrint = intPage;
            if (intPage == intNumberPages)
            {
                e.HasMorePages = false;
                intPageToPrint = 0;
            }
        }

        private void toolStripMenuItemPageSetup_Click(object sender, EventArgs e)
        {
            // The print document is replaced by the one attached to the page setup dialog, so
            // later printing uses those settings.
            if (pageSetupDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                printDocument = pageSetupDialog.Document;
        }

        /// <summary>
        /// The wheel scrolls the canvas, so the canvas and both rulers are redrawn to follow the
        /// new scroll offset.
        /// </summary>
        private void panelGraphics_MouseWheel(object sender, MouseEventArgs e)
        {
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
            MarginGraphics(graphicsPanelWidth, true, Print.Margins.Horizontal);
            MarginGraphics(graphicsPanelHeight, true, Print.Margins.Vertical);
        }

        /// <summary>
        /// Draws a ruler into an offscreen bitmap the size of its panel and copies it to the target
        /// in a single DrawImage call. Nothing is drawn when the Graphics is null, the form is
        /// minimized or the panel has zero width or height; a zero-sized Bitmap would throw.
        /// </summary>
        private void MarginGraphics(Graphics graphics, bool clear, Margins Margin)
        {
            if ((graphics != null) && (WindowState != FormWindowState.Minimized))
            {
                Bitmap bitmap;
                if (Margin == Print.Margins.Horizontal)
                {
                    if ((panelWidth.Width <= 0) || (panelWidth.Height <= 0))
                        return;
                    bitmap = new System.Drawing.Bitmap(panelWidth.Width, panelWidth.Height);
                }
                else if ((Margin == Print.Margins.Vertical) && (panelHeight.Width > 0) && (panelHeight.Height > 0))
                {
                    bitmap = new System.Drawing.Bitmap(panelHeight.Width, panelHeight.Height);
                }
                else
                {
                    return;
                }

                Graphics graphics2 = System.Drawing.Graphics.FromImage(bitmap);
                graphics2.SmoothingMode = SmoothingMode.AntiAlias;
                if (clear == true)
                {
                    graphics2.Clear(System.Drawing.Color.White);
                }
                // Tick positions subtract the canvas scroll offsets so the ruler lines up with the
                // visible part of the page.
                short intScrollPositionX = Convert.ToInt16(panelGraphics.HorizontalScroll.Value);
                short intScrollPositionY = Convert.ToInt16(panelGraphics.VerticalScroll.Value);
                System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Black);

                if (Margin == Margins.Horizontal)
                {
                    // Horizontal
                    graphics2.DrawLine(pen, 0, 5, intTemplateX + 30, 5);
                }
                if (Margin == Margins.Vertical)
                {
                    graphics2.DrawLine(pen, 5, 0, 5, intNumberPages * intTemplateY + 30);
                    //Vertical
                }

                // The tick counts are whole centimetres; the vertical count uses the page height
                // minus 12 px. If the conversion throws, as with a zero floatPixelPerCm giving
                // infinity, both counts stay 0 and only the base line is drawn.
                short intMaxPageCm = 0;
                short intMaxVerticalCm = 0;
                try
                {
                    intMaxPageCm = Convert.ToInt16(intTemplateX / floatPixelPerCm);
                    intMaxVerticalCm = Convert.ToInt16((intTemplateY - 12) / floatPixelPerCm);
                }
                catch (Exception)
                {
                }

                System.Drawing.Font drawFont = new System.Drawing.Font("Times New Roman", 9, System.Drawing.FontStyle.Regular);
                System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
                short xPosition;
                int intPage;
                if (Margin == Margins.Vertical)
                {
                    // The vertical ruler starts at 0 again at the top of each page. Example: at
                    // 37.8 px/cm with a 1100 px page, tick 2 on the second page sits at 75.6 +
                    // 1100, which rounds to 1176, minus the vertical scroll.
                    for (intPage = 0; intPage < intNumberPages; intPage++)
                    {
                        for (int i = 0; i < intMaxVerticalCm; i++)
                        {
                            xPosition = Convert.ToInt16((floatPixelPerCm * i) + (intTemplateY * intPage));

                            int num2 = xPosition - intScrollPositionY;
                            graphics2.DrawLine(pen, (float) 5, (float) num2, (float) 15, (float) num2);

                            string s = i.ToString();

                            graphics2.DrawString(s, drawFont, solidBrush, 17, (float) (num2 - 7));
                        }
                    }
                }
                else if (Margin == Margins.Horizontal)
                {
                    // The horizontal labels start at 1 cm. Two-digit labels shift 7 px left and
                    // one-digit labels 4 px, so each number sits roughly under its tick.
                    for (int i = 1; i < intMaxPageCm; i++)
                    {
                        xPosition = Convert.ToInt16(floatPixelPerCm * i);
                        int num = xPosition - intScrollPositionX;

                        graphics2.DrawLine(pen, (float) num, 5, (float) num, 15);

                        string s = i.ToString();

                        short num3;
                        if (i >= 10)
                        {
                            num3 = 7;
                        }
                        else
                        {
                            num3 = 4;
                        }

                        graphics2.DrawString(s, drawFont, solidBrush, Convert.ToSingle((xPosition - num3) - intScrollPositionX), 17);
                    }
                }

                // The bitmap and every pen, brush, font and Graphics made here are disposed after
                // the single copy to the target.
                graphics.DrawImage(bitmap, 0, 0);
                solidBrush.Dispose();
                drawFont.Dispose();
                pen.Dispose();
                graphics2.Dispose();
                bitmap.Dispose();
            }
        }

        /// <summary>
        /// Paint events redraw with clear set to false, on the Graphics supplied by the event
        /// rather than the cached one.
        /// </summary>
        private void panelGraphics_Paint(object sender, PaintEventArgs e)
        {
            CreateGraphics(e.Graphics, false, false, 0, showSecondPage);
        }

        private void panelWidth_Paint(object sender, PaintEventArgs e)
        {
            MarginGraphics(e.Graphics, false, Print.Margins.Horizontal);
        }

        private void panelHeight_Paint(object sender, PaintEventArgs e)
        {
            MarginGraphics(e.Graphics, false, Print.Margins.Vertical);
        }

        private void textBoxMargin_Leave(object sender, EventArgs e)
        {
            if (propertyChanged)
                SetMargins();
        }

        /// <summary>
        /// Reads the four margins in centimetres and accepts them only if each, in pixels, is at
        /// most one third of its template dimension. The thirds use integer division, so 1100 / 3
        /// is 366. Unparsable text or a margin over the limit clears propertyChanged and restores
        /// the boxes.
        /// </summary>
        private void SetMargins()
        {
            float marginUp;
            float marginLeft;
            float marginRight;
            float marginDown;
            float scale;
            float widthMax;
            float heightMax;

            try
            {
                // Get and convert margins
                marginUp = Convert.ToSingle(textBoxMarginUp.Text);
                marginDown = Convert.ToSingle(textBoxMarginDown.Text);
                marginLeft = Convert.ToSingle(textBoxMarginLeft.Text);
                marginRight = Convert.ToSingle(textBoxMarginRight.Text);
            }
            catch (Exception)
            {
                propertyChanged = false;
                UpdateDocumentProperties();
                return;
            }

            scale = floatPixelPerCm;

            heightMax = intTemplateY / 3;

            if ((scale * marginUp <= heightMax) && (scale * marginDown <= heightMax))
            {
                double foo = scale * marginLeft;
                widthMax = intTemplateX / 3;
                if ((foo <= widthMax) && (scale * marginRight <= widthMax))
                {
                    // Example: an 800x1100 px template at 37.8 px/cm with 2 cm margins gives X 76,
                    // Width 800 − 151.2, which rounds to 649, Y 76, and Height 949.
                    rectangleMargin.X = Convert.ToInt16(foo);
                    rectangleMargin.Width = Convert.ToInt16(intTemplateX - floatPixelPerCm * (marginRight + marginLeft));
                    rectangleMargin.Y = Convert.ToInt16(floatPixelPerCm * marginUp);
                    rectangleMargin.Height = Convert.ToInt16(intTemplateY - floatPixelPerCm * (marginDown + marginUp));
                    UpdateDocumentProperties();
                    CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                }
                else
                {
                    propertyChanged = false;
                    UpdateDocumentProperties();
                }
            }
            else
            {
                propertyChanged = false;
                UpdateDocumentProperties();
            }
        }

        private void comboBoxNumberPages_SelectionChangeCommitted(object sender, EventArgs e)
        {
            short numberPages;
            String warning;

            numberPages = Convert.ToInt16(comboBoxNumberPages.Text);
            // Reducing the page count asks for confirmation; No restores the box through
            // UpdateDocumentProperties and keeps the current count.
            if (intNumberPages > numberPages)
            {
                if (selectedLanguage == "en")
                    warning = "Everything after page " + numberPages + " will be removed! Do you still want to reduce the number of pages?";
                else if (selectedLanguage == "no")
                    warning = "Alt etter side " + numberPages + " vil bli fjernet! Ønsker du fortsatt å redusere antall sider?";
                else if (selectedLanguage == "de")
                    warning = "Alt efter side " + numberPages + " vil blive fjernet! Ønsker du at reducere antallet af sider?";
                else if (selectedLanguage == "fi")
                    warning = "Kaikki sivun " + numberPages + " jälkeen poistetaan! Haluatko edelleen vähentää sivujen määrää?";
                else
                    warning = "Allt efter sidan " + numberPages + " kommer att raderas! Vill du fortsätta minska antalet sidor?";

                if (MessageBox.Show(this, warning, GetMessageTitle(warning), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    UpdateDocumentProperties();
                    return;
                }

                // Deletes every object whose Y is past the new last page, with a 5 px allowance.
                // The loop runs from the end because DeleteObject shifts later objects down, which
                // keeps indices still to be visited valid.
                for (int i = printObject.Length - 1; i >= 0; i--)
                {
                    if (printObject[i].Y > intTemplateY * numberPages - 5)
                    {
                        DeleteObject((short)i);
                    }
                }
            }
            intNumberPages = numberPages;

            UpdateDocumentProperties();
            SetPanel();
            NewGraphics();
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
            panelGraphics.Focus();
        }

        /// <summary>
        /// Called before a property change. The undo history shifts one place toward the end,
        /// dropping the oldest entry, and the object's current copy and its index go in at position
        /// 0. intUndo counts available steps, capped at 10.
        /// </summary>
        private void Backup(short arrayNumber)
        {
            int i;
            int j;
  
            short f;

            f = Convert.ToInt16(intUndo + 1);
            intUndo = f;
            if (f > 10)
                intUndo = 10;
            toolStripMenuItemUndo.Enabled = true;

            for (i = undoArrayNumber.Length - 1; i > 0; i--)
            {
                j = i - 1;
                undoArrayNumber[i] = undoArrayNumber[j];
                undoObject[i].Copy(undoObject[j]);
            }
            undoObject[0].Copy(printObject[arrayNumber]);
            undoArrayNumber[0] = arrayNumber;
        }

        /// <summary>
        /// Does nothing when intUndo is 0. Otherwise it copies the newest snapshot back into its
        /// recorded slot, moves the remaining entries one place forward, and disables the Undo menu
        /// item once the count reaches 0.
        /// </summary>
        private void Undo()
        {
            short f;
            int i;

            int j = intUndo;
            if (j != 0)
            {
                f = Convert.ToInt16(j - 1);
                intUndo = f;
                if (f == 0)
                    toolStripMenuItemUndo.Enabled = false;
                printObject[undoArrayNumber[0]].Copy(undoObject[0]);
                for (i = 0; i < undoArrayNumber.Length - 1; i++)
                {
                    int x = i;
                    int y = i + 1;
                    undoArrayNumber[x] = undoArrayNumber[y];
                    undoObject[x].Copy(undoObject[y]);
                }

                if (printObject[undoArrayNumber[0]].GetActive() == false)
                {
                    DeleteObject(undoArrayNumber[0]);
                }
                templateChanged = true;
                CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
            }
        }

        private void comboBoxRectangle_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // A snapshot is taken before the shape flags change, so the change can be undone.
            Backup(SelectedObject.ArrayNumber);
            // The second entry of stringFigure makes a rectangle and the third a circle; any other
            // choice clears both flags.
            if (comboBoxRectangle.Text == stringFigure[1])
            {
                printObject[SelectedObject.ArrayNumber].Rectangle = true;
                printObject[SelectedObject.ArrayNumber].Circle = false;
            }
            else if (comboBoxRectangle.Text == stringFigure[2])
            {
                printObject[SelectedObject.ArrayNumber].Rectangle = false;
                printObject[SelectedObject.ArrayNumber].Circle = true;
            }
            else
            {
                printObject[SelectedObject.ArrayNumber].Rectangle = false;
                printObject[SelectedObject.ArrayNumber].Circle = false;
            }

            panelGraphics.Focus();
            UpdateProperties(true);
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        private void toolStripMenuItemUndo_Click(object sender, EventArgs e)
        {
            Undo();
        }

        private void toolStripMenuItemAdjustX_Click(object sender, EventArgs e)
        {
            DrawingMode = DrawingModes.AdjustX;
            panelGraphics.Cursor = Cursors.Cross;
        }

        private void toolStripMenuItemAdjustY_Click(object sender, EventArgs e)
        {
            DrawingMode = DrawingModes.AdjustY;
            panelGraphics.Cursor = Cursors.Cross;
        }

        private void toolStripMenuItemAdjustWidth_Click(object sender, EventArgs e)
        {
            DrawingMode = DrawingModes.AdjustWidth;
            panelGraphics.Cursor = Cursors.Cross;
        }

        private void toolStripMenuItemAdjustHeight_Click(object sender, EventArgs e)
        {
            DrawingMode = DrawingModes.AdjustHeight;
            panelGraphics.Cursor = Cursors.Cross;
        }

        private void toolStripMenuItemExit_Click(object sender, EventArgs e)
        {
            ClosePrintForm();
        }

        private void toolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            // copyObject keeps its own copy, so later edits to the selected object do not change
            // what Paste inserts.
            toolStripMenuItemPaste.Enabled = true;
            copyObject.Copy(printObject[SelectedObject.ArrayNumber]);
        }

        private void toolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            PastePrintObject();
        }

        /// <summary>
        /// Pastes into the first inactive slot, growing the array by 10 with NewArrayPrintObjects
        /// first. If every slot is active, nothing is pasted.
        /// </summary>
        private void PastePrintObject()
        {
            int i = 0;
            PrintObject[] printObjects = printObject;
            if (0 < printObjects.Length)
            {
                do
                {
                    if (printObjects[i].GetActive() == false)
                    {
                        PrintObject[] printObjects2;
                        PrintObject[] printObjects3;
                        int length = printObject.Length;

                        if (i + 1 <= length)
                            NewArrayPrintObjects(length + 10);
                        printObject[i].Copy(copyObject);
                        printObjects3 = printObject;
                        // The paste lands 30 px right of and below the selected object. If it ends
                        // within 20 px of the right edge or the bottom of the last page, both
                        // coordinates go back 50. Example: the selected X is 780 with width 800;
                        // 810 + 20 > 800, so X becomes 760.
                        printObjects3[i].X = Convert.ToInt16(printObjects3[SelectedObject.ArrayNumber].X + 30);
                        printObjects2 = printObject;
                        printObjects2[i].Y = Convert.ToInt16(printObjects2[SelectedObject.ArrayNumber].Y + 30);
                        PrintObject obj = printObject[i];
                        short X = obj.X;
                        short Y = obj.Y;

                        if ((X + 20 > intTemplateX) || (Y + 20 > intNumberPages * intTemplateY))
                        {
                            obj.X = (short)(X - 50);
                            obj = printObject[i];
                            obj.Y = (short)(Y - 50);
                        }
                        // The pasted object takes the currently shown page side and a new ID, and
                        // it becomes the selected object.
                        printObject[i].SecondPage = showSecondPage;
                        printObject[i].ID = GetNewIDForObject(printObject);
                        PopulateIDComboBoxes();

                        SelectedObject.ArrayNumber = (short)i;
                        UpdateProperties(true);
                        CreateGraphics(graphicsPanel, false, false, 0, showSecondPage);
                        break;
                    }
                    i++;
                    printObjects = printObject;
                }
                while (i < printObjects.Length);
            }
       }

        private void BitmapGraphics()
        {
            Graphics.FromImage(null);
        }

        private void comboBoxTextAlignment_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comboBoxTextLineAlignment_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comboBoxTextDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comboBoxTextIndex_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // An empty choice only refreshes the property panel. The automatic choice is stored as
            // index 0, and any other text is parsed as the index number.
            if (comboBoxTextIndex.Text != "")
            {
                Backup(SelectedObject.ArrayNumber);
                short i = SelectedObject.ArrayNumber;
                if (comboBoxTextIndex.Text == strIndexAuto)
                {
                    printObject[i].TextIndex = 0;
                }
                else
                {
                    printObject[i].TextIndex = Convert.ToInt16(comboBoxTextIndex.Text);
                }
                UpdateProperties(true);
                CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
            }
            else
            {
                UpdateProperties(true);
            }
        }

        private void comboBoxTextAlignment_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The snapshot is taken before matching, so text that matches none of the three
            // alignments still adds an undo step and leaves the alignment unchanged.
            Backup(SelectedObject.ArrayNumber);
            short i = SelectedObject.ArrayNumber;
            if (comboBoxTextAlignment.Text == strAlignmentNear)
            {
                printObject[i].TextStringFormat.Alignment = StringAlignment.Near;
            }
            if (comboBoxTextAlignment.Text == strAlignmentCenter)
            {
                printObject[i].TextStringFormat.Alignment = StringAlignment.Center;
            }
            if (comboBoxTextAlignment.Text == strAlignmentFar)
            {
                printObject[i].TextStringFormat.Alignment = StringAlignment.Far;
            }
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }
    }
}
