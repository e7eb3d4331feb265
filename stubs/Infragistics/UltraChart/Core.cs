// Stand-in for the Infragistics Windows Forms suite: the chart's style enums, events, axes,
// layers and scene-graph primitives (Infragistics.UltraChart.Shared/Core namespaces).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using Infragistics.UltraChart.Core;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Data.Series;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Shared.Styles
{
    public enum ChartType { Composite, LineChart }
    public enum AxisNumber { X_Axis, Y_Axis, Y2_Axis }
    public enum TextOrientation { Horizontal, VerticalLeftFacing }
    public enum LineDrawStyle { Solid, Dash, Dot }
    public enum AxisTickStyle { Smart }
    public enum ColorModels { CustomSkin }
    public enum AxisDataType { Numeric, String }
    public enum SetLabelAxisType { ContinuousData }
    public enum GradientStyle { None, ForwardDiagonal }
    public enum PaintElementType { None, SolidFill }
    public enum FillHatchStyle { None }
    public enum LineCapStyle { NoAnchor, SquareAnchor }
    public enum TooltipOverflow { None, ChartArea }
}

namespace Infragistics.UltraChart.Shared.Events
{
    public delegate void DataItemOverEventHandler(object sender, ChartDataEventArgs e);
    public delegate void DataItemOutEventHandler(object sender, ChartDataEventArgs e);
    public delegate void FillSceneGraphEventHandler(object sender, FillSceneGraphEventArgs e);
    public delegate void ChartScrollScaleEventHandler(object sender, ChartScrollScaleEventArgs e);

    /// <summary>A data point under the mouse: its primitive (with the series), value and label.</summary>
    public class ChartDataEventArgs : EventArgs
    {
        public ChartDataEventArgs(Primitive primitive, object dataValue, string columnLabel)
        {
            Primitive = primitive;
            DataValue = dataValue;
            ColumnLabel = columnLabel;
        }

        public Primitive Primitive { get; private set; }
        public object DataValue { get; private set; }
        public string ColumnLabel { get; private set; }
    }

    /// <summary>Raised while the chart paints: primitives added to SceneGraph are drawn over the data.</summary>
    public class FillSceneGraphEventArgs : EventArgs
    {
        public FillSceneGraphEventArgs(SceneGraph sceneGraph)
        {
            SceneGraph = sceneGraph;
        }

        public SceneGraph SceneGraph { get; private set; }
    }

    /// <summary>A requested scroll or scale of an axis; NewValue is the value asked for.</summary>
    public class ChartScrollScaleEventArgs : EventArgs
    {
        public ChartScrollScaleEventArgs(AxisNumber axisNumber, IAdvanceAxis axis, double newValue)
        {
            AxisNumber = axisNumber;
            Axis = axis;
            NewValue = newValue;
        }

        public AxisNumber AxisNumber { get; private set; }
        public IAdvanceAxis Axis { get; private set; }
        public double NewValue { get; private set; }
    }
}

namespace Infragistics.UltraChart.Core
{
    /// <summary>
    /// The visible window of an axis: Scale is the visible fraction of the full range, Scroll the
    /// position of the window (0 = start, 1 = end) within what remains.
    /// </summary>
    public interface IScrollScaleWindow
    {
        double Scale { get; }
        double Scroll { get; }
    }

    /// <summary>An axis mapped onto pixels: MapMinimum is the pixel of the window's start, MapMaximum of its end.</summary>
    public interface IAdvanceAxis : IScrollScaleWindow
    {
        double MapMinimum { get; }
        double MapMaximum { get; }
    }

    /// <summary>The primitives drawn over the chart in one paint.</summary>
    public class SceneGraph : Collection<Primitive>
    {
    }
}

namespace Infragistics.UltraChart.Core.Primitives
{
    /// <summary>A drawn element of the chart; for a data point, the series it belongs to.</summary>
    public class Primitive
    {
        public ISeries Series { get; set; }

        internal virtual void Render(Graphics g, Pen pen)
        {
        }
    }

    /// <summary>A rectangle drawn as an outline.</summary>
    public class Box : Primitive
    {
        public Rectangle rect;

        public Box(Point location, int width, int height)
        {
            rect = new Rectangle(location, new Size(width, height));
        }

        internal override void Render(Graphics g, Pen pen)
        {
            g.DrawRectangle(pen, rect);
        }
    }
}

namespace Infragistics.UltraChart.Core.Layers
{
    /// <summary>The drawing side of a chart layer: its axes by name ("X", "Y").</summary>
    public class ChartLayer
    {
        internal ChartLayer(ChartLayerAppearance layer)
        {
            Grid = new Dictionary<string, IAdvanceAxis>();
            Grid["X"] = new LayerAxis(layer, true);
            Grid["Y"] = new LayerAxis(layer, false);
        }

        public Dictionary<string, IAdvanceAxis> Grid { get; private set; }
    }

    /// <summary>
    /// A layer's axis: the layer's axis item (by AxisXKey or AxisYKey in its area) gives the window,
    /// the area's inner bounds the pixels (X: left to right, Y: bottom to top).
    /// </summary>
    internal sealed class LayerAxis : IAdvanceAxis
    {
        private readonly ChartLayerAppearance _layer;
        private readonly bool _x;

        public LayerAxis(ChartLayerAppearance layer, bool x)
        {
            _layer = layer;
            _x = x;
        }

        private AxisItem Item
        {
            get
            {
                ChartArea area = _layer.ChartArea;
                return area == null ? null : area.Axes.FromKey(_x ? _layer.AxisXKey : _layer.AxisYKey);
            }
        }

        private Rectangle Bounds
        {
            get { return _layer.ChartArea == null ? Rectangle.Empty : _layer.ChartArea.InnerBounds; }
        }

        public double MapMinimum { get { return _x ? Bounds.Left : Bounds.Bottom; } }
        public double MapMaximum { get { return _x ? Bounds.Right : Bounds.Top; } }
        public double Scale { get { return Item == null ? 1 : Item.ScrollScale.Scale; } }
        public double Scroll { get { return Item == null ? 0 : Item.ScrollScale.Scroll; } }
    }
}
