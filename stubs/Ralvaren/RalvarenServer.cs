// Stand-in for the game's own server ("ralvaren"): an in-process store answering routes like the web
// server would, with no network. Its data lives in the folder named by the setting RALVAREN_DATA
// (environment), else <Application.persistentDataPath>/ralvaren:
//   saves/<userId>.json  the cloud saves;
//   coupons.json         the coupons it knows: {"CODE": {"cur_gem": 100, …}, …};
//   coupons_used.json    who used which coupon: {"CODE": ["userId", …]};
//   notice.json          the notice tree, answered as it is.
// It also issues the web shop's payment key (getXsollaPayLoad) for a user, new on each request; nothing is paid.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace Ralvaren
{
    public class RalvarenServer
    {
        public string folder { get; }

        public RalvarenServer()
        {
            folder = Environment.GetEnvironmentVariable("RALVAREN_DATA");
            if (string.IsNullOrEmpty(folder)) folder = Path.Combine(UnityEngine.Application.persistentDataPath, "ralvaren");
            Directory.CreateDirectory(Path.Combine(folder, "saves"));
        }

        /// <summary>
        /// Answers a request: status 200 with the body, 400 bad request, 404 nothing there, 409 coupon already used.
        /// Routes: save {userId, data}, load {userId}, coupon {userId, code} → the coupon's rewards, notice,
        /// getXsollaPayLoad {userId} → {success, developerPayLoad}.
        /// </summary>
        public (int status, string body) Request(string route, string json)
        {
            JsonNode req = string.IsNullOrEmpty(json) ? new JsonObject() : JsonNode.Parse(json);
            string user = (string)req["userId"];
            if (route != "notice" && string.IsNullOrEmpty(user)) return (400, "no user");
            string save = Path.Combine(folder, "saves", Path.GetFileName(user ?? "") + ".json");
            switch (route)
            {
                case "save":
                    if (req["data"] == null) return (400, "no data");
                    File.WriteAllText(save, req["data"].ToJsonString());
                    return (200, "{\"success\":true}");
                case "load":
                    return File.Exists(save) ? (200, File.ReadAllText(save)) : (404, "no save");
                case "coupon":
                    string code = (string)req["code"] ?? "";
                    JsonNode reward = Read("coupons.json")[code];
                    if (reward == null) return (404, "unknown coupon");
                    JsonObject used = Read("coupons_used.json");
                    JsonArray users = used[code] as JsonArray ?? new JsonArray();
                    if (users.Any(u => (string)u == user)) return (409, "coupon used");
                    users.Add(user);
                    used[code] = users;
                    File.WriteAllText(Path.Combine(folder, "coupons_used.json"), used.ToJsonString());
                    return (200, reward.ToJsonString());
                case "getXsollaPayLoad":
                    return (200, new JsonObject { ["success"] = true, ["developerPayLoad"] = user + ":" + Guid.NewGuid().ToString("N") }.ToJsonString());
                case "notice":
                    return File.Exists(Path.Combine(folder, "notice.json")) ? (200, File.ReadAllText(Path.Combine(folder, "notice.json"))) : (404, "no notice");
            }
            return (404, "unknown route " + route);
        }

        JsonObject Read(string file)
        {
            string path = Path.Combine(folder, file);
            return File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsObject() : new JsonObject();
        }
    }
}
