using System;
using System.Configuration;
using System.Net.Http;
using System.Threading.Tasks;
using EVVOTIX.BLL.Course;
using EVVOTIX.Model.Subscriber;
using Newtonsoft.Json;
using OUTSIDER.BusinessFacade.Course;

namespace Pelvonia.BLL.DataWeb
{
    /// <summary>
    /// Client of the PELVONIA web server: subscription, notification, a race and its arrival, as
    /// JSON. The server's address is the setting "ServeurPelvonia" of App.config. An HTTP failure
    /// throws an exception whose message holds the status code ("404", "500").
    /// </summary>
    public static class DataService
    {
        public static string Serveur { get; set; } = ConfigurationManager.AppSettings["ServeurPelvonia"];

        private static readonly HttpClient m_client = new HttpClient();

        private static async Task<string> GetAsync(string p_route)
        {
            HttpResponseMessage p_response = await m_client.GetAsync(Serveur.TrimEnd('/') + "/" + p_route);
            p_response.EnsureSuccessStatusCode();
            return await p_response.Content.ReadAsStringAsync();
        }

        public static async Task<Abonn> GetSubcribtionAsync(string p_key)
        {
            return JsonConvert.DeserializeObject<Abonn>(await GetAsync("abonnement/" + Uri.EscapeDataString(p_key)));
        }

        public static async Task GetNotifChroAsync(string p_key)
        {
            await GetAsync("notification/" + Uri.EscapeDataString(p_key));
        }

        /// <summary>
        /// A race the server does not have yet comes back with NomCourse null.
        /// </summary>
        public static async Task<Race> GetCourseAsync(int p_idCourse)
        {
            string p_json = await GetAsync("course/" + p_idCourse);
            Race p_race = new Race();
            JsonConvert.PopulateObject(p_json, p_race);
            return p_race;
        }

        /// <summary>
        /// An arrival not yet published comes back with Arrivee "".
        /// </summary>
        public static async Task<Arriv> GetArrivAsync(int p_idCourse)
        {
            string p_json = await GetAsync("arrivee/" + p_idCourse);
            Arriv p_arriv = new Arriv { Arrivee = "" };
            JsonConvert.PopulateObject(p_json, p_arriv);
            return p_arriv;
        }
    }
}
