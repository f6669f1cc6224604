/*
 * Carries one Arrivee string and three string arrays, Paniers, Simulators and Groupes, with no
 * logic.
 */
namespace EVVOTIX.BLL.Course
{
    public class Arriv
    {
        public string Arrivee { get; set; }
        public string[] Paniers { get; set; }
        public string[] Simulators { get; set; }
        public string[] Groupes { get; set; }
    }
}
