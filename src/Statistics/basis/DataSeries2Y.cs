namespace EVVOTIX.Statistics.basis
{
    /// <summary>
    /// A series of a two-scale chart, drawn against the right scale when IsY2Data is set.
    /// </summary>
    public class DataSeries2Y : DataSeries
    {
        public bool IsY2Data { get; set; }
    }
}
