/*
 * Enumerates every set of 3, 4 or 5 distinct runner numbers for the tiercé, quarté and quinté
 * games and lets filter modules mark sets as eliminated. CreerCombinaison fills one static byte
 * matrix per game: each row holds a set in ascending order, followed by one flag column per
 * module, found through the rank dictionaries. Each Eliminateur method writes into its own column,
 * AnnuleElimination clears one, and the counting and extraction methods keep a row only while none
 * of its module columns holds 1. Every loop stops at m_maxCombi, one count shared by all three
 * games and overwritten by each CreerCombinaison call.
 */
using System;
using System.Collections.Generic;
using Pelvonia.BLL.Combinaison;
using OUTSIDER.BusinessFacade.Course;
using System.Windows;
namespace OUTSIDER.BusinessFacade.Combinaison
{
	//========
    class Combinaison
    //========
    {

        #region ATTRIBUTS
        /// <summary>
        /// Row count of the matrix built by the last CreerCombinaison call, whatever the game.
        /// Every scan below uses it as its upper row bound, so once a second game has been built,
        /// the earlier matrix can only be read through the overloads that take an explicit row
        /// count.
        /// </summary>
        static private int m_maxCombi = 0;
        /// <summary>
        /// Tiercé matrix, indexed from 1 in both dimensions: columns 1 to 3 hold the runner numbers
        /// in ascending order and columns 4 to 13 hold one mark per module; row 0 and column 0 are
        /// allocated but never filled.
        /// </summary>
        static public byte[,] lacombit = null;
        /// <summary>
        /// Quarté matrix with the same layout: runners in columns 1 to 4, module marks in columns 5
        /// to 14.
        /// </summary>
        static public byte[,] lacombiq = null;
        /// <summary>
        /// Quinté matrix with the same layout: runners in columns 1 to 5, module marks in columns 6
        /// to 15.
        /// </summary>
        static public byte[,] lacombik = null;
        /// <summary>
        /// Twenty basket slots for the tiercé. A slot still holding its initial value AAA counts as
        /// unselected; any other value is compared with the basket labels built in
        /// EliminateurPanier, so a selected slot matches rows only when it equals such a label, for
        /// example P17 or PXX.
        /// </summary>
        static private string[] tabMargiT = { "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA" };
        /// <summary>
        /// Same twenty basket slots for the quarté, read and written through GetTabMargi and
        /// SetTabMargi.
        /// </summary>
        static private string[] tabMargiQ = { "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA" };
        /// <summary>
        /// Same twenty basket slots for the quinté.
        /// </summary>
        static private string[] tabMargiK = { "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA", "AAA" };
        /// <summary>
        /// Twenty tip flags where slot i set to 1 means runner i + 1 is selected, as GetAllTuyo and
        /// GetNbrTuyo read it; runners above 20 have no slot.
        /// </summary>
        static private byte[] tabTuyo = new byte[20];
        /// <summary>
        /// Single instance created by the static constructor; donMaxCombi and CreerCombinaison are
        /// instance methods and are reached through it, while every other member is static.
        /// </summary>
        public static Combinaison Combi = null;
        /// <summary>
        /// Number of module columns appended after the runner columns. CreerCombinaison sizes the
        /// matrices from it and every scan reads module columns up to the set size plus this value,
        /// so it has to match the ten entries per game added in AffectationRang and the ten ranks
        /// of GetAffectationRang.
        /// </summary>
        private static int m_nbrModuleElimine = 10;

        //DICO DES RANGS
        public enum ModuleElimine
        {
            /// <summary>
            /// Module identities used by GetAffectationRang. Their declaration order differs from
            /// the column order (HS sits before PRONO in the columns), so the numeric value of a
            /// member is not its column offset; only GetAffectationRang maps it to a column.
            /// </summary>
            PANIER,
            PRONO,
            HS,
            TUYO,
            SERIE,
            MORECITE,
            TRANSFERT,
            TRI15,
            SIMUL,
            FAVTOC
        }
        /// <summary>
        /// Keys of the rank dictionaries. AffectationRang adds them and the eliminators look their
        /// column up with them, so a module's column is found only if its key was added for that
        /// game; otherwise the lookup throws KeyNotFoundException.
        /// </summary>
        public const string m_modPanier = "PANIER";
        public const string m_modProno = "PRONO";
        public const string m_modHS = "HS";
        public const string m_modTuyo = "TUYO";
        public const string m_modSerie = "SERIE";
        public const string m_modMore = "MORECITE";
        public const string m_modTransfert = "TRANSFERT";
        public const string m_modTri15 = "TRI15";
        public const string m_modSimulator = "SIMUL";
        public const string m_modFavToc = "FAVTOC";
        /// <summary>
        /// Module name to column index for the tiercé matrix, empty until AffectationRang runs for
        /// that game, which CreerCombinaison does before building.
        /// </summary>
        static private Dictionary<string, byte> m_ModuleCollectionTierce = new Dictionary<string, byte>();
        static private Dictionary<string, byte> m_ModuleCollectionQuarte = new Dictionary<string, byte>();
        static private Dictionary<string, byte> m_ModuleCollectionQuinte = new Dictionary<string, byte>();

        #endregion /ATTRIBUTS

        //-------------
        private Combinaison() //CONSTRUCTEUR
        //-------------
        {

        }

        //-------------
        static Combinaison()
        //-------------
        {
            // Runs once before the type is first used, so Combi is ready whenever the instance
            // methods are called through it.
            Combi = new Combinaison();
        }

        #region PROPRIETES
        /// <summary>
        /// Accesseur en lecture du nombre maximum de combi
        /// </summary>
        static public int MaxCombi
        {
            // The setter changes the row bound of every scan without rebuilding any matrix; a
            // value larger than the rows of the matrix being read makes those scans throw
            // IndexOutOfRangeException.
            get { return Combinaison.m_maxCombi; }
            set { Combinaison.m_maxCombi = value; }
        }
        /// <summary>
        /// Accesseur en lecture du total de module eliminatoire
        /// </summary>
        public static int getTotalModuleEliminatoire
        {
            // Fixed at 10; each game adds it to its set size to find its last module column, for
            // example 3 + 10 = 13 for the tiercé.
            get { return m_nbrModuleElimine; }
        }
        /// <summary>
        /// Accesseur en lecture du dictionnaire pour les rangs en  TIERCE
        /// </summary>
        public static Dictionary<string, byte> DicoRangTierce
        {
            // Returns the live dictionary, not a copy, so entries changed by a caller change the
            // columns every tiercé eliminator writes to.
            get { return m_ModuleCollectionTierce; }
        }
        /// <summary>
        /// Accesseur en lecture du dictionnaire pour les rangs en  QUARTE
        /// </summary>
        public static Dictionary<string, byte> DicoRangQuarte
        {
            // Stays empty until a quarté matrix is built or AffectationRang runs for the quarté;
            // until then every quarté eliminator lookup throws KeyNotFoundException.
            get { return m_ModuleCollectionQuarte; }
        }
        /// <summary>
        /// Accesseur en lecture du dictionnaire pour les rangs en  QUINTE
        /// </summary>
        public static Dictionary<string, byte> DicoRangQuinte
        {
            // Same live dictionary for the quinté, with columns 6 to 15 once filled.
            get { return m_ModuleCollectionQuinte; }
        }
        #endregion /PROPRIETES
        #region METHODES STATIC
        //--------
        /// <summary>
        /// Calcul du nombre de combinaison total
        /// </summary>
        public int donMaxCombi(Jeu p_jeu, int p_nbrpartant)
        //--------
        {
            // The tables hold the binomial coefficient C(n, k) for n runners and k = 3, 4 or 5;
            // for example 8 runners give 8·7·6 / 6 = 56 tiercé sets. Runner counts outside 4–25
            // for the tiercé, 5–25 for the quarté and 6–25 for the quinté, and any other game,
            // leave the result at 0.
            int maxCombi = 0;
            //TIERCE
            if (p_jeu == Jeu.TIERCE)
                switch (p_nbrpartant)
                {
                    // C(4,3) = 4 is the smallest tiercé count listed; each next value adds C(n−1,
                    // 2), for example 10 + C(5,2) = 20 for 6 runners.
                    case 4:
                        maxCombi = 4;
                        break;
                    case 5:
                        maxCombi = 10;
                        break;
                    case 6:
                        maxCombi = 20;
                        break;
                    case 7:
                        maxCombi = 35;
                        break;
                    case 8:
                        maxCombi = 56;
                        break;
                    case 9:
                        maxCombi = 84;
                        break;
                    case 10:
                        maxCombi = 120;
                        break;
                    case 11:
                        maxCombi = 165;
                        break;
                    case 12:
                        maxCombi = 220;
                        break;
                    case 13:
                        maxCombi = 286;
                        break;
                    case 14:
                        maxCombi = 364;
                        break;
                    case 15:
                        maxCombi = 455;
                        break;
                    case 16:
                        maxCombi = 560;
                        break;
                    case 17:
                        maxCombi = 680;
                        break;
                    case 18:
                        maxCombi = 816;
                        break;
                    case 19:
                        maxCombi = 969;
                        break;
                    case 20:
                        maxCombi = 1140;
                        break;
                    case 21:
                        maxCombi = 1330;
                        break;
                    case 22:
                        maxCombi = 1540;
                        break;
                    case 23:
                        maxCombi = 1771;
                        break;
                    case 24:
                        maxCombi = 2024;
                        break;
                    case 25:
                        maxCombi = 2300;
                        break;
                }
            //QUARTE
            if (p_jeu == Jeu.QUARTE)
                switch (p_nbrpartant)
                {
                    // C(n, 4): 5 runners give 5, and 25 runners give 25·24·23·22 / 24 = 12650.
                    case 5:
                        maxCombi = 5;
                        break;
                    case 6:
                        maxCombi = 15;
                        break;
                    case 7:
                        maxCombi = 35;
                        break;
                    case 8:
                        maxCombi = 70;
                        break;
                    case 9:
                        maxCombi = 126;
                        break;
                    case 10:
                        maxCombi = 210;
                        break;
                    case 11:
                        maxCombi = 330;
                        break;
                    case 12:
                        maxCombi = 495;
                        break;
                    case 13:
                        maxCombi = 715;
                        break;
                    case 14:
                        maxCombi = 1001;
                        break;
                    case 15:
                        maxCombi = 1365;
                        break;
                    case 16:
                        maxCombi = 1820;
                        break;
                    case 17:
                        maxCombi = 2380;
                        break;
                    case 18:
                        maxCombi = 3060;
                        break;
                    case 19:
                        maxCombi = 3876;
                        break;
                    case 20:
                        maxCombi = 4845;
                        break;
                    case 21:
                        maxCombi = 5985;
                        break;
                    case 22:
                        maxCombi = 7315;
                        break;
                    case 23:
                        maxCombi = 8855;
                        break;
                    case 24:
                        maxCombi = 10626;
                        break;
                    case 25:
                        maxCombi = 12650;
                        break;
                }
            //QUINTE
            if (p_jeu == Jeu.QUINTE)
                switch (p_nbrpartant)
                {
                    // C(n, 5): 6 runners give 6, 10 give 252 and 25 give 53130, the largest row
                    // count any matrix here reaches.
                    case 6:
                        maxCombi = 6;
                        break;
                    case 7:
                        maxCombi = 21;
                        break;
                    case 8:
                        maxCombi = 56;
                        break;
                    case 9:
                        maxCombi = 126;
                        break;
                    case 10:
                        maxCombi = 252;
                        break;
                    case 11:
                        maxCombi = 462;
                        break;
                    case 12:
                        maxCombi = 792;
                        break;
                    case 13:
                        maxCombi = 1287;
                        break;
                    case 14:
                        maxCombi = 2002;
                        break;
                    case 15:
                        maxCombi = 3003;
                        break;
                    case 16:
                        maxCombi = 4368;
                        break;
                    case 17:
                        maxCombi = 6188;
                        break;
                    case 18:
                        maxCombi = 8568;
                        break;
                    case 19:
                        maxCombi = 11628;
                        break;
                    case 20:
                        maxCombi = 15504;
                        break;
                    case 21:
                        maxCombi = 20349;
                        break;
                    case 22:
                        maxCombi = 26334;
                        break;
                    case 23:
                        maxCombi = 33649;
                        break;
                    case 24:
                        maxCombi = 42504;
                        break;
                    case 25:
                        maxCombi = 53130;
                        break;
                }
            // The value returned is the row count CreerCombinaison allocates, so it has to equal
            // the number of sets its nested loops generate for the same runner count.
            return maxCombi;
        }
        //--------
        /// <summary>
        /// Creer 3 tableaux de combinaison selon le nombre de partant par jeu
        /// </summary>
        public void CreerCombinaison(Jeu p_jeu, byte p_nbrpartant)
        //--------
        {
            // Ranks are assigned first so the module dictionary of the game exists before any
            // eliminator looks up a column; the dictionary is cleared and refilled on every build.
            AffectationRang(p_jeu);
            byte nbp = p_nbrpartant;
            // Overwrites the count shared by all games; from here on every m_maxCombi-bounded scan
            // refers to the matrix being built.
            m_maxCombi = donMaxCombi(p_jeu, nbp);
            //TIERCE
            if (p_jeu == Jeu.TIERCE)
            {
                // Width is the 3 runner columns plus the 10 module columns; one is added to each
                // array bound because both indices start at 1.
                int tt = 3 + getTotalModuleEliminatoire;
                lacombit = new byte[m_maxCombi + 1, tt + 1];
                for (int f = 1; f <= m_maxCombi; f++)
                    for (int g = 1; g <= tt; g++)
                        lacombit[f, g] = 0;
                // cpt is the next row to fill. The nested loops produce sets in lexicographic
                // order, so with 5 runners row 1 is (1,2,3), row 2 is (1,2,4), row 3 is (1,2,5),
                // row 4 is (1,3,4) and row 10 is (3,4,5).
                int cpt = 1;
                // Each inner loop starts one above its parent and the outer ones stop early enough
                // to leave room for the later positions, so every row is strictly ascending and
                // each set appears once; the Serie and transfer eliminators depend on this
                // ascending, distinct layout.
                for (byte i = 1; i <= nbp - 2; i++)
                {
                    for (byte j = System.Convert.ToByte(i + 1); j <= nbp - 1; j++)
                    {
                        for (byte k = System.Convert.ToByte(j + 1); k <= nbp; k++)
                        {
                            lacombit[cpt, 1] = i;
                            lacombit[cpt, 2] = j;
                            lacombit[cpt, 3] = k;
                            cpt++;
                        }
                    }
                }
            }
            //QUARTE
            if (p_jeu == Jeu.QUARTE)
            {
                // Quarté matrix: 4 runner columns followed by the module columns 5 to 14.
                int qq = 4 + getTotalModuleEliminatoire;
                lacombiq = new byte[m_maxCombi + 1, qq + 1];
                for (int f = 1; f <= m_maxCombi; f++)
                    for (int g = 1; g <= qq; g++)
                        lacombiq[f, g] = 0;
                // Four nested loops; with 6 runners the rows run (1,2,3,4), (1,2,3,5), (1,2,3,6),
                // (1,2,4,5) up to (3,4,5,6), 15 in all, matching donMaxCombi.
                int cpt = 1;
                for (byte i = 1; i <= nbp - 3; i++)
                {
                    for (byte j = System.Convert.ToByte(i + 1); j <= nbp - 2; j++)
                    {
                        for (byte k = System.Convert.ToByte(j + 1); k <= nbp - 1; k++)
                        {
                            for (byte l = System.Convert.ToByte(k + 1); l <= nbp; l++)
                            {
                                lacombiq[cpt, 1] = i;
                                lacombiq[cpt, 2] = j;
                                lacombiq[cpt, 3] = k;
                                lacombiq[cpt, 4] = l;
                                cpt++;
                            }
                        }
                    }
                }
            }
            //QUINTE
            if (p_jeu == Jeu.QUINTE)
            {
                // Quinté matrix: 5 runner columns followed by the module columns 6 to 15.
                int kk = 5 + getTotalModuleEliminatoire;
                lacombik = new byte[m_maxCombi + 1, kk + 1];
                for (int f = 1; f <= m_maxCombi; f++)
                    for (int g = 1; g <= kk; g++)
                        lacombik[f, g] = 0;
                int cpt = 1;
                // The outer loops may reach values from which no complete set fits, but the
                // innermost loop then runs zero times, so no partial row is written and the count
                // still equals C(n, 5); with 6 runners the rows are (1,2,3,4,5) through
                // (2,3,4,5,6).
                for (byte i = 1; i <= nbp - 3; i++)
                {
                    for (byte j = System.Convert.ToByte(i + 1); j <= nbp - 2; j++)
                    {
                        for (byte k = System.Convert.ToByte(j + 1); k <= nbp - 1; k++)
                        {
                            for (byte l = System.Convert.ToByte(k + 1); l <= nbp; l++)
                            {
                                for (byte c = System.Convert.ToByte(l + 1); c <= nbp; c++)
                                {
                                    lacombik[cpt, 1] = i;
                                    lacombik[cpt, 2] = j;
                                    lacombik[cpt, 3] = k;
                                    lacombik[cpt, 4] = l;
                                    lacombik[cpt, 5] = c;
                                    cpt++;
                                }
                            }
                        }
                    }
                }
            }
        }
        //----------
        /// <summary>
        /// Supprime les marques accordees par un module pour un jeu
        /// </summary>
        public static void AnnuleElimination(Jeu p_jeu, byte p_rang)
        //----------
        {
            // p_rang is a raw column index, normally one from GetAffectationRang or a rank
            // dictionary. Every cell of that column is reset to 0, which removes elimination marks
            // and the Tri15 tags 6 and 7 alike. Rows are bounded by m_maxCombi, so the whole
            // matrix is covered only when that count belongs to p_jeu.
            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    for (int i = 1; i <= m_maxCombi; i++)
                        lacombit[i, p_rang] = 0;

                    break;
                case Jeu.QUARTE:
                    for (int i = 1; i <= m_maxCombi; i++)
                        lacombiq[i, p_rang] = 0;

                    break;
                case Jeu.QUINTE:
                    for (int i = 1; i <= m_maxCombi; i++)
                        lacombik[i, p_rang] = 0;

                    break;
            }
        }
        #region CALCUL COMBIS
        //-------------
        /// <summary>
        /// Calcul et renvoi le nombre de combi restant
        /// </summary>
        public static int CalculCombiRestant(Jeu p_jeu)
        //-------------
        {
            // Starts from the full count and subtracts each row holding a 1 in any module column;
            // the inner loop stops at the first 1, so val is only ever 0 or 1. Only the value 1
            // counts, so Tri15 tags 6 and 7 leave a row remaining. Example: 10 rows, rows 2 and 7
            // marked by two different modules, give 8.
            int combiresttocalc = m_maxCombi;
            int val = 0;

            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        val = 0;
                        // Module columns of the tiercé run from 4 to 3 + 10 = 13; the runner
                        // columns are skipped.
                        for (int c = 4; c <= (3 + getTotalModuleEliminatoire); c++)
                        {
                            if (lacombit[i, c] == 1)
                            {
                                val++;
                                break;
                            }
                        }
                        if (val > 0)
                            combiresttocalc--;
                    }
                    break;
                case Jeu.QUARTE:
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        val = 0;
                        for (int c = 5; c <= (4 + getTotalModuleEliminatoire); c++)
                        {
                            if (lacombiq[i, c] == 1)
                            {
                                val++;
                                break;
                            }
                        }
                        if (val > 0)
                            combiresttocalc--;
                    }
                    break;
                case Jeu.QUINTE:
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        val = 0;
                        for (int c = 6; c <= (5 + getTotalModuleEliminatoire); c++)
                        {
                            if (lacombik[i, c] == 1)
                            {
                                val++;
                                break;
                            }
                        }
                        // val is at most 1 here, so this test matches the val > 0 used for the
                        // other games.
                        if (val == 1)
                            combiresttocalc--;
                    }
                    break;
            }
            return combiresttocalc;
        }
        //-------------
        /// <summary>
        /// Calcul et renvoi le nombre de combi restant
        /// </summary>
        public static int CalculCombiRestant(Jeu p_jeu, int p_maxCombi)
        //-------------
        {
            // Same count over only the first p_maxCombi rows of the chosen matrix, so a matrix
            // built before the current one can be counted with the row count it had when built.
            // GetPhotoCombisRestant sizes its result with it and the transfer eliminators
            // recompute the photo size with it.
            int combiresttocalc = p_maxCombi;
            int val = 0;

            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    for (int i = 1; i <= p_maxCombi; i++)
                    {
                        val = 0;
                        for (int c = 4; c <= (3 + getTotalModuleEliminatoire); c++)
                        {
                            if (lacombit[i, c] == 1)
                            {
                                val++;
                                break;
                            }
                        }
                        if (val > 0)
                            combiresttocalc--;
                    }
                    break;
                case Jeu.QUARTE:
                    for (int i = 1; i <= p_maxCombi; i++)
                    {
                        val = 0;
                        for (int c = 5; c <= (4 + getTotalModuleEliminatoire); c++)
                        {
                            if (lacombiq[i, c] == 1)
                            {
                                val++;
                                break;
                            }
                        }
                        if (val > 0)
                            combiresttocalc--;
                    }
                    break;
                case Jeu.QUINTE:
                    for (int i = 1; i <= p_maxCombi; i++)
                    {
                        val = 0;
                        for (int c = 6; c <= (5 + getTotalModuleEliminatoire); c++)
                        {
                            if (lacombik[i, c] == 1)
                            {
                                val++;
                                break;
                            }
                        }
                        if (val == 1)
                            combiresttocalc--;
                    }
                    break;
            }
            return combiresttocalc;
        }
        //-------------
        /// <summary>
        /// Calcul et renvoi le nombre de combi restant
        /// </summary>
        public static int GetNbrCombisRestant(Jeu p_jeu)
        //-------------
        {
            // Counts rows with no 1 in any module column, reaching the same value as
            // CalculCombiRestant(p_jeu) by counting up instead of down; the array overload of
            // GetCombisRestant sizes its result with it.
            int valeur = 0;
            int nbrcombi = 0;
            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        valeur = 0;
                        for (int c = 4; c <= (3 + getTotalModuleEliminatoire); c++)
                        {
                            if (lacombit[i, c] == 1)
                            {
                                valeur++;
                                break;
                            }
                        }
                        if (valeur == 0)
                            nbrcombi++;
                    }
                    break;
                case Jeu.QUARTE:
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        valeur = 0;
                        for (int c = 5; c <= (4 + getTotalModuleEliminatoire); c++)
                        {
                            if (lacombiq[i, c] == 1)
                            {
                                valeur++;
                                break;
                            }
                        }
                        if (valeur == 0)
                            nbrcombi++;
                    }
                    break;
                case Jeu.QUINTE:
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        valeur = 0;
                        for (int c = 6; c <= (5 + getTotalModuleEliminatoire); c++)
                        {
                            if (lacombik[i, c] == 1)
                            {
                                valeur++;
                                break;
                            }
                        }
                        if (valeur == 0)
                            nbrcombi++;
                    }
                    break;
            }
            return nbrcombi;
        }
        //-------------
        /// <summary>
        /// Calcul et renvoi les combis restant a calculer
        /// </summary>
        public static List<string> GetCombisRestant(Jeu p_jeu)
        //-------------
        {
            // Walks the rows in matrix order and keeps those with no module mark, so the list
            // follows the lexicographic order of CreerCombinaison; an empty list means every row
            // was marked or the matrix for p_jeu has no rows.
            int valeur = 0;
            List<string> tmpListe = new List<string>();
            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        valeur = 0;
                        for (int c = 4; c <= 3 + getTotalModuleEliminatoire; c++)
                        {
                            if (lacombit[i, c] == 1)
                            {
                                valeur++;
                                break;
                            }
                        }
                        // Each kept set becomes its numbers separated by two spaces with four
                        // trailing spaces, for example (1,2,4) gives 1␣␣2␣␣4 followed by four
                        // spaces.
                        if (valeur == 0)
                            tmpListe.Add(lacombit[i, 1].ToString() + "  " + lacombit[i, 2].ToString() + "  " + lacombit[i, 3].ToString() + "    ");
                    }
                    break;
                case Jeu.QUARTE:
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        valeur = 0;
                        for (int c = 5; c <= 4 + getTotalModuleEliminatoire; c++)
                        {
                            if (lacombiq[i, c] == 1)
                            {
                                valeur++;
                                break;
                            }
                        }
                        if (valeur == 0)
                            tmpListe.Add(lacombiq[i, 1].ToString() + "  " + lacombiq[i, 2].ToString() + "  " + lacombiq[i, 3].ToString() + "  " + lacombiq[i, 4].ToString() + "    ");
                    }
                    break;
                case Jeu.QUINTE:
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        valeur = 0;
                        for (int c = 6; c <= 5 + getTotalModuleEliminatoire; c++)
                        {
                            if (lacombik[i, c] == 1)
                            {
                                valeur++;
                                break;
                            }
                        }
                        if (valeur == 0)
                            tmpListe.Add(lacombik[i, 1].ToString() + "  " + lacombik[i, 2].ToString() + "  " + lacombik[i, 3].ToString() + "  " + lacombik[i, 4].ToString() + "  " + lacombik[i, 5].ToString() + "    ");
                    }
                    break;
            }
            return tmpListe;
        }
        //-------------
        /// <summary>
        /// Calcul et renvoi les combis restant à calculer
        /// </summary>
        public static byte[,] GetCombisRestant(Jeu p_jeu, bool p_bidon)
        //-------------
        {
            // The result has one 0-based row per remaining set, in matrix order, while the columns
            // keep the 1-based layout of the source, so a tiercé result is [n, 4] with column 0
            // always 0. All three arrays are allocated with the count of p_jeu and only the one
            // for p_jeu is filled; any other game gets the quinté-shaped array with zero rows.
            int valeur = 0;
            int nbrcombi = GetNbrCombisRestant(p_jeu);
            byte[,] Combitierces = new Byte[nbrcombi, 4];
            byte[,] Combiquartes = new Byte[nbrcombi, 5];
            byte[,] Combiquintes = new Byte[nbrcombi, 6];
            // g is the next free output row; it advances only on kept rows and ends equal to
            // nbrcombi, which keeps every write inside the array.
            int g = 0;
            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        valeur = 0;
                        for (int c = 4; c <= 3 + getTotalModuleEliminatoire; c++)
                        {
                            if (lacombit[i, c] == 1)
                            {
                                valeur++;
                                break;
                            }
                        }
                        if (valeur == 0)
                        {
                            Combitierces[g, 1] = lacombit[i, 1];
                            Combitierces[g, 2] = lacombit[i, 2];
                            Combitierces[g, 3] = lacombit[i, 3];
                            g++;
                        }
                    }
                    break;
                case Jeu.QUARTE:
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        valeur = 0;
                        for (int c = 5; c <= 4 + getTotalModuleEliminatoire; c++)
                        {
                            if (lacombiq[i, c] == 1)
                            {
                                valeur++;
                                break;
                            }
                        }
                        if (valeur == 0)
                        {
                            Combiquartes[g, 1] = lacombiq[i, 1];
                            Combiquartes[g, 2] = lacombiq[i, 2];
                            Combiquartes[g, 3] = lacombiq[i, 3];
                            Combiquartes[g, 4] = lacombiq[i, 4];
                            g++;
                        }
                    }
                    break;
                case Jeu.QUINTE:
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        valeur = 0;
                        for (int c = 6; c <= 5 + getTotalModuleEliminatoire; c++)
                        {
                            if (lacombik[i, c] == 1)
                            {
                                valeur++;
                                break;
                            }
                        }
                        if (valeur == 0)
                        {
                            Combiquintes[g, 1] = lacombik[i, 1];
                            Combiquintes[g, 2] = lacombik[i, 2];
                            Combiquintes[g, 3] = lacombik[i, 3];
                            Combiquintes[g, 4] = lacombik[i, 4];
                            Combiquintes[g, 5] = lacombik[i, 5];
                            g++;
                        }
                    }
                    break;
            }
            if (p_jeu == Jeu.TIERCE)
                return Combitierces;
            if (p_jeu == Jeu.QUARTE)
                return Combiquartes;
            return Combiquintes;
        }

        //-------------
        /// <summary>
        /// Calcul et renvoi les combis restant à calculer par rapport a une autre photo
        /// </summary>
        public static byte[,] GetPhotoCombisRestant(Jeu p_jeu, int p_maxCombi)
        //-------------
        {
            // Captures the remaining sets of a matrix built earlier, reading only its first
            // p_maxCombi rows, with the same 0-based rows and 1-based columns as GetCombisRestant.
            // Only the tiercé and quarté branches allocate; for the quinté or any other game the
            // result is null.
            int valeur = 0;
            int g = 0;
            byte[,] Tabreturn = null;
            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    // Sized by CalculCombiRestant over the same rows with the same test, so the
                    // number of kept rows equals the allocated row count.
                    Tabreturn = new Byte[CalculCombiRestant(p_jeu, p_maxCombi), 4];
                    for (int i = 1; i <= p_maxCombi; i++)
                    {
                        valeur = 0;
                        for (int c = 4; c <= 3 + getTotalModuleEliminatoire; c++)
                        {
                            if (lacombit[i, c] == 1)
                            {
                                valeur++;
                                break;
                            }
                        }
                        if (valeur == 0)
                        {
                            Tabreturn[g, 1] = lacombit[i, 1];
                            Tabreturn[g, 2] = lacombit[i, 2];
                            Tabreturn[g, 3] = lacombit[i, 3];
                            g++;
                        }
                    }
                    break;
                case Jeu.QUARTE:
                    Tabreturn = new Byte[CalculCombiRestant(p_jeu, p_maxCombi), 5];
                    for (int i = 1; i <= p_maxCombi; i++)
                    {
                        valeur = 0;
                        for (int c = 5; c <= 4 + getTotalModuleEliminatoire; c++)
                        {
                            if (lacombiq[i, c] == 1)
                            {
                                valeur++;
                                break;
                            }
                        }
                        if (valeur == 0)
                        {
                            Tabreturn[g, 1] = lacombiq[i, 1];
                            Tabreturn[g, 2] = lacombiq[i, 2];
                            Tabreturn[g, 3] = lacombiq[i, 3];
                            Tabreturn[g, 4] = lacombiq[i, 4];
                            g++;
                        }
                    }
                    break;
                case Jeu.QUINTE:
                    break;
            }
            return Tabreturn;
        }
        //-------------
        /// <summary>
        /// Calcul et renvoi la somme des chevaux restant
        /// </summary>
        public static int[] GetSumNumRestant(Jeu p_jeu)
        //-------------
        {
            // Entry k−1 of the result is the number of remaining sets that contain runner k, for k
            // from 1 to 20; higher runners are not counted. Example: a tiercé on 5 runners with
            // nothing marked gives 6 in entries 0 to 4, since each runner appears in C(4,2) = 6
            // sets, and 0 elsewhere.
            int[] total = new int[20];
            int restant = 0;
            int un = 0, deux = 0, trois = 0, quatre = 0, cinq = 0, six = 0, sept = 0, huit = 0, neuf = 0, dix = 0;
            int onze = 0, douze = 0, treize = 0, quatorze = 0, quinze = 0, seize = 0, dixsept = 0, dixhuit = 0, dixneuf = 0, vingt = 0;
            for (int q = 0; q < 19; q++)
                total[q] = 0;
            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        restant = 0;
                        // A row is remaining only when none of its module columns holds 1, the
                        // same test the counting methods use.
                        for (int c = 4; c <= (3 + getTotalModuleEliminatoire); c++)
                            if (lacombit[i, c] == 1)
                            {
                                restant++;
                                break;
                            }
                        if (restant == 0)
                        {
                            // Each test counts a row at most once per runner even though it checks
                            // every position; since a row holds distinct runners this equals the
                            // number of sets containing that runner.
                            if (lacombit[i, 1] == 1 || lacombit[i, 2] == 1 || lacombit[i, 3] == 1) un++;
                            if (lacombit[i, 1] == 2 || lacombit[i, 2] == 2 || lacombit[i, 3] == 2) deux++;
                            if (lacombit[i, 1] == 3 || lacombit[i, 2] == 3 || lacombit[i, 3] == 3) trois++;
                            if (lacombit[i, 1] == 4 || lacombit[i, 2] == 4 || lacombit[i, 3] == 4) quatre++;
                            if (lacombit[i, 1] == 5 || lacombit[i, 2] == 5 || lacombit[i, 3] == 5) cinq++;
                            if (lacombit[i, 1] == 6 || lacombit[i, 2] == 6 || lacombit[i, 3] == 6) six++;
                            if (lacombit[i, 1] == 7 || lacombit[i, 2] == 7 || lacombit[i, 3] == 7) sept++;
                            if (lacombit[i, 1] == 8 || lacombit[i, 2] == 8 || lacombit[i, 3] == 8) huit++;
                            if (lacombit[i, 1] == 9 || lacombit[i, 2] == 9 || lacombit[i, 3] == 9) neuf++;
                            if (lacombit[i, 1] == 10 || lacombit[i, 2] == 10 || lacombit[i, 3] == 10) dix++;
                            if (lacombit[i, 1] == 11 || lacombit[i, 2] == 11 || lacombit[i, 3] == 11) onze++;
                            if (lacombit[i, 1] == 12 || lacombit[i, 2] == 12 || lacombit[i, 3] == 12) douze++;
                            if (lacombit[i, 1] == 13 || lacombit[i, 2] == 13 || lacombit[i, 3] == 13) treize++;
                            if (lacombit[i, 1] == 14 || lacombit[i, 2] == 14 || lacombit[i, 3] == 14) quatorze++;
                            if (lacombit[i, 1] == 15 || lacombit[i, 2] == 15 || lacombit[i, 3] == 15) quinze++;
                            if (lacombit[i, 1] == 16 || lacombit[i, 2] == 16 || lacombit[i, 3] == 16) seize++;
                            if (lacombit[i, 1] == 17 || lacombit[i, 2] == 17 || lacombit[i, 3] == 17) dixsept++;
                            if (lacombit[i, 1] == 18 || lacombit[i, 2] == 18 || lacombit[i, 3] == 18) dixhuit++;
                            if (lacombit[i, 1] == 19 || lacombit[i, 2] == 19 || lacombit[i, 3] == 19) dixneuf++;
                            if (lacombit[i, 1] == 20 || lacombit[i, 2] == 20 || lacombit[i, 3] == 20) vingt++;
                        }
                    }
                    break;
                case Jeu.QUARTE:
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        restant = 0;
                        for (int c = 5; c <= (4 + getTotalModuleEliminatoire); c++)
                            if (lacombiq[i, c] == 1)
                            {
                                restant++;
                                break;
                            }
                        if (restant == 0)
                        {
                            if (lacombiq[i, 1] == 1 || lacombiq[i, 2] == 1 || lacombiq[i, 3] == 1 || lacombiq[i, 4] == 1) un++;
                            if (lacombiq[i, 1] == 2 || lacombiq[i, 2] == 2 || lacombiq[i, 3] == 2 || lacombiq[i, 4] == 2) deux++;
                            if (lacombiq[i, 1] == 3 || lacombiq[i, 2] == 3 || lacombiq[i, 3] == 3 || lacombiq[i, 4] == 3) trois++;
                            if (lacombiq[i, 1] == 4 || lacombiq[i, 2] == 4 || lacombiq[i, 3] == 4 || lacombiq[i, 4] == 4) quatre++;
                            if (lacombiq[i, 1] == 5 || lacombiq[i, 2] == 5 || lacombiq[i, 3] == 5 || lacombiq[i, 4] == 5) cinq++;
                            if (lacombiq[i, 1] == 6 || lacombiq[i, 2] == 6 || lacombiq[i, 3] == 6 || lacombiq[i, 4] == 6) six++;
                            if (lacombiq[i, 1] == 7 || lacombiq[i, 2] == 7 || lacombiq[i, 3] == 7 || lacombiq[i, 4] == 7) sept++;
                            if (lacombiq[i, 1] == 8 || lacombiq[i, 2] == 8 || lacombiq[i, 3] == 8 || lacombiq[i, 4] == 8) huit++;
                            if (lacombiq[i, 1] == 9 || lacombiq[i, 2] == 9 || lacombiq[i, 3] == 9 || lacombiq[i, 4] == 9) neuf++;
                            if (lacombiq[i, 1] == 10 || lacombiq[i, 2] == 10 || lacombiq[i, 3] == 10 || lacombiq[i, 4] == 10) dix++;
                            if (lacombiq[i, 1] == 11 || lacombiq[i, 2] == 11 || lacombiq[i, 3] == 11 || lacombiq[i, 4] == 11) onze++;
                            if (lacombiq[i, 1] == 12 || lacombiq[i, 2] == 12 || lacombiq[i, 3] == 12 || lacombiq[i, 4] == 12) douze++;
                            if (lacombiq[i, 1] == 13 || lacombiq[i, 2] == 13 || lacombiq[i, 3] == 13 || lacombiq[i, 4] == 13) treize++;
                            if (lacombiq[i, 1] == 14 || lacombiq[i, 2] == 14 || lacombiq[i, 3] == 14 || lacombiq[i, 4] == 14) quatorze++;
                            if (lacombiq[i, 1] == 15 || lacombiq[i, 2] == 15 || lacombiq[i, 3] == 15 || lacombiq[i, 4] == 15) quinze++;
                            if (lacombiq[i, 1] == 16 || lacombiq[i, 2] == 16 || lacombiq[i, 3] == 16 || lacombiq[i, 4] == 16) seize++;
                            if (lacombiq[i, 1] == 17 || lacombiq[i, 2] == 17 || lacombiq[i, 3] == 17 || lacombiq[i, 4] == 17) dixsept++;
                            if (lacombiq[i, 1] == 18 || lacombiq[i, 2] == 18 || lacombiq[i, 3] == 18 || lacombiq[i, 4] == 18) dixhuit++;
                            if (lacombiq[i, 1] == 19 || lacombiq[i, 2] == 19 || lacombiq[i, 3] == 19 || lacombiq[i, 4] == 19) dixneuf++;
                            if (lacombiq[i, 1] == 20 || lacombiq[i, 2] == 20 || lacombiq[i, 3] == 20 || lacombiq[i, 4] == 20) vingt++;
                        }
                    }
                    break;
                case Jeu.QUINTE:
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        restant = 0;
                        for (int c = 6; c <= (5 + getTotalModuleEliminatoire); c++)
                            if (lacombik[i, c] == 1)
                            {
                                restant++;
                                break;
                            }
                        if (restant == 0)
                        {
                            if (lacombik[i, 1] == 1 || lacombik[i, 2] == 1 || lacombik[i, 3] == 1 || lacombik[i, 4] == 1 || lacombik[i, 5] == 1) un++;
                            if (lacombik[i, 1] == 2 || lacombik[i, 2] == 2 || lacombik[i, 3] == 2 || lacombik[i, 4] == 2 || lacombik[i, 5] == 2) deux++;
                            if (lacombik[i, 1] == 3 || lacombik[i, 2] == 3 || lacombik[i, 3] == 3 || lacombik[i, 4] == 3 || lacombik[i, 5] == 3) trois++;
                            if (lacombik[i, 1] == 4 || lacombik[i, 2] == 4 || lacombik[i, 3] == 4 || lacombik[i, 4] == 4 || lacombik[i, 5] == 4) quatre++;
                            if (lacombik[i, 1] == 5 || lacombik[i, 2] == 5 || lacombik[i, 3] == 5 || lacombik[i, 4] == 5 || lacombik[i, 5] == 5) cinq++;
                            if (lacombik[i, 1] == 6 || lacombik[i, 2] == 6 || lacombik[i, 3] == 6 || lacombik[i, 4] == 6 || lacombik[i, 5] == 6) six++;
                            if (lacombik[i, 1] == 7 || lacombik[i, 2] == 7 || lacombik[i, 3] == 7 || lacombik[i, 4] == 7 || lacombik[i, 5] == 7) sept++;
                            if (lacombik[i, 1] == 8 || lacombik[i, 2] == 8 || lacombik[i, 3] == 8 || lacombik[i, 4] == 8 || lacombik[i, 5] == 8) huit++;
                            if (lacombik[i, 1] == 9 || lacombik[i, 2] == 9 || lacombik[i, 3] == 9 || lacombik[i, 4] == 9 || lacombik[i, 5] == 9) neuf++;
                            if (lacombik[i, 1] == 10 || lacombik[i, 2] == 10 || lacombik[i, 3] == 10 || lacombik[i, 4] == 10 || lacombik[i, 5] == 10) dix++;
                            if (lacombik[i, 1] == 11 || lacombik[i, 2] == 11 || lacombik[i, 3] == 11 || lacombik[i, 4] == 11 || lacombik[i, 5] == 11) onze++;
                            if (lacombik[i, 1] == 12 || lacombik[i, 2] == 12 || lacombik[i, 3] == 12 || lacombik[i, 4] == 12 || lacombik[i, 5] == 12) douze++;
                            if (lacombik[i, 1] == 13 || lacombik[i, 2] == 13 || lacombik[i, 3] == 13 || lacombik[i, 4] == 13 || lacombik[i, 5] == 13) treize++;
                            if (lacombik[i, 1] == 14 || lacombik[i, 2] == 14 || lacombik[i, 3] == 14 || lacombik[i, 4] == 14 || lacombik[i, 5] == 14) quatorze++;
                            if (lacombik[i, 1] == 15 || lacombik[i, 2] == 15 || lacombik[i, 3] == 15 || lacombik[i, 4] == 15 || lacombik[i, 5] == 15) quinze++;
                            if (lacombik[i, 1] == 16 || lacombik[i, 2] == 16 || lacombik[i, 3] == 16 || lacombik[i, 4] == 16 || lacombik[i, 5] == 16) seize++;
                            if (lacombik[i, 1] == 17 || lacombik[i, 2] == 17 || lacombik[i, 3] == 17 || lacombik[i, 4] == 17 || lacombik[i, 5] == 17) dixsept++;
                            if (lacombik[i, 1] == 18 || lacombik[i, 2] == 18 || lacombik[i, 3] == 18 || lacombik[i, 4] == 18 || lacombik[i, 5] == 18) dixhuit++;
                            if (lacombik[i, 1] == 19 || lacombik[i, 2] == 19 || lacombik[i, 3] == 19 || lacombik[i, 4] == 19 || lacombik[i, 5] == 19) dixneuf++;
                            if (lacombik[i, 1] == 20 || lacombik[i, 2] == 20 || lacombik[i, 3] == 20 || lacombik[i, 4] == 20 || lacombik[i, 5] == 20) vingt++;
                        }
                    }
                    break;
            }
            // Copies the twenty counters out with runner 1 at index 0, so the array index is the
            // runner number minus one.
            total[0] = un;
            total[1] = deux;
            total[2] = trois;
            total[3] = quatre;
            total[4] = cinq;
            total[5] = six;
            total[6] = sept;
            total[7] = huit;
            total[8] = neuf;
            total[9] = dix;
            total[10] = onze;
            total[11] = douze;
            total[12] = treize;
            total[13] = quatorze;
            total[14] = quinze;
            total[15] = seize;
            total[16] = dixsept;
            total[17] = dixhuit;
            total[18] = dixneuf;
            total[19] = vingt;
            return total;
        }
        #endregion /CALCUL COMBIS

        #region MODULES

        #region PANIER
        //----------
        /// <summary>
        /// Calcul du nombre de combi par panier
        /// </summary>
        public static int GetNbrCombiInOnePanier(Jeu p_jeu, string p_myPanier)
        //----------
        {
            // Counts how many sets, over all rows and ignoring elimination marks, fall in the
            // basket named p_myPanier. A set's basket comes from the sum of its runners' values in
            // the table from CourseManager.getLoiPoissonIndice, indexed by runner number minus
            // one, so that table has to cover the highest runner.
            double res = 0;
            int nbrCombiPan = 0;
            // The table is fetched once per call; a set's basket depends only on it and the set's
            // runners.
            double[] TabLoiPois = CourseManager.getLoiPoissonIndice(Race.Par);
            string tmppanier;
            res = 0;
            string tmpstr = "";
            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    for (int g = 1; g <= m_maxCombi; g++)
                    {
                        for (int d = 1; d <= 3; d++)
                            res += System.Convert.ToDouble(TabLoiPois[lacombit[g, d] - 1]);
                        // The expression reduces to floor((300 − sum) / 10): a sum of 123.4 gives
                        // 176.6 / 10 = 17.66, so the label is P17, which TransformPXX keeps.
                        // Larger sums give smaller basket numbers.
                        tmpstr = "P" + System.Math.Floor(System.Convert.ToDouble((100 - res + 200) / 10 * 10 / 10)).ToString();
                        tmppanier = TransformPXX(tmpstr);
                        if (p_myPanier == tmppanier)
                            nbrCombiPan++;
                        // res accumulates across the inner loop, so it is reset here; without it
                        // each row's sum would include the previous rows.
                        res = 0;
                    }
                    break;
                case Jeu.QUARTE:
                    for (int g = 1; g <= m_maxCombi; g++)
                    {
                        for (int d = 1; d <= 4; d++)
                            res += System.Convert.ToDouble(TabLoiPois[lacombiq[g, d] - 1]);
                        tmpstr = "P" + System.Math.Floor(System.Convert.ToDouble((100 - res + 200) / 10 * 10 / 10)).ToString();
                        tmppanier = TransformPXX(tmpstr);
                        if (p_myPanier == tmppanier)
                            nbrCombiPan++;
                        res = 0;
                    }
                    break;
                case Jeu.QUINTE:
                    for (int g = 1; g <= m_maxCombi; g++)
                    {
                        for (int d = 1; d <= 5; d++)
                            res += System.Convert.ToDouble(TabLoiPois[lacombik[g, d] - 1]);
                        tmpstr = "P" + System.Math.Floor(System.Convert.ToDouble((100 - res + 200) / 10 * 10 / 10)).ToString();
                        tmppanier = TransformPXX(tmpstr);
                        if (p_myPanier == tmppanier)
                            nbrCombiPan++;
                        res = 0;
                    }
                    break;
            }
            // Count of all rows in the basket; GetNbrCombisRestant gives the rows still remaining
            // instead.
            return nbrCombiPan;
        }
        //----------
        /// <summary>
        /// Transforme le panier en PXX selon sa valeur
        /// </summary>
        public static string TransformPXX(string pan)
        //----------
        {
            // Collapses labels outside the kept range into PXX: any label with a minus sign, any
            // containing P0, P1 to P11, and P31. For example P-2 and P7 become PXX, while P12, P30
            // and P32 pass through unchanged. A null pan throws NullReferenceException on the
            // first Contains call.
            string retour = pan;
            if (pan.Contains("-") || pan.Contains("P0") || pan == "P1" || pan == "P2" || pan == "P3" || pan == "P4" || pan == "P5" || pan == "P6" || pan == "P7" || pan == "P8" || pan == "P9" || pan == "P10" || pan == "P11" || pan == "P31")
                retour = "PXX";

            return retour;
        }
        #endregion /PANIER

        #region SIMULATEUR
        //----------
        /// <summary>
        /// Retourne les differents couts de combi 
        /// </summary>
        public static int[] GetNbrCombiInSimul(Jeu p_jeu)
        //----------
        {
            // Sorts every row, marked or not, by the cost Simulator.calculCoutOneCombi returns for
            // its runners, with 0 passed for positions the game does not use. The bands do not
            // overlap and cover every finite cost, so each row lands in one counter and the five
            // entries add up to m_maxCombi.
            int quelcout = 0;
            int nbrcombi1 = 0, nbrcombi2 = 0, nbrcombi3 = 0, nbrcombi4 = 0;
            double ctotal = 0;

            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    for (int g = 1; g <= m_maxCombi; g++)
                    {
                        // Tiercé bands: up to 200, then above 200 to 300, above 300 to 400, above
                        // 400 to 500, and above 500 in the last counter.
                        ctotal = Simulator.calculCoutOneCombi(p_jeu, lacombit[g, 1], lacombit[g, 2], lacombit[g, 3], 0, 0);
                        if (ctotal <= 200)
                            nbrcombi1++;
                        if (ctotal > 200 && ctotal <= 300)
                            nbrcombi2++;
                        if (ctotal > 300 && ctotal <= 400)
                            nbrcombi3++;
                        if (ctotal > 400 && ctotal <= 500)
                            nbrcombi4++;
                        if (ctotal > 500)
                            quelcout++;
                    }
                    break;
                case Jeu.QUARTE:
                    for (int g = 1; g <= m_maxCombi; g++)
                    {
                        // Quarté bands start higher: up to 300, then 300–400, 400–500, 500–600 and
                        // above 600, each lower bound exclusive.
                        ctotal = Simulator.calculCoutOneCombi(p_jeu, lacombiq[g, 1], lacombiq[g, 2], lacombiq[g, 3], lacombiq[g, 4], 0);
                        if (ctotal <= 300)
                            nbrcombi1++;
                        if (ctotal > 300 && ctotal <= 400)
                            nbrcombi2++;
                        if (ctotal > 400 && ctotal <= 500)
                            nbrcombi3++;
                        if (ctotal > 500 && ctotal <= 600)
                            nbrcombi4++;
                        if (ctotal > 600)
                            quelcout++;
                    }
                    break;
                case Jeu.QUINTE:
                    for (int g = 1; g <= m_maxCombi; g++)
                    {
                        // Quinté bands: up to 300, 300–400, then a wider 400–600 band, 600–700 and
                        // above 700, each lower bound exclusive; EliminateurSimul uses the same
                        // limits.
                        ctotal = Simulator.calculCoutOneCombi(p_jeu, lacombik[g, 1], lacombik[g, 2], lacombik[g, 3], lacombik[g, 4], lacombik[g, 5]);
                        if (ctotal <= 300)
                            nbrcombi1++;
                        if (ctotal > 300 && ctotal <= 400)
                            nbrcombi2++;
                        if (ctotal > 400 && ctotal <= 600)
                            nbrcombi3++;
                        if (ctotal > 600 && ctotal <= 700)
                            nbrcombi4++;
                        if (ctotal > 700)
                            quelcout++;
                    }
                    break;
            }
            // The four band counts from cheapest up, then the count above the last band; index i
            // names the same rows as choice i of p_tabChoixSim in EliminateurSimul.
            return new int[]{nbrcombi1,nbrcombi2,nbrcombi3,nbrcombi4,quelcout};
        }
        #endregion /SIMULATEUR

        #region ELIMINATEUR PANIER
        //----------
        /// <summary>
        /// Eliminateur de combinaisons qui supprime les combis qui ne correspondent pas au panier
        /// </summary>
        public static void EliminateurPanier(Jeu p_jeu)
        //----------
        {
            // Reads the selected baskets of the game in CourseManager.Pari, not of p_jeu, and
            // marks the PANIER column of every p_jeu row whose basket is not among them; when both
            // name the same game the selection and the matrix agree.
            double tot;
            int[] TabIndis = new int[20];
            for (int p = 0; p <= 19; p++)
                TabIndis[p] = 0;
            for (int i = 0; i <= 19; i++)
            {
                if (Combinaison.GetTabMargi(CourseManager.Pari)[i] != "AAA")
                { TabIndis[i] = 0; }
                else
                    switch (i)
                    {
                        case 1: TabIndis[i] = 120; break;
                        case 2: TabIndis[i] = 130; break;
                        case 3: TabIndis[i] = 140; break;
                        case 4: TabIndis[i] = 150; break;
                        case 5: TabIndis[i] = 160; break;
                        case 6: TabIndis[i] = 170; break;
                        case 7: TabIndis[i] = 180; break;
                        case 8: TabIndis[i] = 190; break;
                        case 9: TabIndis[i] = 200; break;
                        case 10: TabIndis[i] = 210; break;
                        case 11: TabIndis[i] = 220; break;
                        case 12: TabIndis[i] = 230; break;
                        case 13: TabIndis[i] = 240; break;
                        case 14: TabIndis[i] = 250; break;
                        case 15: TabIndis[i] = 260; break;
                        case 16: TabIndis[i] = 270; break;
                        case 17: TabIndis[i] = 280; break;
                        case 18: TabIndis[i] = 290; break;
                        case 19: TabIndis[i] = 300; break;
                        case 0: TabIndis[i] = 700; break;
                        default: break;
                    }
            }
            tot = 0;
            for (int q = 0; q <= 19; q++)
            {
                if (Combinaison.GetTabMargi(CourseManager.Pari)[q] != "AAA")
                    tot++;
            }
            // With no basket selected the method returns before touching the matrix, so nothing is
            // marked rather than everything.
            if (tot == 0)
                return;
            double res = 0;
            double[] TabLoiPois = null;
            // Same values table as GetNbrCombiInOnePanier, so both compute the same label for a
            // given set.
            TabLoiPois = CourseManager.getLoiPoissonIndice(Race.Par);
            List<string> TabPaniers = new List<string>();
            // TabPaniers collects the selected labels; a label selected twice changes nothing
            // because only membership is tested.
            for (int j = 0; j <= 19; j++)
                if (Combinaison.GetTabMargi(CourseManager.Pari)[j] != "AAA")
                    TabPaniers.Add(Combinaison.GetTabMargi(CourseManager.Pari)[j]);
            res = 0;
            string tmppanier = "";
            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    for (int g = 1; g <= m_maxCombi; g++)
                    {
                        for (int d = 1; d <= 3; d++)
                            res += System.Convert.ToDouble(TabLoiPois[lacombit[g, d] - 1]);

                        // Same label rule as GetNbrCombiInOnePanier, so with a single basket
                        // selected its count there equals the rows this pass leaves unmarked in
                        // the PANIER column.
                        tmppanier = "P" + System.Math.Floor(System.Convert.ToDouble((100 - res + 200) / 10 * 10 / 10)).ToString();
                        tmppanier = Combinaison.TransformPXX(tmppanier);

                        // Marks are only set to 1 here, never cleared, so a row rejected by an
                        // earlier selection stays rejected until the column is reset with
                        // AnnuleElimination.
                        if (!TabPaniers.Contains(tmppanier))
                            lacombit[g, (int)Combinaison.DicoRangTierce[m_modPanier]] = 1;

                        res = 0;
                    }
                    break;
                case Jeu.QUARTE:
                    for (int g = 1; g <= m_maxCombi; g++)
                    {
                        for (int d = 1; d <= 4; d++)
                            res += System.Convert.ToDouble(TabLoiPois[lacombiq[g, d] - 1]);
                        tmppanier = "P" + System.Math.Floor(System.Convert.ToDouble((100 - res + 200) / 10 * 10 / 10)).ToString();
                        tmppanier = Combinaison.TransformPXX(tmppanier);
                        if (!TabPaniers.Contains(tmppanier))
                            lacombiq[g, (int)Combinaison.DicoRangQuarte[m_modPanier]] = 1;

                        res = 0;
                    }
                    break;
                case Jeu.QUINTE:
                    for (int g = 1; g <= m_maxCombi; g++)
                    {
                        for (int d = 1; d <= 5; d++)
                            res += System.Convert.ToDouble(TabLoiPois[lacombik[g, d] - 1]);
                        tmppanier = "P" + System.Math.Floor(System.Convert.ToDouble((100 - res + 200) / 10 * 10 / 10)).ToString();
                        tmppanier = Combinaison.TransformPXX(tmppanier);
                        if (!TabPaniers.Contains(tmppanier))
                            lacombik[g, (int)Combinaison.DicoRangQuinte[m_modPanier]] = 1;

                        res = 0;
                    }
                    break;
            }
        }
        #endregion /ELIMINATEUR PANIER

        #region ELIMINATEUR PRONO
        //----------
        /// <summary>
        /// Elimine une combinaison car ne correspond pas aux marques du prono
        /// </summary>
        private static void ElimineLigne(int ligne, Jeu p_jeu)
        //----------
        {
            // Sets the PRONO mark of one row; for a game other than the three nothing is written.
            // EliminateurFavToc reaches this too through ElimineByVision, so its rejections share
            // this column.
            if (p_jeu == Jeu.TIERCE)
                lacombit[ligne, (int)Combinaison.DicoRangTierce[m_modProno]] = 1;
            if (p_jeu == Jeu.QUARTE)
                lacombiq[ligne, (int)Combinaison.DicoRangQuarte[m_modProno]] = 1;
            if (p_jeu == Jeu.QUINTE)
                lacombik[ligne, (int)Combinaison.DicoRangQuinte[m_modProno]] = 1;
        }


        //----------
        /// <summary>
        /// Eliminateur de lignes pour un prono
        /// </summary>
        public static void EliminateurPronostic(Jeu p_jeu, byte[] p_ligneTablo, byte p_paramProno)
        //----------
        {
            // p_ligneTablo describes one forecast line: slots 0 to 7 hold runner numbers, slot 8
            // the kind of rule, slots 9 and 10 its bounds, and slot 11 has to be 1 for the line to
            // act, so it needs at least 12 entries. Empty slots holding 0 never match, since
            // runners start at 1, but a runner listed twice is counted twice.
            byte cpt = 0;
            byte taille = 8;
            switch (p_jeu)
            {
                #region TIERCE
                case Jeu.TIERCE:
                    cpt = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        for (int j = 1; j <= 3; j++)
                            for (int Y = 0; Y < taille; Y++)
                                if (lacombit[i, j] == p_ligneTablo[Y])
                                    cpt++;

                        // p_paramProno 99 selects the negotiation test and any other value the
                        // vision tests; each test also checks slot 8 itself, so a mismatched pair
                        // marks nothing.
                        if (p_paramProno != 99)
                            ElimineByVision(i, cpt, p_ligneTablo, Jeu.TIERCE);
                        else
                            ElimineByNeg(i, cpt, p_ligneTablo, Jeu.TIERCE);
                        // cpt is reset per row; at most 5 positions × 8 slots = 40 matches are
                        // possible, well inside a byte.
                        cpt = 0;
                    }
                    break;
                #endregion

                #region QUARTE
                case Jeu.QUARTE:
                    cpt = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        for (int j = 1; j <= 4; j++)
                            for (int Y = 0; Y < taille; Y++)
                                if (lacombiq[i, j] == p_ligneTablo[Y])
                                    cpt++;

                        if (p_paramProno != 99)
                            ElimineByVision(i, cpt, p_ligneTablo, Jeu.QUARTE);
                        else
                            ElimineByNeg(i, cpt, p_ligneTablo, Jeu.QUARTE);
                        cpt = 0;
                    }
                    break;
                #endregion

                #region QUINTE
                case Jeu.QUINTE:
                    cpt = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        for (int j = 1; j <= 5; j++)
                            for (int Y = 0; Y < taille; Y++)
                                if (lacombik[i, j] == p_ligneTablo[Y])
                                    cpt++;

                        if (p_paramProno != 99)
                            ElimineByVision(i, cpt, p_ligneTablo, Jeu.QUINTE);
                        else
                            ElimineByNeg(i, cpt, p_ligneTablo, Jeu.QUINTE);

                        cpt = 0;
                    }
                    break;
                #endregion
            }
        }

        //----------
        /// <summary>
        /// Pour un eliminateur de combi par prono pour les vision
        /// </summary>
        static private void ElimineByVision(int i, byte cpt, byte[] p_ligneTablo, Jeu p_jeu)
        //----------
        {
            #region Cochee
            // Applies the rule in slot 8 to the match count of row i, only when slot 11 is 1. Kind
            // 1 keeps rows with at least slot 9 matches: line runners 2, 5 and 7 with slot 9 = 3
            // mark the tiercé row (2,5,9), whose count is 2.
            if (p_ligneTablo[11] == 1 && p_ligneTablo[8] == 1)
                if (cpt < p_ligneTablo[9])
                    ElimineLigne(i, p_jeu);
            #endregion

            #region Non Cochee
            // Kind 2 keeps only rows with exactly slot 9 matches.
            if (p_ligneTablo[11] == 1 && p_ligneTablo[8] == 2)
                if (cpt != p_ligneTablo[9])
                    ElimineLigne(i, p_jeu);

            #endregion

            #region Plus de
            // Kind 3 keeps rows with at most slot 9 matches.
            if (p_ligneTablo[11] == 1 && p_ligneTablo[8] == 3)
                if (cpt > p_ligneTablo[9])
                    ElimineLigne(i, p_jeu);

            #endregion

            #region De a
            // Kind 4 keeps rows whose count lies between slot 9 and slot 10 inclusive; with 1 and
            // 2 there, counts 0 and 3 are marked.
            if (p_ligneTablo[11] == 1 && p_ligneTablo[8] == 4)
                if (cpt < p_ligneTablo[9] || cpt > p_ligneTablo[10])
                    ElimineLigne(i, p_jeu);

            #endregion

            #region Etranger
            // Kind 5 keeps only rows sharing no runner with the line; kinds other than 1 to 5 mark
            // nothing.
            if (p_ligneTablo[11] == 1 && p_ligneTablo[8] == 5)
                if (cpt != 0)
                    ElimineLigne(i, p_jeu);

            #endregion
        }


        //----------
        /// <summary>
        /// Pour un eliminateur de combi par prono pour les negociation
        /// </summary>
        static private void ElimineByNeg(int i, byte cpt, byte[] p_ligneTablo, Jeu p_jeu)
        //----------
        {
            #region Negociation
            if (p_ligneTablo[11] == 1 && p_ligneTablo[8] == 99)
            {
                switch (p_jeu)
                {
                    case Jeu.TIERCE:
                        if (cpt == 3)
                            ElimineLigne(i, p_jeu);
                        break;
                    case Jeu.QUARTE:
                        if (cpt == 4)
                            ElimineLigne(i, p_jeu);
                        break;
                    case Jeu.QUINTE:
                        if (cpt == 5)
                            ElimineLigne(i, p_jeu);
                        break;
                    // ElimineLigne has no branch for this game, so a count of 3 here writes
                    // nothing.
                    case Jeu.AUTRES:
                        if (cpt == 3)
                            ElimineLigne(i, p_jeu);
                        break;
                }
            }

            #endregion
        }
        #endregion /ELIMINATEUR PRONO

        #region ELIMINATEUR FAVTOC
        //----------
        /// <summary>
        /// Eliminateur de lignes pour un favtoc
        /// </summary>
        public static void EliminateurFavToc(Jeu p_jeu, byte[] p_ligneTablo)
        //----------
        {
            // Counts line matches per row exactly like EliminateurPronostic but always applies the
            // vision rules, so a line with slot 8 set to 99 marks nothing. Marks go to the PRONO
            // column through ElimineLigne, so resetting that column with AnnuleElimination removes
            // these as well.
            byte cpt = 0;
            byte taille = 8;
            switch (p_jeu)
            {
                #region TIERCE
                case Jeu.TIERCE:
                    cpt = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        for (int j = 1; j <= 3; j++)
                            for (int Y = 0; Y < taille; Y++)
                                if (lacombit[i, j] == p_ligneTablo[Y])
                                    cpt++;

                        ElimineByVision(i, cpt, p_ligneTablo, Jeu.TIERCE);
                        cpt = 0;
                    }
                    break;
                #endregion

                #region QUARTE
                case Jeu.QUARTE:
                    cpt = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        for (int j = 1; j <= 4; j++)
                            for (int Y = 0; Y < taille; Y++)
                                if (lacombiq[i, j] == p_ligneTablo[Y])
                                    cpt++;

                        ElimineByVision(i, cpt, p_ligneTablo, Jeu.QUARTE);
                        cpt = 0;
                    }
                    break;
                #endregion

                #region QUINTE
                case Jeu.QUINTE:
                    cpt = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        for (int j = 1; j <= 5; j++)
                            for (int Y = 0; Y < taille; Y++)
                                if (lacombik[i, j] == p_ligneTablo[Y])
                                    cpt++;

                        ElimineByVision(i, cpt, p_ligneTablo, Jeu.QUINTE);
                        cpt = 0;
                    }
                    break;
                #endregion
            }
        }
        #endregion /ELIMINATEUR FAVTOC

        #region ELIMINATEUR TRI15
        //----------
        /// <summary>
        /// Elimine la ligne apres le tri avec le tri15
        /// </summary>
        private static void ElimineLigneTri15(int ligne, Jeu p_jeu)
        //----------
        {
            // Final pass of the normal Tri15 mode: a row tagged 7 was found among the press sets
            // and is kept by resetting its cell to 0, every other row gets 1. A leftover 6 from a
            // negotiation pass also becomes 1.
            if (p_jeu == Jeu.TIERCE)
            {
                if (lacombit[ligne, (int)Combinaison.DicoRangTierce[m_modTri15]] == 7)
                    lacombit[ligne, (int)Combinaison.DicoRangTierce[m_modTri15]] = 0;
                else
                    lacombit[ligne, (int)Combinaison.DicoRangTierce[m_modTri15]] = 1;
            }
            if (p_jeu == Jeu.QUARTE)
            {
                if (lacombiq[ligne, (int)Combinaison.DicoRangQuarte[m_modTri15]] == 7)
                    lacombiq[ligne, (int)Combinaison.DicoRangQuarte[m_modTri15]] = 0;
                else
                    lacombiq[ligne, (int)Combinaison.DicoRangQuarte[m_modTri15]] = 1;
            }
            if (p_jeu == Jeu.QUINTE)
            {
                if (lacombik[ligne, (int)Combinaison.DicoRangQuinte[m_modTri15]] == 7)
                    lacombik[ligne, (int)Combinaison.DicoRangQuinte[m_modTri15]] = 0;
                else
                    lacombik[ligne, (int)Combinaison.DicoRangQuinte[m_modTri15]] = 1;
            }
        }
        //----------
        /// <summary>
        /// Elimine la ligne apres le tri avec le tri15 en mode negociation
        /// </summary>
        private static void ElimineLigneNegTri15(int ligne, Jeu p_jeu)
        //----------
        {
            // Final pass of the negotiation mode: only rows tagged 6 get 1 and the others keep
            // their value, so the sets found are the ones removed.
            if (p_jeu == Jeu.TIERCE)
                if (lacombit[ligne, (int)Combinaison.DicoRangTierce[m_modTri15]] == 6)
                    lacombit[ligne, (int)Combinaison.DicoRangTierce[m_modTri15]] = 1;

            if (p_jeu == Jeu.QUARTE)
                if (lacombiq[ligne, (int)Combinaison.DicoRangQuarte[m_modTri15]] == 6)
                    lacombiq[ligne, (int)Combinaison.DicoRangQuarte[m_modTri15]] = 1;

            if (p_jeu == Jeu.QUINTE)
                if (lacombik[ligne, (int)Combinaison.DicoRangQuinte[m_modTri15]] == 6)
                    lacombik[ligne, (int)Combinaison.DicoRangQuinte[m_modTri15]] = 1;
        }
        //----------
        /// <summary>
        /// Check de la combinaison quand valide apres le tri
        /// </summary>
        private static void CheckLigneTri15(int ligne, Jeu p_jeu)
        //----------
        {
            // Tags a row with 7, a value the counting methods do not treat as a mark, so the row
            // stays remaining until the final pass decides.
            if (p_jeu == Jeu.TIERCE)
            {
                lacombit[ligne, (int)Combinaison.DicoRangTierce[m_modTri15]] = 7;
            }
            if (p_jeu == Jeu.QUARTE)
            {
                lacombiq[ligne, (int)Combinaison.DicoRangQuarte[m_modTri15]] = 7;
            }
            if (p_jeu == Jeu.QUINTE)
            {
                lacombik[ligne, (int)Combinaison.DicoRangQuinte[m_modTri15]] = 7;
            }
        }
        //----------
        /// <summary>
        /// Check de la combinaison quand valide apres le tri en mode negociation
        /// </summary>
        private static void CheckNegLigneTri15(int ligne, Jeu p_jeu)
        //----------
        {
            // Tags a row with 6 for the negotiation mode; like 7, it does not count as a mark
            // until the final pass turns it into 1.
            if (p_jeu == Jeu.TIERCE)
            {
                lacombit[ligne, (int)Combinaison.DicoRangTierce[m_modTri15]] = 6;
            }
            if (p_jeu == Jeu.QUARTE)
            {
                lacombiq[ligne, (int)Combinaison.DicoRangQuarte[m_modTri15]] = 6;
            }
            if (p_jeu == Jeu.QUINTE)
            {
                lacombik[ligne, (int)Combinaison.DicoRangQuinte[m_modTri15]] = 6;
            }
        }

        //----------
        /// <summary>
        /// Eliminateur al pour le tri 15
        /// </summary>
        public static void EliminateurTri15(Jeu p_jeu, byte PressCondi, byte PressVision, byte PressVisionEntre)
        //----------
        {
            // Gets a list of sets from PronosPress, tags the matrix row holding each listed set,
            // then runs one pass over all rows. In normal mode only the tagged rows survive; in
            // negotiation mode, chosen when PressCondi is 4 or is 1 or 2 with PressVision 0, the
            // tagged rows are the ones eliminated.
            byte cptchevaux = 0;
            byte taille = 0;

            switch (p_jeu)
            {
                #region TIERCE
                case Jeu.TIERCE:
                    // Holds one press set at a time and is reused for every listed set.
                    byte[] TabCombiTrouvee = new byte[3];
                    // The press table is 0-based with runners in columns 0 to 2, unlike the
                    // 1-based matrix rows.
                    byte[,] TabAllCombi = PronosPress.CreerAllJeuT(PressCondi, PressVision, PressVisionEntre);
                    for (int i = 0; i < TabAllCombi.GetLength(0); i++)
                    {
                        cptchevaux = 0;
                        // A row whose first runner is 0 ends the list, so the press table can be
                        // larger than the number of sets it holds.
                        if (TabAllCombi[i, 0] == 0)
                            break;
                        TabCombiTrouvee[0] = TabAllCombi[i, 0];
                        TabCombiTrouvee[1] = TabAllCombi[i, 1];
                        TabCombiTrouvee[2] = TabAllCombi[i, 2];
                        cptchevaux = 0;
                        taille = 3;

                        // Looks for the matrix row holding all three listed runners; each row is a
                        // distinct set, so at most one matches and the search stops there. Order
                        // does not matter: a listed (5,2,9) finds row (2,5,9).
                        for (int j = 1; j <= m_maxCombi; j++)
                        {
                            for (int c = 1; c <= 3; c++)
                                for (int z = 0; z < taille; z++)
                                    if (lacombit[j, c] == TabCombiTrouvee[z])
                                        cptchevaux++;

                            // cptchevaux counts every runner equal to a listed one; with distinct
                            // runners on both sides, 3 means the two sets are equal.
                            if (cptchevaux == 3)
                            {
                                if ((PressCondi == 1 && PressVision == 0) || (PressCondi == 2 && PressVision == 0) || (PressCondi == 4))
                                    CheckNegLigneTri15(j, p_jeu);
                                else
                                    CheckLigneTri15(j, p_jeu);
                                break;
                            }
                            // Reset before the next row, since the count only means something per
                            // row.
                            cptchevaux = 0;
                        }
                    }
                    break;
                #endregion

                #region QUARTE
                case Jeu.QUARTE:
                    byte[] TabCombiTrouveeQ = new byte[4];
                    // Same matching for the quarté with sets of four from CreerAllJeuQ, read from
                    // columns 0 to 3.
                    byte[,] TabAllCombiQ = PronosPress.CreerAllJeuQ(PressCondi, PressVision, PressVisionEntre);
                    for (int i = 0; i < TabAllCombiQ.GetLength(0); i++)
                    {
                        cptchevaux = 0;
                        if (TabAllCombiQ[i, 0] == 0)
                            break;
                        TabCombiTrouveeQ[0] = TabAllCombiQ[i, 0];
                        TabCombiTrouveeQ[1] = TabAllCombiQ[i, 1];
                        TabCombiTrouveeQ[2] = TabAllCombiQ[i, 2];
                        TabCombiTrouveeQ[3] = TabAllCombiQ[i, 3];
                        cptchevaux = 0;
                        taille = 4;

                        for (int j = 1; j <= m_maxCombi; j++)
                        {
                            for (int c = 1; c <= 4; c++)
                                for (int z = 0; z < taille; z++)
                                    if (lacombiq[j, c] == TabCombiTrouveeQ[z])
                                        cptchevaux++;

                            if (cptchevaux == 4)
                            {
                                if ((PressCondi == 1 && PressVision == 0) || (PressCondi == 2 && PressVision == 0) || (PressCondi == 4))
                                    CheckNegLigneTri15(j, p_jeu);
                                else
                                    CheckLigneTri15(j, p_jeu);
                                break;
                            }
                            cptchevaux = 0;
                        }
                    }

                    break;
                #endregion

                #region QUINTE
                case Jeu.QUINTE:
                    byte[] TabCombiTrouveeK = new byte[5];
                    // Same matching for the quinté with sets of five from CreerAllJeuK.
                    byte[,] TabAllCombiK = PronosPress.CreerAllJeuK(PressCondi, PressVision, PressVisionEntre);
                    for (int i = 0; i < TabAllCombiK.GetLength(0); i++)
                    {
                        cptchevaux = 0;
                        if (TabAllCombiK[i, 0] == 0)
                            break;
                        TabCombiTrouveeK[0] = TabAllCombiK[i, 0];
                        TabCombiTrouveeK[1] = TabAllCombiK[i, 1];
                        TabCombiTrouveeK[2] = TabAllCombiK[i, 2];
                        TabCombiTrouveeK[3] = TabAllCombiK[i, 3];
                        TabCombiTrouveeK[4] = TabAllCombiK[i, 4];
                        cptchevaux = 0;
                        taille = 5;

                        for (int j = 1; j <= m_maxCombi; j++)
                        {
                            for (int c = 1; c <= 5; c++)
                                for (int z = 0; z < taille; z++)
                                    if (lacombik[j, c] == TabCombiTrouveeK[z])
                                        cptchevaux++;

                            if (cptchevaux == 5)
                            {
                                if ((PressCondi == 1 && PressVision == 0) || (PressCondi == 2 && PressVision == 0) || (PressCondi == 4))
                                    CheckNegLigneTri15(j, p_jeu);
                                else
                                    CheckLigneTri15(j, p_jeu);
                                break;
                            }
                            cptchevaux = 0;
                        }
                    }
                    break;
                #endregion
            }

            // The mode test repeats the one used while tagging, so tags and final pass refer to
            // the same mode. Normal mode example: press set (2,5,9) tags row (2,5,9) with 7, this
            // pass resets it to 0 and writes 1 in every other row.
            if ((PressCondi == 1 && PressVision == 0) || (PressCondi == 2 && PressVision == 0) || (PressCondi == 4))
            {
                for (int i = 1; i <= m_maxCombi; i++)
                    ElimineLigneNegTri15(i, p_jeu);
            }
            else
            {
                for (int i = 1; i <= m_maxCombi; i++)
                    ElimineLigneTri15(i, p_jeu);
            }
        }
        #endregion /ELIMINATEUR TRI15

        #region ELIMINATEUR TUYO
        //----------
        /// <summary>
        /// Eliminateur de combinaisons qui supprime les combis qui ne correspondent pas aux tuyaux
        /// </summary>
        public static void EliminateurTuyo(Jeu p_jeu, byte p_tuyo)
        //----------
        {
            // Marks the TUYO column of every row not containing runner p_tuyo; a p_tuyo of 0
            // counts as a match in every position, so nothing is marked. Marks accumulate, so one
            // call per tip leaves only rows holding all tips. Example: tip 4 on a 5-runner tiercé
            // marks (1,2,3), (1,2,5), (1,3,5) and (2,3,5).
            int cpt;
            #region TIERCE
            switch (p_jeu)
            {
                case Jeu.TIERCE:

                    cpt = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        for (int j = 1; j <= 3; j++)
                            if (lacombit[i, j] == p_tuyo || p_tuyo == 0)
                                cpt++;

                        if (cpt == 0)
                            lacombit[i, (int)Combinaison.DicoRangTierce[m_modTuyo]] = 1;
                        cpt = 0;
                    }
                    break;
                #endregion

                #region QUARTE
                case Jeu.QUARTE:
                    cpt = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        for (int j = 1; j <= 4; j++)
                            if (lacombiq[i, j] == p_tuyo || p_tuyo == 0)
                                cpt++;

                        if (cpt == 0)
                            lacombiq[i, (int)Combinaison.DicoRangQuarte[m_modTuyo]] = 1;
                        cpt = 0;
                    }
                    break;
                #endregion

                #region QUINTE
                case Jeu.QUINTE:
                    cpt = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        for (int j = 1; j <= 5; j++)
                            if (lacombik[i, j] == p_tuyo || p_tuyo == 0)
                                cpt++;

                        if (cpt == 0)
                            lacombik[i, (int)Combinaison.DicoRangQuinte[m_modTuyo]] = 1;
                        cpt = 0;
                    }
                    break;
                    #endregion
            }
        }
        #endregion /ELIMINATEUR TUYO

        #region ELIMINATEUR HS
        //----------
        /// <summary>
        /// Eliminateur de combinaisons qui supprime les combis qui ne correspondent pas au Hous Sortant
        /// </summary>
        public static void EliminateurHS(Jeu p_jeu, byte p_HS)
        //----------
        {
            // The reverse of the tip filter: rows that do contain runner p_HS get the HS mark. A
            // p_HS of 0 matches no runner and marks nothing, and repeated calls exclude each
            // runner given.
            int cpt;
            #region TIERCE
            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    cpt = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        for (int j = 1; j <= 3; j++)
                            if (lacombit[i, j] == p_HS)
                                cpt++;

                        if (cpt > 0)
                            lacombit[i, (int)Combinaison.DicoRangTierce[m_modHS]] = 1;
                        cpt = 0;
                    }
                    break;
                #endregion

                #region QUARTE
                case Jeu.QUARTE:
                    cpt = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        for (int j = 1; j <= 4; j++)
                            if (lacombiq[i, j] == p_HS)
                                cpt++;

                        if (cpt > 0)
                            lacombiq[i, (int)Combinaison.DicoRangQuarte[m_modHS]] = 1;
                        cpt = 0;
                    }
                    break;
                #endregion

                #region QUINTE
                case Jeu.QUINTE:
                    cpt = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        for (int j = 1; j <= 5; j++)
                            if (lacombik[i, j] == p_HS)
                                cpt++;

                        if (cpt > 0)
                            lacombik[i, (int)Combinaison.DicoRangQuinte[m_modHS]] = 1;
                        cpt = 0;
                    }
                    break;
                    #endregion
            }
        }
        #endregion /ELIMINATEUR HS

        #region ELIMINATEUR SERIE
        //----------
        /// <summary>
        /// Elimination de la combinaison car correspond aux parametres des series
        /// </summary>
        private static void ElimineCombiSerie(int p_combi, Jeu p_jeu)
        //----------
        {
            // Writes the SERIE mark for one row; other games are ignored.
            if (p_jeu == Jeu.TIERCE)
                lacombit[p_combi, (int)Combinaison.DicoRangTierce[m_modSerie]] = 1;
            if (p_jeu == Jeu.QUARTE)
                lacombiq[p_combi, (int)Combinaison.DicoRangQuarte[m_modSerie]] = 1;
            if (p_jeu == Jeu.QUINTE)
                lacombik[p_combi, (int)Combinaison.DicoRangQuinte[m_modSerie]] = 1;
        }

        //----------
        /// <summary>
        /// Eliminateur de combinaisons qui supprime les combis qui ne correspondent pas aux series
        /// </summary>
        public static void EliminateurSerie(Jeu p_jeu, bool p_isseri0, bool p_isseri2, bool p_isseri3, bool p_isseri4, bool p_isseri5)
        //----------
        {
            // For each row, val becomes the longest streak of consecutive adjacent pairs: 0 means
            // no two consecutive runners, 1 a pair, 2 three in a row. The flags are cumulative, so
            // a run of three also counts as a pair, and a row is marked when any selected option
            // matches. Example: quarté (3,4,5,9) gives val 2, marked when p_isseri2 or p_isseri3
            // is set.
            byte cpt = 0;
            bool bool0 = false, bool2 = false, bool3 = false, bool4 = false, bool5 = false;
            int a;
            byte val;
            byte[] elementz = new byte[5];
            #region TIERCE
            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    #region Loop
                    //************
                    cpt = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        elementz[0] = lacombit[i, 1];
                        elementz[1] = lacombit[i, 2];
                        elementz[2] = lacombit[i, 3];
                        cpt = 0;
                        a = 0;
                        val = 0;
                        // Compares neighbours only, which relies on CreerCombinaison storing each
                        // set in ascending order; cpt restarts at 0 on a gap, so val keeps the
                        // longest streak.
                        for (; a < (3 - 1); a++)
                        {
                            if ((elementz[a] + 1) == elementz[a + 1])
                            {
                                cpt = System.Convert.ToByte(cpt + 1);
                                if (cpt > val)
                                    val = cpt;
                            }
                            else
                                cpt = 0;
                        }
                        cpt = val;

                        if (cpt == 0)
                            bool0 = true;
                        if (cpt == 1)
                            bool2 = true;
                        if (cpt == 2)
                        {
                            bool3 = true;
                            bool2 = true;
                        }
                        // A tiercé row has at most two consecutive pairs, so p_isseri4 and
                        // p_isseri5 have no effect here; the quarté branch likewise never reads
                        // p_isseri5.
                        if ((p_isseri0 && bool0) || (p_isseri2 && bool2) || (p_isseri3 && bool3))
                            ElimineCombiSerie(i, p_jeu);
                        // Flags are cleared per row so one row's run does not carry into the next.
                        bool0 = false;
                        bool2 = false;
                        bool3 = false;

                    }
                    #endregion

                    break;
                #endregion

                #region QUARTE
                case Jeu.QUARTE:
                    cpt = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        elementz[0] = lacombiq[i, 1];
                        elementz[1] = lacombiq[i, 2];
                        elementz[2] = lacombiq[i, 3];
                        elementz[3] = lacombiq[i, 4];
                        cpt = 0;
                        a = 0;
                        val = 0;
                        for (; a < (4 - 1); a++)
                        {
                            if ((elementz[a] + 1) == elementz[a + 1])
                            {
                                cpt = System.Convert.ToByte(cpt + 1);
                                if (cpt > val)
                                    val = cpt;
                            }
                            else
                                cpt = 0;
                        }
                        cpt = val;

                        if (cpt == 0)
                            bool0 = true;
                        if (cpt == 1)
                            bool2 = true;
                        if (cpt == 2)
                        {
                            bool3 = true;
                            bool2 = true;
                        }
                        if (cpt == 3)
                        {
                            bool4 = true;
                            bool3 = true;
                            bool2 = true;
                        }


                        if ((p_isseri0 && bool0) || (p_isseri2 && bool2) || (p_isseri3 && bool3) || (p_isseri4 && bool4))
                            ElimineCombiSerie(i, p_jeu);

                        bool0 = false;
                        bool2 = false;
                        bool3 = false;
                        bool4 = false;

                    }

                    break;
                #endregion

                #region QUINTE
                case Jeu.QUINTE:
                    cpt = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        elementz[0] = lacombik[i, 1];
                        elementz[1] = lacombik[i, 2];
                        elementz[2] = lacombik[i, 3];
                        elementz[3] = lacombik[i, 4];
                        elementz[4] = lacombik[i, 5];
                        cpt = 0;
                        a = 0;
                        val = 0;
                        for (; a < (5 - 1); a++)
                        {
                            if ((elementz[a] + 1) == elementz[a + 1])
                            {
                                cpt = System.Convert.ToByte(cpt + 1);
                                if (cpt > val)
                                    val = cpt;
                            }
                            else
                                cpt = 0;
                        }
                        cpt = val;

                        if (cpt == 0)
                            bool0 = true;
                        if (cpt == 1)
                            bool2 = true;
                        if (cpt == 2)
                        {
                            bool3 = true;
                            bool2 = true;
                        }
                        if (cpt == 3)
                        {
                            bool4 = true;
                            bool3 = true;
                            bool2 = true;
                        }
                        if (cpt == 4)
                        {
                            bool5 = true;
                            bool4 = true;
                            bool3 = true;
                            bool2 = true;
                        }


                        if ((p_isseri0 && bool0) || (p_isseri2 && bool2) || (p_isseri3 && bool3) || (p_isseri4 && bool4) || (p_isseri5 && bool5))
                            ElimineCombiSerie(i, p_jeu);

                        bool0 = false;
                        bool2 = false;
                        bool3 = false;
                        bool4 = false;
                        bool5 = false;

                    }
                    break;
                    #endregion
            }
        }
        #endregion /ELIMINATEUR SERIE

        #region ELIMINATEUR MORE CITE
        //----------
        /// <summary>
        /// Elimination de la combinaison car correspond aux parametres des groupes
        /// </summary>
        private static void ElimineCombiMoreCite(int p_combi, Jeu p_jeu)
        //----------
        {
            // Writes the MORECITE mark for one row; other games are ignored.
            if (p_jeu == Jeu.TIERCE)
                lacombit[p_combi, (int)Combinaison.DicoRangTierce[m_modMore]] = 1;
            if (p_jeu == Jeu.QUARTE)
                lacombiq[p_combi, (int)Combinaison.DicoRangQuarte[m_modMore]] = 1;
            if (p_jeu == Jeu.QUINTE)
                lacombik[p_combi, (int)Combinaison.DicoRangQuinte[m_modMore]] = 1;
        }

        //-----------
        private static void ScruteMoreCite(Jeu p_jeu, int p_ligne, int p_points, bool[] p_tabChoixGrp, byte[] p_tabpoints)
        //-----------
        {
            // Point bands are below 10, then 10–19, 20–29 and so on up to 60 and above, matching
            // indices 0 to 6 of p_tabChoixGrp, which needs at least seven entries. With no band
            // ticked nothing is marked; otherwise a row is marked when its band is not ticked.
            // Example: 23 points is band 2, so the row survives only if p_tabChoixGrp[2] is true.
            int tot = 0;
            foreach (bool boup in p_tabChoixGrp)
                if (boup == true)
                    tot++;
            if (tot > 0)
            {
                if (p_tabChoixGrp[0] == false && p_points < 10)
                    ElimineCombiMoreCite(p_ligne, p_jeu);
                if (p_tabChoixGrp[1] == false && p_points >= 10 && p_points < 20)
                    ElimineCombiMoreCite(p_ligne, p_jeu);
                if (p_tabChoixGrp[2] == false && p_points >= 20 && p_points < 30)
                    ElimineCombiMoreCite(p_ligne, p_jeu);
                if (p_tabChoixGrp[3] == false && p_points >= 30 && p_points < 40)
                    ElimineCombiMoreCite(p_ligne, p_jeu);
                if (p_tabChoixGrp[4] == false && p_points >= 40 && p_points < 50)
                    ElimineCombiMoreCite(p_ligne, p_jeu);
                if (p_tabChoixGrp[5] == false && p_points >= 50 && p_points < 60)
                    ElimineCombiMoreCite(p_ligne, p_jeu);
                if (p_tabChoixGrp[6] == false && p_points >= 60)
                    ElimineCombiMoreCite(p_ligne, p_jeu);
            }
        }


        //----------
        /// <summary>
        /// Eliminateur de combinaisons qui supprime les combis qui ne correspondent pas aux groupes
        /// </summary>
        public static void EliminateurMoreCite(Jeu p_jeu, bool[] p_tabChoixGrp, byte[] p_tabpoints)
        //----------
        {
            // Each row's points are the sum of p_tabpoints at runner number minus one, so the
            // table has to cover the highest runner; for example 4 + 7 + 12 = 23 for a tiercé row.
            // The sum goes to ScruteMoreCite and is reset for the next row.
            int points;

            #region TIERCE
            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    points = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        for (int j = 1; j <= 3; j++)
                            points += p_tabpoints[lacombit[i, j] - 1];

                        ScruteMoreCite(p_jeu, i, points, p_tabChoixGrp, p_tabpoints);
                        points = 0;
                    }
                    break;
                #endregion

                #region QUARTE
                case Jeu.QUARTE:
                    points = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        for (int j = 1; j <= 4; j++)
                            points += p_tabpoints[lacombiq[i, j] - 1];

                        ScruteMoreCite(p_jeu, i, points, p_tabChoixGrp, p_tabpoints);
                        points = 0;
                    }
                    break;
                #endregion

                #region QUINTE
                case Jeu.QUINTE:
                    points = 0;
                    for (int i = 1; i <= m_maxCombi; i++)
                    {
                        for (int j = 1; j <= 5; j++)
                            points += p_tabpoints[lacombik[i, j] - 1];

                        ScruteMoreCite(p_jeu, i, points, p_tabChoixGrp, p_tabpoints);
                        points = 0;
                    }
                    break;
                    #endregion
            }

        }

        //----------
        /// <summary>
        /// Calcul du nombre de combi par group
        /// </summary>
        public static int[] GetNbrCombiInGroupes(Jeu p_jeu)
        //----------
        {
            // Counts every row, marked or not, in the same seven point bands ScruteMoreCite uses,
            // with points from CourseManager.getPoints(Race.Par) indexed by runner minus one.
            // Index i of the result matches p_tabChoixGrp[i] there, and the bands cover every sum,
            // so the seven counts add up to m_maxCombi.
            int quelgroup = 0                               //- de 10
                , quelgroup2 = 0                            //- de 20
                , quelgroup3 = 0                            //- de 30
                , quelgroup4 = 0                            //- de 40
                , quelgroup5 = 0                            //- de 50
                , quelgroup6 = 0                            //- de 60
                , quelgroup7 = 0;                             //+ de 60
            byte[] tabpoints = CourseManager.getPoints(Race.Par);
            int points = 0;
            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    for (int g = 1; g <= m_maxCombi; g++)
                    {
                        for (int i = 1; i <= 3; i++)
                            points += tabpoints[lacombit[g, i] - 1];

                        if (points < 10)
                            quelgroup++;
                        if (points >= 10 && points < 20)
                            quelgroup2++;
                        if (points >= 20 && points < 30)
                            quelgroup3++;
                        if (points >= 30 && points < 40)
                            quelgroup4++;
                        if (points >= 40 && points < 50)
                            quelgroup5++;
                        if (points >= 50 && points < 60)
                            quelgroup6++;
                        if (points >= 60)
                            quelgroup7++;
                        points = 0;
                    }
                    break;
                case Jeu.QUARTE:
                    for (int g = 1; g <= m_maxCombi; g++)
                    {
                        for (int i = 1; i <= 4; i++)
                            points += tabpoints[lacombiq[g, i] - 1];

                        if (points < 10)
                            quelgroup++;
                        if (points >= 10 && points < 20)
                            quelgroup2++;
                        if (points >= 20 && points < 30)
                            quelgroup3++;
                        if (points >= 30 && points < 40)
                            quelgroup4++;
                        if (points >= 40 && points < 50)
                            quelgroup5++;
                        if (points >= 50 && points < 60)
                            quelgroup6++;
                        if (points >= 60)
                            quelgroup7++;
                        points = 0;
                    }
                    break;
                case Jeu.QUINTE:
                    for (int g = 1; g <= m_maxCombi; g++)
                    {
                        for (int i = 1; i <= 5; i++)
                            points += tabpoints[lacombik[g, i] - 1];

                        if (points < 10)
                            quelgroup++;
                        if (points >= 10 && points < 20)
                            quelgroup2++;
                        if (points >= 20 && points < 30)
                            quelgroup3++;
                        if (points >= 30 && points < 40)
                            quelgroup4++;
                        if (points >= 40 && points < 50)
                            quelgroup5++;
                        if (points >= 50 && points < 60)
                            quelgroup6++;
                        if (points >= 60)
                            quelgroup7++;
                        points = 0;
                    }
                    break;
            }
            // Returned in band order, from below 10 up to 60 and above.
            return new[] { quelgroup, quelgroup2, quelgroup3, quelgroup4, quelgroup5, quelgroup6, quelgroup7 };
        }
        #endregion /ELIMINATEUR MORE CITE

        #region ELIMINATEUR SIMUL
        //----------
        /// <summary>
        ///  Elimination de la combinaison car correspond aux parametres du simulateur
        /// </summary>
        private static void ElimineCombiSimul(int p_combi, Jeu p_jeu)
        //----------
        {
            // Writes the SIMUL mark for one row; other games are ignored.
            if (p_jeu == Jeu.TIERCE)
                lacombit[p_combi, (int)Combinaison.DicoRangTierce[m_modSimulator]] = 1;
            if (p_jeu == Jeu.QUARTE)
                lacombiq[p_combi, (int)Combinaison.DicoRangQuarte[m_modSimulator]] = 1;
            if (p_jeu == Jeu.QUINTE)
                lacombik[p_combi, (int)Combinaison.DicoRangQuinte[m_modSimulator]] = 1;
        }

        //----------
        /// <summary>
        /// Eliminateur de combinaisons qui supprime les combis qui ne correspondent pas aux simulations
        /// </summary>
        public static void EliminateurSimul(Jeu p_jeu, bool[] p_tabChoixSim)
        //----------
        {
            // As with groups, nothing is eliminated when no cost band is ticked. Bands differ by
            // game. Tierce: ≤200, 201-300, 301-400, 401-500, ≥501. Quarte: ≤300, 301-400, 401-500,
            // 501-600, ≥601. Quinte: ≤300, 301-400, 401-600, 601-700, ≥701. Each band starts just
            // above the previous upper bound. p_tabChoixSim needs five entries.
            int tot = 0;
            double ctotal = 0;
            foreach (bool boup in p_tabChoixSim)
                if (boup == true)
                    tot++;

            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    for (int g = 1; g <= m_maxCombi; g++)
                    {
                        // The cost is computed for every row even when no band is ticked, but the
                        // band tests only run when at least one is; each choice index names the
                        // same rows as the matching counter of GetNbrCombiInSimul.
                        ctotal = Simulator.calculCoutOneCombi(p_jeu, lacombit[g, 1], lacombit[g, 2], lacombit[g, 3], 0, 0);
                        if (tot > 0)
                        {
                            // Each band starts just above the previous upper bound, so a cost
                            // such as 200.5 falls in the 201-300 band.
                            if (p_tabChoixSim[0] == false && ctotal <= 200)
                                ElimineCombiSimul(g, p_jeu);
                            if (p_tabChoixSim[1] == false && ctotal > 200 && ctotal <= 300)
                                ElimineCombiSimul(g, p_jeu);
                            if (p_tabChoixSim[2] == false && ctotal > 300 && ctotal <= 400)
                                ElimineCombiSimul(g, p_jeu);
                            if (p_tabChoixSim[3] == false && ctotal > 400 && ctotal <= 500)
                                ElimineCombiSimul(g, p_jeu);
                            if (p_tabChoixSim[4] == false && ctotal > 500)
                                ElimineCombiSimul(g, p_jeu);
                        }
                    }
                    break;
                case Jeu.QUARTE:
                    for (int g = 1; g <= m_maxCombi; g++)
                    {
                        ctotal = Simulator.calculCoutOneCombi(p_jeu, lacombiq[g, 1], lacombiq[g, 2], lacombiq[g, 3], lacombiq[g, 4], 0);
                        if (tot > 0)
                        {
                            if (p_tabChoixSim[0] == false && ctotal <= 300)
                                ElimineCombiSimul(g, p_jeu);
                            if (p_tabChoixSim[1] == false && ctotal > 300 && ctotal <= 400)
                                ElimineCombiSimul(g, p_jeu);
                            if (p_tabChoixSim[2] == false && ctotal > 400 && ctotal <= 500)
                                ElimineCombiSimul(g, p_jeu);
                            if (p_tabChoixSim[3] == false && ctotal > 500 && ctotal <= 600)
                                ElimineCombiSimul(g, p_jeu);
                            if (p_tabChoixSim[4] == false && ctotal > 600)
                                ElimineCombiSimul(g, p_jeu);
                        }
                    }
                    break;
                case Jeu.QUINTE:
                    for (int g = 1; g <= m_maxCombi; g++)
                    {
                        ctotal = Simulator.calculCoutOneCombi(p_jeu, lacombik[g, 1], lacombik[g, 2], lacombik[g, 3], lacombik[g, 4], lacombik[g, 5]);
                        if (tot > 0)
                        {
                            if (p_tabChoixSim[0] == false && ctotal <= 300)
                                ElimineCombiSimul(g, p_jeu);
                            if (p_tabChoixSim[1] == false && ctotal > 300 && ctotal <= 400)
                                ElimineCombiSimul(g, p_jeu);
                            if (p_tabChoixSim[2] == false && ctotal > 400 && ctotal <= 600)
                                ElimineCombiSimul(g, p_jeu);
                            if (p_tabChoixSim[3] == false && ctotal > 600 && ctotal <= 700)
                                ElimineCombiSimul(g, p_jeu);
                            if (p_tabChoixSim[4] == false && ctotal > 700)
                                ElimineCombiSimul(g, p_jeu);
                        }
                    }
                    break;
            }
        }
        #endregion /ELIMINATEUR SIMUL

        #region ELIMINATEUR TRANSFERT
        //----------
        /// <summary>
        /// Eliminateur de combinaisons qui supprime les combis qui ne correspondent pas au transfert en Q
        /// </summary>
        public static void EliminateurTransfertQ(byte[,] p_photo, int p_maxCombi)
        //----------
        {
            // Keeps in the quarté only rows containing at least one remaining tiercé set of the
            // photo, and marks the others in the TRANSFERT column. p_photo comes from
            // GetPhotoCombisRestant(Jeu.TIERCE, p_maxCombi) with unchanged tiercé marks, because
            // its size is recomputed here from those marks. Quarté rows are bounded by m_maxCombi,
            // so the quarté matrix has to be the one built last.
            int cpt = 0;
            bool trouve = false;
            int taillephoto = Combinaison.CalculCombiRestant(Jeu.TIERCE, p_maxCombi);
            for (int i = 1; i <= m_maxCombi; i++)
            {
                trouve = false;
                // Scans photo rows until one matches; a count of 3 means all three photo runners
                // appear among the four of the row. Example: with only photo (1,2,3), row
                // (1,2,3,7) stays and (1,2,4,7) is marked.
                for (int h = 0; h < taillephoto; h++)
                {
                    cpt = 0;
                    for (int j = 1; j <= 4; j++)
                    {
                        for (int m = 1; m <= 3; m++)
                        {
                            if (lacombiq[i, j] == p_photo[h, m])
                                cpt++;
                        }
                    }
                    if (cpt == 3)
                    {
                        trouve = true;
                        break;
                    }
                }
                // A row with no matching photo set is marked, so an empty photo marks every quarté
                // row.
                if (trouve == false)
                    lacombiq[i, (int)Combinaison.DicoRangQuarte[m_modTransfert]] = 1;
            }
        }
        //----------
        /// <summary>
        /// Eliminateur de combinaisons qui supprime les combis qui ne correspondent pas au transfert en T
        /// </summary>
        public static void EliminateurTransfertTK(byte[,] p_photo, int p_maxCombi)
        //----------
        {
            // Same transfer for the quinté against a tiercé photo: a quinté row survives when some
            // remaining tiercé set, runners in columns 1 to 3 of p_photo, is contained in it. The
            // photo size is recomputed from the tiercé marks over p_maxCombi rows, and the quinté
            // rows are bounded by m_maxCombi.
            int cpt = 0;
            bool trouve = false;
            int taillephoto = Combinaison.CalculCombiRestant(Jeu.TIERCE, p_maxCombi);
            for (int i = 1; i <= m_maxCombi; i++)
            {
                trouve = false;
                for (int h = 0; h < taillephoto; h++)
                {
                    cpt = 0;
                    for (int j = 1; j <= 5; j++)
                    {
                        for (int m = 1; m <= 3; m++)
                        {
                            if (lacombik[i, j] == p_photo[h, m])
                                cpt++;
                        }
                    }
                    if (cpt == 3)
                    {
                        trouve = true;
                        break;
                    }
                }
                if (trouve == false)
                    lacombik[i, (int)Combinaison.DicoRangQuinte[m_modTransfert]] = 1;
            }
        }
        //----------
        /// <summary>
        /// Eliminateur de combinaisons qui supprime les combis qui ne correspondent pas au transfert K en Q
        /// </summary>
        public static void EliminateurTransfertK(byte[,] p_photo, int p_maxCombi)
        //----------
        {
            // Quinté against a quarté photo: the photo size comes from the quarté marks over
            // p_maxCombi rows, and a quinté row survives when all four runners of some photo row
            // appear in it. Marks share the TRANSFERT column with EliminateurTransfertTK, so a row
            // rejected by either stays marked.
            bool trouve = false;
            int cpt = 0;
            int taillephoto = Combinaison.CalculCombiRestant(Jeu.QUARTE, p_maxCombi);
            for (int i = 1; i <= m_maxCombi; i++)
            {
                trouve = false;
                for (int h = 0; h < taillephoto; h++)
                {
                    cpt = 0;
                    for (int j = 1; j <= 5; j++)
                    {
                        for (int m = 1; m <= 4; m++)
                        {
                            if (lacombik[i, j] == p_photo[h, m])
                                cpt++;
                        }
                    }
                    if (cpt == 4)
                    {
                        trouve = true;
                        break;
                    }
                }
                if (trouve == false)
                    lacombik[i, (int)Combinaison.DicoRangQuinte[m_modTransfert]] = 1;
            }
        }
        #endregion /ELIMINATEUR TRANSFERT

        #region ACCESSEURS
        //--------
        /// <summary>
        /// Renvoi le tableau des marges selon le type de jeu
        /// </summary>
        public static string[] GetTabMargi(Jeu p_jeu)
        //--------
        {
            // Returns the static array itself for the three games, so writes by the caller change
            // the stored selection; for any other game it returns a new array of 20 null entries.
            string[] reTab = new string[20];
            if (p_jeu == Jeu.TIERCE)
                reTab = tabMargiT;
            if (p_jeu == Jeu.QUARTE)
                reTab = tabMargiQ;
            if (p_jeu == Jeu.QUINTE)
                reTab = tabMargiK;
            return reTab;
        }
        //--------
        /// <summary>
        /// Set tab des marges en selection
        /// </summary>
        public static void SetTabMargi(Jeu p_jeu, byte p_index, string p_marge)
        //--------
        {
            // p_index selects one of the 20 slots, 0 to 19; a larger index throws
            // IndexOutOfRangeException. Writing AAA back deselects the slot, and other games are
            // ignored.
            if (p_jeu == Jeu.TIERCE)
                tabMargiT[p_index] = p_marge;
            if (p_jeu == Jeu.QUARTE)
                tabMargiQ[p_index] = p_marge;
            if (p_jeu == Jeu.QUINTE)
                tabMargiK[p_index] = p_marge;
        }
        //--------
        /// <summary>
        /// Renvoi le tableau des tuyos selectionne
        /// </summary>
        public static byte[] GetTabTuyo()
        //--------
        {
            // Returns the shared array, not a copy; slot i is 1 when runner i + 1 is selected.
            return tabTuyo;
        }
        //--------
        /// <summary>
        /// Set tab des tuyaux en selection
        /// </summary>
        public static void SetTabTuyo(byte p_index, byte p_val)
        //--------
        {
            // p_index is the runner number minus one; only the value 1 is read as selected by
            // GetNbrTuyo and GetAllTuyo.
            tabTuyo[p_index] = p_val;
        }
        //--------
        /// <summary>
        /// Init du tableau des tuyaux choisi
        /// </summary>
        public static void InitTabTuyo()
        //--------
        {
            // Clears all 20 selections at once.
            for (int i = 0; i < 20; i++)
                tabTuyo[i] = 0;
        }
        //--------
        /// <summary>
        /// Renvoi le nombre de tuyo selectionne
        /// </summary>
        public static byte GetNbrTuyo()
        //--------
        {
            // Counts slots equal to 1; any other nonzero value written through SetTabTuyo is not
            // counted.
            byte resultat = 0;
            for (int i = 0; i < 20; i++)
                if (tabTuyo[i] == 1)
                    resultat++;
            return resultat;
        }
        //--------
        /// <summary>
        /// Renvoi le nombre de tuyo max pour un jeu
        /// </summary>
        public static byte GetMaxTuyoPossible(Jeu p_jeu)
        //--------
        {
            // Returns the set size of the game, the most tips a single set can contain; 0 for any
            // other game.
            byte val = 0;
            if (p_jeu == Jeu.TIERCE)
                val = 3;
            if (p_jeu == Jeu.QUARTE)
                val = 4;
            if (p_jeu == Jeu.QUINTE)
                val = 5;
            return val;
        }
        //--------
        /// <summary>
        /// Renvoi la liste de tuyo selectionne
        /// </summary>
        public static List<byte> GetAllTuyo()
        //--------
        {
            // Converts the flags to runner numbers in ascending order, for example slots 0 and 6
            // set give [1, 7].
            List<byte> lst = new List<byte>();
            for (byte i = 0; i < 20; i++)
            {
                if (tabTuyo[i] == 1)
                    lst.Add((byte)(i + 1));
            }
            return lst;
        }

        #endregion /ACCESSEURS

        #region AFFECTATION RANG
        //--------
        /// <summary>
        /// Affectation des rangs des modules
        /// </summary>
        public static void AffectationRang(Jeu p_jeu)
        //--------
        {
            // Clear is needed because Dictionary.Add throws ArgumentException on an existing key
            // and CreerCombinaison calls this on every build. Module columns start right after the
            // runner columns, in the order PANIER, HS, PRONO, TUYO, SERIE, MORECITE, TRANSFERT,
            // TRI15, SIMUL, FAVTOC, and have to stay equal to the values in GetAffectationRang.
            if (p_jeu == Jeu.TIERCE)
            {
                m_ModuleCollectionTierce.Clear();
                m_ModuleCollectionTierce.Add(m_modPanier, 4);
                m_ModuleCollectionTierce.Add(m_modHS, 5);
                m_ModuleCollectionTierce.Add(m_modProno, 6);
                m_ModuleCollectionTierce.Add(m_modTuyo, 7);
                m_ModuleCollectionTierce.Add(m_modSerie, 8);
                m_ModuleCollectionTierce.Add(m_modMore, 9);
                m_ModuleCollectionTierce.Add(m_modTransfert, 10);
                m_ModuleCollectionTierce.Add(m_modTri15, 11);
                m_ModuleCollectionTierce.Add(m_modSimulator, 12);
                m_ModuleCollectionTierce.Add(m_modFavToc, 13);
            }
            // Quarté columns are the tiercé ones shifted by one, since the set takes four columns.
            if (p_jeu == Jeu.QUARTE)
            {
                m_ModuleCollectionQuarte.Clear();
                m_ModuleCollectionQuarte.Add(m_modPanier, 5);
                m_ModuleCollectionQuarte.Add(m_modHS, 6);
                m_ModuleCollectionQuarte.Add(m_modProno, 7);
                m_ModuleCollectionQuarte.Add(m_modTuyo, 8);
                m_ModuleCollectionQuarte.Add(m_modSerie, 9);
                m_ModuleCollectionQuarte.Add(m_modMore, 10);
                m_ModuleCollectionQuarte.Add(m_modTransfert, 11);
                m_ModuleCollectionQuarte.Add(m_modTri15, 12);
                m_ModuleCollectionQuarte.Add(m_modSimulator, 13);
                m_ModuleCollectionQuarte.Add(m_modFavToc, 14);
            }
            // Quinté columns run from 6 to 15, the last column allocated by CreerCombinaison for 5
            // + 10 columns.
            if (p_jeu == Jeu.QUINTE)
            {
                m_ModuleCollectionQuinte.Clear();
                m_ModuleCollectionQuinte.Add(m_modPanier, 6);
                m_ModuleCollectionQuinte.Add(m_modHS, 7);
                m_ModuleCollectionQuinte.Add(m_modProno, 8);
                m_ModuleCollectionQuinte.Add(m_modTuyo, 9);
                m_ModuleCollectionQuinte.Add(m_modSerie, 10);
                m_ModuleCollectionQuinte.Add(m_modMore, 11);
                m_ModuleCollectionQuinte.Add(m_modTransfert, 12);
                m_ModuleCollectionQuinte.Add(m_modTri15, 13);
                m_ModuleCollectionQuinte.Add(m_modSimulator, 14);
                m_ModuleCollectionQuinte.Add(m_modFavToc, 15);
            }
        }

        //--------
        /// <summary>
        /// Recup des affectations des rangs
        /// </summary>
        public static byte GetAffectationRang(Jeu p_jeu, Combinaison.ModuleElimine p_module)
        //--------
        {
            // Gives the same column numbers as AffectationRang without needing the dictionaries,
            // for example QUARTE with TRI15 gives 12, so it can feed AnnuleElimination before any
            // matrix is built; any other game returns 0.
            byte bRetour = 0;

            if (p_jeu == Jeu.TIERCE)
                switch (p_module)
                {
                    case ModuleElimine.PANIER: bRetour = (byte)4; break;
                    case ModuleElimine.HS: bRetour = (byte)5; break;
                    case ModuleElimine.PRONO: bRetour = (byte)6; break;
                    case ModuleElimine.TUYO: bRetour = (byte)7; break;
                    case ModuleElimine.SERIE: bRetour = (byte)8; break;
                    case ModuleElimine.MORECITE: bRetour = (byte)9; break;
                    case ModuleElimine.TRANSFERT: bRetour = (byte)10; break;
                    case ModuleElimine.TRI15: bRetour = (byte)11; break;
                    case ModuleElimine.SIMUL: bRetour = (byte)12; break;
                    case ModuleElimine.FAVTOC: bRetour = (byte)13; break;
                }

            if (p_jeu == Jeu.QUARTE)
                switch (p_module)
                {
                    case ModuleElimine.PANIER: bRetour = (byte)5; break;
                    case ModuleElimine.HS: bRetour = (byte)6; break;
                    case ModuleElimine.PRONO: bRetour = (byte)7; break;
                    case ModuleElimine.TUYO: bRetour = (byte)8; break;
                    case ModuleElimine.SERIE: bRetour = (byte)9; break;
                    case ModuleElimine.MORECITE: bRetour = (byte)10; break;
                    case ModuleElimine.TRANSFERT: bRetour = (byte)11; break;
                    case ModuleElimine.TRI15: bRetour = (byte)12; break;
                    case ModuleElimine.SIMUL: bRetour = (byte)13; break;
                    case ModuleElimine.FAVTOC: bRetour = (byte)14; break;
                }

            if (p_jeu == Jeu.QUINTE)
                switch (p_module)
                {
                    case ModuleElimine.PANIER: bRetour = (byte)6; break;
                    case ModuleElimine.HS: bRetour = (byte)7; break;
                    case ModuleElimine.PRONO: bRetour = (byte)8; break;
                    case ModuleElimine.TUYO: bRetour = (byte)9; break;
                    case ModuleElimine.SERIE: bRetour = (byte)10; break;
                    case ModuleElimine.MORECITE: bRetour = (byte)11; break;
                    case ModuleElimine.TRANSFERT: bRetour = (byte)12; break;
                    case ModuleElimine.TRI15: bRetour = (byte)13; break;
                    case ModuleElimine.SIMUL: bRetour = (byte)14; break;
                    case ModuleElimine.FAVTOC: bRetour = (byte)15; break;
                }

            return bRetour;
        }
        #endregion /AFFECTATION RANG
        #endregion
        #endregion /METHODES STATIC
    }
}
