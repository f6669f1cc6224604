using System;
using System.Collections.Generic;
using System.Windows;

namespace EVVOTIX.Statistics.basis
{
    /// <summary>
    /// The series of a two-scale chart.
    /// </summary>
    public class DataCollection2Y
    {
        public List<DataSeries2Y> DataList { get; } = new List<DataSeries2Y>();

        /// <summary>
        /// Draws every series on cs.ChartCanvas, against the left scale or, for IsY2Data, the
        /// right one. The axes must already be drawn, so that the canvas has its size.
        /// </summary>
        public void AddLines2Y(ChartStyle2Y cs)
        {
            foreach (DataSeries2Y ds in DataList)
            {
                ds.AddLine(cs.ChartCanvas, ds.IsY2Data ? (Func<Point, Point>)cs.NormalizePoint2Y : cs.NormalizePoint);
            }
        }
    }
}
