/*
 * Reads, tallies, writes and deletes race data in an OLE DB database. Each race has one Courses
 * row keyed by Id, Cotes and Points rows with 25 per-horse columns, and rows in fifteen tipster
 * tables Prono1–Prono15 keyed only by race date; the Req_Prono1–Req_Prono15 sources also expose
 * Arrivee and Id. Each method that touches the database opens a connection from
 * DbAccess.getConnection and closes it before a normal return. The static Race.DateCourse is the
 * only value shared between steps: Data_GetInfoRace sets it, then uses it for its date-keyed
 * queries. Statistics methods decode a criterion string and tally Courses values into Stat
 * histograms, and the ranking helpers sort one race's Cotes row.
 */
using Pelvonia.BLL.Course;
using OUTSIDER.BusinessFacade.Combinaison;
using OUTSIDER.BusinessFacade.Course;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using EVVOTIX;
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;
using EVVOTIX.Statistics.basis;
using Jeu = OUTSIDER.BusinessFacade.Combinaison.Jeu;

/// <summary>
/// Holds no fields. Every method is static and works only from its arguments, the database and, in
/// Data_GetInfoRace, the static Race.DateCourse.
/// </summary>
public class DataCourse
{
    //_________________________ACCES DONNEES______________________

    private static OleDbCommand CreateCommand(string p_query, OleDbConnection cnn, params string[] p_values)
    {
        // Binds each value as a positional "?" parameter in the order given. OLE DB matches
        // placeholders by position, not by the "?" name, so p_values must list values in the same
        // order as the placeholders appear in p_query.
        var cmd = new OleDbCommand(p_query, cnn);
        foreach (var value in p_values)
        {
            // A null argument is bound as an empty string, so each entry of p_values yields
            // exactly one parameter. Every value travels as a string, including dates and numbers
            // that callers convert with ToString.
            cmd.Parameters.AddWithValue("?", value ?? "");
        }
        return cmd;
    }

    /// <summary>
    /// Returns the finish order of race p_Id split on single spaces: "8 3 12 1 5" gives
    /// ["8","3","12","1","5"]. When the race is missing, or its Arrivee is null or blank, the
    /// five-slot array of nulls comes back instead, which is why callers test element 0 against
    /// null. An arrival with more or fewer parts gives an array of that length.
    /// </summary>
    public static string[] Data_GetArrivee(int p_Id) //retourne un tableau avec l'arrivée
    {
        string[] s_arrivée = new string[5];

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        // Only the first row read is used; Id is expected to identify one race.
        OleDbDataReader rdr = new OleDbCommand("select Arrivee from Courses where Id =" + p_Id.ToString(), cnn).ExecuteReader();
        if (rdr.HasRows)
        {
            rdr.Read();
            
            // DBNull becomes "" and surrounding spaces are stripped, so a stored " 8 3 12 1 5 "
            // does not yield empty parts at either end.
            var temparrival= rdr[0] == DBNull.Value ? "" : rdr[0].ToString().TrimStart().TrimEnd();
            
            // Parts must be separated by exactly one space: "8  3" would yield an empty part
            // between the two numbers.
            if (temparrival != "") s_arrivée = temparrival.Split(' ');
        }
        rdr.Close();
        cnn.Close();

        return s_arrivée;
    }

    /// <summary>
    /// Same lookup as Data_GetArrivee(int), but returns the whole trimmed Arrivee text. It gives ""
    /// when the race is missing or the column is null.
    /// </summary>
    public static string Data_GetArriveString(int p_Id) //retourne arrivée
    {
        string arrivée = "";

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        OleDbDataReader rdr = new OleDbCommand("select Arrivee from Courses where Id =" + p_Id.ToString(), cnn).ExecuteReader();
        
        if (rdr.HasRows)
        {
            rdr.Read();
            
            var tempArrival= rdr[0] == DBNull.Value ? "" : rdr[0].ToString().TrimStart().TrimEnd();
            
            arrivée = tempArrival;

        }
        rdr.Close();
        cnn.Close();

        return arrivée;
    }

    /// <summary>
    /// Lists the races of p_year whose PanierT equals the empty string, as short date strings in
    /// the current culture's format, and drives p_bar from 0 towards their count while reading. A
    /// PanierT that is NULL does not satisfy = '' in SQL, so such races are left out.
    /// Data_RecCourse and Data_UpdateArrivee store null arguments as "", which does match.
    /// </summary>
    public static List<string> Data_GetAllRaceSansArriv(int p_year, ProgressBar p_bar) //retourne les courses de l'année sans panier
    {
        var thelist = new List<string>();

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        // The count uses the same filter as the reader below and is taken first, so the bar's
        // Maximum is known before the first increment. The year is compared as quoted text.
        int n_tot = Convert.ToInt32(new OleDbCommand("select Count(DateCourse) from Courses where PanierT= '' and year(DateCourse) = '" + p_year.ToString() + "'", cnn).ExecuteScalar());
        OleDbDataReader rdr = new OleDbCommand("select DateCourse from Courses where PanierT= '' and year(DateCourse) = '" + p_year.ToString() + "'", cnn).ExecuteReader();

        // Value and Maximum are set directly, so the method must run on the thread that owns
        // p_bar; WPF raises InvalidOperationException otherwise.
        p_bar.Value = 0;
        p_bar.Maximum = n_tot;

        while (rdr.Read())
        {
            // Convert.ToDateTime throws InvalidCastException if DateCourse is null.
            thelist.Add(Convert.ToDateTime(rdr[0]).ToShortDateString());

            // Dispatcher.Invoke is synchronous, so each increment is applied before the next row
            // is read.
            p_bar.Dispatcher.Invoke(() =>
            {
                p_bar.Value= p_bar.Value + 1;
            }, DispatcherPriority.Background);
        }
        rdr.Close();
        cnn.Close();
        // Resetting to 0 leaves the bar empty once the list is returned.
        p_bar.Value = 0;

        return thelist;

    }

    /// <summary>
    /// Returns the raw ExecuteScalar result: null when no race has this Id, DBNull.Value when
    /// Nomcourse is null, and otherwise the stored name. Callers must test or cast it themselves.
    /// </summary>
    public static Object Data_GetNameOfRace(int p_id)
    {
        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        var p_nom = (new OleDbCommand("select Nomcourse from Courses where Id =" + p_id.ToString(), cnn).ExecuteScalar());
        cnn.Close();

        return p_nom;
    }

    /// <summary>
    /// Returns the stored DateCourse of race p_id, with a fallback when the race is missing.
    /// </summary>
    public static DateTime Data_GetDateRace(int p_id)
    {
        DateTime p_date;
        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        // When no row matches, ExecuteScalar gives null and Convert.ToDateTime(null) gives
        // DateTime.MinValue, whose Year is 1. That case takes the date
        // BigService.CreateDateByIDCourse builds from the Id, minus one day. A null DateCourse
        // reaches Convert.ToDateTime as DBNull and throws InvalidCastException instead.
        p_date = Convert.ToDateTime(new OleDbCommand("select DateCourse from Courses where Id =" + p_id.ToString(), cnn).ExecuteScalar());
        if (p_date.Year == 1)
        {
            p_date = BigService.CreateDateByIDCourse(p_id).AddDays(-1);
        }

        cnn.Close();

        return p_date;
    }

    /// <summary>
    /// Same result shape as Data_GetArrivee(int), but the race is found by its date parts. These
    /// are passed as strings such as "5", "11" and "2024" and bound as parameters; the first race
    /// read on that date is used.
    /// </summary>
    public static string[] Data_GetArrivee(string p_day, string p_mois, string p_year) //retourne un tableau avec l'arrivée
    {
        string[] s_arrivée = new string[5];

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        // Day, month and year bind in that order to the three placeholders.
        OleDbDataReader rdr = CreateCommand("select Arrivee from Courses where day(DateCourse) =? and month(DateCourse) =? and year(DateCourse) = ?", cnn, p_day, p_mois, p_year).ExecuteReader();
        if (rdr.HasRows)
        {
            rdr.Read();
            var tempArrival= rdr[0] == DBNull.Value ? "" : rdr[0].ToString().TrimStart().TrimEnd();

            if (tempArrival != "") s_arrivée = tempArrival.Split(' ');
        }
        rdr.Close();
        cnn.Close();

        return s_arrivée;
    }

    /// <summary>
    /// Assembles one Race from several sources. Its Courses row is found by Id; the Cotes row,
    /// Points row and fifteen tipster tables are matched by the race's date; and the first Tarifs
    /// row supplies prices. NomCourse stays null when the Id is not found, which lets callers
    /// detect a missing race. Arrays whose query finds no row keep their defaults: zeros for
    /// Indices, Tarifs and PointCites.
    /// </summary>
    public static Race Data_GetInfoRace(int p_Id)
    {
        //Course courant et calcul pour Frequence
        Race p_cour = new Race();
        // 25 slots follow the horse columns c1–c25 and p1–p25. The 3-slot arrays hold the T, Q and
        // K variants, in that order.
        double[] p_indic = new double[25];
        decimal[] p_tarif = new decimal[3];
        string[] p_cnn = new string[3];
        byte[] p_points = new byte[25];
        string[] p_panier = new string[3];
        string[] p_bornes = new string[3];

        p_cour.NomCourse = null; //utilisée pour la savoir si trouvée

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        string ch = "select DateCourse,Nomcourse,Partant,Arrivee,PanierT,PanierQ,PanierK,BorneT,BorneQ,BorneK,SimulT,SimulQ,SimulK,Genre,Prix,Lieu " +
                    "from Courses where Id =" + p_Id.ToString();
        OleDbDataReader rdr = new OleDbCommand(ch, cnn).ExecuteReader();

        if (rdr.HasRows)
        {
            rdr.Read();

            // DateCourse is a static member of Race, not of p_cour, and the Cotes, Points and
            // tipster queries below read it back. When the Id is not found this line does not run,
            // so those queries use whatever date an earlier call left there.
            Race.DateCourse = Convert.ToDateTime(rdr["DateCourse"]);
            // Direct (String) casts throw InvalidCastException if NomCourse, Genre or Lieu is
            // null; only the optional columns below are tested for DBNull.
            p_cour.NomCourse = (String)rdr["NomCourse"];
            p_cour.Partant = Convert.ToByte(rdr["Partant"]);
            p_cour.Arrivee = (rdr["Arrivee"] != DBNull.Value)?(String)rdr["Arrivee"] :"";
            // The local names do not match their contents. p_bornes receives the Panier columns
            // and becomes Paniers; p_cnn receives the Borne columns and becomes Groupes; p_panier
            // receives the Simul columns and becomes Simulators. In each, index 0 is T, 1 is Q and
            // 2 is K.
            p_bornes[0] = (rdr["PanierT"] != DBNull.Value) ? (String)rdr["PanierT"] : "";
            p_bornes[1] = (rdr["PanierQ"] != DBNull.Value) ? (String)rdr["PanierQ"] : "";
            p_bornes[2] = (rdr["PanierK"] != DBNull.Value) ? (String)rdr["PanierK"] : "";
            p_cnn[0] = (rdr["borneT"] != DBNull.Value) ? (String)rdr["borneT"] : "";
            p_cnn[1] = (rdr["borneQ"] != DBNull.Value) ? (String)rdr["borneQ"] : "";
            p_cnn[2] = (rdr["borneK"] != DBNull.Value) ? (String)rdr["borneK"] : "";
            p_panier[0] = (rdr["SimulT"] != DBNull.Value) ? (String)rdr["SimulT"] : "";
            p_panier[1] = (rdr["SimulQ"] != DBNull.Value) ? (String)rdr["SimulQ"] : "";
            p_panier[2] = (rdr["SimulK"] != DBNull.Value) ? (String)rdr["SimulK"] : "";
            p_cour.Paniers = p_bornes;
            p_cour.Groupes = p_cnn;
            p_cour.Simulators = p_panier;
            p_cour.Genre = (String)rdr["Genre"];
            p_cour.Prix = Convert.ToDecimal(rdr["Prix"]);
            p_cour.Lieu = (String)rdr["Lieu"];
        }
        rdr.Close();

        // Cotes is matched on the day, month and year of Race.DateCourse rather than on Id. With
        // several rows for that date, only the first one read is used.
        ch = "select c1,c2,c3,c4,c5,c6,c7,c8,c9,c10," +
             "c11,c12,c13,c14,c15,c16,c17,c18,c19,c20," +
             "c21,c22,c23,c24,c25 from Cotes where day(DateCourse) ='" + Race.DateCourse.Day.ToString() + "' and month(DateCourse) ='" + Race.DateCourse.Month.ToString() + "' and year(DateCourse) = '" + Race.DateCourse.Year.ToString() + "'";
        rdr = new OleDbCommand(ch, cnn).ExecuteReader();

        if (rdr.HasRows)
        {
            rdr.Read();

            // Each column must hold a number: a null column throws InvalidCastException.
            p_indic[0] = Convert.ToDouble(rdr["c1"]);
            p_indic[1] = Convert.ToDouble(rdr["c2"]);
            p_indic[2] = Convert.ToDouble(rdr["c3"]);
            p_indic[3] = Convert.ToDouble(rdr["c4"]);
            p_indic[4] = Convert.ToDouble(rdr["c5"]);
            p_indic[5] = Convert.ToDouble(rdr["c6"]);
            p_indic[6] = Convert.ToDouble(rdr["c7"]);
            p_indic[7] = Convert.ToDouble(rdr["c8"]);
            p_indic[8] = Convert.ToDouble(rdr["c9"]);
            p_indic[9] = Convert.ToDouble(rdr["c10"]);
            p_indic[10] = Convert.ToDouble(rdr["c11"]);
            p_indic[11] = Convert.ToDouble(rdr["c12"]);
            p_indic[12] = Convert.ToDouble(rdr["c13"]);
            p_indic[13] = Convert.ToDouble(rdr["c14"]);
            p_indic[14] = Convert.ToDouble(rdr["c15"]);
            p_indic[15] = Convert.ToDouble(rdr["c16"]);
            p_indic[16] = Convert.ToDouble(rdr["c17"]);
            p_indic[17] = Convert.ToDouble(rdr["c18"]);
            p_indic[18] = Convert.ToDouble(rdr["c19"]);
            p_indic[19] = Convert.ToDouble(rdr["c20"]);
            p_indic[20] = Convert.ToDouble(rdr["c21"]);
            p_indic[21] = Convert.ToDouble(rdr["c22"]);
            p_indic[22] = Convert.ToDouble(rdr["c23"]);
            p_indic[23] = Convert.ToDouble(rdr["c24"]);
            p_indic[24] = Convert.ToDouble(rdr["c25"]);

        }
        rdr.Close();

        // Assigned even when no Cotes row matched, leaving 25 zeros.
        p_cour.Indices = p_indic;

        //Tarifs
        ch = "select tarifT,tarifQ,tarifK from Tarifs";
        // Tarifs has no filter, so the first row the table returns supplies the three prices for
        // every race.
        rdr = new OleDbCommand(ch, cnn).ExecuteReader();

        if (rdr.HasRows)
        {
            rdr.Read();

            // Each tariff column must be numeric; DBNull throws InvalidCastException.
            p_tarif[0] = Convert.ToDecimal(rdr["tarifT"]);
            p_tarif[1] = Convert.ToDecimal(rdr["tarifQ"]);
            p_tarif[2] = Convert.ToDecimal(rdr["tarifK"]);

        }
        rdr.Close();

        p_cour.Tarifs = p_tarif;
        //Points
        ch = "select p1,p2,p3,p4,p5,p6,p7,p8,p9,p10," +
             "p11,p12,p13,p14,p15,p16,p17,p18,p19,p20," +
             "p21,p22,p23,p24,p25 from Points where day(DateCourse) ='" + Race.DateCourse.Day.ToString() + "' and month(DateCourse) ='" + Race.DateCourse.Month.ToString() + "' and year(DateCourse) = '" + Race.DateCourse.Year.ToString() + "'";
        // Points is matched by date, like Cotes.
        rdr = new OleDbCommand(ch, cnn).ExecuteReader();

        if (rdr.HasRows)
        {
            rdr.Read();

            // Convert.ToByte throws OverflowException for a value above 255 or below 0, and
            // InvalidCastException for a null column.
            p_points[0] = Convert.ToByte(rdr["p1"]);
            p_points[1] = Convert.ToByte(rdr["p2"]);
            p_points[2] = Convert.ToByte(rdr["p3"]);
            p_points[3] = Convert.ToByte(rdr["p4"]);
            p_points[4] = Convert.ToByte(rdr["p5"]);
            p_points[5] = Convert.ToByte(rdr["p6"]);
            p_points[6] = Convert.ToByte(rdr["p7"]);
            p_points[7] = Convert.ToByte(rdr["p8"]);
            p_points[8] = Convert.ToByte(rdr["p9"]);
            p_points[9] = Convert.ToByte(rdr["p10"]);
            p_points[10] = Convert.ToByte(rdr["p11"]);
            p_points[11] = Convert.ToByte(rdr["p12"]);
            p_points[12] = Convert.ToByte(rdr["p13"]);
            p_points[13] = Convert.ToByte(rdr["p14"]);
            p_points[14] = Convert.ToByte(rdr["p15"]);
            p_points[15] = Convert.ToByte(rdr["p16"]);
            p_points[16] = Convert.ToByte(rdr["p17"]);
            p_points[17] = Convert.ToByte(rdr["p18"]);
            p_points[18] = Convert.ToByte(rdr["p19"]);
            p_points[19] = Convert.ToByte(rdr["p20"]);
            p_points[20] = Convert.ToByte(rdr["p21"]);
            p_points[21] = Convert.ToByte(rdr["p22"]);
            p_points[22] = Convert.ToByte(rdr["p23"]);
            p_points[23] = Convert.ToByte(rdr["p24"]);
            p_points[24] = Convert.ToByte(rdr["p25"]);
        }
        rdr.Close();

        cnn.Close();
        p_cour.PointCites = p_points;

        // The tipster picks are fetched after this connection is closed. Data_GetAllPronos opens
        // its own connection and returns the 120 picks flattened, tipster by tipster.
        p_cour.Pronos15 = Data_GetAllPronos(Race.DateCourse);

        return p_cour;
    }

