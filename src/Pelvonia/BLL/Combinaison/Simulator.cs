/*
 * Rates betting combinations by summing a cost for each chosen runner and mapping the sum onto
 * five bands, S90, S75, S55, S20 and S03, whose limits depend on the game. A runner's cost is its
 * index times its points or citations. These come from CourseManager, from arrays the caller
 * passes, or from data stored for a race id. The PropositionSimul methods go through every tierce,
 * quarte or quinte combination of the eight runners in a forecast, rate each one and return the
 * three bands that occur most often. Race.Par and CourseManager's points and indices must be set
 * before the methods that read them run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OUTSIDER.BusinessFacade.Combinaison;
using OUTSIDER.BusinessFacade.Course;

namespace Pelvonia.BLL.Combinaison
{
    public static class Simulator
    {
        /// <summary>
        /// Cost per runner is the stored Poisson index times the stored points, over the first
        /// Race.Par runners; an index of 12.5 with 8 points gives 100. Both stored arrays need at
        /// least Race.Par entries.
        /// </summary>
        private static double[] calculCoutCheval()
        {
            double[] valeurs = CourseManager.getLoiPoissonIndice(Race.Par);
            byte[] points = CourseManager.getPoints(Race.Par);
            double[] result = new double[Race.Par];
            for (int i = 0; i < Race.Par; i++)
                result[i] = valeurs[i] * points[i];

            return result;
        }

        /// <summary>
        /// Runner numbers are 1-based, so runner 1 reads valeurs[0]. TIERCE sums the first three
        /// numbers, QUARTE four, and any other game all five, so a number may be 0 only when the
        /// game does not read it. The per-runner costs are recomputed from CourseManager on every
        /// call.
        /// </summary>
        public static double calculCoutOneCombi(Jeu p_jeu, byte c1, byte c2, byte c3, byte c4, byte c5)
        {
            double[] valeurs = calculCoutCheval();

            if (p_jeu == Jeu.TIERCE)
                return valeurs[c1 - 1] + valeurs[c2 - 1] + valeurs[c3 - 1];
            else if(p_jeu == Jeu.QUARTE)
                return valeurs[c1 - 1] + valeurs[c2 - 1] + valeurs[c3 - 1] + valeurs[c4 - 1];
            else
                return valeurs[c1 - 1] + valeurs[c2 - 1] + valeurs[c3 - 1] + valeurs[c4 - 1] + valeurs[c5 - 1];
        }


        /// <summary>
        /// Same product as calculCoutCheval, but over caller arrays, each of which needs at least
        /// Race.Par entries.
        /// </summary>
        private static double[] calculPropoCoutCheval(double[] indices, byte[] cites)
        {
            double[] result = new double[Race.Par];
            for (int i = 0; i < Race.Par; i++)
                result[i] = indices[i] * cites[i];

            return result;
        }

   
        /// <summary>
        /// Cost per runner from the indices and citations stored for race p_id, one entry for
        /// each of its runners.
        /// </summary>
        private static double[] calculPropoCoutCheval(int p_id)
        {
            string[] indices = DataCourse.GetIndices(p_id);
            byte[] cites = DataCourse.GetCitationOfOneCource(p_id);
            // The loop length comes from the runner count stored for p_id, not from Race.Par, so a
            // race with zero runners yields an empty array.
            byte partant = EVVOTIX.Model.Programme.CoursesProvider.GetNbrPartant(p_id);
            double[] result = new double[partant];
            // Citations are read one slot ahead: runner 1 pairs indices[0] with cites[1]. The
            // citation array therefore needs partant + 1 entries, and its slot 0 is never read
            // here.
            for (int i = 0; i < partant; i++)
                result[i] = Convert.ToDouble(indices[i]) * cites[i+1];

            return result;
        }


        /// <summary>
        /// The first CalculSimulCombi overload uses this. It follows the same 1-based numbering and
        /// per-game count of numbers as calculCoutOneCombi.
        /// </summary>
        public static double calculPropoCoutOneCombi(Jeu p_jeu, double[] indices, byte[] cites, byte c1, byte c2, byte c3, byte c4, byte c5)
        {
            
            double[] valeurs = calculPropoCoutCheval(indices, cites);

            if (p_jeu == Jeu.TIERCE)
                return valeurs[c1 - 1] + valeurs[c2 - 1] + valeurs[c3 - 1];
            else if(p_jeu == Jeu.QUARTE)
                return valeurs[c1 - 1] + valeurs[c2 - 1] + valeurs[c3 - 1] + valeurs[c4 - 1];
            else
                return valeurs[c1 - 1] + valeurs[c2 - 1] + valeurs[c3 - 1] + valeurs[c4 - 1] + valeurs[c5-1];
        }

        public static double calculPropoCoutOneCombi(Jeu p_jeu, int p_id, byte c1, byte c2, byte c3, byte c4, byte c5)
        {

            double[] valeurs = calculPropoCoutCheval(p_id);

            // An empty cost array, which happens when the race has no runners, yields -1. That is
            // below every lower bound, so it rates as S90.
            if (valeurs.Length!=0)
            {

                if (p_jeu == Jeu.TIERCE)
                    return valeurs[c1 - 1] + valeurs[c2 - 1] +valeurs[c3 - 1];
                else if(p_jeu == Jeu.QUARTE)
                    return valeurs[c1 - 1] + valeurs[c2 - 1] + valeurs[c3 - 1] + valeurs[c4 - 1];
                else
                    return valeurs[c1 - 1] + valeurs[c2 - 1] + valeurs[c3 - 1] + valeurs[c4 - 1] + valeurs[c5 - 1];
            }
            else
            {
                return -1.0;
            }
        }




        /// <summary>
        /// Returns true when at least one of the first five flags is set. The array needs five
        /// entries, and any beyond them are ignored.
        /// </summary>
        public static bool IsOneSimulatorPlay(bool[] p_choixSimul)
        {
            byte countPlay = 0;
            for (byte i = 0; i < 5; i++)
            {
                if (p_choixSimul[i])
                    countPlay++;
            }

            if (countPlay > 0)
                return true;
            else
                return false;
        }


        /// <summary>
        /// Builds every three-runner combination of the eight runners in p_prono1 through
        /// PronosPress. It rates each one with CalculSimulCombi, using p_cotes as indices and
        /// CourseManager's points as citations. It then counts how many land in each band and
        /// returns the three most frequent band names.
        /// </summary>
        public static string PropositionSimulT(double[] p_cotes, byte[] p_prono1)
        {
            int nrow = 3;
            string btnString = "";
            var dicProp = new Dictionary<string, byte>();
            var result = new string[nrow];
            byte[] tabPerf = new byte[20];
            int nbCol = 8;
            int countCombi = 0;
            byte[,] tabCombi;
            byte[] combi;
            List<string> listePerf = new List<string>();
            string chaineVariante = "";
            int var = 0;

            listePerf.Clear();
            dicProp.Clear();
            byte[] points;

            for (int i = 0; i < 20; i++)
                tabPerf[i] = 0;

            for (int i = 0; i < nrow; i++)
                result[i] = "";

            tabCombi = PronosPress.CreateCombiJeuTForPropo(p_prono1);

            // 8 choose 3 is 8 × 7 × 6 / 6 = 56, the number of rows read from the combination
            // table.
            countCombi = (nbCol * (nbCol - 1) * (nbCol - 2)) / 6;
            // Points are cut to Race.Par entries, and p_cotes is paired with them by position, so
            // both need Race.Par values.
            points = CourseManager.getPoints(Race.Par);
            for (int i = 0; i < countCombi; i++)
            {
                // Positions four and five are filled with 0, since the tierce cost reads only the
                // first three numbers.
                combi = new byte[5] { tabCombi[i, 0], tabCombi[i, 1], tabCombi[i, 2], 0, 0 };
                btnString = CalculSimulCombi(Jeu.TIERCE, p_cotes, points, combi);
                listePerf.Add(btnString);
            }


            // Every cost falls in one band. Counts are bytes and at most 56 here, so they cannot
            // wrap.
            foreach (string perf in listePerf)
            {
                switch (perf)
                {
                    case "S90":
                        tabPerf[0] = (byte)(tabPerf[0] + 1);
                        break;
                    case "S75":
                        tabPerf[1] = (byte)(tabPerf[1] + 1);
                        break;
                    case "S55":
                        tabPerf[2] = (byte)(tabPerf[2] + 1);
                        break;
                    case "S20":
                        tabPerf[3] = (byte)(tabPerf[3] + 1);
                        break;
                    case "S03":
                        tabPerf[4] = (byte)(tabPerf[4] + 1);
                        break;

                }
            }


            // Keys go in from S90 down to S03, and that order settles ties in the ranking below.
            dicProp.Add("S90", tabPerf[0]);
            dicProp.Add("S75", tabPerf[1]);
            dicProp.Add("S55", tabPerf[2]);
            dicProp.Add("S20", tabPerf[3]);
            dicProp.Add("S03", tabPerf[4]);
            var = 0;
            for (int i = 0; i < nrow; i++)
                result[i] = "";
            // OrderByDescending is a stable sort, so equal counts keep the S90-to-S03 order. With
            // 20 S90, 20 S75, 10 S55, 6 S20 and 0 S03, the result is S90, S75, S55. Five keys
            // always fill all three slots.
            foreach (var item in dicProp.OrderByDescending(p => p.Value).Take(nrow))
            {
                result[var] = item.Key;
                var = var + 1;
            }

            // Each band is prefixed with two spaces, so the returned string starts with them, as
            // in "  S90  S75  S55".
            foreach (string c in result)
            {
                chaineVariante = chaineVariante + "  " + c;
            }


            return chaineVariante;
        }

        /// <summary>
        /// Same steps as PropositionSimulT, but with four-runner combinations and the quarte bands.
        /// </summary>
        public static string PropositionSimulQ(double[] p_cotes, byte[] p_prono1)
        {
            int nrow = 3;
            string btnString = "";
            var dicProp = new Dictionary<string, byte>();
            var result = new string[nrow];
            byte[] tabPerf = new byte[20];
            int nbCol = 8;
            int countCombi = 0;
            byte[,] tabCombi;
            byte[] combi;
            List<string> listePerf = new List<string>();
            string chaineVariante = "";
            int var = 0;

            listePerf.Clear();
            dicProp.Clear();
            byte[] points;

            for (int i = 0; i < 20; i++)
                tabPerf[i] = 0;

            for (int i = 0; i < nrow; i++)
                result[i] = "";

            tabCombi = PronosPress.CreateCombiJeuQForPropo(p_prono1);

            points = CourseManager.getPoints(Race.Par);
            // 8 choose 4 is 8 × 7 × 6 × 5 / 24 = 70 combinations, which still fits the byte
            // counters.
            countCombi = (nbCol * (nbCol - 1) * (nbCol - 2) * (nbCol - 3)) / 24;
            for (int i = 0; i < countCombi; i++)
            {
                // The fifth position is 0 and is not read for QUARTE.
                combi = new byte[5] { tabCombi[i, 0], tabCombi[i, 1], tabCombi[i, 2], tabCombi[i, 3], 0 };
                btnString = CalculSimulCombi(Jeu.QUARTE, p_cotes, points, combi);
                listePerf.Add(btnString);
            }


            foreach (string perf in listePerf)
            {
                switch (perf)
                {
                    case "S90":
                        tabPerf[0] = (byte)(tabPerf[0] + 1);
                        break;
                    case "S75":
                        tabPerf[1] = (byte)(tabPerf[1] + 1);
                        break;
                    case "S55":
                        tabPerf[2] = (byte)(tabPerf[2] + 1);
                        break;
                    case "S20":
                        tabPerf[3] = (byte)(tabPerf[3] + 1);
                        break;
                    case "S03":
                        tabPerf[4] = (byte)(tabPerf[4] + 1);
                        break;

                }
            }


            dicProp.Add("S90", tabPerf[0]);
            dicProp.Add("S75", tabPerf[1]);
            dicProp.Add("S55", tabPerf[2]);
            dicProp.Add("S20", tabPerf[3]);
            dicProp.Add("S03", tabPerf[4]);
            var = 0;
            for (int i = 0; i < nrow; i++)
                result[i] = "";
            foreach (var item in dicProp.OrderByDescending(p => p.Value).Take(nrow))
            {
                result[var] = item.Key;
                var = var + 1;
            }

            foreach (string c in result)
            {
                chaineVariante = chaineVariante + "  " + c;
            }


            return chaineVariante;
        }

        /// <summary>
        /// Same steps as PropositionSimulT, but with five-runner combinations and the quinte bands.
        /// </summary>
        public static string PropositionSimulK(double[] p_cotes, byte[] p_prono1)
        {
            int nrow = 3;
            string btnString = "";
            var dicProp = new Dictionary<string, byte>();
            var result = new string[nrow];
            byte[] tabPerf = new byte[20];
            int nbCol = 8;
            int countCombi = 0;
            byte[,] tabCombi;
            byte[] combi;
            List<string> listePerf = new List<string>();
            string chaineVariante = "";
            int var = 0;

            listePerf.Clear();
            dicProp.Clear();
            byte[] points;

            for (int i = 0; i < 20; i++)
                tabPerf[i] = 0;

            for (int i = 0; i < nrow; i++)
                result[i] = "";

            tabCombi = PronosPress.CreateCombiJeuKForPropo(p_prono1);

            // 8 choose 5 is 8 × 7 × 6 × 5 × 4 / 120 = 56 combinations.
            countCombi = (nbCol * (nbCol - 1) * (nbCol - 2) * (nbCol - 3) * (nbCol - 4)) / 120;

            points = CourseManager.getPoints(Race.Par);
            for (int i = 0; i < countCombi; i++)
            {
                // All five positions come from the table, since the quinte cost reads every one of
                // them.
                combi = new byte[5] { tabCombi[i, 0], tabCombi[i, 1], tabCombi[i, 2], tabCombi[i, 3], tabCombi[i, 4] };
                btnString = CalculSimulCombi(Jeu.QUINTE, p_cotes, points, combi);
                listePerf.Add(btnString);
            }


            foreach (string perf in listePerf)
            {
                switch (perf)
                {
                    case "S90":
                        tabPerf[0] = (byte)(tabPerf[0] + 1);
                        break;
                    case "S75":
                        tabPerf[1] = (byte)(tabPerf[1] + 1);
                        break;
                    case "S55":
                        tabPerf[2] = (byte)(tabPerf[2] + 1);
                        break;
                    case "S20":
                        tabPerf[3] = (byte)(tabPerf[3] + 1);
                        break;
                    case "S03":
                        tabPerf[4] = (byte)(tabPerf[4] + 1);
                        break;

                }
            }


            dicProp.Add("S90", tabPerf[0]);
            dicProp.Add("S75", tabPerf[1]);
            dicProp.Add("S55", tabPerf[2]);
            dicProp.Add("S20", tabPerf[3]);
            dicProp.Add("S03", tabPerf[4]);
            var = 0;
            for (int i = 0; i < nrow; i++)
                result[i] = "";
            foreach (var item in dicProp.OrderByDescending(p => p.Value).Take(nrow))
            {
                result[var] = item.Key;
                var = var + 1;
            }

            foreach (string c in result)
            {
                chaineVariante = chaineVariante + "  " + c;
            }


            return chaineVariante;
        }


        /// <summary>
        /// Turns one combination's cost into a band name; the PropositionSimul methods pass points
        /// as cites here. combi must hold five entries even when the game reads fewer.
        /// </summary>
        public static string CalculSimulCombi(Jeu p_jeu, double[] indices, byte[] cites, byte[] combi)
        {
            string perfs = "";
            double cout = calculPropoCoutOneCombi(p_jeu, indices, cites, combi[0], combi[1], combi[2], combi[3], combi[4]);

            switch(p_jeu)
            {
                case Jeu.TIERCE:
                    // Each band starts just above the previous upper bound, so a cost such as
                    // 200.5 rates S75. Any other game value returns an empty string.
                    if (cout <= 200.0)
                        perfs = "S90";
                    if (cout > 200.0 && cout <= 300.0)
                        perfs = "S75";
                    if (cout > 300.0 && cout <= 400.0)
                        perfs = "S55";
                    if (cout > 400.0 && cout <= 500.0)
                        perfs = "S20";
                    if (cout > 500.0)
                        perfs = "S03";
                    break;
                case Jeu.QUARTE:
                    // Quarte bands are 100 wide starting at 300, so a cost of 450 rates S55.
                    if (cout <= 300.0)
                        perfs = "S90";
                    if (cout > 300.0 && cout <= 400.0)
                        perfs = "S75";
                    if (cout > 400.0 && cout <= 500.0)
                        perfs = "S55";
                    if (cout > 500.0 && cout <= 600.0)
                        perfs = "S20";
                    if (cout > 600.0)
                        perfs = "S03";
                    break;
                case Jeu.QUINTE:
                    // The quinte S55 band spans 400 to 600, twice the width of the others, so 580
                    // still rates S55 and 650 rates S20.
                    if (cout <= 300.0)
                        perfs = "S90";
                    if (cout > 300.0 && cout <= 400.0)
                        perfs = "S75";
                    if (cout > 400.0 && cout <= 600.0)
                        perfs = "S55";
                    if (cout > 600.0 && cout <= 700.0)
                        perfs = "S20";
                    if (cout > 700.0)
                        perfs = "S03";
                    break;
            }
            return perfs;
        }

        /// <summary>
        /// Uses the same bands as the overload above, but with the data stored for race p_id.
        /// Runner numbers are 1-based.
        /// </summary>
        public static string CalculSimulCombi(Jeu p_jeu, int p_id, byte[] combi)
        {
            string perfs = "";
            // The cost comes from the data stored for p_id, and combi must hold five entries even
            // for TIERCE or QUARTE.
            double cout = calculPropoCoutOneCombi(p_jeu, p_id, combi[0], combi[1], combi[2], combi[3], combi[4]);

            switch (p_jeu)
            {
                // These limits repeat those of the other overload. Changing one table without the
                // other would rate the same cost differently depending on where the data came
                // from.
                case Jeu.TIERCE:
                    if (cout <= 200.0)
                        perfs = "S90";
                    if (cout > 200.0 && cout <= 300.0)
                        perfs = "S75";
                    if (cout > 300.0 && cout <= 400.0)
                        perfs = "S55";
                    if (cout > 400.0 && cout <= 500.0)
                        perfs = "S20";
                    if (cout > 500.0)
                        perfs = "S03";
                    break;
                case Jeu.QUARTE:
                    if (cout <= 300.0)
                        perfs = "S90";
                    if (cout > 300.0 && cout <= 400.0)
                        perfs = "S75";
                    if (cout > 400.0 && cout <= 500.0)
                        perfs = "S55";
                    if (cout > 500.0 && cout <= 600.0)
                        perfs = "S20";
                    if (cout > 600.0)
                        perfs = "S03";
                    break;
                case Jeu.QUINTE:
                    if (cout <= 300.0)
                        perfs = "S90";
                    if (cout > 300.0 && cout <= 400.0)
                        perfs = "S75";
                    if (cout > 400.0 && cout <= 600.0)
                        perfs = "S55";
                    if (cout > 600.0 && cout <= 700.0)
                        perfs = "S20";
                    if (cout > 700.0)
                        perfs = "S03";
                    break;
            }
            return perfs;
        }

    }
}
