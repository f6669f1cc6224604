/*
 * Tests of the betting flow, run against a fresh database holding one recorded race whose arrival
 * is "4 9 1 12 6". Jouer loads that race into the static state of CourseManager and builds the
 * combination tables, so every test that counts or eliminates calls it first, or builds the tables
 * itself as the Flash test does. Valider then runs one elimination module at a time, and the tests
 * check the counts, costs and combination strings that remain. Toutes recomputes the expected sets
 * of horses independently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;
using OUTSIDER.BusinessFacade.Combinaison;
using OUTSIDER.BusinessFacade.Course;
using Pelvonia.BLL.Validator;
using Xunit;

namespace PELVONIA_V3.Tests
{
    /// <summary>
    /// Jouer, past the subscription check: the code WinChoiJeu, winJeu, WinFlashMalin, WinResultat
    /// and WinCReduit call, over the 16-runner race of TestRaces (horse n: odds n + 0.5).
    /// </summary>
    public class JouerTests
    {
        private static readonly DateTime Day = new DateTime(2023, 2, 14);

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from an emptied database
        /// with only this race in it.
        /// </summary>
        public JouerTests()
        {
            TestRaces.FreshDatabase();
            TestRaces.Record(Day, "4 9 1 12 6");
        }

        /// <summary>
        /// WinChoiJeu: the date's race into CourseManager, then a bet image; then winJeu's start.
        /// </summary>
        private static void Jouer(Jeu p_pari)
        {
            int id = TestRaces.Id(Day);
            Race course = DataCourse.Data_GetInfoRace(id);
            CourseManager.setArrive(course.Arrivee);
            CourseManager.setPanier(course.Paniers);
            CourseManager.setSimul(course.Simulators);
            CourseManager.setLoiPoisson(course.Indices);
            CourseManager.setTarifs(course.Tarifs);
            CourseManager.setPoints(course.PointCites);
            CourseManager.setGroupes(course.Groupes);
            CourseManager.setPronos15(course.Pronos15);
            CourseManager.setNomCourse(course.NomCourse);
            CourseManager.Pari = p_pari;
            // For this race the runner count is 16, so every table below holds sets of 3, 4 or 5
            // horses out of 16.
            byte nbrpart = CoursesProvider.GetNbrPartant(id);
            Combinaison.Combi.CreerCombinaison(p_pari, nbrpart);
            Panier.CalculTotalCombiInAllPanier(p_pari, nbrpart);
            Panier.InitAllPanier();
            Combinaison.InitTabTuyo();
        }

        /// <summary>
        /// One module of winJeu.ValiderAll: its marks undone, then its eliminator; the count left.
        /// </summary>
        private static int Valider(Combinaison.ModuleElimine p_module, Action p_eliminateur)
        {
            // The module's own earlier marks are cleared first, so running it twice does not
            // stack. Marks left by other modules stay in place, which is why the HS and TUYO
            // counts below combine.
            Combinaison.AnnuleElimination(Jeu.TIERCE, Combinaison.GetAffectationRang(Jeu.TIERCE, p_module));
            p_eliminateur();
            return Combinaison.CalculCombiRestant(Jeu.TIERCE);
        }

        /// <summary>
        /// Every set of p_taille horses among the 16, as the combination tables hold them.
        /// </summary>
        private static IEnumerable<int[]> Toutes(int p_taille, int p_debut = 1)
        {
            if (p_taille == 0) return new[] { new int[0] };
            // Each set rises from p_debut to 16, in the same lexicographic order the tables use.
            // For example, Toutes(2, 15) yields only {15, 16}.
            return Enumerable.Range(p_debut, 17 - p_debut).SelectMany(h => Toutes(p_taille - 1, h + 1).Select(r => new[] { h }.Concat(r).ToArray()));
        }

        [Fact]
        public void ChosenDayLoadsItsRaceAndPrices()
        {
            Jouer(Jeu.QUARTE);

            Assert.Equal("Prix du 14", CourseManager.getNomCourse());
            // These are the first four arrival horses, 4 9 1 12, sorted and separated by two
            // spaces.
            Assert.Equal("1  4  9  12", CourseManager.getArriveEvenTrier(Jeu.QUARTE, true));
            Assert.Equal("P18", CourseManager.getPanierOfArrive(Jeu.QUARTE));
            // Ten quarté combinations at the quarté price of 1.3 cost 13.0.
            Assert.Equal(13.0m, CourseManager.getCoutJeu(Jeu.QUARTE, 10));
            Assert.Equal(new[] { 1m, 1.3m, 2m }, DataCourse.Data_GetInfoRace(TestRaces.Id(Day)).Tarifs);
        }

        [Theory]
        [InlineData(Jeu.TIERCE, 3, 560)]
        [InlineData(Jeu.QUARTE, 4, 1820)]
        [InlineData(Jeu.QUINTE, 5, 4368)]
        public void EachBetBuildsEveryCombinationOnce(Jeu p_pari, int p_places, int p_total)
        {
            Jouer(p_pari);

            List<string> combis = Combinaison.GetCombisRestant(p_pari);
            // Each combination is its horses joined by two spaces and followed by four spaces.
            // Equality here also checks the order.
            Assert.Equal(Toutes(p_places).Select(c => string.Join("  ", c) + "    "), combis);
            // PXX plus baskets P12 to P30 together account for every combination exactly once,
            // because their totals add up to the full count.
            Assert.Equal(p_total, new[] { "PXX" }.Concat(Enumerable.Range(12, 19).Select(p => "P" + p)).Sum(Panier.GetTotalCombiInOnePanier));
        }

        [Fact]
        public void ModulesLeaveCountAndCostAndUndoRestores()
        {
            Jouer(Jeu.TIERCE);

            // 455 is C(15, 3), the tiercés without horse 16.
            Assert.Equal(455, Valider(Combinaison.ModuleElimine.HS, () => Combinaison.EliminateurHS(Jeu.TIERCE, 16)));
            // HS is still applied here, so 91 is C(14, 2): horse 7 plus two of the other 14
            // horses, leaving out 16.
            Assert.Equal(91, Valider(Combinaison.ModuleElimine.TUYO, () => Combinaison.EliminateurTuyo(Jeu.TIERCE, 7)));
            // At a tiercé price of 1 per combination, the cost equals the count.
            Assert.Equal(91m, CourseManager.getCoutJeu(CourseManager.Pari, Combinaison.CalculCombiRestant(Jeu.TIERCE)));
            Assert.All(Combinaison.GetCombisRestant(Jeu.TIERCE), c => Assert.Contains((byte)7, BigService.ConvertCombiToByte(c)));

            Combinaison.AnnuleElimination(Jeu.TIERCE, Combinaison.GetAffectationRang(Jeu.TIERCE, Combinaison.ModuleElimine.HS));
            Combinaison.AnnuleElimination(Jeu.TIERCE, Combinaison.GetAffectationRang(Jeu.TIERCE, Combinaison.ModuleElimine.TUYO));
            Assert.Equal(560, Combinaison.GetNbrCombisRestant(Jeu.TIERCE));
        }

        [Fact]
        public void BasketGroupAndBandKeepWhatTheirLabelsCount()
        {
            Jouer(Jeu.TIERCE);

            Combinaison.SetTabMargi(Jeu.TIERCE, 16, "P27");
            Assert.Equal(Combinaison.GetNbrCombiInOnePanier(Jeu.TIERCE, "P27"), Valider(Combinaison.ModuleElimine.PANIER, () => Combinaison.EliminateurPanier(Jeu.TIERCE)));
            // No basket carries the label "AAA", and all 560 combinations remain.
            Combinaison.SetTabMargi(Jeu.TIERCE, 16, "AAA");
            Assert.Equal(560, Valider(Combinaison.ModuleElimine.PANIER, () => Combinaison.EliminateurPanier(Jeu.TIERCE)));

            bool[] groupes = new bool[7];
            groupes[4] = true;
            Assert.Equal(Combinaison.GetNbrCombiInGroupes(Jeu.TIERCE)[4], Valider(Combinaison.ModuleElimine.MORECITE, () => Combinaison.EliminateurMoreCite(Jeu.TIERCE, groupes, CourseManager.getPoints(Race.Par))));
            Combinaison.AnnuleElimination(Jeu.TIERCE, Combinaison.GetAffectationRang(Jeu.TIERCE, Combinaison.ModuleElimine.MORECITE));

            // The cheapest band alone: a cost between two bounds (200.5 for horses 1, 4, 12) is in
            // the next band, so it goes.
            bool[] bandes = { true, false, false, false, false };
            // Every combination falls in exactly one of the five bands.
            Assert.Equal(560, Combinaison.GetNbrCombiInSimul(Jeu.TIERCE).Sum());
            Assert.Equal(Combinaison.GetNbrCombiInSimul(Jeu.TIERCE)[0], Valider(Combinaison.ModuleElimine.SIMUL, () => Combinaison.EliminateurSimul(Jeu.TIERCE, bandes)));
        }

        [Fact]
        public void FavouritesTipstersAndSeriesFollowTheirVision()
        {
            Jouer(Jeu.TIERCE);

            // The press (15 tipsters, tipster t picks t+1 to t+8): kept when at least 5 give it.
            int presse = Toutes(3).Count(c => Enumerable.Range(0, 15).Count(t => c.All(h => (h - t - 1 + 16) % 16 < 8)) >= 5);
            Assert.Equal(presse, Valider(Combinaison.ModuleElimine.TRI15, () => Combinaison.EliminateurTri15(Jeu.TIERCE, 0, 5, 0)));
            Combinaison.AnnuleElimination(Jeu.TIERCE, Combinaison.GetAffectationRang(Jeu.TIERCE, Combinaison.ModuleElimine.TRI15));

            // "No series" takes out the combinations without two consecutive numbers: C(14, 3).
            Assert.Equal(560 - 364, Valider(Combinaison.ModuleElimine.SERIE, () => Combinaison.EliminateurSerie(Jeu.TIERCE, true, false, false, false, false)));

            // Favourites 1 to 4, at least one of them at the arrival (vision 1, "Au moins").
            Combinaison.AnnuleElimination(Jeu.TIERCE, Combinaison.GetAffectationRang(Jeu.TIERCE, Combinaison.ModuleElimine.SERIE));
            // The first four entries are the favourites, horses 1 to 4.
            byte[] fav = { 1, 2, 3, 4, 0, 0, 0, 0, 1, 1, 0, 1 };
            // C(12, 3) = 220 tiercés contain none of horses 1 to 4, and they are the ones removed.
            Assert.Equal(560 - 220, Valider(Combinaison.ModuleElimine.FAVTOC, () => Combinaison.EliminateurFavToc(Jeu.TIERCE, fav)));
        }

        [Fact]
        public void FlashKeepsTheDrawnHorsesWithTheTip()
        {
            // Unlike the other tests, this one builds only the tiercé tables for 16 runners,
            // without Jouer.
            CourseManager.Pari = Jeu.TIERCE;
            Combinaison.Combi.CreerCombinaison(Jeu.TIERCE, 16);

            Combinaison.EliminateurPronostic(Jeu.TIERCE, new byte[] { 3, 5, 6, 8, 10, 11, 14, 15, 2, 3, 0, 1 }, 0);
            // Eight picked horses give C(8, 3) = 56 combinations.
            Assert.Equal(56, Combinaison.GetNbrCombisRestant(Jeu.TIERCE));
            // Requiring horse 10 leaves it plus two of the other seven: C(7, 2) = 21.
            Combinaison.EliminateurTuyo(Jeu.TIERCE, 10);

            List<string> combis = Combinaison.GetCombisRestant(Jeu.TIERCE);
            Assert.Equal(21, combis.Count);
            Assert.All(combis, c => Assert.Subset(new HashSet<byte> { 3, 5, 6, 8, 10, 11, 14, 15 }, BigService.ConvertCombiToByte(c).ToHashSet()));
            Assert.All(combis, c => Assert.Contains((byte)10, BigService.ConvertCombiToByte(c)));
        }

        [Fact]
        public void TiltCarriesTheTierceTipToQuarte()
        {
            Jouer(Jeu.TIERCE);
            // Without HS, 105 tiercés contain horse 7, which is C(15, 2).
            Valider(Combinaison.ModuleElimine.TUYO, () => Combinaison.EliminateurTuyo(Jeu.TIERCE, 7));

            // WinResultat.Transfert_Clicked
            int num = Combinaison.Combi.donMaxCombi(Jeu.TIERCE, 16);
            // The quarté tables are built, and their earlier transfer marks are cleared, before
            // the tiercé photo is applied.
            Combinaison.Combi.CreerCombinaison(Jeu.QUARTE, 16);
            Panier.CalculTotalCombiInAllPanier(Jeu.QUARTE, 16);
            Combinaison.AnnuleElimination(Jeu.QUARTE, Combinaison.GetAffectationRang(Jeu.QUARTE, Combinaison.ModuleElimine.TRANSFERT));
            Combinaison.EliminateurTransfertQ(Combinaison.GetPhotoCombisRestant(Jeu.TIERCE, num), num);

            // 455 is C(15, 3): the quartés that contain horse 7.
            Assert.Equal(455, Combinaison.CalculCombiRestant(Jeu.QUARTE));
            Assert.All(Combinaison.GetCombisRestant(Jeu.QUARTE), c => Assert.Contains((byte)7, BigService.ConvertCombiToByte(c)));
        }

        [Fact]
        public void ChampReduitGroupsTheCombinationsOfTwoBases()
        {
            List<string> combis = new List<string> { "1  2  5    ", "1  2  7    ", "1  3  4    ", "2  3  4    ", "2  3  9    " };

            List<string> reduit = BigService.ReduireChamp(combis, Jeu.TIERCE);

            // "1 2 5" and "1 2 7" share base 1 2, so they merge into "1  2  **  5  7". "1 3 4" has
            // no partner and stays as it was, after the merged lines.
            Assert.Equal(new[] { "1  2  **  5  7    ", "2  3  **  4  9    ", "1  3  4    " }, reduit);
            Assert.Equal(new byte[] { 2, 3 }, BigService.ConvertBaseToByte(reduit[1]));
            Assert.Equal(new byte[] { 4, 9 }, BigService.ConvertComplementRToByte(reduit[1]));
            Assert.Equal(new byte[] { 4, 9 }, BigService.DicoReduit[1].Value.Value);
            // Input that is already reduced comes back as the same list instance.
            Assert.Same(reduit, BigService.ReduireChamp(reduit, Jeu.TIERCE));
        }

        [Fact]
        public void ChampReduitKeepsAQuarteFieldOnlyWhenEveryPairIsThere()
        {
            List<string> complet = new List<string> { "1  2  3  4    ", "1  2  3  5    ", "1  2  4  5    " };
            List<string> incomplet = new List<string> { "1  2  3  4    ", "1  2  3  5    ", "1  2  5  6    " };

            // Base 1 2 has complements 3, 4 and 5, and all three pairs of them are present, so the
            // field collapses into one line.
            Assert.Equal(new[] { "1  2  **  3  4  5    " }, BigService.ReduireChamp(complet, Jeu.QUARTE));
            // "1 2 5 6" breaks the field, so the list comes back unchanged.
            Assert.Equal(incomplet, BigService.ReduireChamp(incomplet, Jeu.QUARTE));
        }

        [Theory]
        [InlineData("", 0)]
        [InlineData("12", 12)]
        public void BoxTextBecomesAByteOrZero(string p_texte, byte p_attendu)
        {
            // Empty text gives 0, and "12" gives 12.
            Assert.Equal(p_attendu, Validationor.ConvertIfByte(p_texte, false));
        }
    }
}
