// Stand-in for BarcodeLib's Barcode class (BarcodeLib is not served by NuGet): only the members
// that Ekonomi's printing code calls. ZXing.Net encodes the text into bars; this class lays them out
// in an image of Width x Height (Alignment), adds the label (IncludeLabel, LabelFont, LabelPosition)
// and turns the image (RotateFlipType). Types that ZXing.Net can't write throw, as bad data does.
using System;
using System.Collections.Generic;
using System.Drawing;
using ZXing;
using ZXing.Common;

namespace BarcodeLib
{
    public class Barcode
    {
        public bool IncludeLabel { get; set; }
        public AlignmentPositions Alignment { get; set; } = AlignmentPositions.CENTER;
        public LabelPositions LabelPosition { get; set; } = LabelPositions.BOTTOMCENTER;
        public Font LabelFont { get; set; } = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
        public int Width { get; set; } = 300;
        public int Height { get; set; } = 150;
        public RotateFlipType RotateFlipType { get; set; } = RotateFlipType.RotateNoneFlipNone;
        public Color BackColor { get; set; } = Color.White;
        public Color ForeColor { get; set; } = Color.Black;

        static BarcodeFormat Format(TYPE type)
        {
            switch (type)
            {
                // The Code 128 A, B and C variants all map to ZXing's plain Code 128, which picks
                // its own code sets, whereas BarcodeLib forces the named set.
                case TYPE.UPCA: case TYPE.UCC12: return BarcodeFormat.UPC_A;
                case TYPE.UPCE: return BarcodeFormat.UPC_E;
                case TYPE.EAN13: case TYPE.JAN13: case TYPE.UCC13: case TYPE.BOOKLAND: case TYPE.ISBN: return BarcodeFormat.EAN_13;
                case TYPE.EAN8: return BarcodeFormat.EAN_8;
                case TYPE.Interleaved2of5: case TYPE.ITF14: return BarcodeFormat.ITF;
                case TYPE.CODE39: case TYPE.CODE39Extended: case TYPE.CODE39_Mod43: case TYPE.LOGMARS: return BarcodeFormat.CODE_39;
                case TYPE.CODE128: case TYPE.CODE128A: case TYPE.CODE128B: case TYPE.CODE128C: return BarcodeFormat.CODE_128;
                case TYPE.CODE93: return BarcodeFormat.CODE_93;
                case TYPE.Codabar: return BarcodeFormat.CODABAR;
                case TYPE.MSI_Mod10: case TYPE.MSI_2Mod10: case TYPE.MSI_Mod11: case TYPE.MSI_Mod11_Mod10: return BarcodeFormat.MSI;
                case TYPE.Modified_Plessey: return BarcodeFormat.PLESSEY;
            }
            // Types missing from this switch throw NotSupportedException here, though BarcodeLib
            // itself encodes many more types.
            throw new NotSupportedException("Barcode type " + type + " is not supported.");
        }

        /// <summary>Draws the bars of data as the given type and returns the image.</summary>
        public Image Encode(TYPE type, string data)
        {
            if (string.IsNullOrEmpty(data))
                throw new ArgumentException("No data to encode.");
            var hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.MARGIN, 0 } };
            BitMatrix bars = new MultiFormatWriter().encode(data, Format(type), 1, 1, hints);

            int width = Math.Max(Width, 1), height = Math.Max(Height, 1);
            var image = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(image))
            using (var fore = new SolidBrush(ForeColor))
            {
                g.Clear(BackColor);
                int labelHeight = IncludeLabel ? (int)Math.Ceiling(LabelFont.GetHeight(g)) : 0;
                bool labelTop = LabelPosition == LabelPositions.TOPLEFT || LabelPosition == LabelPositions.TOPCENTER || LabelPosition == LabelPositions.TOPRIGHT;
                int module = Math.Max(width / bars.Width, 1);
                int barsWidth = bars.Width * module;
                int x0 = Alignment == AlignmentPositions.LEFT ? 0 : Alignment == AlignmentPositions.RIGHT ? width - barsWidth : (width - barsWidth) / 2;
                int y0 = labelTop ? labelHeight : 0;
                int barHeight = Math.Max(height - labelHeight, 1);
                for (int x = 0; x < bars.Width; x++)
                    if (bars[x, 0])
                        g.FillRectangle(fore, x0 + x * module, y0, module, barHeight);
                if (IncludeLabel)
                {
                    var format = new StringFormat { LineAlignment = StringAlignment.Near };
                    switch (LabelPosition)
                    {
                        case LabelPositions.TOPLEFT: case LabelPositions.BOTTOMLEFT: format.Alignment = StringAlignment.Near; break;
                        case LabelPositions.TOPRIGHT: case LabelPositions.BOTTOMRIGHT: format.Alignment = StringAlignment.Far; break;
                        default: format.Alignment = StringAlignment.Center; break;
                    }
                    var box = new RectangleF(0, labelTop ? 0 : height - labelHeight, width, labelHeight);
                    g.FillRectangle(new SolidBrush(BackColor), box);
                    g.DrawString(data, LabelFont, fore, box, format);
                }
            }
            image.RotateFlip(RotateFlipType);
            return image;
        }
    }
}
