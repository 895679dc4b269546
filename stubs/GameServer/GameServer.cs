// Stand-in for the game's web server: players, scores, stats, daily rewards and team totals kept in one
// JSON file (read at start, written after each request), served as JSON on 127.0.0.1.
//
// Each script posts a JSONObject's text (as UTF-8 where it carries the player name) to one of its
// link fields (badwords is a GET).
// The host sets every link field to Url + path:
//
// | script                   | field                      | path                                 |
// | ------------------------ | -------------------------- | ------------------------------------ |
// | RegesterUserScreen       | link_register_user         | register.php                         |
// | RegesterUserScreen       | link_update_score          | update_score.php                     |
// | RegesterUserScreen       | link_badwords              | badwords.php                         |
// | DailyRewards             | link_daily_rewards         | daily_rewards.php                    |
// | LeaderboardData          | link_register_user         | register.php                         |
// | LeaderboardData          | link_update_score          | update_score.php                     |
// | LeaderboardData          | link_get_leaderboard       | get_leaderboard.php                  |
// | LeaderboardData          | link_update_personal_stats | update_personal_stats.php            |
// | LeaderboardData          | get_personal_stats         | get_personal_stats.php               |
// | ChallengeLeaderboardData | link_register_user         | register.php                         |
// | ChallengeLeaderboardData | link_update_score          | challenge_update_score.php           |
// | ChallengeLeaderboardData | link_get_leaderboard       | challenge_get_leaderboard.php        |
// | ChallengeLeaderboardData | link_update_personal_stats | challenge_update_personal_stats.php  |
// | ChallengeLeaderboardData | get_personal_stats         | get_personal_stats.php               |
// | KnockoutLeaderboardData  | link_register_user         | register.php                         |
// | KnockoutLeaderboardData  | link_update_score          | knockout_update_score.php            |
// | KnockoutLeaderboardData  | link_get_leaderboard       | knockout_get_leaderboard.php         |
// | KnockoutLeaderboardData  | link_update_personal_stats | update_personal_stats.php            |
// | KnockoutLeaderboardData  | get_personal_stats         | get_personal_stats.php               |
// | TeamLeaderboard          | url                        | team_score.php                       |
// | IPLTeamLeaderboard       | url                        | ipl_team_score.php                   |
//
// Hash rule: hash = lowercase hex SHA1(ASCII(text + key)), key = the player's key from register.php.
//   update_score, knockout_update_score, update_personal_stats: text = the sent "score" as the
//     scripts print it (float.ToString() of the int); daily_rewards: text = "hash_str" (786 check,
//     123 collect); challenge_update_score: text = "matchResult"; challenge_update_personal_stats:
//     text = the challenge status (win, lose, tie or empty), which that request does not send.
//   register, get_*, badwords and the team totals carry no hash and are not checked.
// A wrong hash or an unknown dId gives {"result":false,"error":...}; a body that is not JSON gives 400.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace CricketServer
{
    public sealed class GameServer : IDisposable
    {
        static readonly string[] CwcTeams = { "IND", "AUS", "PAK", "SA", "WI", "SL", "ENG", "NZ", "BAN", "IRE", "ZIM", "AFG", "SCO", "UAE" };
        static readonly string[] IplTeams = { "MI", "GL", "DD", "RPS", "RCB", "SRH", "KXIP", "KKR" };
        static readonly int[] Levels = { 1, 3, 5, 10 };
        const int MaxRows = 100;

        sealed class Entry { public int Score, Balls; public DateTime Date; public long Seq; }
        sealed class Stats { public int Matches, Runs, Balls, Outs, Highest, Hundreds, Fifties, Thirties, Sixes, Fours, Catch, Bowled; public long Seq; }
        sealed class Player
        {
            public string Uid, DId, Key, Name;
            public Dictionary<int, Entry> Best = new Dictionary<int, Entry>(), Daily = new Dictionary<int, Entry>();
            public Entry Knockout;
            public int Win, Lose, Tie; public long ChallengeSeq;
            public Stats Stats;
            public int Streak; public DateTime? LastTaken;
        }

        /// <summary>What the file keeps.</summary>
        sealed class State { public List<Player> Players = new List<Player>(); public Dictionary<string, long> Cwc, Ipl; public long Seq; }
        static readonly JsonSerializerOptions FileOptions = new JsonSerializerOptions { IncludeFields = true };

        readonly object _gate = new object();
        readonly Dictionary<string, Player> _byUid = new Dictionary<string, Player>(), _byDId = new Dictionary<string, Player>();
        readonly Dictionary<string, long> _cwc = CwcTeams.ToDictionary(t => t, t => 0L), _ipl = IplTeams.ToDictionary(t => t, t => 0L);
        readonly string _file;
        readonly HttpListener _listener;
        readonly Thread _thread;
        readonly string _badwords;
        long _seq;
        volatile int _dayOffset;

        /// <summary>Base URL, e.g. http://127.0.0.1:54321/ ; each script's link is Url + path.</summary>
        public string Url { get; }
        /// <summary>Days added to the machine's clock.</summary>
        public int DayOffset { set => _dayOffset = value; }
        public DateTime Now => DateTime.Now.AddDays(_dayOffset);
        public DateTime Today => Now.Date;

        GameServer(HttpListener listener, int port, string file)
        {
            _listener = listener;
            Url = "http://127.0.0.1:" + port + "/";
            _file = file;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            if (File.Exists(file))
            {
                State state = JsonSerializer.Deserialize<State>(File.ReadAllText(file), FileOptions);
                foreach (Player p in state.Players) _byUid[p.Uid] = _byDId[p.DId] = p;
                foreach (var t in state.Cwc) _cwc[t.Key] = t.Value;
                foreach (var t in state.Ipl) _ipl[t.Key] = t.Value;
                _seq = state.Seq;
            }
            _badwords = LoadBadwords();
            _thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
            _thread.Start();
        }

        /// <summary>Starts listening on a free port of 127.0.0.1, keeping its state in file.</summary>
        public static GameServer Start(string file)
        {
            for (int attempt = 0; ; attempt++)
            {
                int p = FreePort();
                var listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + p + "/");
                try { listener.Start(); return new GameServer(listener, p, file); }
                catch (HttpListenerException) when (attempt < 10) { listener.Close(); }
            }
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int p = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return p;
        }

        public void Dispose()
        {
            try { _listener.Stop(); _listener.Close(); } catch (ObjectDisposedException) { }
            if (Thread.CurrentThread != _thread) _thread.Join(2000);
        }

        // ---- transport ----

        void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; } // stopped
                try { Handle(ctx); }
                catch (Exception) { try { ctx.Response.Abort(); } catch (Exception) { } }
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            int status = 200;
            string reply;
            Dictionary<string, string> f = ParseFields(body);
            if (path == "badwords.php") reply = _badwords;
            else if (f == null) { status = 400; reply = Fail("Bad_Request").ToJsonString(); }
            else lock (_gate)
                {
                    reply = Route(path, f, ref status);
                    if (!path.Contains("get_")) // the boards and stats only read
                        File.WriteAllText(_file, JsonSerializer.Serialize(new State { Players = _byUid.Values.ToList(), Cwc = _cwc, Ipl = _ipl, Seq = _seq }, FileOptions));
                }
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        /// <summary>The posted JSON object as field → text (numbers as written); empty body → no fields; not an object → null.</summary>
        static Dictionary<string, string> ParseFields(string body)
        {
            var fields = new Dictionary<string, string>();
            if (string.IsNullOrWhiteSpace(body)) return fields;
            try
            {
                using var doc = JsonDocument.Parse(body);
                if (doc.RootElement.ValueKind != JsonValueKind.Object) return null;
                foreach (var prop in doc.RootElement.EnumerateObject())
                    fields[prop.Name] = prop.Value.ValueKind == JsonValueKind.String ? prop.Value.GetString() : prop.Value.GetRawText();
                return fields;
            }
            catch (JsonException) { return null; }
        }

        string Route(string path, Dictionary<string, string> f, ref int status)
        {
            switch (path)
            {
                case "register.php": return Register(f).ToJsonString();
                case "update_score.php": return UpdateScore(f).ToJsonString();
                case "get_leaderboard.php": return GetLeaderboard(f).ToJsonString();
                case "challenge_update_score.php": return ChallengeUpdate(f).ToJsonString();
                case "challenge_get_leaderboard.php": return ChallengeBoard(f).ToJsonString();
                case "knockout_update_score.php": return KnockoutUpdate(f).ToJsonString();
                case "knockout_get_leaderboard.php": return KnockoutBoard(f).ToJsonString();
                case "update_personal_stats.php": return UpdateStats(f, false).ToJsonString();
                case "challenge_update_personal_stats.php": return UpdateStats(f, true).ToJsonString();
                case "get_personal_stats.php": return GetStats(f).ToJsonString();
                case "daily_rewards.php": return DailyReward(f).ToJsonString();
                case "team_score.php": return TeamScore(_cwc, CwcTeams, f).ToJsonString();
                case "ipl_team_score.php": return TeamScore(_ipl, IplTeams, f).ToJsonString();
                default: status = 404; return Fail("Not_Found").ToJsonString();
            }
        }

        // ---- helpers ----

        static string Get(Dictionary<string, string> f, string name) => f.TryGetValue(name, out string v) && v != null ? v : "";
        static JsonObject Ok() => new JsonObject { ["result"] = true };
        static JsonObject Fail(string error) => new JsonObject { ["result"] = false, ["error"] = error };
        static int Int(Dictionary<string, string> f, string name) => int.TryParse(Get(f, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;
        static string Text(int v) => v.ToString(CultureInfo.InvariantCulture);

        static string Sha1Hex(string text)
        {
            byte[] hash = SHA1.HashData(Encoding.ASCII.GetBytes(text));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        /// <summary>How a script prints a sent number before hashing it: the text itself and float.ToString().</summary>
        static IEnumerable<string> NumberTexts(string sent)
        {
            yield return sent;
            if (int.TryParse(sent, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n))
            {
                yield return ((float)n).ToString(CultureInfo.CurrentCulture);
                yield return ((float)n).ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>The player named by dId when the request's hash is SHA1(one of the texts + key); else null and the failure.</summary>
        Player Authorize(Dictionary<string, string> f, IEnumerable<string> texts, out JsonObject failure)
        {
            failure = null;
            if (!_byDId.TryGetValue(Get(f, "dId"), out Player p)) { failure = Fail("Invalid_User"); return null; }
            string hash = Get(f, "hash").ToLowerInvariant();
            if (hash.Length == 0 || !texts.Any(t => Sha1Hex(t + p.Key) == hash)) { failure = Fail("Invalid_Hash"); return null; }
            string name = Get(f, "pName");
            if (name.Trim().Length > 0) p.Name = name;
            return p;
        }

        Player Find(Dictionary<string, string> f) => _byDId.TryGetValue(Get(f, "dId"), out Player p) ? p : null;

        // ---- register ----

        JsonObject Register(Dictionary<string, string> f)
        {
            string uid = Get(f, "uid"), name = Get(f, "pName");
            if (uid.Length == 0) return Fail("Invalid_Request");
            if (!_byUid.TryGetValue(uid, out Player p))
            {
                p = new Player
                {
                    Uid = uid,
                    DId = Text(1000 + _byUid.Count + 1),
                    Key = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant(),
                    Name = name.Trim().Length > 0 ? name : "Player",
                };
                _byUid[uid] = p;
                _byDId[p.DId] = p;
            }
            else if (name.Trim().Length > 0) p.Name = name;
            var ok = Ok();
            ok["data"] = new JsonObject { ["key"] = p.Key, ["dId"] = p.DId, ["name"] = p.Name };
            return ok;
        }

        // ---- CWC / IPL boards by level ----

        static bool Better(int score, int balls, Entry old) => old == null || score > old.Score || (score == old.Score && balls < old.Balls);

        Entry DailyEntry(Player p, int level) => p.Daily.TryGetValue(level, out Entry e) && e.Date == Today ? e : null;
        static Entry BestEntry(Player p, int level) => p.Best.TryGetValue(level, out Entry e) ? e : null;

        JsonObject UpdateScore(Dictionary<string, string> f)
        {
            Player p = Authorize(f, NumberTexts(Get(f, "score")), out JsonObject failure);
            if (p == null) return failure;
            int level = Int(f, "level");
            if (!Levels.Contains(level)) return Fail("Invalid_Level");
            if (!int.TryParse(Get(f, "score"), NumberStyles.Integer, CultureInfo.InvariantCulture, out int score) || score < 0) return Fail("Invalid_Score");
            int balls = Math.Max(0, Int(f, "ball"));
            bool daily = Get(f, "daily") == "1";
            Entry old = daily ? DailyEntry(p, level) : BestEntry(p, level);
            if (Better(score, balls, old))
                (daily ? p.Daily : p.Best)[level] = new Entry { Score = score, Balls = balls, Date = Today, Seq = ++_seq };
            return Ok();
        }

        List<(Player p, Entry e)> Ranked(Func<Player, Entry> pick) =>
            _byDId.Values.Select(p => (p, e: pick(p))).Where(x => x.e != null)
                .OrderByDescending(x => x.e.Score).ThenBy(x => x.e.Balls).ThenBy(x => x.e.Seq).ToList();

        static JsonArray ScoreRows(List<(Player p, Entry e)> ranked) =>
            new JsonArray(ranked.Take(MaxRows).Select(x => (JsonNode)new JsonObject
            { ["name"] = x.p.Name, ["highscore"] = Text(x.e.Score), ["balls"] = Text(x.e.Balls) }).ToArray());

        /// <summary>The asking player's row; one who is not on the board gets rank "-" and zeros.</summary>
        static JsonArray ScorePosition(List<(Player p, Entry e)> ranked, Player me)
        {
            int i = me == null ? -1 : ranked.FindIndex(x => x.p == me);
            return new JsonArray(new JsonObject
            {
                ["rank"] = i < 0 ? "-" : Text(i + 1),
                ["name"] = me?.Name ?? "",
                ["highscore"] = i < 0 ? "0" : Text(ranked[i].e.Score),
                ["balls"] = i < 0 ? "0" : Text(ranked[i].e.Balls),
            });
        }

        JsonObject GetLeaderboard(Dictionary<string, string> f)
        {
            int level = Int(f, "level");
            if (!Levels.Contains(level)) return Fail("Invalid_Level");
            Player me = Find(f);
            var all = Ranked(p => BestEntry(p, level));
            var daily = Ranked(p => DailyEntry(p, level));
            var ok = Ok();
            ok["data"] = new JsonObject
            {
                ["leaderboard"] = ScoreRows(all),
                ["leaderboardDaily"] = ScoreRows(daily),
                ["position"] = ScorePosition(all, me),
                ["positionDaily"] = ScorePosition(daily, me),
            };
            return ok;
        }

        // ---- knockout ----

        JsonObject KnockoutUpdate(Dictionary<string, string> f)
        {
            Player p = Authorize(f, NumberTexts(Get(f, "score")), out JsonObject failure);
            if (p == null) return failure;
            if (!int.TryParse(Get(f, "score"), NumberStyles.Integer, CultureInfo.InvariantCulture, out int score) || score < 0) return Fail("Invalid_Score");
            int balls = Math.Max(0, Int(f, "ball"));
            if (Better(score, balls, p.Knockout)) p.Knockout = new Entry { Score = score, Balls = balls, Date = Today, Seq = ++_seq };
            return Ok();
        }

        JsonObject KnockoutBoard(Dictionary<string, string> f)
        {
            var ranked = Ranked(p => p.Knockout);
            var ok = Ok();
            ok["data"] = new JsonObject { ["leaderboard"] = ScoreRows(ranked), ["position"] = ScorePosition(ranked, Find(f)) };
            return ok;
        }

        // ---- challenge ----

        JsonObject ChallengeUpdate(Dictionary<string, string> f)
        {
            string result = Get(f, "matchResult");
            Player p = Authorize(f, new[] { result }, out JsonObject failure);
            if (p == null) return failure;
            switch (result)
            {
                case "win": p.Win++; break;
                case "lose": p.Lose++; break;
                case "tie": p.Tie++; break;
                default: return Fail("Invalid_Result");
            }
            if (p.ChallengeSeq == 0) p.ChallengeSeq = ++_seq;
            return Ok();
        }

        static JsonObject ChallengeRow(Player p) => new JsonObject
        { ["name"] = p.Name, ["win"] = Text(p.Win), ["lose"] = Text(p.Lose), ["tie"] = Text(p.Tie) };

        JsonObject ChallengeBoard(Dictionary<string, string> f)
        {
            var ranked = _byDId.Values.Where(p => p.ChallengeSeq != 0)
                .OrderByDescending(p => p.Win).ThenBy(p => p.Lose).ThenByDescending(p => p.Tie).ThenBy(p => p.ChallengeSeq).ToList();
            Player me = Find(f);
            int i = me == null ? -1 : ranked.IndexOf(me);
            var position = i >= 0 ? ChallengeRow(me)
                : new JsonObject { ["name"] = me?.Name ?? "", ["win"] = "0", ["lose"] = "0", ["tie"] = "0" };
            position["rank"] = i < 0 ? "-" : Text(i + 1);
            var ok = Ok();
            ok["data"] = new JsonObject
            {
                ["leaderboard"] = new JsonArray(ranked.Take(MaxRows).Select(p => (JsonNode)ChallengeRow(p)).ToArray()),
                ["position"] = new JsonArray(position),
            };
            return ok;
        }

        // ---- personal stats ----

        JsonObject UpdateStats(Dictionary<string, string> f, bool challenge)
        {
            IEnumerable<string> texts = challenge ? new[] { "win", "lose", "tie", "" } : NumberTexts(Get(f, "score"));
            Player p = Authorize(f, texts, out JsonObject failure);
            if (p == null) return failure;
            Stats s = p.Stats ??= new Stats { Seq = ++_seq };
            // One request is one finished match: the scripts' totalMatch counts every match of the
            // app session, so it is not summed.
            s.Matches += 1;
            s.Runs += Math.Max(0, Int(f, "score"));
            s.Balls += Math.Max(0, Int(f, "ballsFaced"));
            s.Outs += Math.Max(0, Int(f, "totalOutCounter"));
            s.Highest = Math.Max(s.Highest, Int(f, "highestIndividualRuns"));
            s.Hundreds += Math.Max(0, Int(f, "totalHundreds"));
            s.Fifties += Math.Max(0, Int(f, "totalFifties"));
            s.Thirties += Math.Max(0, Int(f, "totalThirties"));
            s.Sixes += Math.Max(0, Int(f, "totalSixes"));
            s.Fours += Math.Max(0, Int(f, "totalFours"));
            s.Catch += Math.Max(0, Int(f, "catchOut"));
            s.Bowled += Math.Max(0, Int(f, "bowledOut"));
            return Ok();
        }

        JsonObject GetStats(Dictionary<string, string> f)
        {
            Player p = Find(f);
            if (p?.Stats == null) return Fail("New_User_Stats");
            Stats s = p.Stats;
            int rank = _byDId.Values.Where(x => x.Stats != null)
                .OrderByDescending(x => x.Stats.Runs).ThenBy(x => x.Stats.Seq).ToList().IndexOf(p) + 1;
            double strikeRate = s.Balls > 0 ? s.Runs * 100.0 / s.Balls : 0;
            double average = s.Outs > 0 ? (double)s.Runs / s.Outs : s.Runs;
            var row = new JsonObject
            {
                ["totalmatches"] = Text(s.Matches), ["totalruns"] = Text(s.Runs), ["ballsfaced"] = Text(s.Balls),
                ["totaloutcounter"] = Text(s.Outs), ["highestindividualruns"] = Text(s.Highest),
                ["strikerate"] = strikeRate.ToString("0.00", CultureInfo.InvariantCulture),
                ["average"] = average.ToString("0.00", CultureInfo.InvariantCulture),
                ["totalhundreds"] = Text(s.Hundreds), ["totalfifties"] = Text(s.Fifties),
                ["totalthirties"] = Text(s.Thirties), ["totalsixes"] = Text(s.Sixes), ["totalfours"] = Text(s.Fours),
                ["catchout"] = Text(s.Catch), ["bowledout"] = Text(s.Bowled), ["rank"] = Text(rank),
            };
            var ok = Ok();
            ok["data"] = new JsonObject { ["statistics"] = new JsonArray(row) };
            return ok;
        }

        // ---- daily rewards ----

        /// <summary>hash_str 786 asks for today's day; 123 collects it. Day N+1 follows a collection
        /// yesterday; a day without one starts the count again at 1.</summary>
        JsonObject DailyReward(Dictionary<string, string> f)
        {
            string what = Get(f, "hash_str");
            Player p = Authorize(f, NumberTexts(what), out JsonObject failure);
            if (p == null) return failure;
            DateTime today = Today;
            bool taken = p.LastTaken == today;
            int day = taken ? p.Streak : p.LastTaken == today.AddDays(-1) ? p.Streak + 1 : 1;
            int spin = 0;
            if (what == "123")
            {
                if (taken) return Fail("Reward_Already_Taken");
                p.Streak = day;
                p.LastTaken = today;
                taken = true;
                spin = Get(f, "spinComplete") == "1" ? 1 : 0;
            }
            else if (what != "786") return Fail("Invalid_Request");
            var ok = Ok();
            ok["daynumber"] = day;
            ok["rewardtaken"] = taken ? 1 : 0;
            ok["spinComplete_value"] = spin;
            ok["new_date"] = Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return ok;
        }

        // ---- team totals ----

        /// <summary>action send adds score to team; the reply is every team of the board, highest first.</summary>
        static JsonArray TeamScore(Dictionary<string, long> board, string[] order, Dictionary<string, string> f)
        {
            string team = order.FirstOrDefault(t => string.Equals(t, Get(f, "team").Trim(), StringComparison.OrdinalIgnoreCase));
            if (Get(f, "action") == "send" && team != null && Int(f, "score") > 0) board[team] += Int(f, "score");
            return new JsonArray(order.OrderByDescending(t => board[t]).ThenBy(t => Array.IndexOf(order, t))
                .Select(t => (JsonNode)new JsonObject { ["Team"] = t, ["Score"] = (int)Math.Min(board[t], int.MaxValue) }).ToArray());
        }

        // ---- bad words ----

        /// <summary>badwords.json beside the assembly (comments allowed), re-served as plain JSON.</summary>
        static string LoadBadwords()
        {
            foreach (string dir in new[] { Path.GetDirectoryName(typeof(GameServer).Assembly.Location), AppContext.BaseDirectory })
            {
                string file = string.IsNullOrEmpty(dir) ? null : Path.Combine(dir, "badwords.json");
                if (file == null || !File.Exists(file)) continue;
                var node = JsonNode.Parse(File.ReadAllText(file), null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip });
                if (node?["Badwords"] is JsonArray bad && node["Naughtywords"] is JsonArray naughty && bad.Count == naughty.Count)
                    return node.ToJsonString();
                throw new InvalidDataException(file + ": Badwords and Naughtywords must be arrays of equal length");
            }
            return "{\"Badwords\":[],\"Naughtywords\":[]}";
        }
    }
}
