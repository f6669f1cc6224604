namespace EVVOTIX.Statistics.basis
{
    /// <summary>
    /// A series of a LineChartControl; everything it holds comes from DataSeries.
    /// </summary>
    public class DataSeriesLineChartControl : DataSeries
    {
    }
}
