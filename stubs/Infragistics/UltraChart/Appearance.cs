// Stand-in for the Infragistics Windows Forms suite: the chart's appearance model that the
// designer code builds (Infragistics.UltraChart.Resources and .Resources.Appearance).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Data.Series;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Resources
{
    /// <summary>A list of chart parts, found by index or by key; an added part is attached to its owner.</summary>
    public class ChartItemCollection<T> : Collection<T> where T : class
    {
        private readonly Func<T, string> _key;
        private readonly Action<T> _attach;

        internal ChartItemCollection(Func<T, string> key, Action<T> attach)
        {
            _key = key;
            _attach = attach;
        }

        public void AddRange(T[] items)
        {
            foreach (T item in items)
                Add(item);
        }

        public T FromKey(string key)
        {
            foreach (T item in this)
            {
                if (_key != null && _key(item) == key)
                    return item;
            }
            return null;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (_attach != null)
                _attach(item);
        }
    }
}

namespace Infragistics.UltraChart.Resources.Appearance
{
    /// <summary>The colours and fill of a drawn element.</summary>
    public class PaintElement
    {
        public PaintElementType ElementType { get; set; }
        public Color Fill { get; set; }
        public Color FillStopColor { get; set; }
        public GradientStyle FillGradientStyle { get; set; }
        public FillHatchStyle Hatch { get; set; }
        public Color Stroke { get; set; }
    }

    public class BorderAppearance
    {
        public Color Color { get; set; }
        public int Thickness { get; set; }
    }

    public class GridLinesAppearance
    {
        public byte AlphaLevel { get; set; }
        public Color Color { get; set; }
        public LineDrawStyle DrawStyle { get; set; }
        public bool Visible { get; set; }
    }

    public class LabelAppearance
    {
        public Font Font { get; set; }
        public StringAlignment HorizontalAlign { get; set; }
        public StringAlignment VerticalAlign { get; set; }
        public TextOrientation Orientation { get; set; }
    }

    public class SeriesLabelAppearance : LabelAppearance
    {
        public string FormatString { get; set; }
    }

    public class AxisLabelAppearance : LabelAppearance
    {
        public AxisLabelAppearance()
        {
            Visible = true;
            SeriesLabels = new SeriesLabelAppearance();
        }

        public Color FontColor { get; set; }
        public string ItemFormatString { get; set; }
        public bool Visible { get; set; }
        public SeriesLabelAppearance SeriesLabels { get; private set; }
    }

    /// <summary>The window of an axis (see IScrollScaleWindow); a change repaints the chart.</summary>
    public class ScrollScaleAppearance
    {
        private readonly Action _changed;
        private double _scale = 1;
        private double _scroll;

        internal ScrollScaleAppearance(Action changed)
        {
            _changed = changed;
        }

        public bool Visible { get; set; }
        public double Scale { get { return _scale; } set { _scale = value; _changed(); } }
        public double Scroll { get { return _scroll; } set { _scroll = value; _changed(); } }
    }

    /// <summary>An axis: its labels, lines, the room it takes beside the plot (Extent) and its window.</summary>
    public class AxisAppearance
    {
        private int _extent;

        public AxisAppearance()
        {
            Visible = true;
            Labels = new AxisLabelAppearance();
            MajorGridLines = new GridLinesAppearance();
            MinorGridLines = new GridLinesAppearance();
            ScrollScale = new ScrollScaleAppearance(Changed);
        }

        public AxisLabelAppearance Labels { get; private set; }
        public GridLinesAppearance MajorGridLines { get; private set; }
        public GridLinesAppearance MinorGridLines { get; private set; }
        public ScrollScaleAppearance ScrollScale { get; private set; }
        public int LineThickness { get; set; }
        public Color LineColor { get; set; }
        public AxisTickStyle TickmarkStyle { get; set; }
        public double TickmarkInterval { get; set; }
        public bool Visible { get; set; }
        public int Extent { get { return _extent; } set { _extent = value; Changed(); } }

        internal virtual void Changed()
        {
        }
    }

    /// <summary>An axis of a chart area, placed by OrientationType.</summary>
    public class AxisItem : AxisAppearance
    {
        public string Key { get; set; }
        public AxisNumber OrientationType { get; set; }
        public AxisDataType DataType { get; set; }
        public SetLabelAxisType SetLabelAxisType { get; set; }
        internal ChartArea Area { get; set; }

        internal override void Changed()
        {
            if (Area != null && Area.Chart != null)
                Area.Chart.Invalidate();
        }
    }

    /// <summary>The chart-wide axis appearances.</summary>
    public class AxesAppearance
    {
        public AxesAppearance()
        {
            X = new AxisAppearance();
            X2 = new AxisAppearance();
            Y = new AxisAppearance();
            Y2 = new AxisAppearance();
            Z = new AxisAppearance();
            Z2 = new AxisAppearance();
        }

        public AxisAppearance X { get; private set; }
        public AxisAppearance X2 { get; private set; }
        public AxisAppearance Y { get; private set; }
        public AxisAppearance Y2 { get; private set; }
        public AxisAppearance Z { get; private set; }
        public AxisAppearance Z2 { get; private set; }
        public Color BackColor { get; set; }
        public PaintElement PE { get; set; }
    }

