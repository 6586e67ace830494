// Stand-in for System.Windows.Forms.DataVisualization.Charting, the Windows Forms chart control (a
// renderer: Mono ships that assembly as an empty shell whose collections throw, and no package
// serves it for net48). Only the types and members the suite calls. It keeps what the code puts
// in (series and their points, chart areas with their axis settings, legends, titles) so that it
// can be read back; DataBind fills each bound series' points from the rows of DataSource; the
// control draws the titles and each series as a plain line, with its name beside the plot.
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Line, Bar, Column, StackedColumn }

    public enum MarkerStyle { None, Diamond }

    public enum Docking { Top, Bottom }

    /// <summary>A chart element that its collection finds by name.</summary>
    public abstract class ChartNamedElement
    {
        public string Name { get; set; } = "";
    }

    /// <summary>The elements of one kind; an element added with no name gets the prefix and a number.</summary>
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        private readonly string prefix;

        internal ChartNamedElementCollection(string prefix)
        {
            this.prefix = prefix;
        }

        protected override void InsertItem(int index, T item)
        {
            if (string.IsNullOrEmpty(item.Name))
            {
                int n = Count + 1;
                while (Exists(prefix + n)) n++;
                item.Name = prefix + n;
            }
            // A name that is already present is accepted here, whereas Microsoft's chart
            // collections reject a duplicate name with an ArgumentException.
            base.InsertItem(index, item);
        }

        private bool Exists(string name)
        {
            foreach (T item in this)
            {
                if (item.Name == name) return true;
            }
            return false;
        }
    }

    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        internal SeriesCollection() : base("Series") { }

        public Series Add(string name)
        {
            Series series = new Series { Name = name };
            Add(series);
            return series;
        }
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; } = new double[1];
        public string AxisLabel { get; set; } = "";
    }

    public class DataPointCollection : Collection<DataPoint> { }

    public class Series : ChartNamedElement
    {
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public string XValueMember { get; set; } = "";
        public string YValueMembers { get; set; } = "";
        public string LegendText { get; set; } = "";
        /// <summary>
        /// ToolTip is stored only and nothing here shows it, whereas Microsoft's control shows a
        /// series' ToolTip when the pointer rests on a point.
        /// </summary>
        public string ToolTip { get; set; } = "";
        public int BorderWidth { get; set; } = 1;
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; } = 5;
        public Color Color { get; set; }
        public Color BorderColor { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class LabelStyle
    {
        public double Interval { get; set; }
        public int Angle { get; set; }
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
    }

    public class TickMark : Grid { }

    public class Axis
    {
        public string Title { get; set; } = "";
        public bool IsReversed { get; set; }
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Grid MajorGrid { get; } = new Grid();
        public TickMark MajorTickMark { get; } = new TickMark();
    }

    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
        public int Inclination { get; set; }
        public int Rotation { get; set; }
    }

    public class ChartArea : ChartNamedElement
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();
    }

    public class Legend : ChartNamedElement { }

    public class Title : ChartNamedElement
    {
        public string Text { get; set; } = "";
        public Font Font { get; set; }
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;
        public Docking Docking { get; set; } = Docking.Top;
    }

    public class Chart : Control, ISupportInitialize
    {
        /// <summary>
        /// Series with no Color take these colours by their position; Microsoft's control uses its
        /// BrightPastel palette by default.
        /// </summary>
        private static readonly Color[] Palette = { Color.SteelBlue, Color.DarkOrange, Color.SeaGreen, Color.Firebrick, Color.MediumPurple, Color.Sienna, Color.Teal, Color.Olive };

        public Chart()
        {
            BackColor = Color.White;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public SeriesCollection Series { get; } = new SeriesCollection();
        public ChartNamedElementCollection<ChartArea> ChartAreas { get; } = new ChartNamedElementCollection<ChartArea>("ChartArea");
        public ChartNamedElementCollection<Legend> Legends { get; } = new ChartNamedElementCollection<Legend>("Legend");
        public ChartNamedElementCollection<Title> Titles { get; } = new ChartNamedElementCollection<Title>("Title");
        public object DataSource { get; set; }

        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>
        /// Each series with YValueMembers gets one point a row of DataSource: its Y values from
        /// those columns (comma separated), its X from XValueMember (a number or date as XValue,
        /// any other value as the point's label, placed by row), or the row's position when the
        /// series names no X member.
        /// </summary>
        public void DataBind()
        {
            IEnumerable rows = DataSource is IListSource source ? source.GetList() : DataSource as IEnumerable;
            foreach (Series series in Series)
            {
                if (string.IsNullOrEmpty(series.YValueMembers)) continue;
                series.Points.Clear();
                if (rows == null) continue;
                string[] members = series.YValueMembers.Split(',');
                foreach (object row in rows)
                {
                    DataPoint point = new DataPoint { XValue = series.Points.Count + 1, YValues = new double[members.Length] };
                    for (int i = 0; i < members.Length; i++)
                    {
                        object y = Field(row, members[i].Trim());
                        point.YValues[i] = y == null || y is DBNull ? 0 : Convert.ToDouble(y, CultureInfo.InvariantCulture);
                    }
                    if (!string.IsNullOrEmpty(series.XValueMember))
                    {
                        object x = Field(row, series.XValueMember);
                        point.AxisLabel = Convert.ToString(x, CultureInfo.CurrentCulture);
                        if (x is DateTime date) point.XValue = date.ToOADate();
                        else if (x is IConvertible && !(x is string) && !(x is DBNull)) point.XValue = Convert.ToDouble(x, CultureInfo.InvariantCulture);
                    }
                    series.Points.Add(point);
                }
            }
            Invalidate();
        }

        private static object Field(object row, string name)
        {
            if (row is DataRowView view) return view[name];
            if (row is DataRow dataRow) return dataRow[name];
            PropertyDescriptor property = TypeDescriptor.GetProperties(row)[name];
            if (property == null) throw new ArgumentException("Column '" + name + "' not found in the data source.");
            return property.GetValue(row);
        }

        /// <summary>Titles at their edge, then each series' first Y values as a line, by point.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle area = ClientRectangle;
            int top = area.Top, bottom = area.Bottom;
            foreach (Title title in Titles)
            {
                Font font = title.Font ?? Font;
                int height = (int)g.MeasureString(title.Text + " ", font).Height;
                if (title.Docking == Docking.Bottom)
                {
                    bottom -= height;
                    g.DrawString(title.Text, font, Brushes.Black, area.Left + 4, bottom);
                }
                else
                {
                    g.DrawString(title.Text, font, Brushes.Black, area.Left + 4, top);
                    top += height;
                }
            }
            double min = 0, max = 0;
            int count = 0;
            // ChartType, MarkerStyle, MarkerSize, the axis settings of ChartAreas and Area3DStyle
            // are kept but never read here, whereas Microsoft's control renders with all of them.
            foreach (Series series in Series)
            {
                count = Math.Max(count, series.Points.Count);
                foreach (DataPoint point in series.Points)
                {
                    min = Math.Min(min, point.YValues[0]);
                    max = Math.Max(max, point.YValues[0]);
                }
            }
            Rectangle plot = Rectangle.FromLTRB(area.Left + 10, top + 10, area.Right - 160, bottom - 10);
            if (count == 0 || plot.Width <= 0 || plot.Height <= 0) return;
            if (max == min) max = min + 1;
            Func<int, float> px = i => plot.Left + (count == 1 ? plot.Width / 2f : i * plot.Width / (float)(count - 1));
            Func<double, float> py = v => (float)(plot.Bottom - (v - min) * plot.Height / (max - min));
            g.DrawLine(Pens.Gray, plot.Left, py(0), plot.Right, py(0));
            int legendTop = plot.Top;
            for (int s = 0; s < Series.Count; s++)
            {
                Series series = Series[s];
                Color color = series.Color.IsEmpty ? Palette[s % Palette.Length] : series.Color;
                using (Pen pen = new Pen(color, Math.Max(1, series.BorderWidth)))
                using (Brush brush = new SolidBrush(color))
                {
                    for (int i = 0; i < series.Points.Count; i++)
                    {
                        PointF at = new PointF(px(i), py(series.Points[i].YValues[0]));
                        if (i > 0) g.DrawLine(pen, px(i - 1), py(series.Points[i - 1].YValues[0]), at.X, at.Y);
                        g.FillRectangle(brush, at.X - 2, at.Y - 2, 5, 5);
                    }
                    string name = string.IsNullOrEmpty(series.LegendText) ? series.Name : series.LegendText;
                    // Series names are drawn whether or not Legends holds a Legend; Microsoft's
                    // control shows a legend only for a Legend in that collection.
                    g.DrawString(name, Font, brush, plot.Right + 10, legendTop);
                }
                legendTop += Font.Height;
            }
        }
    }
}