    //Listing Course selon critére
    public static List<StatRace> Data_GetCourseOfCrit(string p_crit)
    {   StatRace p_course;
        // Lists the races matching a criterion code and formats each one for display. The first
        // letter picks the filter: "P" a Panier value, "S" a Simul value, "G" a Borne value, and
        // "G" with a "P" anywhere in the code both Borne and Panier. A game letter after the value
        // picks the T, Q or K column. An optional month and four-digit year narrow the search;
        // without them all dates are searched.
        List<StatRace> p_listCourse = new List<StatRace>();
        string ch = "";
        string txt;
        string p_jeu = "T";
        string m_str;
        string qtiRef=""; 
        // Collects values in placeholder order. Month and year, when present, are later inserted
        // at the front because they come first in the WHERE clause.
        var p_params = new List<string>();


        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();
        //Ajout pour Critère Panier
        if (p_crit.StartsWith("P"))
        {
            // Panier layout: characters 0–2 hold the Panier value and character 3 the game letter,
            // so "P15T" filters on PanierT = "P15".
            p_jeu = p_crit.Substring(3, 1);
            m_str = p_crit.Substring(0, 3);
            // Any game letter other than T or Q selects the K column.
            qtiRef = (p_jeu == "T") ? " PanierT=?" : (p_jeu == "Q") ? " PanierQ=?" : " PanierK=?";
            p_params.Add(m_str);
            // Length 9 means a one-digit month: "P15T52024" gives month "5" and year "2024". Any
            // other length above 5 is read as a two-digit month, as in "P15T112024". A code of
            // length 4 or 5 gets no date filter.
            if (p_crit.Length > 5)
            {
                if (p_crit.Length == 9)
                {
                    txt = p_crit.Substring(4, 1);
                    m_str = p_crit.Substring(5, 4);
                }
                else
                {
                    txt = p_crit.Substring(4, 2);
                    m_str = p_crit.Substring(6, 4);
                }
                ch = "select DateCourse,Nomcourse,Partant,Lieu,Prix,Genre from Courses where month(datecourse)=? and year(datecourse)=? and" + qtiRef;
                // Inserting the year and then the month at index 0 leaves the list as month, year,
                // Panier value, matching the three "?" in order.
                p_params.Insert(0, m_str);
                p_params.Insert(0, txt);
            }
            else ch = "select DateCourse,Nomcourse,Partant,Lieu,Prix,Genre from Courses where" + qtiRef;
        }

        //Ajout pour Critère Simulateur
        if (p_crit.StartsWith("S"))
        {
            // Same layout as the Panier branch, with the Simul value in characters 0–2 and the
            // game letter at 3.
            p_jeu = p_crit.Substring(3, 1);
            m_str = p_crit.Substring(0, 3);
            qtiRef = (p_jeu == "T") ? " SimulT=?" : (p_jeu == "Q") ? " SimulQ=?" : " SimulK=?";
            p_params.Add(m_str);
            if (p_crit.Length > 5)
            {
                if (p_crit.Length == 9)
                {
                    txt = p_crit.Substring(4, 1);
                    m_str = p_crit.Substring(5, 4);
                }
                else
                {
                    txt = p_crit.Substring(4, 2);
                    m_str = p_crit.Substring(6, 4);
                }
                ch = "select DateCourse,Nomcourse,Partant,Lieu,Prix,Genre from Courses where month(datecourse)=? and year(datecourse)=? and" + qtiRef;
                p_params.Insert(0, m_str);
                p_params.Insert(0, txt);
            }
            else ch = "select DateCourse,Nomcourse,Partant,Lieu,Prix,Genre from Courses where" + qtiRef;
        }

        // A Borne value is two characters, so the game letter sits at index 2 and the date starts
        // at 3. "G3T" has no date, "G3T52024" has a one-digit month and "G3T112024" a two-digit
        // one. A code containing "P" anywhere goes to the combined branch below instead.
        if ((p_crit.StartsWith("G")) && (p_crit.Contains("P") == false))
        {
            p_jeu = p_crit.Substring(2, 1);
            m_str = p_crit.Substring(0, 2);
            qtiRef = (p_jeu == "T") ? " BorneT=?" : (p_jeu == "Q") ? " BorneQ=?" : " BorneK=?";
            p_params.Add(m_str);
            if (p_crit.Length > 4)
            {
                if (p_crit.Length == 8)
                {
                    txt = p_crit.Substring(3, 1);
                    m_str = p_crit.Substring(4, 4);
                }
                else
                {
                    txt = p_crit.Substring(3, 2);
                    m_str = p_crit.Substring(5, 4);
                }
                ch = "select DateCourse,Nomcourse,Partant,Lieu,Prix,Genre from Courses where month(datecourse)=? and year(datecourse)=? and" + qtiRef;
                p_params.Insert(0, m_str);
                p_params.Insert(0, txt);
            }
            else ch = "select DateCourse,Nomcourse,Partant,Lieu,Prix,Genre from Courses where" + qtiRef;
        }
        else if ((p_crit.StartsWith("G")) && (p_crit.Contains("P")))
        {
            // Combined layout: Borne value in characters 0–1, Panier value in 2–4, game letter at
            // 5, then the optional date. For example, "G3P15T52024" gives Borne "G3", Panier
            // "P15", month "5" and year "2024".
            string m_query="";
            p_jeu = p_crit.Substring(5, 1);
            m_str = p_crit.Substring(0, 2);
            m_query=p_crit.Substring(2, 3);
            qtiRef = (p_jeu == "T") ? " BorneT=? and PanierT=?" : (p_jeu == "Q") ? " BorneQ=? and PanierQ=?" : " BorneK=? and PanierK=?";
            p_params.Add(m_str);
            // Borne is added before Panier because BorneX=? comes before PanierX=? in qtiRef.
            p_params.Add(m_query);
            // Length 11 means a one-digit month; any other length above 7 is read as a two-digit
            // month.
            if (p_crit.Length > 7)
            {
                if (p_crit.Length == 11)
                {
                    txt = p_crit.Substring(6, 1);
                    m_str = p_crit.Substring(7, 4);
                }
                else
                {
                    txt = p_crit.Substring(6, 2);
                    m_str = p_crit.Substring(8, 4);
                }
                ch = "select DateCourse,Nomcourse,Partant,Lieu,Prix,Genre from Courses where month(datecourse)=? and year(datecourse)=? and" + qtiRef;
                p_params.Insert(0, m_str);
                p_params.Insert(0, txt);
            }
            else ch = "select DateCourse,Nomcourse,Partant,Lieu,Prix,Genre from Courses where" + qtiRef;
        }
        // A code starting with any other letter leaves ch empty, and executing a command with no
        // text throws InvalidOperationException.
        OleDbDataReader rdr = CreateCommand(ch, cnn, p_params.ToArray()).ExecuteReader();

        while (rdr.Read())
        {
            p_course = new StatRace();
            
            var p_date = Convert.ToDateTime(rdr["DateCourse"]);

            // Shows the abbreviated weekday and the short date in the current culture, e.g. "Mon -
            // 2/5/2024" under English (United States) settings.
            p_course.DateCourse = p_date.ToString("ddd") + " - " + p_date.ToShortDateString();
            p_course.NomCourse = (String)rdr["NomCourse"];
            // The runner count becomes text with the suffix " part.", e.g. "16 part.".
            p_course.Partant = Convert.ToByte(rdr["Partant"]).ToString() + " part.";
            p_course.Genre = (String)rdr["Genre"];
            // The prize uses the current culture's currency format.
            p_course.Prix = Convert.ToDecimal(rdr["Prix"]).ToString("C");
            p_course.Lieu = (String)rdr["Lieu"];
            p_listCourse.Add(p_course);
        }
        rdr.Close();
        cnn.Close();

        return p_listCourse;
    }

    /// <summary>
    /// Returns c1–c20 of the race's Cotes row as strings, looked up by Id. The array stays all null
    /// when there is no row, and a null column becomes "". Columns c21–c25 are not read, so horse
    /// numbers above 20 have no entry.
    /// </summary>
    public static string[] GetIndices(int p_id)
    {
        string[] indices = new string[20];

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();


        OleDbDataReader rdr = new OleDbCommand("select c1,c2,c3,c4,c5,c6,c7,c8,c9,c10," +
                                                    "c11,c12,c13,c14,c15,c16,c17,c18,c19,c20 " +
                                                    "from Cotes where Id =" + p_id.ToString(), cnn).ExecuteReader();
        if (rdr.HasRows)
        {
            rdr.Read();

            indices[0] = rdr["c1"].ToString();
            indices[1] = rdr["c2"].ToString();
            indices[2] = rdr["c3"].ToString();
            indices[3] = rdr["c4"].ToString();
            indices[4] = rdr["c5"].ToString();
            indices[5] = rdr["c6"].ToString();
            indices[6] = rdr["c7"].ToString();
            indices[7] = rdr["c8"].ToString();
            indices[8] = rdr["c9"].ToString();
            indices[9] = rdr["c10"].ToString();
            indices[10] = rdr["c11"].ToString();
            indices[11] = rdr["c12"].ToString();
            indices[12] = rdr["c13"].ToString();
            indices[13] = rdr["c14"].ToString();
            indices[14] = rdr["c15"].ToString();
            indices[15] = rdr["c16"].ToString();
            indices[16] = rdr["c17"].ToString();
            indices[17] = rdr["c18"].ToString();
            indices[18] = rdr["c19"].ToString();
            indices[19] = rdr["c20"].ToString();
        }
        rdr.Close();
        cnn.Close();

        return indices;
    }

    /// <summary>
    /// Returns p1–p20 of the race's Points row as strings. Every slot starts as "55", and that
    /// default survives when no row exists. This is why GetMonthTocards and the related methods
    /// test element 0 against "55" to spot races without Points.
    /// </summary>
    public static string[] GetCitations(int p_id)
    {
        string[] citation = new string[] { "55", "55", "55", "55", "55", "55", "55", "55", "55", "55", "55", "55", "55", "55", "55", "55", "55", "55", "55", "55" };

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();


        OleDbDataReader rdr = new OleDbCommand("select p1,p2,p3,p4,p5,p6,p7,p8,p9,p10," +
                                                    "p11,p12,p13,p14,p15,p16,p17,p18,p19,p20 " +
                                                    "from Points where Id =" + p_id.ToString(), cnn).ExecuteReader();
        if (rdr.HasRows)
        {
            rdr.Read();

            citation[0] = rdr["p1"].ToString();
            citation[1] = rdr["p2"].ToString();
            citation[2] = rdr["p3"].ToString();
            citation[3] = rdr["p4"].ToString();
            citation[4] = rdr["p5"].ToString();
            citation[5] = rdr["p6"].ToString();
            citation[6] = rdr["p7"].ToString();
            citation[7] = rdr["p8"].ToString();
            citation[8] = rdr["p9"].ToString();
            citation[9] = rdr["p10"].ToString();
            citation[10] = rdr["p11"].ToString();
            citation[11] = rdr["p12"].ToString();
            citation[12] = rdr["p13"].ToString();
            citation[13] = rdr["p14"].ToString();
            citation[14] = rdr["p15"].ToString();
            citation[15] = rdr["p16"].ToString();
            citation[16] = rdr["p17"].ToString();
            citation[17] = rdr["p18"].ToString();
            citation[18] = rdr["p19"].ToString();
            citation[19] = rdr["p20"].ToString();
        }
        rdr.Close();
        cnn.Close();

        return citation;
    }

    /// <summary>
    /// Byte version of GetCitations with the same default of 55 per slot. Convert.ToByte throws for
    /// a null column or a value outside 0–255.
    /// </summary>
    public static Byte[] GetByteCitations(int p_id)
    {
        Byte[] citation = new Byte[] { 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55 };

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();


        OleDbDataReader rdr = new OleDbCommand("select p1,p2,p3,p4,p5,p6,p7,p8,p9,p10," +
                                                    "p11,p12,p13,p14,p15,p16,p17,p18,p19,p20 " +
                                                    "from Points where Id =" + p_id.ToString(), cnn).ExecuteReader();
        if (rdr.HasRows)
        {
            rdr.Read();

            citation[0] = Convert.ToByte(rdr["p1"]);
            citation[1] = Convert.ToByte(rdr["p2"]);
            citation[2] = Convert.ToByte(rdr["p3"]);
            citation[3] = Convert.ToByte(rdr["p4"]);
            citation[4] = Convert.ToByte(rdr["p5"]);
            citation[5] = Convert.ToByte(rdr["p6"]);
            citation[6] = Convert.ToByte(rdr["p7"]);
            citation[7] = Convert.ToByte(rdr["p8"]);
            citation[8] = Convert.ToByte(rdr["p9"]);
            citation[9] = Convert.ToByte(rdr["p10"]);
            citation[10] = Convert.ToByte(rdr["p11"]);
            citation[11] = Convert.ToByte(rdr["p12"]);
            citation[12] = Convert.ToByte(rdr["p13"]);
            citation[13] = Convert.ToByte(rdr["p14"]);
            citation[14] = Convert.ToByte(rdr["p15"]);
            citation[15] = Convert.ToByte(rdr["p16"]);
            citation[16] = Convert.ToByte(rdr["p17"]);
            citation[17] = Convert.ToByte(rdr["p18"]);
            citation[18] = Convert.ToByte(rdr["p19"]);
            citation[19] = Convert.ToByte(rdr["p20"]);
        }
        rdr.Close();
        cnn.Close();

        return citation;
    }

    /// <summary>
    /// Gathers the eight picks from each tipster table Prono1–Prono15 for races dated p_date and
    /// flattens them into one 120-slot array. Tipster t (1–15) occupies slots (t − 1) × 8 to (t −
    /// 1) × 8 + 7, so Prono3's c1 lands in slot 16. Data_RecCourse splits the same layout back into
    /// the fifteen tables.
    /// </summary>
    public static string[] Data_GetAllPronos(DateTime p_date)
    {
        string[] p_prono = new string[8];
        string[] p_prono15 = new string[120];

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        int index = 0;
        for (int i = 1; i <= 15; i++)
        {
            // The same connection object is reopened for each table and closed after it.
            cnn.Open();

            OleDbDataReader rdr = new OleDbCommand("select c1,c2,c3,c4,c5,c6,c7,c8 from Prono" + i.ToString() + " where day(DateCourse) ='" + p_date.Day.ToString() + "' and month(DateCourse) ='" + p_date.Month.ToString() + "' and year(DateCourse) = '" + p_date.Year.ToString() + "'", cnn).ExecuteReader();
            // p_prono is not cleared between tables. A table with no row for the date therefore
            // copies the previous table's picks again, or nulls if no earlier table had a row.
            if (rdr.HasRows)
            {
                rdr.Read();
                p_prono[0] = rdr["c1"].ToString();
                p_prono[1] = rdr["c2"].ToString();
                p_prono[2] = rdr["c3"].ToString();
                p_prono[3] = rdr["c4"].ToString();
                p_prono[4] = rdr["c5"].ToString();
                p_prono[5] = rdr["c6"].ToString();
                p_prono[6] = rdr["c7"].ToString();
                p_prono[7] = rdr["c8"].ToString();
            }

            rdr.Close();
            cnn.Close();

            // Copies the eight picks into the next eight slots; index advances by 8 per table
            // whether or not a row was found.
            for (int j = 0; j < 8; j++)
            {
                p_prono15[index] = p_prono[j];
                index++;
            }
        }
        
        return p_prono15;
    }

