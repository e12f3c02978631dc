// Stand-in for the Chart control of System.Windows.Forms.DataVisualization, which Mono does not
// implement (it throws NotImplementedException) and no package serves for net48. It holds the
// areas, series, legends and titles it is given and paints plainly: the background, the visible
// titles and the points of the first series as bars.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        public LegendCollection Legends { get; } = new LegendCollection();
        public SeriesCollection Series { get; } = new SeriesCollection();
        public TitleCollection Titles { get; } = new TitleCollection();
        public ChartColorPalette Palette { get; set; } = ChartColorPalette.BrightPastel;

        public Chart()
        {
            BackColor = Color.White;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>Saves what the control paints; the metafile formats are written as PNG.</summary>
        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1)))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    Draw(graphics);
                }
                // Emf, EmfDual and EmfPlus fall through to PNG here, whereas the real Chart writes
                // a metafile for them.
                ImageFormat imageFormat = ImageFormat.Png;
                switch (format)
                {
                    case ChartImageFormat.Bmp: imageFormat = ImageFormat.Bmp; break;
                    case ChartImageFormat.Gif: imageFormat = ImageFormat.Gif; break;
                    case ChartImageFormat.Jpeg: imageFormat = ImageFormat.Jpeg; break;
                    case ChartImageFormat.Tiff: imageFormat = ImageFormat.Tiff; break;
                }
                bitmap.Save(imageFileName, imageFormat);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics);
        }

        /// <summary>
        /// Paints only the titles and the first series, as columns of absolute Y values, ignoring
        /// chart type, areas, axes, legends and palette, which the real Chart draws; a negative
        /// value gives an upward bar.
        /// </summary>
        private void Draw(Graphics graphics)
        {
            graphics.Clear(BackColor);
            float top = 2;
            foreach (Title title in Titles)
            {
                if (title.Visible && !string.IsNullOrEmpty(title.Text))
                {
                    using (Brush brush = new SolidBrush(title.ForeColor))
                    {
                        graphics.DrawString(title.Text, title.Font, brush, 2, top);
                    }
                    top += title.Font.GetHeight(graphics) + 2;
                }
            }
            if (Series.Count == 0 || Series[0].Points.Count == 0)
            {
                return;
            }
            DataPointCollection points = Series[0].Points;
            double max = 0;
            foreach (DataPoint point in points)
            {
                max = Math.Max(max, Math.Abs(point.YValues[0]));
            }
            float height = Height - top - 4;
            float width = (Width - 4) / (float)points.Count;
            for (int i = 0; i < points.Count; i++)
            {
                float barHeight = max == 0 ? 0 : (float)(Math.Abs(points[i].YValues[0]) / max * height);
                graphics.FillRectangle(Brushes.SteelBlue, 2 + i * width + width / 8, Height - 2 - barHeight, width * 3 / 4, barHeight);
            }
        }
    }
}
