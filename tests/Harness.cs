using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.Host;
using Xunit;
using Xunit.Abstractions;

// The engine and the game keep static state, so tests run one at a time, and the game played in
// this process (collection "game") comes last: the other tests reset the engine freely before it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("GameLast", "Tests")]

public class GameLast : ITestCollectionOrderer
{
    public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
    {
        return collections.OrderBy(c => c.DisplayName == "game" ? 1 : 0).ToList();
    }
}

// Runs the game as the README's start does: the server stand-in (here in this process, on a free
// port, kept for the whole test run) and the host in its own process, reading a script.
public static class Play
{
    static readonly Lazy<int> s_port = new Lazy<int>(StartServer);
    static int s_run;

    public static int Port
    {
        get { return s_port.Value; }
    }

    public static int FreePort()
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        return port;
    }

    static int StartServer()
    {
        int port = FreePort();
        Environment.SetEnvironmentVariable("GAME_SERVER_DATA", NewDataFile());
        GameServer.Start(port);
        return port;
    }

    // A fresh file for the server stand-in's players.
    static string NewDataFile()
    {
        return Path.Combine(Path.GetTempPath(), "game-test-server-" + Guid.NewGuid().ToString("N") + ".json");
    }

    // The project's root: where this file's folder is.
    public static string Root
    {
        get { return Path.GetDirectoryName(Folder()); }
    }

    static string Folder([CallerFilePath] string file = "")
    {
        return Path.GetDirectoryName(file);
    }

    // A request to the server stand-in as DBManager sends it: what the server keeps, or a player set up
    // as earlier play would have left it.
    public static string Db(string query)
    {
        using (HttpClient http = new HttpClient())
        {
            return http.GetStringAsync("http://127.0.0.1:" + Port + "/db/" + query).Result;
        }
    }

    public static int Count(string output, string text)
    {
        return output.Split(text).Length - 1;
    }

    public static string Script(params string[] lines)
    {
        return string.Join("\n", lines) + "\n";
    }

    // Taps with a pause, `each` after every tap and `every` after each tenth.
    public static string Taps(int count, float gap, string each, string every)
    {
        return string.Join("\n", Enumerable.Range(1, count).Select(i => "tap\nwait " + gap.ToString(CultureInfo.InvariantCulture)
            + (each == null ? "" : "\n" + each) + (i % 10 == 0 ? "\n" + every : "")));
    }

    // The [show] lines printed by each "> show" command, in order.
    public static List<string> Shows(string output)
    {
        List<string> shows = new List<string>();
        foreach (string line in output.Split('\n').Select(l => l.TrimEnd('\r')))
        {
            if (line.StartsWith("> show"))
                shows.Add("");
            else if (line.StartsWith("[show] ") && shows.Count > 0)
                shows[shows.Count - 1] += line.Substring(7) + "\n";
        }
        return shows;
    }

    // A new player each run unless GAME_USER_ID is given; env entries are "NAME=value".
    public static string Run(string script, params string[] env)
    {
        int run = Interlocked.Increment(ref s_run);
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"");
        info.WorkingDirectory = Root;
        info.RedirectStandardInput = true;
        info.RedirectStandardOutput = true;
        info.UseShellExecute = false;
        info.Environment["GAME_SERVER_PORT"] = Port.ToString();
        info.Environment["GAME_USER_ID"] = "test" + Environment.ProcessId + "_" + run;
        info.Environment["GAME_PREFS"] = Path.Combine(Path.GetTempPath(), "game-test-prefs-" + Environment.ProcessId + "-" + run + ".txt");
        foreach (string e in env)
        {
            int eq = e.IndexOf('=');
            info.Environment[e.Substring(0, eq)] = e.Substring(eq + 1);
        }
        using (Process host = Process.Start(info))
        {
            host.StandardInput.Write(script);
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }

    // The game against a server of its own whose settings are server.json with `edit` applied: the
    // shared server's settings are read once, so this one runs as start.sh runs it, in its own process.
    public static string RunWithServer(Func<string, string> edit, string script)
    {
        string settings = Path.GetTempFileName();
        File.WriteAllText(settings, edit(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "server.json"))));
        int port = FreePort();
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + "\" " + port);
        info.Environment["GAME_SERVER_SETTINGS"] = settings;
        string data = NewDataFile();
        info.Environment["GAME_SERVER_DATA"] = data;
        info.RedirectStandardOutput = true;
        info.UseShellExecute = false;
        using (Process server = Process.Start(info))
        {
            try
            {
                server.BeginOutputReadLine();
                for (int i = 0; !Listening(port); i++)
                {
                    Assert.True(i < 100, "the server did not start");
                    Thread.Sleep(100);
                }
                return Run(script, "GAME_SERVER_PORT=" + port);
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
                File.Delete(settings);
                File.Delete(data);
            }
        }
    }

    static bool Listening(int port)
    {
        try
        {
            using (TcpClient client = new TcpClient("127.0.0.1", port))
            {
                return true;
            }
        }
        catch (SocketException)
        {
            return false;
        }
    }
}