    /// <summary>
    /// Returns the fifteen tipsters' picks for the race on a given date as a 15 × 8 grid, with row
    /// t − 1 coming from Req_Prono t. The race's arrival is returned through p_arrive, taken from
    /// the last table that had a row, or "" when none did.
    /// </summary>
    public static string[,] GetAllPronosOneRaceInGrille(int p_year, int p_mois, int p_day, out string p_arrive)
    {

        // Nine slots, though only 0–7 are copied into the grid; the arrival goes to its own
        // variable.
        string[] p_prono = new string[9];
        string[,] p_prono15 = new string[15, 8];

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        int index = 0;
        string arrivée = "";
        for (int i = 1; i <= 15; i++)
        {
            cnn.Open();

            OleDbDataReader rdr = new OleDbCommand("select c1,c2,c3,c4,c5,c6,c7,c8,Arrivee from Req_Prono" + i.ToString() + " where day(DateCourse) ='" + p_day.ToString() + "' and month(DateCourse) ='" + p_mois.ToString() + "' and year(DateCourse) = '" + p_year.ToString() + "'", cnn).ExecuteReader();
            // As in Data_GetAllPronos, a table without a row repeats the previous table's picks
            // because p_prono is not reset.
            if (rdr.HasRows)
            {
                rdr.Read();
                p_prono[0] = rdr[0].ToString();
                p_prono[1] = rdr[1].ToString();
                p_prono[2] = rdr[2].ToString();
                p_prono[3] = rdr[3].ToString();
                p_prono[4] = rdr[4].ToString();
                p_prono[5] = rdr[5].ToString();
                p_prono[6] = rdr[6].ToString();
                p_prono[7] = rdr[7].ToString();
                arrivée = rdr[8].ToString();
            }

            rdr.Close();
            cnn.Close();

            if (index < 15)
            {
                for (int j = 0; j < 8; j++)
                {
                    p_prono15[index, j] = p_prono[j];
                }

            }
            index++;
        }
        p_arrive = arrivée;
        return p_prono15;
    
}

    /// <summary>
    /// Collects the first two picks (c1, c2) of each of the fifteen tipsters for race p_Id, 30
    /// values in table order. It then removes repeats and keeps the values up to the first zero.
    /// For example, tables giving (5, 3), (3, 9), (9, 12) produce 5, 3, 9, 12. A zero comes from a
    /// stored 0 or from tables without rows before any row was read, so if Req_Prono1 has no row
    /// the result is empty.
    /// </summary>
    public static List<byte> GetPronos2FirstCol(int p_Id)
    {
        var prono = new byte[2];

        // 30 slots: tipster t's two picks sit at 2(t − 1) and 2(t − 1) + 1.
        byte[] p_prono15 = new byte[30];
        byte[] p_r = new byte[30];
        
        for(int i=0;i<30;i++)
        {
            p_r[i] = 0;
            p_prono15[i] = 0;
        }
        
        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        var index = 0;
        for (var i = 1; i <= 15; i++)
        {
            cnn.Open();

            OleDbDataReader rdr = new OleDbCommand("select c1,c2 from Req_Prono" + i.ToString() +
                                                   " where Id =" + p_Id.ToString(), cnn).ExecuteReader();
            if (rdr.HasRows)
            {
                rdr.Read();
                // A null c1 or c2 becomes "" and Convert.ToByte throws FormatException; values
                // must lie in 0–255.
                prono[0] = Convert.ToByte(rdr[0].ToString());
                prono[1] = Convert.ToByte(rdr[1].ToString());
            }

            rdr.Close();
            cnn.Close();

            if (index < 30)
            {
                p_prono15[index] = prono[0];
                p_prono15[index + 1] = prono[1];
            }
            index += 2;
        }

        p_r = p_prono15.Distinct().ToArray();
        // TakeWhile stops at the single 0 that Distinct keeps, so only values seen before any zero
        // are returned.
        return p_r.TakeWhile(p => p != 0).ToList();
    }

    /// <summary>
    /// Id-keyed form of the date overload above: the same 15 × 8 grid and arrival, with each
    /// Req_Prono table filtered on Id.
    /// </summary>
    public static string[,] GetAllPronosOneRaceInGrille(int p_Id, out string p_arrive)
    {

        string[] p_prono = new string[9];
        string[,] p_prono15 = new string[15, 8];

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        int index = 0;
        string arrivée = "";
        for (int i = 1; i <= 15; i++)
        {
            cnn.Open();

            OleDbDataReader rdr = new OleDbCommand("select c1,c2,c3,c4,c5,c6,c7,c8,Arrivee from Req_Prono" + i.ToString() + " where Id =" + p_Id.ToString(), cnn).ExecuteReader();
            if (rdr.HasRows)
            {
                rdr.Read();
                p_prono[0] = rdr[0].ToString();
                p_prono[1] = rdr[1].ToString();
                p_prono[2] = rdr[2].ToString();
                p_prono[3] = rdr[3].ToString();
                p_prono[4] = rdr[4].ToString();
                p_prono[5] = rdr[5].ToString();
                p_prono[6] = rdr[6].ToString();
                p_prono[7] = rdr[7].ToString();
                arrivée = rdr[8].ToString();
            }

            rdr.Close();
            cnn.Close();

            if (index < 15)
            {
                for (int j = 0; j < 8; j++)
                {
                    p_prono15[index, j] = p_prono[j];
                }

            }
            index++;
        }
        p_arrive = arrivée;
        return p_prono15;

    }

    /// <summary>
    /// Rows 1 upward hold the month's races in date order for tipster table p_pro, and row 0 is
    /// never filled. Columns 0–7 are the picks, 8 the short date and 9 the arrival.
    /// </summary>
    public static string[,] Data_GetMonthPronosOfOnePress(int p_year, int p_mois, byte p_pro)
    {

        int n_nbrCourse;
        // The month's race count comes from CoursesProvider and sizes the grid. If the query
        // returns more races than that, FillPronosOfOnePress writes past the last row and throws
        // IndexOutOfRangeException; if it returns fewer, the trailing rows stay null.
        n_nbrCourse = CoursesProvider.GetNbrCourseInMonth(p_mois, p_year);

        // One spare row: row 0 stays null and races start at row 1.
        string[,] p_prono15 = new string[n_nbrCourse + 1, 10];

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        cnn.Open();

        // p_pro names the source, so 3 reads Req_Prono3. Month and year bind as strings in that
        // order, and rows come sorted by date.
        OleDbDataReader rdr = CreateCommand("select c1,c2,c3,c4,c5,c6,c7,c8,DateCourse,Arrivee from Req_Prono" + p_pro.ToString() + " where month(DateCourse) = ? and year(DateCourse) = ? Order by dateCourse", cnn, p_mois.ToString(), p_year.ToString()).ExecuteReader();
        FillPronosOfOnePress(rdr, p_prono15);

        rdr.Close();
        cnn.Close();

        return p_prono15;
    }

    /// <summary>
    /// Fills rows 1 upward of p_prono15 with the reader's rows, in the order they come: columns
    /// 0–7 the picks, 8 the short date and 9 the arrival.
    /// </summary>
    private static void FillPronosOfOnePress(OleDbDataReader rdr, string[,] p_prono15)
    {
        // Starts at row 1, leaving row 0 for the caller.
        int i = 1;
        while (rdr.Read())
        {
            p_prono15[i, 0] = rdr[0].ToString();
            p_prono15[i, 1] = rdr[1].ToString();
            p_prono15[i, 2] = rdr[2].ToString();
            p_prono15[i, 3] = rdr[3].ToString();
            p_prono15[i, 4] = rdr[4].ToString();
            p_prono15[i, 5] = rdr[5].ToString();
            p_prono15[i, 6] = rdr[6].ToString();
            p_prono15[i, 7] = rdr[7].ToString();
            // DateCourse must not be null: Convert.ToDateTime of DBNull throws
            // InvalidCastException.
            p_prono15[i, 8] = Convert.ToDateTime(rdr[8]).ToShortDateString();
            // A null Arrivee becomes "".
            p_prono15[i, 9] = rdr[9].ToString();
            i++;
        }
    }

    public static string[,] Data_GetYearPronosOfOnePress(int p_year, byte p_pro)
    {

        int n_nbrCourse;
        // Sized by the year's race count plus the spare row 0, as in the monthly version.
        n_nbrCourse = CoursesProvider.GetNbrCourseInYear(p_year);

        string[,] p_prono15 = new string[n_nbrCourse + 1, 10];

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        cnn.Open();

        // Same columns and order as the monthly query, filtered on year only; the year is compared
        // as quoted text.
        OleDbDataReader rdr = new OleDbCommand("select c1,c2,c3,c4,c5,c6,c7,c8,DateCourse,Arrivee from Req_Prono" + p_pro.ToString() + " where year(DateCourse) = '" + p_year.ToString() + "' Order by dateCourse", cnn).ExecuteReader();
        FillPronosOfOnePress(rdr, p_prono15);

        rdr.Close();

        cnn.Close();

        return p_prono15;
    }

    /// <summary>
    /// Counts how many of the fifteen tipsters named each horse for the race on the given date.
    /// p_cite[n] is the number of tables listing horse n among their eight picks, so 12 tables
    /// naming horse 7 give p_cite[7] = 12. The array has 21 slots, so horse numbers run 0–20, and
    /// slot 0 stays 0 unless a pick is stored as 0.
    /// </summary>
    public static byte[] GetCitationOfOneCource(int p_year, int p_mois, int day, out string p_arriv)
    {

        byte[] p_cite = new byte[21];
        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        // One connection stays open for all fifteen queries; each reader is closed before the next
        // opens.
        cnn.Open();

        string arriv = "";
        for (int j = 1; j < 16; j++)
        {

            OleDbDataReader rdr = new OleDbCommand("select c1,c2,c3,c4,c5,c6,c7,c8,Arrivee from Req_Prono" + j.ToString() + " where day(DateCourse) ='" + day.ToString() + "' and month(DateCourse) ='" + p_mois.ToString() + "' and year(DateCourse) = '" + p_year.ToString() + "'", cnn).ExecuteReader();
            if (rdr.HasRows)
            {
                rdr.Read();


                // A pick above 20 throws IndexOutOfRangeException, and a null pick becomes "" so
                // that Convert.ToByte throws FormatException. A table without a row adds nothing,
                // unlike the grid readers, which repeat the previous table.
                p_cite[Convert.ToByte(rdr[0].ToString())]++;
                p_cite[Convert.ToByte(rdr[1].ToString())]++;
                p_cite[Convert.ToByte(rdr[2].ToString())]++;
                p_cite[Convert.ToByte(rdr[3].ToString())]++;
                p_cite[Convert.ToByte(rdr[4].ToString())]++;
                p_cite[Convert.ToByte(rdr[5].ToString())]++;
                p_cite[Convert.ToByte(rdr[6].ToString())]++;
                p_cite[Convert.ToByte(rdr[7].ToString())]++;

                // p_arriv ends up holding the trimmed arrival from the last table that had a row.
                arriv = rdr[8] == DBNull.Value ? "" : rdr[8].ToString().TrimStart().TrimEnd();
            }

            rdr.Close();
        }
        cnn.Close();
        p_arriv = arriv;
        return p_cite;
    }

    /// <summary>
    /// Same tally filtered on Id, again returning the arrival from the last table that had a row.
    /// </summary>
    public static byte[] GetCitationOfOneCource(int p_id, out string p_arriv)
    {

        byte[] p_cite = new byte[21];
        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        cnn.Open();

        string arriv = "";
        for (int j = 1; j < 16; j++)
        {

            OleDbDataReader rdr = new OleDbCommand("select c1,c2,c3,c4,c5,c6,c7,c8,Arrivee from Req_Prono" + j.ToString() + " where Id =" + p_id.ToString(), cnn).ExecuteReader();
            if (rdr.HasRows)
            {
                rdr.Read();

                p_cite[Convert.ToByte(rdr[0].ToString())]++;
                p_cite[Convert.ToByte(rdr[1].ToString())]++;
                p_cite[Convert.ToByte(rdr[2].ToString())]++;
                p_cite[Convert.ToByte(rdr[3].ToString())]++;
                p_cite[Convert.ToByte(rdr[4].ToString())]++;
                p_cite[Convert.ToByte(rdr[5].ToString())]++;
                p_cite[Convert.ToByte(rdr[6].ToString())]++;
                p_cite[Convert.ToByte(rdr[7].ToString())]++;

                arriv = rdr[8] == DBNull.Value ? "" : rdr[8].ToString().TrimStart().TrimEnd();
            }

            rdr.Close();
        }
        cnn.Close();
        p_arriv = arriv;
        return p_cite;
    }

    /// <summary>
    /// Same tally by Id, without the arrival.
    /// </summary>
    public static byte[] GetCitationOfOneCource(int p_id)
    {

        byte[] p_cite = new byte[21];
        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        cnn.Open();

        for (int j = 1; j < 16; j++)
        {

            OleDbDataReader rdr = new OleDbCommand("select c1,c2,c3,c4,c5,c6,c7,c8 from Req_Prono" + j.ToString() + " where Id =" + p_id.ToString(), cnn).ExecuteReader();

            if (rdr.HasRows)
            {
                rdr.Read();

                p_cite[Convert.ToByte(rdr[0].ToString())]++;
                p_cite[Convert.ToByte(rdr[1].ToString())]++;
                p_cite[Convert.ToByte(rdr[2].ToString())]++;
                p_cite[Convert.ToByte(rdr[3].ToString())]++;
                p_cite[Convert.ToByte(rdr[4].ToString())]++;
                p_cite[Convert.ToByte(rdr[5].ToString())]++;
                p_cite[Convert.ToByte(rdr[6].ToString())]++;
                p_cite[Convert.ToByte(rdr[7].ToString())]++;
            }

            rdr.Close();
        }
        cnn.Close();

        return p_cite;
    }

