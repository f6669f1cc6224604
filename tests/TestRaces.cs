using System;
using System.Globalization;
using System.IO;
using Xunit;

// Every test starts from a fresh database file, which is shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELVONIA_V3.Tests
{
    /// <summary>
    /// Fresh database and races recorded through DataCourse.Data_RecCourse, as the download
    /// windows record them.
    /// </summary>
    public static class TestRaces
    {
        public static void FreshDatabase(string culture = "fr-FR")
        {
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            File.Delete(Path.Combine(AppContext.BaseDirectory, "DataAccess", "DbPelvonia.accde"));
        }

        /// <summary>
        /// 16 runners: horse n has odds n + 0.5 and 20 - n citation points; tipster t picks
        /// horses t, t+1, ... t+7 (wrapping at 16).
        /// </summary>
        public static void Record(DateTime date, string arrivee = "", string panierT = "P14", string groupeT = "G2", string simulT = "S55")
        {
            double[] indices = new double[25];
            byte[] points = new byte[25];
            for (int n = 1; n <= 16; n++)
            {
                indices[n - 1] = n + 0.5;
                points[n - 1] = (byte)(20 - n);
            }
            DataCourse.Data_RecCourse(Id(date), date, "Prix du " + date.Day, 16, arrivee, panierT, "P18", "P22", groupeT, "G3", "G4", simulT, "S75", "S90",
                                      "Vincennes", 50000, "Attelé", indices, points, Pronos15());
        }

        public static string[] Pronos15()
        {
            string[] pronos = new string[120];
            for (int t = 0; t < 15; t++)
                for (int c = 0; c < 8; c++)
                    pronos[t * 8 + c] = ((t + c) % 16 + 1).ToString();
            return pronos;
        }

        public static int Id(DateTime date)
        {
            return EVVOTIX.BLL.CommonServices.BigService.CreateIDCourse(date);
        }
    }
}
