/*
 * Keeps the data of the current race in static fields, so every caller in the process shares one
 * race at a time. Setters store the finishing order, the per-game basket, simulator and group
 * strings, the tariffs, the Poisson indices, the points and fifteen forecasts. The getters read
 * these back, often picking the TIERCE, QUARTE or QUINTE entry by the Jeu value. The arrival
 * string is parsed again on each read by splitting on spaces, and the array getters return fresh
 * copies cut to the requested runner count. Each setter must run before its matching getters,
 * since the string fields start null and the arrays start at default sizes.
 */
using System;
using OUTSIDER.BusinessFacade.Combinaison;

namespace OUTSIDER.BusinessFacade.Course
{
    /// <summary>
    /// Every member is static, though the class itself is not marked static, so all callers read
    /// and write one shared set of values.
    /// </summary>
    class CourseManager
    {
        /// <summary>
        /// Backing field of Pari. None of the methods here read it; they take the game as a
        /// parameter instead.
        /// </summary>
        private static Jeu m_jeu;
        /// <summary>
        /// Finishing order as runner numbers separated by single spaces, for example "9 2 14 5 1".
        /// getArriveEvenTrier and IsInArrive split it on each call.
        /// </summary>
        private static string m_arrive;
        /// <summary>
        /// The T, Q and K suffixes hold the tierce, quarte and quinte values, filled from slots 0,
        /// 1 and 2 of the setter arrays.
        /// </summary>
        private static string m_panT;
        private static string m_panQ;
        private static string m_panK;
        private static string m_simT;
        private static string m_simQ;
        private static string m_simK;
        private static string m_grpT;
        private static string m_grpQ;
        private static string m_grpK;
        /// <summary>
        /// These sizes of 25 apply only until setLoiPoisson or setPoints replace the arrays; the
        /// getters read just the first p_partant entries.
        /// </summary>
        private static double[] m_indices = new double[25];
        private static byte[] m_points = new byte[25];
        private static decimal m_tarifT;
        private static decimal m_tarifQ;
        private static decimal m_tarifK;
        /// <summary>
        /// 120 slots are 15 forecasts of 8 runners each, stored flat, row after row.
        /// </summary>
        private static string[] m_pronos15 = new string[120];
        private static string m_nomCourse;

        public static Jeu Pari
        {
            get
            {
                return m_jeu;
            }
            set
            {
                m_jeu = value;
            }
        }

        public static bool DirectTKTilt {get;set; }



  

        /// <summary>
        /// Returns a new array holding the first p_partant indices, so callers can change it
        /// without touching the stored values. p_partant must not exceed the stored array length.
        /// </summary>
        public static double[] getLoiPoissonIndice(int p_partant)
        {
            double[] p_poissonIndices = new double[p_partant];
            for (int i = 0; i < p_partant; i++)
                p_poissonIndices[i] = m_indices[i];

            return p_poissonIndices;
        }

        /// <summary>
        /// Same copy-and-trim as getLoiPoissonIndice, applied to the points array.
        /// </summary>
        public static byte[] getPoints(int p_partant)
        {
            byte[] p_points = new byte[p_partant];
            for (int i = 0; i < p_partant; i++)
                p_points[i] = m_points[i];

            return p_points;
        }

        /// <summary>
        /// Reshapes the flat array row by row, so cell [i, j] comes from slot i * 8 + j; for
        /// example, [2, 3] comes from slot 19. The byte counter reaches at most 120, so it cannot
        /// wrap.
        /// </summary>
        public static string[,] getPronos15()
        {
            byte comptad = 0;
            string[,] pronos15 = new string[15, 8];
            for (int i = 0; i < 15; i++)
                for (int j = 0; j < 8; j++)
                {
                    pronos15[i, j] = m_pronos15[comptad];
                    comptad++;
                }

            return pronos15;
        }

        /// <summary>
        /// Converts row 0 of the forecasts to bytes, so each of its eight strings must hold a
        /// number from 0 to 255.
        /// </summary>
        public static byte[] getFirstProno()
        {
            string[,] prono = CourseManager.getPronos15();
            byte[] prono1 = new byte[] { Convert.ToByte(prono[0, 0]), Convert.ToByte(prono[0, 1]), Convert.ToByte(prono[0, 2]),
                                         Convert.ToByte(prono[0, 3]), Convert.ToByte(prono[0, 4]), Convert.ToByte(prono[0, 5]),
                                         Convert.ToByte(prono[0, 6]), Convert.ToByte(prono[0, 7])};
            return prono1;
        }


        public static string getNomCourse()
        {
            return m_nomCourse;
        }

        /// <summary>
        /// Adds a separator after a non-blank arrival, so "9 2 14 5 1" gives "9 2 14 5 1 - ". A
        /// null or whitespace-only arrival gives an empty string.
        /// </summary>
        public static string getArriveString()
        {
            if ((m_arrive != null))
            {
                if (m_arrive.Trim() != "")
                    return m_arrive + " - ";
                else
                    return "";
            }
            else
                return "";
        }