    /// <summary>
    /// Counts the tipsters, among the fifteen rows of p_pronos15, whose eight picks include all
    /// three of the first finishers in p_arriv, in any order. For arrival 4 9 2, picks 9 1 4 7 2 …
    /// count that tipster, while picks missing 2 do not. The result runs 0–15 and indexes the
    /// 16-slot histogram of Data_GetStatCombienOf15.
    /// </summary>
    private static int CombienDonneTierce(string[,] p_pronos15, int[] p_arriv)
    {
        byte n_comb=0;
        byte n_1 = 0;
        byte n_2 = 0;
        byte n_3 = 0;

        for (int i = 0; i < 15; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                // Each inner loop breaks on the first match, so n_1, n_2 and n_3 are only ever 0
                // or 1. Convert.ToByte turns a null pick into 0, which equals a finisher value of
                // 0; an empty-string pick throws FormatException.
                if (p_arriv[0] == Convert.ToByte(p_pronos15[i, j]))
                {
                    n_1++;
                    break;
                }
            }
            for (int j = 0; j < 8; j++)
            {
                if (p_arriv[1] == Convert.ToByte(p_pronos15[i, j]))
                {
                    n_2++;
                    break;
                }
            }
            for (int j = 0; j < 8; j++)
            {
                if (p_arriv[2] == Convert.ToByte(p_pronos15[i, j]))
                {
                    n_3++;
                    break;
                }
            }
           
            if (n_1 != 0 && n_2 != 0 && n_3 != 0)
            {
                n_comb++;
            }
                // The flags are cleared so each tipster is judged on its own row.
                n_1 = 0;
                n_2 = 0;
                n_3 = 0;
             
        }
        return n_comb;
    }

    /// <summary>
    /// Same count with the first four finishers: a tipster counts only if all four appear among its
    /// eight picks.
    /// </summary>
    private static int CombienDonneQuarte(string[,] p_pronos15, int[] p_arriv)
    {
        byte n_comb = 0;
        byte n_1 = 0;
        byte n_2 = 0;
        byte n_3 = 0;
        byte n_4 = 0;
       

        for (int i = 0; i < 15; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (p_arriv[0] == Convert.ToByte(p_pronos15[i, j]))
                {
                    n_1++;
                    break;
                }
            }
            for (int j = 0; j < 8; j++)
            {
                if (p_arriv[1] == Convert.ToByte(p_pronos15[i, j]))
                {
                    n_2++;
                    break;
                }
            }
            for (int j = 0; j < 8; j++)
            {
                if (p_arriv[2] == Convert.ToByte(p_pronos15[i, j]))
                {
                    n_3++;
                    break;
                }
            }
            for (int j = 0; j < 8; j++)
            {
                if (p_arriv[3] == Convert.ToByte(p_pronos15[i, j]))
                {
                    n_4++;
                    break;
                }
            }

            if (n_1 != 0 && n_2 != 0 && n_3 != 0 && n_4 != 0 )
            {
                n_comb++;
            }
            n_1 = 0;
            n_2 = 0;
            n_3 = 0;
            n_4 = 0;

        }
        return n_comb;
    }

    /// <summary>
    /// Same count with all five finishers.
    /// </summary>
    private static int CombienDonneQuinte(string[,] p_pronos15, int[] p_arriv)
    {
        byte n_comb = 0;
        byte n_1 = 0;
        byte n_2 = 0;
        byte n_3 = 0;
        byte n_4 = 0;
        byte n_5 = 0;

        for (int i = 0; i < 15; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (p_arriv[0] == Convert.ToByte(p_pronos15[i, j]))
                {
                    n_1++;
                    break;
                }
            }
            for (int j = 0; j < 8; j++)
            {
                if (p_arriv[1] == Convert.ToByte(p_pronos15[i, j]))
                {
                    n_2++;
                    break;
                }
            }
            for (int j = 0; j < 8; j++)
            {
                if (p_arriv[2] == Convert.ToByte(p_pronos15[i, j]))
                {
                    n_3++;
                    break;
                }
            }
            for (int j = 0; j < 8; j++)
            {
                if (p_arriv[3] == Convert.ToByte(p_pronos15[i, j]))
                {
                    n_4++;
                    break;
                }
            }
            for (int j = 0; j < 8; j++)
            {
                if (p_arriv[4] == Convert.ToByte(p_pronos15[i, j]))
                {
                    n_5++;
                    break;
                }
            }
            if (n_1 != 0 && n_2 != 0 && n_3 != 0 && n_4 != 0 && n_5 != 0)
            {
                n_comb++;
            }
            n_1 = 0;
            n_2 = 0;
            n_3 = 0;
            n_4 = 0;
            n_5 = 0 ;

        }
        return n_comb;
    }

    /// <summary>
    /// For each race, counts how many of the 15 tipsters listed every horse of the first 3 (T), 4
    /// (Q) or 5 (any other letter) finishers among their 8 picks, in any order. Stats[k] is the
    /// number of races where exactly k tipsters did so. Since k runs from 0 to 15, the array has 16
    /// slots. TotCourse counts every selected race, including races without an arrival, which
    /// are scored against no finisher.
    /// </summary>
    public static Stat Data_GetStatCombienOf15(string p_Jeu)
    {
        var stat = new Stat();
        int tot=0;
        string p_query="";
        string[] p_params = new string[0];
        int n_comb=0;
        int n_comb2=0;
        int n_comb3=0;

        // Slot k counts races where exactly k tipsters qualify.
        double[] p_stat=new double[16];
        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        cnn.Open();
        //Gestion Mois
        if ((p_Jeu.Length > 1))
        {
            // Criterion layout: the game letter, then nothing or "0" for all races, or a month and
            // four-digit year. "T52024" (length 6) gives month "5" and year "2024"; "T112024"
            // gives month "11".
            if (p_Jeu[1].ToString() != "0")
            {
                string temp;
                string month;

                if (p_Jeu.Length == 6)
                {
                    temp = p_Jeu.Substring(1, 1);
                    month = p_Jeu.Substring(2, 4);
                }
                else
                {
                    temp = p_Jeu.Substring(1, 2);
                    month = p_Jeu.Substring(3, 4);
                }

                p_query = "select Arrivee, DateCourse from Courses where month(datecourse)=? and year(datecourse)=?";
                // Month first, then year, matching the two placeholders.
                p_params = new[] { temp, month };
            }
            else
            {
                p_query = "select Arrivee, DateCourse from Courses";
            }
        }
        else
        {
            p_query = "select Arrivee, DateCourse from Courses";
        }

        string s_prono;
        string[] TempString;
        OleDbDataReader rdr = CreateCommand(p_query, cnn, p_params).ExecuteReader();
        while (rdr.Read())
        {
            // Counted before the arrival is checked.
            tot++;
            // A fresh array for each race, so a race without an arrival is scored with all five
            // finishers at 0.
            int[] arr = new int[5];

            s_prono = rdr["Arrivee"] == DBNull.Value ? "" : rdr["Arrivee"].ToString().TrimStart().TrimEnd();

            if (s_prono != "")
            {
                // The arrival needs at least five parts; fewer throw IndexOutOfRangeException.
                TempString = s_prono.Split(' ');

                arr[0] = Convert.ToInt32(TempString[0].ToString());
                arr[1] = Convert.ToInt32(TempString[1].ToString());
                arr[2] = Convert.ToInt32(TempString[2].ToString());
                arr[3] = Convert.ToInt32(TempString[3].ToString());
                arr[4] = Convert.ToInt32(TempString[4].ToString());

            }

            // Each race triggers fifteen more queries through Data_GetAllPronos, one per tipster
            // table, matched on the race's date.
            string[] TemppPronos = Data_GetAllPronos(Convert.ToDateTime(rdr["DateCourse"]));
            string[,] Pronos15 = new string[15, 8];
            byte index = 0;
            // Rebuilds the 15 × 8 grid from the flat 120 values: row i takes slots i × 8 to i × 8
            // + 7.
            for(int i=0;i<15;i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    Pronos15[i,j] = TemppPronos[index];
                    index++;
                }
            }

            // Any first letter other than T or Q gets the five-finisher count.
            if(p_Jeu.StartsWith("T"))
            {
                // n_comb is 0–15, always inside the 16 slots of p_stat.
                n_comb = CombienDonneTierce(Pronos15 ,arr);
                p_stat[n_comb]=p_stat[n_comb]+1;
            }
            else if (p_Jeu.StartsWith("Q"))
            {
                n_comb2 = CombienDonneQuarte(Pronos15, arr);
                p_stat[n_comb2] = p_stat[n_comb2] + 1;
            }
            else
            {
                n_comb3 = CombienDonneQuinte(Pronos15, arr);
                p_stat[n_comb3] = p_stat[n_comb3] + 1;
            }
                n_comb = 0;
                n_comb2 = 0;
                n_comb3 = 0;
        }
        rdr.Close();
        cnn.Close();

        stat.TotCourse = tot;
        stat.Stats = p_stat;
        return stat;
    }

    /// <summary>
    /// Counts the races whose PanierT, PanierQ or PanierK (chosen by the criterion's first letter)
    /// equals each code from "P12" to "P30". The slot is the code number − 12, so "P17" goes to
    /// p_tot[5] and "P30" to p_tot[18]. TotCourse counts every non-empty value, including values
    /// outside that range, which add to no slot.
    /// </summary>
    public static Stat Data_GetStatPanier(string p_Jeu)
    {
        Stat p_stat = new Stat();
        double[] p_tot = new double[19];
        string temp = "";
        int tot = 0;
        string p_query="";
        string[] p_params = new string[0];


        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        cnn.Open();

        //Gestion Mois
        if ((p_Jeu.Length > 1))
        {
            // Same criterion layout as Data_GetStatCombienOf15: "T" or "T0" for all races,
            // "T52024" or "T112024" for one month.
            if (p_Jeu[1].ToString() != "0")
            {
                string temp1;
                string month;

                if (p_Jeu.Length == 6)
                {
                    temp1 = p_Jeu.Substring(1, 1);
                    month = p_Jeu.Substring(2, 4);
                }
                else
                {
                    temp1 = p_Jeu.Substring(1, 2);
                    month = p_Jeu.Substring(3, 4);
                }

             p_params = new[] { temp1, month };
             // In the monthly branch only the first letter is tested. A letter other than T, Q or
             // K leaves p_query empty, and ExecuteReader then throws.
             if (p_Jeu.StartsWith("T"))
                p_query = "select PanierT from Courses where month(datecourse)=? and year(datecourse)=?";
             if (p_Jeu.StartsWith("Q"))
                p_query = "select PanierQ from Courses where month(datecourse)=? and year(datecourse)=?";
             if (p_Jeu.StartsWith("K"))
                p_query = "select PanierK from Courses where month(datecourse)=? and year(datecourse)=?";
            }
            else
            {
                // Without a month, only the exact codes "T", "T0", "Q", "Q0", "K" and "K0" set a
                // query; a longer code whose second character is 0 leaves p_query empty.
                if (p_Jeu == "T" || p_Jeu == "T0")
                {
                    p_query = "select PanierT from Courses";
                }

                if (p_Jeu == "Q" || p_Jeu == "Q0")
                {
                    p_query = "select PanierQ from Courses";
                }

                if (p_Jeu == "K" || p_Jeu == "K0")
                {
                    p_query = "select PanierK from Courses";
                }
            }
            }
            else
            {
                if (p_Jeu == "T" || p_Jeu == "T0")
                {
                    p_query = "select PanierT from Courses";
                }

                if (p_Jeu == "Q" || p_Jeu == "Q0")
                {
                    p_query = "select PanierQ from Courses";
                }

                if (p_Jeu == "K" || p_Jeu == "K0")
                {
                    p_query = "select PanierK from Courses";
                }
            }
       
        // p_params is empty when no month was given, so the command carries no parameters.
        OleDbDataReader rdr = CreateCommand(p_query, cnn, p_params).ExecuteReader();
        for (byte j = 0; j < 19; j++ )
        {
            p_tot[j] = 0;
        }
        while (rdr.Read())
         {
            temp = rdr[0] == DBNull.Value ? "" : rdr[0].ToString();

            if (temp != "")
            {
                // Only non-empty values count, so a race whose Panier is null or "" appears
                // neither in tot nor in any slot.
                tot++;
                switch (temp)
                {
                    case "P12":

                        p_tot[0]++;

                        break;

                    case "P13":

                        p_tot[1]++;

                        break;

                    case "P14":

                        p_tot[2]++;

                        break;

                    case "P15":

                        p_tot[3]++;

                        break;

                    case "P16":

                        p_tot[4]++;

                        break;

                    case "P17":

                        p_tot[5]++;

                        break;

                    case "P18":

                        p_tot[6]++;
                        break;

                    case "P19":

                        p_tot[7]++;

                        break;

                    case "P20":

                        p_tot[8]++;

                        break;

                    case "P21":

                        p_tot[9]++;

                        break;

                    case "P22":

                        p_tot[10]++;

                        break;

                    case "P23":

                        p_tot[11]++;

                        break;

                    case "P24":

                        p_tot[12]++;

                        break;

                    case "P25":

                        p_tot[13]++;

                        break;

                    case "P26":

                        p_tot[14]++;

                        break;

                    case "P27":

                        p_tot[15]++;

                        break;

                    case "P28":

                        p_tot[16]++;

                        break;

                    case "P29":

                        p_tot[17]++;

                        break;

                    case "P30":

                        p_tot[18]++;

                        break;
                }

            }
        }

        rdr.Close();


        cnn.Close();

        p_stat.TotCourse = tot;
        p_stat.Stats = p_tot;
        return p_stat;
    }

    /// <summary>
    /// Returns PanierT of race p_Id, or "" when the race is missing or the value is null.
    /// </summary>
    public static string Data_GetOnePanierT(int p_Id)
    {
        string p_indic="";

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        OleDbDataReader rdr = new OleDbCommand("select PanierT from Courses where Id =" + p_Id.ToString(), cnn).ExecuteReader();
        if (rdr.HasRows)
        {
            rdr.Read();
            
            p_indic = rdr[0] ==DBNull.Value ? "" : rdr[0].ToString();
        }
        rdr.Close();
        cnn.Close();

        return p_indic;
    }

    /// <summary>
    /// As Data_GetOnePanierT, for PanierQ.
    /// </summary>
    public static string Data_GetOnePanierQ(int p_Id)
    {
        string p_indic = "";

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        OleDbDataReader rdr = new OleDbCommand("select PanierQ from Courses where Id =" + p_Id.ToString(), cnn).ExecuteReader();
        if (rdr.HasRows)
        {
            rdr.Read();
            
            p_indic = rdr[0] == DBNull.Value ? "" : rdr[0].ToString();
        }
        rdr.Close();
        cnn.Close();

        return p_indic;
    }

    /// <summary>
    /// As Data_GetOnePanierT, for PanierK.
    /// </summary>
    public static string Data_GetOnePanierK(int p_Id)
    {
        string p_indic = "";

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        OleDbDataReader rdr = new OleDbCommand("select PanierK from Courses where Id =" + p_Id.ToString(), cnn).ExecuteReader();
        if (rdr.HasRows)
        {
            rdr.Read();
            
            p_indic = rdr[0] == DBNull.Value ? "" : rdr[0].ToString();
        }
        rdr.Close();
        cnn.Close();

        return p_indic;
    }

    /// <summary>
    /// Counts races per BorneT, BorneQ or BorneK value from "G1" to "G7", chosen by the first
    /// letter. The slot is the number − 1, so "G3" goes to p_tot[2]. Criterion parsing and query
    /// choice follow Data_GetStatPanier, and TotCourse counts all non-empty values, including ones
    /// outside G1–G7.
    /// </summary>
    public static Stat Data_GetStatGroupe(string p_Jeu)
    {
        int tot = 0;
        Stat p_stat = new Stat();
        double[] p_tot = new double[7];
        string temp = "";
        string temp1 = "";
        string p_query = "";
        string[] p_params = new string[0];


        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        cnn.Open();

        //Gestion Mois
        if ((p_Jeu.Length > 1))
        {
            if (p_Jeu[1].ToString() != "0")
            {
                string month;

                if (p_Jeu.Length == 6)
                {
                    temp1 = p_Jeu.Substring(1, 1);
                    month = p_Jeu.Substring(2, 4);
                }
                else
                {
                    temp1 = p_Jeu.Substring(1, 2);
                    month = p_Jeu.Substring(3, 4);
                }

                p_params = new[] { temp1, month };
                if (p_Jeu.StartsWith("T"))
                    p_query = "select BorneT from Courses where month(datecourse)=? and year(datecourse)=?";
                if (p_Jeu.StartsWith("Q"))
                    p_query = "select BorneQ from Courses where month(datecourse)=? and year(datecourse)=?";
                if (p_Jeu.StartsWith("K"))
                    p_query = "select BorneK from Courses where month(datecourse)=? and year(datecourse)=?";
            }
            else
            {
                if (p_Jeu == "T" || p_Jeu == "T0")
                {
                    p_query = "select BorneT from Courses";
                }

                if (p_Jeu == "Q" || p_Jeu == "Q0")
                {
                    p_query = "select BorneQ from Courses";
                }

                if (p_Jeu == "K" || p_Jeu == "K0")
                {
                    p_query = "select BorneK from Courses";
                }
            }
        }
        else
        {
            if (p_Jeu == "T" || p_Jeu == "T0")
            {
                p_query = "select BorneT from Courses";
            }

            if (p_Jeu == "Q" || p_Jeu == "Q0")
            {
                p_query = "select BorneQ from Courses";
            }

            if (p_Jeu == "K" || p_Jeu == "K0")
            {
                p_query = "select BorneK from Courses";
            }
        }

        OleDbDataReader rdr = CreateCommand(p_query, cnn, p_params).ExecuteReader();
         for (byte j = 0; j < 7; j++)
         {
             p_tot[j] = 0;
         }
         while (rdr.Read())
         {
              // Null or empty Borne values are skipped and not counted in tot.
              temp = rdr[0] == DBNull.Value ? "" : rdr[0].ToString();

              if (temp != "")
             {
                 tot++;
                 switch (temp)
                 {
                     case "G1":

                         p_tot[0]++;

                         break;

                     case "G2":

                         p_tot[1]++;

                         break;

                     case "G3":

                         p_tot[2]++;

                         break;

                     case "G4":

                         p_tot[3]++;

                         break;

                     case "G5":

                         p_tot[4]++;

                         break;

                     case "G6":

                         p_tot[5]++;

                         break;

                     case "G7":

                         p_tot[6]++;

                         break;

                 }

             }
         }
         rdr.Close();


        cnn.Close();

        p_stat.TotCourse = tot;
        p_stat.Stats = p_tot;

        return p_stat;
    }

    /// <summary>
    /// Returns BorneK of race p_Id; the Groupe readers read the Borne columns. Gives "" when the
    /// race is missing or the value is null.
    /// </summary>
    public static string Data_GetOneGroupeK(int p_Id)
    {
        string p_indic = "";

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        OleDbDataReader rdr = new OleDbCommand("select BorneK from Courses where Id =" + p_Id.ToString(), cnn).ExecuteReader();
        if (rdr.HasRows)
        {
            rdr.Read();
            
           p_indic = rdr[0] == DBNull.Value ? "" : rdr[0].ToString();
        }
        rdr.Close();
        cnn.Close();

        return p_indic;
    }

    /// <summary>
    /// As Data_GetOneGroupeK, for BorneQ.
    /// </summary>
    public static string Data_GetOneGroupeQ(int p_Id)
    {
        string p_indic = "";

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        OleDbDataReader rdr = new OleDbCommand("select BorneQ from Courses where Id =" + p_Id.ToString(), cnn).ExecuteReader();
        if (rdr.HasRows)
        {
            rdr.Read();

            p_indic = rdr[0] == DBNull.Value ? "" : rdr[0].ToString();
        }
        rdr.Close();
        cnn.Close();

        return p_indic;
    }

    /// <summary>
    /// As Data_GetOneGroupeK, for BorneT.
    /// </summary>
    public static string Data_GetOneGroupeT(int p_Id)
    {
        string p_indic = "";

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        OleDbDataReader rdr = new OleDbCommand("select BorneT from Courses where Id =" + p_Id.ToString(), cnn).ExecuteReader();
        if (rdr.HasRows)
        {
            rdr.Read();
            p_indic = rdr[0] == DBNull.Value ? "" : rdr[0].ToString();
        }
        rdr.Close();
        cnn.Close();

        return p_indic;
    }

    /// <summary>
    /// Returns SimulT of race p_Id, or "" when the race is missing or the value is null.
    /// </summary>
    public static string Data_GetOneSimulT(int p_Id)
    {
        string p_indic = "";

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        OleDbDataReader rdr = new OleDbCommand("select SimulT from Courses where Id =" + p_Id.ToString(), cnn).ExecuteReader();
        if (rdr.HasRows)
        {
            rdr.Read();
            p_indic = rdr[0] == DBNull.Value ? "" : rdr[0].ToString();
        }
        rdr.Close();
        cnn.Close();

        return p_indic;
    }

    /// <summary>
    /// As Data_GetOneSimulT, for SimulQ.
    /// </summary>
    public static string Data_GetOneSimulQ(int p_Id)
    {
        string p_indic = "";

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        OleDbDataReader rdr = new OleDbCommand("select SimulQ from Courses where Id =" + p_Id.ToString(), cnn).ExecuteReader();
        if (rdr.HasRows)
        {
            rdr.Read();
            p_indic = rdr[0] == DBNull.Value ? "" : rdr[0].ToString();
        }
        rdr.Close();
        cnn.Close();

        return p_indic;
    }

    /// <summary>
    /// As Data_GetOneSimulT, for SimulK.
    /// </summary>
    public static string Data_GetOneSimulK(int p_Id)
    {
        string p_indic = "";

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        OleDbDataReader rdr = new OleDbCommand("select SimulK from Courses where Id =" + p_Id.ToString(), cnn).ExecuteReader();
        if (rdr.HasRows)
        {
            rdr.Read();
            p_indic = rdr[0] == DBNull.Value ? "" : rdr[0].ToString();
        }
        rdr.Close();
        cnn.Close();

        return p_indic;
    }

    /// <summary>
    /// Builds bubble points for one month: p_jeu 3 reads PanierT, 4 PanierQ, and any other value
    /// PanierK. The query groups races by prize and Panier value, and each group becomes one point.
    /// Key is the Panier number × 10, Value the prize and Size the group's race count. Three races
    /// at a prize of 50000 with PanierQ "P21" give Key 210, Value 50000 and Size 3.
    /// </summary>
    public static List<BubblePlot> GetAllocationsWithPanierTQK(byte p_jeu, int p_month, int p_year)
    {
        List<BubblePlot> p_list = new List<BubblePlot>();
        BubblePlot p_buble; ;
        string ch;
        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        cnn.Open();

        if (p_jeu == 3)
        {
            // Month and year are written into the text as numbers.
            ch = "SELECT PanierT, Prix, count(Prix) FROM Courses where month(dateCourse)= " + p_month.ToString() + " and year(dateCourse) = " + p_year.ToString() + " Group By Prix, PanierT";
        }
        else if (p_jeu == 4)
        {
            ch = "SELECT PanierQ, Prix, count(Prix) FROM Courses where month(dateCourse)= " + p_month.ToString() + " and year(dateCourse) = " + p_year.ToString() + " Group By Prix, PanierQ";
        }
        else
        {
            ch = "SELECT PanierK, Prix, count(Prix) FROM Courses where month(dateCourse)= " + p_month.ToString() + " and year(dateCourse) = " + p_year.ToString() + " Group By Prix, PanierK";
        }
        OleDbDataReader rdr = new OleDbCommand(ch, cnn).ExecuteReader();

        while (rdr.Read())
        {
            p_buble = new BubblePlot();

            // Each code from "P12" to "P30" maps to a distinct key, from 120 up to 300.
            switch (rdr[0].ToString())
            {
                case "P12":

                    p_buble.Key = 120;
                    break;

                case "P13":

                    p_buble.Key = 130;

                    break;

                case "P14":

                    p_buble.Key = 140;
                    break;

                case "P15":

                    p_buble.Key = 150;
                    break;
                case "P16":

                    p_buble.Key = 160;
                    break;

                case "P17":

                    p_buble.Key = 170;
                    break;

                case "P18":

                    p_buble.Key = 180;
                    break;
                case "P19":

                    p_buble.Key = 190;
                    break;

                case "P20":

                    p_buble.Key = 200;
                    break;

                case "P21":

                    p_buble.Key = 210;
                    break;
                case "P22":

                    p_buble.Key = 220;
                    break;

                case "P23":

                    p_buble.Key = 230;
                    break;

                case "P24":

                    p_buble.Key = 240;
                    break;

                case "P25":

                    p_buble.Key = 250;
                    break;
                case "P26":

                    p_buble.Key = 260;
                    break;

                case "P27":

                    p_buble.Key = 270;
                    break;

                case "P28":

                    p_buble.Key = 280;
                    break;
                case "P29":

                    p_buble.Key = 290;
                    break;

                case "P30":
                    p_buble.Key = 300;
                    break;
                // Any other value, including an empty or null Panier, gets Key 110, one step of
                // ten below P12.
                default:
                    p_buble.Key = 110;
                    break;
            }
            // Prix is converted from its text, so it must print as a whole number; a value with a
            // fractional part throws FormatException.
            p_buble.Value= Convert.ToInt32(rdr[1].ToString());
            // count(Prix) counts the non-null prizes in the group.
            p_buble.Size =Convert.ToInt32(rdr[2].ToString());
            p_list.Add(p_buble);
        }
        rdr.Close();

        cnn.Close();

        return p_list;
    }

    /// <summary>
    /// Odds against citations of the first p_ari finishers of the month's races (p_month 0: the
    /// whole year). Key is the horse's citation points, Value its odds rounded to a whole number
    /// and Size the number of finishers with that pair. Races without an arrival add nothing.
    /// </summary>
    public static List<BubblePlot> GetCotesWithCitesTQK(byte p_ari, int p_month, int p_year)
    {
        List<BubblePlot> p_list = new List<BubblePlot>();
        List<int> p_ids = new List<int>();
        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        cnn.Open();

        // p_month 0 widens the filter to the whole year. Values bind in placeholder order: month,
        // then year.
        OleDbCommand cmd = p_month == 0
            ? CreateCommand("SELECT Id FROM Courses where year(dateCourse) = ?", cnn, p_year.ToString())
            : CreateCommand("SELECT Id FROM Courses where month(dateCourse) = ? and year(dateCourse) = ?", cnn, p_month.ToString(), p_year.ToString());
        OleDbDataReader rdr = cmd.ExecuteReader();
        while (rdr.Read())
        {
            p_ids.Add(Convert.ToInt32(rdr[0]));
        }
        rdr.Close();

        // The ids are read into a list and this connection is closed before the per-race lookups,
        // each of which opens its own connection.
        cnn.Close();

        foreach (int p_id in p_ids)
        {
            string[] arrivee = Data_GetArrivee(p_id);
            string[] cotes = GetIndices(p_id);
            string[] cites = GetCitations(p_id);
            // Stops after p_ari finishers or at the first null slot, which is how a race without
            // an arrival (five nulls) adds nothing. A p_ari greater than the number of parts in a
            // stored arrival throws IndexOutOfRangeException.
            for (int i = 0; i < p_ari && arrivee[i] != null; i++)
            {
                int cheval = Convert.ToInt32(arrivee[i]);
                // Horse n is at index n − 1 of the 20-column arrays, so a finisher numbered above
                // 20 throws. A race without Points keeps the default "55", so its finishers are
                // counted under Key 55.
                int cite = Convert.ToInt32(cites[cheval - 1]);
                // Convert.ToInt32 of a double rounds to the nearest whole number with halves to
                // even: odds 4.5 give 4 and 5.5 give 6. An empty odds value throws
                // FormatException.
                int cote = Convert.ToInt32(Convert.ToDouble(cotes[cheval - 1]));
                // Linear search for a point with the same citation and odds pair; the first
                // finisher with a new pair creates it.
                BubblePlot p_buble = p_list.Find(b => b.Key == cite && b.Value == cote);
                if (p_buble == null)
                {
                    p_buble = new BubblePlot { Key = cite, Value = cote };
                    p_list.Add(p_buble);
                }
                p_buble.Size++;
            }
        }

        return p_list;
    }

    /// <summary>
    /// Counts, among races whose Panier equals a given code, how many have each Borne value from
    /// "G1" to "G7". Criterion layout: game letter, Panier code in characters 1–3, then an optional
    /// month and year. "TP15" means all races, "TP1552024" month 5 of 2024, and "TP15112024" month
    /// 11. Autres reports matches over all rows read, e.g. "(12/30)", and TotCourse holds the match
    /// count.
    /// </summary>
    public static Stat Data_GetStatPanGroupe(string p_Jeu)
    {
        int tot = 0;
        int tot2=0;
        Stat p_stat = new Stat();
        var p_tot = new double[7];
        string p_query = "";
        string[] p_params = new string[0];
        string temp = "";
        // The code needs at least four characters or Substring throws ArgumentOutOfRangeException.
        string comp = p_Jeu.Substring(1, 3);
        string p_comp="";

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        cnn.Open();

        //Gestion Mois
        if ((p_Jeu.Length > 5))
        {
            // A "0" at index 4 selects all races, like "T0" in the other statistics.
            if (p_Jeu[4].ToString() != "0")
            {
                string temp1;
                string month;

                if (p_Jeu.Length == 9)
                {
                    temp1 = p_Jeu.Substring(4, 1);
                    month = p_Jeu.Substring(5, 4);
                }
                else
                {
                    temp1 = p_Jeu.Substring(4, 2);
                    month = p_Jeu.Substring(6, 4);
                }

                p_params = new[] { temp1, month };
                if (p_Jeu.StartsWith("T"))
                    p_query = "select BorneT,PanierT from Courses where month(datecourse)=? and year(datecourse)=?";
                if (p_Jeu.StartsWith("Q"))
                    p_query = "select BorneQ,PanierQ from Courses where month(datecourse)=? and year(datecourse)=?";
                if (p_Jeu.StartsWith("K"))
                    p_query = "select BorneK,PanierK from Courses where month(datecourse)=? and year(datecourse)=?";
            }
            else
            {
                // Without a month only the first letter is tested, so "TP15" and "TP150" behave
                // alike.
                if (p_Jeu.StartsWith("T"))
                {
                    p_query = "select BorneT,PanierT from Courses";
                }

                if (p_Jeu.StartsWith("Q"))
                {
                    p_query = "select BorneQ,PanierQ from Courses";
                }

                if (p_Jeu.StartsWith("K"))
                {
                    p_query = "select BorneK,PanierK from Courses";
                }
            }
        }
        else
        {
            if (p_Jeu.StartsWith("T"))
            {
                p_query = "select BorneT,PanierT from Courses";
            }

            if (p_Jeu.StartsWith("Q"))
            {
                p_query = "select BorneQ,PanierQ from Courses";
            }

            if (p_Jeu.StartsWith("K"))
            {
                p_query = "select BorneK,PanierK from Courses";
            }
        }

        OleDbDataReader rdr = CreateCommand(p_query, cnn, p_params).ExecuteReader();
         for (byte j = 0; j < 7; j++)
         {
             p_tot[j] = 0;
         }
         while (rdr.Read())
         {
             temp = rdr[0] == DBNull.Value ? "" : rdr[0].ToString();
             p_comp = rdr[1] == DBNull.Value ? "" : rdr[1].ToString();
             // tot counts every row read, whether or not it matches the Panier code.
             tot++;
             // A match needs a non-empty Borne value and a Panier equal to the code. Matched
             // values outside G1–G7 count in tot2 but in no slot.
             if ((temp != "") && (p_comp == comp))
             {
                 tot2++;
                 switch (temp)
                 {
                     case "G1":

                         p_tot[0]++;

                         break;

                     case "G2":

                         p_tot[1]++;

                         break;

                     case "G3":

                         p_tot[2]++;

                         break;

                     case "G4":

                         p_tot[3]++;

                         break;

                     case "G5":

                         p_tot[4]++;

                         break;

                     case "G6":

                         p_tot[5]++;

                         break;

                     case "G7":

                         p_tot[6]++;

                         break;

                 }

             }
         }
         rdr.Close();


        cnn.Close();

        p_stat.Stats = p_tot;
        // With 12 matches among 30 rows this gives "(12/30)".
        p_stat.Autres = "(" + tot2.ToString() + "/" + tot.ToString() + ")";
        p_stat.TotCourse =Convert.ToInt32(tot2);

        return p_stat;
    }

    /// <summary>
    /// Rows 1 to the race count hold the month's races in date order. Columns 0–3 are the
    /// favourites and 4–8 the outsiders from RecupVOC; columns 9–13 are the five finishers. Row 0
    /// is left empty.
    /// </summary>
    public static string[,] GetMonthFavorisAndTocards(int p_year, int p_mois,ProgressBar p_pbar)
    {
        // The race count sizes both the grid and the bar. If the query returns more races than
        // that, row indexing overruns and throws IndexOutOfRangeException.
        int nbrCourse = CoursesProvider.GetNbrCourseInMonth(Convert.ToInt32(p_mois),Convert.ToInt32(p_year));

        string[,] retourMatrice= new string[nbrCourse + 1,14];

        byte[] p_fav = new byte[9];

        p_pbar.Value = 0;
        p_pbar.Maximum = nbrCourse;

        OleDbConnection cnn = DbAccess.getConnection();
        cnn.Open();
        OleDbDataReader rdr = CreateCommand("select Id from Courses where month(DateCourse) = ? and year(DateCourse) = ? Order by dateCourse", cnn, p_mois.ToString(), p_year.ToString()).ExecuteReader();
        int i = 1;
        while (rdr.Read())
        {
            // Each Id drives two more lookups, RecupVOC and Data_GetArrivee, each on its own
            // connection while this reader stays open.
            int id = Convert.ToInt32(rdr["Id"]);
            // Columns 0–8 show "0" where RecupVOC left slots unset, which happens when a race has
            // fewer than five non-zero Cotes values.
            p_fav = RecupVOC(id);

            retourMatrice[i, 0] = p_fav[0].ToString();
            retourMatrice[i, 1] = p_fav[1].ToString();
            retourMatrice[i, 2] = p_fav[2].ToString();
            retourMatrice[i, 3] = p_fav[3].ToString();
            retourMatrice[i, 4] = p_fav[4].ToString();
            retourMatrice[i, 5] = p_fav[5].ToString();
            retourMatrice[i, 6] = p_fav[6].ToString();
            retourMatrice[i, 7] = p_fav[7].ToString();
            retourMatrice[i, 8] = p_fav[8].ToString();


            var arrivee = Data_GetArrivee(id);

            // Convert.ToByte of a null string is 0, so a race without an arrival shows "0" in
            // columns 9–13. An arrival with fewer than five parts throws IndexOutOfRangeException.
            retourMatrice[i, 9] = Convert.ToByte(arrivee[0]).ToString();
            retourMatrice[i, 10] =Convert.ToByte(arrivee[1]).ToString();
            retourMatrice[i, 11] = Convert.ToByte(arrivee[2]).ToString();
            retourMatrice[i, 12] = Convert.ToByte(arrivee[3]).ToString();
            retourMatrice[i, 13] = Convert.ToByte(arrivee[4]).ToString();

            // Synchronous per-race increment; the direct Value sets before and after the loop
            // require the caller to be on the bar's thread.
            p_pbar.Dispatcher.Invoke(() =>
            {
                p_pbar.Value = p_pbar.Value + 1;
            }, DispatcherPriority.Background);
            i++;
        }
        rdr.Close();
        cnn.Close();
        p_pbar.Value = 0;

        return retourMatrice;
    }

    /// <summary>
    /// In this yearly version, rows 1 to the race count hold the year's races in date order.
    /// </summary>
    public static string[,] GetYearFavorisAndTocards(int p_year, ProgressBar p_pbar)
    {
        // Same per-race lookups and column layout as the monthly version, sized by the year's race
        // count.
        int nbrCourse = CoursesProvider.GetNbrCourseInYear(p_year);

        string[,] retourMatrice = new string[nbrCourse + 1, 14];

        byte[] p_fav = new byte[9];
        
        p_pbar.Value = 0;
        p_pbar.Maximum = nbrCourse;
        
        OleDbConnection cnn = DbAccess.getConnection();
        cnn.Open();
        OleDbDataReader rdr = CreateCommand("select Id from Courses where year(DateCourse) = ? Order by dateCourse", cnn, p_year.ToString()).ExecuteReader();
        int i = 1;
        while (rdr.Read())
        {
            int id = Convert.ToInt32(rdr["Id"]);
            p_fav = RecupVOC(id);

            retourMatrice[i, 0] = p_fav[0].ToString();
            retourMatrice[i, 1] = p_fav[1].ToString();
            retourMatrice[i, 2] = p_fav[2].ToString();
            retourMatrice[i, 3] = p_fav[3].ToString();
            retourMatrice[i, 4] = p_fav[4].ToString();
            retourMatrice[i, 5] = p_fav[5].ToString();
            retourMatrice[i, 6] = p_fav[6].ToString();
            retourMatrice[i, 7] = p_fav[7].ToString();
            retourMatrice[i, 8] = p_fav[8].ToString();


            var arrivee = Data_GetArrivee(id);

            retourMatrice[i, 9] = Convert.ToByte(arrivee[0]).ToString();
            retourMatrice[i, 10] = Convert.ToByte(arrivee[1]).ToString();
            retourMatrice[i, 11] = Convert.ToByte(arrivee[2]).ToString();
            retourMatrice[i, 12] = Convert.ToByte(arrivee[3]).ToString();
            retourMatrice[i, 13] = Convert.ToByte(arrivee[4]).ToString();

            p_pbar.Dispatcher.Invoke(() =>
            {
                p_pbar.Value = p_pbar.Value + 1;
            }, DispatcherPriority.Background);
            i++;
        }
        rdr.Close();
        cnn.Close();
        p_pbar.Value = 0;

        return retourMatrice;
    }

    /// <summary>
    /// For each day of the month, takes the horse at rank p_rang (0–4) among RecupTOC's five
    /// highest Cotes values and returns its citation points, or 55 when the race has no Points row.
    /// tocArriv receives 3 when that horse finished in the first 3, 4 or 5 places for the chosen
    /// game, and 1 otherwise. It is filled only for races with an arrival, so it can be shorter
    /// than the returned list and its entries do not line up with it by index.
    /// </summary>
    public static List<int> GetMonthTocards(Jeu p_jeu, int p_year, int p_mois, byte p_rang, ProgressBar p_bar,out List<int> tocArriv)
    {
        
        int nbrCourse = CoursesProvider.GetNbrCourseInMonth(Convert.ToInt32(p_mois), Convert.ToInt32(p_year));

        var p_tocards = new string[5];
        var p_retour=new List<int>();

        var p_points = new string[25];

        // Created before the loop so the out parameter is assigned on every path.
        tocArriv=new List<int>();

        p_bar.Value = 0;
        p_bar.Maximum = nbrCourse;
        // The loop index is the day of the month, so the month's races are taken as days 1 to
        // nbrCourse − 1. A day that does not exist in the month makes Convert.ToDateTime throw
        // FormatException.
        for (int i = 1; i < nbrCourse; i++)
        {
            // The text "day/month/year" is parsed with the current culture; under a month-first
            // culture "5/2/2024" reads as 2 May.
            var p_date = Convert.ToDateTime(i.ToString() + "/" + p_mois.ToString() + "/" + p_year.ToString());
            // The Id joins the day of year and the year as digits: 5 February 2024 is day 36,
            // giving 362024.
            int id = Convert.ToInt32(p_date.DayOfYear.ToString() + p_date.Year.ToString());
            p_tocards = RecupTOC(id);

            p_points = GetCitations(id);
            // GetCitations leaves "55" in every slot when the race has no Points row, so this test
            // sends those races to the 55 entry below.
            if (p_points[0] != null && p_points[0] != "55")
            {
                // Horse number n reads slot n − 1. If the race has fewer than p_rang + 1 horses,
                // that slot of p_tocards is null, Convert.ToInt32 gives 0, and reading slot −1
                // throws IndexOutOfRangeException.
                p_retour.Add(Convert.ToInt32(p_points[Convert.ToInt32(p_tocards[p_rang]) - 1]));

                var p_arriv = Data_GetArrivee(i.ToString(), p_mois.ToString(), p_year.ToString());

                // Horses are compared as strings, so "7" and "07" count as different. An arrival
                // with fewer parts than the game needs throws IndexOutOfRangeException.
                if (p_arriv[0] != null)
                {
                    switch (p_jeu)
                    {
                        case Jeu.TIERCE:
                            if (p_tocards[p_rang] == p_arriv[0].ToString() ||
                                p_tocards[p_rang] == p_arriv[1].ToString() ||
                                p_tocards[p_rang] == p_arriv[2].ToString())
                            {
                                tocArriv.Add(3);
                            }
                            else tocArriv.Add(1);
                            break;
                        case Jeu.QUARTE:
                            if (p_tocards[p_rang] == p_arriv[0].ToString() ||
                                p_tocards[p_rang] == p_arriv[1].ToString() ||
                                p_tocards[p_rang] == p_arriv[2].ToString() ||
                                p_tocards[p_rang] == p_arriv[3].ToString())
                            {
                                tocArriv.Add(3);
                            }
                            else tocArriv.Add(1);
                            break;
                        case Jeu.QUINTE:
                            if (p_tocards[p_rang] == p_arriv[0].ToString() ||
                                p_tocards[p_rang] == p_arriv[1].ToString() ||
                                p_tocards[p_rang] == p_arriv[2].ToString() ||
                                p_tocards[p_rang] == p_arriv[3].ToString() ||
                                p_tocards[p_rang] == p_arriv[4].ToString())
                            {
                                tocArriv.Add(3);
                            }
                            else tocArriv.Add(1);
                            break;
                    }
                }
            }
            else p_retour.Add(55);

            p_bar.Dispatcher.Invoke(() =>
            {
                p_bar.Value = p_bar.Value + 1;
            }, DispatcherPriority.Background);
        }
        p_bar.Value = 0;

        return p_retour;

    }    

    /// <summary>
    /// Yearly form of GetMonthTocards. Each entry is paired with its race date from
    /// CoursesProvider.GetDateCourseByID, and a placed horse is marked 2.5 instead of 3.
    /// </summary>
    public static List<KeyValuePair<DateTime,double>> GetYearTocards(Jeu p_jeu, int p_year, byte p_rang, ProgressBar p_bar,out List<KeyValuePair<DateTime,double>> tocArriv)
    {
        var p_tocards = new string[5];
        var p_retour=new List<KeyValuePair<DateTime, double>>();

        var p_points = new string[25];

        int nbrCourse = CoursesProvider.GetNbrCourseInYear(p_year);

        tocArriv=new List<KeyValuePair<DateTime,double>>();

        p_bar.Value = 0;
        p_bar.Maximum = nbrCourse;
        
        // The index i and the year are joined as digits to form the Id, so i 36 with 2024 gives
        // 362024, the same scheme the monthly version builds from the day of year. Ids 1 to
        // nbrCourse − 1 are visited.
        for (int i = 1; i < nbrCourse; i++)
        {
            int id = Convert.ToInt32(i.ToString() + p_year.ToString());
            // The date for each entry comes from CoursesProvider, not from the Id text.
            DateTime dateCourse = CoursesProvider.GetDateCourseByID(id);

            p_tocards = RecupTOC(id);

            p_points = GetCitations(id);
            if (p_points[0] != null && p_points[0] != "55")
            {
                p_retour.Add( new KeyValuePair<DateTime, double >(dateCourse,Convert.ToInt32(p_points[Convert.ToInt32(p_tocards[p_rang]) - 1])));

                // The arrival is looked up by Id here rather than by date.
                var p_arriv = Data_GetArrivee(id);
                if (p_arriv[0] != null)
                {
                    switch (p_jeu)
                    {
                        case Jeu.TIERCE:
                            if (p_tocards[p_rang] == p_arriv[0].ToString() ||
                                p_tocards[p_rang] == p_arriv[1].ToString() ||
                                p_tocards[p_rang] == p_arriv[2].ToString())
                            {
                                // 2.5 marks a placed horse and 1 an unplaced one; races without an
                                // arrival get no entry.
                                tocArriv.Add( new KeyValuePair<DateTime, double >(dateCourse,2.5));
                            }
                            else tocArriv.Add( new KeyValuePair<DateTime, double >(dateCourse,1));
                            break;
                        case Jeu.QUARTE:
                            if (p_tocards[p_rang] == p_arriv[0].ToString() ||
                                p_tocards[p_rang] == p_arriv[1].ToString() ||
                                p_tocards[p_rang] == p_arriv[2].ToString() ||
                                p_tocards[p_rang] == p_arriv[3].ToString())
                            {
                                tocArriv.Add( new KeyValuePair<DateTime, double >(dateCourse,2.5));
                            }
                            else tocArriv.Add( new KeyValuePair<DateTime, double >(dateCourse,1));
                            break;
                        case Jeu.QUINTE:
                            if (p_tocards[p_rang] == p_arriv[0].ToString() ||
                                p_tocards[p_rang] == p_arriv[1].ToString() ||
                                p_tocards[p_rang] == p_arriv[2].ToString() ||
                                p_tocards[p_rang] == p_arriv[3].ToString() ||
                                p_tocards[p_rang] == p_arriv[4].ToString())
                            {
                               tocArriv.Add( new KeyValuePair<DateTime, double >(dateCourse,2.5));
                            }
                            else tocArriv.Add( new KeyValuePair<DateTime, double >(dateCourse,1));
                            break;
                    }
                }
            }
            else p_retour.Add( new KeyValuePair<DateTime, double >(dateCourse,55));
            
            p_bar.Dispatcher.Invoke(() =>
            {
                p_bar.Value = p_bar.Value + 1;
            }, DispatcherPriority.Background);
        }
        p_bar.Value = 0;

        return p_retour;

    }

    /// <summary>
    /// Resolves the race Id from its date parts through BigService.ConvertDateStringToIdCourse.
    /// Returns the horse numbers with the five highest Cotes values, highest first; slots stay null
    /// when the race has fewer than five horses.
    /// </summary>
    public static string[] GetTocardsOfCourse(int p_year, int p_mois, int p_day)
    {

        var p_tocards = new string[5];

        int id = BigService.ConvertDateStringToIdCourse(p_day.ToString(), p_mois.ToString(), p_year.ToString());
        p_tocards = RecupTOC(id);

        return p_tocards;

    }

    /// <summary>
    /// Same result looked up by Id.
    /// </summary>
    public static string[] GetTocardsOfCourse(int p_id)
    {

        var p_tocards = new string[5];

        p_tocards = RecupTOC(p_id);

        return p_tocards;

    }
    /// <summary>
    /// Date form returning the four horses with the lowest Cotes values, lowest first.
    /// </summary>
    public static string[] GetFavorisOfCourse(int p_year, int p_mois, int p_day)
    {
        var p_favoris = new string[4];

        int id = BigService.ConvertDateStringToIdCourse(p_day.ToString(), p_mois.ToString(), p_year.ToString());
        p_favoris = RecupFAV(id);

        return p_favoris;
    }

    /// <summary>
    /// Same result looked up by Id.
    /// </summary>
    public static string[] GetFavorisOfCourse(int p_id)
    {
        var p_favoris = new string[4];

        p_favoris = RecupFAV(p_id);

        return p_favoris;
    }
   

    /// <summary>
    /// Same day-by-day walk as GetMonthTocards, but the horse at rank p_rang comes from RecupFAV's
    /// four lowest Cotes values. p_rang must therefore be 0–3, since RecupFAV returns four slots
    /// and rank 4 throws IndexOutOfRangeException.
    /// </summary>
    public static List<int> GetMonthFavoris(Jeu p_jeu, int p_year, int p_mois, byte p_rang, ProgressBar p_bar,out List<int> favArriv)
    {
        int nbrCourse = CoursesProvider.GetNbrCourseInMonth(Convert.ToInt32(p_mois), Convert.ToInt32(p_year));

        var p_favoris = new string[5];
        var p_retour = new List<int>();

        var p_points = new string[25];

        favArriv=new List<int>();

        p_bar.Value = 0;
        p_bar.Maximum = nbrCourse;
        for (int i = 1; i < nbrCourse; i++)
        {
            var p_date = Convert.ToDateTime(i.ToString() + "/" + p_mois + "/" + p_year.ToString());
            int id = Convert.ToInt32(p_date.DayOfYear.ToString() + p_date.Year.ToString());
            p_favoris = RecupFAV(id);

            p_points = GetCitations(id);
            if (p_points[0] != null && p_points[0] != "55")
            {
                // A race with fewer than p_rang + 1 horses leaves the slot null, Convert.ToInt32
                // gives 0, and slot −1 throws IndexOutOfRangeException.
                p_retour.Add(Convert.ToInt32(p_points[Convert.ToInt32(p_favoris[p_rang]) - 1]));

                var p_arriv = Data_GetArrivee(i.ToString(), p_mois.ToString(), p_year.ToString());

                if (p_arriv[0] != null)
                {
                    switch (p_jeu)
                    {
                        case Jeu.TIERCE:
                            if (p_favoris[p_rang] == p_arriv[0].ToString() ||
                                p_favoris[p_rang] == p_arriv[1].ToString() ||
                                p_favoris[p_rang] == p_arriv[2].ToString())
                            {
                                favArriv.Add(3);
                            }
                            else favArriv.Add(1);
                            break;
                        case Jeu.QUARTE:
                            if (p_favoris[p_rang] == p_arriv[0].ToString() ||
                                p_favoris[p_rang] == p_arriv[1].ToString() ||
                                p_favoris[p_rang] == p_arriv[2].ToString() ||
                                p_favoris[p_rang] == p_arriv[3].ToString())
                            {
                                favArriv.Add(3);
                            }
                            else favArriv.Add(1);
                            break;
                        case Jeu.QUINTE:
                            if (p_favoris[p_rang] == p_arriv[0].ToString() ||
                                p_favoris[p_rang] == p_arriv[1].ToString() ||
                                p_favoris[p_rang] == p_arriv[2].ToString() ||
                                p_favoris[p_rang] == p_arriv[3].ToString() ||
                                p_favoris[p_rang] == p_arriv[4].ToString())
                            {
                                favArriv.Add(3);
                            }
                            else favArriv.Add(1);
                            break;
                    }
                }
            }
            else p_retour.Add(55);

            p_bar.Dispatcher.Invoke(() =>
            {
                p_bar.Value = p_bar.Value + 1;
            }, DispatcherPriority.Background);

        }
        p_bar.Value = 0;

        return p_retour;

    }

    /// <summary>
    /// Yearly form of GetMonthFavoris, with the same Id scheme, dates and 2.5 / 1 marks as
    /// GetYearTocards.
    /// </summary>
    public static List<KeyValuePair<DateTime,double>> GetYearFavoris(Jeu p_jeu, int p_year, byte p_rang, ProgressBar p_bar,out List<KeyValuePair<DateTime,double>> favArriv)
    {
        
        var p_favoris = new string[4];
       var p_retour=new List<KeyValuePair<DateTime,double>>();

        var p_points = new string[25];

        int nbrCourse = CoursesProvider.GetNbrCourseInYear(p_year);

        favArriv=new List<KeyValuePair<DateTime, double>>();

        p_bar.Value = 0;
        p_bar.Maximum = nbrCourse;
        for (int i = 1; i < nbrCourse; i++)
        {
            int id = Convert.ToInt32(i.ToString() + p_year.ToString());
            DateTime dateCourse = CoursesProvider.GetDateCourseByID(id);
            p_favoris = RecupFAV(id);

            p_points = GetCitations(id);
            if (p_points[0] != null && p_points[0] != "55")
            {
                p_retour.Add(new KeyValuePair<DateTime,double>(dateCourse,Convert.ToInt32(p_points[Convert.ToInt32(p_favoris[p_rang]) - 1])));
                
                var p_arriv = Data_GetArrivee(id);
                if (p_arriv[0] != null)
                {
                    switch (p_jeu)
                    {
                        case Jeu.TIERCE:
                            if (p_favoris[p_rang] == p_arriv[0].ToString() ||
                                p_favoris[p_rang] == p_arriv[1].ToString() ||
                                p_favoris[p_rang] == p_arriv[2].ToString())
                            {
                                favArriv.Add(new KeyValuePair<DateTime,double>(dateCourse,2.5));
                            }
                            else favArriv.Add(new KeyValuePair<DateTime,double>(dateCourse,1));
                            break;
                        case Jeu.QUARTE:
                            if (p_favoris[p_rang] == p_arriv[0].ToString() ||
                                p_favoris[p_rang] == p_arriv[1].ToString() ||
                                p_favoris[p_rang] == p_arriv[2].ToString() ||
                                p_favoris[p_rang] == p_arriv[3].ToString())
                            {
                                favArriv.Add(new KeyValuePair<DateTime,double>(dateCourse,2.5));
                            }
                            else favArriv.Add(new KeyValuePair<DateTime,double>(dateCourse,1));
                            break;
                        case Jeu.QUINTE:
                            if (p_favoris[p_rang] == p_arriv[0].ToString() ||
                                p_favoris[p_rang] == p_arriv[1].ToString() ||
                                p_favoris[p_rang] == p_arriv[2].ToString() ||
                                p_favoris[p_rang] == p_arriv[3].ToString() ||
                                p_favoris[p_rang] == p_arriv[4].ToString())
                            {
                                favArriv.Add(new KeyValuePair<DateTime,double>(dateCourse,2.5));
                            }
                            else favArriv.Add(new KeyValuePair<DateTime,double>(dateCourse,1));
                            break;
                    }
                }
            }
            else p_retour.Add(new KeyValuePair<DateTime,double>(dateCourse,55));
            
            p_bar.Dispatcher.Invoke(() =>
            {
                p_bar.Value = p_bar.Value + 1;
            }, DispatcherPriority.Background);
        }
        p_bar.Value = 0;

        return p_retour;

    }

    /// <summary>
    /// For each race with an arrival, splits RecupVOC's nine horses into the four lowest Cotes
    /// values (slots 0–3) and the five highest (slots 4–8). It counts how many of each group
    /// finished in the first 3, 4 or 5 places. The first count, 0–4, increments p_finStat[q]; the
    /// second, 0–5, increments p_finStat[q + 5], so the eleven slots hold two histograms.
    /// </summary>
    public static Stat Data_GetStatFavToc(string p_Jeu)
    {
        int tot = 0;
        Stat p_stat= new Stat();
        
        byte rangJeu = new byte();
        // T gives 3 places, Q 4, and any other first letter 5.
        rangJeu = p_Jeu[0].ToString() == "T" ? (byte)3 : (p_Jeu[0].ToString() == "Q" ? (byte)4 : (byte)5);

        
        double[] p_finStat=new double[11];
        string p_query;
        string[] p_params = new string[0];
        

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        cnn.Open();

        //Gestion Mois
        if ((p_Jeu.Length > 1))
        {
            // Same month criterion layout as the other statistics: "T52024" or "T112024" for one
            // month, "T" or "T0" for all races.
            if (p_Jeu[1].ToString() != "0")
            {
                string temp1;
                string month;

                if (p_Jeu.Length == 6)
                {
                    temp1 = p_Jeu.Substring(1, 1);
                    month = p_Jeu.Substring(2, 4);
                }
                else
                {
                    temp1 = p_Jeu.Substring(1, 2);
                    month = p_Jeu.Substring(3, 4);
                }

                
                    p_query = "select Id,Arrivee from Courses where month(DateCourse)=? and year(DateCourse)=?";
                    p_params = new[] { temp1, month };
                
            }
            else
            {
                p_query = "select Id,Arrivee from Courses";
            }
        }
        else
        {
            p_query = "select Id,Arrivee from Courses";
        }

        int[] arr = new int[5];

        var s_arriv = "";
        byte q;

        byte[] p_pronos = new byte[9];

        OleDbDataReader rdr = CreateCommand(p_query, cnn, p_params).ExecuteReader();
        while (rdr.Read())
        {
            s_arriv = rdr["Arrivee"] == DBNull.Value ? "" : rdr["Arrivee"].ToString().TrimStart().TrimEnd();

            if (s_arriv != "")
            {
                // Only races with an arrival are counted and tallied.
                tot++;
                var temppArriv = s_arriv.Split(' ');

                // All five parts are parsed even when only 3 or 4 are compared, so an arrival with
                // fewer than five parts throws IndexOutOfRangeException.
                arr[0] = Convert.ToInt32(temppArriv[0].ToString());
                arr[1] = Convert.ToInt32(temppArriv[1].ToString());
                arr[2] = Convert.ToInt32(temppArriv[2].ToString());
                arr[3] = Convert.ToInt32(temppArriv[3].ToString());
                arr[4] = Convert.ToInt32(temppArriv[4].ToString());


                // RecupVOC opens its own connection while this reader is still open.
                p_pronos = RecupVOC(Convert.ToInt32(rdr["Id"]));


                // Example with T: arrival 4 9 2 7 1 and RecupVOC [2, 5, 4, 11, 8, 9, 3, 6, 12]. In
                // the first group, 2 and 4 are among the first three, so q = 2 and p_finStat[2]
                // grows. In the second group only 9 is, so p_finStat[6] grows.
                q = 0;
                if (rangJeu == 3)
                {
                    if (p_pronos[0] == arr[0] || p_pronos[0] == arr[1] || p_pronos[0] == arr[2])
                    {
                        q++;
                    }
                    if (p_pronos[1] == arr[0] || p_pronos[1] == arr[1] || p_pronos[1] == arr[2])
                    {
                        q++;
                    }
                    if (p_pronos[2] == arr[0] || p_pronos[2] == arr[1] || p_pronos[2] == arr[2])
                    {
                        q++;
                    }
                    if (p_pronos[3] == arr[0] || p_pronos[3] == arr[1] || p_pronos[3] == arr[2])
                    {
                        q++;
                    }

                    p_finStat[q]++;


                }


                if (rangJeu == 4)
                {
                    if (p_pronos[0] == arr[0] || p_pronos[0] == arr[1] || p_pronos[0] == arr[2] || p_pronos[0] == arr[3])
                    {
                        q++;
                    }
                    if (p_pronos[1] == arr[0] || p_pronos[1] == arr[1] || p_pronos[1] == arr[2] || p_pronos[1] == arr[3])
                    {
                        q++;
                    }
                    if (p_pronos[2] == arr[0] || p_pronos[2] == arr[1] || p_pronos[2] == arr[2] || p_pronos[2] == arr[3])
                    {
                        q++;
                    }
                    if (p_pronos[3] == arr[0] || p_pronos[3] == arr[1] || p_pronos[3] == arr[2] || p_pronos[3] == arr[3])
                    {
                        q++;
                    }

                    p_finStat[q]++;


                }


                if (rangJeu == 5)
                {
                    if (p_pronos[0] == arr[0] || p_pronos[0] == arr[1] || p_pronos[0] == arr[2] || p_pronos[0] == arr[3] || p_pronos[0] == arr[4])
                    {
                        q++;
                    }
                    if (p_pronos[1] == arr[0] || p_pronos[1] == arr[1] || p_pronos[1] == arr[2] || p_pronos[1] == arr[3] || p_pronos[1] == arr[4])
                    {
                        q++;
                    }
                    if (p_pronos[2] == arr[0] || p_pronos[2] == arr[1] || p_pronos[2] == arr[2] || p_pronos[2] == arr[3] || p_pronos[2] == arr[4])
                    {
                        q++;
                    }
                    if (p_pronos[3] == arr[0] || p_pronos[3] == arr[1] || p_pronos[3] == arr[2] || p_pronos[3] == arr[3] || p_pronos[3] == arr[4])
                    {
                        q++;
                    }

                    p_finStat[q]++;


                }


                // The second group's count restarts at 0 and lands 5 slots further on.
                q = 0;
                if (rangJeu == 3)
                {
                    if (p_pronos[4] == arr[0] || p_pronos[4] == arr[1] || p_pronos[4] == arr[2])
                    {
                        q++;
                    }
                    if (p_pronos[5] == arr[0] || p_pronos[5] == arr[1] || p_pronos[5] == arr[2])
                    {
                        q++;
                    }
                    if (p_pronos[6] == arr[0] || p_pronos[6] == arr[1] || p_pronos[6] == arr[2])
                    {
                        q++;
                    }
                    if (p_pronos[7] == arr[0] || p_pronos[7] == arr[1] || p_pronos[7] == arr[2])
                    {
                        q++;
                    }
                    if (p_pronos[8] == arr[0] || p_pronos[8] == arr[1] || p_pronos[8] == arr[2])
                    {
                        q++;
                    }

                    p_finStat[q + 5]++;


                }


                if (rangJeu == 4)
                {
                    if (p_pronos[4] == arr[0] || p_pronos[4] == arr[1] || p_pronos[4] == arr[2] || p_pronos[4] == arr[3])
                    {
                        q++;
                    }
                    if (p_pronos[5] == arr[0] || p_pronos[5] == arr[1] || p_pronos[5] == arr[2] || p_pronos[5] == arr[3])
                    {
                        q++;
                    }
                    if (p_pronos[6] == arr[0] || p_pronos[6] == arr[1] || p_pronos[6] == arr[2] || p_pronos[6] == arr[3])
                    {
                        q++;
                    }
                    if (p_pronos[7] == arr[0] || p_pronos[7] == arr[1] || p_pronos[7] == arr[2] || p_pronos[7] == arr[3])
                    {
                        q++;
                    }
                    if (p_pronos[8] == arr[0] || p_pronos[8] == arr[1] || p_pronos[8] == arr[2] || p_pronos[8] == arr[3])
                    {
                        q++;
                    }
                    p_finStat[q + 5]++;


                }


                if (rangJeu == 5)
                {
                    if (p_pronos[4] == arr[0] || p_pronos[4] == arr[1] || p_pronos[4] == arr[2] || p_pronos[4] == arr[3] || p_pronos[4] == arr[4])
                    {
                        q++;
                    }
                    if (p_pronos[5] == arr[0] || p_pronos[5] == arr[1] || p_pronos[5] == arr[2] || p_pronos[5] == arr[3] || p_pronos[5] == arr[4])
                    {
                        q++;
                    }
                    if (p_pronos[6] == arr[0] || p_pronos[6] == arr[1] || p_pronos[6] == arr[2] || p_pronos[6] == arr[3] || p_pronos[6] == arr[4])
                    {
                        q++;
                    }
                    if (p_pronos[7] == arr[0] || p_pronos[7] == arr[1] || p_pronos[7] == arr[2] || p_pronos[7] == arr[3] || p_pronos[7] == arr[4])
                    {
                        q++;
                    }
                    if (p_pronos[8] == arr[0] || p_pronos[8] == arr[1] || p_pronos[8] == arr[2] || p_pronos[8] == arr[3] || p_pronos[8] == arr[4])
                    {
                        q++;
                    }
                    p_finStat[q + 5]++;


                }
            }
            q = 0;
        }
        rdr.Close();

        cnn.Close();

        p_stat.TotCourse = tot;
        p_stat.Stats = p_finStat;

        return p_stat;
    }

    /// <summary>
    /// Ranks one race's horses by their Cotes values and returns nine horse numbers: the four
    /// lowest values in slots 0–3, lowest first, then the five highest in slots 4–8, highest first.
    /// Values 3.2, 12.0, 5.5, 2.1, 30.0, 8.0 for horses 1–6 give [4, 1, 3, 6, 5, 2, 6, 3, 1]. The
    /// groups overlap when there are fewer than nine horses, and with fewer than five the trailing
    /// slots stay 0.
    /// </summary>
    private static byte[] RecupVOC(int p_id)
    {

        var p_cours = new byte[9];

        var newDic = new Dictionary<byte, double>();

        //Ramène Indices ds tableau

        byte n_partant = 0;
        // n_partant comes back through the out parameter as the number of non-zero Cotes values.
        double[] p_indic = RecupIndicesGauss(p_id, out n_partant);

        // Horse k takes the value at position k − 1, so only c1 up to that count are ranked; this
        // assumes the non-zero values fill c1 onward without gaps.
        for (byte k = 1; k <= n_partant; k++)
        {
            newDic.Add(k, p_indic[k - 1]);
        }

        var index = 0;
        
        //On prend les 4 1ères cotes
        foreach (var cot in newDic.OrderBy(cot => cot.Value).Take(4))
        {
            p_cours[index] = (cot.Key);
            index++;
        }

        // A second sort, descending, which repeats horses already taken above when there are fewer
        // than nine.
        foreach (var cot in newDic.OrderByDescending(cot => cot.Value).Take(5))
        {
            p_cours[index] = (cot.Key);
            index++;
        }

        return p_cours;
    }

    /// <summary>
    /// Returns, as strings, the numbers of the five horses with the highest Cotes values, highest
    /// first; with fewer than five horses the remaining slots stay null.
    /// </summary>
    private static string[] RecupTOC(int p_id)
    {

        string[] p_cours = new string[5];

        Dictionary<string, double> newDic = new Dictionary<string, double>();

        //Ramène Indices ds tableau

        byte n_partant = 0;
        double[] p_indic = RecupIndicesGauss(p_id, out n_partant);

        for (byte k = 1; k <= n_partant; k++)
        {
            // Keys are strings so the result can be compared directly with the split arrival text.
            newDic.Add(k.ToString(), p_indic[k - 1]);
        }

        var index = 0;

    
        foreach (var cot in newDic.OrderByDescending(cot => cot.Value).Take(5))
        {
            p_cours[index] = (cot.Key);
            index++;
        }

        return p_cours;
    }

    /// <summary>
    /// Returns, as strings, the four horses with the lowest Cotes values, lowest first; fewer
    /// horses leave null slots.
    /// </summary>
    private static string[] RecupFAV(int p_id)
    {

        string[] p_cours = new string[4];

        Dictionary<string, double> newDic = new Dictionary<string, double>();

        //Ramène Indices ds tableau

        byte n_partant = 0;
        double[] p_indic = RecupIndicesGauss(p_id, out n_partant);

        for (byte k = 1; k <= n_partant; k++)
        {
            newDic.Add(k.ToString(), p_indic[k - 1]);
        }

        var index = 0;
        foreach (var cot in newDic.OrderBy(cot => cot.Value).Take(4))
        {
            p_cours[index] = (cot.Key);
            index++;
        }

        return p_cours;
    }

    /// <summary>
    /// Reads c1–c25 of race p_Id from Cotes and reports through p_partant how many are non-zero,
    /// which the ranking helpers use as the number of horses. A missing row leaves all 25 at 0 and
    /// p_partant at 0; a null column throws InvalidCastException.
    /// </summary>
    private static double[] RecupIndicesGauss(int p_Id, out byte p_partant)
    {
        double[] p_indic = new double[25];
        byte nPartant = 0;

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        OleDbDataReader rdr = new OleDbCommand("select c1,c2,c3,c4,c5,c6,c7,c8,c9,c10,"+
                                               "c11,c12,c13,c14,c15,c16,c17,c18,c19,c20,"+
                                               "c21,c22,c23,c24,c25 from Cotes where Id =" + p_Id.ToString(), cnn).ExecuteReader();
        if (rdr.HasRows)
        {
            rdr.Read();

            p_indic[0] = Convert.ToDouble(rdr["c1"]);
            p_indic[1] = Convert.ToDouble(rdr["c2"]);
            p_indic[2] = Convert.ToDouble(rdr["c3"]);
            p_indic[3] = Convert.ToDouble(rdr["c4"]);
            p_indic[4] = Convert.ToDouble(rdr["c5"]);
            p_indic[5] = Convert.ToDouble(rdr["c6"]);
            p_indic[6] = Convert.ToDouble(rdr["c7"]);
            p_indic[7] = Convert.ToDouble(rdr["c8"]);
            p_indic[8] = Convert.ToDouble(rdr["c9"]);
            p_indic[9] = Convert.ToDouble(rdr["c10"]);
            p_indic[10] = Convert.ToDouble(rdr["c11"]);
            p_indic[11] = Convert.ToDouble(rdr["c12"]);
            p_indic[12] = Convert.ToDouble(rdr["c13"]);
            p_indic[13] = Convert.ToDouble(rdr["c14"]);
            p_indic[14] = Convert.ToDouble(rdr["c15"]);
            p_indic[15] = Convert.ToDouble(rdr["c16"]);
            p_indic[16] = Convert.ToDouble(rdr["c17"]);
            p_indic[17] = Convert.ToDouble(rdr["c18"]);
            p_indic[18] = Convert.ToDouble(rdr["c19"]);
            p_indic[19] = Convert.ToDouble(rdr["c20"]);
            p_indic[20] = Convert.ToDouble(rdr["c21"]);
            p_indic[21] = Convert.ToDouble(rdr["c22"]);
            p_indic[22] = Convert.ToDouble(rdr["c23"]);
            p_indic[23] = Convert.ToDouble(rdr["c24"]);
            p_indic[24] = Convert.ToDouble(rdr["c25"]);

            
        }
        rdr.Close();
        cnn.Close();

        //Recup Nbre Partant
        for (int i = 0; i < 25; i++)
        {
            // Counts non-zero values anywhere among the 25, not only the leading ones.
            if (p_indic[i] != 0)
            {
                nPartant++;
            }
        }


        p_partant = nPartant;
        return p_indic;
    }

    /// <summary>
    /// Counts races per SimulT, SimulQ or SimulK value, with slots 0–4 in the order "S90", "S75",
    /// "S55", "S20", "S03". Criterion parsing and query choice follow Data_GetStatPanier. TotCourse
    /// counts every non-empty value, including unlisted ones.
    /// </summary>
    public static Stat Data_GetStatSimul(string p_Jeu)
    {
        int tot = 0;
        Stat p_stat = new Stat();
        double[] p_tot = new double[5];
        string temp = "";
        string p_query = "";
        string[] p_params = new string[0];
       

        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();

        cnn.Open();

        //Gestion Mois
        if ((p_Jeu.Length > 1))
        {
            if (p_Jeu[1].ToString() != "0")
            {
                string temp1;
                string month;

                if (p_Jeu.Length == 6)
                {
                    temp1 = p_Jeu.Substring(1, 1);
                    month = p_Jeu.Substring(2, 4);
                }
                else
                {
                    temp1 = p_Jeu.Substring(1, 2);
                    month = p_Jeu.Substring(3, 4);
                }

                p_params = new[] { temp1, month };
                if (p_Jeu.StartsWith("T"))
                    p_query = "select SimulT from Courses where month(datecourse)=? and year(datecourse)=?";
                if (p_Jeu.StartsWith("Q"))
                    p_query = "select SimulQ from Courses where month(datecourse)=? and year(datecourse)=?";
                if (p_Jeu.StartsWith("K"))
                    p_query = "select SimulK from Courses where month(datecourse)=? and year(datecourse)=?";
            }
            else
            {
                if (p_Jeu == "T" || p_Jeu == "T0")
                {
                    p_query = "select SimulT from Courses";
                }

                if (p_Jeu == "Q" || p_Jeu == "Q0")
                {
                    p_query = "select SimulQ from Courses";
                }

                if (p_Jeu == "K" || p_Jeu == "K0")
                {
                    p_query = "select SimulK from Courses";
                }
            }
        }
        else
        {
            if (p_Jeu == "T" || p_Jeu == "T0")
            {
                p_query = "select SimulT from Courses";
            }

            if (p_Jeu == "Q" || p_Jeu == "Q0")
            {
                p_query = "select SimulQ from Courses";
            }

            if (p_Jeu == "K" || p_Jeu == "K0")
            {
                p_query = "select SimulK from Courses";
            }
        }

        OleDbDataReader rdr = CreateCommand(p_query, cnn, p_params).ExecuteReader();
        for (byte j = 0; j < 5; j++)
        {
            p_tot[j] = 0;
        }
        while (rdr.Read())
        {
            temp = rdr[0] == DBNull.Value ? "" : rdr[0].ToString();

            if (temp != "")
            {
                tot++;
                switch (temp)
                {
                    case "S90":

                        p_tot[0]++;

                        break;

                    case "S75":

                        p_tot[1]++;
                        break;

                    case "S55":

                        p_tot[2]++;

                        break;

                    case "S20":

                        p_tot[3]++;

                        break;

                    case "S03":

                        p_tot[4]++;

                        break;
                }

            }
        }

        rdr.Close();
 

        cnn.Close();

        p_stat.TotCourse = tot;
        p_stat.Stats = p_tot;


        return p_stat;
    }

    /// <summary>
    /// Stores a new race: a Courses row, then a Cotes row and a Points row with the same Id, then
    /// one row in each of Prono1–Prono15 keyed by the date. Each insert runs on its own connection
    /// with no transaction, so a failure part-way leaves the rows already written. p_indices and
    /// p_cits need at least 25 entries and p_pronos15 at least 120, laid out as Data_GetAllPronos
    /// returns them.
    /// </summary>
    public static void Data_RecCourse(int p_id, DateTime p_dat, string p_nomCourse, byte p_partant, string p_arrivee, string p_panierT, string p_panierQ, string p_panierK, string p_gT, string p_gQ, string p_gK, string p_simT, string p_simQ, string p_simK, string p_lieu, int p_prix, string p_genre, double[] p_indices, byte[] p_cits, string[] p_pronos15)
    {
        string[] prono1 = new string[8];
        string[] prono2 = new string[8];
        string[] prono3 = new string[8];
        string[] prono4 = new string[8];
        string[] prono5 = new string[8];
        string[] prono6 = new string[8];
        string[] prono7 = new string[8];
        string[] prono8 = new string[8];
        string[] prono9 = new string[8];
        string[] prono10 = new string[8];
        string[] prono11 = new string[8];
        string[] prono12 = new string[8];
        string[] prono13 = new string[8];
        string[] prono14 = new string[8];
        string[] prono15 = new string[8];


        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        string ch = "insert into Courses (ID,dateCourse,NomCourse,Partant,Arrivee,PanierT,PanierQ,PanierK, BorneT,BorneQ,BorneK,SimulT,SimulQ,SimulK,Lieu,Prix,Genre) VALUES (";
        // Id, runner count and prize go into the text as numbers. The fourteen "?" take, in order:
        // the date text, name, arrival, PanierT–K, the three p_g values as BorneT–K, SimulT–K,
        // place and genre.
        ch = ch + p_id.ToString() + ",?,?," + p_partant.ToString() + ",?,?,?,?,?,?,?,?,?,?,?," + p_prix.ToString() + ",?)";
        // The date is bound as p_dat.ToString(), the current culture's text form.
        var cmd = CreateCommand(ch, cnn, p_dat.ToString(), p_nomCourse, p_arrivee, p_panierT, p_panierQ, p_panierK, p_gT, p_gQ, p_gK, p_simT, p_simQ, p_simK, p_lieu, p_genre);

        cmd.ExecuteNonQuery();

        cnn.Close();
        // The Cotes and Points rows are written after the Courses row is stored and its connection
        // closed.
        Data_RecIndices(p_id, p_dat, p_indices);
        Data_RecPoints(p_id, p_dat, p_cits);

        // Splits the flat picks: tipster t receives p_pronos15[(t − 1) × 8] to p_pronos15[(t − 1)
        // × 8 + 7], so slots 16–23 go to Prono3.
        for (int i = 0; i < 8; i++)
        {
            prono1[i] = p_pronos15[i];
        }

        for (int i = 8; i < 16; i++)
        {
            prono2[i - 8] = p_pronos15[i];
        }
        for (int i = 16; i < 24; i++)
        {
            prono3[i - 16] = p_pronos15[i];
        }
        for (int i = 24; i < 32; i++)
        {
            prono4[i - 24] = p_pronos15[i];
        }
        for (int i = 32; i < 40; i++)
        {
            prono5[i - 32] = p_pronos15[i];
        }
        for (int i = 40; i < 48; i++)
        {
            prono6[i - 40] = p_pronos15[i];
        }
        for (int i = 48; i < 56; i++)
        {
            prono7[i - 48] = p_pronos15[i];
        }
        for (int i = 56; i < 64; i++)
        {
            prono8[i - 56] = p_pronos15[i];
        }
        for (int i = 64; i < 72; i++)
        {
            prono9[i - 64] = p_pronos15[i];
        }
        for (int i = 72; i < 80; i++)
        {
            prono10[i - 72] = p_pronos15[i];
        }
        for (int i = 80; i < 88; i++)
        {
            prono11[i - 80] = p_pronos15[i];
        }
        for (int i = 88; i < 96; i++)
        {
            prono12[i - 88] = p_pronos15[i];
        }
        for (int i = 96; i < 104; i++)
        {
            prono13[i - 96] = p_pronos15[i];
        }
        for (int i = 104; i < 112; i++)
        {
            prono14[i - 104] = p_pronos15[i];
        }
        for (int i = 112; i < 120; i++)
        {
            prono15[i - 112] = p_pronos15[i];
        }

        // Table numbers 1–15 follow the slot order of p_pronos15.
        Data_RecProno(1, p_dat, prono1);
        Data_RecProno(2, p_dat, prono2);
        Data_RecProno(3, p_dat, prono3);
        Data_RecProno(4, p_dat, prono4);
        Data_RecProno(5, p_dat, prono5);
        Data_RecProno(6, p_dat, prono6);
        Data_RecProno(7, p_dat, prono7);
        Data_RecProno(8, p_dat, prono8);
        Data_RecProno(9, p_dat, prono9);
        Data_RecProno(10, p_dat, prono10);
        Data_RecProno(11, p_dat, prono11);
        Data_RecProno(12, p_dat, prono12);
        Data_RecProno(13, p_dat, prono13);
        Data_RecProno(14, p_dat, prono14);
        Data_RecProno(15, p_dat, prono15);


    }


    /// <summary>
    /// Writes the 25 values as quoted text in the current culture's number format, so 3.5 is
    /// written as "3,5" under a comma-decimal culture. The date is quoted text from
    /// p_dat.ToString().
    /// </summary>
    private static void Data_RecIndices(int p_id, DateTime p_dat, double[] p_cotes)
    {
        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        string ch = "insert into Cotes (ID,dateCourse,c1,c2,c3,c4,c5,c6,c7,c8,c9,c10,c11,c12,c13,c14,c15,c16,c17,c18,c19,c20,c21,c22,c23,c24,c25) VALUES (";
        ch = ch + p_id.ToString() + ",'" + p_dat.ToString() + "','" + p_cotes[0].ToString() + "','" + p_cotes[1].ToString() + "','" + p_cotes[2].ToString() + "','" + p_cotes[3].ToString() + "','" + p_cotes[4].ToString() +
                 "','" + p_cotes[5].ToString() + "','" + p_cotes[6].ToString() + "','" + p_cotes[7].ToString() + "','" + p_cotes[8].ToString() + "','" + p_cotes[9].ToString() + "','" + p_cotes[10].ToString() +
                 "','" + p_cotes[11].ToString() + "','" + p_cotes[12].ToString() + "','" + p_cotes[13].ToString() + "','" + p_cotes[14].ToString() + "','" + p_cotes[15].ToString() + "','" + p_cotes[16].ToString() + "','" + p_cotes[17].ToString() + "','" + p_cotes[18].ToString() +
                 "','" + p_cotes[19].ToString() + "','" + p_cotes[20].ToString() + "','" + p_cotes[21].ToString() + "','" + p_cotes[22].ToString() +
                 "','" + p_cotes[23].ToString() + "','" + p_cotes[24].ToString() +  "')";
        var cmd = new OleDbCommand(ch, cnn);

        cmd.ExecuteNonQuery();

        cnn.Close();
    }

    /// <summary>
    /// Same layout for the 25 Points values; bytes print as plain integers.
    /// </summary>
    private static void Data_RecPoints(int p_id, DateTime p_dat, byte[] p_cites)
    {
        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        string ch = "insert into Points (ID,dateCourse,p1,p2,p3,p4,p5,p6,p7,p8,p9,p10,p11,p12,p13,p14,p15,p16,p17,p18,p19,p20,p21,p22,p23,p24,p25) VALUES (";
        ch = ch + p_id.ToString() + ",'" + p_dat.ToString() + "','" + p_cites[0].ToString() + "','" + p_cites[1].ToString() + "','" + p_cites[2].ToString() + "','" + p_cites[3].ToString() + "','" + p_cites[4].ToString() +
                 "','" + p_cites[5].ToString() + "','" + p_cites[6].ToString() + "','" + p_cites[7].ToString() + "','" + p_cites[8].ToString() + "','" + p_cites[9].ToString() + "','" + p_cites[10].ToString() +
                 "','" + p_cites[11].ToString() + "','" + p_cites[12].ToString() + "','" + p_cites[13].ToString() + "','" + p_cites[14].ToString() + "','" + p_cites[15].ToString() + "','" + p_cites[16].ToString() + "','" + p_cites[17].ToString() + "','" + p_cites[18].ToString() +
                 "','" + p_cites[19].ToString() + "','" + p_cites[20].ToString() + "','" + p_cites[21].ToString() + "','" + p_cites[22].ToString() +
                 "','" + p_cites[23].ToString() + "','" + p_cites[24].ToString() + "')";
        var cmd = new OleDbCommand(ch, cnn);

        cmd.ExecuteNonQuery();

        cnn.Close();
    }

    /// <summary>
    /// Inserts one tipster's eight picks into table Prono{p_tableIndex}. The insert sets no Id, so
    /// these rows are tied to a race only by date.
    /// </summary>
    private static void Data_RecProno(byte p_tableIndex, DateTime p_dat, string[] p_prono)
    {
        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        string p_col1 = p_prono[0];
        string p_col2 = p_prono[1];
        string p_col3 = p_prono[2];
        string p_col4 = p_prono[3];
        string p_col5 = p_prono[4];
        string p_col6 = p_prono[5];
        string p_col7 = p_prono[6];
        string p_col8 = p_prono[7];


        // The nine values bind in column order, date first; null picks are stored as "".
        string ch = "insert into Prono" + p_tableIndex.ToString() + " (dateCourse,c1,c2,c3,c4,c5,c6,c7,c8) VALUES (?,?,?,?,?,?,?,?,?)";
        var cmd = CreateCommand(ch, cnn, p_dat.ToString(), p_col1, p_col2, p_col3, p_col4, p_col5, p_col6, p_col7, p_col8);

        cmd.ExecuteNonQuery();

        cnn.Close();
    }

    /// <summary>
    /// Deletes race p_Id from Courses, Cotes and Points by Id, then every row dated that day from
    /// Prono1–Prono15. The date must be read first, before the Courses row is gone, because the
    /// tipster tables are matched by date. Any other race on the same date loses its picks too.
    /// </summary>
    public static void Data_DeleteCourse(int p_Id)
    {
        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        var cmd = new OleDbCommand("select DateCourse from Courses where Id =" + p_Id.ToString(), cnn);
        // When no race has this Id, the null scalar converts to DateTime.MinValue, so the tipster
        // deletes target 1 January of year 1.
        DateTime date = Convert.ToDateTime(cmd.ExecuteScalar());


        cnn.Close();

        cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        // Courses, Cotes and Points rows are removed by Id, each on a fresh connection.
        cmd = new OleDbCommand("delete from Courses where Id =" + p_Id.ToString(), cnn);
        cmd.ExecuteNonQuery();

        cnn.Close();

        cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        cmd = new OleDbCommand("delete from Cotes where Id =" + p_Id.ToString(), cnn);
        cmd.ExecuteNonQuery();

        cnn.Close();

        cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        cmd = new OleDbCommand("delete from Points where Id =" + p_Id.ToString(), cnn);
        cmd.ExecuteNonQuery();

        cnn.Close();

        for (int i = 1; i <= 15; i++)
        {
            cnn = new OleDbConnection();
            cnn = DbAccess.getConnection();
            cnn.Open();


            // Matches only on date parts, so every tipster row for that day is removed.
            cmd = new OleDbCommand("delete from Prono" + i.ToString() + " where day(DateCourse) ='" + date.Day.ToString() + "' and month(DateCourse) ='" + date.Month.ToString() + "' and year(DateCourse) = '" + date.Year.ToString() + "'", cnn);
            cmd.ExecuteNonQuery();

            cnn.Close();
        }
    }

    /// <summary>
    /// Overwrites the arrival and the nine Panier, Borne and Simul values of race p_Id. A null
    /// argument is stored as "", and passing "" or null as p_panierT puts the race in the list from
    /// Data_GetAllRaceSansArriv.
    /// </summary>
    public static void Data_UpdateArrivee(int p_id, string p_arrivee, string p_panierT, string p_panierQ, string p_panierK, string p_gT, string p_gQ, string p_gK, string p_simT, string p_simQ, string p_simK)
    {
        OleDbConnection cnn = new OleDbConnection();
        cnn = DbAccess.getConnection();
        cnn.Open();

        // The Id is written into the text. The ten values bind in SET order: arrival, PanierT–K,
        // the p_g values as BorneT–K, then SimulT–K.
        var cmd = CreateCommand("Update Courses set Arrivee=?,PanierT = ?,PanierQ = ?,PanierK = ?,BorneT = ?,BorneQ = ?,BorneK = ?,SimulT = ?,SimulQ = ?,SimulK = ? where Id =" + p_id.ToString(), cnn, p_arrivee, p_panierT, p_panierQ, p_panierK, p_gT, p_gQ, p_gK, p_simT, p_simQ, p_simK);
        cmd.ExecuteNonQuery();

        cnn.Close();

    }
}
