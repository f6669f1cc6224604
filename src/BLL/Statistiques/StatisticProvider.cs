/*
 * Compares a race finish, given as horse numbers in string form in finishing order, with a
 * pronostic or with lists of favourites and outsiders. The game decides how many finishing places
 * are examined: the first three for TIERCE and AUTRES, four for QUARTE and five for QUINTE, so
 * p_arriv must hold at least that many entries. Matching is plain string equality, so "5" and "05"
 * count as different horses. The methods share no state, and each can be called on its own.
 */
using Pelvonia.BLL.DataWeb;

using OUTSIDER.BusinessFacade.Combinaison;


namespace EVVOTIX.BLL.Statistiques
{
    public static class StatisticProvider
    {
        /// <summary>
        /// Retourne le nb de chevaux trouvés du jeu(tierce,qaurte,quinté) du pronostic
        /// </summary>
        /// <param name="p_jeu"></param>
        /// <param name="p_prono"></param>
        /// <param name="p_arriv"></param>
        /// <param name="p_fenetre"></param>
        /// <returns></returns>
        public static int CombienChevauxTrouverForOneProno(Jeu p_jeu, string[] p_prono, string[] p_arriv,int p_fenetre)
        {
            // Only the first p_fenetre entries of p_prono are searched, so p_fenetre must not
            // exceed its length. Each finishing place adds at most 1, because the loop stops at
            // the first match. For example, TIERCE with prono {"4", "7", "1", "9"}, fenetre 3 and
            // arrival {"7", "9", "4"}: 7 is found, 9 is beyond the window and 4 is found, which
            // gives 2.
            byte vtotal = 0;
            if (p_jeu == Jeu.TIERCE || p_jeu == Jeu.AUTRES)
            {
                // 1er Rang Tierce
                for (int i = 0; i < p_fenetre; i++)
                {
                    // The null test looks at p_arriv[0] for every place, so a null first place
                    // makes the whole count 0.
                    if (p_arriv[0] == p_prono[i] && p_arriv[0] != null) { vtotal++; break; }
                }
                // 2ème Rang
                for (int i = 0; i < p_fenetre; i++)
                {
                    if (p_arriv[1] == p_prono[i] && p_arriv[0] != null) { vtotal++; break; }
                }
                // 3ème Rang
                for (int i = 0; i < p_fenetre; i++)
                {
                    if (p_arriv[2] == p_prono[i] && p_arriv[0] != null) { vtotal++; break; }
                }
            }
            // The test is the same as in the TIERCE branch, with a fourth place added. Only one
            // branch can run, because the game values are distinct.
            if (p_jeu == Jeu.QUARTE)
            {
                // 1er Rang Tierce
                for (int i = 0; i < p_fenetre; i++)
                {
                    if (p_arriv[0] == p_prono[i] && p_arriv[0] != null) { vtotal++; break; }
                }
                // 2ème Rang
                for (int i = 0; i < p_fenetre; i++)
                {
                    if (p_arriv[1] == p_prono[i] && p_arriv[0] != null) { vtotal++; break; }
                }
                // 3ème Rang
                for (int i = 0; i < p_fenetre; i++)
                {
                    if (p_arriv[2] == p_prono[i] && p_arriv[0] != null) { vtotal++; break; }
                }
                // 4ème Rang
                for (int i = 0; i < p_fenetre; i++)
                {
                    if (p_arriv[3] == p_prono[i] && p_arriv[0] != null) { vtotal++; break; }
                }
            }
            // QUINTE scans all five places, so p_arriv needs five entries. Any other game value
            // leaves the count at 0.
            if (p_jeu == Jeu.QUINTE)
            {
                // 1er Rang Tierce
                for (int i = 0; i < p_fenetre; i++)
                {
                    if (p_arriv[0] == p_prono[i] && p_arriv[0] != null) { vtotal++; break; }
                }
                // 2ème Rang
                for (int i = 0; i < p_fenetre; i++)
                {
                    if (p_arriv[1] == p_prono[i] && p_arriv[0] != null) { vtotal++; break; }
                }
                // 3ème Rang
                for (int i = 0; i < p_fenetre; i++)
                {
                    if (p_arriv[2] == p_prono[i] && p_arriv[0] != null) { vtotal++; break; }
                }
                // 4ème Rang
                for (int i = 0; i < p_fenetre; i++)
                {
                    if (p_arriv[3] == p_prono[i] && p_arriv[0] != null) { vtotal++; break; }
                }
                // 5ème Rang
                for (int i = 0; i < p_fenetre; i++)
                {
                    if (p_arriv[4] == p_prono[i] && p_arriv[0] != null) { vtotal++; break; }
                }
            }
            
            return vtotal;
        }
        /// <summary>
        /// Retourne le nb de Favoris et/ou Tocs trouvés du jeu(tierce,qaurte,quinté) dans l'arrivée
        /// </summary>
        /// <param name="p_jeu"></param>
        /// <param name="p_favtoc"></param>
        /// <param name="p_arriv"></param>
        /// <returns></returns>
        public static int CombienFavTocInArrivee (Jeu p_jeu,string[] p_favtoc,string[] p_arriv)
        {
            // Every entry of p_favtoc is searched, the four favourites or the five outsiders. Each
            // finishing place adds at most 1. A number repeated in p_arriv is counted once per place it
            // fills.
            byte vtotal = 0;
            // There is no window here: the whole p_favtoc array is searched for each place. For
            // example, QUARTE with favourites {"3", "8", "1", "12"} and arrival {"8", "5", "3",
            // "6"} counts 8 and 3, which gives 2.
            if (p_jeu == Jeu.TIERCE || p_jeu==Jeu.AUTRES)
            {
                // 1er Rang Tierce
                for (int i = 0; i < p_favtoc.Length; i++)
                {
                    if (p_arriv[0] == p_favtoc[i]) {vtotal++; break;}
                }
                // 2ème Rang
                for (int i = 0; i < p_favtoc.Length; i++)
                {
                    if (p_arriv[1] == p_favtoc[i]) {vtotal++;break;}
                }
                // 3ème Rang
                for (int i = 0; i < p_favtoc.Length; i++)
                {
                    if (p_arriv[2] == p_favtoc[i]) {vtotal++;break;}
                }
            }
            if (p_jeu == Jeu.QUARTE)
            {
                // 1er Rang Tierce
                for (int i = 0; i < p_favtoc.Length; i++)
                {
                    if (p_arriv[0] == p_favtoc[i]) { vtotal++; break; }
                }
                // 2ème Rang
                for (int i = 0; i < p_favtoc.Length; i++)
                {
                    if (p_arriv[1] == p_favtoc[i]) { vtotal++; break; }
                }
                // 3ème Rang
                for (int i = 0; i < p_favtoc.Length; i++)
                {
                    if (p_arriv[2] == p_favtoc[i]) { vtotal++; break; }
                }
                // 4ème Rang
                for (int i = 0; i < p_favtoc.Length; i++)
                {
                    if (p_arriv[3] == p_favtoc[i]) { vtotal++; break; }
                }
            }
            // For QUINTE the fifth place is counted as well, so the result ranges from 0 to 5.
            if (p_jeu == Jeu.QUINTE)
            {
                // 1er Rang Tierce
                for (int i = 0; i < p_favtoc.Length; i++)
                {
                    if (p_arriv[0] == p_favtoc[i]) { vtotal++; break; }
                }
                // 2ème Rang
                for (int i = 0; i < p_favtoc.Length; i++)
                {
                    if (p_arriv[1] == p_favtoc[i]) { vtotal++; break; }
                }
                // 3ème Rang
                for (int i = 0; i < p_favtoc.Length; i++)
                {
                    if (p_arriv[2] == p_favtoc[i]) { vtotal++; break; }
                }
                // 4ème Rang
                for (int i = 0; i < p_favtoc.Length; i++)
                {
                    if (p_arriv[3] == p_favtoc[i]) { vtotal++; break; }
                }
                // 5ème Rang
                for (int i = 0; i < p_favtoc.Length; i++)
                {
                    if (p_arriv[4] == p_favtoc[i]) { vtotal++; break; }
                }
            }

            return vtotal;
            
        }
        /// <summary>
        /// Each cell counts how many of the examined places the favourite at that rank took. Only
        /// the first four entries of p_favtoc are read, and it must have at least four. For
        /// example, QUINTE with {"3", "8", "1", "12"} and arrival {"8", "5", "3", "1", "6"} gives
        /// {1, 1, 1, 0}. The sum equals CombienFavTocInArrivee for the same four entries.
        /// </summary>
        public static int[] GetPerfRangFavs(Jeu p_jeu, string[] p_favtoc, string[] p_arriv)
        {
            int[] perfs = new int[4] { 0, 0, 0, 0 };
            if (p_jeu == Jeu.TIERCE || p_jeu == Jeu.AUTRES)
            {
                // 1er Rang Tierce
                for (int i = 0; i < 4; i++)
                {
                    // The break credits a place only to the first rank holding that number, so a
                    // number repeated in p_favtoc is credited at its lowest index only.
                    if (p_arriv[0] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 2ème Rang
                for (int i = 0; i < 4; i++)
                {
                    if (p_arriv[1] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 3ème Rang
                for (int i = 0; i < 4; i++)
                {
                    if (p_arriv[2] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
            }
            if (p_jeu == Jeu.QUARTE)
            {
                // 1er Rang Tierce
                for (int i = 0; i < 4; i++)
                {
                    if (p_arriv[0] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 2ème Rang
                for (int i = 0; i < 4; i++)
                {
                    if (p_arriv[1] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 3ème Rang
                for (int i = 0; i < 4; i++)
                {
                    if (p_arriv[2] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 4ème Rang
                for (int i = 0; i < 4; i++)
                {
                    if (p_arriv[3] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
            }
            if (p_jeu == Jeu.QUINTE)
            {
                // 1er Rang Tierce
                for (int i = 0; i < 4; i++)
                {
                    if (p_arriv[0] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 2ème Rang
                for (int i = 0; i < 4; i++)
                {
                    if (p_arriv[1] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 3ème Rang
                for (int i = 0; i < 4; i++)
                {
                    if (p_arriv[2] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 4ème Rang
                for (int i = 0; i < 4; i++)
                {
                    if (p_arriv[3] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 5ème Rang
                for (int i = 0; i < 4; i++)
                {
                    if (p_arriv[4] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
            }

            return perfs;

        }

        /// <summary>
        /// Retourne un tableau de performance des rangs des 5 tocs
        /// </summary>
        /// <param name="p_jeu"></param>
        /// <param name="p_favtoc"></param>
        /// <param name="p_arriv"></param>
        /// <returns></returns>
        public static int[] GetPerfRangTocs(Jeu p_jeu, string[] p_favtoc, string[] p_arriv)
        {
            // One cell for each of the five outsiders, so p_favtoc needs at least five entries.
            // The counting follows GetPerfRangFavs.
            int[] perfs = new int[5] { 0, 0, 0, 0,0 };
            if (p_jeu == Jeu.TIERCE || p_jeu == Jeu.AUTRES)
            {
                // 1er Rang Tierce
                for (int i = 0; i < 5; i++)
                {
                    if (p_arriv[0] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 2ème Rang
                for (int i = 0; i < 5; i++)
                {
                    if (p_arriv[1] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 3ème Rang
                for (int i = 0; i < 5; i++)
                {
                    if (p_arriv[2] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
            }
            if (p_jeu == Jeu.QUARTE)
            {
                // 1er Rang Tierce
                for (int i = 0; i < 5; i++)
                {
                    if (p_arriv[0] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 2ème Rang
                for (int i = 0; i < 5; i++)
                {
                    if (p_arriv[1] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 3ème Rang
                for (int i = 0; i < 5; i++)
                {
                    if (p_arriv[2] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 4ème Rang
                for (int i = 0; i < 5; i++)
                {
                    if (p_arriv[3] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
            }
            if (p_jeu == Jeu.QUINTE)
            {
                // 1er Rang Tierce
                for (int i = 0; i < 5; i++)
                {
                    if (p_arriv[0] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 2ème Rang
                for (int i = 0; i < 5; i++)
                {
                    if (p_arriv[1] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 3ème Rang
                for (int i = 0; i < 5; i++)
                {
                    if (p_arriv[2] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 4ème Rang
                for (int i = 0; i < 5; i++)
                {
                    if (p_arriv[3] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
                // 5ème Rang
                for (int i = 0; i < 5; i++)
                {
                    // Only QUINTE reaches the fifth place. For TIERCE and AUTRES, an outsider
                    // finishing fourth or fifth is not counted.
                    if (p_arriv[4] == p_favtoc[i]) { perfs[i] += 1; break; }
                }
            }

            return perfs;
        }
        /// <summary>
        /// Retourne le nb de fois où le numéro figure dans l'arrivée
        /// </summary>
        /// <param name="p_jeu"></param>
        /// <param name="p_num"></param>
        /// <param name="p_arriv"></param>
        /// <returns></returns>
        public static int IsNumInArrivee (Jeu p_jeu,string p_num,string[] p_arriv)
        {
            // Places beyond the game's range are ignored. For TIERCE, a horse finishing fourth
            // gives 0. A number repeated in p_arriv is counted once per place it fills.
            byte vtot = 0;
            if (p_jeu == Jeu.TIERCE || p_jeu==Jeu.AUTRES)
            {
                if (p_arriv[0] == p_num) { vtot++; }
                if (p_arriv[1] == p_num) { vtot++; }
                if (p_arriv[2] == p_num) { vtot++; }
            }
            if (p_jeu == Jeu.QUARTE)
            {
                if (p_arriv[0] == p_num) { vtot++; }
                if (p_arriv[1] == p_num) { vtot++; }
                if (p_arriv[2] == p_num) { vtot++; }
                if (p_arriv[3] == p_num) { vtot++; }
            }
            if (p_jeu == Jeu.QUINTE)
            {
                if (p_arriv[0] == p_num) { vtot++; }
                if (p_arriv[1] == p_num) { vtot++; }
                if (p_arriv[2] == p_num) { vtot++; }
                if (p_arriv[3] == p_num) { vtot++; }
                if (p_arriv[4] == p_num) { vtot++; }
            }
            return vtot;
        }
    }
}
