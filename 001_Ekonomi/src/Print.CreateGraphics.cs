/*
 * Draws the layout's print objects onto a Graphics surface, which is either the on-screen editing
 * panel or a printer page. In screen mode it can clear the surface, subtracts the panel's scroll
 * offsets, draws page margins and page-break lines, draws a frame around each object (highlighting
 * the selected one) and fills barcodes with sample data. In print mode scroll offsets stay zero,
 * every visible object is shifted up by whole page heights for the requested page, and barcodes
 * encode the object's real text. Each object's position and size are scaled by dpi once and then
 * reused by every drawing step in a fixed order: image, barcode, rectangle or circle, selection
 * frame, text (rotated text goes through an offscreen bitmap), then a centred line for line-only
 * objects. A single pen is reused for all objects, so each shape sets the pen's width before it
 * draws.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Cryptography;

namespace Ekonomi
{
    public partial class Print : System.Windows.Forms.Form
    {
        /// <summary>
        /// Renders every entry of printObject into g and does nothing when the array is null. The
        /// clear flag only matters on screen, and page is only used when printing. dpi multiplies
        /// each object's X, Y, Width and Height to get pixels. secondPage is only used on screen,
        /// to choose which of the two object sets is shown; when printing, every visible active
        /// object is drawn whatever its SecondPage value.
        /// </summary>
        private void XCreateGraphics(System.Drawing.Graphics g, [MarshalAs(UnmanagedType.U1)] bool clear, [MarshalAs(UnmanagedType.U1)] bool print, Int16 page, float dpi, [MarshalAs(UnmanagedType.U1)] bool secondPage)
        {
            // intTempWidth, intTempHeight, intTemp1 (x) and intTemp2 (y) hold the current object's
            // dpi-scaled box, and every drawing step for that object reuses them.
            int intTempWidth;
            int intTempHeight;

            int intTemp1;
            int intTemp2;

            // double1 is reused for unrelated values: the line width in the rounded-corner step
            // and the text inset in the text step.
            double double1;
            double double2;
            double double3;

            double dDraw1;

            if (printObject != null)
            {
                // The propertyChanged flag is reset at the start of every redraw that has objects
                // to draw.
                propertyChanged = false;

                //Clear out the graphics area
                if (clear == true && !print)
                {
                    // Clearing only happens on screen and only when the caller asks for it, so a
                    // printer page is never cleared here.
                    g.Clear(System.Drawing.Color.White);
                }

                // Both offsets stay zero when printing, so every "- intPanelScroll" subtraction
                // below leaves printer coordinates unchanged.
                Int16 intPanelScrollX = 0;
                Int16 intPanelScrollY = 0;

                if (!print)
                {
                    intPanelScrollX = (Int16)panelGraphics.HorizontalScroll.Value;
                    intPanelScrollY = (Int16)panelGraphics.VerticalScroll.Value;
                }

                // penText is the one pen used for every outline, arc and line below. Its Color is
                // set per object and its Width is set right before each shape, so a shape that
                // skipped the width assignment would inherit the previous object's width.
                Pen penMargin = new Pen(Color.DarkGray);
                Pen penText = new Pen(Color.DarkGray);

                //Draw the page breaks
                if (!print)
                {
                    // The page-break pen is only created in screen mode and is disposed right
                    // after the loop.
                    Pen penPageBreak = new Pen(Color.Black);

                    // Draws one margin rectangle per page, each shifted down by intTemplateY. For
                    // example, with intTemplateY 1100 and no scrolling, the second page's margin
                    // (c = 1) starts at rectangleMargin.Y + 1100.
                    for (short c = 0; c < intNumberPages; c = (short)(c + 1))
                    {
                        g.DrawRectangle(penObject, rectangleMargin.X - intPanelScrollX, (rectangleMargin.Y + ((intTemplateY * c) - intPanelScrollY)), rectangleMargin.Width, rectangleMargin.Height);

                        // The break line sits one pixel above each page's top edge and spans the
                        // template width. For c = 0 with no scrolling it lies at y = -1, just
                        // outside the visible area.
                        intTemp2 = (intTemplateY * c) - (intPanelScrollY + 1);
                        g.DrawLine(penPageBreak, 0, intTemp2, intTemplateX, intTemp2);

                    }
                    penPageBreak.Dispose();
                }

                //Go through each of the objects and draw them on the screen (or printer)
                for (short c = 0; c < printObject.Length; c = (short)(c + 1))
                {
                    // Only active entries are drawn, and the else branch ends the whole loop at
                    // the first inactive entry.
                    if (printObject[c].GetActive() == true)
                    {
                        PrintObject poObject = printObject[c];
                        if (poObject.Visible == true)
                        {
                            // Printing ignores SecondPage. On screen, an object is drawn only when
                            // its SecondPage flag equals the view that was requested.
                            if (print == true || (!print && printObject[c].SecondPage == secondPage))
                            {
                                // Scales the model values to pixels. For example, Height 1.5 at
                                // dpi 100 gives 150. Convert.ToInt32 rounds to the nearest
                                // integer, with halves going to the even value.
                                intTempHeight = System.Convert.ToInt32(System.Convert.ToDouble(poObject.Height) * dpi);
                                intTempWidth = System.Convert.ToInt32(System.Convert.ToDouble(printObject[c].Width) * dpi);
                                intTemp1 = System.Convert.ToInt32(System.Convert.ToDouble(printObject[c].X) * dpi);
                                intTemp2 = System.Convert.ToInt32(System.Convert.ToDouble(printObject[c].Y) * dpi);

                                if (print == true)
                                {
                                    // When printing, Y is shifted up by whole page heights so that
                                    // the requested page starts at y = 0. For example, with
                                    // intTemplateY 1100, page 1 and a scaled Y of 1500, the object
                                    // is drawn at 400. Objects from other pages end up with
                                    // negative coordinates or ones beyond the page height.
                                    intTemp2 = intTemp2 - (intTemplateY * page);
                                }

                                // The pen takes the object's GraphicsColor here, and the shape and
                                // line steps below use that color.
                                penText.Color = printObject[c].GraphicsColor;

                                //Draw Image
                                if (poObject.HasImage == true)
                                {
                                    // The image is stretched to fill the object's scaled box.
                                    g.DrawImage(poObject.Image, intTemp1 - intPanelScrollX, intTemp2 - intPanelScrollY, intTempWidth, intTempHeight);
                                }

                                //Draw Barcode
                                if (printObject[c].Barcode == true)
                                {
                                    Image imageBar = null;

                                    Int32 intWidth = intTempWidth;
                                    Int32 intHeight = intTempHeight;

                                    // Two generators are used: the 2D and RSS symbologies listed
                                    // here go through ZXing, and every other type falls to the
                                    // BarcodeLib branch.
                                    switch (printObject[c].BarcodeType)
                                    {
                                        //ZXing.net
                                        case BarcodeTypes.MAXICODE:
                                        case BarcodeTypes.RSS_14:
                                        case BarcodeTypes.RSS_EXPANDED:
                                        case BarcodeTypes.PDF_417:
                                        case BarcodeTypes.QR_CODE:
                                        case BarcodeTypes.DATA_MATRIX:
                                        case BarcodeTypes.AZTEC:
                                            {
                                                ZXing.BarcodeWriter zw = new ZXing.BarcodeWriter();

                                                // The outer case list guarantees that exactly one of
                                                // these inner cases matches.
                                                switch (printObject[c].BarcodeType)
                                                {
                                                    case BarcodeTypes.QR_CODE: zw.Format = ZXing.BarcodeFormat.QR_CODE; break;
                                                    case BarcodeTypes.DATA_MATRIX: zw.Format = ZXing.BarcodeFormat.DATA_MATRIX; break;
                                                    case BarcodeTypes.AZTEC: zw.Format = ZXing.BarcodeFormat.AZTEC; break;
                                                    case BarcodeTypes.PDF_417: zw.Format = ZXing.BarcodeFormat.PDF_417; break;
                                                    case BarcodeTypes.RSS_EXPANDED: zw.Format = ZXing.BarcodeFormat.RSS_EXPANDED; break;
                                                    case BarcodeTypes.RSS_14: zw.Format = ZXing.BarcodeFormat.RSS_14; break;
                                                    case BarcodeTypes.MAXICODE: zw.Format = ZXing.BarcodeFormat.MAXICODE; break;
                                                }

                                                //Make sure there are some dimensions in the barcode
                                                if (print == true)
                                                {
                                                    // Printing passes the object's raw, unscaled Width
                                                    // and Height, while the screen passes the dpi-scaled
                                                    // size. The image is later drawn at its own pixel
                                                    // size, so these options decide how large the
                                                    // barcode appears.
                                                    zw.Options.Height = (Int32)printObject[c].Height;
                                                    zw.Options.Width = (Int32)printObject[c].Width;
                                                }
                                                else
                                                {
                                                    zw.Options.Height = intTempHeight;
                                                    zw.Options.Width = intTempWidth;
                                                }

                                                // A zero margin means no quiet zone is added, so the
                                                // code starts exactly at the object's top-left
                                                // corner.
                                                zw.Options.Margin = 0;

                                                try
                                                {
                                                    // On screen, empty text is swapped for a fixed
                                                    // placeholder string so the layout still shows a
                                                    // barcode. When printing, empty text goes to the
                                                    // writer unchanged, and if that throws, the fallback
                                                    // below applies.
                                                    if (!print && printObject[c].BarcodeText == "")
                                                    {
                                                        imageBar = zw.Write("EconExact");
                                                    }
                                                    else
                                                    {
                                                        imageBar = zw.Write(printObject[c].BarcodeText);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // Fallback order on an encoding error: with
                                                    // BarcodeErrorGeneric set, the placeholder string is
                                                    // encoded; otherwise, with BarcodeErrorMessage set,
                                                    // the exception's message text is encoded; otherwise
                                                    // an empty bitmap of the scaled size is used.
                                                    PrintObject po = printObject[c];
                                                    try
                                                    {
                                                        if (po.BarcodeErrorGeneric == true)
                                                        {
                                                            imageBar = zw.Write("EconExact");
                                                        }
                                                        else if (po.BarcodeErrorMessage == true)
                                                        {
                                                            imageBar = zw.Write(ex.Message);
                                                        }
                                                        else
                                                        {
                                                            imageBar = new Bitmap(intTempWidth, intTempHeight);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // If the fallback encoding also fails, an empty
                                                        // bitmap of the scaled size is used instead.
                                                        imageBar = new Bitmap(intTempWidth, intTempHeight);
                                                    }
                                                }

                                                break;
                                            }

                                        //BarcodeLib
                                        default:
                                            {
                                                // The BarcodeLib branch handles every BarcodeTypes
                                                // value not listed above, including the linear
                                                // symbologies.
                                                BarcodeLib.Barcode barcodeObject = new BarcodeLib.Barcode();

                                                barcodeObject.IncludeLabel = printObject[c].BarcodeIncludeLabel;
                                                barcodeObject.Alignment = printObject[c].BarcodeAlignmentPositions;
                                                try
                                                {
                                                    // If the stored font can't be cast to a Font, the
                                                    // exception is swallowed and the library's default
                                                    // label font stays in place.
                                                    barcodeObject.LabelFont = (Font)printObject[c].BarcodeFont;
                                                }
                                                catch (Exception ex) { }

                                                // As in the ZXing branch, printing uses the raw
                                                // Width and Height, while the screen uses intWidth
                                                // and intHeight, which are copies of the dpi-scaled
                                                // size.
                                                if (print == true)
                                                {
                                                    barcodeObject.Width = (Int32)printObject[c].Width;
                                                    barcodeObject.Height = (Int32)printObject[c].Height;
                                                }
                                                else
                                                {
                                                    barcodeObject.Width = intWidth;
                                                    barcodeObject.Height = intHeight;
                                                }

                                                int intTemp3 = printObject[c].BarcodeRotate;

                                                // For quarter turns (90 and 270), Width and Height
                                                // are swapped before encoding. 180 keeps the sizes,
                                                // and any other value means no rotation.
                                                if (intTemp3 == 90)
                                                {
                                                    barcodeObject.RotateFlipType = System.Drawing.RotateFlipType.Rotate90FlipNone;
                                                    int intTemp = barcodeObject.Width;
                                                    barcodeObject.Width = barcodeObject.Height;
                                                    barcodeObject.Height = intTemp;
                                                }
                                                else if (intTemp3 == 180)
                                                {
                                                    barcodeObject.RotateFlipType = System.Drawing.RotateFlipType.Rotate180FlipNone;
                                                }
                                                else if (intTemp3 == 270)
                                                {
                                                    barcodeObject.RotateFlipType = System.Drawing.RotateFlipType.Rotate270FlipNone;
                                                    int intTemp = barcodeObject.Width;
                                                    barcodeObject.Width = barcodeObject.Height;
                                                    barcodeObject.Height = intTemp;
                                                }
                                                else
                                                {
                                                    barcodeObject.RotateFlipType = System.Drawing.RotateFlipType.RotateNoneFlipNone;
                                                }

                                                barcodeObject.BackColor = printObject[c].BarcodeBackColor;
                                                barcodeObject.ForeColor = printObject[c].BarcodeForeColor;

                                                barcodeObject.LabelPosition = printObject[c].BarcodeLabelPositions;

                                                // BarcodeType is the library symbology and s is a
                                                // fixed sample value for it. s is what the screen
                                                // preview encodes, and it is also the print fallback
                                                // when BarcodeErrorGeneric is set.
                                                BarcodeLib.TYPE BarcodeType;
                                                string s;

                                                switch (printObject[c].BarcodeType)
                                                {
                                                    case BarcodeTypes.BOOKLAND:
                                                        BarcodeType = BarcodeLib.TYPE.BOOKLAND;
                                                        s = "978012345678";
                                                        break;
                                                    case BarcodeTypes.Codabar:
                                                        BarcodeType = BarcodeLib.TYPE.Codabar;
                                                        s = "A1234567890B";
                                                        break;
                                                    case BarcodeTypes.CODE11:
                                                        BarcodeType = BarcodeLib.TYPE.CODE11;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.CODE128:
                                                        BarcodeType = BarcodeLib.TYPE.CODE128;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.CODE128A:
                                                        BarcodeType = BarcodeLib.TYPE.CODE128A;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.CODE128B:
                                                        BarcodeType = BarcodeLib.TYPE.CODE128B;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.CODE128C:
                                                        BarcodeType = BarcodeLib.TYPE.CODE128C;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.CODE39:
                                                        BarcodeType = BarcodeLib.TYPE.CODE39;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.CODE39_Mod43:
                                                        BarcodeType = BarcodeLib.TYPE.CODE39_Mod43;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.CODE39Extended:
                                                        BarcodeType = BarcodeLib.TYPE.CODE39Extended;
                                                        s = "ABCDEF123456";
                                                        break;
                                                    case BarcodeTypes.CODE93:
                                                        BarcodeType = BarcodeLib.TYPE.CODE93;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.EAN13:
                                                        BarcodeType = BarcodeLib.TYPE.EAN13;
                                                        s = "123456789012";
                                                        break;
                                                    case BarcodeTypes.EAN8:
                                                        BarcodeType = BarcodeLib.TYPE.EAN8;
                                                        s = "1234567";
                                                        break;
                                                    case BarcodeTypes.FIM:
                                                        BarcodeType = BarcodeLib.TYPE.FIM;
                                                        s = "A";
                                                        break;
                                                    case BarcodeTypes.Industrial2of5:
                                                        BarcodeType = BarcodeLib.TYPE.Industrial2of5;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.Interleaved2of5:
                                                        BarcodeType = BarcodeLib.TYPE.Interleaved2of5;
                                                        s = "123456";
                                                        break;
                                                    case BarcodeTypes.ISBN:
                                                        BarcodeType = BarcodeLib.TYPE.ISBN;
                                                        s = "978123456789";
                                                        break;
                                                    case BarcodeTypes.ITF14:
                                                        BarcodeType = BarcodeLib.TYPE.ITF14;
                                                        s = "1234567890123";
                                                        break;
                                                    case BarcodeTypes.JAN13:
                                                        BarcodeType = BarcodeLib.TYPE.JAN13;
                                                        s = "490123456789";
                                                        break;
                                                    case BarcodeTypes.LOGMARS:
                                                        BarcodeType = BarcodeLib.TYPE.LOGMARS;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.Modified_Plessey:
                                                        BarcodeType = BarcodeLib.TYPE.Modified_Plessey;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.MSI_2Mod10:
                                                        BarcodeType = BarcodeLib.TYPE.MSI_2Mod10;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.MSI_Mod10:
                                                        BarcodeType = BarcodeLib.TYPE.MSI_Mod10;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.MSI_Mod11:
                                                        BarcodeType = BarcodeLib.TYPE.MSI_Mod11;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.MSI_Mod11_Mod10:
                                                        BarcodeType = BarcodeLib.TYPE.MSI_Mod11_Mod10;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.PHARMACODE:
                                                        BarcodeType = BarcodeLib.TYPE.PHARMACODE;
                                                        s = "12345";
                                                        break;
                                                    case BarcodeTypes.PostNet:
                                                        BarcodeType = BarcodeLib.TYPE.PostNet;
                                                        s = "123456789";
                                                        break;
                                                    case BarcodeTypes.Standard2of5:
                                                        BarcodeType = BarcodeLib.TYPE.Standard2of5;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.TELEPEN:
                                                        BarcodeType = BarcodeLib.TYPE.TELEPEN;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.UCC12:
                                                        BarcodeType = BarcodeLib.TYPE.UCC12;
                                                        s = "12345678901";
                                                        break;
                                                    case BarcodeTypes.UCC13:
                                                        BarcodeType = BarcodeLib.TYPE.UCC13;
                                                        s = "123456789012";
                                                        break;
                                                    case BarcodeTypes.UNSPECIFIED:
                                                        BarcodeType = BarcodeLib.TYPE.UNSPECIFIED;
                                                        s = "1234567890";
                                                        break;
                                                    case BarcodeTypes.UPC_SUPPLEMENTAL_2DIGIT:
                                                        BarcodeType = BarcodeLib.TYPE.UPC_SUPPLEMENTAL_2DIGIT;
                                                        s = "12";
                                                        break;
                                                    case BarcodeTypes.UPC_SUPPLEMENTAL_5DIGIT:
                                                        BarcodeType = BarcodeLib.TYPE.UPC_SUPPLEMENTAL_5DIGIT;
                                                        s = "12345";
                                                        break;
                                                    case BarcodeTypes.UPCA:
                                                        BarcodeType = BarcodeLib.TYPE.UPCA;
                                                        s = "12345678901";
                                                        break;
                                                    case BarcodeTypes.UPCE:
                                                        BarcodeType = BarcodeLib.TYPE.UPCE;
                                                        s = "012100123456";
                                                        break;
                                                    default:
                                                        // Any enum value not listed here is encoded as USD8
                                                        // with a numeric sample.
                                                        BarcodeType = BarcodeLib.TYPE.USD8;
                                                        s = "1234567890";
                                                        break;
                                                }

                                                // Printing encodes the object's real text, after
                                                // passing it together with its type through
                                                // ValidateBarcodeString.
                                                if (print == true)
                                                {
                                                    try
                                                    {
                                                        poObject = printObject[c];
                                                        imageBar = barcodeObject.Encode(BarcodeType, ValidateBarcodeString(poObject.BarcodeType, poObject.BarcodeText));
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // On print failure: with BarcodeErrorGeneric set,
                                                        // the sample s is encoded instead; otherwise, or if
                                                        // that also throws, an empty bitmap of the scaled
                                                        // size is used.
                                                        try
                                                        {
                                                            if (printObject[c].BarcodeErrorGeneric == true)
                                                            {
                                                                imageBar = barcodeObject.Encode(BarcodeType, s);
                                                            }
                                                            else
                                                            {
                                                                imageBar = new Bitmap(intWidth, intHeight);
                                                            }
                                                        }
                                                        catch (Exception ex1)
                                                        {
                                                            imageBar = new Bitmap(intWidth, intHeight);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // The screen preview always encodes the sample s and
                                                    // never the object's own text, so it shows the
                                                    // symbology and size rather than the real data.
                                                    try
                                                    {
                                                        imageBar = barcodeObject.Encode(BarcodeType, s);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        imageBar = new Bitmap(intWidth, intHeight);
                                                    }
                                                }

                                                break;
                                            }
                                    }

                                    // The barcode is drawn at its native pixel size at the
                                    // object's top-left corner, because no size is passed. A
                                    // drawing error is swallowed so the remaining objects still
                                    // render, and the image is disposed either way.
                                    if (imageBar != null)
                                    {
                                        try
                                        {
                                            g.DrawImage(imageBar, intTemp1 - intPanelScrollX, intTemp2 - intPanelScrollY);
                                        }
                                        catch (Exception ex) { }
                                        imageBar.Dispose();
                                    }
                                }

                                //Draw Rectangle / Circle
                                PrintObject poObject1 = printObject[c];
                                // Rectangle takes precedence: an object flagged as both is drawn
                                // only as a rectangle.
                                if (poObject1.Rectangle == true)
                                {
                                    Int16 intRectangleSmoothing = poObject1.RectangleSmoothing;

                                    // Rounded corners are only drawn when smoothing is positive
                                    // and the object has no image. Otherwise the plain rectangle
                                    // in the else branch is drawn.
                                    if (intRectangleSmoothing > 0 && poObject1.HasImage == false)
                                    {
                                        //Fix radius if it is too large
                                        int intHalfHeight = intTempHeight / 2;

                                        // The radius is clamped to half the height, then to half
                                        // the width. For example, a 120x40 box with smoothing 30
                                        // becomes 20 after the height check and stays 20 after the
                                        // width check (limit 60).
                                        if (intRectangleSmoothing > intHalfHeight)
                                        {
                                            intRectangleSmoothing = (short)intHalfHeight;
                                        }

                                        int intHalfWidth = intTempWidth / 2;

                                        if (intRectangleSmoothing > intHalfWidth)
                                        {
                                            intRectangleSmoothing = (short)intHalfWidth;
                                        }

                                        //Draw the corners
                                        double1 = System.Convert.ToDouble(poObject1.LineWidth);

                                        var intTemp4 = 360 / 4;
                                        // The arcs grow with line width so they overlap the
                                        // straight sides. LineWidth 5 gives 25 * 0.1 = 2.5, which
                                        // ToInt16 rounds to 2, so the start offset is -2 and the
                                        // sweep is 94 degrees. LineWidth 2 gives 0.4, which rounds
                                        // to 0, so the arc is an exact quarter.
                                        Int16 intStartAngle = (Int16)(-System.Convert.ToInt16((double1 * double1) * 0.1));
                                        Int16 intSweepAngle = (Int16)(intTemp4 - intStartAngle * 2);

                                        // Arcs are drawn 0.3 units thicker than the sides, scaled
                                        // by dpi, which helps cover the joins.
                                        penText.Width = System.Convert.ToSingle((printObject[c].LineWidth + 0.3) * dpi);

                                        // intTemp5 is the corner circle's diameter, twice the
                                        // radius. Each corner's bounding square is anchored at a
                                        // box corner: the left ones at x, the right ones at x +
                                        // width - diameter, the top ones at y, and the bottom ones
                                        // at y + height - diameter.
                                        int intTemp5 = intRectangleSmoothing * 2;

                                        int intPanelThis1 = intTemp1 - intPanelScrollX;
                                        int intPanelThis2 = intPanelThis1 + (intTempWidth - intTemp5);

                                        int intPanelScrollY1 = intTemp2 - intPanelScrollY;

                                        int intScroll1 = intTempHeight + (intTemp2 - intPanelScrollY - intTemp5);

                                        // GDI+ angles run clockwise from the positive x axis. 180
                                        // starts the top-left arc, 270 the top-right, 90 the
                                        // bottom-left and 0 the bottom-right, each shifted by the
                                        // widening offset.
                                        g.DrawArc(penText, intPanelThis1, intPanelScrollY1, intTemp5, intTemp5, intStartAngle + 180, intSweepAngle);
                                        g.DrawArc(penText, intPanelThis2, intPanelScrollY1, intTemp5, intTemp5, intStartAngle + 270, intSweepAngle);
                                        g.DrawArc(penText, intPanelThis1, intScroll1, intTemp5, intTemp5, intStartAngle + 90, intSweepAngle);
                                        g.DrawArc(penText, intPanelThis2, intScroll1, intTemp5, intTemp5, intStartAngle, intSweepAngle);

                                        //Draw sides
                                        penText.Width = (float)((double)printObject[c].LineWidth * (double)dpi);

                                        // The sides run between the arc ends, from x + radius to x
                                        // + width - radius, and the same for y, all minus the
                                        // scroll offsets. For example, x 10, width 120 and radius
                                        // 20 give a top edge from 30 to 110.
                                        int intTempWidths2 = intTempWidth + (intTemp1 - intRectangleSmoothing - intPanelScrollX);
                                        int intTempWidths3 = intTemp1 + (intRectangleSmoothing - intPanelScrollX);

                                        int intScroll2 = intTempHeight + (intTemp2 - intRectangleSmoothing - intPanelScrollY);
                                        int intScroll3 = intTemp2 + (intRectangleSmoothing - intPanelScrollY);

                                        g.DrawLine(penText, intTempWidths3, intPanelScrollY1, intTempWidths2, intPanelScrollY1);
                                        g.DrawLine(penText, intTempWidths3, intTempHeight + intPanelScrollY1, intTempWidths2, intTempHeight + intPanelScrollY1);

                                        g.DrawLine(penText, intPanelThis1, intScroll3, intPanelThis1, intScroll2);
                                        g.DrawLine(penText, intTempWidth + intPanelThis1, intScroll3, intTempWidth + intPanelThis1, intScroll2);
                                    }
                                    else
                                    {
                                        penText.Width = (float)((double)poObject1.LineWidth * (double)dpi);
                                        // Without rounding, the rectangle is drawn as one outline
                                        // on the scaled box.
                                        g.DrawRectangle(penText, intTemp1 - intPanelScrollX, intTemp2 - intPanelScrollY, intTempWidth, intTempHeight);
                                    }
                                }
                                else if (poObject1.Circle == true)
                                {
                                    penText.Width = (float)((double)poObject1.LineWidth * (double)dpi);
                                    // A circle is the ellipse inscribed in the scaled box, so a
                                    // non-square box gives an oval.
                                    g.DrawEllipse(penText, intTemp1 - intPanelScrollX, intTemp2 - intPanelScrollY, intTempWidth, intTempHeight);
                                }

                                //Draw Items Box
                                if (!print)
                                {
                                    // The frame is padded outward by half the line width plus 2
                                    // pixels, using integer division. For example, LineWidth 3
                                    // gives 3 / 2 + 2 = 3, so the frame sits 3 pixels outside each
                                    // edge and is 6 pixels wider and taller than the box.
                                    short intLocation = (short)(((System.Convert.ToInt16(printObject[c].LineWidth)) / 2) + 2);

                                    Pen penRectangle;

                                    ObjectType po = SelectedObject;
                                    // The selection pen is used only when the current selection is
                                    // of type Object and points at this array index.
                                    if (po.Type == ObjectTypes.Object && po.ArrayNumber == c)
                                    {
                                        penRectangle = penSelected;
                                    }
                                    else
                                    {
                                        penRectangle = penObject;
                                    }

                                    int i = intLocation * 2;

                                    g.DrawRectangle(penRectangle, intTemp1 - intLocation - intPanelScrollX, intTemp2 - intLocation - intPanelScrollY,
                                        i + intTempWidth, i + intTempHeight);
                                }


                                //--------------------------------------------------------------------
                                //Draw the text for each cell
                                //--------------------------------------------------------------------
                                string strText = printObject[c].Text;
                                // Null or empty text skips the whole text step, including its
                                // brush and format.
                                if (!String.IsNullOrEmpty(strText))
                                {
                                    var format = new System.Drawing.StringFormat(); //Formatting

                                    // Vertical text only sets the direction flag. The alignments
                                    // are copied from the object's own StringFormat.
                                    if (printObject[c].TextVertical == true) format.FormatFlags = StringFormatFlags.DirectionVertical;

                                    format.LineAlignment = printObject[c].TextStringFormat.LineAlignment;
                                    format.Alignment = printObject[c].TextStringFormat.Alignment;

                                    //-----------------
                                    PrintObject po = printObject[c];
                                    // The text is inset from the box edges by 0.3 of the unclamped
                                    // corner radius plus half the line width. For example,
                                    // smoothing 10 and line width 2 give an inset of 4, so a
                                    // 100x40 box yields a 92x32 text area starting 4 pixels in.
                                    double1 = ((double)po.RectangleSmoothing * 0.3) + ((double)po.LineWidth * 0.5);

                                    double2 = double1 * 2;
                                    double3 = System.Convert.ToDouble(intTempWidth) - double2;
                                    dDraw1 = System.Convert.ToDouble(intTempHeight) - double2;

                                    // Convert.ToInt16 rounds the width, and a result of exactly
                                    // zero becomes 1 so the text rectangle is not zero-sized. The
                                    // height gets the same treatment below.
                                    int intTemp6 = System.Convert.ToInt16(double3);
                                    if (intTemp6 == 0) intTemp6 = 1;
                                    Int32 int1 = intTemp6;

                                    int intTemp7 = System.Convert.ToInt16(dDraw1);
                                    if (intTemp7 == 0) intTemp7 = 1;
                                    Int32 int2 = intTemp7;

                                    Size objectSize = new Size(int1, int2);

                                    int intTemp8 = System.Convert.ToInt32(intTemp1 - intPanelScrollX + double1);
                                    int intTemp9 = System.Convert.ToInt32(intTemp2 - intPanelScrollY + double1);

                                    Point pointTemp = new Point(intTemp8, intTemp9);

                                    Rectangle rectangleObject = new Rectangle(pointTemp, objectSize);

                                    SolidBrush sbTemp = new SolidBrush(printObject[c].TextColor);

                                    // Any non-zero rotation renders the text into an offscreen
                                    // bitmap and then copies that bitmap onto g.
                                    if (printObject[c].Rotate != 0)
                                    {
                                        //Rotate the item
                                        double doubleWidth = rectangleObject.Width;
                                        double doubleHeight = rectangleObject.Height;

                                        Bitmap bitmapRotate = null;
                                        Graphics graphics1 = null;

                                        // use a low resolution on screen when optimizing for performance, otherwise high
                                        double doubleResolution = (boolOptimizePerformance && (print == false)) ? 96 : 600;

                                        double double4 = 0;

                                        bool fail = true;

                                        // If creating the bitmap throws for any reason, the
                                        // resolution is halved, the partial objects are disposed,
                                        // and the loop tries again. That includes an
                                        // OverflowException from ToInt16 when a scaled side passes
                                        // 32767. For example, a 6000-pixel width at 600 gives
                                        // 37500, which overflows; at 300 it gives 18750, which
                                        // succeeds.
                                        while (fail == true)
                                        {
                                            try
                                            {
                                                // double4 is the number of bitmap pixels per 96-dpi
                                                // pixel. For example, 600 / 96 = 6.25, so a
                                                // 92-pixel-wide rectangle becomes 575 bitmap pixels.
                                                double4 = doubleResolution / 96;

                                                if (doubleWidth < 1) doubleWidth = 1;
                                                if (doubleHeight < 1) doubleHeight = 1;

                                                bitmapRotate = new Bitmap((int)System.Convert.ToInt16(double4 * doubleWidth), (int)System.Convert.ToInt16(double4 * doubleHeight));

                                                // ReSharper disable PossibleLossOfFraction
                                                bitmapRotate.SetResolution(System.Convert.ToInt16(doubleResolution), System.Convert.ToInt16(doubleResolution));
                                                // ReSharper restore PossibleLossOfFraction

                                                graphics1 = Graphics.FromImage(bitmapRotate);

                                                fail = false;

                                                break;
                                            }
                                            catch (Exception e)
                                            {
                                                doubleResolution = doubleResolution * 0.5;

                                                try
                                                {
                                                    if (bitmapRotate != null) bitmapRotate.Dispose();
                                                }
                                                catch (Exception e1) { }

                                                try
                                                {
                                                    if (graphics1 != null) graphics1.Dispose();
                                                }
                                                catch (Exception e1) { }
                                            }
                                        }

                                        // Before rotating, the origin is moved by a fraction of
                                        // the bitmap's width and height so the rotated text stays
                                        // inside it. For example, 45 degrees moves X by 0.5 of the
                                        // width; 135 moves X fully and Y by 0.5; 225 moves X by
                                        // 0.5 and Y fully; 315 moves only Y, by 0.5.
                                        double double1X = 0;
                                        double double1Y = 0;

                                        Int16 intRotate = (Int16)printObject[c].Rotate;

                                        if (intRotate < 91)
                                        {
                                            double1X = System.Convert.ToDouble(intRotate) / 90;
                                        }
                                        else if (intRotate > 90 && intRotate < 181)
                                        {
                                            double1X = 1;
                                            double1Y = (System.Convert.ToDouble(intRotate) - 90) / 90;
                                        }
                                        else if (intRotate > 180 && intRotate < 271)
                                        {
                                            double1X = (270 - System.Convert.ToDouble(intRotate)) / 90;
                                            double1Y = 1;
                                        }
                                        else if (intRotate > 270 && intRotate < 360)
                                        {
                                            double1X = 0;
                                            double1Y = (360 - System.Convert.ToDouble(intRotate)) / 90;
                                        }

                                        // The text's layout rectangle in bitmap pixels is the
                                        // inset text area scaled by double4, starting at the
                                        // translated and rotated origin.
                                        Size size1 =
                                            new Size((int)System.Convert.ToInt16(rectangleObject.Width * double4),
                                                     (int)System.Convert.ToInt16(rectangleObject.Height * double4));

                                        Point point1 = new Point(0, 0);

                                        Rectangle rectangle = new Rectangle(point1, size1);

                                        graphics1.TranslateTransform((float)System.Convert.ToInt16((double4 * doubleWidth * double1X)), (float)System.Convert.ToInt16(double4 * doubleHeight * double1Y));
                                        graphics1.RotateTransform(printObject[c].Rotate);

                                        // The offscreen drawing uses high-quality compositing,
                                        // interpolation, smoothing and pixel offset.
                                        graphics1.CompositingMode = CompositingMode.SourceOver;
                                        graphics1.CompositingQuality = CompositingQuality.GammaCorrected;
                                        graphics1.InterpolationMode = InterpolationMode.HighQualityBicubic;
                                        graphics1.SmoothingMode = SmoothingMode.HighQuality;
                                        graphics1.PixelOffsetMode = PixelOffsetMode.HighQuality;

                                        RectangleF rectangleFTemp = rectangle;
                                        graphics1.DrawString(strText, printObject[c].Font, sbTemp, rectangleFTemp, format);

                                        //------
                                        Point pointTemp1 = new Point(rectangleObject.X, rectangleObject.Y);
                                        // The finished bitmap is placed at the text rectangle's
                                        // top-left on the target. The bitmap and its Graphics are
                                        // disposed right after.
                                        g.DrawImage(bitmapRotate, pointTemp1);

                                        if (bitmapRotate != null) bitmapRotate.Dispose();
                                        if (graphics1 != null) graphics1.Dispose();

                                    }
                                    else
                                    {
                                        // Unrotated text is drawn straight into the inset
                                        // rectangle. Wrapping and alignment follow the format
                                        // built above.
                                        RectangleF rectangleFTemp = rectangleObject;
                                        g.DrawString(strText, printObject[c].Font, sbTemp, rectangleFTemp, format);
                                    }

                                    // The format and the brush are created for each object, so
                                    // they are disposed for each object here.
                                    if (format != null) format.Dispose();
                                    sbTemp.Dispose();
                                }

                                PrintObject po1 = printObject[c];
                                // Line-only types add one line through the middle of the box,
                                // using the object's line width and color. Every other type draws
                                // nothing in this step.
                                TextTypes typeLine = po1.Type;

                                //Draw Cell lines - Both vertical and horizontal
                                switch (typeLine)
                                {
                                    case TextTypes.NoTextHorizontal:
                                        penText.Width = (float)((double)po1.LineWidth * (double)dpi);
                                        penText.Color = printObject[c].GraphicsColor;

                                        // The horizontal line runs across the full width at half
                                        // height. For example, a scaled y of 200 and height 40 put
                                        // the line at 220.
                                        int intLineY = intTemp2 + ((intTempHeight / 2) - intPanelScrollY);
                                        int intLineX = intTemp1 - intPanelScrollX;

                                        g.DrawLine(penText, intLineX, intLineY, intLineX + intTempWidth, intLineY);
                                        break;

                                    case TextTypes.NoTextVertical:

                                        penText.Width = (float)((double)po1.LineWidth * (double)dpi);
                                        penText.Color = printObject[c].GraphicsColor;

                                        int intVerticalY = intTemp2 - intPanelScrollY;
                                        // The vertical line runs the full height at half width.
                                        // For example, a scaled x of 50 and width 30 put the line
                                        // at 65.
                                        int intVerticalX = intTemp1 + ((intTempWidth / 2) - intPanelScrollX);

                                        g.DrawLine(penText, intVerticalX, intVerticalY, intVerticalX, intVerticalY + intTempHeight);
                                        break;

                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A break here ends the whole loop, so objects stored after the first
                        // inactive entry are never drawn.
                        break;
                    }
                }
                // Both pens are disposed once, after every object has been drawn.
                penMargin.Dispose();
                penText.Dispose();
            }
        }
    }
}
