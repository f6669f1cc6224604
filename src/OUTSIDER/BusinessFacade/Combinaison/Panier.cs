/*
 * Sorts bet combinations of three, four or five numbers into paniers labelled "P12" to "P30" by
 * adding a value for each number and mapping the total through floor((300 - total) / 10). For the
 * bet type held in CourseManager.Pari, one combination string can be labelled as a whole or, for a
 * QUINTE, by its first three, first four and all five numbers. CalculTotalCombiInAllPanier walks
 * every generated combination and fills the shared static tabmar counts, which
 * GetTotalCombiInOnePanier then reads, so it must run first. InitAllPanier and IsOnePanierPlay
 * reset and test the selection array from Combinaison.GetTabMargi, using "AAA" as the unselected
 * marker. The three Proposition methods rank paniers by how many rows of a prediction table fall
 * in each, keep the six most frequent and let a Transform method move some labels to free
 * neighbouring paniers.
 */
using OUTSIDER.BusinessFacade.Course;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static OUTSIDER.BusinessFacade.Combinaison.Combinaison;



namespace OUTSIDER.BusinessFacade.Combinaison
{
    /// <summary>
    /// All members are static, so tabmar is one table shared by every caller in the process; the
    /// counts from one CalculTotalCombiInAllPanier call stay until the next call overwrites them.
    /// </summary>
    class Panier
    {
        /// <summary>
        /// Count of combinations per panier: slot 0 collects every label outside P12–P30 (read back
        /// under the key "PXX"), and slots 1 to 19 hold P12 to P30 in order, so P12 is slot 1 and
        /// P30 is slot 19.
        /// </summary>
        private static int[] tabmar = new int[20];

        /// <summary>
        /// Labels one combination total with getOnePanier and adds one to its tabmar slot; it only
        /// counts and never resets, so the caller clears tabmar before a full pass.
        /// </summary>
        static void Comptage(int p_tot)
        {
            // The slot is the panier number minus 11, so a total of 137 gives "P16" and increments
            // tabmar[5].
            switch (Panier.getOnePanier(p_tot))
            {
                case "P12":
                    tabmar[1]++;
                    break;
                case "P13":
                    tabmar[2]++;
                    break;
                case "P14":
                    tabmar[3]++;
                    break;
                case "P15":
                    tabmar[4]++;
                    break;
                case "P16":
                    tabmar[5]++;
                    break;
                case "P17":
                    tabmar[6]++;
                    break;
                case "P18":
                    tabmar[7]++;
                    break;
                case "P19":
                    tabmar[8]++;
                    break;
                case "P20":
                    tabmar[9]++;
                    break;
                case "P21":
                    tabmar[10]++;
                    break;
                case "P22":
                    tabmar[11]++;
                    break;
                case "P23":
                    tabmar[12]++;
                    break;
                case "P24":
                    tabmar[13]++;
                    break;
                case "P25":
                    tabmar[14]++;
                    break;
                case "P26":
                    tabmar[15]++;
                    break;
                case "P27":
                    tabmar[16]++;
                    break;
                case "P28":
                    tabmar[17]++;
                    break;
                case "P29":
                    tabmar[18]++;
                    break;
                case "P30":
                    tabmar[19]++;
                    break;
                // Labels outside the listed range, such as "P11" for a total of 181 or "P31" for a
                // total of -10, all land in slot 0.
                default:
                    tabmar[0]++;
                    break;
            }
        }

