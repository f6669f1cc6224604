/*
 * Button handlers on the winJeu window pass a fixed category string to one of two loaders, which
 * clear the matching shared list on mncourse and refill it from the database. Each loader builds a
 * SELECT on the table named by mncourse.site, filtered by category and by mncourse.idcourse. The
 * table name and the values go through the two quoting helpers at the end before the query runs
 * through AccesBD. Each result row becomes a course object with its fields copied as strings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Data.OleDb;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Win32;
using Newtonsoft.Json;
using EVVOTIX;
using EVVOTIX.modules;
using System.Net.WebSockets;

namespace EVVOTIX.UI
{
    // Liste des périodes de temps possibles sur les courses (hier, aujourd'hui, demain)
    enum DateList { Date_0, Date_1, Date_2 }

    enum VisionPress { Vision1, Vision2, Vision3, Vision4, Vision5 };

    public partial class winJeu : Window
    {
        /// <summary>
        /// LoadAsync is started but not awaited, so the constructor returns while loading goes on.
        /// </summary>
        public winJeu()
        { InitializeComponent(); _ = LoadAsync(); }
    
        // Raffraichir la liste 
        private void buttonLstFav1_Click(object sender, RoutedEventArgs e)
        { LoadLstFav("fav_pronopersollisteTO1"); }
        private void buttonLstFav2_Click(object sender, RoutedEventArgs e)
        { LoadLstFav("fav_pronopersollisteTO2"); }
        private void buttonLstFav3_Click(object sender, RoutedEventArgs e) 
        { LoadLstFav("fav_pronopersollisteTO3"); }
        private void buttonLstFav4_Click(object sender, RoutedEventArgs e)
        { LoadLstFav("fav_pronopersollisteTO4"); }

        // Rafraichit la liste des toccantes des trios
        private void buttonLstToc1_Click(object sender, RoutedEventArgs e) 
        { 
            // The TO1 and TO2 suffixes select different rows from the same table; the list filled
            // is the same for both.
            LoadLstToc("toc_pronopersollisteTO1"); 
        }
        private void buttonLstToc2_Click(object sender, RoutedEventArgs e)
        { LoadLstToc("toc_pronopersollisteTO2"); }

        #region "Extraction en listes"

        // Chargement en liste des infos de la catégorie fav_pronopersollisteTO
        public void LoadLstFav(string _category)
        {
            Console.WriteLine(" buttonLstFav_Click ");

            // Clearing first makes each click replace the list rather than append to it; if the
            // query then throws, the list stays empty.
            mncourse.lstFav.Clear();

            AccesBD cnx = new AccesBD();

            string strSQL = "";
            // The sort puts rows by start rank, then arrival rank, then combination rank, and the
            // list keeps that order. For example, idcourse O'X is sent as 'O''X'.
            strSQL = "select * from " + QuoteTable(mncourse.site) + " where categorie=" + QuoteLiteral(_category) + " and idcourse=" + QuoteLiteral(mncourse.idcourse) + " order by rang_depart, rang_arrivee, rang_combi ;";


            // The first table of the DataSet holds the result; with no matching rows the loop does
            // not run and the list stays empty.
            DataSet ds = cnx.ExecuteDataset(strSQL, CommandType.Text);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Each column is read by name and turned into a string, so a DBNull value becomes
                // an empty string.
                mncourse.lstFav.Add(new course()
                {
                    idcourse = ds.Tables[0].Rows[i]["idcourse"].ToString(),
                    numtocfav = ds.Tables[0].Rows[i]["numtocfav"].ToString(),
                    rang_depart = ds.Tables[0].Rows[i]["rang_depart"].ToString(),
                    rang_arrivee = ds.Tables[0].Rows[i]["rang_arrivee"].ToString(),
                    rang_combi = ds.Tables[0].Rows[i]["rang_combi"].ToString(),
                    tocante1 = ds.Tables[0].Rows[i]["tocante1"].ToString(),
                    tocante2 = ds.Tables[0].Rows[i]["tocante2"].ToString(),
                    tocante3 = ds.Tables[0].Rows[i]["tocante3"].ToString()
                });
            }
        }

        // Chargement en liste des infos de la catégorie toc_pronopersollisteTO
        public void LoadLstToc(string _category)
        {
            mncourse.lstToc.Clear();

            AccesBD cnx = new AccesBD();

            string strSQL = "";
            // Toc rows sort by num, then ordre, then arrival and combination ranks.
            strSQL = "select * from " + QuoteTable(mncourse.site) + " where categorie=" + QuoteLiteral(_category) + " and idcourse=" + QuoteLiteral(mncourse.idcourse) + " order by num, ordre, rang_arrivee, rang_combi ;";


            DataSet ds = cnx.ExecuteDataset(strSQL, CommandType.Text);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {

                // Toc rows fill the horse fields instead of the three tocante fields used for
                // favourites.
                mncourse.lstToc.Add(new course()
                {
                    idcourse = ds.Tables[0].Rows[i]["idcourse"].ToString(),
                    num_cheval = ds.Tables[0].Rows[i]["num_cheval"].ToString(),
                    num = ds.Tables[0].Rows[i]["num"].ToString(),
                    ordre = ds.Tables[0].Rows[i]["ordre"].ToString(),
                    nom_cheval = ds.Tables[0].Rows[i]["nom_cheval"].ToString(),
                    rang_arrivee = ds.Tables[0].Rows[i]["rang_arrivee"].ToString(),
                    rang_combi = ds.Tables[0].Rows[i]["rang_combi"].ToString()
                });
            }
        }

        // Nom de table entre crochets
        private static string QuoteTable(object name)
        {
            using (OleDbCommandBuilder builder = new OleDbCommandBuilder())
            {
                builder.QuotePrefix = "[";
                builder.QuoteSuffix = "]";
                // QuoteIdentifier doubles any closing bracket inside the name, so a]b becomes
                // [a]]b].
                return builder.QuoteIdentifier(Convert.ToString(name));
            }
        }

        // Valeur texte entre apostrophes
        private static string QuoteLiteral(object value)
        {
            // Each apostrophe is doubled so the value stays one SQL literal; null converts to an
            // empty string and gives ''.
            return "'" + Convert.ToString(value).Replace("'", "''") + "'";
        }
        #endregion
    }
}
