using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace EVVOTIX.Statistics.basis
{
    /// <summary>
    /// Frame, gridlines, ticks and labels of a LineChartControl. The ranges are fitted to the
    /// points of the series each time the chart is drawn.
    /// </summary>
    public class ChartStyleLineChartControl
    {
        public enum GridlinePatternEnum { Solid, Dot };

        public GridlinePatternEnum GridlinePattern { get; set; }
        public Canvas ChartCanvas { get; set; }

        /// <summary>
        /// Holds ChartCanvas as its first child, then the labels; its size is the whole chart.
        /// </summary>
        public Canvas TextCanvas { get; set; }

        private double xmin, xmax, ymin, ymax, xTick, yTick;

        /// <summary>
        /// Clears both canvases, fits the ranges to the points of p_dataList and draws the frame.
        /// A negative y is a caller's placeholder (y = -1 to show an empty grid): it does not widen
        /// the Y range and falls below the clipped frame.
        /// </summary>
        public void AddChartStyle(List<DataSeriesLineChartControl> p_dataList)
        {
            ChartCanvas.Children.Clear();
            TextCanvas.Children.RemoveRange(1, TextCanvas.Children.Count - 1);

            xmin = ymin = double.MaxValue;
            xmax = ymax = double.MinValue;
            foreach (DataSeriesLineChartControl ds in p_dataList)
            {
                foreach (Point pt in ds.LineSeries.Points)
                {
                    xmin = Math.Min(xmin, pt.X);
                    xmax = Math.Max(xmax, pt.X);
                    if (pt.Y >= 0)
                    {
                        ymin = Math.Min(ymin, pt.Y);
                        ymax = Math.Max(ymax, pt.Y);
                    }
                }
            }
            if (xmin > xmax) { xmin = 0; xmax = 1; }
            if (ymin > ymax) { ymin = 0; ymax = 1; }
            // Up to 31 steps on X (one a day for a month), up to 10 on Y, Y widened to whole steps.
            xTick = PasRond(xmax - xmin, 31);
            yTick = PasRond(ymax - ymin, 10);
            if (xmax == xmin) xmax += xTick;
            ymin = Math.Floor(ymin / yTick) * yTick;
            ymax = Math.Max(Math.Ceiling(ymax / yTick) * yTick, ymin + yTick);

            // The widest Y label sets the left offset; the label height sets the bottom one.
            double maxTextWidth = 0;
            Size size = new Size();
            for (double i = ymin; i <= ymax; i += yTick)
            {
                size = MesureTexte(i.ToString());
                maxTextWidth = Math.Max(maxTextWidth, size.Width);
            }
            double leftOffset = maxTextWidth + 8;
            double topOffset = size.Height / 2;
            double bottomOffset = size.Height + 8;
            Canvas.SetLeft(ChartCanvas, leftOffset);
            Canvas.SetTop(ChartCanvas, topOffset);
            ChartCanvas.Width = Math.Max(0, TextCanvas.Width - leftOffset - 10);
            ChartCanvas.Height = Math.Max(0, TextCanvas.Height - topOffset - bottomOffset);

            Rectangle box = new Rectangle();
            box.Stroke = Brushes.Black;
            box.Width = ChartCanvas.Width;
            box.Height = ChartCanvas.Height;
            ChartCanvas.Children.Add(box);

            for (double i = xmin; i <= xmax; i += xTick)
            {
                Point pt = NormalizePoint(new Point(i, ymin));
                if (i > xmin && i < xmax)
                {
                    AddGridline(pt, NormalizePoint(new Point(i, ymax)));
                }
                size = MesureTexte(i.ToString());
                AddLabel(i.ToString(), leftOffset + pt.X - size.Width / 2, topOffset + pt.Y + 4);
            }
            for (double i = ymin; i <= ymax; i += yTick)
            {
                Point pt = NormalizePoint(new Point(xmin, i));
                if (i > ymin && i < ymax)
                {
                    AddGridline(pt, NormalizePoint(new Point(xmax, i)));
                }
                size = MesureTexte(i.ToString());
                AddLabel(i.ToString(), leftOffset - size.Width - 4, topOffset + pt.Y - size.Height / 2);
            }
        }

        /// <summary>
        /// Maps a data point to ChartCanvas coordinates (y grows downward).
        /// </summary>
        public Point NormalizePoint(Point pt)
        {
            return new Point((pt.X - xmin) * ChartCanvas.Width / (xmax - xmin),
                             ChartCanvas.Height - (pt.Y - ymin) * ChartCanvas.Height / (ymax - ymin));
        }

        /// <summary>
        /// Smallest step of 1, 2 or 5 times a power of ten that cuts p_etendue into at most
        /// p_maxPas steps; the callers plot whole numbers, so never below 1.
        /// </summary>
        private static double PasRond(double p_etendue, double p_maxPas)
        {
            double pas = 1;
            while (p_etendue / pas > p_maxPas)
            {
                pas *= pas.ToString()[0] == '2' ? 2.5 : 2;
            }
            return pas;
        }

        private void AddGridline(Point p_from, Point p_to)
        {
            Line gridline = new Line();
            gridline.Stroke = Brushes.LightGray;
            gridline.StrokeThickness = 1;
            if (GridlinePattern == GridlinePatternEnum.Dot)
            {
                gridline.StrokeDashArray = new DoubleCollection(new List<double>() { 1, 2 });
            }
            gridline.X1 = p_from.X;
            gridline.Y1 = p_from.Y;
            gridline.X2 = p_to.X;
            gridline.Y2 = p_to.Y;
            ChartCanvas.Children.Add(gridline);
        }

        private static Size MesureTexte(string p_text)
        {
            TextBlock textBlock = new TextBlock() { Text = p_text, FontSize = 10 };
            textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return textBlock.DesiredSize;
        }

        private void AddLabel(string p_text, double p_left, double p_top)
        {
            TextBlock textBlock = new TextBlock() { Text = p_text, FontSize = 10 };
            TextCanvas.Children.Add(textBlock);
            Canvas.SetLeft(textBlock, p_left);
            Canvas.SetTop(textBlock, p_top);
        }
    }
}
