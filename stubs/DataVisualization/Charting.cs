// Stand-in for the chart toolkit (DotNetProjects.DataVisualization.Toolkit): a chart toolkit is a
// renderer, so these controls only hold what the program sets on them and draw nothing.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Markup;

namespace System.Windows.Controls.DataVisualization.Charting
{
    [ContentProperty("Series")]
    public class Chart : Control
    {
        public object Title { get; set; }
        public Collection<Series> Series { get; } = new Collection<Series>();
        public Collection<Axis> Axes { get; } = new Collection<Axis>();
    }

    public abstract class Series : Control
    {
        public object Title { get; set; }
    }

    public abstract class DataPointSeries : Series
    {
        /// <summary>
        /// A plain property here, unlike the toolkit's dependency property, so a XAML Binding on
        /// ItemsSource fails instead of updating the series.
        /// </summary>
        public IEnumerable ItemsSource { get; set; }
        public string IndependentValuePath { get; set; }
        public string DependentValuePath { get; set; }
    }

    public class LineSeries : DataPointSeries
    {
    }

    public class ColumnSeries : DataPointSeries
    {
    }

    public class BubbleSeries : DataPointSeries
    {
        public string SizeValuePath { get; set; }
    }

    public enum AxisOrientation
    {
        None,
        X,
        Y
    }

    public abstract class Axis : Control
    {
        public AxisOrientation Orientation { get; set; }
    }

    public abstract class NumericAxis : Axis
    {
        public double? Minimum { get; set; }
        public double? Maximum { get; set; }
    }

    public class LinearAxis : NumericAxis
    {
        public bool ShowGridLines { get; set; }
    }
}
