/*
 * Holds one bubble-chart point as integer key, value and size.
 */
namespace EVVOTIX.Statistics.basis
{
    public class BubblePlot
    {
        public int Key { get; set; }
        public int Value { get; set; }
        public int Size { get; set; }
    }
}
