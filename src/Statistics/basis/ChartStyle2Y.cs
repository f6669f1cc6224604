using System.Windows;
using System.Windows.Controls;

namespace EVVOTIX.Statistics.basis
{
    /// <summary>
    /// Ranges and point mapping of a chart with a left (Y) and a right (Y2) scale over the same
    /// X axis. ChartStyleGridlines2Y draws its frame.
    /// </summary>
    public class ChartStyle2Y
    {
        public Canvas ChartCanvas { get; set; }
        public double Xmin { get; set; }
        public double Xmax { get; set; } = 1;
        public double Ymin { get; set; }
        public double Ymax { get; set; } = 1;
        public double Y2min { get; set; }
        public double Y2max { get; set; } = 100;
        public double Y2Tick { get; set; } = 20;

        /// <summary>
        /// Maps a data point on the left scale to ChartCanvas coordinates (y grows downward).
        /// </summary>
        public Point NormalizePoint(Point pt)
        {
            return new Point((pt.X - Xmin) * ChartCanvas.Width / (Xmax - Xmin),
                             ChartCanvas.Height - (pt.Y - Ymin) * ChartCanvas.Height / (Ymax - Ymin));
        }

        /// <summary>
        /// Maps a data point on the right scale to ChartCanvas coordinates.
        /// </summary>
        public Point NormalizePoint2Y(Point pt)
        {
            return new Point((pt.X - Xmin) * ChartCanvas.Width / (Xmax - Xmin),
                             ChartCanvas.Height - (pt.Y - Y2min) * ChartCanvas.Height / (Y2max - Y2min));
        }
    }
}
