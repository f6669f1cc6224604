/*
 * Tests the statistics providers by recording races into a fresh database through TestRaces and
 * comparing the returned shares, yearly points and odds bubbles with hand-computed values. Month
 * queries take the month and the year as strings, while year queries take the year alone. February
 * holds two of the three races, so the month and year results differ. Each test seeds its own
 * races, because the constructor wipes the database first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVVOTIX.Model.Programme;
using OUTSIDER.BusinessFacade.Combinaison;
using Xunit;

namespace PELVONIA_V3.Tests
{
    /// <summary>
    /// The numbers behind the statistics windows' bars, yearly curves and odds/citations bubbles,
    /// over races of February and March 2023.
    /// </summary>
    public class StatisticsTests
    {
        /// <summary>
        /// Feb3 and Feb12 fall in the queried month and Mar1 only in the year, so a monthly share
        /// of 50 becomes 66.67 or 33.33 over the year.
        /// </summary>
        private static readonly DateTime Feb3 = new DateTime(2023, 2, 3);
        private static readonly DateTime Feb12 = new DateTime(2023, 2, 12);
        private static readonly DateTime Mar1 = new DateTime(2023, 3, 1);

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with no races and in the
        /// French culture that TestRaces sets by default.
        /// </summary>
        public StatisticsTests()
        {
            TestRaces.FreshDatabase();
        }

        /// <summary>
        /// ToDictionary throws on a repeated label, so each conversion also checks that every bar
        /// label appears once.
        /// </summary>
        private static Dictionary<string, double> Bars(List<KeyValuePair<string, double>> p_bars)
        {
            return p_bars.ToDictionary(p => p.Key, p => p.Value);
        }

        [Fact]
        public void PaniersBarsAndYearCurve()
        {
            // The races are recorded out of date order, so the curve assertion also checks that
            // points come back sorted by date.
            TestRaces.Record(Mar1, panierT: "P14");
            TestRaces.Record(Feb12, panierT: "P20");
            TestRaces.Record(Feb3, panierT: "P14");

            Dictionary<string, double> mois = Bars(StatsProvider.GetStatPaniersBarre(Jeu.TIERCE, "2", "2023"));
            Dictionary<string, double> annee = Bars(StatsProvider.GetStatPaniersBarre(Jeu.TIERCE, "2023"));

            // Every basket label gets a bar even when no race used it, such as PXX at 0.
            Assert.Equal(20, mois.Count);
            Assert.Equal((50d, 50d, 0d), (mois["P14"], mois["P20"], mois["PXX"]));
            // Shares are rounded to two decimals, so 2 races out of 3 give 66.67, and the
            // assertion still expects the year's shares to sum to 100.
            Assert.Equal((66.67, 33.33, 100d), (annee["P14"], annee["P20"], annee.Values.Sum()));
            // Each point carries its race's own value: 140 for a P14 race and 200 for a P20 race.
            Assert.Equal(new[] { new KeyValuePair<DateTime, double?>(Feb3, 140), new KeyValuePair<DateTime, double?>(Feb12, 200), new KeyValuePair<DateTime, double?>(Mar1, 140) },
                         StatsProvider.GetStatPanierCourbeYear(Jeu.TIERCE, "2023"));
        }

        [Fact]
        public void GroupesBarsAndYearCurve()
        {
            TestRaces.Record(Mar1, groupeT: "G2");
            TestRaces.Record(Feb12, groupeT: "G7");
            TestRaces.Record(Feb3, groupeT: "G2");

            Dictionary<string, double> mois = Bars(StatsProvider.GetStatGroupesBarre(Jeu.TIERCE, "2", "2023"));
            Dictionary<string, double> annee = Bars(StatsProvider.GetStatGroupesBarre(Jeu.TIERCE, "2023"));

            // Bars come in label order from G1 to G7, and unplayed groups appear at zero.
            Assert.Equal(new[] { "G1", "G2", "G3", "G4", "G5", "G6", "G7" }, mois.Keys);
            Assert.Equal((0d, 50d, 50d), (mois["G1"], mois["G2"], mois["G7"]));
            Assert.Equal((66.67, 33.33), (annee["G2"], annee["G7"]));
            Assert.Equal(new double?[] { 20, 70, 20 }, StatsProvider.GetStatGroupeCourbeYear(Jeu.TIERCE, "2023").Select(p => p.Value));
        }

        [Fact]
        public void SimulatorBarsAndYearCurve()
        {
            TestRaces.Record(Mar1, simulT: "S03");
            TestRaces.Record(Feb12, simulT: "S90");
            TestRaces.Record(Feb3, simulT: "S03");

            Dictionary<string, double> mois = Bars(StatsProvider.GetStatSimulatorBarre(Jeu.TIERCE, "2", "2023"));
            Dictionary<string, double> annee = Bars(StatsProvider.GetStatSimulatorBarre(Jeu.TIERCE, "2023"));

            // Simulator bars run from S90 down to S03, not in alphabetical order.
            Assert.Equal(new[] { "S90", "S75", "S55", "S20", "S03" }, mois.Keys);
            Assert.Equal((50d, 0d, 50d), (mois["S90"], mois["S55"], mois["S03"]));
            Assert.Equal((33.33, 66.67), (annee["S90"], annee["S03"]));
            // The curve expects 10 for S03 and 50 for S90, in date order.
            Assert.Equal(new double?[] { 10, 50, 10 }, StatsProvider.GetStatSimulCourbeYear(Jeu.TIERCE, "2023").Select(p => p.Value));
        }

        [Fact]
        public void PeriodWithoutRaceGivesNoShareAndNoPoint()
        {
            TestRaces.Record(Feb3);

            // March has no race, so each share is expected as NaN rather than 0.
            Assert.All(StatsProvider.GetStatPaniersBarre(Jeu.TIERCE, "3", "2023"), p => Assert.Equal(double.NaN, p.Value));
            Assert.Empty(StatsProvider.GetStatPanierCourbeYear(Jeu.TIERCE, "2022"));
            Assert.Empty(DataCourse.GetCotesWithCitesTQK(3, 3, 2023));
        }

        [Fact]
        public void OddsAgainstCitationsOfTheFirstFinishers()
        {
            // Horse n has odds n + 0.5 and 20 - n citation points.
            TestRaces.Record(Feb3, "4 9 1 12 6");
            TestRaces.Record(Feb12, "4 9 2 12 6");
            TestRaces.Record(new DateTime(2023, 2, 20));
            TestRaces.Record(Mar1, "4 1 9 12 6");

            // Key is a horse's citation points and Value its odds rounded half to even, so horse 4
            // at 4.5 gives 4 and horse 9 at 9.5 gives 10. Size counts how often the horse finished
            // in the first three. The February 20 race has no arrival and adds nothing.
            Assert.Equal(new[] { (16, 4, 2), (11, 10, 2), (19, 2, 1), (18, 2, 1) },
                         DataCourse.GetCotesWithCitesTQK(3, 2, 2023).Select(b => (b.Key, b.Value, b.Size)));
            // With month 0 the whole year counts, so the March arrival raises horses 4 and 9 to 3
            // and horse 1 to 2.
            Assert.Equal(new[] { (16, 4, 3), (11, 10, 3), (19, 2, 2), (18, 2, 1) },
                         DataCourse.GetCotesWithCitesTQK(3, 0, 2023).Select(b => (b.Key, b.Value, b.Size)));
        }

        [Fact]
        public void SimulatorCostsARecordedRaceByItsOwnRunnersAndDecimalOdds()
        {
            // CourbePropoSimul: horses 14, 15 and 16 (the last runner) cost 14.5 x 8 + 15.5 x 8
            // + 16.5 x 7 citations = 355.5, a tiercé S55.
            TestRaces.Record(Feb3);

            // The citation counts in these sums are the number of Pronos15 tipsters whose eight
            // picks include the horse; horse 16 is listed only by tipsters 8 to 14, hence 7.
            Assert.Equal("S55", Pelvonia.BLL.Combinaison.Simulator.CalculSimulCombi(Jeu.TIERCE, TestRaces.Id(Feb3), new byte[] { 14, 15, 16, 0, 0 }));
            // 3.5 x 7 + 8.5 x 8 + 13.5 x 8 = 200.5, between the S90 and S75 bounds.
            Assert.Equal("S75", Pelvonia.BLL.Combinaison.Simulator.CalculSimulCombi(Jeu.TIERCE, TestRaces.Id(Feb3), new byte[] { 3, 8, 13, 0, 0 }));
        }

        [Fact]
        public void TipstersHoldingTheFirstThreeAreCountedPerRace()
        {
            // Tipsters 1 and 12 to 15 list horses 1, 2 and 3; the race without its arrival, read
            // after it, is scored against no finisher.
            TestRaces.Record(Feb3, "1 2 3 4 5");
            TestRaces.Record(Feb12);

            OUTSIDER.BusinessFacade.Course.Stat stat = DataCourse.Data_GetStatCombienOf15("T22023");
            // Stats is indexed by how many tipsters held the first three. The February 3 race
            // lands at index 5, the race without an arrival at index 0, and TotCourse counts both.
            Assert.Equal((2, 1d, 1d), (stat.TotCourse, stat.Stats[5], stat.Stats[0]));
        }
    }
}
