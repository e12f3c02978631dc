/*
 * Draws the form's list of print objects onto a Graphics surface, either as the on-screen editing
 * preview or as one printed page. XCreateGraphics walks the printObject array in order and scales
 * each active, visible object's position and size by dpi into pixels. For each such object it
 * draws, in layers, any image, a barcode (ZXing for the 2D and stacked types, BarcodeLib for the
 * linear ones), a plain or rounded rectangle or an ellipse, a selection frame in preview, its text
 * (rotated text goes through an offscreen bitmap), and a centre line for the no-text line types.
 * It reads form fields such as the preview panel's scroll position, the template size and page
 * count, the margin rectangle, the object and selection pens and the selected object, and clears
 * propertyChanged on each call that has objects to draw.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Ekonomi
{
    public partial class PrintBill : Form
    {
        /// <summary>
        /// Renders every drawable object onto g. When print is false the output is a scrolled
        /// preview that shows only objects whose SecondPage equals secondPage, and it adds page
        /// frames and selection frames. When print is true it shows every object, with Y shifted so
        /// that template number page lands at the top of the surface. dpi multiplies each object's
        /// stored X, Y, Width, Height and LineWidth to give pixels.
        /// </summary>
        private void XCreateGraphics(Graphics g, bool clear, bool print, short page, float dpi, bool secondPage)
        {
            // With no object array nothing at all is drawn, not even the preview's page frames,
            // and propertyChanged keeps its value.
            if ((printObject != null))
            {
                // Reset on every render, so whatever sets this flag has to set it again after the
                // next redraw to mark new changes.
                propertyChanged = false;
                short count;
                int intPictureHeight;
                int intPictureWidth;
                int intXpos;
                int intYpos;

                // Only the preview is wiped to white; a print surface is drawn onto as it is
                // received.
                if ((clear == true && print == false))
                {
                    g.Clear(Color.White);
                }
                // Scroll offsets are subtracted from every coordinate drawn below. They stay zero
                // when printing, so page coordinates are used unshifted.
                short scrollX = 0;
                short scrollY = 0;
                if ((print == false))
                {
                    // Cast to short, so any value is taken modulo 65536 as a signed 16-bit number
                    // before it is subtracted.
                    scrollX = (short) (panelGraphics.HorizontalScroll.Value);
                    scrollY = (short) (panelGraphics.VerticalScroll.Value);
                }

                // One pen is shared by every shape, border line and centre line below; its colour
                // and width are set again for each object before use.
                Pen penLines = new Pen(Color.DarkGray);
                if ((print == false))
                {
                    var pb = new Pen(Color.Black);
                    // Stacks the templates vertically, intTemplateY pixels apart. Each page gets
                    // its margin frame and a black separator one pixel above its top edge.
                    // Example: intTemplateY 1100, i 2, scrollY 300 gives a separator at y = 2200 -
                    // 300 - 1 = 1899.
                    for (int i = 0; i < intNumberPages; i++)
                    {
                        g.DrawRectangle(penObject, rectangleMargin.X - scrollX, rectangleMargin.Y + (intTemplateY * i) - scrollY, rectangleMargin.Width, rectangleMargin.Height);
                        int y = intTemplateY * i - scrollY - 1;
                        g.DrawLine(pb, 0, y, intTemplateX, y);
                    }
                }
                // Objects are drawn in array order, so later objects paint over earlier ones.
                for (count = 0; count < printObject.Length; count++)
                {
                    if (printObject[count].GetActive())
                    {
                        PrintObject pO = printObject[count];
                        if ((pO.Visible == true))
                        {
                            // When printing, every visible object passes this test and the page
                            // offset below chooses what lands on the surface. In preview, only
                            // objects belonging to the requested first or second page are drawn.
                            if ((print == true || (print == false && pO.SecondPage == secondPage)))
                            {
                                // Stored units times dpi, rounded by Convert.ToInt32 to the
                                // nearest integer with ties going to the even value. Example:
                                // Height 1.25 at dpi 96 gives 120; a product of 2.5 gives 2.
                                intPictureHeight = Convert.ToInt32((Convert.ToDouble(pO.Height) * dpi));
                                intPictureWidth = Convert.ToInt32((Convert.ToDouble(printObject[count].Width) * dpi));
                                intXpos = Convert.ToInt32((Convert.ToDouble(printObject[count].X) * dpi));
                                intYpos = Convert.ToInt32((Convert.ToDouble(printObject[count].Y) * dpi));
                                // Moves the object up by whole templates. Example: intTemplateY
                                // 1100 and page 1 turn a scaled Y of 1200 into 100, at the top of
                                // the second template; objects on other templates end up with Y
                                // values outside the printed area.
                                if ((print == true))
                                {
                                    //Set ypos to start on a new template
                                    intYpos -= intTemplateY * page;
                                }


                                // Each object's shape and lines take its GraphicsColor; the
                                // barcode and the text use their own colours.
                                penLines.Color = printObject[count].GraphicsColor;

                                PrintObject p = printObject[count];
                                if ((p.HasImage == true))
                                {
                                    // The image is stretched to exactly the scaled box and drawn
                                    // under any barcode, shape or text of the same object.
                                    g.DrawImage(p.Image, intXpos - scrollX, intYpos - scrollY, intPictureWidth, intPictureHeight);
                                }

                                //'''''''''''''''''''''
                                // BARCODE GENERATION
                                //'''''''''''''''''''''''

                                PrintObject qPrintObject = printObject[count];
                                if ((qPrintObject.Barcode == true))
                                {
                                    Image imgB = null;
                                    // These copies hold the dpi-scaled box size. The preview sizes
                                    // the barcode from them, and both the preview and the print
                                    // path use them for the blank fallback bitmap.
                                    int barcodeHeight = intPictureHeight;
                                    int intWidth = intPictureWidth;
                                    BarcodeTypes barcodeType = qPrintObject.BarcodeType;
                                    // These seven formats go to the ZXing writer; every other type
                                    // takes the BarcodeLib branch. Each of the seven has a case in
                                    // the switch below, so Format is always set here.
                                    if ((barcodeType == BarcodeTypes.MAXICODE || barcodeType == BarcodeTypes.RSS_14 || barcodeType == BarcodeTypes.RSS_EXPANDED || barcodeType == BarcodeTypes.PDF_417 || barcodeType == BarcodeTypes.QR_CODE || barcodeType == BarcodeTypes.DATA_MATRIX || barcodeType == BarcodeTypes.AZTEC))
                                    {
                                        //NEW 2d barcode
                                        ZXing.BarcodeWriter b2 = new ZXing.BarcodeWriter();
                                        switch (printObject[count].BarcodeType)
                                        {
                                            case BarcodeTypes.QR_CODE:
                                                b2.Format = ZXing.BarcodeFormat.QR_CODE;
                                                break;
                                            case BarcodeTypes.DATA_MATRIX:
                                                b2.Format = ZXing.BarcodeFormat.DATA_MATRIX;
                                                break;
                                            case BarcodeTypes.AZTEC:
                                                b2.Format = ZXing.BarcodeFormat.AZTEC;
                                                break;
                                            case BarcodeTypes.PDF_417:
                                                b2.Format = ZXing.BarcodeFormat.PDF_417;
                                                break;
                                            case BarcodeTypes.RSS_EXPANDED:
                                                b2.Format = ZXing.BarcodeFormat.RSS_EXPANDED;
                                                break;
                                            case BarcodeTypes.RSS_14:
                                                b2.Format = ZXing.BarcodeFormat.RSS_14;
                                                break;
                                            case BarcodeTypes.MAXICODE:
                                                b2.Format = ZXing.BarcodeFormat.MAXICODE;
                                                break;
                                        }

                                        //Set barcode dimensions and margin
                                        if ((print == true))
                                        {
                                            // Printing passes the object's raw Width and Height to
                                            // the writer without the dpi factor, while the preview
                                            // passes the dpi-scaled pixel size.
                                            b2.Options.Height = (int) printObject[count].Height;
                                            b2.Options.Width = (int) printObject[count].Width;
                                        }
                                        else
                                        {
                                            b2.Options.Height = barcodeHeight;
                                            b2.Options.Width = intWidth;
                                        }
                                        // The writer adds no extra blank border, so the code fills
                                        // the requested size.
                                        b2.Options.Margin = 0;

                                        try
                                        {
                                            // An empty text in preview is replaced by the fixed
                                            // sample text "EconExact" so that the element still
                                            // shows. When printing, the real text is written even
                                            // when empty, and any rejection by the writer lands in
                                            // the catch below.
                                            if ((print == false && printObject[count].BarcodeText == ""))
                                            {
                                                imgB = b2.Write("EconExact");
                                            }
                                            else
                                            {
                                                imgB = b2.Write(printObject[count].BarcodeText);
                                            }
                                        }
                                        catch (Exception errorGenerateZxingBarcode)
                                        {
                                            // Fallback order when encoding fails: if
                                            // BarcodeErrorGeneric is set, encode the fixed sample
                                            // text. Otherwise, if BarcodeErrorMessage is set,
                                            // encode the exception's message as the barcode
                                            // content. Otherwise use a blank bitmap of the scaled
                                            // box size. The inner catch turns a failing fallback
                                            // into that blank bitmap too.
                                            p = printObject[count];
                                            try
                                            {
                                                if ((p.BarcodeErrorGeneric == true))
                                                {
                                                    imgB = b2.Write("EconExact");
                                                }
                                                else if ((p.BarcodeErrorMessage == true))
                                                {
                                                    imgB = b2.Write(errorGenerateZxingBarcode.Message);
                                                }
                                                else
                                                {
                                                    imgB = new Bitmap(intWidth, barcodeHeight);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                imgB = new Bitmap(intWidth, barcodeHeight);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //OLD 1D barcode
                                        BarcodeLib.TYPE barcodeTypestr;
                                        // A fixed sample value for each linear type. The preview
                                        // always encodes it, and printing encodes it after a
                                        // failure when BarcodeErrorGeneric is set.
                                        string barcodeDefaultError;
                                        // create instance of writer class
                                        BarcodeLib.Barcode b = new BarcodeLib.Barcode();

                                        //set all parameters
                                        b.IncludeLabel = printObject[count].BarcodeIncludeLabel;
                                        b.Alignment = printObject[count].BarcodeAlignmentPositions;
                                        try
                                        {
                                            // A font that cannot be cast or assigned is ignored,
                                            // and the library keeps its own label font.
                                            b.LabelFont = (Font) printObject[count].BarcodeFont;
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        // As in the 2D branch, printing uses the raw Width and
                                        // Height while the preview uses the dpi-scaled size.
                                        if ((print == true))
                                        {
                                            b.Width = (int) printObject[count].Width;
                                            b.Height = (int) printObject[count].Height;
                                        }
                                        else
                                        {
                                            b.Width = intWidth;
                                            b.Height = barcodeHeight;
                                        }
                                        int barcodeRotate = printObject[count].BarcodeRotate;
                                        // For quarter turns, width and height are exchanged before
                                        // encoding, so the barcode is generated with the box's
                                        // sides swapped and the quarter-turn rotation restores the
                                        // box's shape. Example: a 300x80 box at 90 degrees is
                                        // encoded as 80x300. Any value other than 90, 180 or 270
                                        // means no rotation.
                                        if ((barcodeRotate == 90))
                                        {
                                            b.RotateFlipType = RotateFlipType.Rotate90FlipNone;
                                            int swap = b.Width;
                                            b.Width = b.Height;
                                            b.Height = swap;
                                        }
                                        else if ((barcodeRotate == 180))
                                        {
                                            b.RotateFlipType = RotateFlipType.Rotate180FlipNone;
                                        }
                                        else if ((barcodeRotate == 270))
                                        {
                                            b.RotateFlipType = RotateFlipType.Rotate270FlipNone;
                                            int swap = b.Width;
                                            b.Width = b.Height;
                                            b.Height = swap;
                                        }
                                        else
                                        {
                                            b.RotateFlipType = RotateFlipType.RotateNoneFlipNone;
                                        }
                                        // Colours and label placement come from the object; the
                                        // library applies them when it encodes.
                                        b.BackColor = printObject[count].BarcodeBackColor;
                                        b.ForeColor = printObject[count].BarcodeForeColor;
                                        b.LabelPosition = printObject[count].BarcodeLabelPositions;

                                        // Maps each linear type to the library's type and its
                                        // sample value. Any type not listed falls to the default,
                                        // which uses USD8 and a ten-digit sample.
                                        switch (printObject[count].BarcodeType)
                                        {
                                            case BarcodeTypes.BOOKLAND:
                                                barcodeTypestr = BarcodeLib.TYPE.BOOKLAND;
                                                barcodeDefaultError = "978012345678";
                                                break;
                                            case BarcodeTypes.Codabar:
                                                barcodeTypestr = BarcodeLib.TYPE.Codabar;
                                                barcodeDefaultError = "A1234567890B";
                                                break;
                                            case BarcodeTypes.CODE11:
                                                barcodeTypestr = BarcodeLib.TYPE.CODE11;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.CODE128:
                                                barcodeTypestr = BarcodeLib.TYPE.CODE128;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.CODE128A:
                                                barcodeTypestr = BarcodeLib.TYPE.CODE128A;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.CODE128B:
                                                barcodeTypestr = BarcodeLib.TYPE.CODE128B;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.CODE128C:
                                                barcodeTypestr = BarcodeLib.TYPE.CODE128C;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.CODE39:
                                                barcodeTypestr = BarcodeLib.TYPE.CODE39;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.CODE39_Mod43:
                                                barcodeTypestr = BarcodeLib.TYPE.CODE39_Mod43;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.CODE39Extended:
                                                barcodeTypestr = BarcodeLib.TYPE.CODE39Extended;
                                                barcodeDefaultError = "ABCDEF123456";
                                                break;
                                            case BarcodeTypes.CODE93:
                                                barcodeTypestr = BarcodeLib.TYPE.CODE93;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.EAN13:
                                                barcodeTypestr = BarcodeLib.TYPE.EAN13;
                                                barcodeDefaultError = "123456789012";
                                                break;
                                            case BarcodeTypes.EAN8:
                                                barcodeTypestr = BarcodeLib.TYPE.EAN8;
                                                barcodeDefaultError = "1234567";
                                                break;
                                            case BarcodeTypes.FIM:
                                                barcodeTypestr = BarcodeLib.TYPE.FIM;
                                                barcodeDefaultError = "A";
                                                break;
                                            case BarcodeTypes.Industrial2of5:
                                                barcodeTypestr = BarcodeLib.TYPE.Industrial2of5;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.Interleaved2of5:
                                                barcodeTypestr = BarcodeLib.TYPE.Interleaved2of5;
                                                barcodeDefaultError = "123456";
                                                break;
                                            case BarcodeTypes.ISBN:
                                                barcodeTypestr = BarcodeLib.TYPE.ISBN;
                                                barcodeDefaultError = "978123456789";
                                                break;
                                            case BarcodeTypes.ITF14:
                                                barcodeTypestr = BarcodeLib.TYPE.ITF14;
                                                barcodeDefaultError = "1234567890123";
                                                break;
                                            case BarcodeTypes.JAN13:
                                                barcodeTypestr = BarcodeLib.TYPE.JAN13;
                                                barcodeDefaultError = "490123456789";
                                                break;
                                            case BarcodeTypes.LOGMARS:
                                                barcodeTypestr = BarcodeLib.TYPE.LOGMARS;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.Modified_Plessey:
                                                barcodeTypestr = BarcodeLib.TYPE.Modified_Plessey;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.MSI_2Mod10:
                                                barcodeTypestr = BarcodeLib.TYPE.MSI_2Mod10;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.MSI_Mod10:
                                                barcodeTypestr = BarcodeLib.TYPE.MSI_Mod10;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.MSI_Mod11:
                                                barcodeTypestr = BarcodeLib.TYPE.MSI_Mod11;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.MSI_Mod11_Mod10:
                                                barcodeTypestr = BarcodeLib.TYPE.MSI_Mod11_Mod10;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.PHARMACODE:
                                                barcodeTypestr = BarcodeLib.TYPE.PHARMACODE;
                                                barcodeDefaultError = "12345";
                                                break;
                                            case BarcodeTypes.PostNet:
                                                barcodeTypestr = BarcodeLib.TYPE.PostNet;
                                                barcodeDefaultError = "123456789";
                                                break;
                                            case BarcodeTypes.Standard2of5:
                                                barcodeTypestr = BarcodeLib.TYPE.Standard2of5;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.TELEPEN:
                                                barcodeTypestr = BarcodeLib.TYPE.TELEPEN;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.UCC12:
                                                barcodeTypestr = BarcodeLib.TYPE.UCC12;
                                                barcodeDefaultError = "12345678901";
                                                break;
                                            case BarcodeTypes.UCC13:
                                                barcodeTypestr = BarcodeLib.TYPE.UCC13;
                                                barcodeDefaultError = "123456789012";
                                                break;
                                            case BarcodeTypes.UNSPECIFIED:
                                                barcodeTypestr = BarcodeLib.TYPE.UNSPECIFIED;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                            case BarcodeTypes.UPC_SUPPLEMENTAL_2DIGIT:
                                                barcodeTypestr = BarcodeLib.TYPE.UPC_SUPPLEMENTAL_2DIGIT;
                                                barcodeDefaultError = "12";
                                                break;
                                            case BarcodeTypes.UPC_SUPPLEMENTAL_5DIGIT:
                                                barcodeTypestr = BarcodeLib.TYPE.UPC_SUPPLEMENTAL_5DIGIT;
                                                barcodeDefaultError = "12345";
                                                break;
                                            case BarcodeTypes.UPCA:
                                                barcodeTypestr = BarcodeLib.TYPE.UPCA;
                                                barcodeDefaultError = "12345678901";
                                                break;
                                            case BarcodeTypes.UPCE:
                                                barcodeTypestr = BarcodeLib.TYPE.UPCE;
                                                barcodeDefaultError = "012100123456";
                                                break;
                                            default:
                                                barcodeTypestr = BarcodeLib.TYPE.USD8;
                                                barcodeDefaultError = "1234567890";
                                                break;
                                        }

                                        // Only printing encodes the object's own text, after it
                                        // passes through ValidateBarcodeString for its type. The
                                        // preview always shows the sample value, so it reflects
                                        // the type, size and styling but not the content.
                                        if ((print == true))
                                        {
                                            try
                                            {
                                                p = printObject[count];
                                                imgB = b.Encode(barcodeTypestr, ValidateBarcodeString(p.BarcodeType, p.BarcodeText));
                                            }
                                            catch (Exception errorGenerateBarcode)
                                            {
                                                try
                                                {
                                                    // Unlike the 2D branch, there is no option here to
                                                    // encode the error message: either the sample value
                                                    // or a blank bitmap of the scaled size.
                                                    if ((printObject[count].BarcodeErrorGeneric == true))
                                                    {
                                                        imgB = b.Encode(barcodeTypestr, barcodeDefaultError);
                                                    }
                                                    else
                                                    {
                                                        imgB = new Bitmap(intWidth, barcodeHeight);
                                                    }
                                                }
                                                catch (Exception x)
                                                {
                                                    imgB = new Bitmap(intWidth, barcodeHeight);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // Preview encoding of the sample value; if even that
                                                // fails, a blank bitmap of the scaled box size is
                                                // drawn instead.
                                                imgB = b.Encode(barcodeTypestr, barcodeDefaultError);
                                            }
                                            catch (Exception x)
                                            {
                                                imgB = new Bitmap(intWidth, barcodeHeight);
                                            }
                                        }
                                    }

                                    // The barcode is drawn at the image's own size, with no target
                                    // width or height, so its size is set by the writer options
                                    // above and not by the object's box. Drawing errors are
                                    // ignored.
                                    if ((imgB != null))
                                    {
                                        try
                                        {
                                            g.DrawImage(imgB, intXpos - scrollX, intYpos - scrollY);
                                        }
                                        catch (Exception x)
                                        {
                                        }
                                    }
                                }

                                //'''''''''''''''''''''
                                // RECTANGLE/CIRCLE GENERATION
                                //'''''''''''''''''''''''
                                PrintObject oPrintObject = printObject[count];
                                // Rectangle takes priority over Circle when both flags are set;
                                // the shape is drawn over any image and barcode.
                                if ((oPrintObject.Rectangle == true))
                                {
                                    short rectangleSmoothing = oPrintObject.RectangleSmoothing;
                                    // Rounded corners are used only when there is no image; with
                                    // an image set, a plain rectangle is drawn whatever the
                                    // smoothing value.
                                    if ((rectangleSmoothing > 0 && oPrintObject.HasImage == false))
                                    {
                                        // The corner radius is clamped to half of each side, so
                                        // opposite arcs meet at most. Example: a 200x60 box with
                                        // smoothing 40 is clamped to 30.
                                        if ((rectangleSmoothing > intPictureHeight / 2))
                                        {
                                            rectangleSmoothing = (short) (intPictureHeight / 2);
                                        }
                                        if ((rectangleSmoothing > intPictureWidth / 2))
                                        {
                                            rectangleSmoothing = (short) (intPictureWidth / 2);
                                        }

                                        // Widens each arc for thicker lines. Convert.ToInt16
                                        // rounds LineWidth squared times 0.1, and the negated
                                        // result moves the start angle back. Example: LineWidth 3
                                        // gives 0.9, rounded to 1, so rsmthAdj is -1, s is 46 and
                                        // the sweep sE is 92. Each arc then starts one degree
                                        // early and ends one degree late around its 90-degree
                                        // corner.
                                        short rsmthAdj = (short) (-(Convert.ToInt16(Math.Pow(oPrintObject.LineWidth, 2.0) * 0.1)));
                                        short s = (short) ((90 / 2) - rsmthAdj);
                                        short sE = (short) (s + s);
                                        // The arcs use a pen 0.3 units wider (before dpi scaling)
                                        // than the straight edges drawn after them.
                                        penLines.Width = Convert.ToSingle((printObject[count].LineWidth + 0.3) * dpi);
                                        // c is the diameter, twice the radius. Each corner arc is
                                        // traced inside a c-by-c square at its corner. Example:
                                        // posX 100, width 200 and c 60 put the right-hand squares
                                        // at x = 240.
                                        int c = (rectangleSmoothing * 2);
                                        int posY = intYpos - scrollY;
                                        int posX = intXpos - scrollX;
                                        int arcRight = intPictureWidth + (intXpos - scrollX - c);
                                        // GDI+ measures angles clockwise from the positive x axis,
                                        // so the start angles 180, 270, 90 and 0 pick the
                                        // top-left, top-right, bottom-left and bottom-right
                                        // quarters.
                                        g.DrawArc(penLines, posX, posY, c, c, 180 + rsmthAdj, sE);
                                        g.DrawArc(penLines, arcRight, posY, c, c, 270 + rsmthAdj, sE);
                                        int arcBottom = intPictureHeight + (intYpos - scrollY - c);
                                        g.DrawArc(penLines, posX, arcBottom, c, c, 90 + rsmthAdj, sE);
                                        g.DrawArc(penLines, arcRight, arcBottom, c, c, rsmthAdj, sE);

                                        penLines.Width = (float) ((double) printObject[count].LineWidth * (double) dpi);
                                        // Straight edges run between the arcs, from x + radius to
                                        // x + width - radius on the top and bottom, and likewise
                                        // on the sides.
                                        int xEnd = intPictureWidth + (intXpos - rectangleSmoothing - scrollX);
                                        int xStart = intXpos + (rectangleSmoothing - scrollX);
                                        g.DrawLine(penLines, xStart, posY, xEnd, posY);
                                        g.DrawLine(penLines, xStart, intPictureHeight + posY, xEnd, intPictureHeight + posY);
                                        int yBottom = intPictureHeight + (intYpos - rectangleSmoothing - scrollY);
                                        int yTop = intYpos + (rectangleSmoothing - scrollY);
                                        g.DrawLine(penLines, posX, yTop, posX, yBottom);
                                        g.DrawLine(penLines, intPictureWidth + posX, yTop, intPictureWidth + posX, yBottom);
                                    }
                                    else
                                    {

                                        //Normal rectangle
                                        penLines.Width = (float) (((double) (oPrintObject.LineWidth)) * (double) (dpi));
                                        g.DrawRectangle(penLines, intXpos - scrollX, intYpos - scrollY, intPictureWidth, intPictureHeight);

                                    }
                                }
                                else if ((oPrintObject.Circle == true))
                                {
                                    //If shape is not a rectangle but a circle
                                    penLines.Width = (float) (((double) (oPrintObject.LineWidth)) * (double) (dpi));
                                    g.DrawEllipse(penLines, intXpos - scrollX, intYpos - scrollY, intPictureWidth, intPictureHeight);
                                }

                                //'''''''''''''''''''''
                                // EDITING AIDS
                                //'''''''''''''''''''''''
                                if ((print == false))
                                {
                                    // Preview-only frame around the object. It sits LineWidth
                                    // rounded to a whole number, halved with integer division,
                                    // plus 2 pixels outside the box, without dpi scaling. Example:
                                    // LineWidth 3 gives 3 / 2 + 2 = 3, so the frame is 6 pixels
                                    // larger in each dimension. The selected object gets
                                    // penSelected.
                                    short borderSpacing = (short) (Convert.ToInt16(printObject[count].LineWidth) / 2 + 2);
                                    Pen pBorder = (SelectedObject.Type == ObjectTypes.Object && SelectedObject.ArrayNumber == count) ? penSelected : penObject;
                                    int borderDimensions = borderSpacing * 2;
                                    g.DrawRectangle(pBorder, intXpos - borderSpacing - scrollX, intYpos - borderSpacing - scrollY,
                                    borderDimensions + intPictureWidth, borderDimensions + intPictureHeight);
                                }
                                //'''''''''''''''''''''
                                // TEXT GENERATION
                                //'''''''''''''''''''''''
                                String objectText = printObject[count].Text;

                                // Text is drawn last, above the object's image, barcode and shape.
                                if ((!String.IsNullOrEmpty(objectText)))
                                {
                                    StringFormat stringFormat = new StringFormat();
                                    if ((printObject[count].TextVertical == true))
                                        stringFormat.FormatFlags = StringFormatFlags.DirectionVertical;
                                    stringFormat.LineAlignment = printObject[count].TextStringFormat.LineAlignment;
                                    stringFormat.Alignment = printObject[count].TextStringFormat.Alignment;
                                    PrintObject pDimensions = printObject[count];
                                    // The text box is inset from the object's box on every side by
                                    // 0.3 times RectangleSmoothing plus half the LineWidth, using
                                    // stored units without dpi. Example: smoothing 10 and
                                    // LineWidth 2 give an inset of 4, so a 200-pixel-wide box
                                    // leaves 192 for text.
                                    double smoothing = pDimensions.RectangleSmoothing * 0.3 + pDimensions.LineWidth * 0.5;
                                    double pad = smoothing * 2;
                                    short l = Convert.ToInt16(intPictureWidth - pad);
                                    short t = Convert.ToInt16(intPictureHeight - pad);
                                    if (l == 0) //To avoid dividing by 0!
                                    {
                                        l = 1;
                                    }
                                    if (t == 0) //To avoid dividing by 0
                                    {
                                        t = 1;
                                    }
                                    Size partitionSize = new Size(l, t);
                                    // The start point is moved by the same inset and rounded to
                                    // the nearest pixel.
                                    Point partitionStart = new Point(Convert.ToInt32(intXpos - scrollX + smoothing), Convert.ToInt32(intYpos - scrollY + smoothing));
                                    Rectangle partition = new Rectangle(partitionStart, partitionSize);
                                    Rectangle rectangle = partition;
                                    Brush textColor = new SolidBrush(printObject[count].TextColor);

                                    // Rotated text is first drawn into a separate bitmap at a
                                    // higher resolution, then that bitmap is drawn onto g at the
                                    // text box's top-left corner.
                                    if ((printObject[count].Rotate != 0))
                                    {
                                        //ROTATED TEXT!!!
                                        double imgTranslationX;
                                        double imgTranslationY;

                                        double rectWidth = rectangle.Width; //For simple calculations
                                        double rectHeight = rectangle.Height;
                                        Bitmap bm = null;
                                        Graphics gBm = null;
                                        const double preferedDpi = 600;
                                        double preferedScalingFactor;
                                        double scalingFactor = 0;
                                        var boolOptimiseresolution = true;

                                        // Preview with boolOptimizePerformance uses 96, a scaling
                                        // factor of 1 that gives one bitmap pixel per surface
                                        // pixel; otherwise the bitmap targets 600, a factor of
                                        // 6.25.
                                        if ((boolOptimizePerformance == true && print == false))
                                        {
                                            preferedScalingFactor = 96;
                                        }
                                        else
                                        {
                                            preferedScalingFactor = preferedDpi;
                                        }

                                        // Retries with half the resolution whenever making the
                                        // bitmap or its Graphics throws, for example when a scaled
                                        // side exceeds the 32767 that Convert.ToInt16 allows.
                                        // Example: a 6000-pixel-wide box at 600 needs 37500 and
                                        // fails; at 300 it needs 18750 and succeeds.
                                        while ((boolOptimiseresolution == true))
                                        {
                                            try
                                            {
                                                scalingFactor = preferedScalingFactor / 96;
                                                // Sides below one pixel are raised to one so the
                                                // bitmap always has a size.
                                                if ((rectWidth < 1))
                                                {
                                                    rectWidth = 1;
                                                }
                                                if ((rectHeight < 1))
                                                {
                                                    rectHeight = 1;
                                                }
                                                bm = new Bitmap((int) Convert.ToInt16(scalingFactor * rectWidth), (int) Convert.ToInt16(scalingFactor * rectHeight));
                                                // The bitmap's resolution matches its scale. Drawing
                                                // it later with only a position makes GDI+ size it
                                                // from that resolution, so the extra pixels shrink
                                                // back to about the text box's size on a 96-dpi
                                                // surface.
                                                bm.SetResolution(Convert.ToInt16(preferedScalingFactor), Convert.ToInt16(preferedScalingFactor));
                                                gBm = Graphics.FromImage(bm);
                                                boolOptimiseresolution = false;
                                                break;
                                            }
                                            catch (Exception er)
                                            {
                                                preferedScalingFactor = preferedScalingFactor * 0.5;
                                                try
                                                {
                                                    // Empty using blocks just dispose whatever the
                                                    // failed attempt created before the next try.
                                                    using ((IDisposable) (bm))
                                                    {
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    using ((IDisposable) (gBm))
                                                    { }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }

                                        imgTranslationX = 0;
                                        imgTranslationY = 0;
                                        short d = printObject [count].Rotate;

                                        // Chooses how far to shift the origin, as fractions of the
                                        // bitmap's width and height, so the text rotated by d
                                        // degrees starts from a corner that keeps it inside the
                                        // bitmap. Example: d = 45 shifts right by half the width;
                                        // d = 135 shifts the full width right and half the height
                                        // down; d = 225 shifts half the width and the full height.
                                        // An angle of 360 or more leaves both shifts at zero.
                                        if (d < 91)
                                        {
                                            imgTranslationX = (Convert.ToDouble(d)) / 90;
                                        }
                                        else if (d > 90 && d < 181) //2nd quadrant 91 - 180
                                        {
                                            imgTranslationX = 1;
                                            imgTranslationY = (Convert.ToDouble(d) - 90) / 90;
                                        }
                                        else if (d > 180 && d < 271)
                                        {
                                            imgTranslationX = (270 - Convert.ToDouble(d)) / 90;
                                            imgTranslationY = 1;
                                        }
                                        else if ((d > 270 && d < 360))
                                        {
                                            imgTranslationX = 0;
                                            imgTranslationY = (360 - Convert.ToDouble(d)) / 90;
                                        }


                                        // The layout box for DrawString, in bitmap pixels, has the
                                        // same unrotated size as the bitmap; the transforms below
                                        // rotate it into place.
                                        Size rectangle2Size = new Size(
                                        (int) (Convert.ToInt16(rectangle.Width * scalingFactor)),
                                        (int) (Convert.ToInt16(rectangle.Height * scalingFactor)));
                                        Point rect2Start = new Point(0, 0);
                                        Rectangle rectangle2 = new Rectangle(rect2Start, rectangle2Size);

                                        // Translation is applied before rotation, so the rotation
                                        // turns around the shifted origin.
                                        gBm.TranslateTransform((float) Convert.ToInt16(scalingFactor * rectWidth * imgTranslationX), (float) Convert.ToInt16(scalingFactor * rectHeight * imgTranslationY));
                                        gBm.RotateTransform(printObject[count].Rotate);

                                        // These quality settings affect only the offscreen bitmap,
                                        // not g.
                                        gBm.CompositingMode = CompositingMode.SourceOver;
                                        gBm.CompositingQuality = CompositingQuality.GammaCorrected;
                                        gBm.InterpolationMode = InterpolationMode.HighQualityBicubic;
                                        gBm.SmoothingMode = SmoothingMode.HighQuality;
                                        gBm.PixelOffsetMode = PixelOffsetMode.HighQuality;

                                        gBm.DrawString(objectText, printObject[count].Font, textColor, (RectangleF) rectangle2, stringFormat);

                                        Point rectangleStart = new Point(rectangle.X, rectangle.Y);
                                        g.DrawImage(bm, rectangleStart);

                                        // Empty using blocks dispose the bitmap and its Graphics
                                        // once the image has been drawn onto g.
                                        using ((IDisposable) (bm))
                                        {
                                        }
                                        using ((IDisposable) (gBm))
                                        {
                                        }
                                    }
                                    else
                                    {
                                        // Unrotated text goes straight onto g inside the padded
                                        // box, wrapped and aligned by the object's
                                        // TextStringFormat alignments.
                                        RectangleF r = (RectangleF) rectangle;
                                        g.DrawString(objectText, printObject[count].Font, textColor, r, stringFormat);
                                    }

                                    // Disposes the per-object StringFormat created above.
                                    using ((IDisposable) (stringFormat))
                                    {
                                    }
                                }
                                //'''''''''''''''''''''
                                // CROSS GENERATION
                                //'''''''''''''''''''''''
                                PrintObject dPrintObject = printObject[count];
                                // The two no-text types draw a single centre line across the
                                // object's box: horizontal through its middle, or vertical through
                                // its centre. Example: Y 100 and height 40 place the horizontal
                                // line at 120.
                                if ((dPrintObject.Type == TextTypes.NoTextHorizontal))
                                {
                                    float firstParam = (float) (((double) (dPrintObject.LineWidth)) * (double) (dpi));
                                    penLines.Width = firstParam;
                                    penLines.Color = printObject[count].GraphicsColor;
                                    int lineYpos = intYpos + (intPictureHeight / 2 - scrollY);
                                    int horizontalLineX = intXpos - scrollX;
                                    g.DrawLine(penLines, horizontalLineX, lineYpos, horizontalLineX + intPictureWidth, lineYpos);
                                }
                                else if ((dPrintObject.Type == TextTypes.NoTextVertical))
                                {
                                    float lowPowerPlusZ = (float) (((double) (dPrintObject.LineWidth)) * (double) (dpi));
                                    penLines.Width = lowPowerPlusZ;
                                    penLines.Color = printObject[count].GraphicsColor;
                                    int verticalLineY = intYpos - scrollY;
                                    int verticalLineX = intXpos + (intPictureWidth / 2 - scrollX);
                                    g.DrawLine(penLines, verticalLineX, verticalLineY, verticalLineX, verticalLineY + intPictureHeight);
                                }
                            }
                        }
                    }
                    // The loop ends at the first inactive object, so any objects placed after it
                    // in the array are never drawn, even if they are active.
                    if (!(printObject[count].GetActive()))
                    {
                        break;
                    }
                }
            }
        }
    }
}
