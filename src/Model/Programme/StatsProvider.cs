/*
 * Computes statistics over the Courses table of an OleDb database for one game (TIERCE, QUARTE or
 * QUINTE), limited to one month of one year or to a whole year. Each method opens its own
 * connection from DbAccess.getConnection, runs one query with positional parameters, reads the
 * rows once, then closes the reader and then the connection. Every method except GetStatNum picks
 * the column whose suffix matches the game (T, Q or K) and sorts its codes into fixed buckets: P12
 * to P30, G1 to G7, or S90, S75, S55, S20 and S03. Counting methods return raw tallies in a Stat,
 * bar methods return those tallies as percentages of the rows counted, and curve methods return
 * one dated point per race in date order. GetStatNum parses the Arrivee field instead and
 * classifies each race by its longest run of consecutive numbers.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using OUTSIDER.BusinessFacade.Combinaison;
using OUTSIDER.BusinessFacade.Course;
using System.Linq;

namespace EVVOTIX.Model.Programme
{
    /// <summary>
    /// The class declares no fields, so each call depends only on its arguments and the database,
    /// and calls do not affect one another. The game picks the column in the same way throughout:
    /// TIERCE, QUARTE and QUINTE map to the suffixes T, Q and K. Outside GetStatNum, a Jeu value
    /// other than those three matches none of the three tests, so the query text stays the empty
    /// string it starts as.
    /// </summary>
    public static class StatsProvider
    {
        /**********Sortie Paniers*********/
        /*
         * Stat par mois - Barres
         */
        public static List<KeyValuePair<string, double>> GetStatPaniersBarre(Jeu p_Jeu, string p_mois, string p_year)
        {
            // Twenty buckets. Indices 0 to 18 hold the codes P12 to P30 in order, so the index is
            // the code number minus 12, and index 19 takes every other nonempty code. The array is
            // double, so dividing a bucket by the int total later on is a floating-point division
            // and not an integer one.
            double[] taStatPaniers = new double[20];
            string sLignePanier = "";
            // Counts only the rows whose column holds a nonempty code, and this is the divisor of
            // every percentage. A row that is DBNull or empty raises neither this total nor any
            // bucket.
            int iTot = 0;
            string sReq = "";

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            // The method opens the connection it receives from DbAccess and closes it at the end,
            // so each call works on its own open connection.
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //Chaine SQL à exécuter

            //#### TIERCE ####
            if (p_Jeu == Jeu.TIERCE)
            {
                // The month-and-year queries have two ? placeholders. OleDb binds these by
                // position and not by name, so the month parameter must be added before the year
                // parameter. The names "@mois" and "@year" serve only as labels.
                sReq = "select PanierT from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //#### QUARTE ####
            if (p_Jeu == Jeu.QUARTE)
            {
                sReq = "select PanierQ from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //#### QUINTE ####
            if (p_Jeu == Jeu.QUINTE)
            {
                sReq = "select PanierK from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //Exécution de la requête
            OleDbCommand sqlCmd = new OleDbCommand(sReq, cnnBDD);
            // A null month or year is bound as an empty string, so the query always receives both
            // values in the order of the placeholders.
            sqlCmd.Parameters.AddWithValue("@mois", p_mois ?? "");
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            // The reader returns the one selected column for each race of the chosen month and
            // year. It stays open until every row has been tallied.
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Initialisation des données
            for (byte i = 0; i < 20; i++)
            {
                taStatPaniers[i] = 0;
            }

            //Traiter chaque enregistrement
            while (DataReader.Read())
            {
                // DBNull becomes "", so the test below skips races that have no code. The switch
                // compares whole strings exactly and with case, so "p12" or "P12 " is not matched
                // and falls into the catch-all bucket.
                sLignePanier = ((DataReader[0] == DBNull.Value) ? "" : DataReader[0].ToString());
                if (sLignePanier != "")
                {
                    // The total goes up before the switch, and the switch has a default case, so
                    // each nonempty row adds one to iTot and one to exactly one bucket. The twenty
                    // buckets therefore always add up to iTot.
                    iTot++;
                    switch (sLignePanier)
                    {
                        case "P12":
                            taStatPaniers[0]++;
                            break;
                        case "P13":
                            taStatPaniers[1]++;
                            break;
                        case "P14":
                            taStatPaniers[2]++;
                            break;
                        case "P15":
                            taStatPaniers[3]++;
                            break;
                        case "P16":
                            taStatPaniers[4]++;
                            break;
                        case "P17":
                            taStatPaniers[5]++;
                            break;
                        case "P18":
                            taStatPaniers[6]++;
                            break;
                        case "P19":
                            taStatPaniers[7]++;
                            break;
                        case "P20":
                            taStatPaniers[8]++;
                            break;
                        case "P21":
                            taStatPaniers[9]++;
                            break;
                        case "P22":
                            taStatPaniers[10]++;
                            break;
                        case "P23":
                            taStatPaniers[11]++;
                            break;
                        case "P24":
                            taStatPaniers[12]++;
                            break;
                        case "P25":
                            taStatPaniers[13]++;
                            break;
                        case "P26":
                            taStatPaniers[14]++;
                            break;
                        case "P27":
                            taStatPaniers[15]++;
                            break;
                        case "P28":
                            taStatPaniers[16]++;
                            break;
                        case "P29":
                            taStatPaniers[17]++;
                            break;
                        case "P30":
                            taStatPaniers[18]++;
                            break;
                        default:
                            // Any nonempty code that is not P12 to P30 lands here, for example
                            // "P11" or "P31". It is reported under the label "PXX".
                            taStatPaniers[19]++;
                            break;
                    }
                }
            }

            //Calcul et filtrage des données
            var list = new List<KeyValuePair<string, double>>();

            // fi steps alongside i and starts at 12, so bucket i gets the label "P" plus (i + 12):
            // i = 0 gives P12 and i = 18 gives P30. At i = 19, fi is 31, so the else branch labels
            // the catch-all bucket "PXX". The largest value fi reaches is 32 after the last step,
            // which fits in a Byte.
            Byte fi = 12;
            for (byte i = 0; i < 20; i++)
            {
                if (fi < 31)
                {
                    // The percentage is rounded by passing it through text. With 3 races in bucket
                    // P15 out of 7 counted, 3 / 7 × 100 = 42.857…, which is formatted as "42.86"
                    // and parsed back to 42.86. Both the formatting and the parse use the current
                    // culture, so the decimal separator is the same each way. When iTot is 0 the
                    // division is 0 / 0, which gives NaN before it is formatted.
                    list.Add(new KeyValuePair<string, double>("P" + fi.ToString(), Convert.ToDouble(string.Format("{0:0.00}", (taStatPaniers[i] / iTot) * 100))));
                }
                else
                {
                    list.Add(new KeyValuePair<string, double>("PXX", Convert.ToDouble(string.Format("{0:0.00}", (taStatPaniers[i] / iTot) * 100))));
                }

                fi++;
            }

            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            // The list always holds 20 entries in bucket order, from P12 to PXX, and buckets with
            // no races are included at 0.
            return list;
        }

        /*
         * Stat par mois - Comptage
         */
        public static Stat GetStatSortiePaniers(Jeu p_Jeu, string p_mois, string p_year)
        {
            // Performs the same tally as the monthly bar method but returns the counts unscaled.
            // Stats receives the 20 bucket counts, with index 19 for codes outside P12 to P30, and
            // TotCourse receives the number of races that have a nonempty code.
            double[] taStatPaniers = new double[20];
            string sLignePanier = "";
            int iTot = 0;
            Stat oStat = new Stat();
            string sReq = "";

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //Chaine SQL à exécuter

            //#### TIERCE ####
            if (p_Jeu == Jeu.TIERCE)
            {
                sReq = "select PanierT from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //#### QUARTE ####
            if (p_Jeu == Jeu.QUARTE)
            {
                sReq = "select PanierQ from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //#### QUINTE ####
            if (p_Jeu == Jeu.QUINTE)
            {
                sReq = "select PanierK from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //Exécution de la requête
            OleDbCommand sqlCmd = new OleDbCommand(sReq, cnnBDD);
            // The month is added before the year to match the order of the two ? placeholders in
            // the query.
            sqlCmd.Parameters.AddWithValue("@mois", p_mois ?? "");
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Initialisation des données
            for (byte i = 0; i < 20; i++)
            {
                taStatPaniers[i] = 0;
            }

            //Traiter chaque enregistrement
            while (DataReader.Read())
            {
                // A race with no code is skipped completely and is not counted in TotCourse. A
                // caller that divides Stats by TotCourse therefore gets shares of coded races
                // only.
                sLignePanier = ((DataReader[0] == DBNull.Value) ? "" : DataReader[0].ToString());
                if (sLignePanier != "")
                {
                    // The switch below has a default case, so every row counted here also raises
                    // exactly one of the 20 buckets.
                    iTot++;
                    switch (sLignePanier)
                    {
                        case "P12":
                            taStatPaniers[0]++;
                            break;
                        case "P13":
                            taStatPaniers[1]++;
                            break;
                        case "P14":
                            taStatPaniers[2]++;
                            break;
                        case "P15":
                            taStatPaniers[3]++;
                            break;
                        case "P16":
                            taStatPaniers[4]++;
                            break;
                        case "P17":
                            taStatPaniers[5]++;
                            break;
                        case "P18":
                            taStatPaniers[6]++;
                            break;
                        case "P19":
                            taStatPaniers[7]++;
                            break;
                        case "P20":
                            taStatPaniers[8]++;
                            break;
                        case "P21":
                            taStatPaniers[9]++;
                            break;
                        case "P22":
                            taStatPaniers[10]++;
                            break;
                        case "P23":
                            taStatPaniers[11]++;
                            break;
                        case "P24":
                            taStatPaniers[12]++;
                            break;
                        case "P25":
                            taStatPaniers[13]++;
                            break;
                        case "P26":
                            taStatPaniers[14]++;
                            break;
                        case "P27":
                            taStatPaniers[15]++;
                            break;
                        case "P28":
                            taStatPaniers[16]++;
                            break;
                        case "P29":
                            taStatPaniers[17]++;
                            break;
                        case "P30":
                            taStatPaniers[18]++;
                            break;
                        default:
                            // Any nonempty code other than P12 to P30 is counted here, at index
                            // 19.
                            taStatPaniers[19]++;
                            break;
                    }
                }
            }

            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            // Here TotCourse always equals the sum of Stats, because each counted row raises
            // exactly one bucket.
            oStat.TotCourse = iTot;
            // The array the loop filled is passed to the Stat as it is, so the caller receives the
            // raw counts and not percentages.
            oStat.Stats = taStatPaniers;

            return oStat;
        }

        /*
         * Stat par année - Comptage
         */
        public static Stat GetStatSortiePaniers(Jeu p_Jeu, string p_year)
        {
            // Yearly version of the count. The buckets are the same, and only the WHERE clause
            // changes: it drops the month test, so the command has a single placeholder.
            double[] taStatPaniers = new double[20];
            string sLignePanier = "";
            int iTot = 0;
            Stat oStat = new Stat();
            string sReq = "";

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //Chaine SQL à exécuter

            //#### TIERCE ####
            if (p_Jeu == Jeu.TIERCE)
            {
                sReq = "select PanierT from Courses where year(datecourse)=?";
            }

            //#### QUARTE ####
            if (p_Jeu == Jeu.QUARTE)
            {
                sReq = "select PanierQ from Courses where year(datecourse)=?";
            }

            //#### QUINTE ####
            if (p_Jeu == Jeu.QUINTE)
            {
                sReq = "select PanierK from Courses where year(datecourse)=?";
            }

            //Exécution de la requête
            OleDbCommand sqlCmd = new OleDbCommand(sReq, cnnBDD);
            // Only one parameter is bound, which matches the single ? in the year-only queries. A
            // null year is bound as an empty string.
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Initialisation des données
            for (byte i = 0; i < 20; i++)
            {
                taStatPaniers[i] = 0;
            }

            //Traiter chaque enregistrement
            while (DataReader.Read())
            {
                // A DBNull code becomes "" and is skipped by the test below, as in the monthly
                // count.
                sLignePanier = ((DataReader[0] == DBNull.Value) ? "" : DataReader[0].ToString());
                if (sLignePanier != "")
                {
                    // Each nonempty row is counted once here and once in one bucket, because the
                    // default case catches every unlisted code.
                    iTot++;
                    switch (sLignePanier)
                    {
                        case "P12":
                            taStatPaniers[0]++;
                            break;
                        case "P13":
                            taStatPaniers[1]++;
                            break;
                        case "P14":
                            taStatPaniers[2]++;
                            break;
                        case "P15":
                            taStatPaniers[3]++;
                            break;
                        case "P16":
                            taStatPaniers[4]++;
                            break;
                        case "P17":
                            taStatPaniers[5]++;
                            break;
                        case "P18":
                            taStatPaniers[6]++;
                            break;
                        case "P19":
                            taStatPaniers[7]++;
                            break;
                        case "P20":
                            taStatPaniers[8]++;
                            break;
                        case "P21":
                            taStatPaniers[9]++;
                            break;
                        case "P22":
                            taStatPaniers[10]++;
                            break;
                        case "P23":
                            taStatPaniers[11]++;
                            break;
                        case "P24":
                            taStatPaniers[12]++;
                            break;
                        case "P25":
                            taStatPaniers[13]++;
                            break;
                        case "P26":
                            taStatPaniers[14]++;
                            break;
                        case "P27":
                            taStatPaniers[15]++;
                            break;
                        case "P28":
                            taStatPaniers[16]++;
                            break;
                        case "P29":
                            taStatPaniers[17]++;
                            break;
                        case "P30":
                            taStatPaniers[18]++;
                            break;
                        default:
                            // Codes outside P12 to P30 that are nonempty go to the last bucket.
                            taStatPaniers[19]++;
                            break;
                    }
                }
            }

            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            // TotCourse equals the sum of the 20 entries in Stats, because every counted row falls
            // into exactly one bucket.
            oStat.TotCourse = iTot;
            oStat.Stats = taStatPaniers;

            return oStat;
        }

        /*
         * Stat par année - Barres
         */
        public static List<KeyValuePair<string, double>> GetStatPaniersBarre(Jeu p_Jeu, string p_year)
        {
            // Yearly bar version. The rows of a whole year are tallied into the same 20 buckets
            // and then turned into percentages of the coded races of that year.
            double[] taStatPaniers = new double[20];
            string sLignePanier = "";
            int iTot = 0;
            string sReq = "";

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //Chaine SQL à exécuter

            //#### TIERCE ####
            if (p_Jeu == Jeu.TIERCE)
            {
                sReq = "select PanierT from Courses where year(datecourse)=?";
            }

            //#### QUARTE ####
            if (p_Jeu == Jeu.QUARTE)
            {
                sReq = "select PanierQ from Courses where year(datecourse)=?";
            }

            //#### QUINTE ####
            if (p_Jeu == Jeu.QUINTE)
            {
                sReq = "select PanierK from Courses where year(datecourse)=?";
            }

            //Exécution de la requête
            OleDbCommand sqlCmd = new OleDbCommand(sReq, cnnBDD);
            // Year only, so there is a single positional parameter.
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Initialisation des données
            for (byte i = 0; i < 20; i++)
            {
                taStatPaniers[i] = 0;
            }

            //Traiter chaque enregistrement
            while (DataReader.Read())
            {
                // A DBNull column becomes "" and does not count toward the yearly total.
                sLignePanier = ((DataReader[0] == DBNull.Value) ? "" : DataReader[0].ToString());
                if (sLignePanier != "")
                {
                    // Counting before the switch keeps iTot equal to the sum of the buckets,
                    // because the default case catches every code not listed.
                    iTot++;
                    switch (sLignePanier)
                    {
                        case "P12":
                            taStatPaniers[0]++;
                            break;
                        case "P13":
                            taStatPaniers[1]++;
                            break;
                        case "P14":
                            taStatPaniers[2]++;
                            break;
                        case "P15":
                            taStatPaniers[3]++;
                            break;
                        case "P16":
                            taStatPaniers[4]++;
                            break;
                        case "P17":
                            taStatPaniers[5]++;
                            break;
                        case "P18":
                            taStatPaniers[6]++;
                            break;
                        case "P19":
                            taStatPaniers[7]++;
                            break;
                        case "P20":
                            taStatPaniers[8]++;
                            break;
                        case "P21":
                            taStatPaniers[9]++;
                            break;
                        case "P22":
                            taStatPaniers[10]++;
                            break;
                        case "P23":
                            taStatPaniers[11]++;
                            break;
                        case "P24":
                            taStatPaniers[12]++;
                            break;
                        case "P25":
                            taStatPaniers[13]++;
                            break;
                        case "P26":
                            taStatPaniers[14]++;
                            break;
                        case "P27":
                            taStatPaniers[15]++;
                            break;
                        case "P28":
                            taStatPaniers[16]++;
                            break;
                        case "P29":
                            taStatPaniers[17]++;
                            break;
                        case "P30":
                            taStatPaniers[18]++;
                            break;
                        default:
                            taStatPaniers[19]++;
                            break;
                    }
                }
            }

            //Calcul et filtrage des données
            var list = new List<KeyValuePair<string, double>>();

            // The labels come out as in the monthly version: P12 to P30 for indices 0 to 18, and
            // PXX for index 19, where fi has reached 31.
            Byte fi = 12;
            for (byte i = 0; i < 20; i++)
            {
                if (fi < 31)
                {
                    // Example: 40 coded races in the year with 10 of them P20 gives 10 / 40 × 100
                    // = 25, which is formatted as "25.00" and stored as 25 under the label P20.
                    list.Add(new KeyValuePair<string, double>("P" + fi.ToString(), Convert.ToDouble(string.Format("{0:0.00}", (taStatPaniers[i] / iTot) * 100))));
                }
                else
                {
                    list.Add(new KeyValuePair<string, double>("PXX", Convert.ToDouble(string.Format("{0:0.00}", (taStatPaniers[i] / iTot) * 100))));
                }

                fi++;
            }

            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            // As in the monthly version, the list has 20 entries in bucket order and empty buckets
            // are included at 0.
            return list;
        }

        /**********Sortie Paniers*********/


        /*
         * Stat par année - Courbes
         */
        public static List<KeyValuePair<DateTime, double?>> GetStatPanierCourbeYear(Jeu p_Jeu, string p_year)
        {
            // Builds a time series and not a tally. Each race of the year becomes one point whose
            // x value is its date and whose y value is derived from its code, so the result has as
            // many points as the query returns rows.
            string sLignePanier = "";
            string sReq = "";

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //Chaine SQL à exécuter

            //#### TIERCE ####
            if (p_Jeu == Jeu.TIERCE)
            {
                // ORDER BY datecourse returns the points in date order. The list is built in that
                // order and is not sorted afterwards. The date is the second column and is read
                // below as DataReader[1].
                sReq = "select PanierT,datecourse from Courses where year(datecourse)=? ORDER BY datecourse";
            }

            //#### QUARTE ####
            if (p_Jeu == Jeu.QUARTE)
            {
                sReq = "select PanierQ,datecourse from Courses where year(datecourse)=? ORDER BY datecourse";
            }

            //#### QUINTE ####
            if (p_Jeu == Jeu.QUINTE)
            {
                sReq = "select PanierK,datecourse from Courses where year(datecourse)=? ORDER BY datecourse";
            }

            //Exécution de la requête
            OleDbCommand sqlCmd = new OleDbCommand(sReq, cnnBDD);
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Filtrage des données
            var values = new List<KeyValuePair<DateTime, double?>>();
            // Every branch of the switch below assigns this variable, so no value carries over
            // from one row to the next.
            double? StatPaniers = 0.0f;

            //Traiter chaque enregistrement
            while (DataReader.Read())
            {
                // DBNull and an empty string both become "", which the switch maps to null.
                sLignePanier = ((DataReader[0] == DBNull.Value) || DataReader[0].ToString() == "" ) ? "" : DataReader[0].ToString();
                // Each code Pn is mapped to n × 10, so P12 is plotted at 120 and P30 at 300,
                // keeping the codes in numeric order on the y axis.
                switch (sLignePanier)
                {
                    case "P12":
                        StatPaniers = 120;
                        break;
                    case "P13":
                        StatPaniers = 130;
                        break;
                    case "P14":
                        StatPaniers = 140;
                        break;
                    case "P15":
                        StatPaniers = 150;
                        break;
                    case "P16":
                        StatPaniers = 160;
                        break;
                    case "P17":
                        StatPaniers = 170;
                        break;
                    case "P18":
                        StatPaniers = 180;
                        break;
                    case "P19":
                        StatPaniers = 190;
                        break;
                    case "P20":
                        StatPaniers = 200;
                        break;
                    case "P21":
                        StatPaniers = 210;
                        break;
                    case "P22":
                        StatPaniers = 220;
                        break;
                    case "P23":
                        StatPaniers = 230;
                        break;
                    case "P24":
                        StatPaniers = 240;
                        break;
                    case "P25":
                        StatPaniers = 250;
                        break;
                    case "P26":
                        StatPaniers = 260;
                        break;
                    case "P27":
                        StatPaniers = 270;
                        break;
                    case "P28":
                        StatPaniers = 280;
                        break;
                    case "P29":
                        StatPaniers = 290;
                        break;
                    case "P30":
                        StatPaniers = 300;
                        break;
                    //Pas de panier
                    case "":
                        // A race without a code still produces a point, with a null y value, so
                        // the series keeps one entry per race.
                        StatPaniers = null;
                        break;
                    default:
                        // Any other nonempty code is plotted at 110, just below the P12 level of
                        // 120.
                        StatPaniers = 110;
                        break;
                }
                // The x value is the race date from the second column. Two races on the same date
                // give two points with the same date.
                values.Add(new KeyValuePair<DateTime, double?>(Convert.ToDateTime(DataReader[1]), StatPaniers));

            }

            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            return values;
        }



        /*
         * Stat par année - Courbes
         */
        public static List<KeyValuePair<DateTime, double?>> GetStatGroupeCourbeYear(Jeu p_Jeu, string p_year)
        {
            // Same series shape as the basket curve, but it reads the Borne column of the chosen
            // game and maps group codes to y values.
            string sLignePanier = "";
            string sReq = "";

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //Chaine SQL à exécuter

            //#### TIERCE ####
            if (p_Jeu == Jeu.TIERCE)
            {
                // The query selects the code and the date and orders them by date, so the list
                // comes out in chronological order.
                sReq = "select BorneT,datecourse from Courses where year(datecourse)=? ORDER BY datecourse";
            }

            //#### QUARTE ####
            if (p_Jeu == Jeu.QUARTE)
            {
                sReq = "select BorneQ,datecourse from Courses where year(datecourse)=? ORDER BY datecourse";
            }

            //#### QUINTE ####
            if (p_Jeu == Jeu.QUINTE)
            {
                sReq = "select BorneK,datecourse from Courses where year(datecourse)=? ORDER BY datecourse";
            }

            //Exécution de la requête
            OleDbCommand sqlCmd = new OleDbCommand(sReq, cnnBDD);
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Filtrage des données
            var values = new List<KeyValuePair<DateTime, double?>>();
            // Each branch of the switch assigns this variable, so its initial value is never the
            // one that is used.
            double? StatGroupes = 0.0f;

            //Traiter chaque enregistrement
            while (DataReader.Read())
            {
                // A DBNull group becomes "", which the switch maps to null.
                sLignePanier = ((DataReader[0] == DBNull.Value) ? "" : DataReader[0].ToString());
                // Gn is mapped to n × 10: G1 plots at 10 and G7 at 70.
                switch (sLignePanier)
                {
                    case "G1":
                        StatGroupes = 10;
                        break;
                    case "G2":
                        StatGroupes = 20;
                        break;
                    case "G3":
                        StatGroupes = 30;
                        break;
                    case "G4":
                        StatGroupes = 40;
                        break;
                    case "G5":
                        StatGroupes = 50;
                        break;
                    case "G6":
                        StatGroupes = 60;
                        break;
                    case "G7":
                        StatGroupes = 70;
                        break;
                    case "":
                        StatGroupes = null;
                        break;
                    default:
                        // A nonempty code other than G1 to G7 is plotted at 0, below every known
                        // group. A race with no code at all gets null instead.
                        StatGroupes = 0;
                        break;
                }

                // One point is added per row, so the series has exactly as many entries as races
                // in the year.
                values.Add(new KeyValuePair<DateTime, double?>(Convert.ToDateTime(DataReader[1]), StatGroupes));

            }

            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            return values;
        }

        /*
         * Stat par mois - Barres
         */
        public static List<KeyValuePair<string, double>> GetStatGroupesBarre(Jeu p_Jeu, string p_mois, string p_year)
        {
            // Seven buckets, where the index is n − 1 for code Gn. Unlike the basket tally, there
            // is no catch-all bucket.
            double[] taStatGroupes = new double[7];
            string sLigneGroupes = "";
            int iTot = 0;
            string sReq = "";

            //G1 - G7 !!

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //Chaine SQL à exécuter

            //#### TIERCE ####
            if (p_Jeu == Jeu.TIERCE)
            {
                sReq = "select BorneT from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //#### QUARTE ####
            if (p_Jeu == Jeu.QUARTE)
            {
                sReq = "select BorneQ from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //#### QUINTE ####
            if (p_Jeu == Jeu.QUINTE)
            {
                sReq = "select BorneK from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //Exécution de la requête
            OleDbCommand sqlCmd = new OleDbCommand(sReq, cnnBDD);
            // The month is bound before the year, in the order of the ? placeholders.
            sqlCmd.Parameters.AddWithValue("@mois", p_mois ?? "");
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Initialisation des données
            for (byte i = 0; i < 7; i++)
            {
                taStatGroupes[i] = 0;
            }

            //Traiter chaque enregistrement
            while (DataReader.Read())
            {
                // DBNull becomes "" and is skipped by the test below.
                sLigneGroupes = ((DataReader[0] == DBNull.Value) ? "" : DataReader[0].ToString());
                if (sLigneGroupes != "")
                {
                    // A nonempty code outside G1 to G7 still raises iTot but matches no case, so
                    // it only increases the divisor. With 10 coded races, one of them "G9", the
                    // seven percentages add up to 90.
                    iTot++;
                    switch (sLigneGroupes)
                    {
                        case "G1":
                            taStatGroupes[0]++;
                            break;
                        case "G2":
                            taStatGroupes[1]++;
                            break;
                        case "G3":
                            taStatGroupes[2]++;
                            break;
                        case "G4":
                            taStatGroupes[3]++;
                            break;
                        case "G5":
                            taStatGroupes[4]++;
                            break;
                        case "G6":
                            taStatGroupes[5]++;
                            break;
                       case "G7":
                            taStatGroupes[6]++;
                            break;
                    }
                }
            }

            //Calcul et filtrage des données
            var list = new List<KeyValuePair<string, double>>();

            // fi starts at 1, so bucket i is labelled "G" plus (i + 1), giving seven entries from
            // G1 to G7.
            Byte fi = 1;
            for (byte i = 0; i < 7; i++)
            {

                // For example, 3 races in G2 out of 12 counted gives 3 / 12 × 100 = 25, stored as
                // 25 under the label G2. When iTot is 0 the division is 0 / 0, which is NaN.
                list.Add(new KeyValuePair<string, double>("G" + fi.ToString(), Convert.ToDouble(string.Format("{0:0.00}", (taStatGroupes[i] / iTot) * 100))));

                fi++;
            }

            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            // The list always holds seven entries in order from G1 to G7.
            return list;
        }

        /*
         * Stat par année - Barres
         */
        public static List<KeyValuePair<string, double>> GetStatGroupesBarre(Jeu p_Jeu, string p_year)
        {
            // Yearly version of the group bars. The buckets, labels and percentage rule are the
            // same, over every race of the year.
            double[] taStatGroupes = new double[7];
            string sLigneGroupes = "";
            int iTot = 0;
            string sReq = "";

            //G1 - G7 !!

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //Chaine SQL à exécuter

            //#### TIERCE ####
            if (p_Jeu == Jeu.TIERCE)
            {
                sReq = "select BorneT from Courses where year(datecourse)=?";
            }

            //#### QUARTE ####
            if (p_Jeu == Jeu.QUARTE)
            {
                sReq = "select BorneQ from Courses where year(datecourse)=?";
            }

            //#### QUINTE ####
            if (p_Jeu == Jeu.QUINTE)
            {
                sReq = "select BorneK from Courses where year(datecourse)=?";
            }

            //Exécution de la requête
            OleDbCommand sqlCmd = new OleDbCommand(sReq, cnnBDD);
            // Year only, so there is a single positional parameter.
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Initialisation des données
            for (byte i = 0; i < 7; i++)
            {
                taStatGroupes[i] = 0;
            }

            //Traiter chaque enregistrement
            while (DataReader.Read())
            {
                sLigneGroupes = ((DataReader[0] == DBNull.Value) ? "" : DataReader[0].ToString());
                // Unknown nonempty codes count in iTot but in no bucket, as in the monthly
                // version, so the seven shares can add up to less than 100.
                if (sLigneGroupes != "")
                {
                    iTot++;
                    switch (sLigneGroupes)
                    {
                        case "G1":
                            taStatGroupes[0]++;
                            break;
                        case "G2":
                            taStatGroupes[1]++;
                            break;
                        case "G3":
                            taStatGroupes[2]++;
                            break;
                        case "G4":
                            taStatGroupes[3]++;
                            break;
                        case "G5":
                            taStatGroupes[4]++;
                            break;
                        case "G6":
                            taStatGroupes[5]++;
                            break;
                        case "G7":
                            taStatGroupes[6]++;
                            break;
                    }
                }
            }

            //Calcul et filtrage des données
            var list = new List<KeyValuePair<string, double>>();

            // The labels run from G1 to G7, one per bucket index 0 to 6.
            Byte fi = 1;
            for (byte i = 0; i < 7; i++)
            {
                    // Each value is the bucket's share of coded races, rounded to two decimals by
                    // formatting and parsing in the current culture.
                    list.Add(new KeyValuePair<string, double>("G" + fi.ToString(), Convert.ToDouble(string.Format("{0:0.00}", (taStatGroupes[i] / iTot) * 100))));

                fi++;
            }

            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            return list;
        }

        /*
         * Stat par mois - Barres
         */
        public static Stat GetStatSortieGroupes(Jeu p_Jeu, string p_mois, string p_year)
        {
            // Counts groups into a Stat. Stats here has 20 entries: the counts for G1 to G7 sit at
            // indices 0 to 6, and every later entry stays 0.
            double[] taStatPaniers = new double[20];
            string sLignePanier = "";
            int iTot = 0;
            Stat oStat = new Stat();

            string sReq = "";

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //Chaine SQL à exécuter

            //#### TIERCE ####
            if (p_Jeu == Jeu.TIERCE)
            {
                sReq = "select BorneT from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //#### QUARTE ####
            if (p_Jeu == Jeu.QUARTE)
            {
                sReq = "select BorneQ from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //#### QUINTE ####
            if (p_Jeu == Jeu.QUINTE)
            {
                sReq = "select BorneK from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //Exécution de la requête
            OleDbCommand sqlCmd = new OleDbCommand(sReq, cnnBDD);
            // The month comes first, then the year, matching the placeholder order.
            sqlCmd.Parameters.AddWithValue("@mois", p_mois ?? "");
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Initialisation des données
            for (byte i = 0; i < 7; i++)
            {
                // Only the seven group slots are set here. The other thirteen slots keep the zero
                // they were created with.
                taStatPaniers[i] = 0;
            }

            //Traiter chaque enregistrement
            while (DataReader.Read())
            {
                sLignePanier = ((DataReader[0] == DBNull.Value) ? "" : DataReader[0].ToString());
                if (sLignePanier != "")
                {
                    // TotCourse counts every nonempty code, including codes outside G1 to G7 that
                    // land in no slot. The sum of Stats can therefore be less than TotCourse.
                    iTot++;
                    switch (sLignePanier)
                    {
                        case "G1":
                            taStatPaniers[0]++;
                            break;
                        case "G2":
                            taStatPaniers[1]++;
                            break;
                        case "G3":
                            taStatPaniers[2]++;
                            break;
                        case "G4":
                            taStatPaniers[3]++;
                            break;
                        case "G5":
                            taStatPaniers[4]++;
                            break;
                        case "G6":
                            taStatPaniers[5]++;
                            break;
                        case "G7":
                            taStatPaniers[6]++;
                            break;
                    }
                }
            }


            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            // TotCourse is the number of coded races. Stats holds the per-group counts, with the
            // group number minus one as the index.
            oStat.TotCourse = iTot;
            oStat.Stats = taStatPaniers;

            return oStat;
        }

        /*
         * Stat par année - Barres
         */
        public static Stat GetStatSortieGroupes(Jeu p_Jeu, string p_year)
        {
            // Yearly version of the group count. The returned layout is the same: 20 slots, with
            // G1 to G7 at indices 0 to 6 and zeros after them.
            double[] taStatPaniers = new double[20];
            string sLignePanier = "";
            int iTot = 0;
            Stat oStat = new Stat();
            string sReq = "";

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //Chaine SQL à exécuter

            //#### TIERCE ####
            if (p_Jeu == Jeu.TIERCE)
            {
                sReq = "select BorneT from Courses where year(datecourse)=?";
            }

            //#### QUARTE ####
            if (p_Jeu == Jeu.QUARTE)
            {
                sReq = "select BorneQ from Courses where year(datecourse)=?";
            }

            //#### QUINTE ####
            if (p_Jeu == Jeu.QUINTE)
            {
                sReq = "select BorneK from Courses where year(datecourse)=?";
            }

            //Exécution de la requête
            OleDbCommand sqlCmd = new OleDbCommand(sReq, cnnBDD);
            // Year only, so there is one parameter.
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Initialisation des données
            for (byte i = 0; i < 7; i++)
            {
                taStatPaniers[i] = 0;
            }

            //Traiter chaque enregistrement
            while (DataReader.Read())
            {
                sLignePanier = ((DataReader[0] == DBNull.Value) ? "" : DataReader[0].ToString());
                if (sLignePanier != "")
                {
                    // Unrecognised nonempty codes raise TotCourse without raising any slot.
                    iTot++;
                    switch (sLignePanier)
                    {
                        case "G1":
                            taStatPaniers[0]++;
                            break;
                        case "G2":
                            taStatPaniers[1]++;
                            break;
                        case "G3":
                            taStatPaniers[2]++;
                            break;
                        case "G4":
                            taStatPaniers[3]++;
                            break;
                        case "G5":
                            taStatPaniers[4]++;
                            break;
                        case "G6":
                            taStatPaniers[5]++;
                            break;
                        case "G7":
                            taStatPaniers[6]++;
                            break;
                    }
                }
            }

            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            // Stats has 20 entries, and only the first seven can be nonzero.
            oStat.TotCourse = iTot;
            oStat.Stats = taStatPaniers;

            return oStat;
        }

        /***********Simulators***********/
        /*
         * Stat par mois - Barres
         */
        public static List<KeyValuePair<string, double>> GetStatSimulatorBarre(Jeu p_Jeu, string p_mois, string p_year)
        {
            // Five buckets in the fixed order S90, S75, S55, S20, S03. The labels added to the
            // result further down follow the same order, so the case index and the label must be
            // kept in step.
            double[] taStatSimul = new double[5];
            string sLigneSimul = "";
            int iTot = 0;
            string sReq = "";

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //Chaine SQL à exécuter

            //#### TIERCE ####
            if (p_Jeu == Jeu.TIERCE)
            {
                sReq = "select SimulT from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //#### QUARTE ####
            if (p_Jeu == Jeu.QUARTE)
            {
                sReq = "select SimulQ from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //#### QUINTE ####
            if (p_Jeu == Jeu.QUINTE)
            {
                sReq = "select SimulK from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //Exécution de la requête
            OleDbCommand sqlCmd = new OleDbCommand(sReq, cnnBDD);
            // The month is bound before the year, in the order of the placeholders.
            sqlCmd.Parameters.AddWithValue("@mois", p_mois ?? "");
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Initialisation des données
            for (byte i = 0; i < 5; i++)
            {
                taStatSimul[i] = 0;
            }

            //Traiter chaque enregistrement
            while (DataReader.Read())
            {
                sLigneSimul = ((DataReader[0] == DBNull.Value) ? "" : DataReader[0].ToString());
                if (sLigneSimul != "")
                {
                    // A nonempty code other than the five listed counts in iTot only, which lowers
                    // every percentage.
                    iTot++;
                    switch (sLigneSimul)
                    {
                        case "S90":
                            taStatSimul[0]++;
                            break;
                        case "S75":
                            taStatSimul[1]++;
                            break;
                        case "S55":
                            taStatSimul[2]++;
                            break;
                        case "S20":
                            taStatSimul[3]++;
                            break;
                        case "S03":
                            taStatSimul[4]++;
                            break;
                    }
                }
            }

            //Calcul et filtrage des données
            var list = new List<KeyValuePair<string, double>>();


            // The five entries are added one by one while iCpt steps from 0 to 4, and each label
            // must match the case that fills that index in the switch. Example: 20 coded races
            // with 5 of them S55 gives index 2 = 5 / 20 × 100 = 25, reported as S55 at 25.
            int iCpt = 0;
            list.Add(new KeyValuePair<string, double>("S90", Convert.ToDouble(string.Format("{0:0.00}", (taStatSimul[iCpt] / iTot) * 100))));
            iCpt++;
            list.Add(new KeyValuePair<string, double>("S75", Convert.ToDouble(string.Format("{0:0.00}", (taStatSimul[iCpt] / iTot) * 100))));
            iCpt++;
            list.Add(new KeyValuePair<string, double>("S55", Convert.ToDouble(string.Format("{0:0.00}", (taStatSimul[iCpt] / iTot) * 100))));
            iCpt++;
            list.Add(new KeyValuePair<string, double>("S20", Convert.ToDouble(string.Format("{0:0.00}", (taStatSimul[iCpt] / iTot) * 100))));
            iCpt++;
            list.Add(new KeyValuePair<string, double>("S03", Convert.ToDouble(string.Format("{0:0.00}", (taStatSimul[iCpt] / iTot) * 100))));

            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            // The result always holds five entries, from S90 down to S03, including any at 0.
            return list;
        }

        /*
         * Stat par année - Barres
         */
        public static List<KeyValuePair<string, double>> GetStatSimulatorBarre(Jeu p_Jeu, string p_year)
        {
            // Yearly version of the bars. The same five buckets and labels are computed over every
            // race of the year.
            double[] taStatSimul = new double[5];
            string sLigneSimul = "";
            int iTot = 0;
            string sReq = "";

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //Chaine SQL à exécuter

            //#### TIERCE ####
            if (p_Jeu == Jeu.TIERCE)
            {
                sReq = "select SimulT from Courses where year(datecourse)=?";
            }

            //#### QUARTE ####
            if (p_Jeu == Jeu.QUARTE)
            {
                sReq = "select SimulQ from Courses where year(datecourse)=?";
            }

            //#### QUINTE ####
            if (p_Jeu == Jeu.QUINTE)
            {
                sReq = "select SimulK from Courses where year(datecourse)=?";
            }

            //Exécution de la requête
            OleDbCommand sqlCmd = new OleDbCommand(sReq, cnnBDD);
            // Year only, so there is a single positional parameter.
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Initialisation des données
            for (byte i = 0; i < 5; i++)
            {
                taStatSimul[i] = 0;
            }

            //Traiter chaque enregistrement
            while (DataReader.Read())
            {
                sLigneSimul = ((DataReader[0] == DBNull.Value) ? "" : DataReader[0].ToString());
                if (sLigneSimul != "")
                {
                    // As in the monthly version, a code outside the five listed enlarges the
                    // divisor without filling a bucket.
                    iTot++;
                    switch (sLigneSimul)
                    {
                        case "S90":
                            taStatSimul[0]++;
                            break;
                        case "S75":
                            taStatSimul[1]++;
                            break;
                        case "S55":
                            taStatSimul[2]++;
                            break;
                        case "S20":
                            taStatSimul[3]++;
                            break;
                        case "S03":
                            taStatSimul[4]++;
                            break;
                    }
                }
            }

            //Calcul et filtrage des données
            var list = new List<KeyValuePair<string, double>>();


            // The labels are written in the same order as the switch indices: S90 at 0, S75 at 1,
            // S55 at 2, S20 at 3 and S03 at 4.
            int iCpt = 0;
            list.Add(new KeyValuePair<string, double>("S90", Convert.ToDouble(string.Format("{0:0.00}", (taStatSimul[iCpt] / iTot) * 100))));
            iCpt++;
            list.Add(new KeyValuePair<string, double>("S75", Convert.ToDouble(string.Format("{0:0.00}", (taStatSimul[iCpt] / iTot) * 100))));
            iCpt++;
            list.Add(new KeyValuePair<string, double>("S55", Convert.ToDouble(string.Format("{0:0.00}", (taStatSimul[iCpt] / iTot) * 100))));
            iCpt++;
            list.Add(new KeyValuePair<string, double>("S20", Convert.ToDouble(string.Format("{0:0.00}", (taStatSimul[iCpt] / iTot) * 100))));
            iCpt++;
            list.Add(new KeyValuePair<string, double>("S03", Convert.ToDouble(string.Format("{0:0.00}", (taStatSimul[iCpt] / iTot) * 100))));

            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            // Five entries in fixed order, each a percentage rounded to two decimals.
            return list;
        }

        /*
         * Stat par année - Courbes
         */
        public static List<KeyValuePair<DateTime, double?>> GetStatSimulCourbeYear(Jeu p_Jeu, string p_year)
        {
            // One dated point per race of the year, with the Simul code of the chosen game mapped
            // to a y value.
            string sLigneSimulator = "";
            string sReq = "";

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //Chaine SQL à exécuter

            //#### TIERCE ####
            if (p_Jeu == Jeu.TIERCE)
            {
                // The rows come back ordered by date, and the list keeps that order.
                sReq = "select SimulT,datecourse from Courses where year(datecourse)=? ORDER BY datecourse";
            }

            //#### QUARTE ####
            if (p_Jeu == Jeu.QUARTE)
            {
                sReq = "select SimulQ,datecourse from Courses where year(datecourse)=? ORDER BY datecourse";
            }

            //#### QUINTE ####
            if (p_Jeu == Jeu.QUINTE)
            {
                sReq = "select SimulK,datecourse from Courses where year(datecourse)=? ORDER BY datecourse";
            }

            //Exécution de la requête
            OleDbCommand sqlCmd = new OleDbCommand(sReq, cnnBDD);
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Filtrage des données
            var values = new List<KeyValuePair<DateTime, double?>>();
            // Unlike the other curve methods, the switch below has no default case, so this
            // variable keeps its value between rows. A code outside the five listed repeats the
            // previous race's value, and on the first row it stays at 0.
            double? StatSimulator = 0.0f;

            //Traiter chaque enregistrement
            while (DataReader.Read())
            {
                // DBNull becomes "", which maps to null.
                sLigneSimulator = ((DataReader[0] == DBNull.Value) ? "" : DataReader[0].ToString());
                // The mapping runs from high to low: S90 is 50, S75 is 40, S55 is 30, S20 is 20
                // and S03 is 10.
                switch (sLigneSimulator)
                {
                    case "S90":
                        StatSimulator = 50;
                        break;
                    case "S75":
                        StatSimulator = 40;
                        break;
                    case "S55":
                        StatSimulator = 30;
                        break;
                    case "S20":
                        StatSimulator = 20;
                        break;
                    case "S03":
                        StatSimulator = 10;
                        break;
                    case "":
                        StatSimulator = null;
                        break;
                }

                // The point is added whatever the code, so the series has one entry per race of
                // the year.
                values.Add(new KeyValuePair<DateTime, double?>(Convert.ToDateTime(DataReader[1]), StatSimulator));

            }

            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            return values;
        }

        /*
         * Stat par mois - Barres
         */
        public static Stat GetStatSortieSimuls(Jeu p_Jeu, string p_mois, string p_year)
        {
            // Returns the five counts in Stats in the order S90, S75, S55, S20, S03. TotCourse
            // holds every race with a nonempty code, whether the code is recognised or not.
            double[] taStatSimul = new double[5];
            string sLigneSimul = "";
            int iTot = 0;
            Stat oStat = new Stat();

            string sReq = "";

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //Chaine SQL à exécuter

            //#### TIERCE ####
            if (p_Jeu == Jeu.TIERCE)
            {
                sReq = "select SimulT from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //#### QUARTE ####
            if (p_Jeu == Jeu.QUARTE)
            {
                sReq = "select SimulQ from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //#### QUINTE ####
            if (p_Jeu == Jeu.QUINTE)
            {
                sReq = "select SimulK from Courses where month(datecourse)=? and year(datecourse)=?";
            }

            //Exécution de la requête
            OleDbCommand sqlCmd = new OleDbCommand(sReq, cnnBDD);
            // The month comes first, then the year, in the order of the ? placeholders.
            sqlCmd.Parameters.AddWithValue("@mois", p_mois ?? "");
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Initialisation des données
            for (byte i = 0; i < 5; i++)
            {
                taStatSimul[i] = 0;
            }

            //Traiter chaque enregistrement
            while (DataReader.Read())
            {
                sLigneSimul = ((DataReader[0] == DBNull.Value) ? "" : DataReader[0].ToString());
                // Rows with a DBNull or empty code are left out of both the total and the buckets.
                if (sLigneSimul != "")
                {
                    iTot++;
                    switch (sLigneSimul)
                    {
                        case "S90":
                            taStatSimul[0]++;
                            break;
                        case "S75":
                            taStatSimul[1]++;
                            break;
                        case "S55":
                            taStatSimul[2]++;
                            break;
                        case "S20":
                            taStatSimul[3]++;
                            break;
                        case "S03":
                            taStatSimul[4]++;
                            break;
                    }
                }
            }


            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            // Stats can add up to less than TotCourse when some codes are not among the five
            // listed.
            oStat.TotCourse = iTot;
            oStat.Stats = taStatSimul;

            return oStat;
        }

        /*
         * Stat par année - Barres
         */
        public static Stat GetStatSortieSimuls(Jeu p_Jeu, string p_year)
        {
            // Yearly version of the Simul count, with the same five-slot layout over every race of
            // the year.
            double[] taStatSimul = new double[5];
            string sLigneSimul = "";
            int iTot = 0;
            Stat oStat = new Stat();
            string sReq = "";

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //Chaine SQL à exécuter

            //#### TIERCE ####
            if (p_Jeu == Jeu.TIERCE)
            {
                sReq = "select SimulT from Courses where year(datecourse)=?";
            }

            //#### QUARTE ####
            if (p_Jeu == Jeu.QUARTE)
            {
                sReq = "select SimulQ from Courses where year(datecourse)=?";
            }

            //#### QUINTE ####
            if (p_Jeu == Jeu.QUINTE)
            {
                sReq = "select SimulK from Courses where year(datecourse)=?";
            }

            //Exécution de la requête
            OleDbCommand sqlCmd = new OleDbCommand(sReq, cnnBDD);
            // Year only, so there is a single placeholder and a single parameter.
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Initialisation des données
            for (byte i = 0; i < 5; i++)
            {
                taStatSimul[i] = 0;
            }

            //Traiter chaque enregistrement
            while (DataReader.Read())
            {
                sLigneSimul = ((DataReader[0] == DBNull.Value) ? "" : DataReader[0].ToString());
                if (sLigneSimul != "")
                {
                    // Counted even when the switch below matches no case.
                    iTot++;
                    switch (sLigneSimul)
                    {
                        case "S90":
                            taStatSimul[0]++;
                            break;
                        case "S75":
                            taStatSimul[1]++;
                            break;
                        case "S55":
                            taStatSimul[2]++;
                            break;
                        case "S20":
                            taStatSimul[3]++;
                            break;
                        case "S03":
                            taStatSimul[4]++;
                            break;
                    }
                }
            }

            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            // TotCourse is the number of coded races in the year. Stats holds five counts in S90
            // to S03 order.
            oStat.TotCourse = iTot;
            oStat.Stats = taStatSimul;

            return oStat;
        }

        /// <summary>
        /// Classifies each race of the month by the longest run of consecutive numbers among its
        /// first iTaille Arrivee values. Stats[k] counts the races whose longest run has k steps of
        /// +1, so Stats[0] counts races with no two consecutive numbers. TotCourse counts races
        /// with a nonempty Arrivee, and each such race lands in exactly one of the five counters,
        /// so Stats always adds up to TotCourse.
        /// </summary>
        public static Stat GetStatNum(Jeu p_Jeu, string p_mois, string p_year)
        {
            // iCpt is the length in steps of the current run, and iMaxFin is the longest run seen
            // in the current race. Both are reset for each row.
            int iCpt = 0;
            int iMaxFin = 0;
            int iMaxCpt = 0;
            // The number of nonempty Arrivee rows, which is returned as TotCourse.
            int iTot = 0;
            int i0 = 0;
            int i1 = 0;
            int i2 = 0;
            int i3 = 0;
            int i4 = 0;


            Stat oStat = new Stat();
            // Five counters: index k counts races whose longest run covers k + 1 consecutive
            // numbers.
            double[] tStats = new double[5];

            //Taille du tableau
            int iTaille = 0;

            // iTaille is how many leading finishers are examined: 3, 4 or 5. Any Jeu other than
            // TIERCE or QUARTE falls into the else branch and is treated as five.
            if (p_Jeu == Jeu.TIERCE)
            {
                iTaille = 3;
            }
            else if (p_Jeu == Jeu.QUARTE)
            {
                iTaille = 4;
            }
            else
            {
                iTaille = 5;
            }

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //On recupere les nombres arrivant dans l'ordre
            OleDbCommand sqlCmd = new OleDbCommand("select Arrivee from Courses where month(datecourse)=? and year(datecourse)=?", cnnBDD);
            // The month is bound before the year to match the two positional placeholders.
            sqlCmd.Parameters.AddWithValue("@mois", p_mois ?? "");
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Puis on les consulte
            string sCheval;
            string[] sTabCheval;
            // Both arrays are reused across rows. Each branch below overwrites all five slots of
            // tRes, so no value from the previous race remains.
            int[] tCheval = new int[5]{0,0,0,0,0};
            int[] tRes = new int[5] {0,0,0,0,0};

            while (DataReader.Read())
            {
                // Leading and trailing spaces are removed so that Split produces no empty first or
                // last token.
                sCheval = ((DataReader["Arrivee"] == DBNull.Value) ? "" : DataReader["Arrivee"].ToString().TrimStart().TrimEnd());

                if (sCheval != "")
                {
                    iTot++;

                    // Splitting on a single space means the numbers must be separated by exactly
                    // one space. "3 12 7 1 9" gives five tokens, while a double space inserts an
                    // empty token that Convert.ToInt32 cannot parse.
                    sTabCheval = sCheval.Split(' ');

                    // Five tokens are read whatever the game, so every nonempty Arrivee must hold
                    // at least five integers. Any tokens after the fifth are ignored.
                    tCheval[0] = Convert.ToInt32(sTabCheval[0].ToString());
                    tCheval[1] = Convert.ToInt32(sTabCheval[1].ToString());
                    tCheval[2] = Convert.ToInt32(sTabCheval[2].ToString());
                    tCheval[3] = Convert.ToInt32(sTabCheval[3].ToString());
                    tCheval[4] = Convert.ToInt32(sTabCheval[4].ToString());

                    //On complete ou non avec des 99 ...
                    // TIERCE
                    if (iTaille == 3)
                    {
                        // For a tierce only the first three finishers count. Slots 3 and 4 are set
                        // to 99 so that, after sorting, they end up past the pairs the loop
                        // compares, as long as the real numbers are below 99.
                        tRes[0] = tCheval[0];
                        tRes[1] = tCheval[1];
                        tRes[2] = tCheval[2];
                        tRes[3] = 99;
                        tRes[4] = 99;
                    }

                    // QUARTE=
                    if (iTaille == 4)
                    {
                        // For a quarte four finishers count, and the single 99 in slot 4 sorts to
                        // the end and is never compared.
                        tRes[0] = tCheval[0];
                        tRes[1] = tCheval[1];
                        tRes[2] = tCheval[2];
                        tRes[3] = tCheval[3];
                        tRes[4] = 99;
                    }

                    // QUINTE
                    if (iTaille == 5)
                    {
                        // For a quinte all five finishers count, with no padding.
                        tRes[0] = tCheval[0];
                        tRes[1] = tCheval[1];
                        tRes[2] = tCheval[2];
                        tRes[3] = tCheval[3];
                        tRes[4] = tCheval[4];
                    }

                    // Sorting puts the finishers in ascending order, so consecutive numbers end up
                    // next to each other: the arrival 8 3 4 becomes 3 4 8.
                    Array.Sort(tRes);

                    //Verification des suites de nombres
                    iCpt = 0;
                    iMaxFin = 0;
                    // The loop compares the iTaille − 1 adjacent pairs starting at index 0, so the
                    // padding is left out. Quinte example: 7 3 8 4 5 sorts to 3 4 5 7 8. The pairs
                    // 3→4 and 4→5 take iCpt to 1 and then 2, 5→7 resets it to 0, and 7→8 gives 1,
                    // so iMaxFin is 2 and the race counts in i2. Equal numbers break a run,
                    // because x + 1 never equals x.
                    for (int i = 0; i < iTaille - 1; i++)
                    {
                        if ((tRes[i] + 1) == tRes[i + 1])
                        {
                            iCpt++;
                            if (iCpt > iMaxFin)
                            {
                                iMaxFin = iCpt;
                            }
                        }
                        else
                        {
                            iCpt = 0;
                        }
                    }

                    // iMaxFin ranges from 0 to iTaille − 1, which is at most 4, so exactly one of
                    // the five tests below matches.
                    iMaxCpt = iMaxFin;

                    if (iMaxCpt == 1)
                    {
                        i1++;
                    }
                    if (iMaxCpt == 2)
                    {
                        i2++;
                    }
                    if (iMaxCpt == 3)
                    {
                        i3++;
                    }
                    if (iMaxCpt == 4)
                    {
                        i4++;
                    }
                    if (iMaxCpt == 0)
                    {
                        i0++;
                    }
                    iMaxCpt = 0;
                }
            }

            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            // Index k holds races whose longest run has k steps. For a tierce only indices 0 to 2
            // can be nonzero, and for a quarte only 0 to 3.
            tStats[0] = i0;
            tStats[1] = i1;
            tStats[2] = i2;
            tStats[3] = i3;
            tStats[4] = i4;
            // TotCourse equals i0 + i1 + i2 + i3 + i4, because every counted race raised one of
            // them.
            oStat.TotCourse = iTot;
            oStat.Stats = tStats;

            return oStat;
        }

        /// <summary>
        /// Yearly version of the consecutive-number classification. The parsing, padding and run
        /// counting are the same, over every race of the year. Stats[k] again counts races whose
        /// longest run has k steps, and the five counts add up to TotCourse.
        /// </summary>
        public static Stat GetStatNum(Jeu p_Jeu, string p_year)
        {
            // The run counters are per race and are reset at the start of each row's scan.
            int iCpt = 0;
            int iMaxFin = 0;
            int iMaxCpt = 0;
            int iTot = 0;
            int i0 = 0;
            int i1 = 0;
            int i2 = 0;
            int i3 = 0;
            int i4 = 0;


            Stat oStat = new Stat();
            double[] tStats = new double[5];

            //Taille du tableau
            int iTaille = 0;

            // 3, 4 or 5 finishers are examined. Any game other than TIERCE and QUARTE is handled
            // as five.
            if (p_Jeu == Jeu.TIERCE)
            {
                iTaille = 3;
            }
            else if (p_Jeu == Jeu.QUARTE)
            {
                iTaille = 4;
            }
            else
            {
                iTaille = 5;
            }

            //Obtention de la chaine de connexion
            OleDbConnection cnnBDD = new OleDbConnection();
            cnnBDD = DbAccess.getConnection();

            cnnBDD.Open();

            //On recupere les nombres arrivant dans l'ordre
            OleDbCommand sqlCmd = new OleDbCommand("select Arrivee from Courses where year(datecourse)=?", cnnBDD);
            sqlCmd.Parameters.AddWithValue("@year", p_year ?? "");
            OleDbDataReader DataReader = sqlCmd.ExecuteReader();

            //Puis on les consulte
            string sCheval;
            string[] sTabCheval;
            int[] tCheval = new int[5]{0,0,0,0,0};
            // Reused for each row, with all five slots rewritten by whichever branch applies.
            int[] tRes = new int[5] {0,0,0,0,0};

            while (DataReader.Read())
            {
                // Trimming removes outer spaces so that the single-space split below yields no
                // empty edge token.
                sCheval = ((DataReader["Arrivee"] == DBNull.Value) ? "" : DataReader["Arrivee"].ToString().TrimStart().TrimEnd());

                if (sCheval != "")
                {
                    iTot++;

                    // Each nonempty field must hold at least five integers separated by single
                    // spaces, even for a tierce, because five tokens are parsed unconditionally.
                    sTabCheval = sCheval.Split(' ');

                    tCheval[0] = Convert.ToInt32(sTabCheval[0].ToString());
                    tCheval[1] = Convert.ToInt32(sTabCheval[1].ToString());
                    tCheval[2] = Convert.ToInt32(sTabCheval[2].ToString());
                    tCheval[3] = Convert.ToInt32(sTabCheval[3].ToString());
                    tCheval[4] = Convert.ToInt32(sTabCheval[4].ToString());

                    //On complete ou non avec des 99 ...
                    // TIERCE
                    if (iTaille == 3)
                    {
                        // Two 99 pads sort to the end, so only the three real finishers are
                        // compared, given numbers below 99.
                        tRes[0] = tCheval[0];
                        tRes[1] = tCheval[1];
                        tRes[2] = tCheval[2];
                        tRes[3] = 99;
                        tRes[4] = 99;
                    }

                    // QUARTE
                    if (iTaille == 4)
                    {
                        // One 99 pad fills the fifth slot and sorts past the three compared pairs.
                        tRes[0] = tCheval[0];
                        tRes[1] = tCheval[1];
                        tRes[2] = tCheval[2];
                        tRes[3] = tCheval[3];
                        tRes[4] = 99;
                    }

                    // QUINTE
                    if (iTaille == 5)
                    {
                        tRes[0] = tCheval[0];
                        tRes[1] = tCheval[1];
                        tRes[2] = tCheval[2];
                        tRes[3] = tCheval[3];
                        tRes[4] = tCheval[4];
                    }

                    // Ascending order puts consecutive numbers side by side: 12 5 6 7 becomes 5 6
                    // 7 12.
                    Array.Sort(tRes);

                    //Verification des suites de nombres
                    iCpt = 0;
                    iMaxFin = 0;
                    // Quarte example: 5 6 7 12 gives pairs 5→6 and 6→7, taking iCpt to 1 and then
                    // 2, and 7→12 resets it, so iMaxFin is 2 and the race counts in i2.
                    for (int i = 0; i < iTaille - 1; i++)
                    {
                        if ((tRes[i] + 1) == tRes[i + 1])
                        {
                            iCpt++;
                            if (iCpt > iMaxFin)
                            {
                                iMaxFin = iCpt;
                            }
                        }
                        else
                        {
                            iCpt = 0;
                        }
                    }

                    // The longest run, in steps, always lies between 0 and 4, so the race is
                    // counted in exactly one of i0 to i4.
                    iMaxCpt = iMaxFin;

                    if (iMaxCpt == 1)
                    {
                        i1++;
                    }
                    if (iMaxCpt == 2)
                    {
                        i2++;
                    }
                    if (iMaxCpt == 3)
                    {
                        i3++;
                    }
                    if (iMaxCpt == 4)
                    {
                        i4++;
                    }
                    if (iMaxCpt == 0)
                    {
                        i0++;
                    }
                    iMaxCpt = 0;
                }
            }

            //Fermer la connexion
            DataReader.Close();
            cnnBDD.Close();

            // The counters are copied in order of run length, so index k always means a longest
            // run of k + 1 consecutive numbers.
            tStats[0] = i0;
            tStats[1] = i1;
            tStats[2] = i2;
            tStats[3] = i3;
            tStats[4] = i4;
            oStat.TotCourse = iTot;
            oStat.Stats = tStats;

            return oStat;
        }
    }
}
