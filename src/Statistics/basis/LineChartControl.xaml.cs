using System.Windows;
using System.Windows.Controls;

namespace EVVOTIX.Statistics.basis
{
    /// <summary>
    /// Line chart in one piece: a title, a frame fitted to the series, and the series drawn on
    /// chartCanvas.
    /// </summary>
    public partial class LineChartControl : UserControl
    {
        private ChartStyleLineChartControl cs = new ChartStyleLineChartControl();
        private DataCollectionLineChartControl dc;

        public LineChartControl()
        {
            InitializeComponent();
            cs.ChartCanvas = chartCanvas;
            cs.TextCanvas = textCanvas;
            dc = new DataCollectionLineChartControl(cs);
        }

        public DataCollectionLineChartControl ControlDataCollection
        {
            get { return dc; }
        }

        public ChartStyleLineChartControl.GridlinePatternEnum GridlinePattern
        {
            get { return cs.GridlinePattern; }
            set { cs.GridlinePattern = value; }
        }

        public string Title
        {
            get { return tbTitle.Text; }
            set { tbTitle.Text = value; }
        }

        /// <summary>
        /// textCanvas starts at 0 x 0, so what the window draws before layout is drawn again here
        /// at the real size.
        /// </summary>
        private void chartGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            textCanvas.Width = chartGrid.ActualWidth;
            textCanvas.Height = chartGrid.ActualHeight;
            dc.AddLines();
        }
    }
}
