using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.BLL.Course;
using EVVOTIX.Model.Subscriber;
using OUTSIDER.BusinessFacade.Course;
using Pelvonia.BLL.DataWeb;
using Xunit;

namespace PELVONIA_V3.Tests
{
    /// <summary>
    /// The server stand-in (stubs/PelvoniaServer), started on a free loopback port with an empty
    /// folder of race files.
    /// </summary>
    public sealed class PelvoniaServer : IDisposable
    {
        /// <summary>
        /// A fresh folder under the temp directory for each fixture, named with a dashless Guid.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "pelvonia-races-" + Guid.NewGuid().ToString("N"));
        public readonly string Url;
        private readonly Process m_process;

        public PelvoniaServer()
        {
            Directory.CreateDirectory(Folder);
            // Port 0 lets the system choose a free loopback port; the probe is stopped so the
            // server can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            m_process = Process.Start(new ProcessStartInfo("dotnet", "PelvoniaServer.dll " + port + " \"" + Folder + "\"")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardOutput = true
            });
            // Its one line is written once it listens.
            if (m_process.StandardOutput.ReadLine() == null)
                throw new InvalidOperationException("The server stand-in did not start.");
        }

        /// <summary>
        /// The race file of that day, as TestRaces.Record records it; with no arrival, the file has
        /// no Arrivee.
        /// </summary>
        public void Publish(DateTime date, string arrivee = null, string panierT = "P14")
        {
            // The same runners as TestRaces.Record: horse n gets odds n + 0.5 and 20 - n points,
            // so the downloaded race matches a locally recorded one.
            double[] indices = new double[25];
            int[] points = new int[25];
            for (int n = 1; n <= 16; n++)
            {
                indices[n - 1] = n + 0.5;
                points[n - 1] = 20 - n;
            }
            // Property names follow Race, because the server returns the file as it is and
            // DataService reads it into a Race.
            var race = new
            {
                NomCourse = "Prix du " + date.Day, Partant = 16, Arrivee = arrivee, Lieu = "Vincennes", Prix = 50000, Genre = "Attelé",
                Paniers = new[] { panierT, "P18", "P22" }, Groupes = new[] { "G2", "G3", "G4" }, Simulators = new[] { "S55", "S75", "S90" },
                Indices = indices, PointCites = points, Pronos15 = TestRaces.Pronos15()
            };
            // Null values are left out, so a race published without an arrival has no Arrivee, and
            // the arrivee route then answers "".
            File.WriteAllText(Path.Combine(Folder, TestRaces.Id(date) + ".json"),
                              JsonSerializer.Serialize(race, new JsonSerializerOptions { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull }));
        }

        public void Dispose()
        {
            // Stops the server and waits for it to exit, then deletes the folder and every race
            // file in it.
            m_process.Kill();
            m_process.WaitForExit();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// xUnit builds one PelvoniaServer for all tests in this class and disposes it after the last
    /// one.
    /// </summary>
    public class ServerTests : IClassFixture<PelvoniaServer>
    {
        private static readonly DateTime Day = new DateTime(2023, 2, 14);
        private readonly PelvoniaServer m_server;

        public ServerTests(PelvoniaServer server)
        {
            TestRaces.FreshDatabase();
            m_server = server;
            // Deletes the race files earlier tests published, so each test sees only the ones it
            // publishes itself.
            foreach (string file in Directory.GetFiles(server.Folder))
                File.Delete(file);
            // Set again for every test, because SubscriptionIsRefused sets it to null.
            DataService.Serveur = server.Url;
        }

        // As WinLoad.RecRaceLocal and RecArriveLocal record what the server answered.
        private static void RecRaceLocal(DateTime date, Race c)
        {
            // Passes each field of the downloaded race in Data_RecCourse's order; Prix is
            // converted to an int.
            DataCourse.Data_RecCourse(TestRaces.Id(date), date, c.NomCourse, c.Partant, c.Arrivee,
                                      c.Paniers[0], c.Paniers[1], c.Paniers[2], c.Groupes[0], c.Groupes[1], c.Groupes[2],
                                      c.Simulators[0], c.Simulators[1], c.Simulators[2],
                                      c.Lieu, Convert.ToInt32(c.Prix), c.Genre, c.Indices, c.PointCites, c.Pronos15);
        }

        private static void RecArriveLocal(DateTime date, Arriv a)
        {
            DataCourse.Data_UpdateArrivee(TestRaces.Id(date), a.Arrivee, a.Paniers[0], a.Paniers[1], a.Paniers[2],
                                          a.Groupes[0], a.Groupes[1], a.Groupes[2], a.Simulators[0], a.Simulators[1], a.Simulators[2]);
        }

        [Fact]
        public async Task DownloadedRaceIsRecordedOnce()
        {
            m_server.Publish(Day);
            // The file has no Arrivee, so the recorded arrival reads back as "" below.
            Race course = await DataService.GetCourseAsync(TestRaces.Id(Day));

            RecRaceLocal(Day, course);

            Race race = DataCourse.Data_GetInfoRace(TestRaces.Id(Day));
            Assert.Equal(("Prix du 14", 16, "", "Vincennes", 50000m, "Attelé"), (race.NomCourse, (int)race.Partant, race.Arrivee, race.Lieu, race.Prix, race.Genre));
            Assert.Equal(new[] { "G2", "G3", "G4" }, race.Groupes);
            Assert.Equal((3.5, 17), (race.Indices[2], (int)race.PointCites[2]));
            Assert.Equal(TestRaces.Pronos15(), race.Pronos15);

            // Recording the same downloaded race a second time is refused as a doublon.
            Exception ex = Assert.ThrowsAny<Exception>(() => RecRaceLocal(Day, course));
            Assert.Contains("doublon", ex.Message);
        }

        [Fact]
        public async Task DownloadedArrivalIsStored()
        {
            TestRaces.Record(Day);
            // The race already exists locally; the published file gives the arrival and replaces
            // P14 with P15 as the first panier.
            m_server.Publish(Day, "4 9 1 12 6", "P15");

            RecArriveLocal(Day, await DataService.GetArrivAsync(TestRaces.Id(Day)));

            Assert.Equal(new[] { "4", "9", "1", "12", "6" }, DataCourse.Data_GetArrivee(TestRaces.Id(Day)));
            // The arrivee route also returns the file's Paniers, so the stored ones become P15,
            // P18, P22.
            Assert.Equal(new[] { "P15", "P18", "P22" }, DataCourse.Data_GetInfoRace(TestRaces.Id(Day)).Paniers);
        }

        [Fact]
        public async Task WhatTheServerHasNotComesBackEmpty()
        {
            m_server.Publish(Day);
            DateTime next = Day.AddDays(1);

            // The missing race comes back without a name; the race read before keeps its own.
            Race course = await DataService.GetCourseAsync(TestRaces.Id(Day));
            // The next day has no file, so the server answers {} and the name stays null.
            Assert.Null((await DataService.GetCourseAsync(TestRaces.Id(next))).NomCourse);
            Assert.Equal("Prix du 14", course.NomCourse);
            // The arrival is "" both for a file without Arrivee and for a day with no file.
            Assert.Equal("", (await DataService.GetArrivAsync(TestRaces.Id(Day))).Arrivee);
            Assert.Equal("", (await DataService.GetArrivAsync(TestRaces.Id(next))).Arrivee);
        }

        [Fact]
        public async Task SubscriptionIsRefused()
        {
            // With no key recorded the server is not asked: with no address, asking it would throw.
            DataService.Serveur = null;
            Assert.Equal(BigService.AB2, await BigService.VerifAbonnement());

            DataService.Serveur = m_server.Url;
            AbonProvider.Data_RecAbon("moi@exemple.fr", "abc-123", Environment.MachineName);
            // With a key recorded, the server is asked; its empty record matches neither the key
            // nor the e-mail, so the check gives AB1.
            Assert.Equal(BigService.AB1, await BigService.VerifAbonnement());
        }
    }
}
