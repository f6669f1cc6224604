using System.Collections.Generic;

namespace EVVOTIX.Statistics.basis
{
    /// <summary>
    /// The series of a LineChartControl, drawn with its chart style.
    /// </summary>
    public class DataCollectionLineChartControl
    {
        private ChartStyleLineChartControl cs;

        public DataCollectionLineChartControl(ChartStyleLineChartControl p_cs)
        {
            cs = p_cs;
        }

        public List<DataSeriesLineChartControl> DataList { get; } = new List<DataSeriesLineChartControl>();

        /// <summary>
        /// Redraws the whole chart: the frame fitted to DataList, then each series. The control
        /// calls it again when its size changes.
        /// </summary>
        public void AddLines()
        {
            cs.AddChartStyle(DataList);
            foreach (DataSeriesLineChartControl ds in DataList)
            {
                ds.AddLine(cs.ChartCanvas, cs.NormalizePoint);
            }
        }
    }
}
