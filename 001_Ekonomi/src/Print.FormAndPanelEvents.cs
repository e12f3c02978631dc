/*
 * Event handlers for the print-template editor form. They turn mouse input on the drawing panel
 * into adding, selecting, moving, resizing and scrolling the entries of the printObject array, and
 * keep the editor's shared state in step: DrawingMode, HoveredObject, SelectedObject, ptStart,
 * ptDifference and boolBackup. MouseMove hit-tests objects to fill HoveredObject, MouseDown reads
 * that to choose a selection or a mode, and MouseUp returns to DrawingModes.None. Edits that
 * change the template set templateChanged, which decides whether closing the form prompts to save;
 * most handlers finish by calling UpdateProperties and CreateGraphics to refresh the property
 * fields and the panel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Print : Form
    {
        #region Eventhandlers

        /// <summary>
        /// Sets two flags. propertyChanged tells the Leave handlers below that they must redraw,
        /// and templateChanged tells AskToSaveChanges that there is something to save.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            propertyChanged = true;
            templateChanged = true;
        }

        /// <summary>
        /// Unlike textBox_TextChanged, this handler leaves propertyChanged unset. It also refreshes
        /// the tooltip of whichever control raised the event.
        /// </summary>
        private void control_PropertyChanged(object sender, EventArgs e)
        {
            templateChanged = true;
            Control clickControl = (Control) sender;
            SetControlToolTip(toolTip, clickControl);
        }

        /// <summary>
        /// Builds the window caption from the language code. Any code other than the four tested
        /// ones, including null, gets the final branch's title.
        /// </summary>
        private void ValidateCurrentFileName()
        {
            string title;

            if(selectedLanguage == "en")
            {
                title = "Print template";
            }
            else if(selectedLanguage == "no")
            {
                title = "Utskriftsmal";
            }
            else if(selectedLanguage == "de")
            {
                title = "Udskriftsskabelon";
            }
            else if(selectedLanguage == "fi")
            {
                title = "Tulostusmalli";
            }
            else
            {
                title = "Utskriftsmall";
            }

            // With no current file the caption is the bare title. Otherwise Path.GetFileName drops
            // the directory, so "templates/a.prt" shows as "Title [a.prt]".
            if(string.IsNullOrEmpty(strCurrentFileName))
            {
                this.Text = title;
            }
            else
            {
                this.Text = title + " [" + Path.GetFileName(strCurrentFileName) + "]";
            }
        }

        // File
        private void Print_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user's close is cancelled and the form is only hidden, so it survives to be shown
            // again. If the user picks Cancel in the save prompt, the form stays visible.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;

            // This runs for every close reason. For closes the user did not start, e.Cancel stays
            // false, so the form really closes once the save prompt has been answered.
            ClosePrintForm();
        }

        /// <summary>
        /// The form is hidden only when AskToSaveChanges returns true, which means Yes or No, or no
        /// unsaved change. On Cancel nothing happens, so the form stays visible. SavePrintForm is
        /// called whether or not the user chose to save the template.
        /// </summary>
        private void ClosePrintForm()
        {
            if(AskToSaveChanges())
            {
                SavePrintForm();
                formOpen = false;

                this.Visible = false;
            }
        }

        /// <summary>
        /// Returns true when closing may go on. With templateChanged false it returns true at once
        /// without prompting. Yes saves and returns true, No returns true without saving, and
        /// Cancel returns false.
        /// </summary>
        private bool AskToSaveChanges()
        {
            if(templateChanged == true)
            {
                string message;
                
                if(selectedLanguage == "en")
                {
                    message = "Do you want to save all changes before you close?";
                }
                else if(selectedLanguage == "no")
                {
                    message = "Vil du lagre alle endringene før du avslutter redigering?";
                }
                else if(selectedLanguage == "de")
                {
                    message = "Vil du gemme alle ændringer, inden du er færdig med at redigere?";
                }
                else if(selectedLanguage == "fi")
                {
                    message = "Haluatko tallentaa kaikki muutokset ennen sulkemista?";
                }
                else
                {
                    message = "Vill du spara alla ändringar innan du avslutar redigeringen?";
                }
                
                // The dialog is owned by this form, so it stays in front of the editor. Its
                // caption comes from GetMessageTitle for the chosen message.
                DialogResult result = MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);

                if(result == DialogResult.Yes)
                {
                    SaveChanges();
                    return true;
                }
                else if(result == DialogResult.Cancel)
                {
                    return false;
                }
            }

            return true;
        }

        // DrawingMode
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Only arms the mode. The object is created by the next click on the panel, in
            // panelGraphics_MouseDown.
            panelGraphics.Cursor = Cursors.Cross;
            DrawingMode = DrawingModes.Add;
        }

        /// <summary>
        /// A left click on empty space with no mode active clears the selection. Any other press
        /// goes on to the context menu, drag-scroll, Adjust, Add or selection logic below, using
        /// the HoveredObject that the last MouseMove computed.
        /// </summary>
        private void panelGraphics_MouseDown(object sender, MouseEventArgs e)
        {
            panelGraphics.Focus();

            // HoveredObject is only as fresh as the last MouseMove. A press without a move before
            // it acts on the hover state of that move.
            if(DrawingMode == DrawingModes.None && e.Button == MouseButtons.Left && HoveredObject.Type == ObjectTypes.None)
            {
                SelectedObject.Type = ObjectTypes.None;
                UpdateProperties(true);
            }
            else
            {
                // The menu is shown at the screen position of the click. Remove and Adjust are
                // enabled only when the object already holds an image, because both handlers act
                // on that image.
                if((e.Button == MouseButtons.Right && HoveredObject.Type == ObjectTypes.Object))
                {
                    Point pt = e.Location;
                    pt = panelGraphics.PointToScreen(pt);
                    contextMenuStripClick.Show(pt);

                    if(printObject[HoveredObject.ArrayNumber].HasImage == true)
                    {
                        toolStripMenuItemRemove.Enabled = true;
                        toolStripMenuItemAdjust.Enabled = true;
                    }
                    else
                    {
                        toolStripMenuItemRemove.Enabled = false;
                        toolStripMenuItemAdjust.Enabled = false;
                    }
                }

                // A right press on empty space starts drag-scrolling. It records the current
                // scroll offsets in ptDifference and the press point in ptStart, and MouseMove
                // adds the pointer's travel to those offsets.
                if((e.Button == MouseButtons.Right && HoveredObject.Type == ObjectTypes.None))
                {
                    Point differenceScroll = new Point(panelGraphics.HorizontalScroll.Value, panelGraphics.VerticalScroll.Value);
                    
                    ptDifference = differenceScroll;

                    Point startScroll = new Point(e.X, e.Y);
                    
                    ptStart = startScroll;

                    DrawingMode = DrawingModes.Scroll;
                    panelGraphics.Cursor = Cursors.NoMove2D;
                }
                else
                {
                    // Scroll offsets turn panel-relative mouse coordinates into template
                    // coordinates. An object at template X 300 with horizontal scroll 100 appears
                    // at panel X 200.
                    short imageAdjustX = System.Convert.ToInt16(panelGraphics.HorizontalScroll.Value);
                    short imageAdjustY = System.Convert.ToInt16(panelGraphics.VerticalScroll.Value);

                    switch(DrawingMode)
                    {
                        case DrawingModes.AdjustX:
                            // The Adjust modes copy one value from the clicked object onto the
                            // selected one, then leave the mode. MouseMove resets
                            // HoveredObject.ArrayNumber to 0 on every move, so a click on empty
                            // space copies nothing.
                            if(HoveredObject.Type == ObjectTypes.Object)
                                printObject[SelectedObject.ArrayNumber].X = printObject[HoveredObject.ArrayNumber].X;

                            DrawingMode = DrawingModes.None;
                            UpdateProperties(true);
                            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                            templateChanged = true;
                            return;
                        // Same pattern as AdjustX, for Y.
                        case DrawingModes.AdjustY:
                            if(HoveredObject.Type == ObjectTypes.Object)
                                printObject[SelectedObject.ArrayNumber].Y = printObject[HoveredObject.ArrayNumber].Y;

                            DrawingMode = DrawingModes.None;
                            UpdateProperties(true);
                            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                            templateChanged = true;
                            return;
                        // Same pattern as AdjustX, for Width.
                        case DrawingModes.AdjustWidth:
                            if(HoveredObject.Type == ObjectTypes.Object)
                                printObject[SelectedObject.ArrayNumber].Width = printObject[HoveredObject.ArrayNumber].Width;

                            DrawingMode = DrawingModes.None;
                            UpdateProperties(true);
                            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                            templateChanged = true;
                            return;
                        // Same pattern as AdjustX, for Height.
                        case DrawingModes.AdjustHeight:
                            if(HoveredObject.Type == ObjectTypes.Object)
                                printObject[SelectedObject.ArrayNumber].Height = printObject[HoveredObject.ArrayNumber].Height;

                            DrawingMode = DrawingModes.None;
                            UpdateProperties(true);
                            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                            templateChanged = true;
                            return;
                        // AddBarcode is handled here, but MouseMove does not list it among the Add
                        // modes. The hover scan therefore still runs while a barcode is waiting to
                        // be placed.
                        case DrawingModes.Add:
                        case DrawingModes.AddHorizontal:
                        case DrawingModes.AddVertical:
                        case DrawingModes.AddRectangle:
                        case DrawingModes.AddImage:
                        case DrawingModes.AddBarcode:
                                // Add printObject
                            for(short i = 0; i < printObject.Length; i++)
                            {
                                // The first inactive slot receives the new object. If every slot
                                // is active, the loop ends without adding anything, DrawingMode
                                // stays as it was, and the selection code below is skipped.
                                if(printObject[i].GetActive() == false)
                                {
                                    int newPrintObject;

                                    // Because i is always below printObject.Length, this condition
                                    // holds for each free slot found. NewArrayPrintObjects is
                                    // therefore called with the current length plus 10 before the
                                    // slot is filled, for example 20 becomes 30.
                                    if((i + 1) <= (newPrintObject = printObject.Length))
                                    {
                                        NewArrayPrintObjects(newPrintObject + 10);
                                    }

                                    // The selection must point at slot i before OpenImage runs,
                                    // because OpenImage loads into
                                    // printObject[SelectedObject.ArrayNumber].
                                    SelectedObject.ArrayNumber = i;
                                    SelectedObject.Type = ObjectTypes.Object;
                                    printObject[i].SetActive(true);
                                    // The click point plus the scroll offset gives the template
                                    // position. A click at (50, 80) with scroll (0, 400) places
                                    // the object at (50, 480).
                                    printObject[i].X = System.Convert.ToInt16(e.X + imageAdjustX);
                                    printObject[i].Y = System.Convert.ToInt16(e.Y + imageAdjustY);
                                    printObject[i].Barcode = false;
                                    printObject[i].ID = GetNewIDForObject(printObject);

                                    PopulateIDComboBoxes();
                                    // The object belongs to whichever page is currently shown.
                                    // MouseMove hit-tests and outlines only objects whose
                                    // SecondPage matches showSecondPage.
                                    printObject[i].SecondPage = showSecondPage;

                                    switch(DrawingMode)
                                    {
                                        case DrawingModes.AddImage:
                                            printObject[i].Type = TextTypes.FreeText;
                                            printObject[i].TextRtf = ConvertToRtf("&lt;Image&gt;");
                                            printObject[i].Text = "&lt;Image&gt;";

                                            OpenImage();
                                            // HasImage stays false when the dialog was cancelled
                                            // or the file failed to load. In that case the new
                                            // slot is cleared and the selection dropped, so no
                                            // empty image object is left behind.
                                            if(printObject[i].HasImage == false)
                                            {
                                                printObject[i].Clear();

                                                DrawingMode = DrawingModes.None;
                                                SelectedObject.Type = ObjectTypes.None;
                                                UpdateProperties(true);
                                                CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                                                return;
                                            }
                                            break;
                                        case DrawingModes.AddRectangle:
                                            printObject[i].Type = TextTypes.FreeText;
                                            printObject[i].TextRtf = ConvertToRtf("");
                                            printObject[i].Text = "";
                                            printObject[i].Rectangle = true;
                                            break;
                                        case DrawingModes.Add:
                                            printObject[i].Type = ConvertToTextType(1);
                                            printObject[i].TextRtf = ConvertToRtf(stringTextType[1]);
                                            printObject[i].Text = stringTextType[1];
                                            break;
                                        // Lines get a fixed starting size: 100 by 16 for
                                        // horizontal, 16 by 100 for vertical. Resize later keeps
                                        // the 16-pixel thickness, because it skips Width for
                                        // vertical lines and Height for horizontal ones.
                                        case DrawingModes.AddHorizontal:
                                            printObject[i].Type = TextTypes.NoTextHorizontal;
                                            printObject[i].Width = 100;
                                            printObject[i].Height = 16;
                                            break;
                                        case DrawingModes.AddVertical:
                                            printObject[i].Type = TextTypes.NoTextVertical;
                                            printObject[i].Width = 16;
                                            printObject[i].Height = 100;
                                            break;
                                        case DrawingModes.AddBarcode:
                                            printObject[i].Barcode = true;
                                            printObject[i].Type = TextTypes.FreeText;
                                            printObject[i].Width = 150;
                                            printObject[i].Height = 50;
                                            printObject[i].BarcodeType = BarcodeTypes.EAN13;
                                            break;
                                    }

                                    // Every Add mode is one-shot. After one object is placed the
                                    // editor returns to None, and the button has to be pressed
                                    // again to add another.
                                    DrawingMode = DrawingModes.None;
                                    UpdateProperties(true);
                                    CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                                    templateChanged = true;

                                    if(printObject[i].Barcode == true)
                                    {
                                        MakeFormVisible(PrintBarcodeForm);
                                    }

                                    return;
                                }
                            }
                            break;
                    }

                    // Reached only when no Adjust or Add case returned early. This is also how a
                    // right-click on an object ends up here, so the clicked object becomes
                    // SelectedObject, which the context-menu handlers act on.
                    if(DrawingMode == DrawingModes.None)
                    {
                        ObjectType tempSelectedObject = HoveredObject;

                        if(tempSelectedObject.Type != ObjectTypes.None)
                        {
                            SelectedObject.Type = tempSelectedObject.Type;
                            SelectedObject.ArrayNumber = HoveredObject.ArrayNumber;
                            short ArrayNumber = SelectedObject.ArrayNumber;

                            int differenceY = printObject[ArrayNumber].Y;
                            int differenceX = printObject[ArrayNumber].X;
                            // ptDifference holds the grab offset, the press point minus the
                            // object's stored position. Move subtracts it again, so an object at X
                            // 200 grabbed at 210 moves to 240 when the mouse reaches 250.
                            Point difference = new Point(e.X - differenceX, e.Y - differenceY);
                            ptDifference = difference;

                            Point start = new Point(e.X, e.Y);
                            ptStart = start;

                            switch(tempSelectedObject.Type)
                            {
                                case ObjectTypes.Object:
                                    // The action was set during MouseMove. It is Resize only when
                                    // the pointer sat within 5 pixels of the object's bottom-right
                                    // corner, and Select anywhere else inside the object.
                                    switch(tempSelectedObject.Action)
                                    {
                                        case ObjectType.ActionTypes.Select:
                                            DrawingMode = DrawingModes.Move;
                                            panelGraphics.Cursor = Cursors.Hand;
                                            break;
                                        case ObjectType.ActionTypes.Resize:
                                            DrawingMode = DrawingModes.Resize;
                                            panelGraphics.Cursor = Cursors.SizeNWSE;
                                            break;
                                    }
                                    break;
                            }

                            UpdateProperties(true);
                        }
                    }

                    // Redraws after any press handled in this branch, including presses that
                    // changed nothing, so the selection outline is always current.
                    CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                }
            }
        }

        private void panelGraphics_MouseMove(object sender, MouseEventArgs e)
        {
            // Nullstille til opprinnelig state
            HoveredObject.ArrayNumber = 0;
            // HoveredObject is cleared on every move and rebuilt by the hit-test below, so it
            // describes only the pointer's current position. The cursor is also set here during
            // idle movement.
            HoveredObject.Type = ObjectTypes.None;

            short lineAdjust = 2, imageAdjustX, imageAdjustY;
            
            switch(DrawingMode)
            {
                // In these Add modes the move is ignored: no hit-test, no outlines and no cursor
                // changes until the click.
                case DrawingModes.Add:
                case DrawingModes.AddHorizontal:
                case DrawingModes.AddImage:
                case DrawingModes.AddRectangle:
                case DrawingModes.AddVertical:
                    break;
                // Horizontal scroll follows the pointer one to one. Vertical travel is multiplied
                // by 3, so starting at scroll 0 with the press at y 100, moving to y 120 sets
                // vertical scroll to 60.
                case DrawingModes.Scroll:
                    try
                    {
                        // Setting ScrollProperties.Value outside its Minimum–Maximum range throws,
                        // and the empty catch simply leaves that axis where it was.
                        panelGraphics.HorizontalScroll.Value = e.X + ptDifference.X - ptStart.X;
                    }
                    catch(Exception)
                    {
                    }

                    try
                    {
                        panelGraphics.VerticalScroll.Value = ptDifference.Y + (e.Y - ptStart.Y) * 3;
                    }
                    catch(Exception)
                    {
                    }

                    // After scrolling, the margins and the objects are redrawn at the new offsets.
                    MarginGraphics(graphicsPanelWidth, true, Margins.Horizontal);
                    MarginGraphics(graphicsPanelHeight, true, Margins.Vertical);
                    CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);

                    break;
                default:
                    imageAdjustX = System.Convert.ToInt16(panelGraphics.HorizontalScroll.Value);
                    imageAdjustY = System.Convert.ToInt16(panelGraphics.VerticalScroll.Value);

                    switch(DrawingMode)
                    {
                        case DrawingModes.Move:
                            // Move
                            switch(SelectedObject.Type)
                            {
                                case ObjectTypes.Object:
                                    // boolBackup is set by MouseUp, so Backup runs once, on the
                                    // first move of each drag, and the whole drag becomes one
                                    // backup step rather than one per mouse event.
                                    if(boolBackup == true)
                                    {
                                        Backup(SelectedObject.ArrayNumber);
                                        boolBackup = false;
                                    }

                                    short arrayNumber = SelectedObject.ArrayNumber;

                                    printObject[arrayNumber].X = System.Convert.ToInt16(e.X - ptDifference.X);
                                    printObject[arrayNumber].Y = System.Convert.ToInt16(e.Y - ptDifference.Y);

                                    // The position is clamped to the template. X stays within 0 to
                                    // templateX − 10 and Y within 0 to pages × page height − 10,
                                    // so at least 10 pixels of the object remain on the document.
                                    if(printObject[arrayNumber].X < 0)
                                    {
                                        printObject[arrayNumber].X = 0;
                                    }
                                    else
                                    {
                                        int templateX = (int) intTemplateX;

                                        if(printObject[arrayNumber].X + 10 > templateX)
                                        {
                                            printObject[arrayNumber].X = (short) (templateX - 10);
                                        }
                                    }

                                    if(printObject[arrayNumber].Y < 0)
                                    {
                                        printObject[arrayNumber].Y = 0;
                                    }
                                    else
                                    {
                                        // The vertical limit covers all pages as one tall strip.
                                        // With 2 pages of 1100, Y cannot exceed 2190.
                                        int templateY = (int) (intNumberPages * intTemplateY);

                                        if(printObject[arrayNumber].Y + 10 > templateY)
                                        {
                                            printObject[arrayNumber].Y = (short) (templateY - 10);
                                        }
                                    }

                                    // UpdateProperties is called with false here, whereas clicks
                                    // and menu actions pass true.
                                    UpdateProperties(false);
                                    templateChanged = true;

                                    CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                                    break;
                            }
                            break;
                        case DrawingModes.Resize:
                            switch(SelectedObject.Type)
                            {
                                case ObjectTypes.Object:
                                    if(boolBackup == true)
                                    {
                                        Backup(SelectedObject.ArrayNumber);
                                        boolBackup = false;
                                    }

                                    short arrayNumber = SelectedObject.ArrayNumber;

                                    // Size is the pointer's template position minus the object's
                                    // origin. With X 100, scroll 50 and mouse X 200, the width
                                    // becomes 150. Vertical lines keep their width and horizontal
                                    // lines their height.
                                    if(printObject[arrayNumber].Type != TextTypes.NoTextVertical)
                                    {
                                        int differenceX = imageAdjustX - printObject[arrayNumber].X;
                                        printObject[arrayNumber].Width = System.Convert.ToInt16(e.X + differenceX);
                                    }

                                    if(printObject[arrayNumber].Type != TextTypes.NoTextHorizontal)
                                    {
                                        int differenceY = imageAdjustY - printObject[arrayNumber].Y;
                                        printObject[arrayNumber].Height = System.Convert.ToInt16(e.Y + differenceY);
                                    }

                                    // Both dimensions have a minimum of 15. Above that, the far
                                    // edge minus 2 may not pass the template width, or the height
                                    // of all pages, so X 700 on an 800-wide template caps the
                                    // width at 98.
                                    if(printObject[arrayNumber].Width < 15)
                                    {
                                        printObject[arrayNumber].Width = 15;
                                    }
                                    else
                                    {
                                        int templateX = (int) intTemplateX;

                                        if(printObject[arrayNumber].X + printObject[arrayNumber].Width - 2 > templateX)
                                        {
                                            printObject[arrayNumber].Width = (short) (templateX - printObject[arrayNumber].X - 2);
                                        }
                                    }

                                    if(printObject[arrayNumber].Height < 15)
                                    {
                                        printObject[arrayNumber].Height = 15;
                                    }
                                    else
                                    {
                                        int templateY = (int) (intNumberPages * intTemplateY);

                                        if(printObject[arrayNumber].Y + printObject[arrayNumber].Height - 2 > templateY)
                                        {
                                            printObject[arrayNumber].Height = (short) (templateY - printObject[arrayNumber].Y - 2);
                                        }
                                    }

                                    UpdateProperties(false);
                                    templateChanged = true;

                                    CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                                    break;
                            }
                            break;
                        // Hit-test and outline pass. It runs when the mode is None, an Adjust mode
                        // or AddBarcode.
                        default:
                            // Undersøk om noe er hovered
                            for(short i = 0; i < printObject.Length; i++)
                            {
                                // Only objects on the page being shown are tested. The scan stops
                                // at the first inactive slot, so active objects are expected to
                                // fill the array from index 0 without gaps.
                                if(printObject[i].GetActive() == true && printObject[i].SecondPage == showSecondPage)
                                {
                                    // The outline is drawn outside the object by half its line
                                    // width plus 2. A LineWidth of 4 puts it 4 pixels out on each
                                    // side, so it is 8 pixels wider and taller than the object.
                                    short lineAdjustObject = System.Convert.ToInt16(System.Convert.ToInt16(printObject[i].LineWidth) / 2 + lineAdjust);

                                    // Containment uses strict comparisons on the scrolled screen
                                    // rectangle, so a point exactly on an edge does not count as
                                    // inside. When objects overlap, the last one in the array wins
                                    // HoveredObject.
                                    if(e.X > (printObject[i].X - imageAdjustX) && e.X < (printObject[i].X - imageAdjustX + printObject[i].Width) && e.Y > (printObject[i].Y - imageAdjustY) && e.Y < (printObject[i].Y - imageAdjustY + printObject[i].Height))
                                    {
                                        Pen lineType;

                                        // The selected object keeps penSelected even while
                                        // hovered. Other objects use penHovered under the pointer
                                        // and penObject otherwise.
                                        if((SelectedObject.Type == ObjectTypes.Object && SelectedObject.ArrayNumber == i))
                                        {
                                            lineType = penSelected;
                                        }
                                        else
                                        {
                                            lineType = penHovered;
                                        }
                                                    
                                        HoveredObject.ArrayNumber = i;
                                        HoveredObject.Type = ObjectTypes.Object;
                                        HoveredObject.Action = ObjectType.ActionTypes.Select;

                                        int lineAdjustObjectx2 = lineAdjustObject * 2;
                                        graphicsPanel.DrawRectangle(lineType, System.Convert.ToInt32(printObject[i].X - lineAdjustObject - imageAdjustX), System.Convert.ToInt32(printObject[i].Y - lineAdjustObject - imageAdjustY), printObject[i].Width + lineAdjustObjectx2, printObject[i].Height + lineAdjustObjectx2);
                                    }
                                    else
                                    {
                                        Pen lineType;
                                                    
                                        if(SelectedObject.Type == ObjectTypes.Object && SelectedObject.ArrayNumber == i)
                                        {
                                            lineType = penSelected;
                                        }
                                        else
                                        {
                                            lineType = penObject;
                                        }

                                        int lineAdjustObjectx2 = lineAdjustObject * 2;
                                        graphicsPanel.DrawRectangle(lineType, System.Convert.ToInt32(printObject[i].X - lineAdjustObject - imageAdjustX), System.Convert.ToInt32(printObject[i].Y - lineAdjustObject - imageAdjustY), printObject[i].Width + lineAdjustObjectx2, printObject[i].Height + lineAdjustObjectx2);
                                    }
                                    
                                    if(DrawingMode == DrawingModes.None)
                                    {
                                        // A 10-by-10 zone centred on the bottom-right corner marks
                                        // the resize handle, and it reaches 5 pixels outside the
                                        // object. Finding it ends the scan, so objects after this
                                        // one are not outlined during this move.
                                        if(e.X < printObject[i].Width + (printObject[i].X - imageAdjustX) + 5 && e.Y < printObject[i].Height + (printObject[i].Y - imageAdjustY) + 5 && e.X > printObject[i].Width + (printObject[i].X - imageAdjustX) - 5 && e.Y > printObject[i].Height + (printObject[i].Y - imageAdjustY) - 5)
                                        {
                                            panelGraphics.Cursor = Cursors.SizeNWSE;
                                            HoveredObject.ArrayNumber = i;
                                            HoveredObject.Type = ObjectTypes.Object;
                                            HoveredObject.Action = ObjectType.ActionTypes.Resize;
                                            break;
                                        }
                                    }

                                    // Any object scanned without a handle hit sets the cursor back
                                    // to Default, so the resize cursor lasts only while the
                                    // pointer is on a handle.
                                    if(DrawingMode == DrawingModes.None)
                                    {
                                        panelGraphics.Cursor = Cursors.Default;
                                    }
                                }
                                else if(printObject[i].GetActive() == false)
                                {
                                    break;
                                }
                            }
                            break;
                    }
                    break;
            }
        }

        private void panelGraphics_MouseUp(object sender, MouseEventArgs e)
        {
            // Re-arms the once-per-drag Backup and ends every mode, so Move, Resize and Scroll
            // last only while the button is held.
            boolBackup = true;

            panelGraphics.Cursor = Cursors.Default;
            DrawingMode = DrawingModes.None;

            if(SelectedObject.Type != ObjectTypes.None)
            {
                // With an object selected, keyboard focus moves from the panel to textBoxFocus.
                textBoxFocus.Focus();
            }
        }

        /// <summary>
        /// Scrollbar use redraws margins and objects at the new offsets, the same as
        /// drag-scrolling.
        /// </summary>
        private void panelGraphics_Scroll(object sender, ScrollEventArgs e)
        {
            MarginGraphics(graphicsPanelWidth, true, Margins.Horizontal);
            MarginGraphics(graphicsPanelHeight, true, Margins.Vertical);
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// Returns true for type codes 30 to 41 and for the individually listed codes. Every other
        /// value returns false.
        /// </summary>
        private bool ObjectTypeIsDocumentPost(PrintObject tempObject)
        {
            if(System.Convert.ToInt16(tempObject.Type) > 29 && System.Convert.ToInt16(tempObject.Type) < 42)
            {
                return true;
            }

            switch((int) tempObject.Type)
            {
                case 46:
                case 48:
                case 49:
                case 50:
                case 51:
                case 52:
                case 53:
                case 54:
                case 55:
                case 56:
                case 60:
                case 76:
                case 82:
                case 85:
                case 86:
                case 87:
                case 88:
                case 118:
                case 119:
                    return true;
            }

            return false;
        }

        // General
        private void UpdateDocumentProperties()
        {
            // Pixel sizes are shown as they are, and centimetre fields are the pixel values
            // divided by floatPixelPerCm, passed to ConvertToDecimal with 2.
            maskedTextBoxDocumentPixelWidth.Text = System.Convert.ToString(intTemplateX);
            maskedTextBoxDocumentPixelHeight.Text = System.Convert.ToString(intTemplateY);
            textBoxDocumentCmWidth.Text = ConvertToDecimal(System.Convert.ToString(System.Convert.ToSingle(intTemplateX) / floatPixelPerCm), 2);
            textBoxDocumentCmHeight.Text = ConvertToDecimal(System.Convert.ToString(System.Convert.ToSingle(intTemplateY) / floatPixelPerCm), 2);

            // Margins come from the printable rectangle. Top and left are its offsets, and bottom
            // and right are what remains, so a template 800 wide with the rectangle at X 40 and
            // width 700 leaves a right margin of 60 pixels.
            int marginUp = rectangleMargin.Y + 0;
            int marginDown = intTemplateY - rectangleMargin.Y - rectangleMargin.Height + 0;
            int marginLeft = rectangleMargin.X + 0;
            int marginRight = intTemplateX - rectangleMargin.X - rectangleMargin.Width + 0;

            textBoxMarginUp.Text = ConvertToDecimal(System.Convert.ToString(System.Convert.ToSingle(marginUp) / floatPixelPerCm), 2);
            textBoxMarginDown.Text = ConvertToDecimal(System.Convert.ToString(System.Convert.ToSingle(marginDown) / floatPixelPerCm), 2);
            textBoxMarginLeft.Text = ConvertToDecimal(System.Convert.ToString(System.Convert.ToSingle(marginLeft) / floatPixelPerCm), 2);
            textBoxMarginRight.Text = ConvertToDecimal(System.Convert.ToString(System.Convert.ToSingle(marginRight) / floatPixelPerCm), 2);

            comboBoxNumberPages.Text = (intNumberPages).ToString();
            textBoxDocumentTitleBill.Text = strDocumentTitleBill;
            textBoxDocumentTitleBillRemind.Text = strDocumentTitleBillRemind;
            textBoxDocumentTitleCreditBill.Text = strDocumentTitleCreditBill;
            textBoxDocumentTitleLastBill.Text = strDocumentTitleLastBill;
            textBoxDocumentTitleCustomer.Text = strDocumentTitleCustomer;
            textBoxDocumentTitleAgreement.Text = strDocumentTitleAgreement;
            textBoxDocumentTitleCancelConfirm.Text = strDocumentTitleCancelConfirm;
            textBoxDocumentTitleOffer.Text = strDocumentTitleOffer;

            // The first preset whose centimetre size, scaled and rounded to a whole pixel by
            // Convert.ToInt16, matches both template dimensions names the size. If none matches,
            // the custom label is shown.
            for(int i = 0; i < documentSize.Length; i++)
            {
                if(intTemplateX == System.Convert.ToInt16(documentSize[i].X * floatPixelPerCm))
                {
                    if(intTemplateY == System.Convert.ToInt16(documentSize[i].Y * floatPixelPerCm))
                    {
                        comboBoxDocumentSize.Text = documentSize[i].Name;
                        return;
                    }
                }
            }

            comboBoxDocumentSize.Text = strStandard_Custom;
        }
        #endregion

        private void buttonAddImage_Click(object sender, EventArgs e)
        {
            // Arms image placement. The file dialog opens on the next click on the panel, after
            // the object has been created.
            DrawingMode = DrawingModes.AddImage;
        }

        private void Print_SizeChanged(object sender, EventArgs e)
        {
            ResizePrintForm();
        }

        /// <summary>
        /// Runs SetPanel and NewGraphics before the margin and redraw steps used elsewhere, which
        /// then work with whatever those two calls set up.
        /// </summary>
        private void ResizePrintForm()
        {
            SetPanel();
            NewGraphics();
            MarginGraphics(graphicsPanelWidth, true, Margins.Horizontal);
            MarginGraphics(graphicsPanelHeight, true, Margins.Vertical);
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        private void toolStripMenuItemOpen_Click(object sender, EventArgs e)
        {
            OpenImage();
        }

        private void toolStripMenuItemRemove_Click(object sender, EventArgs e)
        {
            // Backup runs before DisposeImage, so the removal is recorded first. The selected
            // object is the one the right-click selected.
            Backup(SelectedObject.ArrayNumber);

            printObject[SelectedObject.ArrayNumber].DisposeImage();
            UpdateProperties(true);
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        private void toolStripMenuItemAdjust_Click(object sender, EventArgs e)
        {
            Backup(SelectedObject.ArrayNumber);

            // Resizes the object to the image's pixel size, so a 640 by 480 image gives Width 640
            // and Height 480. Convert.ToInt16 throws for dimensions above 32767.
            printObject[SelectedObject.ArrayNumber].Width = System.Convert.ToInt16(printObject[SelectedObject.ArrayNumber].Image.Width);
            printObject[SelectedObject.ArrayNumber].Height = System.Convert.ToInt16(printObject[SelectedObject.ArrayNumber].Image.Height);

            templateChanged = true;
            UpdateProperties(true);
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// Loads an image into the selected object. Both the menu command and the AddImage path use
        /// it, and the Add path afterwards checks HasImage to see whether loading worked.
        /// </summary>
        private void OpenImage()
        {
            if(selectedLanguage == "en")
            {
                openFileDialog.Filter = "Image file|*.jpg;*.bmp;*.dib;*.jpg;*.jpeg;*.gif;*.tif;*.tiff;*.png|All|*.*";
                openFileDialog.Title = "Open image file";
            }
            else if(selectedLanguage == "no")
            {
                openFileDialog.Filter = "Bildefil|*.jpg;*.bmp;*.dib;*.jpg;*.jpeg;*.gif;*.tif;*.tiff;*.png|Alle|*.*";
                openFileDialog.Title = "Åpne bildefil";
            }
            else if(selectedLanguage == "de")
            {
                openFileDialog.Filter = "Billedfil|*.jpg;*.bmp;*.dib;*.jpg;*.jpeg;*.gif;*.tif;*.tiff;*.png|Alle|*.*";
                openFileDialog.Title = "Åben billedfil";
            }
            else if(selectedLanguage == "fi")
            {
                openFileDialog.Filter = "Kuvatiedosto|*.jpg;*.bmp;*.dib;*.jpg;*.jpeg;*.gif;*.tif;*.tiff;*.png|Kaikki|*.*";
                openFileDialog.Title = "Avoin kuvatiedosto";
            }
            else
            {
                openFileDialog.Filter = "Bildfil|*.jpg;*.bmp;*.dib;*.jpg;*.jpeg;*.gif;*.tif;*.tiff;*.png|Alla|*.*";
                openFileDialog.Title = "Öppna bildfil";
            }

            // On Cancel the method returns without a backup, a change or a redraw, and HasImage
            // keeps its earlier value.
            if(openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Backup(SelectedObject.ArrayNumber);

                    // If Image.FromFile throws, for example on a file that is not an image, the
                    // catch shows a message. The object then keeps its previous Image and
                    // HasImage, and templateChanged is not set by this load.
                    printObject[SelectedObject.ArrayNumber].Image = Image.FromFile(openFileDialog.FileName);
                    printObject[SelectedObject.ArrayNumber].HasImage = true;

                    templateChanged = true;
                }
                catch(Exception)
                {
                    string message;

                    if(selectedLanguage == "en")
                    {
                        message = "The file is not of image format.";
                    }
                    else if(selectedLanguage == "no")
                    {
                        message = "Filen er ikke av bildeformat.";
                    }
                    else if(selectedLanguage == "de")
                    {
                        message = "Filen er ikke af billedformat.";
                    }
                    else if(selectedLanguage == "fi")
                    {
                        message = "Tiedostossa on väärä muoto.";
                    }
                    else
                    {
                        message = "Filen har fel format.";
                    }

                    MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                // Redraws after both success and failure, so the properties and the panel show the
                // object's actual image state.
                UpdateProperties(true);
                CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
            }
        }

        /// <summary>
        /// An empty field leaves the value unchanged and makes no backup. Otherwise the entered
        /// number is stored doubled, so 5 is kept as 10.
        /// </summary>
        private void maskedTextBoxRectangleSmoothing_Leave(object sender, EventArgs e)
        {
            if(!string.IsNullOrEmpty(maskedTextBoxRectangleSmoothing.Text))
            {
                Backup(SelectedObject.ArrayNumber);
                short intRectangleSmoothing = System.Convert.ToInt16(maskedTextBoxRectangleSmoothing.Text);
                printObject[SelectedObject.ArrayNumber].RectangleSmoothing = System.Convert.ToInt16(intRectangleSmoothing << 1);
            }

            // Redraws only when a text change was recorded by textBox_TextChanged.
            if(propertyChanged == true)
            {
                CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
            }
        }

        /// <summary>
        /// Backup runs before parsing. Text that cannot be parsed as a short restores the field
        /// from the stored height and leaves the object unchanged.
        /// </summary>
        private void maskedTextBoxHeight_Leave(object sender, EventArgs e)
        {
            Backup(SelectedObject.ArrayNumber);

            short valueHeight;

            try
            {
                valueHeight = System.Convert.ToInt16(maskedTextBoxHeight.Text);
            }
            catch(Exception)
            {
                maskedTextBoxHeight.Text = printObject[SelectedObject.ArrayNumber].Height.ToString();
                return;
            }

            // The limit is 10 below the height of all pages together and does not look at the
            // object's Y. With 2 pages of 1100, entering 2195 stores 2190 and writes it back into
            // the field.
            int templateY = (int) (intNumberPages * intTemplateY);

            if(valueHeight + 10 > templateY)
            {
                printObject[SelectedObject.ArrayNumber].Height = (short) (templateY - 10);
                maskedTextBoxHeight.Text = printObject[SelectedObject.ArrayNumber].Height.ToString();
            }
            else
            {
                printObject[SelectedObject.ArrayNumber].Height = valueHeight;
            }

            if(propertyChanged == true)
            {
                CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
            }
        }

        /// <summary>
        /// Width works like height. Bad text is replaced by the stored width, and the limit is the
        /// template width minus 10, checked without the object's X.
        /// </summary>
        private void maskedTextBoxWidth_Leave(object sender, EventArgs e)
        {
            Backup(SelectedObject.ArrayNumber);

            short valueWidth;

            try
            {
                valueWidth = System.Convert.ToInt16(maskedTextBoxWidth.Text);
            }
            catch(Exception)
            {
                maskedTextBoxWidth.Text = printObject[SelectedObject.ArrayNumber].Width.ToString();
                return;
            }

            int templateX = (int) intTemplateX;

            // For an 800-pixel template, an entry of 795 is stored as 790 and shown in the field,
            // while 790 or less is stored as entered.
            if(valueWidth + 10 > templateX)
            {
                printObject[SelectedObject.ArrayNumber].Width = (short) (templateX - 10);
                maskedTextBoxWidth.Text = printObject[SelectedObject.ArrayNumber].Width.ToString();
            }
            else
            {
                printObject[SelectedObject.ArrayNumber].Width = valueWidth;
            }

            if(propertyChanged == true)
            {
                CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
            }
        }
    }
}