    /// <summary>
    /// A plot region of the chart. Its inner bounds are the chart's client area less the extents of
    /// its visible axes: Y on the left, Y2 on the right, X at the bottom.
    /// </summary>
    public class ChartArea
    {
        public ChartArea()
        {
            Border = new BorderAppearance();
            Axes = new ChartItemCollection<AxisItem>(a => a.Key, a => a.Area = this);
        }

        public string Key { get; set; }
        public ChartItemCollection<AxisItem> Axes { get; private set; }
        public BorderAppearance Border { get; private set; }
        public PaintElement GridPE { get; set; }
        public PaintElement PE { get; set; }
        internal Infragistics.Win.UltraWinChart.UltraChart Chart { get; set; }

        public Rectangle InnerBounds
        {
            get
            {
                if (Chart == null)
                    return Rectangle.Empty;
                Rectangle r = Chart.ClientRectangle;
                int left = 0, right = 0, bottom = 0;
                foreach (AxisItem axis in Axes)
                {
                    if (!axis.Visible)
                        continue;
                    if (axis.OrientationType == AxisNumber.Y_Axis)
                        left += axis.Extent;
                    else if (axis.OrientationType == AxisNumber.Y2_Axis)
                        right += axis.Extent;
                    else
                        bottom += axis.Extent;
                }
                return new Rectangle(r.Left + left, r.Top, Math.Max(0, r.Width - left - right), Math.Max(0, r.Height - bottom));
            }
        }
    }

    public class LineChartAppearance
    {
        public LineCapStyle StartStyle { get; set; }
        public LineCapStyle EndStyle { get; set; }
    }

    /// <summary>
    /// A layer of a composite chart: the series named in SeriesList (keys joined by '|') drawn in the
    /// area ChartAreaKey against its axes AxisXKey and AxisYKey.
    /// </summary>
    public class ChartLayerAppearance
    {
        public ChartLayerAppearance()
        {
            ChartLayer = new ChartLayer(this);
        }

        public string Key { get; set; }
        public string ChartAreaKey { get; set; }
        public string AxisXKey { get; set; }
        public string AxisYKey { get; set; }
        public string SeriesList { get; set; }
        public ChartType ChartType { get; set; }
        public object ChartTypeAppearance { get; set; }
        public ChartLayer ChartLayer { get; private set; }
        internal CompositeChartAppearance Composite { get; set; }

        public ChartArea ChartArea
        {
            get { return Composite == null ? null : Composite.ChartAreas.FromKey(ChartAreaKey); }
        }

        /// <summary>The chart's series that SeriesList names, in its order.</summary>
        public SeriesCollection Series
        {
            get
            {
                SeriesCollection list = new SeriesCollection(null);
                if (Composite != null && !string.IsNullOrEmpty(SeriesList))
                {
                    foreach (string key in SeriesList.Split('|'))
                    {
                        ISeries series = Composite.Series.FromKey(key);
                        if (series != null)
                            list.Add(series);
                    }
                }
                return list;
            }
        }
    }

    /// <summary>The areas, layers and series of a composite chart.</summary>
    public class CompositeChartAppearance
    {
        internal CompositeChartAppearance(Infragistics.Win.UltraWinChart.UltraChart chart)
        {
            ChartAreas = new ChartItemCollection<ChartArea>(a => a.Key, a => a.Chart = chart);
            ChartLayers = new ChartItemCollection<ChartLayerAppearance>(l => l.Key, l => l.Composite = this);
            Series = new SeriesCollection(s =>
            {
                NumericSeries numeric = s as NumericSeries;
                if (numeric != null)
                    numeric.Chart = chart;
            });
        }

        public ChartItemCollection<ChartArea> ChartAreas { get; private set; }
        public ChartItemCollection<ChartLayerAppearance> ChartLayers { get; private set; }
        public SeriesCollection Series { get; private set; }
    }

    public class ColorAppearance
    {
        public byte AlphaLevel { get; set; }
        public ColorModels ModelStyle { get; set; }
    }

    public class LineStyleAppearance
    {
        public LineDrawStyle DrawStyle { get; set; }
    }

    /// <summary>How empty values are drawn: the line across a gap takes LineStyle.</summary>
    public class EmptyAppearance
    {
        public EmptyAppearance()
        {
            LineStyle = new LineStyleAppearance();
        }

        public LineStyleAppearance LineStyle { get; private set; }
    }

    public class DataAppearance
    {
        public DataAppearance()
        {
            EmptyStyle = new EmptyAppearance();
        }

        public bool SwapRowsAndColumns { get; set; }
        public EmptyAppearance EmptyStyle { get; private set; }
    }

    public class GradientEffect
    {
        public GradientStyle Style { get; set; }
    }

    public class EffectsAppearance
    {
        public EffectsAppearance()
        {
            Effects = new List<GradientEffect>();
        }

        public List<GradientEffect> Effects { get; private set; }
    }

    public class MarginsAppearance
    {
        public int Left { get; set; }
        public int Right { get; set; }
    }

    public class TitleAppearance
    {
        public TitleAppearance()
        {
            Margins = new MarginsAppearance();
        }

        public Font Font { get; set; }
        public Color FontColor { get; set; }
        public StringAlignment HorizontalAlign { get; set; }
        public MarginsAppearance Margins { get; private set; }
        public bool Visible { get; set; }
    }

    public class TooltipsAppearance
    {
        public Font Font { get; set; }
        public string FormatString { get; set; }
        public Color HighlightFillColor { get; set; }
        public TooltipOverflow Overflow { get; set; }
    }
}
