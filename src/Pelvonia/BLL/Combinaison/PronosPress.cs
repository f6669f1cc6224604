/*
 * Counts how often each 3-, 4- or 5-runner combination appears across fifteen 8-runner forecasts
 * and returns the combinations whose count meets a chosen condition. It also has two helpers: one
 * ranks runners by citation and one grades a combination by its summed citations. A CreerAll
 * method clears its count dictionary and reads the forecast grid from CourseManager. It then
 * expands each of the 15 rows into every sorted subset of the game's size, tallies each subset
 * under a space-joined key, and hands off to BuildResultTri15 to filter the tallies and flatten
 * them into a byte matrix. The grid, dictionaries and last-expanded matrices are static fields
 * shared by every call, so one count-and-filter pass has to finish before another begins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OUTSIDER.BusinessFacade.Course;
using OUTSIDER.BusinessFacade.Combinaison;

namespace Pelvonia.BLL.Combinaison
{
    public static class PronosPress
    {
        /// <summary>
        /// Forecast grid from CourseManager.getPronos15. The CreerAll methods read rows 0 to 14 and
        /// columns 0 to 7, so it must be at least 15 by 8. Each cell goes through Convert.ToByte,
        /// which throws on text that is not a whole number from 0 to 255.
        /// </summary>
        private static string[,] pronos15;

        /// <summary>
        /// Each holds only the subsets of the row expanded most recently; every row overwrites it
        /// before its subsets are tallied.
        /// </summary>
        private static byte[,] combiJeuT;
        private static byte[,] combiJeuQ;
        private static byte[,] combiJeuK;

        /// <summary>
        /// Tally per combination, keyed by the sorted runner numbers joined with spaces, such as "2
        /// 5 9". A pass clears only the dictionary of the game being counted, so the other two keep
        /// their counts from earlier calls.
        /// </summary>
        private static Dictionary<string, ComptageJeuT> DicoComptageT = new Dictionary<string, ComptageJeuT>();
        private static Dictionary<string, ComptageJeuQ> DicoComptageQ = new Dictionary<string, ComptageJeuQ>();
        private static Dictionary<string, ComptageJeuK> DicoComptageK = new Dictionary<string, ComptageJeuK>();

        #region Jeu de 3
        /// <summary>
        /// Counts every trio across the 15 forecast rows and returns the trios whose count
        /// satisfies p_condi against p_vision, or against the range p_vision to p_visionEntre. With
        /// distinct runners in each row, a trio gains at most 1 per row, so its total lies between
        /// 1 and 15. A trio found in 12 rows has total 12 and passes superieur with p_vision 10.
        /// </summary>
        public static byte[,] CreerAllJeuT(byte p_condi, byte p_vision, byte p_visionEntre)
        {

            // Clearing first stops tallies from a previous call from adding to this call's counts.
            DicoComptageT.Clear();
            // The grid is fetched again on every call, so changes made in CourseManager between
            // calls are picked up.
            pronos15 = CourseManager.getPronos15();
            // Each row is copied into a fresh byte array because CreateOneJeuT sorts its argument
            // in place.
            combiJeuT = CreateOneJeuT(new byte[] { Convert.ToByte(pronos15[0, 0]), Convert.ToByte(pronos15[0, 1]), Convert.ToByte(pronos15[0, 2]), Convert.ToByte(pronos15[0, 3]), Convert.ToByte(pronos15[0, 4]), Convert.ToByte(pronos15[0, 5]), Convert.ToByte(pronos15[0, 6]), Convert.ToByte(pronos15[0, 7]) });
            AlimenterDicoT(combiJeuT);

            combiJeuT = CreateOneJeuT(new byte[] { Convert.ToByte(pronos15[1, 0]), Convert.ToByte(pronos15[1, 1]), Convert.ToByte(pronos15[1, 2]), Convert.ToByte(pronos15[1, 3]), Convert.ToByte(pronos15[1, 4]), Convert.ToByte(pronos15[1, 5]), Convert.ToByte(pronos15[1, 6]), Convert.ToByte(pronos15[1, 7]) });
            AlimenterDicoT(combiJeuT);

            combiJeuT = CreateOneJeuT(new byte[] { Convert.ToByte(pronos15[2, 0]), Convert.ToByte(pronos15[2, 1]), Convert.ToByte(pronos15[2, 2]), Convert.ToByte(pronos15[2, 3]), Convert.ToByte(pronos15[2, 4]), Convert.ToByte(pronos15[2, 5]), Convert.ToByte(pronos15[2, 6]), Convert.ToByte(pronos15[2, 7]) });
            AlimenterDicoT(combiJeuT);

            combiJeuT = CreateOneJeuT(new byte[] { Convert.ToByte(pronos15[3, 0]), Convert.ToByte(pronos15[3, 1]), Convert.ToByte(pronos15[3, 2]), Convert.ToByte(pronos15[3, 3]), Convert.ToByte(pronos15[3, 4]), Convert.ToByte(pronos15[3, 5]), Convert.ToByte(pronos15[3, 6]), Convert.ToByte(pronos15[3, 7]) });
            AlimenterDicoT(combiJeuT);

            combiJeuT = CreateOneJeuT(new byte[] { Convert.ToByte(pronos15[4, 0]), Convert.ToByte(pronos15[4, 1]), Convert.ToByte(pronos15[4, 2]), Convert.ToByte(pronos15[4, 3]), Convert.ToByte(pronos15[4, 4]), Convert.ToByte(pronos15[4, 5]), Convert.ToByte(pronos15[4, 6]), Convert.ToByte(pronos15[4, 7]) });
            AlimenterDicoT(combiJeuT);

            combiJeuT = CreateOneJeuT(new byte[] { Convert.ToByte(pronos15[5, 0]), Convert.ToByte(pronos15[5, 1]), Convert.ToByte(pronos15[5, 2]), Convert.ToByte(pronos15[5, 3]), Convert.ToByte(pronos15[5, 4]), Convert.ToByte(pronos15[5, 5]), Convert.ToByte(pronos15[5, 6]), Convert.ToByte(pronos15[5, 7]) });
            AlimenterDicoT(combiJeuT);

            combiJeuT = CreateOneJeuT(new byte[] { Convert.ToByte(pronos15[6, 0]), Convert.ToByte(pronos15[6, 1]), Convert.ToByte(pronos15[6, 2]), Convert.ToByte(pronos15[6, 3]), Convert.ToByte(pronos15[6, 4]), Convert.ToByte(pronos15[6, 5]), Convert.ToByte(pronos15[6, 6]), Convert.ToByte(pronos15[6, 7]) });
            AlimenterDicoT(combiJeuT);

            combiJeuT = CreateOneJeuT(new byte[] { Convert.ToByte(pronos15[7, 0]), Convert.ToByte(pronos15[7, 1]), Convert.ToByte(pronos15[7, 2]), Convert.ToByte(pronos15[7, 3]), Convert.ToByte(pronos15[7, 4]), Convert.ToByte(pronos15[7, 5]), Convert.ToByte(pronos15[7, 6]), Convert.ToByte(pronos15[7, 7]) });
            AlimenterDicoT(combiJeuT);

            combiJeuT = CreateOneJeuT(new byte[] { Convert.ToByte(pronos15[8, 0]), Convert.ToByte(pronos15[8, 1]), Convert.ToByte(pronos15[8, 2]), Convert.ToByte(pronos15[8, 3]), Convert.ToByte(pronos15[8, 4]), Convert.ToByte(pronos15[8, 5]), Convert.ToByte(pronos15[8, 6]), Convert.ToByte(pronos15[8, 7]) });
            AlimenterDicoT(combiJeuT);

            combiJeuT = CreateOneJeuT(new byte[] { Convert.ToByte(pronos15[9, 0]), Convert.ToByte(pronos15[9, 1]), Convert.ToByte(pronos15[9, 2]), Convert.ToByte(pronos15[9, 3]), Convert.ToByte(pronos15[9, 4]), Convert.ToByte(pronos15[9, 5]), Convert.ToByte(pronos15[9, 6]), Convert.ToByte(pronos15[9, 7]) });
            AlimenterDicoT(combiJeuT);

            combiJeuT = CreateOneJeuT(new byte[] { Convert.ToByte(pronos15[10, 0]), Convert.ToByte(pronos15[10, 1]), Convert.ToByte(pronos15[10, 2]), Convert.ToByte(pronos15[10, 3]), Convert.ToByte(pronos15[10, 4]), Convert.ToByte(pronos15[10, 5]), Convert.ToByte(pronos15[10, 6]), Convert.ToByte(pronos15[10, 7]) });
            AlimenterDicoT(combiJeuT);

            combiJeuT = CreateOneJeuT(new byte[] { Convert.ToByte(pronos15[11, 0]), Convert.ToByte(pronos15[11, 1]), Convert.ToByte(pronos15[11, 2]), Convert.ToByte(pronos15[11, 3]), Convert.ToByte(pronos15[11, 4]), Convert.ToByte(pronos15[11, 5]), Convert.ToByte(pronos15[11, 6]), Convert.ToByte(pronos15[11, 7]) });
            AlimenterDicoT(combiJeuT);

            combiJeuT = CreateOneJeuT(new byte[] { Convert.ToByte(pronos15[12, 0]), Convert.ToByte(pronos15[12, 1]), Convert.ToByte(pronos15[12, 2]), Convert.ToByte(pronos15[12, 3]), Convert.ToByte(pronos15[12, 4]), Convert.ToByte(pronos15[12, 5]), Convert.ToByte(pronos15[12, 6]), Convert.ToByte(pronos15[12, 7]) });
            AlimenterDicoT(combiJeuT);

            combiJeuT = CreateOneJeuT(new byte[] { Convert.ToByte(pronos15[13, 0]), Convert.ToByte(pronos15[13, 1]), Convert.ToByte(pronos15[13, 2]), Convert.ToByte(pronos15[13, 3]), Convert.ToByte(pronos15[13, 4]), Convert.ToByte(pronos15[13, 5]), Convert.ToByte(pronos15[13, 6]), Convert.ToByte(pronos15[13, 7]) });
            AlimenterDicoT(combiJeuT);

            combiJeuT = CreateOneJeuT(new byte[] { Convert.ToByte(pronos15[14, 0]), Convert.ToByte(pronos15[14, 1]), Convert.ToByte(pronos15[14, 2]), Convert.ToByte(pronos15[14, 3]), Convert.ToByte(pronos15[14, 4]), Convert.ToByte(pronos15[14, 5]), Convert.ToByte(pronos15[14, 6]), Convert.ToByte(pronos15[14, 7]) });
            AlimenterDicoT(combiJeuT);

            // BuildResultTri15 picks its dictionary from CourseManager.Pari, not from this method.
            // The trios just counted are therefore returned only when Pari is TIERCE; otherwise
            // the stored tallies of another game size are filtered and returned.
            return BuildResultTri15(CourseManager.Pari, p_condi, p_vision, p_visionEntre);

        }
        /// <summary>
        /// Expands exactly 8 runners into all C(8,3) = 56 trios, in lexicographic order of their
        /// positions in the sorted array. An array shorter than 8 throws IndexOutOfRangeException.
        /// </summary>
        private static byte[,] CreateOneJeuT(byte[] prono)
        {
            byte[,] tri15 = new byte[56, 3]; //56 = 8*7*6/3! exp 1,2,3
            // Sorting makes each trio's numbers ascend, so the same three runners give the same
            // dictionary key whatever their order in the forecast row.
            Array.Sort(prono);

            int f = 0;
            // The bounds 6, 7 and 8 keep k < n < p within 0..7, so each subset appears once. For
            // sorted 1..8 the rows run (1,2,3), (1,2,4) and so on up to (6,7,8) at row 55.
            for (byte k = 0; k < 6; k++)
            {
                for (byte n = Convert.ToByte(k + 1); n < 7; n++)
                {
                    for (byte p = Convert.ToByte(n + 1); p < 8; p++)
                    {
                        tri15[f, 0] = prono[k];
                        tri15[f, 1] = prono[n];
                        tri15[f, 2] = prono[p];
                        f++;
                    }
                }
            }
            return tri15;
        }

        /// <summary>
        /// Same expansion as CreateOneJeuT over a list of any length, used to list trios without
        /// touching the tallies. The caller's array is sorted in place. With fewer than 8 numbers
        /// the later rows stay zero: 5 numbers give C(5,3) = 10 trios in rows 0 to 9, and rows 10
        /// to 55 remain (0,0,0).
        /// </summary>
        public static byte[,] CreateCombiJeuTForPropo(byte[] prono)
        {
            int nombre = prono.Length;
            byte[,] tri15 = new byte[56, 3]; //56 = 8*7*6/3! exp 1,2,3
            Array.Sort(prono);

            int f = 0;
            // The bounds nombre - 2, nombre - 1 and nombre leave room for the higher indices, so
            // no trio repeats. With fewer than 3 numbers the outer loop never runs and the whole
            // matrix stays zero.
            for (byte k = 0; k < nombre - 2; k++)
            {
                for (byte n = Convert.ToByte(k + 1); n < nombre - 1; n++)
                {
                    for (byte p = Convert.ToByte(n + 1); p < nombre; p++)
                    {
                        tri15[f, 0] = prono[k];
                        tri15[f, 1] = prono[n];
                        tri15[f, 2] = prono[p];
                        f++;
                    }
                }
            }
            return tri15;
        }

        /// <summary>
        /// Adds one to the tally of each of the 56 trios in p_jeuT. A key seen for the first time
        /// gets an entry with total 1.
        /// </summary>
        private static void AlimenterDicoT(byte[,] p_jeuT)
        {
            string keyJeu = string.Empty;
            for (int i = 0; i < 56; i++)
            {
                // The key is text such as "1 12 13"; the space separator keeps each runner
                // number's digits apart in the key.
                keyJeu = p_jeuT[i, 0].ToString() + ' ' + p_jeuT[i, 1].ToString() + ' ' + p_jeuT[i, 2].ToString();
                // ComptageJeuT is a struct, so the dictionary hands back a copy. A new value
                // carrying the updated total is therefore stored back, rather than the stored one
                // being changed in place.
                ComptageJeuT cpt = new ComptageJeuT();
                cpt.c1 = p_jeuT[i, 0];
                cpt.c2 = p_jeuT[i, 1];
                cpt.c3 = p_jeuT[i, 2];
                if (DicoComptageT.ContainsKey(keyJeu))
                {
                    cpt.total = DicoComptageT[keyJeu].total + 1;
                    DicoComptageT[keyJeu] = cpt;
                }
                else
                {
                    cpt.total = 1;
                    DicoComptageT.Add(keyJeu, cpt);
                }
            }
        }
        #endregion
        #region Jeu de 4
        /// <summary>
        /// Same pass as CreerAllJeuT for quartets: each of the 15 rows gives 70 quartets, tallied
        /// in DicoComptageQ and then filtered by BuildResultTri15.
        /// </summary>
        public static byte[,] CreerAllJeuQ(byte p_condi, byte p_vision, byte p_visionEntre)
        {

            // Only the quartet tallies are reset here.
            DicoComptageQ.Clear();
            pronos15 = CourseManager.getPronos15();
            combiJeuQ = CreateOneJeuQ(new byte[] { Convert.ToByte(pronos15[0, 0]), Convert.ToByte(pronos15[0, 1]), Convert.ToByte(pronos15[0, 2]), Convert.ToByte(pronos15[0, 3]), Convert.ToByte(pronos15[0, 4]), Convert.ToByte(pronos15[0, 5]), Convert.ToByte(pronos15[0, 6]), Convert.ToByte(pronos15[0, 7]) });
            AlimenterDicoQ(combiJeuQ);

            combiJeuQ = CreateOneJeuQ(new byte[] { Convert.ToByte(pronos15[1, 0]), Convert.ToByte(pronos15[1, 1]), Convert.ToByte(pronos15[1, 2]), Convert.ToByte(pronos15[1, 3]), Convert.ToByte(pronos15[1, 4]), Convert.ToByte(pronos15[1, 5]), Convert.ToByte(pronos15[1, 6]), Convert.ToByte(pronos15[1, 7]) });
            AlimenterDicoQ(combiJeuQ);

            combiJeuQ = CreateOneJeuQ(new byte[] { Convert.ToByte(pronos15[2, 0]), Convert.ToByte(pronos15[2, 1]), Convert.ToByte(pronos15[2, 2]), Convert.ToByte(pronos15[2, 3]), Convert.ToByte(pronos15[2, 4]), Convert.ToByte(pronos15[2, 5]), Convert.ToByte(pronos15[2, 6]), Convert.ToByte(pronos15[2, 7]) });
            AlimenterDicoQ(combiJeuQ);

            combiJeuQ = CreateOneJeuQ(new byte[] { Convert.ToByte(pronos15[3, 0]), Convert.ToByte(pronos15[3, 1]), Convert.ToByte(pronos15[3, 2]), Convert.ToByte(pronos15[3, 3]), Convert.ToByte(pronos15[3, 4]), Convert.ToByte(pronos15[3, 5]), Convert.ToByte(pronos15[3, 6]), Convert.ToByte(pronos15[3, 7]) });
            AlimenterDicoQ(combiJeuQ);

            combiJeuQ = CreateOneJeuQ(new byte[] { Convert.ToByte(pronos15[4, 0]), Convert.ToByte(pronos15[4, 1]), Convert.ToByte(pronos15[4, 2]), Convert.ToByte(pronos15[4, 3]), Convert.ToByte(pronos15[4, 4]), Convert.ToByte(pronos15[4, 5]), Convert.ToByte(pronos15[4, 6]), Convert.ToByte(pronos15[4, 7]) });
            AlimenterDicoQ(combiJeuQ);

            combiJeuQ = CreateOneJeuQ(new byte[] { Convert.ToByte(pronos15[5, 0]), Convert.ToByte(pronos15[5, 1]), Convert.ToByte(pronos15[5, 2]), Convert.ToByte(pronos15[5, 3]), Convert.ToByte(pronos15[5, 4]), Convert.ToByte(pronos15[5, 5]), Convert.ToByte(pronos15[5, 6]), Convert.ToByte(pronos15[5, 7]) });
            AlimenterDicoQ(combiJeuQ);

            combiJeuQ = CreateOneJeuQ(new byte[] { Convert.ToByte(pronos15[6, 0]), Convert.ToByte(pronos15[6, 1]), Convert.ToByte(pronos15[6, 2]), Convert.ToByte(pronos15[6, 3]), Convert.ToByte(pronos15[6, 4]), Convert.ToByte(pronos15[6, 5]), Convert.ToByte(pronos15[6, 6]), Convert.ToByte(pronos15[6, 7]) });
            AlimenterDicoQ(combiJeuQ);

            combiJeuQ = CreateOneJeuQ(new byte[] { Convert.ToByte(pronos15[7, 0]), Convert.ToByte(pronos15[7, 1]), Convert.ToByte(pronos15[7, 2]), Convert.ToByte(pronos15[7, 3]), Convert.ToByte(pronos15[7, 4]), Convert.ToByte(pronos15[7, 5]), Convert.ToByte(pronos15[7, 6]), Convert.ToByte(pronos15[7, 7]) });
            AlimenterDicoQ(combiJeuQ);

            combiJeuQ = CreateOneJeuQ(new byte[] { Convert.ToByte(pronos15[8, 0]), Convert.ToByte(pronos15[8, 1]), Convert.ToByte(pronos15[8, 2]), Convert.ToByte(pronos15[8, 3]), Convert.ToByte(pronos15[8, 4]), Convert.ToByte(pronos15[8, 5]), Convert.ToByte(pronos15[8, 6]), Convert.ToByte(pronos15[8, 7]) });
            AlimenterDicoQ(combiJeuQ);

            combiJeuQ = CreateOneJeuQ(new byte[] { Convert.ToByte(pronos15[9, 0]), Convert.ToByte(pronos15[9, 1]), Convert.ToByte(pronos15[9, 2]), Convert.ToByte(pronos15[9, 3]), Convert.ToByte(pronos15[9, 4]), Convert.ToByte(pronos15[9, 5]), Convert.ToByte(pronos15[9, 6]), Convert.ToByte(pronos15[9, 7]) });
            AlimenterDicoQ(combiJeuQ);

            combiJeuQ = CreateOneJeuQ(new byte[] { Convert.ToByte(pronos15[10, 0]), Convert.ToByte(pronos15[10, 1]), Convert.ToByte(pronos15[10, 2]), Convert.ToByte(pronos15[10, 3]), Convert.ToByte(pronos15[10, 4]), Convert.ToByte(pronos15[10, 5]), Convert.ToByte(pronos15[10, 6]), Convert.ToByte(pronos15[10, 7]) });
            AlimenterDicoQ(combiJeuQ);

            combiJeuQ = CreateOneJeuQ(new byte[] { Convert.ToByte(pronos15[11, 0]), Convert.ToByte(pronos15[11, 1]), Convert.ToByte(pronos15[11, 2]), Convert.ToByte(pronos15[11, 3]), Convert.ToByte(pronos15[11, 4]), Convert.ToByte(pronos15[11, 5]), Convert.ToByte(pronos15[11, 6]), Convert.ToByte(pronos15[11, 7]) });
            AlimenterDicoQ(combiJeuQ);

            combiJeuQ = CreateOneJeuQ(new byte[] { Convert.ToByte(pronos15[12, 0]), Convert.ToByte(pronos15[12, 1]), Convert.ToByte(pronos15[12, 2]), Convert.ToByte(pronos15[12, 3]), Convert.ToByte(pronos15[12, 4]), Convert.ToByte(pronos15[12, 5]), Convert.ToByte(pronos15[12, 6]), Convert.ToByte(pronos15[12, 7]) });
            AlimenterDicoQ(combiJeuQ);

            combiJeuQ = CreateOneJeuQ(new byte[] { Convert.ToByte(pronos15[13, 0]), Convert.ToByte(pronos15[13, 1]), Convert.ToByte(pronos15[13, 2]), Convert.ToByte(pronos15[13, 3]), Convert.ToByte(pronos15[13, 4]), Convert.ToByte(pronos15[13, 5]), Convert.ToByte(pronos15[13, 6]), Convert.ToByte(pronos15[13, 7]) });
            AlimenterDicoQ(combiJeuQ);

            combiJeuQ = CreateOneJeuQ(new byte[] { Convert.ToByte(pronos15[14, 0]), Convert.ToByte(pronos15[14, 1]), Convert.ToByte(pronos15[14, 2]), Convert.ToByte(pronos15[14, 3]), Convert.ToByte(pronos15[14, 4]), Convert.ToByte(pronos15[14, 5]), Convert.ToByte(pronos15[14, 6]), Convert.ToByte(pronos15[14, 7]) });
            AlimenterDicoQ(combiJeuQ);

            // Returns the quartet tallies only when CourseManager.Pari is QUARTE, since the
            // dictionary is chosen from Pari.
            return BuildResultTri15(CourseManager.Pari, p_condi, p_vision, p_visionEntre);


        }

        /// <summary>
        /// Expands exactly 8 sorted runners into the C(8,4) = 70 quartets. For 1..8 the first row
        /// is (1,2,3,4) and row 69 is (5,6,7,8).
        /// </summary>
        private static byte[,] CreateOneJeuQ(byte[] prono)
        {
            byte[,] tri15 = new byte[70, 4]; //70 = 8*7*6*5/4! exp 1,2,3,4
            Array.Sort(prono);

            int f = 0;
            // The bounds 5, 6, 7 and 8 keep k < n < p < s within 0..7, giving one row per quartet.
            for (byte k = 0; k < 5; k++)
            {
                for (byte n = Convert.ToByte(k + 1); n < 6; n++)
                {
                    for (byte p = Convert.ToByte(n + 1); p < 7; p++)
                    {
                        for (byte s = Convert.ToByte(p + 1); s < 8; s++)
                        {
                            tri15[f, 0] = prono[k];
                            tri15[f, 1] = prono[n];
                            tri15[f, 2] = prono[p];
                            tri15[f, 3] = prono[s];
                            f++;
                        }
                    }
                }
            }
            return tri15;
        }

        /// <summary>
        /// Quartet form of CreateCombiJeuTForPropo. It sorts the caller's array in place and fills
        /// C(nombre,4) rows from the top. For example, 6 numbers fill rows 0 to 14 and leave rows
        /// 15 to 69 at zero.
        /// </summary>
        public static byte[,] CreateCombiJeuQForPropo(byte[] prono)
        {
            int nombre = prono.Length;
            byte[,] tri15 = new byte[70, 4]; //70 = 8*7*6*5/4! exp 1,2,3,4
            Array.Sort(prono);

            int f = 0;
            // With fewer than 4 numbers nombre - 3 is not positive, the loops never run and every
            // row stays zero.
            for (byte k = 0; k < nombre - 3; k++)
            {
                for (byte n = Convert.ToByte(k + 1); n < nombre - 2; n++)
                {
                    for (byte p = Convert.ToByte(n + 1); p < nombre - 1; p++)
                    {
                        for (byte s = Convert.ToByte(p + 1); s < nombre; s++)
                        {
                            tri15[f, 0] = prono[k];
                            tri15[f, 1] = prono[n];
                            tri15[f, 2] = prono[p];
                            tri15[f, 3] = prono[s];
                            f++;
                        }
                    }
                }
            }
            return tri15;
        }
        /// <summary>
        /// Tallies the 70 quartets of one row in DicoComptageQ, storing a new struct value with
        /// total + 1 for a key already present.
        /// </summary>
        private static void AlimenterDicoQ(byte[,] p_jeuQ)
        {
            string keyJeu = string.Empty;
            for (int i = 0; i < 70; i++)
            {
                // The key is four numbers joined by spaces, such as "1 4 6 9".
                keyJeu = p_jeuQ[i, 0].ToString() + ' ' + p_jeuQ[i, 1].ToString() + ' ' + p_jeuQ[i, 2].ToString() + ' ' + p_jeuQ[i, 3].ToString();
                ComptageJeuQ cpt = new ComptageJeuQ();
                cpt.c1 = p_jeuQ[i, 0];
                cpt.c2 = p_jeuQ[i, 1];
                cpt.c3 = p_jeuQ[i, 2];
                cpt.c4 = p_jeuQ[i, 3];
                if (DicoComptageQ.ContainsKey(keyJeu))
                {
                    cpt.total = DicoComptageQ[keyJeu].total + 1;
                    DicoComptageQ[keyJeu] = cpt;
                }
                else
                {
                    cpt.total = 1;
                    DicoComptageQ.Add(keyJeu, cpt);
                }
            }
        }
        #endregion
        #region Jeu de 5
        /// <summary>
        /// Same pass for sets of five runners: each of the 15 rows gives 56 sets, tallied in
        /// DicoComptageK.
        /// </summary>
        public static byte[,] CreerAllJeuK(byte p_condi, byte p_vision, byte p_visionEntre)
        {

            // Only the five-runner tallies are reset here.
            DicoComptageK.Clear();
            pronos15 = CourseManager.getPronos15();
            combiJeuK = CreateOneJeuK(new byte[] { Convert.ToByte(pronos15[0, 0]), Convert.ToByte(pronos15[0, 1]), Convert.ToByte(pronos15[0, 2]), Convert.ToByte(pronos15[0, 3]), Convert.ToByte(pronos15[0, 4]), Convert.ToByte(pronos15[0, 5]), Convert.ToByte(pronos15[0, 6]), Convert.ToByte(pronos15[0, 7]) });
            AlimenterDicoK(combiJeuK);

            combiJeuK = CreateOneJeuK(new byte[] { Convert.ToByte(pronos15[1, 0]), Convert.ToByte(pronos15[1, 1]), Convert.ToByte(pronos15[1, 2]), Convert.ToByte(pronos15[1, 3]), Convert.ToByte(pronos15[1, 4]), Convert.ToByte(pronos15[1, 5]), Convert.ToByte(pronos15[1, 6]), Convert.ToByte(pronos15[1, 7]) });
            AlimenterDicoK(combiJeuK);

            combiJeuK = CreateOneJeuK(new byte[] { Convert.ToByte(pronos15[2, 0]), Convert.ToByte(pronos15[2, 1]), Convert.ToByte(pronos15[2, 2]), Convert.ToByte(pronos15[2, 3]), Convert.ToByte(pronos15[2, 4]), Convert.ToByte(pronos15[2, 5]), Convert.ToByte(pronos15[2, 6]), Convert.ToByte(pronos15[2, 7]) });
            AlimenterDicoK(combiJeuK);

            combiJeuK = CreateOneJeuK(new byte[] { Convert.ToByte(pronos15[3, 0]), Convert.ToByte(pronos15[3, 1]), Convert.ToByte(pronos15[3, 2]), Convert.ToByte(pronos15[3, 3]), Convert.ToByte(pronos15[3, 4]), Convert.ToByte(pronos15[3, 5]), Convert.ToByte(pronos15[3, 6]), Convert.ToByte(pronos15[3, 7]) });
            AlimenterDicoK(combiJeuK);

            combiJeuK = CreateOneJeuK(new byte[] { Convert.ToByte(pronos15[4, 0]), Convert.ToByte(pronos15[4, 1]), Convert.ToByte(pronos15[4, 2]), Convert.ToByte(pronos15[4, 3]), Convert.ToByte(pronos15[4, 4]), Convert.ToByte(pronos15[4, 5]), Convert.ToByte(pronos15[4, 6]), Convert.ToByte(pronos15[4, 7]) });
            AlimenterDicoK(combiJeuK);

            combiJeuK = CreateOneJeuK(new byte[] { Convert.ToByte(pronos15[5, 0]), Convert.ToByte(pronos15[5, 1]), Convert.ToByte(pronos15[5, 2]), Convert.ToByte(pronos15[5, 3]), Convert.ToByte(pronos15[5, 4]), Convert.ToByte(pronos15[5, 5]), Convert.ToByte(pronos15[5, 6]), Convert.ToByte(pronos15[5, 7]) });
            AlimenterDicoK(combiJeuK);

            combiJeuK = CreateOneJeuK(new byte[] { Convert.ToByte(pronos15[6, 0]), Convert.ToByte(pronos15[6, 1]), Convert.ToByte(pronos15[6, 2]), Convert.ToByte(pronos15[6, 3]), Convert.ToByte(pronos15[6, 4]), Convert.ToByte(pronos15[6, 5]), Convert.ToByte(pronos15[6, 6]), Convert.ToByte(pronos15[6, 7]) });
            AlimenterDicoK(combiJeuK);

            combiJeuK = CreateOneJeuK(new byte[] { Convert.ToByte(pronos15[7, 0]), Convert.ToByte(pronos15[7, 1]), Convert.ToByte(pronos15[7, 2]), Convert.ToByte(pronos15[7, 3]), Convert.ToByte(pronos15[7, 4]), Convert.ToByte(pronos15[7, 5]), Convert.ToByte(pronos15[7, 6]), Convert.ToByte(pronos15[7, 7]) });
            AlimenterDicoK(combiJeuK);

            combiJeuK = CreateOneJeuK(new byte[] { Convert.ToByte(pronos15[8, 0]), Convert.ToByte(pronos15[8, 1]), Convert.ToByte(pronos15[8, 2]), Convert.ToByte(pronos15[8, 3]), Convert.ToByte(pronos15[8, 4]), Convert.ToByte(pronos15[8, 5]), Convert.ToByte(pronos15[8, 6]), Convert.ToByte(pronos15[8, 7]) });
            AlimenterDicoK(combiJeuK);

            combiJeuK = CreateOneJeuK(new byte[] { Convert.ToByte(pronos15[9, 0]), Convert.ToByte(pronos15[9, 1]), Convert.ToByte(pronos15[9, 2]), Convert.ToByte(pronos15[9, 3]), Convert.ToByte(pronos15[9, 4]), Convert.ToByte(pronos15[9, 5]), Convert.ToByte(pronos15[9, 6]), Convert.ToByte(pronos15[9, 7]) });
            AlimenterDicoK(combiJeuK);

            combiJeuK = CreateOneJeuK(new byte[] { Convert.ToByte(pronos15[10, 0]), Convert.ToByte(pronos15[10, 1]), Convert.ToByte(pronos15[10, 2]), Convert.ToByte(pronos15[10, 3]), Convert.ToByte(pronos15[10, 4]), Convert.ToByte(pronos15[10, 5]), Convert.ToByte(pronos15[10, 6]), Convert.ToByte(pronos15[10, 7]) });
            AlimenterDicoK(combiJeuK);

            combiJeuK = CreateOneJeuK(new byte[] { Convert.ToByte(pronos15[11, 0]), Convert.ToByte(pronos15[11, 1]), Convert.ToByte(pronos15[11, 2]), Convert.ToByte(pronos15[11, 3]), Convert.ToByte(pronos15[11, 4]), Convert.ToByte(pronos15[11, 5]), Convert.ToByte(pronos15[11, 6]), Convert.ToByte(pronos15[11, 7]) });
            AlimenterDicoK(combiJeuK);

            combiJeuK = CreateOneJeuK(new byte[] { Convert.ToByte(pronos15[12, 0]), Convert.ToByte(pronos15[12, 1]), Convert.ToByte(pronos15[12, 2]), Convert.ToByte(pronos15[12, 3]), Convert.ToByte(pronos15[12, 4]), Convert.ToByte(pronos15[12, 5]), Convert.ToByte(pronos15[12, 6]), Convert.ToByte(pronos15[12, 7]) });
            AlimenterDicoK(combiJeuK);

            combiJeuK = CreateOneJeuK(new byte[] { Convert.ToByte(pronos15[13, 0]), Convert.ToByte(pronos15[13, 1]), Convert.ToByte(pronos15[13, 2]), Convert.ToByte(pronos15[13, 3]), Convert.ToByte(pronos15[13, 4]), Convert.ToByte(pronos15[13, 5]), Convert.ToByte(pronos15[13, 6]), Convert.ToByte(pronos15[13, 7]) });
            AlimenterDicoK(combiJeuK);

            combiJeuK = CreateOneJeuK(new byte[] { Convert.ToByte(pronos15[14, 0]), Convert.ToByte(pronos15[14, 1]), Convert.ToByte(pronos15[14, 2]), Convert.ToByte(pronos15[14, 3]), Convert.ToByte(pronos15[14, 4]), Convert.ToByte(pronos15[14, 5]), Convert.ToByte(pronos15[14, 6]), Convert.ToByte(pronos15[14, 7]) });
            AlimenterDicoK(combiJeuK);

            // BuildResultTri15 falls through to DicoComptageK for any Pari other than TIERCE or
            // QUARTE. These counts therefore come back whenever Pari is neither.
            return BuildResultTri15(CourseManager.Pari, p_condi, p_vision, p_visionEntre);

        }

        /// <summary>
        /// Expands exactly 8 sorted runners into the C(8,5) = 56 five-runner sets. For 1..8 row 0
        /// is (1,2,3,4,5) and row 55 is (4,5,6,7,8).
        /// </summary>
        private static byte[,] CreateOneJeuK(byte[] prono)
        {
            byte[,] tri15 = new byte[56, 5]; //56 = 8*7*6*5*4 / 5! exp 1,2,3,4,5
            Array.Sort(prono);

            int f = 0;
            // The bounds 4 to 8 keep the five indices strictly ascending within 0..7.
            for (byte k = 0; k < 4; k++)
            {
                for (byte n = Convert.ToByte(k + 1); n < 5; n++)
                {
                    for (byte p = Convert.ToByte(n + 1); p < 6; p++)
                    {
                        for (byte s = Convert.ToByte(p + 1); s < 7; s++)
                        {
                            for (byte y = Convert.ToByte(s + 1); y < 8; y++)
                            {
                                tri15[f, 0] = prono[k];
                                tri15[f, 1] = prono[n];
                                tri15[f, 2] = prono[p];
                                tri15[f, 3] = prono[s];
                                tri15[f, 4] = prono[y];
                                f++;
                            }
                        }
                    }
                }
            }
            return tri15;
        }
        /// <summary>
        /// Five-runner form of the list expansion, sorting the caller's array in place. 7 numbers
        /// give C(7,5) = 21 rows, and rows 21 to 55 stay zero. With fewer than 5 numbers the matrix
        /// stays all zero, because the outer bound nombre - 4 is not positive.
        /// </summary>
        public static byte[,] CreateCombiJeuKForPropo(byte[] prono)
        {
            int nombre = prono.Length;
            byte[,] tri15 = new byte[56, 5]; //56 = 8*7*6*5*4 / 5! exp 1,2,3,4,5

            Array.Sort(prono);

            int f = 0;
            for (byte k = 0; k < nombre - 4; k++)
            {
                for (byte n = Convert.ToByte(k + 1); n < nombre - 3; n++)
                {
                    for (byte p = Convert.ToByte(n + 1); p < nombre - 2; p++)
                    {
                        for (byte s = Convert.ToByte(p + 1); s < nombre - 1; s++)
                        {
                            for (byte y = Convert.ToByte(s + 1); y < nombre; y++)
                            {
                                tri15[f, 0] = prono[k];
                                tri15[f, 1] = prono[n];
                                tri15[f, 2] = prono[p];
                                tri15[f, 3] = prono[s];
                                tri15[f, 4] = prono[y];
                                f++;
                            }
                        }
                    }
                }
            }
            return tri15;
        }
        /// <summary>
        /// Tallies one row's 56 five-runner sets in DicoComptageK, keyed as "c1 c2 c3 c4 c5".
        /// </summary>
        private static void AlimenterDicoK(byte[,] p_JeuK)
        {
            string keyJeu = string.Empty;
            for (int i = 0; i < 56; i++)
            {
                keyJeu = p_JeuK[i, 0].ToString() + ' ' + p_JeuK[i, 1].ToString() + ' ' + p_JeuK[i, 2].ToString() + ' ' + p_JeuK[i, 3].ToString() + ' ' + p_JeuK[i, 4].ToString();
                ComptageJeuK cpt = new ComptageJeuK();
                cpt.c1 = p_JeuK[i, 0];
                cpt.c2 = p_JeuK[i, 1];
                cpt.c3 = p_JeuK[i, 2];
                cpt.c4 = p_JeuK[i, 3];
                cpt.c5 = p_JeuK[i, 4];
                if (DicoComptageK.ContainsKey(keyJeu))
                {
                    cpt.total = DicoComptageK[keyJeu].total + 1;
                    DicoComptageK[keyJeu] = cpt;
                }
                else
                {
                    cpt.total = 1;
                    DicoComptageK.Add(keyJeu, cpt);
                }
            }
        }
        #endregion
        #region Results
        /// <summary>
        /// Filters the tally dictionary chosen by p_jeu and copies each kept combination's runners
        /// into one row of a byte matrix, dropping the totals. superieur keeps total &gt;=
        /// p_vision, equal keeps total == p_vision, and inferieur keeps total &lt;= p_vision. entre
        /// keeps p_vision &lt;= total &lt;= p_visionEntre, both ends included.
        /// </summary>
        private static byte[,] BuildResultTri15(Jeu p_jeu, byte p_condi, byte p_vision, byte p_visionEntre)
        {
            if (p_jeu == Jeu.TIERCE)
            {
                List<ComptageJeuT> listCombi = new List<ComptageJeuT>();
                // When p_vision is 0 both sides of the || are false, and the else branch returns
                // every counted trio whatever p_condi is. With a nonzero p_vision the test holds
                // as long as equal and inferieur differ. If p_condi then matches none of the four
                // values, listCombi stays empty and a 0-by-3 matrix is returned.
                if (p_condi != (int)EnumCondisEntrePourcouverture.equal && p_vision != 0 || p_condi != (int)EnumCondisEntrePourcouverture.inferieur && p_vision != 0)
                {
                    if (p_condi == (int)EnumCondisEntrePourcouverture.superieur)
                    {
                        listCombi = DicoComptageT.Select(item => item.Value).Where(item => item.total >= p_vision).ToList();
                    }

                    if (p_condi == (int)EnumCondisEntrePourcouverture.equal)
                    {
                        listCombi = DicoComptageT.Select(item => item.Value).Where(item => item.total == p_vision).ToList();
                    }

                    if (p_condi == (int)EnumCondisEntrePourcouverture.inferieur)
                    {
                        listCombi = DicoComptageT.Select(item => item.Value).Where(item => item.total <= p_vision).ToList();
                    }
                    if (p_condi == (int)EnumCondisEntrePourcouverture.entre)
                    {
                        // For entre, p_vision 3 and p_visionEntre 5 keep totals 3, 4 and 5; a
                        // p_visionEntre below p_vision keeps nothing.
                        listCombi = DicoComptageT.Select(item => item.Value).Where(item => item.total >= p_vision && item.total <= p_visionEntre).ToList();
                    }
                }
                else
                {
                    listCombi = DicoComptageT.Select(item => item.Value).ToList();
                }

                // No sort is applied, so rows come in the dictionary's enumeration order rather
                // than by total.
                byte[,] jeu = new byte[listCombi.Count(), 3];
                int i = 0;
                foreach (var item in listCombi)
                {
                    jeu[i, 0] = item.c1;
                    jeu[i, 1] = item.c2;
                    jeu[i, 2] = item.c3;
                    i++;
                }
                return jeu;
            }
            else
                if (p_jeu == Jeu.QUARTE)
            {
                List<ComptageJeuQ> listCombi = new List<ComptageJeuQ>();
                // Same filter as the trio branch, applied to DicoComptageQ.
                if (p_condi != (int)EnumCondisEntrePourcouverture.equal && p_vision != 0 || p_condi != (int)EnumCondisEntrePourcouverture.inferieur && p_vision != 0)
                {
                    if (p_condi == (int)EnumCondisEntrePourcouverture.superieur)
                    {
                        listCombi = DicoComptageQ.Select(item => item.Value).Where(item => item.total >= p_vision).ToList();
                    }

                    if (p_condi == (int)EnumCondisEntrePourcouverture.equal)
                    {
                        listCombi = DicoComptageQ.Select(item => item.Value).Where(item => item.total == p_vision).ToList();
                    }

                    if (p_condi == (int)EnumCondisEntrePourcouverture.inferieur)
                    {
                        listCombi = DicoComptageQ.Select(item => item.Value).Where(item => item.total <= p_vision).ToList();
                    }
                    if (p_condi == (int)EnumCondisEntrePourcouverture.entre)
                    {
                        listCombi = DicoComptageQ.Select(item => item.Value).Where(item => item.total >= p_vision && item.total <= p_visionEntre).ToList();
                    }
                }
                else
                {
                    listCombi = DicoComptageQ.Select(item => item.Value).ToList();
                }


                // Four columns per kept quartet; an empty selection gives a 0-by-4 matrix.
                byte[,] jeu = new byte[listCombi.Count(), 4];
                int i = 0;
                foreach (var item in listCombi)
                {
                    jeu[i, 0] = item.c1;
                    jeu[i, 1] = item.c2;
                    jeu[i, 2] = item.c3;
                    jeu[i, 3] = item.c4;
                    i++;
                }
                return jeu;
            }
            else
            {
                // Any p_jeu that is neither TIERCE nor QUARTE lands here and reads the five-runner
                // tallies.
                List<ComptageJeuK> listCombi = new List<ComptageJeuK>();
                if (p_condi != (int)EnumCondisEntrePourcouverture.equal && p_vision != 0 || p_condi != (int)EnumCondisEntrePourcouverture.inferieur && p_vision != 0)
                {
                    if (p_condi == (int)EnumCondisEntrePourcouverture.superieur)
                    {
                        listCombi = DicoComptageK.Select(item => item.Value).Where(item => item.total >= p_vision).ToList();
                    }

                    if (p_condi == (int)EnumCondisEntrePourcouverture.equal)
                    {
                        listCombi = DicoComptageK.Select(item => item.Value).Where(item => item.total == p_vision).ToList();
                    }

                    if (p_condi == (int)EnumCondisEntrePourcouverture.inferieur)
                    {
                        listCombi = DicoComptageK.Select(item => item.Value).Where(item => item.total <= p_vision).ToList();
                    }
                    if (p_condi == (int)EnumCondisEntrePourcouverture.entre)
                    {
                        listCombi = DicoComptageK.Select(item => item.Value).Where(item => item.total >= p_vision && item.total <= p_visionEntre).ToList();
                    }
                }
                else
                {
                    listCombi = DicoComptageK.Select(item => item.Value).ToList();
                }

                // Five columns per kept set; the totals are not carried into the result.
                byte[,] jeu = new byte[listCombi.Count(), 5];
                int i = 0;
                foreach (var item in listCombi)
                {
                    jeu[i, 0] = item.c1;
                    jeu[i, 1] = item.c2;
                    jeu[i, 2] = item.c3;
                    jeu[i, 3] = item.c4;
                    jeu[i, 4] = item.c5;
                    i++;
                }
                return jeu;
            }
        }

        #endregion
        #region Citation
        /// <summary>
        /// Returns the p_x runners with the lowest values in p_tabcite, lowest first, as
        /// runner-number strings. The result is an 8-slot array whose unused slots hold "0".
        /// p_tabcite needs at least 20 entries, with index i holding runner i + 1.
        /// </summary>
        public static string[] TriCitation(byte[] p_tabcite, byte p_x)
        {
            // Slots not filled by the ranking keep "0", so a p_x below 8 leaves the tail at "0".
            string[] pronoCit = new string[8];
            for (int i = 0; i < 8; i++)
            {
                pronoCit[i] = "0";
            }
            Dictionary<string, double> pourcent;
            pourcent = new Dictionary<string, double>();
            // Keys are runner numbers 1 to 20 as text, and values are the matching entries
            // converted to double.
            for (byte i = 0; i < 20; i++)
            {
                pourcent.Add((i + 1).ToString(), Convert.ToDouble(p_tabcite[i]));
            }
            int j = 0;
            // OrderBy sorts ascending and is stable, so runners with equal values keep ascending
            // runner order. Example: if runner 7 has 1, runner 4 has 3 and every other runner more
            // than 3, then p_x 2 yields "7" and "4" followed by six "0".
            foreach (var property in pourcent.OrderBy(point => point.Value).Take(p_x))
            {
                pronoCit[j] = property.Key;
                j++;
            }
            return pronoCit;
        }

        /// <summary>
        /// Sums the citations of the first 3, 4 or 5 runners of combi, the count being set by
        /// p_jeu, and maps the sum to a group in steps of ten. Below 10 is G1, 10 to 19 is G2, and
        /// so on up to 50 to 59 as G6, with 60 or more as G7. For a TIERCE, citations 4, 7 and 12
        /// sum to 23, giving G3.
        /// </summary>
        public static string CalculGroupeCombi(Jeu p_jeu, int p_id, byte[] combi)
        {
            string GroupeCombi = "";
            // Each runner number in combi is used directly as an index into this array, so every
            // one must be below its length.
            byte[] result = DataCourse.GetCitationOfOneCource(p_id);
            int result1 = 0;
            // A p_jeu other than TIERCE, QUARTE or QUINTE matches no case, and the method returns
            // an empty string.
            switch ((int)p_jeu)
            {
                case (int)Jeu.TIERCE:
                    {
                        // Only the first three entries of combi are read. Bytes are summed into an
                        // int, so even five values of 255 (1275) fit.
                        for (int i = 0; i < 3; i++)
                        {
                            result1 += result[combi[i]];
                        }

                        // The ranges do not overlap, so exactly one assignment runs for any sum; a
                        // sum of exactly 10 gives G2.
                        if (result1 < 10)
                            GroupeCombi = "G1";
                        if ((result1 >= 10) && (result1 < 20))
                            GroupeCombi = "G2";
                        if ((result1 >= 20) && (result1 < 30))
                            GroupeCombi = "G3";
                        if ((result1 >= 30) && (result1 < 40))
                            GroupeCombi = "G4";
                        if ((result1 >= 40) && (result1 < 50))
                            GroupeCombi = "G5";
                        if ((result1 >= 50) && (result1 < 60))
                            GroupeCombi = "G6";
                        if ((result1 >= 60))
                            GroupeCombi = "G7";
                        break;
                    }
                // Quartet sum over combi[0..3]; for citations 10, 15, 20 and 18 the sum is 63,
                // giving G7.
                case (int)Jeu.QUARTE:
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            // result holds runner n at index n, as GetCitationOfOneCource fills it.
                            result1 += result[combi[i]];
                        }

                        if (result1 < 10)
                            GroupeCombi = "G1";
                        if ((result1 >= 10) && (result1 < 20))
                            GroupeCombi = "G2";
                        if ((result1 >= 20) && (result1 < 30))
                            GroupeCombi = "G3";
                        if ((result1 >= 30) && (result1 < 40))
                            GroupeCombi = "G4";
                        if ((result1 >= 40) && (result1 < 50))
                            GroupeCombi = "G5";
                        if ((result1 >= 50) && (result1 < 60))
                            GroupeCombi = "G6";
                        if ((result1 >= 60))
                            GroupeCombi = "G7";
                        break;
                    }
                // Five citations summed; 2, 3, 1, 0 and 3 total 9, giving G1.
                case (int)Jeu.QUINTE:
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            result1 += result[combi[i]];
                        }

                        if (result1 < 10)
                            GroupeCombi = "G1";
                        if ((result1 >= 10) && (result1 < 20))
                            GroupeCombi = "G2";
                        if ((result1 >= 20) && (result1 < 30))
                            GroupeCombi = "G3";
                        if ((result1 >= 30) && (result1 < 40))
                            GroupeCombi = "G4";
                        if ((result1 >= 40) && (result1 < 50))
                            GroupeCombi = "G5";
                        if ((result1 >= 50) && (result1 < 60))
                            GroupeCombi = "G6";
                        if ((result1 >= 60))
                            GroupeCombi = "G7";
                        break;
                    }
            }
            return GroupeCombi;
        }

        #endregion

        #region STRUCT
        /// <summary>
        /// One trio's ascending runners and the number of forecast rows that contained it.
        /// </summary>
        private struct ComptageJeuT
        {
            public byte c1, c2, c3;
            public int total;
        }
        /// <summary>
        /// One quartet's ascending runners and its row count across the forecast grid.
        /// </summary>
        private struct ComptageJeuQ
        {
            public byte c1, c2, c3, c4;
            public int total;
        }
        /// <summary>
        /// One five-runner set's ascending runners and its row count across the forecast grid.
        /// </summary>
        private struct ComptageJeuK
        {
            public byte c1, c2, c3, c4, c5;
            public int total;
        }
        #endregion
    }
}
