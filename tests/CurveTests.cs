using System;
using System.Linq;
using EVVOTIX.BLL.Statistiques;
using EVVOTIX.Model.Programme;
using OUTSIDER.BusinessFacade.Combinaison;
using Xunit;

namespace PELVONIA_V3.Tests
{
    /// <summary>
    /// The numbers the Courbe windows draw, read as those windows read them.
    /// </summary>
    public class CurveTests
    {
        public CurveTests()
        {
            TestRaces.FreshDatabase();
        }

        [Fact]
        public void BandCurvesGiveOneValuePerRaceAndBreakOnMissingBand()
        {
            // CourbePaniers, CourbeGroupes, CourbeSimulator and the two 2-scale charts.
            TestRaces.Record(new DateTime(2023, 3, 1), panierT: "P14", groupeT: "G2", simulT: "S55");
            TestRaces.Record(new DateTime(2023, 3, 2), panierT: "", groupeT: "", simulT: "");
            TestRaces.Record(new DateTime(2023, 3, 3), panierT: "P20", groupeT: "G5", simulT: "S90");

            Assert.Equal(new[] { 140, 555, 200 }, CoursesProvider.GetPanierOfMonth(Jeu.TIERCE, "3", "2023"));
            Assert.Equal(new[] { 20, 555, 50 }, CoursesProvider.GetGroupesOfMonth(Jeu.TIERCE, "3", "2023"));
            Assert.Equal(new[] { 30, 555, 50 }, CoursesProvider.GetSimulatorOfMonth(Jeu.TIERCE, "3", "2023"));
        }

        [Fact]
        public void PressCurveCountsTheTipstersHorsesInTheArrival()
        {
            // CourbePronoPress and StatPressGlobal: rows 1 to n the month's races in date order,
            // columns 0-7 the picks, 9 the arrival; a month of races on the 7th and the 15th.
            TestRaces.Record(new DateTime(2023, 3, 7), "1 2 3 4 5");
            TestRaces.Record(new DateTime(2023, 3, 15), "4 9 1 12 6");

            string[,] rows = DataCourse.Data_GetMonthPronosOfOnePress(2023, 3, 1);
            string[] picks = Enumerable.Range(0, 8).Select(c => rows[2, c]).ToArray();
            string[] arrivee = rows[2, 9].Split(' ');

            Assert.Equal(2, StatisticProvider.CombienChevauxTrouverForOneProno(Jeu.TIERCE, picks, arrivee, 8));
            Assert.Equal(3, StatisticProvider.CombienChevauxTrouverForOneProno(Jeu.QUINTE, picks, arrivee, 8));
            Assert.Equal(2, StatisticProvider.CombienChevauxTrouverForOneProno(Jeu.QUINTE, picks, arrivee, 4));
        }

        [Fact]
        public void FavTocCurveCountsFavouritesAndAllFiveOutsiders()
        {
            // Favourites are horses 1-4 (lowest odds), outsiders 16, 15, 14, 13, 12.
            DateTime day = new DateTime(2023, 3, 1);
            TestRaces.Record(day, "4 12 1 16 6");
            string[] arrivee = DataCourse.Data_GetArrivee(TestRaces.Id(day));

            Assert.Equal(2, StatisticProvider.CombienFavTocInArrivee(Jeu.QUINTE, DataCourse.GetFavorisOfCourse(TestRaces.Id(day)), arrivee));
            // The fifth outsider, 12, counts as much as the first.
            Assert.Equal(2, StatisticProvider.CombienFavTocInArrivee(Jeu.QUINTE, DataCourse.GetTocardsOfCourse(TestRaces.Id(day)), arrivee));
        }
    }
}
