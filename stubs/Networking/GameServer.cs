// Stand-in for the game's server (the PHP endpoints BackendMaster calls): answers in-process, keeps its records in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using LitJson;

namespace UnityEngine.Networking
{
    /// <summary>
    /// The game's server, run in-process. Requests are routed by the endpoint file name at the end of
    /// the URL path, whatever the host. Records live in the file named by env GAME_SERVER_FILE, else in
    /// "server-records.json" in the parent folder of Engine.DataPath, so players with data folders side
    /// by side meet on one server. Each request reads the file, and a change writes it back at once.
    /// </summary>
    public static class GameServer
    {
        public class Answer
        {
            public int Code;      // HTTP status; 0 = no answer (network error)
            public string Text;
            public Answer(int code, string text) { Code = code; Text = text; }
        }

        /// <summary>One player's row, as the server's table would hold it.</summary>
        public class Record
        {
            public string uid;
            public string name;
            public int userRank;
            public int userRankPoint;
            public int crystal;
            public int battle;
            public int win;
            public int lose;
            public int version;
            public string monsterData;
        }

        public const int RankingLimit = 100;

        /// <summary>While true every request fails as a network error (the server can't be reached).</summary>
        public static bool Offline;

        /// <summary>The records file in use (set RecordsFileOverride to pin it, e.g. in a test).</summary>
        public static string RecordsFileOverride;
        public static string RecordsFile
        {
            get
            {
                if (!string.IsNullOrEmpty(RecordsFileOverride)) return RecordsFileOverride;
                string env = Environment.GetEnvironmentVariable("GAME_SERVER_FILE");
                if (!string.IsNullOrEmpty(env)) return env;
                string data = Path.GetFullPath(Engine.DataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                string parent = Path.GetDirectoryName(data) ?? data;
                return Path.Combine(parent, "server-records.json");
            }
        }

        /// <summary>Answers one request; form holds the posted fields (null for GET). Code 0 = network error.</summary>
        public static Answer Handle(string url, Dictionary<string, string> form)
        {
            Uri uri;
            if (Offline || !Uri.TryCreate(url, UriKind.Absolute, out uri)) return new Answer(0, null);
            string endpoint = uri.AbsolutePath.Substring(uri.AbsolutePath.LastIndexOf('/') + 1);
            Dictionary<string, string> query = ParseQuery(uri.Query);
            switch (endpoint)
            {
                case "newmydata_post.php": return form == null ? BadRequest() : Save(form);
                case "mydata_post.php": return form == null ? BadRequest() : Save(form);
                case "mydata_get.php": return GetMyData(query);
                case "taisendata_get.php": return GetTaisenData(query);
                case "rankingdata_get.php": return GetRanking();
                case "myRanking_get2.php": return GetPlace(query);
                default: return new Answer(0, null);
            }
        }

        // newmydata_post.php / mydata_post.php: insert the player, or update the row with that uid.
        static Answer Save(Dictionary<string, string> f)
        {
            string uid = Field(f, "uid");
            if (string.IsNullOrEmpty(uid)) return BadRequest();
            Record r = new Record { uid = uid, name = Field(f, "name") ?? "", monsterData = Field(f, "monsterData") ?? "" };
            if (!Int(f, "userRank", out r.userRank) || !Int(f, "userRankPoint", out r.userRankPoint)
                || !Int(f, "crystal", out r.crystal) || !Int(f, "battle", out r.battle) || !Int(f, "win", out r.win)
                || !Int(f, "lose", out r.lose) || !Int(f, "version", out r.version))
                return BadRequest();
            Change(records =>
            {
                int i = records.FindIndex(x => x.uid == uid);
                if (i >= 0) records[i] = r; else records.Add(r);
            });
            return new Answer(200, "ok");
        }

        // mydata_get.php?uid=&version= : the row as a JSON object, or "null".
        static Answer GetMyData(Dictionary<string, string> q)
        {
            string uid = Field(q, "uid");
            Record r = Load().FirstOrDefault(x => x.uid == uid && !string.IsNullOrEmpty(uid));
            return new Answer(200, r == null ? "null" : ToJson(r));
        }

        // taisendata_get.php?min=&max=&myid=&version= : rows with min <= userRankPoint <= max, of the
        // same version, except myid; highest rank points first (ties by uid). "null" when none.
        static Answer GetTaisenData(Dictionary<string, string> q)
        {
            int min, max, version;
            if (!Int(q, "min", out min) || !Int(q, "max", out max)) return BadRequest();
            bool anyVersion = !Int(q, "version", out version);
            string myid = Field(q, "myid") ?? "";
            List<Record> found = Load()
                .Where(x => x.userRankPoint >= min && x.userRankPoint <= max && x.uid != myid && (anyVersion || x.version == version))
                .OrderByDescending(x => x.userRankPoint).ThenBy(x => x.uid, StringComparer.Ordinal).ToList();
            return new Answer(200, found.Count == 0 ? "null" : ToJson(found));
        }

        // rankingdata_get.php : the top RankingLimit rows by rank points (ties by uid), "[]" when none.
        static Answer GetRanking()
        {
            List<Record> top = Load().OrderByDescending(x => x.userRankPoint).ThenBy(x => x.uid, StringComparer.Ordinal)
                .Take(RankingLimit).ToList();
            return new Answer(200, ToJson(top));
        }

        // myRanking_get2.php?are=<rank points> : how many rows have more rank points (the game adds 1).
        static Answer GetPlace(Dictionary<string, string> q)
        {
            int are;
            if (!Int(q, "are", out are)) return BadRequest();
            return new Answer(200, Load().Count(x => x.userRankPoint > are).ToString());
        }

        static Answer BadRequest() { return new Answer(400, "error"); }

        static string Field(Dictionary<string, string> d, string key)
        {
            string v;
            return d != null && d.TryGetValue(key, out v) ? v : null;
        }

        static bool Int(Dictionary<string, string> d, string key, out int value)
        {
            return int.TryParse(Field(d, key), out value);
        }

        static Dictionary<string, string> ParseQuery(string query)
        {
            var d = new Dictionary<string, string>();
            foreach (string part in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = part.IndexOf('=');
                string k = eq < 0 ? part : part.Substring(0, eq);
                string v = eq < 0 ? "" : part.Substring(eq + 1);
                d[Uri.UnescapeDataString(k.Replace('+', ' '))] = Uri.UnescapeDataString(v.Replace('+', ' '));
            }
            return d;
        }

        // A row as the game reads it: every column as text, like a PHP json_encode of a fetched row.
        static Dictionary<string, string> Row(Record r)
        {
            return new Dictionary<string, string>
            {
                { "uid", r.uid }, { "name", r.name }, { "userRank", r.userRank.ToString() },
                { "userRankPoint", r.userRankPoint.ToString() }, { "crystal", r.crystal.ToString() },
                { "battle", r.battle.ToString() }, { "win", r.win.ToString() }, { "lose", r.lose.ToString() },
                { "version", r.version.ToString() }, { "monsterData", r.monsterData },
            };
        }

        static string ToJson(Record r) { return JsonMapper.ToJson(Row(r)); }
        static string ToJson(List<Record> rs) { return JsonMapper.ToJson(rs.Select(Row).ToList()); }

        static List<Record> Load()
        {
            using (FileStream fs = Open())
                return Read(fs);
        }

        static void Change(Action<List<Record>> change)
        {
            using (FileStream fs = Open())
            {
                List<Record> records = Read(fs);
                change(records);
                fs.SetLength(0);
                using (var w = new StreamWriter(fs))
                {
                    var jw = new JsonWriter(w) { PrettyPrint = true };
                    JsonMapper.ToJson(records, jw);
                }
            }
        }

        static List<Record> Read(FileStream fs)
        {
            string text = new StreamReader(fs).ReadToEnd();
            fs.Position = 0;
            if (string.IsNullOrWhiteSpace(text)) return new List<Record>();
            return JsonMapper.ToObject<List<Record>>(text);
        }

        // The file is held exclusively while read and written, so players in other processes queue up.
        static FileStream Open()
        {
            string path = RecordsFile;
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            for (int attempt = 0; ; attempt++)
            {
                try { return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None); }
                catch (IOException) when (attempt < 100) { Thread.Sleep(20); }
            }
        }
    }
}
