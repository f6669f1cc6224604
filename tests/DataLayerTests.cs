/*
 * Checks the local database layer on its own: races recorded through TestRaces.Record are read
 * back through DataCourse, CoursesProvider counts them by month and year, and AbonProvider and
 * BigService keep the subscription and the skin. The constructor deletes the database file and
 * sets the fr-FR culture before each test, so no test sees rows another one wrote.
 */
using System;
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;
using EVVOTIX.Model.Subscriber;
using OUTSIDER.BusinessFacade.Combinaison;
using OUTSIDER.BusinessFacade.Course;
using Xunit;

namespace PELVONIA_V3.Tests
{
    public class DataLayerTests
    {
        /// <summary>
        /// 14 February 2023, so Record names the race "Prix du 14".
        /// </summary>
        private static readonly DateTime Day = new DateTime(2023, 2, 14);

        public DataLayerTests()
        {
            TestRaces.FreshDatabase();
        }

        [Fact]
        public void RecordedRaceReadsBackWhole()
        {
            TestRaces.Record(Day, "4 9 1 12 6");

            Race race = DataCourse.Data_GetInfoRace(TestRaces.Id(Day));

            Assert.Equal("Prix du 14", race.NomCourse);
            Assert.Equal(16, race.Partant);
            Assert.Equal("4 9 1 12 6", race.Arrivee);
            Assert.Equal(new[] { "P14", "P18", "P22" }, race.Paniers);
            Assert.Equal(new[] { "G2", "G3", "G4" }, race.Groupes);
            Assert.Equal(new[] { "S55", "S75", "S90" }, race.Simulators);
            Assert.Equal(("Attelé", 50000m, "Vincennes"), (race.Genre, race.Prix, race.Lieu));
            Assert.Equal(Day, Race.DateCourse);
            // Horse 3 sits at index 2 with odds 3 + 0.5 = 3.5; index 20 lies past the 16 runners
            // and keeps 0.
            Assert.Equal(3.5, race.Indices[2]);
            Assert.Equal(0, race.Indices[20]);
            // Horse 3 has 20 - 3 = 17 citation points.
            Assert.Equal(17, race.PointCites[2]);
            Assert.Equal(TestRaces.Pronos15(), race.Pronos15);
        }

        [Fact]
        public void ArrivalRecordedLaterIsRead()
        {
            TestRaces.Record(Day);
            // Recorded with the default empty arrival, the first element reads back as null.
            Assert.Null(DataCourse.Data_GetArrivee(TestRaces.Id(Day))[0]);

            DataCourse.Data_UpdateArrivee(TestRaces.Id(Day), "4 9 1 12 6", "P15", "P19", "P23", "G1", "G2", "G3", "S03", "S20", "S55");

            Assert.Equal(new[] { "4", "9", "1", "12", "6" }, DataCourse.Data_GetArrivee(TestRaces.Id(Day)));
            Assert.Equal(new[] { "P15", "P19", "P23" }, DataCourse.Data_GetInfoRace(TestRaces.Id(Day)).Paniers);
        }

        [Fact]
        public void SameRaceTwiceFailsAsDuplicate()
        {
            TestRaces.Record(Day);

            // Recording the same date again gives the same Id, and the failure's message names it
            // a doublon.
            Exception ex = Assert.ThrowsAny<Exception>(() => TestRaces.Record(Day));
            Assert.Contains("doublon", ex.Message);
        }

        [Fact]
        public void SubscriptionAndSkinAreKept()
        {
            // A fresh database holds an empty key and the MARRON skin.
            Assert.Equal("", AbonProvider.GetInfoAbon().KeyA);
            Assert.Equal("MARRON", BigService.GetFondCuir());

            AbonProvider.Data_RecAbon("moi@exemple.fr", "abc-123", "POSTE1");
            BigService.SetFondCuir("BLACK");

            Abonn abon = AbonProvider.GetInfoAbon();
            // The key comes back upper-cased: abc-123 reads as ABC-123.
            Assert.Equal(("moi@exemple.fr", "ABC-123", "POSTE1"), (abon.Email, abon.KeyA, abon.Vip));
            Assert.Equal("POSTE1", AbonProvider.GetVipAbon());
            Assert.Equal("BLACK", BigService.GetFondCuir());
        }

        [Fact]
        public void MonthQueryCountsOnlyThatMonthInDateOrder()
        {
            // Under en-US, DateTime.ToString() writes 2/12/2023 before 2/3/2023 as text.
            TestRaces.FreshDatabase("en-US");
            TestRaces.Record(new DateTime(2023, 2, 12), panierT: "P20");
            TestRaces.Record(new DateTime(2023, 3, 1), panierT: "P30");
            TestRaces.Record(new DateTime(2023, 2, 3), panierT: "P12");

            // Only the two February races count, in date order: 3 February with P12 gives 120,
            // then 12 February with P20 gives 200, although they were recorded the other way
            // round.
            Assert.Equal(new[] { 120, 200 }, CoursesProvider.GetPanierOfMonth(Jeu.TIERCE, "2", "2023"));
            Assert.Equal(2, CoursesProvider.GetNbrCourseInMonth(2, 2023));
            Assert.Equal(3, CoursesProvider.GetNbrCourseInYear(2023));
        }
    }
}
