/*
 * Holds a race total, statistic values and one extra text field.
 */
namespace OUTSIDER.BusinessFacade.Course
{
    public class Stat
    {

        public int TotCourse { get; set; }

        public double[] Stats { get; set; }

        public string Autres { get; set; }
    }
}
