// A plain stand-in for the framework's charting (System.Windows.Forms.DataVisualization): Mono's
// copy throws NotImplementedException as soon as a chart area or series is added. Only the members
// that the program calls are here. The elements keep what they are given; Chart.cs draws them.
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Line, Column, BoxPlot }
    public enum ChartValueType { Auto, Double, DateTime }
    public enum ChartDashStyle { NotSet, Dash }
    public enum ChartColorPalette { None }
    public enum ChartImageFormat { Png, Jpeg, Tiff }
    public enum Docking { Bottom }
    public enum MarkerStyle { None, Diamond }
    public enum LabelAutoFitStyles { None }
    public enum DateTimeIntervalType { Auto, Weeks, Days, Hours }

    [Serializable]
    public abstract class ChartNamedElement
    {
        public string Name { get; set; } = "";
    }

    /// <summary>
    /// Elements kept in order and found by name; the string indexer throws for a missing name,
    /// FindByName gives null.
    /// </summary>
    [Serializable]
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        public T this[string name]
        {
            get
            {
                T element = FindByName(name);
                if (element == null)
                {
                    throw new ArgumentException("No chart element named '" + name + "'.");
                }
                return element;
            }
        }

        public T FindByName(string name)
        {
            foreach (T element in this)
            {
                if (element.Name == name)
                {
                    return element;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// A place in percent of the chart. With Auto the areas share the chart in equal bands.
    /// </summary>
    [Serializable]
    public class ElementPosition
    {
        public bool Auto { get; set; } = true;
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }

    [Serializable]
    public class Grid
    {
        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public Color LineColor { get; set; } = Color.Black;
        public ChartDashStyle LineDashStyle { get; set; }
        public int LineWidth { get; set; } = 1;
    }

    [Serializable]
    public class TickMark : Grid
    {
        public bool Enabled { get; set; } = true;
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public float Size { get; set; } = 1;
    }

    [Serializable]
    public class LabelStyle
    {
        public bool Enabled { get; set; } = true;
        public Font Font { get; set; }
        public double Interval { get; set; }
        public string Format { get; set; } = "";
    }

    [Serializable]
    public class AxisScaleView
    {
        public bool Zoomable { get; set; }
    }

    [Serializable]
    public class AxisScrollBar
    {
        public bool Enabled { get; set; }
    }

    [Serializable]
    public class Cursor
    {
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
        public bool AutoScroll { get; set; }
    }

    /// <summary>
    /// Minimum and Maximum are NaN until set; then the drawing takes the range from the points.
    /// </summary>
    [Serializable]
    public class Axis
    {
        public string Title { get; set; } = "";
        public Font TitleFont { get; set; }
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public bool IsReversed { get; set; }
        public bool IsMarginVisible { get; set; } = true;
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid();
        public TickMark MajorTickMark { get; } = new TickMark();
        public TickMark MinorTickMark { get; } = new TickMark();
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public int LabelAutoFitMinFontSize { get; set; }
        public int LabelAutoFitMaxFontSize { get; set; }
        public LabelAutoFitStyles LabelAutoFitStyle { get; set; }
        public AxisScaleView ScaleView { get; } = new AxisScaleView();
        public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();

        // The pixels and values at the two ends of the axis as last drawn.
        [NonSerialized] internal float PixelFrom, PixelTo;
        [NonSerialized] internal double ValueFrom, ValueTo;

        /// <summary>
        /// The value at a pixel of the chart, by the scale last drawn; NaN before the first drawing.
        /// </summary>
        public double PixelPositionToValue(double position)
        {
            if (PixelFrom == PixelTo)
            {
                return double.NaN;
            }
            return ValueFrom + (position - PixelFrom) / (PixelTo - PixelFrom) * (ValueTo - ValueFrom);
        }
    }

    [Serializable]
    public class ChartArea : ChartNamedElement
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public bool Visible { get; set; } = true;
        public string AlignWithChartArea { get; set; } = "";
        public ElementPosition Position { get; } = new ElementPosition();
        public ElementPosition InnerPlotPosition { get; } = new ElementPosition();
        public Cursor CursorX { get; } = new Cursor();
        public Cursor CursorY { get; } = new Cursor();

        /// <summary>
        /// Nothing to do here: every drawing works the scale out from the points afresh.
        /// </summary>
        public void RecalculateAxesScale()
        {
        }
    }

    [Serializable]
    public class Legend : ChartNamedElement
    {
        public string Title { get; set; } = "";
        public Font Font { get; set; }
        public StringAlignment Alignment { get; set; }
        public Docking Docking { get; set; }
    }

    [Serializable]
    public class Title
    {
        public string Text { get; set; } = "";
        public Font Font { get; set; }
    }

    [Serializable]
    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }

        // The text of an x value that is no number; such points stand at their position 1, 2, ...
        internal string Label;
    }

    [Serializable]
    public class DataPointCollection : Collection<DataPoint>
    {
        public void AddXY(object xValue, double yValue)
        {
            DataPoint point = new DataPoint();
            point.YValues = new double[] { yValue };
            if (xValue is string)
            {
                point.Label = (string)xValue;
                point.XValue = Count + 1;
            }
            else
            {
                point.XValue = Convert.ToDouble(xValue);
            }
            Add(point);
        }
    }

    [Serializable]
    public class Series : ChartNamedElement
    {
        public string ChartArea { get; set; } = "";
        public string Legend { get; set; } = "";
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public Color Color { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;
        public int BorderWidth { get; set; } = 1;
        public Color ShadowColor { get; set; }
        public Color MarkerColor { get; set; } = Color.Empty;
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; } = 5;
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class BorderSkin
    {
        public int BorderWidth { get; set; }
    }

    public class ViewEventArgs : EventArgs
    {
    }
}