        /// <summary>
        /// Expects m_arrive to be set and, when it is not blank, to hold at least five numbers from
        /// 0 to 255 separated by single spaces. With "9 2 14 5 1" and QUARTE with sorting, the
        /// first four become 2, 5, 9, 14, and the result is "2  5  9  14", joined by two spaces. A
        /// blank arrival gives an empty string.
        /// </summary>
        public static string getArriveEvenTrier(Jeu p_jeu, bool p_withTri)
        {
            byte[] arriveByte = new byte[5];
            string[] arriveString = new string[5];
            string result = "";
            if (m_arrive.Trim() != "")
            {
                arriveString = m_arrive.Split(' ');
                for (int i = 0; i < 5; i++)
                    arriveByte[i] = Convert.ToByte(arriveString[i]);

                // Sorting bytes is numeric, so 14 comes after 9 rather than before it as it would
                // in a text sort.
                if (p_jeu == Jeu.QUINTE)
                {
                    if (p_withTri)
                        Array.Sort(arriveByte);
                    result = arriveByte[0].ToString() + "  " + arriveByte[1].ToString() + "  " + arriveByte[2].ToString() +
                            "  " + arriveByte[3].ToString() + "  " + arriveByte[4].ToString();
                }

                // Only the first four numbers are sorted; the fifth keeps its place and is left
                // out of the string.
                if (p_jeu == Jeu.QUARTE)
                {
                    if (p_withTri)
                        Array.Sort(arriveByte, 0, 4);
                    result = arriveByte[0].ToString() + "  " + arriveByte[1].ToString() + "  " + arriveByte[2].ToString() +
                             "  " + arriveByte[3].ToString();
                }

                // Only the first three numbers are sorted and shown.
                if (p_jeu == Jeu.TIERCE)
                {
                    if (p_withTri)
                        Array.Sort(arriveByte, 0, 3);
                    result = arriveByte[0].ToString() + "  " + arriveByte[1].ToString() + "  " + arriveByte[2].ToString();
                }

            }
            return result;

        }

        /// <summary>
        /// The chosen basket string is passed through Combinaison.TransformPXX. A game other than
        /// the three passes an empty string to it.
        /// </summary>
        public static string getPanierOfArrive(Jeu p_jeu)
        {
            string result = "";
            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    result = m_panT;
                    break;
                case Jeu.QUARTE:
                    result = m_panQ;
                    break;
                case Jeu.QUINTE:
                    result = m_panK;
                    break;
            }
            result = Combinaison.Combinaison.TransformPXX(result);
            return result;
        }

        public static string getSimulOfArrive(Jeu p_jeu)
        {
            string result = "";
            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    result = m_simT;
                    break;
                case Jeu.QUARTE:
                    result = m_simQ;
                    break;
                case Jeu.QUINTE:
                    result = m_simK;
                    break;
            }
            return result;
        }


        public static string getGroupeOfArrive(Jeu p_jeu)
        {
            string result = "";
            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    result = m_grpT;
                    break;
                case Jeu.QUARTE:
                    result = m_grpQ;
                    break;
                case Jeu.QUINTE:
                    result = m_grpK;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Unit tariff times the remaining count; for example, a tariff of 1.50 for 56 combinations
        /// gives 84.00. Any other game gives 0.
        /// </summary>
        public static decimal getCoutJeu(Combinaison.Jeu p_jeu, int p_Restant)
        {
            decimal result = 0;
            switch(p_jeu)
            {
                case Jeu.TIERCE:
                    result = m_tarifT * p_Restant;
                    break;

                case Jeu.QUARTE:
                    result = m_tarifQ * p_Restant;
                    break;

                case Jeu.QUINTE:
                    result = m_tarifK * p_Restant;
                    break;
            }
            return result;
            
        }

        /// <summary>
        /// Compares the strings exactly, so "07" does not match "7". m_arrive must be set and, when
        /// not blank, must hold at least as many numbers as the game checks. Any game other than
        /// TIERCE or QUARTE counts as five.
        /// </summary>
        public static bool IsInArrive(Combinaison.Jeu p_jeu, string p_num)
        {
            bool result = false;

            // The number of finishing places checked comes from p_jeu.
            int j = (p_jeu == Jeu.TIERCE) ? 3 : (p_jeu == Jeu.QUARTE) ? 4 : 5;

            if (m_arrive.Trim() != "")
            {
                string[] arrive = m_arrive.Split(' ');
                for (byte i = 0; i < j; i++)
                {
                    if (arrive[i] == p_num)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }


        public static void setNomCourse(string p_nom)
        {
            m_nomCourse = p_nom;
        }

        /// <summary>
        /// Slots 0, 1 and 2 map to tierce, quarte and quinte, the same as in setSimul, setTarifs
        /// and setGroupes. The array needs at least three entries.
        /// </summary>
        public static void setPanier(string[] p_pan)
        {
            m_panT = p_pan[0];
            m_panQ = p_pan[1];
            m_panK = p_pan[2];
        }

        public static void setSimul(string[] p_sim)
        {
            m_simT = p_sim[0];
            m_simQ = p_sim[1];
            m_simK = p_sim[2];
        }

        public static void setArrive(string p_arr)
        {
            m_arrive = p_arr;
        }

        /// <summary>
        /// Stores the caller's array reference, so later changes to that array show through
        /// getLoiPoissonIndice; setPoints and setPronos15 behave the same way.
        /// </summary>
        public static void setLoiPoisson(double[] p_indices)
        {
            m_indices = p_indices;
        }

        public static void setPoints(byte[] p_points)
        {
            m_points = p_points;
        }

        /// <summary>
        /// getPronos15 reads 120 entries from this array, laid out row by row as 15 forecasts of 8.
        /// </summary>
        public static void setPronos15(string[] p_pronos15)
        {
            m_pronos15 = p_pronos15;
        }

        public static void setTarifs(decimal[] p_tarifs)
        {
            m_tarifT = p_tarifs[0];
            m_tarifQ = p_tarifs[1];
            m_tarifK = p_tarifs[2];
        }

        public static void setGroupes(string[] p_groupes)
        {
            m_grpT = p_groupes[0];
            m_grpQ = p_groupes[1];
            m_grpK = p_groupes[2];
        }
    }
}
