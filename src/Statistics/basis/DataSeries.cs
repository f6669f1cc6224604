using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace EVVOTIX.Statistics.basis
{
    /// <summary>
    /// One line of a chart: its points in data coordinates, its stroke and its markers.
    /// </summary>
    public class DataSeries
    {
        public enum LinePatternEnum { Solid, DashDot };

        /// <summary>
        /// Holds the points as the caller gives them (x = day, y = value). Each drawing maps them
        /// onto a new Polyline, so the chart can be redrawn at another size.
        /// </summary>
        public Polyline LineSeries { get; } = new Polyline();
        public Brush LineColor { get; set; } = Brushes.Black;
        public double LineThickness { get; set; } = 1;
        public LinePatternEnum LinePattern { get; set; }
        public string SeriesName { get; set; } = "";
        public Symbols Symbols { get; } = new Symbols();

        /// <summary>
        /// Draws the line on canvas, each point passed through normalize (data to canvas), then a
        /// marker on each point.
        /// </summary>
        internal void AddLine(Canvas canvas, Func<Point, Point> normalize)
        {
            Polyline line = new Polyline();
            line.Stroke = LineColor;
            line.StrokeThickness = LineThickness;
            if (LinePattern == LinePatternEnum.DashDot)
            {
                line.StrokeDashArray = new DoubleCollection(new List<double>() { 4, 2, 1, 2 });
            }
            foreach (Point pt in LineSeries.Points)
            {
                line.Points.Add(normalize(pt));
            }
            canvas.Children.Add(line);
            foreach (Point pt in line.Points)
            {
                Symbols.AddSymbol(canvas, pt);
            }
        }
    }
}
