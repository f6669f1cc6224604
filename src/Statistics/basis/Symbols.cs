using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace EVVOTIX.Statistics.basis
{
    /// <summary>
    /// The marker drawn on each point of a series. None, the default, draws no marker.
    /// </summary>
    public class Symbols
    {
        public enum SymbolTypeEnum { None, OpenDiamond, Dot, Cross };

        public SymbolTypeEnum SymbolType { get; set; }
        public Brush BorderColor { get; set; } = Brushes.Black;

        /// <summary>
        /// Inside of the open diamond; white until a caller sets it.
        /// </summary>
        public Brush FillColor { get; set; } = Brushes.White;

        private const double symbolSize = 8;

        /// <summary>
        /// Draws the marker centred on pt, which is already in canvas coordinates.
        /// </summary>
        public void AddSymbol(Canvas canvas, Point pt)
        {
            double half = symbolSize / 2;
            Shape symbol;
            switch (SymbolType)
            {
                case SymbolTypeEnum.OpenDiamond:
                    Polygon diamond = new Polygon();
                    diamond.Points.Add(new Point(pt.X - half, pt.Y));
                    diamond.Points.Add(new Point(pt.X, pt.Y - half));
                    diamond.Points.Add(new Point(pt.X + half, pt.Y));
                    diamond.Points.Add(new Point(pt.X, pt.Y + half));
                    diamond.Fill = FillColor;
                    symbol = diamond;
                    break;

                case SymbolTypeEnum.Dot:
                    // Half the size of the other markers, filled with the border colour.
                    Ellipse dot = new Ellipse();
                    dot.Width = half;
                    dot.Height = half;
                    dot.Fill = BorderColor;
                    Canvas.SetLeft(dot, pt.X - half / 2);
                    Canvas.SetTop(dot, pt.Y - half / 2);
                    symbol = dot;
                    break;

                case SymbolTypeEnum.Cross:
                    GeometryGroup cross = new GeometryGroup();
                    cross.Children.Add(new LineGeometry(new Point(pt.X - half, pt.Y - half), new Point(pt.X + half, pt.Y + half)));
                    cross.Children.Add(new LineGeometry(new Point(pt.X - half, pt.Y + half), new Point(pt.X + half, pt.Y - half)));
                    symbol = new Path() { Data = cross };
                    break;

                default:
                    return;
            }
            symbol.Stroke = BorderColor;
            symbol.StrokeThickness = 1;
            canvas.Children.Add(symbol);
        }
    }
}
