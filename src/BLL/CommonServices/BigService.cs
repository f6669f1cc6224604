/*
 * Gathers static helpers for the WPF client: day codes built from the day of the year followed by
 * the four-digit year, parsing of space-separated horse numbers into byte arrays, grouping of
 * combinations into reduced fields, game images switched on and off by swapping their "g.png" and
 * "b.png" variants, a screen setting kept in the Config table through OleDb, and machine and
 * subscription checks. ReduireChamp is the only writer of the shared DicoReduit list. Its output
 * lines use the "base  **  complements" layout that ConvertBaseToByte, ConvertComplementRToByte
 * and ConvertCombiToByte read back. CreateIDCourse and ConvertDateStringToIdCourse build the codes
 * that GetJourOfIDCourse, GetYearOfIDCourse and CreateDateByIDCourse take apart. The number
 * parsers go through Convert.ToByte or Convert.ToInt32, so a non-numeric or out-of-range token
 * throws. A separate SendKeys class raises a key event through the WPF input manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

using System.Data.OleDb;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Threading.Tasks;

using OUTSIDER.BusinessFacade.Combinaison;
using OUTSIDER.BusinessFacade.Course;

using Pelvonia.BLL.DataWeb;

namespace EVVOTIX.BLL.CommonServices
{
    public static class BigService
    {
        /// <summary>
        /// Process-wide list of the reduced fields; ReduireChamp fills it.
        /// </summary>
        public static List<KeyValuePair<byte, KeyValuePair<byte, List<byte>>>> DicoReduit = new List<KeyValuePair<byte, KeyValuePair<byte, List<byte>>>>();

        #region Abonnement
        /// <summary>
        /// VerifAbonnement returns AB2 when the local key or e-mail is empty and AB1 when the web
        /// record does not match. The success message is built separately, with the end date
        /// appended.
        /// </summary>
        public const string AB1 = "Votre abonnement est terminé...";
        public const string AB2 = "Abonnement inexistant, inscrivez-vous...";
        public const string AB3 = "Abonnement opérationnel ";
        public const string AB4 = "Erreur service abonnement...";
        /// <summary>
        /// Détermine l'image du jeu à afficher en fonction du changement de jeu
        /// </summary>
        /// <param name="p_imgTypeImgJeu"></param>
        public static void SetTypeImageJeu ( Image p_imgTypeImgJeu)
        {
            // The three tests are independent. For Jeu.AUTRES, or any other value, none of them
            // matches and the image keeps its current source. The pack URIs point to resources
            // inside the application, always the "b" variant.
            if (CourseManager.Pari == Jeu.TIERCE) {p_imgTypeImgJeu.Source = new BitmapImage (new Uri("pack://application:,,,/images/tierceb.png",UriKind.RelativeOrAbsolute)); }
            if (CourseManager.Pari == Jeu.QUARTE) { p_imgTypeImgJeu.Source = new BitmapImage(new Uri("pack://application:,,,/images/quarteb.png", UriKind.RelativeOrAbsolute)); }
            if (CourseManager.Pari == Jeu.QUINTE) { p_imgTypeImgJeu.Source = new BitmapImage(new Uri("pack://application:,,,/images/quinteb.png", UriKind.RelativeOrAbsolute)); }
        }
        #endregion

        #region Gestion IDCourse (code de la journée)
        /// <summary>
        /// Token jour de l'année + Année (1352020 pour le 14 mai 2020)
        /// </summary>
        /// <param name="p_date"></param>
        /// <returns></returns>
        public static int CreateIDCourse ( DateTime p_date)
        {
            // The day of the year is concatenated as text with no padding, so the day part has one
            // to three digits. For example, 14 May 2020 is day 135, which gives "135" + "2020" =
            // 1352020, and 5 January 2020 gives 52020. The year can therefore only be recovered as
            // the last four digits, and this holds only for four-digit years.
            return Convert.ToInt32(p_date.DayOfYear.ToString() + p_date.Year.ToString());
        }

        /// <summary>
        /// Retourne le jour de l'année
        /// a partir du code ID de la journée : Ex(1352020)
        /// </summary>
        /// <param name="p_numID"></param>
        /// <returns></returns>
        public static int GetJourOfIDCourse (int p_numID)
        {
            // Everything before the last four digits is the day: 1352020 has 7 digits, so p_pos is
            // 3 and Substring(0, 3) gives "135". With four digits or fewer, p_pos is 0 or
            // negative, and either Convert.ToInt32("") or Substring throws.
            int p_pos = p_numID.ToString().Length - 4;
            return Convert.ToInt32(p_numID.ToString().Substring(0, p_pos));
        }
        /// <summary>
        /// Retourne l'année à partir des 4 derniers caractères du code de la journée
        /// </summary>
        /// <param name="p_numID"></param>
        /// <returns></returns>
        public static int GetYearOfIDCourse (int p_numID)
        {
            // The year is the last four digits: for 1352020, Substring(3, 4) gives "2020".
            int p_pos = p_numID.ToString().Length-4;
            return Convert.ToInt32 (p_numID.ToString().Substring(p_pos, 4));
        }
        /// <summary>
        /// Retourne la date en DateTime à partir du code ID
        /// </summary>
        /// <param name="p_numID"></param>
        /// <returns></returns>
        public static DateTime CreateDateByIDCourse (int p_numID)
        {
            int p_daysOfScanIdCourse = GetJourOfIDCourse(p_numID);
            // Adds day minus one to 1 January. For 1352020 that is 1 January 2020 plus 134 days,
            // which is 14 May 2020, so the result round-trips CreateIDCourse.
            DateTime p_now = new DateTime(GetYearOfIDCourse(p_numID), 1, 1).AddDays(p_daysOfScanIdCourse - 1);
            return p_now;
        }
        #endregion Gestion IDCourse

        #region Gestion des noms des mois
        /// <summary>
        /// Retourne le nom du mois à partir de son rang 
        /// </summary>
        /// <param name="p_mois"></param>
        /// <returns></returns>
        public static string GetStringMonth(string p_mois)
        {
            // Only the exact strings "1" to "12" match, so "01", " 1" or "13" all return the empty
            // string.
            string p_month = "";
            switch (p_mois)
            {
                case "1":
                    p_month = "Janvier";
                    break;
                case "2":
                    p_month = "Février";
                    break;
                case "3":
                    p_month = "Mars";
                    break;
                case "4":
                    p_month = "Avril";
                    break;
                case "5":
                    p_month = "Mai";
                    break;
                case "6":
                    p_month = "Juin";
                    break;
                case "7":
                    p_month = "Juillet";
                    break;
                case "8":
                    p_month = "Août";
                    break;
                case "9":
                    p_month = "Septembre";
                    break;
                case "10":
                    p_month = "Octobre";
                    break;
                case "11":
                    p_month = "Novembre";
                    break;
                case "12":
                    p_month = "Décembre";
                    break;


            }
            return p_month;
        }
        #endregion Gestion des noms des mois

        #region Conversion Arrivée combi=>byte[]

        /// <summary>
        /// Converti une chaîne en tableau d'octets á partir d'un string (".. .." = octets dans chaine)
        /// </summary>
        /// <param name="p_arriv"></param>
        /// <returns></returns>
        public static byte[] ConvertArrivToByte (string p_arriv)
        {
            string[] p_tbl = new string[5];
            byte[] p_buff = new byte [5];
            // A blank arrival gives five zero bytes instead of an error. A null p_arriv throws on
            // Trim.
            if (p_arriv.Trim() != "")
            {
                // The split is on single spaces, so exactly one space is expected between numbers.
                // A double space yields an empty token that Convert.ToByte rejects, fewer than
                // five tokens throws on indexing, and tokens after the fifth are ignored.
                p_tbl = p_arriv.Split(new char[1] { ' ' });
                p_buff[0] = Convert.ToByte(p_tbl[0]);
                p_buff[1] = Convert.ToByte(p_tbl[1]);
                p_buff[2] = Convert.ToByte(p_tbl[2]);
                p_buff[3] = Convert.ToByte(p_tbl[3]);
                p_buff[4] = Convert.ToByte(p_tbl[4]);
            }
            return p_buff;
        }

        public static string GetMagicAddressFromInterface()
        {
            // The first Ethernet adapter that is up wins, in the order GetAllNetworkInterfaces
            // returns them. Wireless or down adapters are skipped.
            foreach (NetworkInterface p_network in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (p_network.NetworkInterfaceType == NetworkInterfaceType.Ethernet && p_network.OperationalStatus==OperationalStatus.Up)
                {
                    // PhysicalAddress.ToString gives the hex digits with no separators.
                    return p_network.GetPhysicalAddress().ToString();
                    
                }
            }
            // Reached when no Ethernet adapter is up.
            return "";
        }

        public static string GetMagicAFB()
        {
            // VerifVip compares this value with Environment.MachineName.
            return EVVOTIX.Model.Subscriber.AbonProvider.GetVipAbon();
        }

        /// <summary>
        /// Converti une chaîne en tableau de string (".. .." = tableau dans chaine)
        /// </summary>
        /// <param name="p_arriv"></param>
        /// <returns></returns>
        public static string [] ConvertArrivToString(string p_arriv)
        {
            string[] p_tbl = new string[5];
             // No empty entries are removed here: "2  5" gives three elements, one of them empty.
             // The result length is whatever Split returns, not necessarily five.
             p_tbl = p_arriv.Split(new char[1] { ' ' });
                return p_tbl;
        }

        public static byte[] ConvertArrivReduitToByte(string p_arriv)
        {
            // Blank input returns null rather than an empty array, so callers must test for null.
            if (p_arriv.Trim() != "")
            {
                // Empty tokens are dropped, which lets runs of spaces through: "2  5  7    " gives
                // {2, 5, 7}.
                string[] p_tbl = p_arriv.Split(' ').Where(p => p!=" " && p != string.Empty).ToArray();
                byte[] p_buff = new byte[p_tbl.Length];
                for (int i = 0; i < p_buff.Length; i++)
                {
                    p_buff[i] = Convert.ToByte(p_tbl[i].Trim());
                }
                return p_buff;
            }
            return null;
        }
        #endregion

        #region conversion Combinaison=>byte[]
        public static byte[] ConvertCombiToByte(string p_combi)
        {
            // Removing the "** " marker flattens a reduced field into base and complements
            // together. For example, "2  5  **  7  9    " becomes "2  5    7  9    ", which parses
            // to {2, 5, 7, 9}. There is no blank test, so an empty string gives an empty array.
            p_combi = p_combi.Replace("** ", "");
            string[] p_tbl = p_combi.Split(' ').Where(p => p != " " && p != string.Empty).ToArray();
            byte[] p_buff = new byte[p_tbl.Length];
            for (int i = 0; i < p_buff.Length; i++)
            {
                p_buff[i] = Convert.ToByte(p_tbl[i].Trim());
            }
            return p_buff;
        }
        #endregion conversion Combinaison=>byte[]

        #region Conversion Base* Complément
        /// <summary>
        /// Retourne l'entier formé des seuls chiffres de la chaîne
        /// </summary>
        /// <param name="p_str"></param>
        /// <returns></returns>
        public static int RecupOnlyIntInString (string p_str)
        {
            string result = "";
            // Keeps only the characters '0' to '9', in order: "R12a3" gives "123", so the result
            // is 123.
            foreach (Char c in p_str)
            {
                switch (c)
                {
                    case '0':
                        result += c.ToString();
                        break;
                    case '1':
                        result += c.ToString();
                        break;
                    case '2':
                        result += c.ToString();
                        break;
                    case '3':
                        result += c.ToString();
                        break;
                    case '4':
                        result += c.ToString();
                        break;
                    case '5':
                        result += c.ToString();
                        break;
                    case '6':
                        result += c.ToString();
                        break;
                    case '7':
                        result += c.ToString();
                        break;
                    case '8':
                        result += c.ToString();
                        break;
                    case '9':
                        result += c.ToString();
                        break;


                }
            }
            // A string with no digit leaves result empty and Convert.ToInt32 throws
            // FormatException. Digits worth more than Int32.MaxValue throw OverflowException.
            return Convert.ToInt32(result);
        }
        public static byte[] ConvertBaseToByte(string p_combi)
        {
            int p_tok = p_combi.IndexOf("*");
            // The base ends one character before the first "*", on the space in front of "**". For
            // "2  5  **  7  9    ", IndexOf gives 6, so Substring(0, 5) is "2  5 ", which parses
            // to {2, 5}. Without any "*", IndexOf is -1 and Substring(0, -2) throws.
            p_combi = p_combi.Substring(0, p_tok-1);
            // On va ignorer tous les espaces se situant après la première postion car les "  " de IndexOf sont stockés dans le tableau et faussent le résultat
            string[] p_tbl = p_combi.Split(' ').Where(p => p != " " && p != string.Empty).ToArray();
            byte[] p_buff = new byte[p_tbl.Length];
            for (int i = 0; i < p_buff.Length; i++)
            {
                p_buff[i] = Convert.ToByte(p_tbl[i].Trim());
            }
            return p_buff;
        }

        public static byte[] ConvertComplementRToByte(string p_combi)
        {
            int p_tok = p_combi.IndexOf("*");
            // The complements start two characters after the first "*", that is, past "**". For "2
            // 5  **  7  9    ", IndexOf gives 6, so Substring(8) is "  7  9    ", which parses to
            // {7, 9}. Without any "*", IndexOf is -1 and Substring(1) keeps the whole line except
            // its first character.
            p_combi = p_combi.Substring(p_tok+2);
            // On va ignorer tous les espaces se situant après la première postion car les "  " de IndexOf sont stockés dans le tableau et faussent le résultat
            string[] p_tbl = p_combi.Split(' ').Where(p => p != " " && p != string.Empty).ToArray();
            byte[] p_buff = new byte[p_tbl.Length];
            for (int i = 0; i < p_buff.Length; i++)
            {
                p_buff[i] = Convert.ToByte(p_tbl[i].Trim());
            }
            return p_buff;
        }
        #endregion

        #region Champ réduit
        /// <summary>
        /// Regroupe les combinaisons restantes ("2  5  7    ") en champs réduits
        /// ("2  5  **  7  9    ") : deux chevaux de base et leurs compléments, quand les
        /// combinaisons de même base couvrent toutes les façons de prendre les places restantes
        /// parmi ces compléments. Les autres combinaisons suivent, inchangées. DicoReduit reçoit
        /// chaque champ (base 1, (base 2, compléments)). Une liste déjà réduite est rendue telle
        /// quelle.
        /// </summary>
        public static List<string> ReduireChamp(List<string> p_items, Jeu p_pari)
        {
            // Only the first item is tested for "**". In that case DicoReduit is left as it was,
            // not cleared. An empty list throws here.
            if (p_items[0].Contains("**")) return p_items;
            // The places left after the two base horses: 1 for TIERCE, 2 for QUARTE, 3 for QUINTE
            // and also for AUTRES, which falls through to 5.
            int p_places = (p_pari == Jeu.TIERCE ? 3 : p_pari == Jeu.QUARTE ? 4 : 5) - 2;
            List<string> p_reduits = new List<string>();
            List<string> p_autres = new List<string>();
            // The list is cleared before each reduction, so it only describes the latest call that
            // did not return early.
            DicoReduit.Clear();
            // The key p[0] * 256 + p[1] is distinct for every ordered pair of bytes, so the base
            // 2-5 and the base 5-2 form different groups. GroupBy yields groups in the order their
            // first combination appears. A combination with fewer than two numbers throws on p[1].
            foreach (var p_groupe in p_items.Select(ConvertCombiToByte).GroupBy(p => p[0] * 256 + p[1]))
            {
                // The complements are the distinct numbers found after the base anywhere in the
                // group, sorted in ascending order.
                List<byte> p_compl = p_groupe.SelectMany(p => p.Skip(2)).Distinct().OrderBy(p => p).ToList();
                // Nombre de façons de prendre p_places chevaux parmi les compléments.
                long p_couvert = 1;
                // This computes C(n, k) step by step, and each division is exact because after i +
                // 1 steps the value is C(n, i + 1). For QUARTE with 4 complements: 1 * 4 / 1 = 4,
                // then 4 * 3 / 2 = 6. When there are fewer complements than places, a factor
                // reaches 0 and the result stays 0, so no group can match.
                for (int i = 0; i < p_places; i++) p_couvert = p_couvert * (p_compl.Count - i) / (i + 1);
                byte[] p_base = p_groupe.First();
                // Only counts are compared: the group must hold more than one combination and
                // exactly C(n, k) of them. For example, six QUARTE lines on base 2 5 using the
                // complements 7, 9, 11 and 13 give C(4, 2) = 6, so they are reduced.
                if (p_groupe.Count() > 1 && p_groupe.Count() == p_couvert)
                {
                    DicoReduit.Add(new KeyValuePair<byte, KeyValuePair<byte, List<byte>>>(p_base[0], new KeyValuePair<byte, List<byte>>(p_base[1], p_compl)));
                    // Two-space separators and four trailing spaces match the input layout, which
                    // lets the base and complement parsers read the line back. For example: "2  5
                    // **  7  9  11  13    ".
                    p_reduits.Add(p_base[0] + "  " + p_base[1] + "  **  " + string.Join("  ", p_compl) + "    ");
                }
                else
                    p_autres.AddRange(p_groupe.Select(p => string.Join("  ", p) + "    "));
            }
            // Reduced fields come first, in group order, followed by the unreduced combinations.
            return p_reduits.Concat(p_autres).ToList();
        }
        #endregion

        #region Conversion DateString => IdJourCourse
        /// <summary>
        /// Convertir les dates de DateTimePicker en IDCourse
        /// </summary>
        /// <param name="p_day"></param>
        /// <param name="p_mois"></param>
        /// <param name="p_year"></param>
        /// <returns></returns>
        public static int ConvertDateStringToIdCourse (string p_day, string p_mois, string p_year)
        {
            // Convert.ToDateTime parses "day/month/year" with the current culture. Under a culture
            // that reads the month first, the text can fail to parse or have its day and month
            // swapped. The code is then built the same way as in CreateIDCourse.
            DateTime p_date = Convert.ToDateTime(p_day + "/" + p_mois + "/" + p_year);
            return Convert.ToInt32(p_date.DayOfYear.ToString() + p_date.Year.ToString());
        }
        #endregion
        #region Gestion des couleurs Hex=>Name pour les Brushes
        //Convertion du code Hex en une couleur compatible WPF Color.
        public static SolidColorBrush BrushFromHex(string hexColorString)
        {
            // BrushConverter accepts strings such as "#RRGGBB", "#AARRGGBB" or a WPF colour name,
            // and throws on text it cannot read. A new brush is returned on each call.
            return (SolidColorBrush)new BrushConverter().ConvertFrom(hexColorString);
        }
        #endregion

        #region Gestion des images des jeux et des boutons ouvrir/fermer
        /// <summary>
        /// Pour tous les jeux
        /// </summary>
        /// <param name="p_img"></param>
        public static void SetImageActive(Image p_img)
        {
            string p_Path = string.Empty;
            // The source's string form is its URI, so the image switches to its "b.png" variant by
            // renaming. A URI without "g.png" is reloaded unchanged. The URI must be absolute
            // (pack URIs are), or the Uri constructor throws.
            p_Path = Convert.ToString(p_img.Source).Replace("g.png", "b.png");
            p_img.Source = new BitmapImage(new Uri(p_Path, UriKind.Absolute));
        }
        /// <summary>
        /// Pour tous les jeux
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public static bool isImageActive(object sender)
        {
            bool p_onoff = false;
            Image p_img = (Image)sender;
            string p_Path = string.Empty;
            // The method toggles between the "g.png" and "b.png" variants. It returns true when
            // the image was on "g" and has just become "b". Any source without "g.png" takes the
            // other branch.
            if (Convert.ToString(p_img.Source).Contains("g.png"))
            {
                p_onoff = true;
                p_Path = Convert.ToString(p_img.Source).Replace("g.png", "b.png");
            }
            else
            {
                p_Path = Convert.ToString(p_img.Source).Replace("b.png", "g.png");
                p_onoff = false;
            }
            p_img.Source = new BitmapImage(new Uri(p_Path, UriKind.Absolute));
            return p_onoff;
        }

        public static bool isImageOn(object sender)
        {
            bool p_onoff = false;
            Image p_img = (Image)sender;
            // Reads the state without changing it: true when the URI contains "b.png".
            if (Convert.ToString(p_img.Source).Contains("b.png")) p_onoff = true;
            return p_onoff;
        }

        /// <summary>
        /// Pour tous les boutons Ouvrir/Fermer
        /// </summary>
        /// <param name="sender"></param>
        public static void DisableImage(object sender)
        {
            // A sender that is not an Image throws InvalidCastException. After the cast, the
            // behaviour is the same as the extension overload below.
            Image p_img = (Image)sender;
            string p_Path = string.Empty;
            p_Path = Convert.ToString(p_img.Source).Replace("b.png", "g.png");
            p_img.Source = new BitmapImage(new Uri(p_Path, UriKind.Absolute));
        }
        /// <summary>
        /// Pour tous les jeux
        /// </summary>
        /// <param name="p_img"></param>
        public static void DisableImage(this Image p_img)
        {
            string p_Path = string.Empty;
            // Switches to the "g.png" variant. A URI without "b.png" is reloaded unchanged.
            p_Path = Convert.ToString(p_img.Source).Replace("b.png", "g.png");
            p_img.Source = new BitmapImage(new Uri(p_Path, UriKind.Absolute));
        }
        /// <summary>
        /// Pour tous les jeux
        /// </summary>
        /// <param name="p_img"></param>
        public static void EnableImage(this Image p_img)
        {
            string p_Path = string.Empty;
            // Switches to the "b.png" variant, in the same way as SetImageActive.
            p_Path = Convert.ToString(p_img.Source).Replace("g.png", "b.png");
            string p_name = Convert.ToString(p_img.Source).Replace("g.png", "b.png");
            p_img.Source = new BitmapImage(new Uri(p_Path, UriKind.Absolute));
        }
        #endregion

        #region Zone de Texte Blanche
        public static void ToWhiteTextZone (this TextBox p_Text)
        {
            // New brushes are assigned on each call and replace any background and foreground that
            // were set before.
            p_Text.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
            p_Text.Foreground = new SolidColorBrush(Color.FromRgb(139, 69, 19));
        }
        #endregion

        #region Gestion des Aides Html
        public static void OpenHtml (Object sender)
        {
            // The Image's Tag holds the help page name. A sender that is not an Image, or a null
            // Tag, throws. ShowDialog blocks until the help window is closed.
            new UIHelp.WinHelp((sender as Image).Tag.ToString()).ShowDialog();
        }
        public static void OpenHtml(string pageHTML)
        {
            new UIHelp.WinHelp(pageHTML).ShowDialog();
        }
        #endregion

        #region Gestion VIP
        public static bool VerifVip()
        {
            bool p_x= false;
            // Plain string equality, so it is case-sensitive: the machine is VIP only when its
            // name equals the stored value exactly.
            if (Environment.MachineName !=  GetMagicAFB()) { p_x = false; }
            else { p_x = true; }
            return p_x;
        }
        #endregion

        #region Gestion "Fond cuir"

        public static string GetFondCuir ()
        {
            OleDbConnection p_conn = new OleDbConnection();
            p_conn = DbAccess.getConnection();
            p_conn.Open();
            // ExecuteScalar returns the first column of the first row. If Config has no rows it
            // returns null and ToString throws. A DBNull value becomes "".
            string p_info = new OleDbCommand("select Ecran from Config", p_conn).ExecuteScalar().ToString();
            p_conn.Close();
            return p_info;
        }
        public static void SetFondCuir (string p_fond)
        {
            OleDbConnection p_conn = new OleDbConnection();
            p_conn = DbAccess.getConnection();
            p_conn.Open();
            // OleDb binds "?" parameters by position, so the name "@Ecran" plays no part. With no
            // WHERE clause, every row of Config is updated. A null p_fond is stored as the empty
            // string.
            OleDbCommand p_cmd = new OleDbCommand("Update Config set Ecran=?", p_conn);
            p_cmd.Parameters.AddWithValue("@Ecran", p_fond ?? string.Empty);
            p_cmd.ExecuteNonQuery();
            p_conn.Close();
        }
        #endregion

        #region Gestion Abonnement
        public static int DaysAboRestant (DateTime dt,DateTime df)
        {
            var p_days = (df - dt).TotalDays;
            // Convert.ToInt32 rounds fractional days to the nearest integer, with halves going to
            // the even number: 10.5 gives 10 and 11.5 gives 12. The result is negative when df
            // comes before dt.
            return Convert.ToInt32(p_days);
        }

        public async static Task<string> VerifAbonnement()
        {
            string p_Info = "";
            EVVOTIX.Model.Subscriber.Abonn p_Abo = EVVOTIX.Model.Subscriber.AbonProvider.GetInfoAbon();
            // An empty local key or e-mail ends the check before any web call.
            if (p_Abo.KeyA == "" || p_Abo.Email == "") { return AB2; }

            EVVOTIX.Model.Subscriber.Abonn p_AboWEB = await DataService.GetSubcribtionAsync(p_Abo.KeyA);
           
                // The subscription counts as active only when both the key and the e-mail of the
                // web record equal the local ones. The end date shown comes from the web record,
                // formatted with the current culture.
                if (p_AboWEB.KeyA == p_Abo.KeyA && p_AboWEB.Email == p_Abo.Email)
                {
                    p_Info = "Abonnement opérationnel jusqu'au " + p_AboWEB.DateFin.ToShortDateString();
                }
                else
                {
                    p_Info = AB1;
                }
            return p_Info;
        }
        #endregion

    }

    #region Gestion des Sendkeys sur Windows
    /// <summary>
    /// Raises PreviewKeyDown for the given key through InputManager on the current active source,
    /// so WPF handlers in this application receive it. Nothing happens when there is no keyboard
    /// device or no active source. The timestamp is 0.
    /// </summary>
    public static class SendKeys
    {
        public static void Send(Key key)
        {
            if (Keyboard.PrimaryDevice != null)
            {
                if (Keyboard.PrimaryDevice.ActiveSource != null)
                {
                    var e = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, key) { RoutedEvent = Keyboard.PreviewKeyDownEvent };
                    InputManager.Current.ProcessInput(e);
                }
            }
        }
    }
    #endregion
}