// The game played in this process, for tests that look inside it or make a test-only call (the
// billing host's payment). Its tables load once a process, so it starts once: signed in, a new
// player, at the menu; each test goes on from where the game is.
[CollectionDefinition("game")]
public class GameCollection
{
}

public static class InGame
{
    static readonly StringBuilder s_log = new StringBuilder();
    static bool s_started;

    // Runs host input lines and returns what the game logged meanwhile.
    public static string Do(params string[] lines)
    {
        if (!s_started)
        {
            s_started = true;
            Engine.Reset();
            Settings.ServerPort = Play.Port;
            Settings.ProjectRoot = Play.Root;
            Settings.UserId = "ingame" + Environment.ProcessId;
            Settings.PrefsPath = Path.Combine(Path.GetTempPath(), "game-test-prefs-" + Environment.ProcessId + ".txt");
            Engine.Log = line => s_log.AppendLine(line);
            Program.Register();
            Application.LoadLevel("00_Logo");
            Do("wait 3", "send LogInManager StartLogin", "wait 8");
        }
        s_log.Clear();
        foreach (string line in lines)
        {
            Program.Command(line);
        }
        return s_log.ToString();
    }

    // At the menu from wherever the game is, its pop-ups closed.
    public static void ToMenu()
    {
        if (Application.loadedLevelName == "20_Play")
        {
            bool over = GameManager.Instance.GameState == GAME_STATE.OVER;
            Do(over ? "wait 2" : "back", over ? "send PopupGameOver ClickMainMenu" : "send PopupGameExit ClickMainMenu");
        }
        for (int i = 0; i < 30 && Application.loadedLevelName != "10_Menu"; i++)
        {
            Do("wait 1");
        }
        Do("wait 2", "send Popups ClosePopUP", "send MenuTuto(Clone) DestoryThis", "send UI_Menu MainUI", "wait 1");
        Assert.Equal("10_Menu", Application.loadedLevelName);
    }

    // A new run with the shop's items (GOLD_ITEM order); gold topped up as a payment would.
    public static void ToPlay(params int[] items)
    {
        ToMenu();
        if (UserInfo.Gold < 3000)
        {
            Billing.PayForTest("gold_10000", "order-" + Guid.NewGuid().ToString("N"));
            Do("wait 1", "send Popups ClosePopUP", "wait 1");
        }
        Do(new[] { "send MenuMgr StartReady", "wait 1" }.Concat(items.Select(i => "send ItemView(Clone)[" + i + "] Click"))
            .Concat(new[] { "send StartReady GoGo", "wait 3", "send Toon(Clone) Ok", "wait 2", "send PlayTuto(Clone) DestoryThis", "wait 3" }).ToArray());
        for (int i = 0; i < 10 && (GameManager.Instance == null || GameManager.Instance.GameState != GAME_STATE.PLAY); i++)
        {
            Do("wait 1");
        }
        Assert.Equal(GAME_STATE.PLAY, GameManager.Instance.GameState);
        Assert.Equal(0, UserInfo.characterID);
    }

    public static void Wait(float seconds)
    {
        Do("wait " + seconds.ToString(CultureInfo.InvariantCulture));
    }

    // The player's trigger meets the collider (the component's own collider, when it is not one).
    public static void Touch(Component collider)
    {
        PlayerManager.Instance.gameObject.SendMessage("OnTriggerEnter2D", collider as Collider2D ?? collider.GetComponent<Collider2D>());
    }

    // The player crosses the lowest pass line left, count times.
    public static void Pass(int count)
    {
        int layer = LayerMask.NameToLayer("Pass");
        for (int n = 0; n < count; n++)
        {
            Touch(GameObject.Find("ObstacleManager").GetComponentsInChildren<Collider2D>()
                .Where(c => c.gameObject.layer == layer).OrderBy(c => c.transform.position.y).First());
            Wait(0.1f);
        }
    }

    // The character's line on screen, if any.
    public static string Line()
    {
        GameObject comment = GameObject.Find("Comment");
        return comment == null ? "" : comment.GetComponentInChildren<UILabel>().text;
    }

    public static List<string> Comments(COMMENT_STATE state)
    {
        return TableData.m_chrComment[UserInfo.characterID][state];
    }

    // A private field of the game's.
    public static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }
}
