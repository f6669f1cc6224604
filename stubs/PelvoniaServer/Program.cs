// Stand-in for the maker's PELVONIA server, which cannot be had. It answers, on a loopback port,
// the GET routes that Pelvonia.BLL.DataWeb.DataService calls:
//   abonnement/{key}    a licence server's: always refuses (an empty record, whose key and e-mail
//                       match nothing);
//   notification/{key}  accepts;
//   course/{id}         the race file <folder>/<id>.json as it is (id = BigService.CreateIDCourse,
//                       property names of Race), or {} when there is none: a race not yet on the
//                       server;
//   arrivee/{id}        Arrivee, Paniers, Groupes and Simulators of that file; Arrivee "" when it
//                       has none.
// Usage: dotnet run --project stubs/PelvoniaServer -- <port> <folder of race files>
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

int p_port = Convert.ToInt32(args[0]);
string p_folder = args[1];

HttpListener p_listener = new HttpListener();
p_listener.Prefixes.Add("http://127.0.0.1:" + p_port + "/");
p_listener.Start();
Console.WriteLine("PELVONIA server stand-in on http://127.0.0.1:" + p_port + "/, races in " + Path.GetFullPath(p_folder));

while (true)
{
    HttpListenerContext p_context = p_listener.GetContext();
    string[] p_route = p_context.Request.Url.AbsolutePath.Trim('/').Split('/');
    string p_answer = p_route.Length != 2 ? null : p_route[0] switch
    {
        "abonnement" => "{}",
        "notification" => "{}",
        "course" => ReadRace(p_route[1]).ToJsonString(),
        "arrivee" => ReadArrival(ReadRace(p_route[1])).ToJsonString(),
        _ => null
    };
    p_context.Response.StatusCode = p_answer == null ? 404 : 200;
    p_context.Response.ContentType = "application/json; charset=utf-8";
    byte[] p_body = Encoding.UTF8.GetBytes(p_answer ?? "");
    p_context.Response.OutputStream.Write(p_body, 0, p_body.Length);
    p_context.Response.Close();
}

JsonObject ReadRace(string p_id)
{
    string p_file = Path.Combine(p_folder, p_id + ".json");
    return File.Exists(p_file) ? JsonNode.Parse(File.ReadAllText(p_file)).AsObject() : new JsonObject();
}

JsonObject ReadArrival(JsonObject p_race)
{
    JsonObject p_arriv = new JsonObject { ["Arrivee"] = p_race["Arrivee"]?.DeepClone() ?? "" };
    foreach (string p_name in new[] { "Paniers", "Groupes", "Simulators" })
        p_arriv[p_name] = p_race[p_name]?.DeepClone();
    return p_arriv;
}
