// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono's copy throws
// NotImplementedException). Another assembly name, the same namespace: the chart elements the program
// sets up (areas, axes, series, legends, titles, annotations). Chart.cs draws them through ZedGraph.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// This stub has only five chart types, while the library's SeriesChartType has many more, such
    /// as Area, Bar and Pie.
    /// </summary>
    public enum SeriesChartType { Point, FastPoint, Line, FastLine, Column }

    public enum ChartValueType { Auto, Double, DateTime }

    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    public enum AxisType { Primary, Secondary }

    public enum AxisEnabled { Auto, True, False }

    public enum MarkerStyle { None, Square, Circle, Diamond, Triangle, Cross, Star4, Star5, Star6, Star10 }

    public enum ChartImageFormat { Jpeg, Png, Bmp, Tiff, Gif, Emf }

    public enum ChartElementType { Nothing, PlottingArea, LegendItem, LegendArea, Title }

    public enum LegendImageStyle { Rectangle, Line, Marker }

    public enum LegendCellType { Text, SeriesSymbol, Image }

    public enum Docking { Top, Right, Bottom, Left }

    /// <summary>A list of named chart elements, reachable by index or by name.</summary>
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement, new()
    {
        internal Chart Chart;
        private readonly string m_prefix;

        internal ChartNamedElementCollection(string prefix)
        {
            m_prefix = prefix;
        }

        public T this[string name]
        {
            get
            {
                T element = FindByName(name);
                if (element == null)
                {
                    throw new ArgumentException("A chart element with the name '" + name + "' could not be found in the " + typeof(T).Name + " collection.");
                }
                return element;
            }
        }

        public T FindByName(string name)
        {
            foreach (T element in this)
            {
                if (element.Name == name) return element;
            }
            return null;
        }

        public T Add(string name)
        {
            T element = new T { Name = name };
            Add(element);
            return element;
        }

        protected override void InsertItem(int index, T item)
        {
            if (string.IsNullOrEmpty(item.Name))
            {
                int n = Count + 1;
                while (FindByName(m_prefix + n) != null) n++;
                item.Name = m_prefix + n;
            }
            item.Chart = Chart;
            base.InsertItem(index, item);
            Chart?.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Chart?.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Chart?.Invalidate();
        }
    }

    public class ChartNamedElement : IDisposable
    {
        internal Chart Chart;

        public virtual string Name { get; set; }

        /// <summary>
        /// Dispose has an empty body in this stub and releases nothing, while the library's chart
        /// elements free their resources on Dispose.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class ChartArea : ChartNamedElement
    {
        public ChartArea()
        {
            AxisX = new Axis(this, AxisName.X);
            AxisY = new Axis(this, AxisName.Y);
            AxisY2 = new Axis(this, AxisName.Y2) { Enabled = AxisEnabled.Auto };
            CursorX = new ChartCursor();
            CursorY = new ChartCursor();
            Position = new ElementPosition();
            Visible = true;
        }

        public ChartArea(string name) : this()
        {
            Name = name;
        }

        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisY2 { get; private set; }
        public ChartCursor CursorX { get; private set; }
        public ChartCursor CursorY { get; private set; }
        public bool Visible { get; set; }
        public string AlignWithChartArea { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }

        /// <summary>Where the area was last drawn, in percent of the chart's client size.</summary>
        public ElementPosition Position { get; private set; }

        /// <summary>The plotting rectangle of the last drawing, in pixels (empty when not drawn).</summary>
        internal RectangleF PlotRectangle;
        internal ZedGraph.GraphPane Pane;
    }

    public class ElementPosition
    {
        /// <summary>
        /// Unlike the library, where X, Y, Width and Height have public setters, here only the
        /// drawing code can set them.
        /// </summary>
        public float X { get; internal set; }
        public float Y { get; internal set; }
        public float Width { get; internal set; }
        public float Height { get; internal set; }

        public RectangleF ToRectangleF()
        {
            return new RectangleF(X, Y, Width, Height);
        }
    }

    internal enum AxisName { X, Y, Y2 }

    public class Axis
    {
        internal readonly ChartArea Area;
        internal readonly AxisName AxisName;
        internal double DrawnMinimum = double.NaN;
        internal double DrawnMaximum = double.NaN;
        private LabelStyle m_labelStyle = new LabelStyle();

        internal Axis(ChartArea area, AxisName name)
        {
            Area = area;
            AxisName = name;
            Minimum = double.NaN;
            Maximum = double.NaN;
            IsStartedFromZero = true;
            Enabled = AxisEnabled.Auto;
            MajorGrid = new Grid();
            ScaleView = new AxisScaleView(this);
            ScrollBar = new AxisScrollBar();
            LineColor = Color.Black;
            LineWidth = 1;
            TitleForeColor = Color.Black;
        }

        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public bool IsReversed { get; set; }
        public bool IsStartedFromZero { get; set; }
        public AxisEnabled Enabled { get; set; }
        public string Title { get; set; }
        public Color TitleForeColor { get; set; }
        public Color LineColor { get; set; }
        public int LineWidth { get; set; }
        public Grid MajorGrid { get; private set; }
        public AxisScaleView ScaleView { get; private set; }
        public AxisScrollBar ScrollBar { get; set; }

        public LabelStyle LabelStyle
        {
            get { return m_labelStyle; }
            set { m_labelStyle = value ?? new LabelStyle(); }
        }

        /// <summary>The axis value at a pixel position of the chart, from the last drawing.</summary>
        public double PixelPositionToValue(double position)
        {
            if (Area.Pane == null) return double.NaN;
            ZedGraph.Scale scale = AxisName == AxisName.X ? Area.Pane.XAxis.Scale
                : AxisName == AxisName.Y ? Area.Pane.YAxis.Scale : Area.Pane.Y2Axis.Scale;
            return scale.ReverseTransform((float)position);
        }
    }

    public class Grid
    {
        public Grid()
        {
            Enabled = true;
            LineWidth = 1;
        }

        public bool Enabled { get; set; }
        public int LineWidth { get; set; }
    }

    public class AxisScrollBar
    {
        public AxisScrollBar()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }
        public bool IsPositionedInside { get; set; }
    }

    public class LabelStyle : IDisposable
    {
        public LabelStyle()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }
        public string Format { get; set; }

        public void Dispose()
        {
        }
    }

    /// <summary>The zoomed part of an axis; without a zoom the view is the whole axis.</summary>
    public class AxisScaleView
    {
        private readonly Axis m_axis;
        private readonly Stack<double[]> m_history = new Stack<double[]>();
        private double m_viewMinimum = double.NaN;
        private double m_viewMaximum = double.NaN;

        internal AxisScaleView(Axis axis)
        {
            m_axis = axis;
            Zoomable = true;
        }

        public bool Zoomable { get; set; }
        public double SmallScrollMinSize { get; set; }

        public bool IsZoomed
        {
            get { return !double.IsNaN(m_viewMinimum); }
        }

        public double ViewMinimum
        {
            get { return IsZoomed ? m_viewMinimum : !double.IsNaN(m_axis.Minimum) ? m_axis.Minimum : m_axis.DrawnMinimum; }
        }

        public double ViewMaximum
        {
            get { return IsZoomed ? m_viewMaximum : !double.IsNaN(m_axis.Maximum) ? m_axis.Maximum : m_axis.DrawnMaximum; }
        }

        public void Zoom(double viewStart, double viewEnd)
        {
            m_history.Push(new[] { m_viewMinimum, m_viewMaximum });
            m_viewMinimum = Math.Min(viewStart, viewEnd);
            m_viewMaximum = Math.Max(viewStart, viewEnd);
            m_axis.Area.Chart?.Invalidate();
        }

        /// <summary>Undoes the last zoom.</summary>
        public void ZoomReset()
        {
            ZoomReset(1);
        }

        /// <summary>Undoes up to the given number of zooms.</summary>
        public void ZoomReset(int numberOfViews)
        {
            for (int i = 0; i < numberOfViews && m_history.Count > 0; i++)
            {
                double[] view = m_history.Pop();
                m_viewMinimum = view[0];
                m_viewMaximum = view[1];
            }
            m_axis.Area.Chart?.Invalidate();
        }
    }

    public class ChartCursor
    {
        public ChartCursor()
        {
            LineColor = Color.Red;
            LineDashStyle = ChartDashStyle.Solid;
        }

        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }
        public Color LineColor { get; set; }
        public double Interval { get; set; }
    }

    public class Series : ChartNamedElement
    {
        public Series()
        {
            Points = new DataPointCollection(this);
            Enabled = true;
            ChartType = SeriesChartType.Column;
            ChartArea = string.Empty;
            Legend = string.Empty;
            LegendText = string.Empty;
            ToolTip = string.Empty;
            BorderWidth = 1;
            MarkerSize = 5;
        }

        public Series(string name) : this()
        {
            Name = name;
        }

        public SeriesChartType ChartType { get; set; }
        public ChartValueType XValueType { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public string LegendText { get; set; }
        public AxisType YAxisType { get; set; }
        public DataPointCollection Points { get; private set; }
        public string ToolTip { get; set; }
        public bool Enabled { get; set; }
        public Color Color { get; set; }
        public int BorderWidth { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; }
    }

    public class DataPoint
    {
        public DataPoint()
        {
            YValues = new double[1];
        }

        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new[] { yValue };
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public bool IsEmpty { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series m_series;

        internal DataPointCollection(Series series)
        {
            m_series = series;
        }

        /// <summary>Adds a point; a DateTime X value is kept as an OLE Automation date.</summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            double x = xValue is DateTime ? ((DateTime)xValue).ToOADate() : Convert.ToDouble(xValue);
            double y = yValue.Length > 0 && yValue[0] != null && !(yValue[0] is DBNull) ? Convert.ToDouble(yValue[0]) : 0;
            DataPoint point = new DataPoint(x, y) { IsEmpty = yValue.Length == 0 || yValue[0] == null || yValue[0] is DBNull };
            Add(point);
            return Count - 1;
        }

        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
            return Count - 1;
        }
    }

    public class Legend : ChartNamedElement
    {
        public Legend()
        {
            Enabled = true;
            Docking = Docking.Right;
            BorderColor = Color.Empty;
        }

        public Legend(string name) : this()
        {
            Name = name;
        }

        public bool Enabled { get; set; }
        public Docking Docking { get; set; }
        public Color BorderColor { get; set; }
    }

    public class LegendItem : ChartNamedElement
    {
        public LegendItem()
        {
            Cells = new LegendCellCollection();
        }

        public string SeriesName { get; set; }
        public LegendImageStyle ImageStyle { get; set; }
        public Color BorderColor { get; set; }
        public Color Color { get; set; }
        public LegendCellCollection Cells { get; private set; }

        /// <summary>Where the item was last drawn, for HitTest.</summary>
        internal RectangleF Bounds;
    }

    public class LegendItemsCollection : Collection<LegendItem>
    {
    }

    public class LegendCell
    {
        public LegendCellType CellType { get; set; }
        public string Text { get; set; }
        public ContentAlignment Alignment { get; set; }
    }

    public class LegendCellCollection : Collection<LegendCell>
    {
        public int Add(LegendCellType cellType, string text, ContentAlignment alignment)
        {
            Add(new LegendCell { CellType = cellType, Text = text, Alignment = alignment });
            return Count - 1;
        }
    }

    public class Title : ChartNamedElement
    {
        public Title()
        {
            Text = string.Empty;
            // The default title font here is a bold 10-point generic sans serif, while the
            // library's default is Microsoft Sans Serif at 8 points, not bold.
            Font = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);
            ForeColor = Color.Black;
        }

        public Title(string text) : this()
        {
            Text = text;
        }

        public string Text { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
    }

    public class TitleCollection : ChartNamedElementCollection<Title>
    {
        internal TitleCollection() : base("Title")
        {
        }

        /// <summary>Adds a title with the given text.</summary>
        public new Title Add(string text)
        {
            Title title = new Title(text);
            Add(title);
            return title;
        }
    }

    public abstract class Annotation : ChartNamedElement
    {
        public string ClipToChartArea { get; set; }
        public Axis AxisY { get; set; }
        public int LineWidth { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }
        public Color LineColor { get; set; }
        public double AnchorY { get; set; }
    }

    /// <summary>A horizontal line at AnchorY on AxisY, across the area's plot when IsInfinitive.</summary>
    public class HorizontalLineAnnotation : Annotation
    {
        public bool IsInfinitive { get; set; }
    }

    public class AnnotationCollection : Collection<Annotation>
    {
    }

    public class ViewEventArgs : EventArgs
    {
        internal ViewEventArgs(Axis axis)
        {
            Axis = axis;
            ChartArea = axis.Area;
        }

        public Axis Axis { get; private set; }
        public ChartArea ChartArea { get; private set; }
    }

    public class CustomizeLegendEventArgs : EventArgs
    {
        internal CustomizeLegendEventArgs(LegendItemsCollection items, string legendName)
        {
            LegendItems = items;
            LegendName = legendName;
        }

        public LegendItemsCollection LegendItems { get; private set; }
        public string LegendName { get; private set; }
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; internal set; }
        public ChartArea ChartArea { get; internal set; }
        public object Object { get; internal set; }
        public Series Series { get; internal set; }
        public int PointIndex { get; internal set; }
    }
}
