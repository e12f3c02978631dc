// Stand-in for the chart elements of System.Windows.Forms.DataVisualization (areas, axes, series,
// points, legends, titles) that the Ekonomi code sets and reads: each holds its values and nothing
// more. See Chart.cs.
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, Line, Bar, Column, Area, Pie }

    public enum ChartColorPalette { None, Bright, Grayscale, Excel, Light, Pastel, EarthTones, SemiTransparent, Berry, Chocolate, Fire, SeaGreen, BrightPastel }

    public enum ChartImageFormat { Jpeg, Png, Bmp, Tiff, Gif, Emf, EmfDual, EmfPlus }

    public enum GradientStyle { None, LeftRight, TopBottom, Center, DiagonalLeft, DiagonalRight, HorizontalCenter, VerticalCenter }

    public enum LightStyle { None, Simplistic, Realistic }

    public enum AxisType { Primary, Secondary }

    public class ChartNamedElement : IDisposable
    {
        public string Name { get; set; } = "";

        public void Dispose() { }
    }

    /// <summary>Elements by index or name; an element added without a name gets one, as the callers link series to areas by it.</summary>
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        private readonly string prefix;

        internal ChartNamedElementCollection(string prefix)
        {
            this.prefix = prefix;
        }

        public T this[string name]
        {
            get
            {
                foreach (T item in this)
                {
                    if (item.Name == name)
                    {
                        return item;
                    }
                }
                throw new ArgumentException(name);
            }
        }

        /// <summary>
        /// A name the caller already set is accepted here even when it is taken, while the real
        /// collection throws ArgumentException on duplicate names.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            for (int number = Count + 1; string.IsNullOrEmpty(item.Name); number++)
            {
                string name = prefix + number;
                bool taken = false;
                foreach (T other in this)
                {
                    taken |= other.Name == name;
                }
                if (!taken)
                {
                    item.Name = name;
                }
            }
            base.InsertItem(index, item);
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
        internal ChartAreaCollection() : base("ChartArea") { }
    }

    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        internal SeriesCollection() : base("Series") { }
    }

    public class LegendCollection : ChartNamedElementCollection<Legend>
    {
        internal LegendCollection() : base("Legend") { }
    }

    public class TitleCollection : ChartNamedElementCollection<Title>
    {
        internal TitleCollection() : base("Title") { }
    }

    /// <summary>
    /// Nothing set on an area, its axes or its 3D style affects painting in this stub, whereas the
    /// real Chart lays out each area from them.
    /// </summary>
    public class ChartArea : ChartNamedElement
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisX2 { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Axis AxisY2 { get; } = new Axis();
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();
        public string AlignWithChartArea { get; set; } = "NotSet";
        public Color BackColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
        public int Inclination { get; set; } = 30;
        public bool IsClustered { get; set; }
        public bool IsRightAngleAxes { get; set; } = true;
        public LightStyle LightStyle { get; set; } = LightStyle.Simplistic;
        public int Perspective { get; set; }
        public int PointDepth { get; set; } = 100;
        public int PointGapDepth { get; set; } = 100;
        public int Rotation { get; set; } = 30;
        public int WallWidth { get; set; } = 7;
    }

    public class Axis
    {
        public double Interval { get; set; }
        public bool IsLabelAutoFit { get; set; } = true;
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Grid MajorGrid { get; } = new Grid();
    }

    public class LabelStyle
    {
        public int Angle { get; set; }
        public bool Enabled { get; set; } = true;
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8f);
        public Color ForeColor { get; set; } = Color.Black;
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
    }

    public class Series : ChartNamedElement
    {
        public Series() { }

        public Series(string name, int yValues)
        {
            Name = name;
            YValuesPerPoint = yValues;
        }

        public int YValuesPerPoint { get; set; } = 1;
        public string ChartArea { get; set; } = "";
        public string Legend { get; set; } = "";
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public AxisType YAxisType { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
        public int BorderWidth { get; set; } = 1;
        public bool IsValueShownAsLabel { get; set; }
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8f);
        public Color LabelForeColor { get; set; } = Color.Black;
    }

    /// <summary>
    /// Offers only Collection's members; the real DataPointCollection also has AddXY, AddY and data
    /// binding methods.
    /// </summary>
    public class DataPointCollection : Collection<DataPoint> { }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; } = new double[1];
        public string AxisLabel { get; set; } = "";
    }

    /// <summary>
    /// Legends are kept but never drawn here, unlike in the real control.
    /// </summary>
    public class Legend : ChartNamedElement
    {
        public bool Enabled { get; set; } = true;
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8f);
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; }
    }

    public class Title : ChartNamedElement
    {
        public string Text { get; set; } = "";
        public bool Visible { get; set; } = true;
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8f);
        public Color ForeColor { get; set; } = Color.Black;
    }
}