        /// <summary>
        /// Splits a space-separated combination string, looks up the getLoiPoissonIndice value for
        /// each number, rounds and adds them, and returns the single panier label for that total.
        /// </summary>
        public static string GetPanierOfCombi(string p_combi)
        {
            int TotInd_poisson = 0;
            // The array is indexed from zero while the combination holds numbers counted from one,
            // hence the "- 1" on each lookup; a number past the array length throws
            // IndexOutOfRangeException.
            double[] tabind_poing = CourseManager.getLoiPoissonIndice(Race.Par);

            // A single pass turns each pair of spaces into one, so numbers separated by one or two
            // spaces split into clean tokens; a leading space would still leave an empty first
            // token, which Convert.ToInt32 rejects with FormatException.
            p_combi = p_combi.Replace("  ", " ");
            string[] localTab = p_combi.Split(' ');

            // Only as many tokens are read as the bet needs (3, 4 or 5), so extra tokens are
            // ignored; for any other bet type the total stays 0 and the result is "P30".
            switch (CourseManager.Pari)
            {
                case Jeu.TIERCE:
                    // Convert.ToInt32 on a double rounds to the nearest integer, with halves going
                    // to the even neighbour, and each value is rounded before adding: 42.6, 38.2
                    // and 55.5 become 43 + 38 + 56 = 137.
                    TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[0]) - 1]);
                    TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[1]) - 1]);
                    TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[2]) - 1]);
                    break;
                case Jeu.QUARTE:
                    TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[0]) - 1]);
                    TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[1]) - 1]);
                    TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[2]) - 1]);
                    TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[3]) - 1]);
                    break;
                case Jeu.QUINTE:
                    TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[0]) - 1]);
                    TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[1]) - 1]);
                    TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[2]) - 1]);
                    TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[3]) - 1]);
                    TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[4]) - 1]);
                    break;
            }

            // Continuing the example, 137 gives floor((300 - 137) / 10) = floor(16.3), so the
            // combination falls in "P16".
            return getOnePanier(TotInd_poisson);
        }

        /// <summary>
        /// For a QUINTE, labels three nested totals from the same string, the first three numbers,
        /// the first four and all five, and returns them joined as "Pa / Pb / Pc"; other bet types
        /// get an empty string.
        /// </summary>
        public static string GetPaniersOfTQK(string p_combi)
        {
            string strmargi = "";
            int TotInd_poisson = 0;
            double[] tabind_poing = CourseManager.getLoiPoissonIndice(Race.Par);

            p_combi = p_combi.Replace("  ", " ");
            string[] localTab = p_combi.Split(' ');

            // The length test is on characters, not tokens, so a string longer than three
            // characters with fewer than five numbers passes it and then throws
            // IndexOutOfRangeException when localTab[3] or localTab[4] is read.
            if (CourseManager.Pari == Jeu.QUINTE && p_combi.Length > 3)
            {
                TotInd_poisson = Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[0]) - 1]);
                TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[1]) - 1]);
                TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[2]) - 1]);
                // Each partial label is followed by " / " so the three labels read as one line,
                // e.g. "P20 / P17 / P14" when the totals are 98, 128 and 158.
                strmargi += getOnePanier(TotInd_poisson) + " / ";

                // The total is rebuilt from the first number for each prefix instead of adding
                // only the next value, so the three sums stay independent.
                TotInd_poisson = 0;
                TotInd_poisson = Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[0]) - 1]);
                TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[1]) - 1]);
                TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[2]) - 1]);
                TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[3]) - 1]);
                strmargi += getOnePanier(TotInd_poisson) + " / ";

                TotInd_poisson = 0;
                TotInd_poisson = Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[0]) - 1]);
                TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[1]) - 1]);
                TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[2]) - 1]);
                TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[3]) - 1]);
                TotInd_poisson += Convert.ToInt32(tabind_poing[Convert.ToInt32(localTab[4]) - 1]);
                // The last label gets no trailing separator, which keeps the returned text at
                // exactly two " / " separators.
                strmargi += getOnePanier(TotInd_poisson);

            }

            // Any call that fails the QUINTE test returns the initial empty string.
            return strmargi;

        }

        /// <summary>
        /// Maps a total to a label: ((100 - t + 200) / 10 * 10) / 10 reduces to (300 - t) / 10,
        /// floored, so integer totals 171–180 give "P12", 0 gives "P30", and anything above 180 or
        /// below about -9 falls outside P12–P30.
        /// </summary>
        static string getOnePanier(double p_TotindiPoisson)
        {
            // Worked value: t = 150 gives 150 / 10 = 15.0, floored to 15, so "P15"; t = 301 gives
            // -0.1, floored to -1, so "P-1". The result is always "P" followed by a number, never
            // the text "PXX".
            return "P" + Math.Floor(((100 - p_TotindiPoisson + 200) / 10 * 10) / 10);
        }

        /// <summary>
        /// Reads back the count stored by CalculTotalCombiInAllPanier for a label, using the same
        /// panier-minus-11 slot mapping as Comptage.
        /// </summary>
        public static int GetTotalCombiInOnePanier(string p_panier)
        {
            int nbrcombi = 0;

            switch (p_panier)
            {
                case "P12":
                    nbrcombi = tabmar[1];
                    break;
                case "P13":
                    nbrcombi = tabmar[2];
                    break;
                case "P14":
                    nbrcombi = tabmar[3];
                    break;
                case "P15":
                    nbrcombi = tabmar[4];
                    break;
                case "P16":
                    nbrcombi = tabmar[5];
                    break;
                case "P17":
                    nbrcombi = tabmar[6];
                    break;
                case "P18":
                    nbrcombi = tabmar[7];
                    break;
                case "P19":
                    nbrcombi = tabmar[8];
                    break;
                case "P20":
                    nbrcombi = tabmar[9];
                    break;
                case "P21":
                    nbrcombi = tabmar[10];
                    break;
                case "P22":
                    nbrcombi = tabmar[11];
                    break;
                case "P23":
                    nbrcombi = tabmar[12];
                    break;
                case "P24":
                    nbrcombi = tabmar[13];
                    break;
                case "P25":
                    nbrcombi = tabmar[14];
                    break;
                case "P26":
                    nbrcombi = tabmar[15];
                    break;
                case "P27":
                    nbrcombi = tabmar[16];
                    break;
                case "P28":
                    nbrcombi = tabmar[17];
                    break;
                case "P29":
                    nbrcombi = tabmar[18];
                    break;
                case "P30":
                    nbrcombi = tabmar[19];
                    break;
                // "PXX" reads slot 0, the bucket that Comptage fills with every label outside
                // P12–P30.
                case "PXX":
                    nbrcombi = tabmar[0];
                    break;
            }

            // Any string not matched above, such as "P11" or an empty string, returns 0 without
            // reading tabmar.
            return nbrcombi;
        }

        /// <summary>
        /// Writes "AAA" into the first 20 entries of the selection array for the current bet type,
        /// the value IsOnePanierPlay treats as "not selected"; the array must hold at least 20
        /// entries.
        /// </summary>
        public static void InitAllPanier()
        {
            for (int i = 0; i < 20; i++)
            {
                // GetTabMargi is called again on every pass, so the bet type is read from
                // CourseManager.Pari each time rather than once.
                Combinaison.GetTabMargi(CourseManager.Pari)[i] = "AAA";
            }

        }

        /// <summary>
        /// Vérifie si un panier soit  a été séléctionné, soit non
        /// </summary>
        public static bool IsOnePanierPlay()
        {
            // Counts the entries among the first 20 of the selection array that differ from the
            // "AAA" marker left by InitAllPanier; a single changed entry is enough to return true.
            byte nb_panier = 0;

            for (int i = 0; i < 20; i++)
            {
                if (Combinaison.GetTabMargi(CourseManager.Pari)[i] != "AAA")
                {
                    nb_panier++;
                }
            }
            // With at most 20 entries the byte counter cannot overflow, and only whether it is
            // above zero matters.
            if (nb_panier > 0)
                return true;

            return false;

        }


        /// <summary>
        /// Calcul le nombre de combinaison dans les Panier
        /// </summary>
        public static void CalculTotalCombiInAllPanier(Jeu p_jeu, int p_nbrpartant)
        {
            // Recounts how many combinations fall into each panier for the given bet type and
            // field size; afterwards tabmar holds those counts for GetTotalCombiInOnePanier. Bet
            // types other than TIERCE, QUARTE and QUINTE leave every count at zero.
            double[] tabindice = null;
            int TotInd_poisson = 0;


            //raz des panier
            for (int i = 0; i <= 19; i++)
            {
                // Clearing all 20 slots first is needed because Comptage only adds; without it a
                // second call would add to the counts of the first.
                tabmar[i] = 0;
            }

            // The index values are fetched once for the whole pass and looked up by number minus
            // one, as in GetPanierOfCombi.
            tabindice = CourseManager.getLoiPoissonIndice(Race.Par);

            // imax is the number of combination rows to read; the loops below read rows 1 to imax,
            // so row 0 of the combination tables is never used.
            int imax = Combinaison.Combi.donMaxCombi(p_jeu, p_nbrpartant);

            switch (p_jeu)
            {
                case Jeu.TIERCE:

                    for (int i = 1; i <= imax; i++)
                    {
                        for (int j = 1; j <= 3; j++)
                        {
                            // lacombit is read with rows from 1 and columns 1 to 3, each cell a
                            // number counted from one; every value is rounded before it joins the
                            // row total, as in GetPanierOfCombi.
                            TotInd_poisson = TotInd_poisson + Convert.ToInt32(tabindice[lacombit[i, j] - 1]);

                        }
                        // The total is labelled and counted once per row, then cleared so the next
                        // row starts from zero.
                        Comptage(TotInd_poisson);
                        TotInd_poisson = 0;
                    }

                    break;

                case Jeu.QUARTE:

                    for (int i = 1; i <= imax; i++)
                    {
                        for (int j = 1; j <= 4; j++)
                        {
                            // Same pass for QUARTE, reading four columns from lacombiq.
                            TotInd_poisson = TotInd_poisson + Convert.ToInt32(tabindice[lacombiq[i, j] - 1]);

                        }
                        Comptage(TotInd_poisson);
                        TotInd_poisson = 0;
                    }
                    break;

                case Jeu.QUINTE:

                    for (int i = 1; i <= imax; i++)
                    {
                        for (int j = 1; j <= 5; j++)
                        {
                            // Same pass for QUINTE, reading five columns from lacombik.
                            TotInd_poisson = TotInd_poisson + Convert.ToInt32(tabindice[lacombik[i, j] - 1]);

                        }
                        Comptage(TotInd_poisson);
                        TotInd_poisson = 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds a TIERCE proposal: adds the p_cotes values for each three-number row of a table
        /// made from p_pronos1, labels each sum with the same formula as getOnePanier, counts
        /// labels per panier, keeps the six most frequent and returns them after
        /// TransformPropoPanierT.
        /// </summary>
        public static string PropositionPanierT(double[] p_cotes, byte[] p_pronos1)
        {
            // Size of the proposal: exactly six labels are always returned before the transform.
            byte Nbmax = 6;

            Dictionary<string, byte> MyDic = new Dictionary<string, byte>();
            string[] tabpanier = new string[Nbmax];
            byte[] tabnbr = new byte[20];
            // Field size used to know how many rows of tabcombi to read; it is fixed at 8 rather
            // than taken from the table.
            byte n = 8;
            int Nbcombi = 0;
            byte[,] tabcombi;
            List<string> listtab = new List<string>();
            string strresult = "";
            double TotCote = 0;
            int count = 0;

            strresult = "";
            listtab.Clear();
            MyDic.Clear();
            for (int i = 0; i < 20; i++)
            {
                tabnbr[i] = 0;
            }
            for (int k = 0; k < Nbmax; k++)
            {
                tabpanier[k] = "";
            }


            // The table must have at least Nbcombi rows and three columns, each cell a number
            // counted from one, to match the loop below.
            tabcombi = Pelvonia.BLL.Combinaison.PronosPress.CreateCombiJeuTForPropo(p_pronos1);


            // C(8,3) = 8 × 7 × 6 / 6 = 56 rows, which also keeps every per-label byte count well
            // under 255.
            Nbcombi = n * (n - 1) * (n - 2) / 6;
            for (int i = 0; i < Nbcombi; i++)
            {
                for (int x = 0; x < 3; x++)
                {
                    // Unlike the index sums above, these values are added as doubles without
                    // rounding, so a fractional total can sit near a panier boundary.
                    TotCote += (p_cotes[tabcombi[i, x] - 1]);
                }


                // Worked value: values 3.5, 8 and 12.4 sum to 23.9, giving floor(276.1 / 10) = 27,
                // so "P27"; the sum is reset for the next row.
                listtab.Add("P" + Math.Floor(((100 - TotCote + 200) / 10 * 10) / 10));
                TotCote = 0;
            }

            // Tallies labels by panier; a label outside P12–P30, such as "P31" or "P-1", matches
            // no test and is not counted anywhere.
            foreach (var item in listtab)
            {
                if (item == "PXX")
                    tabnbr[0]++;
                if (item == "P12")
                    tabnbr[1]++;
                if (item == "P13")
                    tabnbr[2]++;
                if (item == "P14")
                    tabnbr[3]++;
                if (item == "P15")
                    tabnbr[4]++;
                if (item == "P16")
                    tabnbr[5]++;
                if (item == "P17")
                    tabnbr[6]++;
                if (item == "P18")
                    tabnbr[7]++;
                if (item == "P19")
                    tabnbr[8]++;
                if (item == "P20")
                    tabnbr[9]++;
                if (item == "P21")
                    tabnbr[10]++;
                if (item == "P22")
                    tabnbr[11]++;
                if (item == "P23")
                    tabnbr[12]++;
                if (item == "P24")
                    tabnbr[13]++;
                if (item == "P25")
                    tabnbr[14]++;
                if (item == "P26")
                    tabnbr[15]++;
                if (item == "P27")
                    tabnbr[16]++;
                if (item == "P28")
                    tabnbr[17]++;
                if (item == "P29")
                    tabnbr[18]++;
                if (item == "P30")
                    tabnbr[19]++;
            }

            // Insertion order matters here: it is the tie-break order used by the ranking below,
            // so among equal counts "PXX" comes first, then P12 upwards.
            MyDic.Add("PXX", tabnbr[0]);
            MyDic.Add("P12", tabnbr[1]);
            MyDic.Add("P13", tabnbr[2]);
            MyDic.Add("P14", tabnbr[3]);
            MyDic.Add("P15", tabnbr[4]);
            MyDic.Add("P16", tabnbr[5]);
            MyDic.Add("P17", tabnbr[6]);
            MyDic.Add("P18", tabnbr[7]);
            MyDic.Add("P19", tabnbr[8]);
            MyDic.Add("P20", tabnbr[9]);
            MyDic.Add("P21", tabnbr[10]);
            MyDic.Add("P22", tabnbr[11]);
            MyDic.Add("P23", tabnbr[12]);
            MyDic.Add("P24", tabnbr[13]);
            MyDic.Add("P25", tabnbr[14]);
            MyDic.Add("P26", tabnbr[15]);
            MyDic.Add("P27", tabnbr[16]);
            MyDic.Add("P28", tabnbr[17]);
            MyDic.Add("P29", tabnbr[18]);
            MyDic.Add("P30", tabnbr[19]);

            count = 0;
            for (int k = 0; k < Nbmax; k++)
            {
                tabpanier[k] = "";
            }

            // OrderByDescending keeps equal counts in insertion order, and with 20 keys Take
            // always yields six; if fewer than six paniers have rows, zero-count labels such as
            // "PXX" and "P12" fill the rest, which is why the transforms deal with them.
            foreach (var kvp in MyDic.OrderByDescending(p => p.Value).Take(Nbmax))
            {
                tabpanier[count] = kvp.Key;
                count++;
            }

            // Each label is prefixed with a space, so the text looks like " P27 P26 P25 P28 PXX
            // P12"; the transforms search it with Contains.
            foreach (var athing in tabpanier)
            {
                strresult += " " + athing;
            }

            // The transform moves some labels in the ranked list to neighbouring free paniers
            // before the text is returned.
            strresult = TransformPropoPanierT(strresult);

            return strresult;

        }

        /// <summary>
        /// QUARTE version of PropositionPanierT: four-number rows, the same label formula and
        /// ranking, finished by TransformPropoPanierQ.
        /// </summary>
        public static string PropositionPanierQ(double[] p_cotes, byte[] p_prono1)
        {
            byte Nbmax = 6;

            Dictionary<string, byte> MyDic = new Dictionary<string, byte>();
            string[] tabpanier = new string[Nbmax];
            byte[] tabnbr = new byte[20];
            byte n = 8;
            int Nbcombi = 0;
            byte[,] tabcombi;
            List<string> listtab = new List<string>();
            string strresult = "";
            double TotCote = 0;
            int count = 0;

            strresult = "";
            listtab.Clear();
            MyDic.Clear();
            for (int i = 0; i < 20; i++)
            {
                tabnbr[i] = 0;
            }
            for (int k = 0; k < Nbmax; k++)
            {
                tabpanier[k] = "";
            }


            tabcombi = Pelvonia.BLL.Combinaison.PronosPress.CreateCombiJeuQForPropo(p_prono1);


            // C(8,4) = 8 × 7 × 6 × 5 / 24 = 70 rows; the table from CreateCombiJeuQForPropo must
            // have that many.
            Nbcombi = n * (n - 1) * (n - 2) * (n - 3) / 24;
            for (int i = 0; i < Nbcombi; i++)
            {
                for (int x = 0; x < 4; x++)
                {
                    // Four values are added per row; e.g. 2, 5, 9.5 and 14 give 30.5 and
                    // floor(269.5 / 10) = 26, so "P26".
                    TotCote += (p_cotes[tabcombi[i, x] - 1]);
                }


                listtab.Add("P" + Math.Floor(((100 - TotCote + 200) / 10 * 10) / 10));
                TotCote = 0;
            }

            foreach (var item in listtab)
            {
                if (item == "PXX")
                    tabnbr[0]++;
                if (item == "P12")
                    tabnbr[1]++;
                if (item == "P13")
                    tabnbr[2]++;
                if (item == "P14")
                    tabnbr[3]++;
                if (item == "P15")
                    tabnbr[4]++;
                if (item == "P16")
                    tabnbr[5]++;
                if (item == "P17")
                    tabnbr[6]++;
                if (item == "P18")
                    tabnbr[7]++;
                if (item == "P19")
                    tabnbr[8]++;
                if (item == "P20")
                    tabnbr[9]++;
                if (item == "P21")
                    tabnbr[10]++;
                if (item == "P22")
                    tabnbr[11]++;
                if (item == "P23")
                    tabnbr[12]++;
                if (item == "P24")
                    tabnbr[13]++;
                if (item == "P25")
                    tabnbr[14]++;
                if (item == "P26")
                    tabnbr[15]++;
                if (item == "P27")
                    tabnbr[16]++;
                if (item == "P28")
                    tabnbr[17]++;
                if (item == "P29")
                    tabnbr[18]++;
                if (item == "P30")
                    tabnbr[19]++;
            }

            MyDic.Add("PXX", tabnbr[0]);
            MyDic.Add("P12", tabnbr[1]);
            MyDic.Add("P13", tabnbr[2]);
            MyDic.Add("P14", tabnbr[3]);
            MyDic.Add("P15", tabnbr[4]);
            MyDic.Add("P16", tabnbr[5]);
            MyDic.Add("P17", tabnbr[6]);
            MyDic.Add("P18", tabnbr[7]);
            MyDic.Add("P19", tabnbr[8]);
            MyDic.Add("P20", tabnbr[9]);
            MyDic.Add("P21", tabnbr[10]);
            MyDic.Add("P22", tabnbr[11]);
            MyDic.Add("P23", tabnbr[12]);
            MyDic.Add("P24", tabnbr[13]);
            MyDic.Add("P25", tabnbr[14]);
            MyDic.Add("P26", tabnbr[15]);
            MyDic.Add("P27", tabnbr[16]);
            MyDic.Add("P28", tabnbr[17]);
            MyDic.Add("P29", tabnbr[18]);
            MyDic.Add("P30", tabnbr[19]);

            count = 0;
            for (int k = 0; k < Nbmax; k++)
            {
                tabpanier[k] = "";
            }

            // Same stable ranking as the TIERCE version: equal counts keep insertion order and six
            // labels are always taken.
            foreach (var kvp in MyDic.OrderByDescending(p => p.Value).Take(Nbmax))
            {
                tabpanier[count] = kvp.Key;
                count++;
            }

            foreach (var athing in tabpanier)
            {
                strresult += " " + athing;
            }

            // The QUARTE rules differ from the TIERCE ones, so the Q transform is needed here.
            strresult = TransformPropoPanierQ(strresult);

            return strresult;

        }

        /// <summary>
        /// QUINTE version of PropositionPanierT: five-number rows, the same label formula and
        /// ranking, finished by TransformPropoPanierK.
        /// </summary>
        public static string PropositionPanierK(double[] p_cotes, byte[] p_prono1)
        {
            byte Nbmax = 6;

            Dictionary<string, byte> MyDic = new Dictionary<string, byte>();
            string[] tabpanier = new string[Nbmax];
            byte[] tabnbr = new byte[20];
            byte n = 8;
            int Nbcombi = 0;
            byte[,] tabcombi;
            List<string> listtab = new List<string>();
            string strresult = "";
            double TotCote = 0;
            int count = 0;

            strresult = "";
            listtab.Clear();
            MyDic.Clear();
            for (int i = 0; i < 20; i++)
            {
                tabnbr[i] = 0;
            }
            for (int k = 0; k < Nbmax; k++)
            {
                tabpanier[k] = "";
            }


            tabcombi = Pelvonia.BLL.Combinaison.PronosPress.CreateCombiJeuKForPropo(p_prono1);


            // C(8,5) = 8 × 7 × 6 × 5 × 4 / 120 = 56 rows read from the CreateCombiJeuKForPropo
            // table.
            Nbcombi = n * (n - 1) * (n - 2) * (n - 3) * (n - 4) / 120;
            for (int i = 0; i < Nbcombi; i++)
            {
                for (int x = 0; x < 5; x++)
                {
                    // Five values are added per row before the label is taken, so sums run higher
                    // than in the TIERCE and QUARTE versions and land in lower paniers.
                    TotCote += (p_cotes[tabcombi[i, x] - 1]);
                }


                listtab.Add("P" + Math.Floor(((100 - TotCote + 200) / 10 * 10) / 10));
                TotCote = 0;
            }

            foreach (var item in listtab)
            {
                if (item == "PXX")
                    tabnbr[0]++;
                if (item == "P12")
                    tabnbr[1]++;
                if (item == "P13")
                    tabnbr[2]++;
                if (item == "P14")
                    tabnbr[3]++;
                if (item == "P15")
                    tabnbr[4]++;
                if (item == "P16")
                    tabnbr[5]++;
                if (item == "P17")
                    tabnbr[6]++;
                if (item == "P18")
                    tabnbr[7]++;
                if (item == "P19")
                    tabnbr[8]++;
                if (item == "P20")
                    tabnbr[9]++;
                if (item == "P21")
                    tabnbr[10]++;
                if (item == "P22")
                    tabnbr[11]++;
                if (item == "P23")
                    tabnbr[12]++;
                if (item == "P24")
                    tabnbr[13]++;
                if (item == "P25")
                    tabnbr[14]++;
                if (item == "P26")
                    tabnbr[15]++;
                if (item == "P27")
                    tabnbr[16]++;
                if (item == "P28")
                    tabnbr[17]++;
                if (item == "P29")
                    tabnbr[18]++;
                if (item == "P30")
                    tabnbr[19]++;
            }

            MyDic.Add("PXX", tabnbr[0]);
            MyDic.Add("P12", tabnbr[1]);
            MyDic.Add("P13", tabnbr[2]);
            MyDic.Add("P14", tabnbr[3]);
            MyDic.Add("P15", tabnbr[4]);
            MyDic.Add("P16", tabnbr[5]);
            MyDic.Add("P17", tabnbr[6]);
            MyDic.Add("P18", tabnbr[7]);
            MyDic.Add("P19", tabnbr[8]);
            MyDic.Add("P20", tabnbr[9]);
            MyDic.Add("P21", tabnbr[10]);
            MyDic.Add("P22", tabnbr[11]);
            MyDic.Add("P23", tabnbr[12]);
            MyDic.Add("P24", tabnbr[13]);
            MyDic.Add("P25", tabnbr[14]);
            MyDic.Add("P26", tabnbr[15]);
            MyDic.Add("P27", tabnbr[16]);
            MyDic.Add("P28", tabnbr[17]);
            MyDic.Add("P29", tabnbr[18]);
            MyDic.Add("P30", tabnbr[19]);

            count = 0;
            for (int k = 0; k < Nbmax; k++)
            {
                tabpanier[k] = "";
            }

            foreach (var kvp in MyDic.OrderByDescending(p => p.Value).Take(Nbmax))
            {
                tabpanier[count] = kvp.Key;
                count++;
            }

            foreach (var athing in tabpanier)
            {
                strresult += " " + athing;
            }

            // The K transform applies the same rule sequence as TransformPropoPanierQ.
            strresult = TransformPropoPanierK(strresult);

            return strresult;

        }

        /// <summary>
        /// Propise des panier voisins pour les Tierces : 12,13,14,15 et 18,19,20,21
        /// </summary>
        public static string TransformPropoPanierT(string InString)
        {
            // num2_panier is the target panier being probed for a free slot and num1_panier is the
            // source label being moved; the four blocks run in order, and each works on the string
            // left by the ones before it.
            byte num2_panier;
            byte num1_panier;

            // Moves P12–P15 upward: each one present, in ascending order, goes to the first panier
            // from 18 up that is not already in the string.
            if (InString.Contains("P12") || InString.Contains("P13") || InString.Contains("P14") || InString.Contains("P15"))
            {
                num2_panier = 18; num1_panier = 12;
                // Worked example: " P13 P18 P19 P17 P16 P20" — 18, 19 and 20 are taken so num2
                // reaches 21; P12 is absent so num1 moves to 13, and P13 becomes P21.
                while (InString.Contains("P12") || InString.Contains("P13") || InString.Contains("P14") || InString.Contains("P15"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("P" + num1_panier))
                        {
                            // Replace changes every copy of the label, which is one copy here
                            // because the ranked list holds unique keys; both counters then
                            // advance, so the next source goes to the next target.
                            InString = InString.Replace("P" + num1_panier, "P" + num2_panier);
                            num1_panier++;
                            num2_panier++;
                        }
                        else
                        {
                            // The current source label is absent, so only the source moves on; the
                            // target stays free for the next label that is present.
                            num1_panier++;
                        }
                    }
                    else
                    {
                        // The target panier is already in the string, so the next one up is tried
                        // and no two entries end with the same label.
                        num2_panier++;
                    }
                }
            }

            // Moves P29 and P30 downward: each goes, in ascending order, to the first panier from
            // 28 down that is not in the string; e.g. " P30 P18 ..." without P28 turns P30 into
            // P28.
            if (InString.Contains("P29") || InString.Contains("P30"))
            {
                num2_panier = 28; num1_panier = 29;
                while (InString.Contains("P29") || InString.Contains("P30"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("P" + num1_panier))
                        {
                            InString = InString.Replace("P" + num1_panier, "P" + num2_panier);
                            num1_panier++;
                            num2_panier--;
                        }
                        else
                        {
                            num1_panier++;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }
                }
            }

            // Runs after the low and high moves, so slots they filled are skipped: "PXX" takes the
            // highest free panier at or below 19, e.g. P17 when P19 and P18 are present.
            if (InString.Contains("PXX"))
            {
                num2_panier = 19;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier--;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }
                }
            }

            // Runs last because the "PXX" step can produce P16 when 19, 18 and 17 are taken; P16
            // then moves to the first free panier from 17 up.
            if (InString.Contains("P16"))
            {
                num2_panier = 17;
                while (InString.Contains("P16"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("P16"))
                        {
                            InString = InString.Replace("P16", "P" + num2_panier);
                            num2_panier++;
                        }
                    }
                    else
                    {
                        num2_panier++;
                    }
                }
            }

            // Labels keep the original ranking positions; only their numbers change.
            return InString;
        }

        /// <summary>
        /// Propise des panier voisins pour les Quartés
        /// </summary>
        public static string TransformPropoPanierQ(string InString)
        {
            // Applies a fixed sequence of rules in which P12 and then "PXX" may be moved to a free
            // panier; each rule tests the string left by the earlier ones, so order changes the
            // result, and the first rule that moves a label leaves nothing for the later rules on
            // that label.
            byte num2_panier;
            byte num1_panier;

            //12/13/14
            byte Cpt_bypanier = 0;
            if (InString.Contains("P12")) { Cpt_bypanier++; }
            if (InString.Contains("P13")) { Cpt_bypanier++; }
            if (InString.Contains("P14")) { Cpt_bypanier++; }
            // Rule 1: with at least two of P12, P13 and P14, P12 goes to the first free panier
            // from 16 down; e.g. " P12 P13 P17 P18 P19 P20" turns P12 into P16.
            if (Cpt_bypanier >= 2)
            {
                num2_panier = 16; num1_panier = 12;
                // num1_panier stays 12 throughout, so only P12 is moved; if P13 and P14 are
                // present without P12 the loop does not run.
                while (InString.Contains("P12"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("P" + num1_panier))
                        {
                            InString = InString.Replace("P" + num1_panier, "P" + num2_panier);
                            num2_panier--;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }
                }
            }

            //15,16,17,18,19
            Cpt_bypanier = 0;
            if (InString.Contains("P15")) { Cpt_bypanier++; }
            if (InString.Contains("P16")) { Cpt_bypanier++; }
            if (InString.Contains("P17")) { Cpt_bypanier++; }
            if (InString.Contains("P18")) { Cpt_bypanier++; }
            if (InString.Contains("P19")) { Cpt_bypanier++; }
            if (Cpt_bypanier >= 2)
            {
                // Rule 2: with at least two of P15 to P19, a remaining P12 goes to the first free
                // panier from 20 up.
                num2_panier = 20; num1_panier = 12;
                while (InString.Contains("P12"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("P" + num1_panier))
                        {
                            InString = InString.Replace("P" + num1_panier, "P" + num2_panier);
                            num2_panier++;
                        }
                    }
                    else
                    {
                        num2_panier++;
                    }
                }
            }

            //12 ET 16
            Cpt_bypanier = 0;
            if (InString.Contains("P12")) { Cpt_bypanier++; }
            if (InString.Contains("P16")) { Cpt_bypanier++; }
            // Rule 3: when P12 and P16 are both present, P12 goes to the first free panier from 21
            // down.
            if (Cpt_bypanier == 2)
            {
                num2_panier = 21; num1_panier = 12;
                while (InString.Contains("P12"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("P" + num1_panier))
                        {
                            InString = InString.Replace("P" + num1_panier, "P" + num2_panier);
                            num2_panier--;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }
                }
            }

            //12 ET 19
            Cpt_bypanier = 0;
            if (InString.Contains("P12")) { Cpt_bypanier++; }
            if (InString.Contains("P19")) { Cpt_bypanier++; }
            // Rule 4: when P12 and P19 are both present, P12 goes to the first free panier from 23
            // up.
            if (Cpt_bypanier == 2)
            {
                num2_panier = 23; num1_panier = 12;
                while (InString.Contains("P12"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("P" + num1_panier))
                        {
                            InString = InString.Replace("P" + num1_panier, "P" + num2_panier);
                            num2_panier++;
                        }
                    }
                    else
                    {
                        num2_panier++;
                    }
                }
            }

            //12/13/14/15
            Cpt_bypanier = 0;
            if (InString.Contains("P12")) { Cpt_bypanier++; }
            if (InString.Contains("P13")) { Cpt_bypanier++; }
            if (InString.Contains("P14")) { Cpt_bypanier++; }
            if (InString.Contains("P15")) { Cpt_bypanier++; }
            // Rule 5: with at least three of P12 to P15, P12 goes to the first free panier from 23
            // up.
            if (Cpt_bypanier >= 3)
            {
                num2_panier = 23; num1_panier = 12;
                while (InString.Contains("P12"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("P" + num1_panier))
                        {
                            InString = InString.Replace("P" + num1_panier, "P" + num2_panier);
                            num2_panier++;
                        }
                    }
                    else
                    {
                        num2_panier++;
                    }
                }
            }

            //20,21,22,23,24,25,26,27,28,29
            Cpt_bypanier = 0;
            if (InString.Contains("P20")) { Cpt_bypanier++; }
            if (InString.Contains("P21")) { Cpt_bypanier++; }
            if (InString.Contains("P22")) { Cpt_bypanier++; }
            if (InString.Contains("P23")) { Cpt_bypanier++; }
            if (InString.Contains("P24")) { Cpt_bypanier++; }
            if (InString.Contains("P25")) { Cpt_bypanier++; }
            if (InString.Contains("P26")) { Cpt_bypanier++; }
            if (InString.Contains("P27")) { Cpt_bypanier++; }
            if (InString.Contains("P28")) { Cpt_bypanier++; }
            if (InString.Contains("P29")) { Cpt_bypanier++; }
            // Rule 6: with at least four of P20 to P29, P12 goes to the first free panier from 25
            // down; earlier rules may have added to that count by moving P12 into this range.
            if (Cpt_bypanier >= 4)
            {
                num2_panier = 25; num1_panier = 12;
                while (InString.Contains("P12"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("P" + num1_panier))
                        {
                            InString = InString.Replace("P" + num1_panier, "P" + num2_panier);
                            num2_panier--;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }
                }
            }

            //pxx en fct
            //20,21,22,23,24,25,26,27,28,29
            bool trouvpxx = false;
            Cpt_bypanier = 0;
            if (InString.Contains("P20")) { Cpt_bypanier++; }
            if (InString.Contains("P21")) { Cpt_bypanier++; }
            if (InString.Contains("P22")) { Cpt_bypanier++; }
            if (InString.Contains("P23")) { Cpt_bypanier++; }
            if (InString.Contains("P24")) { Cpt_bypanier++; }
            if (InString.Contains("P25")) { Cpt_bypanier++; }
            if (InString.Contains("P26")) { Cpt_bypanier++; }
            if (InString.Contains("P27")) { Cpt_bypanier++; }
            if (InString.Contains("P28")) { Cpt_bypanier++; }
            if (InString.Contains("P29")) { Cpt_bypanier++; }
            // The "PXX" rules start here: with at least four of P20 to P29, "PXX" goes to the
            // first free panier from 27 down.
            if (Cpt_bypanier >= 4)
            {
                num2_panier = 27;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier--;
                            // trouvpxx records that some rule moved "PXX", which turns off the
                            // fallback at the end.
                            trouvpxx = true;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }
                }
            }

            //P19 et PXX
            Cpt_bypanier = 0;
            if (InString.Contains("PXX")) { Cpt_bypanier++; }
            if (InString.Contains("P19")) { Cpt_bypanier++; }
            // When "PXX" and P19 are both present, "PXX" goes to the first free panier from 22 up;
            // once moved, the later "== 2" tests cannot match again.
            if (Cpt_bypanier == 2)
            {
                num2_panier = 22;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier++;
                            trouvpxx = true;
                        }
                    }
                    else
                    {
                        num2_panier++;
                    }
                }
            }

            //P18 et PXX
            Cpt_bypanier = 0;
            if (InString.Contains("PXX")) { Cpt_bypanier++; }
            if (InString.Contains("P18")) { Cpt_bypanier++; }
            // When "PXX" and P18 are both present, "PXX" goes to the first free panier from 27
            // down.
            if (Cpt_bypanier == 2)
            {
                num2_panier = 27;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier--;
                            trouvpxx = true;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }
                }
            }

            //P17 et PXX
            Cpt_bypanier = 0;
            if (InString.Contains("PXX")) { Cpt_bypanier++; }
            if (InString.Contains("P17")) { Cpt_bypanier++; }
            // When "PXX" and P17 are both present, "PXX" goes to the first free panier from 25
            // down.
            if (Cpt_bypanier == 2)
            {
                num2_panier = 25;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier--;
                            trouvpxx = true;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }
                }
            }

            //P16 et PXX
            Cpt_bypanier = 0;
            if (InString.Contains("PXX")) { Cpt_bypanier++; }
            if (InString.Contains("P16")) { Cpt_bypanier++; }
            // When "PXX" and P16 are both present, "PXX" goes to the first free panier from 21 up.
            if (Cpt_bypanier == 2)
            {
                num2_panier = 21;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier++;
                            trouvpxx = true;
                        }
                    }
                    else
                    {
                        num2_panier++;
                    }
                }
            }

            //P15 et PXX
            Cpt_bypanier = 0;
            if (InString.Contains("PXX")) { Cpt_bypanier++; }
            if (InString.Contains("P15")) { Cpt_bypanier++; }
            // When "PXX" and P15 are both present, "PXX" goes to the first free panier from 19
            // down.
            if (Cpt_bypanier == 2)
            {
                num2_panier = 19;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier--;
                            trouvpxx = true;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }
                }
            }

            //13,14,15 et PXX
            Cpt_bypanier = 0;
            if (InString.Contains("PXX")) { Cpt_bypanier++; }
            if (InString.Contains("P13")) { Cpt_bypanier++; }
            if (InString.Contains("P14")) { Cpt_bypanier++; }
            // The count can reach 2 from P13 and P14 alone, but the loop needs "PXX", so only
            // "PXX" with P13 or P14 moves it, to the first free panier from 23 down.
            if (Cpt_bypanier >= 2)
            {
                num2_panier = 23;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier--;
                            trouvpxx = true;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }

                }
            }

            //PXX seulement
            if (trouvpxx == false)
            {
                // Fallback when no earlier rule moved "PXX": it takes the first free panier from
                // 18 down; if the string never held "PXX" the loop does not run.
                num2_panier = 18;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier--;

                        }
                    }
                    else
                    {
                        num2_panier--;
                    }

                }
            }

            // P12 is left unchanged when none of its rules matched.
            return InString;
        }

        /// <summary>
        /// Propise des panier voisins pour les KINTE et KINTE+
        /// </summary>
        public static string TransformPropoPanierK(string InString)
        {
            // Applies the same rules, thresholds and start values as TransformPropoPanierQ, in the
            // same order, so the QUARTE and QUINTE proposals are adjusted the same way.
            byte num2_panier;
            byte num1_panier;

            //12/13/14
            byte Cpt_bypanier = 0;
            if (InString.Contains("P12")) { Cpt_bypanier++; }
            if (InString.Contains("P13")) { Cpt_bypanier++; }
            if (InString.Contains("P14")) { Cpt_bypanier++; }
            // As in the Q transform, only P12 moves here because num1_panier never changes.
            if (Cpt_bypanier >= 2)
            {
                num2_panier = 16; num1_panier = 12;
                while (InString.Contains("P12"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("P" + num1_panier))
                        {
                            InString = InString.Replace("P" + num1_panier, "P" + num2_panier);
                            num2_panier--;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }
                }
            }

            //15,16,17,18,19
            Cpt_bypanier = 0;
            if (InString.Contains("P15")) { Cpt_bypanier++; }
            if (InString.Contains("P16")) { Cpt_bypanier++; }
            if (InString.Contains("P17")) { Cpt_bypanier++; }
            if (InString.Contains("P18")) { Cpt_bypanier++; }
            if (InString.Contains("P19")) { Cpt_bypanier++; }
            // This and the following P12 rules test the string after the previous rule's move, so
            // one P12 is moved by at most the first rule whose condition holds while it is still
            // present.
            if (Cpt_bypanier >= 2)
            {
                num2_panier = 20; num1_panier = 12;
                while (InString.Contains("P12"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("P" + num1_panier))
                        {
                            InString = InString.Replace("P" + num1_panier, "P" + num2_panier);
                            num2_panier++;
                        }
                    }
                    else
                    {
                        num2_panier++;
                    }
                }
            }

            //12 ET 16
            Cpt_bypanier = 0;
            if (InString.Contains("P12")) { Cpt_bypanier++; }
            if (InString.Contains("P16")) { Cpt_bypanier++; }
            if (Cpt_bypanier == 2)
            {
                num2_panier = 21; num1_panier = 12;
                while (InString.Contains("P12"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("P" + num1_panier))
                        {
                            InString = InString.Replace("P" + num1_panier, "P" + num2_panier);
                            num2_panier--;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }
                }
            }

            //12 ET 19
            Cpt_bypanier = 0;
            if (InString.Contains("P12")) { Cpt_bypanier++; }
            if (InString.Contains("P19")) { Cpt_bypanier++; }
            if (Cpt_bypanier == 2)
            {
                num2_panier = 23; num1_panier = 12;
                while (InString.Contains("P12"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("P" + num1_panier))
                        {
                            InString = InString.Replace("P" + num1_panier, "P" + num2_panier);
                            num2_panier++;
                        }
                    }
                    else
                    {
                        num2_panier++;
                    }
                }
            }

            //12/13/14/15
            Cpt_bypanier = 0;
            if (InString.Contains("P12")) { Cpt_bypanier++; }
            if (InString.Contains("P13")) { Cpt_bypanier++; }
            if (InString.Contains("P14")) { Cpt_bypanier++; }
            if (InString.Contains("P15")) { Cpt_bypanier++; }
            if (Cpt_bypanier >= 3)
            {
                num2_panier = 23; num1_panier = 12;
                while (InString.Contains("P12"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("P" + num1_panier))
                        {
                            InString = InString.Replace("P" + num1_panier, "P" + num2_panier);
                            num2_panier++;
                        }
                    }
                    else
                    {
                        num2_panier++;
                    }
                }
            }

            //20,21,22,23,24,25,26,27,28,29
            Cpt_bypanier = 0;
            if (InString.Contains("P20")) { Cpt_bypanier++; }
            if (InString.Contains("P21")) { Cpt_bypanier++; }
            if (InString.Contains("P22")) { Cpt_bypanier++; }
            if (InString.Contains("P23")) { Cpt_bypanier++; }
            if (InString.Contains("P24")) { Cpt_bypanier++; }
            if (InString.Contains("P25")) { Cpt_bypanier++; }
            if (InString.Contains("P26")) { Cpt_bypanier++; }
            if (InString.Contains("P27")) { Cpt_bypanier++; }
            if (InString.Contains("P28")) { Cpt_bypanier++; }
            if (InString.Contains("P29")) { Cpt_bypanier++; }
            if (Cpt_bypanier >= 4)
            {
                num2_panier = 25; num1_panier = 12;
                while (InString.Contains("P12"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("P" + num1_panier))
                        {
                            InString = InString.Replace("P" + num1_panier, "P" + num2_panier);
                            num2_panier--;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }
                }
            }

            //pxx en fct
            //20,21,22,23,24,25,26,27,28,29
            bool trouvpxx = false;
            Cpt_bypanier = 0;
            if (InString.Contains("P20")) { Cpt_bypanier++; }
            if (InString.Contains("P21")) { Cpt_bypanier++; }
            if (InString.Contains("P22")) { Cpt_bypanier++; }
            if (InString.Contains("P23")) { Cpt_bypanier++; }
            if (InString.Contains("P24")) { Cpt_bypanier++; }
            if (InString.Contains("P25")) { Cpt_bypanier++; }
            if (InString.Contains("P26")) { Cpt_bypanier++; }
            if (InString.Contains("P27")) { Cpt_bypanier++; }
            if (InString.Contains("P28")) { Cpt_bypanier++; }
            if (InString.Contains("P29")) { Cpt_bypanier++; }
            // The first "PXX" rule whose condition holds moves it; the later rules then find no
            // "PXX" and leave the string alone.
            if (Cpt_bypanier >= 4)
            {
                num2_panier = 27;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier--;
                            trouvpxx = true;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }
                }
            }

            //P19 et PXX
            Cpt_bypanier = 0;
            if (InString.Contains("PXX")) { Cpt_bypanier++; }
            if (InString.Contains("P19")) { Cpt_bypanier++; }
            // Ascending search from 22: if 22 and 23 are present, "PXX" becomes P24.
            if (Cpt_bypanier == 2)
            {
                num2_panier = 22;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier++;
                            trouvpxx = true;
                        }
                    }
                    else
                    {
                        num2_panier++;
                    }
                }
            }

            //P18 et PXX
            Cpt_bypanier = 0;
            if (InString.Contains("PXX")) { Cpt_bypanier++; }
            if (InString.Contains("P18")) { Cpt_bypanier++; }
            if (Cpt_bypanier == 2)
            {
                num2_panier = 27;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier--;
                            trouvpxx = true;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }
                }
            }

            //P17 et PXX
            Cpt_bypanier = 0;
            if (InString.Contains("PXX")) { Cpt_bypanier++; }
            if (InString.Contains("P17")) { Cpt_bypanier++; }
            if (Cpt_bypanier == 2)
            {
                num2_panier = 25;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier--;
                            trouvpxx = true;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }
                }
            }

            //P16 et PXX
            Cpt_bypanier = 0;
            if (InString.Contains("PXX")) { Cpt_bypanier++; }
            if (InString.Contains("P16")) { Cpt_bypanier++; }
            if (Cpt_bypanier == 2)
            {
                num2_panier = 21;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier++;
                            trouvpxx = true;
                        }
                    }
                    else
                    {
                        num2_panier++;
                    }
                }
            }

            //P15 et PXX
            Cpt_bypanier = 0;
            if (InString.Contains("PXX")) { Cpt_bypanier++; }
            if (InString.Contains("P15")) { Cpt_bypanier++; }
            if (Cpt_bypanier == 2)
            {
                num2_panier = 19;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier--;
                            trouvpxx = true;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }
                }
            }

            //13,14,15 et PXX
            Cpt_bypanier = 0;
            if (InString.Contains("PXX")) { Cpt_bypanier++; }
            if (InString.Contains("P13")) { Cpt_bypanier++; }
            if (InString.Contains("P14")) { Cpt_bypanier++; }
            // As in the Q transform, P13 and P14 without "PXX" reach the count but do nothing,
            // because the loop needs "PXX".
            if (Cpt_bypanier >= 2)
            {
                num2_panier = 23;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier--;
                            trouvpxx = true;
                        }
                    }
                    else
                    {
                        num2_panier--;
                    }

                }
            }

            //PXX seulement
            if (trouvpxx == false)
            {
                // Fallback for a "PXX" that no earlier rule moved: the first free panier from 18
                // down, e.g. P17 when P18 is present.
                num2_panier = 18;
                while (InString.Contains("PXX"))
                {
                    if (!InString.Contains("P" + num2_panier))
                    {
                        if (InString.Contains("PXX"))
                        {
                            InString = InString.Replace("PXX", "P" + num2_panier);
                            num2_panier--;

                        }
                    }
                    else
                    {
                        num2_panier--;
                    }

                }
            }

            // Returns the six labels in their ranked positions, with the moved ones renamed.
            return InString;
        }

    }
}
