// Stand-in for the game's online server: answers DBManager's requests over HTTP on 127.0.0.1 and
// serves the game table bundle. Each player's data is kept in a file (GAME_SERVER_DATA), read at start
// and written after each change; the game's settings (version, map, events, notice, gold boxes, and the
// ranked players that seed a new data file) come from server.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class GameServer
{
    public class Player
    {
        public string id;
        public string name;
        public string comment = "";
        public int gold;
        public int character;
        public int score;
        public int playTime;
        public int firstPlay;
        public int ads;
        public int kakao;
        public int faceBook;
        public int homePage;
        public List<int> characters = new List<int> { 0 };
        public DateTime goldBoxDay;
        public int goldBoxOpened;
    }

    public class Config
    {
        public string version = "1";
        public int map;
        public string events = "";
        public bool notice;
        public int goldBoxPerDay = 3;
        public List<Player> players = new List<Player>();
    }

    static readonly object m_lock = new object();
    static HttpListener m_listener;
    static Config m_config;
    static Dictionary<string, Player> m_players;
    static string m_tablePath;
    static string m_dataPath;
    static JsonSerializerOptions m_options;
    static DateTime m_noticeDay;
    static string m_noticeToday = "1";

    /// <summary>
    /// Port: the first argument, else GAME_SERVER_PORT, else 8470. Runs until the process is killed.
    /// </summary>
    public static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
        Start(string.IsNullOrEmpty(port) ? 8470 : int.Parse(port));
        Console.WriteLine("game server on " + m_listener.Prefixes.First());
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>
    /// Settings: GAME_SERVER_SETTINGS names the file, else server.json beside the program. Players:
    /// GAME_SERVER_DATA names the file, else game-server-data.json in the temp folder.
    /// </summary>
    public static void Start(int port)
    {
        string dir = AppContext.BaseDirectory;
        string settings = Environment.GetEnvironmentVariable("GAME_SERVER_SETTINGS");
        m_options = new JsonSerializerOptions { IncludeFields = true, ReadCommentHandling = JsonCommentHandling.Skip };
        m_config = JsonSerializer.Deserialize<Config>(File.ReadAllText(string.IsNullOrEmpty(settings) ? Path.Combine(dir, "server.json") : settings), m_options);
        m_tablePath = Path.Combine(dir, "game_table.pelmeria");
        m_dataPath = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
        if (string.IsNullOrEmpty(m_dataPath))
        {
            m_dataPath = Path.Combine(Path.GetTempPath(), "game-server-data.json");
        }
        m_players = new Dictionary<string, Player>();
        foreach (Player p in File.Exists(m_dataPath) ? JsonSerializer.Deserialize<List<Player>>(File.ReadAllText(m_dataPath), m_options) : m_config.players)
        {
            m_players[p.id] = p;
        }
        m_noticeDay = DateTime.MinValue;
        m_noticeToday = "1";

        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        m_listener = listener;
        new Thread(() => Listen(listener)) { IsBackground = true }.Start();
    }

    public static void Stop()
    {
        if (m_listener != null)
        {
            m_listener.Close();
            m_listener = null;
        }
    }

    static void Listen(HttpListener listener)
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try
            {
                ctx = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                Answer(ctx);
            }
            catch (Exception e)
            {
                Console.WriteLine("game server: " + e.Message);
            }
        }
    }

    static void Answer(HttpListenerContext ctx)
    {
        string raw = ctx.Request.RawUrl;
        int q = raw.IndexOf('?');
        string path = q < 0 ? raw : raw.Substring(0, q);
        int status = 200;
        byte[] body;

        if (path.StartsWith("/gamedata/trainningcenter/") && path.EndsWith("/game_table.pelmeria"))
        {
            body = File.ReadAllBytes(m_tablePath);
        }
        else if (path.StartsWith("/db/"))
        {
            Dictionary<string, string> args = Query(q < 0 ? "" : raw.Substring(q + 1));
            string reply;
            try
            {
                lock (m_lock)
                {
                    reply = Request(path.Substring(4), args);
                    if (path.StartsWith("/db/Insert") || path.StartsWith("/db/Update") || path.StartsWith("/db/update"))
                    {
                        File.WriteAllText(m_dataPath, JsonSerializer.Serialize(m_players.Values, m_options));
                    }
                }
            }
            catch (KeyNotFoundException e)
            {
                status = 404;
                reply = e.Message;
            }
            catch (InvalidOperationException e)
            {
                status = 409;
                reply = e.Message;
            }
            catch (FormatException e)
            {
                status = 400;
                reply = e.Message;
            }
            body = Encoding.UTF8.GetBytes(reply);
        }
        else
        {
            status = 404;
            body = Encoding.UTF8.GetBytes("not found");
        }

        Console.WriteLine("game server: " + status + " " + raw);
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "text/plain; charset=utf-8";
        ctx.Response.ContentLength64 = body.Length;
        ctx.Response.OutputStream.Write(body, 0, body.Length);
        ctx.Response.Close();
    }

    static Dictionary<string, string> Query(string query)
    {
        Dictionary<string, string> args = new Dictionary<string, string>();
        foreach (string pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            string key = eq < 0 ? pair : pair.Substring(0, eq);
            args[Uri.UnescapeDataString(key)] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
        }
        return args;
    }

    static string Arg(Dictionary<string, string> args, string key)
    {
        string value;
        if (!args.TryGetValue(key, out value))
        {
            throw new FormatException("missing " + key);
        }
        return value;
    }

    static int Int(Dictionary<string, string> args, string key)
    {
        return int.Parse(Arg(args, key));
    }

    static Player Get(Dictionary<string, string> args)
    {
        string id = Arg(args, "id");
        Player p;
        if (!m_players.TryGetValue(id, out p))
        {
            throw new KeyNotFoundException("no player " + id);
        }
        return p;
    }

    /// <summary>
    /// One request per DBManager method; the reply is the text its caller parses.
    /// </summary>
    static string Request(string name, Dictionary<string, string> args)
    {
        Player p;
        switch (name)
        {
            case "CheckGameVersion":
                return m_config.version;
            case "CheckMap":
                return m_config.map.ToString();
            case "CheckEvent":
                return m_config.events;
            case "UpdateNoticeToday":
                // The notice shows once a day: the first check of a new day turns it on.
                m_noticeToday = m_config.notice && m_noticeDay != DateTime.Today ? "0" : "1";
                m_noticeDay = DateTime.Today;
                return "1";
            case "SelectNoticeToday":
                return m_noticeToday;
            case "SelectTopRank":
                return string.Join(",", m_players.Values.Where(r => r.score > 0).OrderByDescending(r => r.score).Take(10)
                    .Select(r => r.score + "," + r.name.Replace(',', ' ')));
            case "InsertPlayer":
                string id = Arg(args, "id");
                if (m_players.ContainsKey(id))
                {
                    return "0";
                }
                m_players[id] = new Player { id = id, name = Arg(args, "name") };
                return "1";
        }

        p = Get(args);
        switch (name)
        {
            case "SelectFirstPlay":
                return p.firstPlay.ToString();
            case "UpdateFirstPlay":
                p.firstPlay = Int(args, "value");
                return "1";
            case "UpdateSocialNameChange":
                p.name = Arg(args, "name");
                return "1";
            case "SelectPlayer":
                return p.id + "," + p.gold + "," + p.character + "," + p.score;
            case "GetCharacter":
                return string.Join(",", p.characters.OrderBy(c => c));
            case "CheckAds":
                return p.ads.ToString();
            case "UpdateAds":
                p.ads = Int(args, "value");
                return "1";
            case "CheckPlayTime":
                return p.playTime.ToString();
            case "UpdatePlayTime":
                p.playTime += Int(args, "time");
                return p.playTime.ToString();
            case "UpdateScore":
                p.score = Math.Max(p.score, Int(args, "score"));
                return p.score.ToString();
            case "CheckOverallRanking":
                return (1 + m_players.Values.Count(r => r.score > p.score)).ToString();
            case "SelectKakaoLink":
                return p.kakao.ToString();
            case "UpdateKakaoLink":
                p.kakao = Int(args, "state");
                return "1";
            case "SelectFaceBook":
                return p.faceBook.ToString();
            case "UpdateFaceBook":
                p.faceBook = Int(args, "state");
                return "1";
            case "SelectHomePage":
                return p.homePage.ToString();
            case "UpdateHomePage":
                p.homePage = Int(args, "state");
                return "1";
            case "SelectTalk":
                return p.comment;
            case "UpdateTalk":
                p.comment = Arg(args, "talk");
                return "1";
            case "updateMoney":
                p.gold += Int(args, "gold");
                return p.gold.ToString();
            case "UpdateBuyCharacter":
            {
                // "0" bought, "1" already owned, "2" not enough gold.
                int chr = Int(args, "character");
                int gold = Int(args, "gold");
                if (p.characters.Contains(chr))
                {
                    return "1";
                }
                if (p.gold + gold < 0)
                {
                    return "2";
                }
                p.characters.Add(chr);
                p.gold += gold;
                return "0";
            }
            case "updateCharacterChange":
            {
                int chr = Int(args, "character");
                if (!p.characters.Contains(chr))
                {
                    throw new InvalidOperationException("character " + chr + " not owned");
                }
                p.character = chr;
                return "1";
            }
            case "CheckEventGoldBox":
                GoldBoxDay(p);
                return (m_config.goldBoxPerDay - p.goldBoxOpened).ToString();
            case "UpdateEventGoldBox":
            {
                // "-1" when today's boxes are all open, else the boxes left.
                int count = Int(args, "count");
                GoldBoxDay(p);
                if (p.goldBoxOpened + count > m_config.goldBoxPerDay)
                {
                    return "-1";
                }
                p.goldBoxOpened += count;
                return (m_config.goldBoxPerDay - p.goldBoxOpened).ToString();
            }
            case "InsertLog":
                Console.WriteLine("game server: payment log " + p.id + " " + Arg(args, "name") + " " + Arg(args, "sku") + " " + Int(args, "gold") + " " + Arg(args, "order"));
                return "1";
        }
        throw new KeyNotFoundException("no request " + name);
    }

    static void GoldBoxDay(Player p)
    {
        if (p.goldBoxDay != DateTime.Today)
        {
            p.goldBoxDay = DateTime.Today;
            p.goldBoxOpened = 0;
        }
    }
}
