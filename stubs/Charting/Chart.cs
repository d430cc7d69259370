// A plain stand-in for the framework's charting (System.Windows.Forms.DataVisualization): Mono's
// copy throws NotImplementedException as soon as a chart area or series is added. The chart keeps
// the areas, legends, titles and series it is given and draws each series as plain lines, points
// or columns in its area, with the titles above and the legend below.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        public ChartNamedElementCollection<ChartArea> ChartAreas { get; } = new ChartNamedElementCollection<ChartArea>();
        public ChartNamedElementCollection<Legend> Legends { get; } = new ChartNamedElementCollection<Legend>();
        public ChartNamedElementCollection<Series> Series { get; } = new ChartNamedElementCollection<Series>();
        public Collection<Title> Titles { get; } = new Collection<Title>();
        /// <summary>
        /// BackSecondaryColor, BorderlineWidth, BorderSkin and Palette are kept but never used in
        /// drawing here, while the framework's chart paints with them.
        /// </summary>
        public Color BackSecondaryColor { get; set; }
        public int BorderlineWidth { get; set; }
        public BorderSkin BorderSkin { get; } = new BorderSkin();
        public ChartColorPalette Palette { get; set; }
        public ChartSerializer Serializer { get; }

        // The stand-in has no zooming or scrolling, so this is never raised and keeps no handler.
        public event EventHandler<ViewEventArgs> AxisViewChanged
        {
            add { }
            remove { }
        }

        public Chart()
        {
            Serializer = new ChartSerializer(this);
            BackColor = Color.White;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1)))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(BackColor);
                    Draw(g, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                }
                // Only Jpeg and Tiff keep their format here; any other format is saved as PNG data
                // under the given name, while the framework's chart writes each format it offers.
                ImageFormat imageFormat = format == ChartImageFormat.Jpeg ? ImageFormat.Jpeg : format == ChartImageFormat.Tiff ? ImageFormat.Tiff : ImageFormat.Png;
                bitmap.Save(imageFileName, imageFormat);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        /// <summary>
        /// Titles take the top, the legend the bottom; the visible areas share the rest in equal
        /// bands, or take their own Position when it is not Auto.
        /// </summary>
        private void Draw(Graphics g, Rectangle bounds)
        {
            float top = bounds.Top + 4;
            foreach (Title title in Titles)
            {
                Font font = title.Font ?? Font;
                SizeF size = g.MeasureString(title.Text, font);
                g.DrawString(title.Text, font, Brushes.Black, bounds.Left + (bounds.Width - size.Width) / 2, top);
                top += size.Height;
            }
            float bottom = bounds.Bottom - DrawLegends(g, bounds);

            List<ChartArea> areas = new List<ChartArea>();
            foreach (ChartArea area in ChartAreas)
            {
                if (area.Visible)
                {
                    areas.Add(area);
                }
            }
            float band = (bottom - top) / Math.Max(areas.Count, 1);
            for (int i = 0; i < areas.Count; i++)
            {
                ElementPosition p = areas[i].Position;
                RectangleF rect = p.Auto ? new RectangleF(bounds.Left, top + i * band, bounds.Width, band)
                    : new RectangleF(bounds.Left + p.X * bounds.Width / 100, bounds.Top + p.Y * bounds.Height / 100, p.Width * bounds.Width / 100, p.Height * bounds.Height / 100);
                DrawArea(g, areas[i], rect);
            }
        }

        /// <summary>
        /// One row along the bottom: each legend's title, then a swatch and the name of each of its
        /// series. Gives the height it took.
        /// </summary>
        private float DrawLegends(Graphics g, Rectangle bounds)
        {
            float height = 0;
            foreach (Legend legend in Legends)
            {
                Font font = legend.Font ?? Font;
                float lineHeight = font.GetHeight(g) + 6;
                float y = bounds.Bottom - height - lineHeight;
                float x = bounds.Left + 10;
                bool any = false;
                if (legend.Title != "")
                {
                    g.DrawString(legend.Title + ":", font, Brushes.Black, x, y + 3);
                    x += g.MeasureString(legend.Title + ":", font).Width + 10;
                }
                foreach (Series series in Series)
                {
                    if (series.Legend == legend.Name)
                    {
                        using (SolidBrush brush = new SolidBrush(ColorOf(series)))
                        {
                            g.FillRectangle(brush, x, y + lineHeight / 2 - 4, 16, 8);
                        }
                        g.DrawString(series.Name, font, Brushes.Black, x + 20, y + 3);
                        x += 30 + g.MeasureString(series.Name, font).Width;
                        any = true;
                    }
                }
                if (any)
                {
                    height += lineHeight;
                }
            }
            return height;
        }

        private void DrawArea(Graphics g, ChartArea area, RectangleF rect)
        {
            List<Series> seriesList = new List<Series>();
            foreach (Series series in Series)
            {
                if (series.ChartArea == area.Name || (series.ChartArea == "" && area == ChartAreas[0]))
                {
                    seriesList.Add(series);
                }
            }

            // The range of the points, unless the axis has its own Minimum or Maximum.
            double xMin = double.MaxValue, xMax = double.MinValue, yMin = 0, yMax = double.MinValue;
            foreach (Series series in seriesList)
            {
                foreach (DataPoint point in series.Points)
                {
                    xMin = Math.Min(xMin, point.XValue);
                    xMax = Math.Max(xMax, point.XValue);
                    yMin = Math.Min(yMin, point.YValues[0]);
                    yMax = Math.Max(yMax, point.YValues[0]);
                }
            }
            if (xMin > xMax)
            {
                xMin = 0;
                xMax = 1;
                yMax = 1;
            }
            bool hasColumns = seriesList.Exists(s => s.ChartType == SeriesChartType.Column);
            double xPad = hasColumns ? 0.5 * (xMax - xMin) / Math.Max(1, seriesList[0].Points.Count - 1) : 0;
            xMin = double.IsNaN(area.AxisX.Minimum) ? xMin - xPad : area.AxisX.Minimum;
            xMax = double.IsNaN(area.AxisX.Maximum) ? xMax + xPad : area.AxisX.Maximum;
            yMin = double.IsNaN(area.AxisY.Minimum) ? yMin : area.AxisY.Minimum;
            yMax = double.IsNaN(area.AxisY.Maximum) ? yMax : area.AxisY.Maximum;
            if (xMax <= xMin)
            {
                xMax = xMin + 1;
            }
            if (yMax <= yMin)
            {
                yMax = yMin + 1;
            }

            RectangleF plot = RectangleF.FromLTRB(rect.Left + 70, rect.Top + 10, rect.Right - 20, rect.Bottom - 45);
            if (plot.Width < 10 || plot.Height < 10)
            {
                return;
            }
            SetScale(area.AxisX, plot.Left, plot.Right, xMin, xMax);
            if (area.AxisY.IsReversed)
            {
                SetScale(area.AxisY, plot.Top, plot.Bottom, yMin, yMax);
            }
            else
            {
                SetScale(area.AxisY, plot.Bottom, plot.Top, yMin, yMax);
            }

            DrawAxes(g, area, plot, seriesList);

            GraphicsState state = g.Save();
            g.SetClip(plot);
            foreach (Series series in seriesList)
            {
                DrawSeries(g, area, series, plot);
            }
            g.Restore(state);
        }

        private static void SetScale(Axis axis, float pixelFrom, float pixelTo, double valueFrom, double valueTo)
        {
            axis.PixelFrom = pixelFrom;
            axis.PixelTo = pixelTo;
            axis.ValueFrom = valueFrom;
            axis.ValueTo = valueTo;
        }

        private static float Pixel(Axis axis, double value)
        {
            return (float)(axis.PixelFrom + (value - axis.ValueFrom) / (axis.ValueTo - axis.ValueFrom) * (axis.PixelTo - axis.PixelFrom));
        }

        /// <summary>
        /// The frame, five grid lines with their values each way (or the text of each point where
        /// the x values were text), and the axis titles.
        /// </summary>
        private void DrawAxes(Graphics g, ChartArea area, RectangleF plot, List<Series> seriesList)
        {
            g.DrawRectangle(Pens.Black, plot.X, plot.Y, plot.Width, plot.Height);
            Font xFont = area.AxisX.LabelStyle.Font ?? Font;
            Font yFont = area.AxisY.LabelStyle.Font ?? Font;
            bool dates = seriesList.Exists(s => s.XValueType == ChartValueType.DateTime);
            List<DataPoint> labelled = seriesList.Count > 0 && seriesList[0].Points.Count > 0 && seriesList[0].Points[0].Label != null ? new List<DataPoint>(seriesList[0].Points) : null;
            using (Pen xGrid = GridPen(area.AxisX.MajorGrid), yGrid = GridPen(area.AxisY.MajorGrid))
            {
                // The five grid lines always sit at equal quarters of the range, where the
                // framework's chart picks rounded intervals.
                for (int i = 0; i <= 4; i++)
                {
                    double y = area.AxisY.ValueFrom + i * (area.AxisY.ValueTo - area.AxisY.ValueFrom) / 4;
                    float py = Pixel(area.AxisY, y);
                    g.DrawLine(yGrid, plot.Left, py, plot.Right, py);
                    if (area.AxisY.LabelStyle.Enabled)
                    {
                        string text = y.ToString(area.AxisY.LabelStyle.Format == "" ? "G4" : area.AxisY.LabelStyle.Format);
                        SizeF size = g.MeasureString(text, yFont);
                        g.DrawString(text, yFont, Brushes.Black, plot.Left - size.Width - 2, py - size.Height / 2);
                    }
                    if (labelled == null)
                    {
                        double x = area.AxisX.ValueFrom + i * (area.AxisX.ValueTo - area.AxisX.ValueFrom) / 4;
                        float px = Pixel(area.AxisX, x);
                        g.DrawLine(xGrid, px, plot.Top, px, plot.Bottom);
                        if (area.AxisX.LabelStyle.Enabled)
                        {
                            string text = dates ? DateTime.FromOADate(x).ToString(area.AxisX.LabelStyle.Format == "" ? "g" : area.AxisX.LabelStyle.Format)
                                : x.ToString(area.AxisX.LabelStyle.Format == "" ? "G4" : area.AxisX.LabelStyle.Format);
                            g.DrawString(text, xFont, Brushes.Black, px - g.MeasureString(text, xFont).Width / 2, plot.Bottom + 2);
                        }
                    }
                }
            }
            if (labelled != null && area.AxisX.LabelStyle.Enabled)
            {
                foreach (DataPoint point in labelled)
                {
                    float px = Pixel(area.AxisX, point.XValue);
                    g.DrawString(point.Label, xFont, Brushes.Black, px - g.MeasureString(point.Label, xFont).Width / 2, plot.Bottom + 2);
                }
            }

            Font xTitleFont = area.AxisX.TitleFont ?? Font;
            SizeF xTitle = g.MeasureString(area.AxisX.Title, xTitleFont);
            g.DrawString(area.AxisX.Title, xTitleFont, Brushes.Black, plot.Left + (plot.Width - xTitle.Width) / 2, plot.Bottom + 20);
            Font yTitleFont = area.AxisY.TitleFont ?? Font;
            SizeF yTitle = g.MeasureString(area.AxisY.Title, yTitleFont);
            GraphicsState state = g.Save();
            g.TranslateTransform(plot.Left - 68, plot.Top + (plot.Height + yTitle.Width) / 2);
            g.RotateTransform(-90);
            g.DrawString(area.AxisY.Title, yTitleFont, Brushes.Black, 0, 0);
            g.Restore(state);
        }

        private static Pen GridPen(Grid grid)
        {
            Pen pen = new Pen(grid.LineColor, Math.Max(grid.LineWidth, 1));
            if (grid.LineDashStyle == ChartDashStyle.Dash)
            {
                pen.DashStyle = DashStyle.Dash;
            }
            return pen;
        }

        /// <summary>
        /// Line: the points joined in order; Column: a bar from zero at each point; BoxPlot: a
        /// marker at each point. A line with a MarkerStyle, or a single point, gets markers too.
        /// </summary>
        private void DrawSeries(Graphics g, ChartArea area, Series series, RectangleF plot)
        {
            Color color = ColorOf(series);
            PointF[] points = new PointF[series.Points.Count];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = new PointF(Pixel(area.AxisX, series.Points[i].XValue), Pixel(area.AxisY, series.Points[i].YValues[0]));
            }
            if (series.ChartType == SeriesChartType.Line && points.Length > 1)
            {
                using (Pen pen = new Pen(color, series.BorderWidth))
                {
                    g.DrawLines(pen, points);
                }
            }
            else if (series.ChartType == SeriesChartType.Column)
            {
                // Columns take 0.6 of the spacing between the first and last point, or a quarter
                // of the plot for one point, while the framework's default point width is 0.8.
                float width = points.Length > 1 ? Math.Abs(points[points.Length - 1].X - points[0].X) / (points.Length - 1) * 0.6f : plot.Width / 4;
                float zero = Pixel(area.AxisY, Math.Min(Math.Max(0, area.AxisY.ValueFrom), area.AxisY.ValueTo));
                using (SolidBrush brush = new SolidBrush(color))
                {
                    foreach (PointF p in points)
                    {
                        g.FillRectangle(brush, p.X - width / 2, Math.Min(p.Y, zero), width, Math.Abs(zero - p.Y));
                    }
                }
            }
            // A BoxPlot series gets only a marker at its first Y value here, while the framework's
            // chart draws a box and whiskers from six Y values per point.
            if (series.ChartType == SeriesChartType.BoxPlot || series.MarkerStyle != MarkerStyle.None || points.Length == 1)
            {
                float size = Math.Max(series.MarkerSize, 3);
                using (SolidBrush brush = new SolidBrush(series.MarkerColor.IsEmpty ? color : series.MarkerColor))
                {
                    foreach (PointF p in points)
                    {
                        g.FillRectangle(brush, p.X - size / 2, p.Y - size / 2, size, size);
                    }
                }
            }
        }

        private static Color ColorOf(Series series)
        {
            // Every series without its own colour is drawn SteelBlue, while the framework's chart
            // gives each series the next colour of its palette, so several such series look alike
            // here.
            return series.Color.IsEmpty ? Color.SteelBlue : series.Color;
        }
    }

    /// <summary>
    /// Save writes the chart's areas, legends, titles and series to the stream; Load puts them in
    /// place of its own chart's, reading the stream from its start.
    /// </summary>
    public class ChartSerializer
    {
        private readonly Chart chart;

        internal ChartSerializer(Chart chart)
        {
            this.chart = chart;
        }

        /// <summary>
        /// Save writes a BinaryFormatter object graph, where the framework's ChartSerializer writes
        /// XML by default, so only this stub's Load can read the stream back.
        /// </summary>
        public void Save(Stream stream)
        {
            new BinaryFormatter().Serialize(stream, new object[] { chart.ChartAreas, chart.Legends, chart.Titles, chart.Series });
        }

        public void Load(Stream stream)
        {
            object[] parts = (object[])new BinaryFormatter().Deserialize(stream);
            Copy((ChartNamedElementCollection<ChartArea>)parts[0], chart.ChartAreas);
            Copy((ChartNamedElementCollection<Legend>)parts[1], chart.Legends);
            Copy((Collection<Title>)parts[2], chart.Titles);
            Copy((ChartNamedElementCollection<Series>)parts[3], chart.Series);
            chart.Invalidate();
        }

        private static void Copy<T>(Collection<T> from, Collection<T> to)
        {
            to.Clear();
            foreach (T element in from)
            {
                to.Add(element);
            }
        }
    }
}
