using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
        GameServer.Start(port);
        return port;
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

    public static string Script(params string[] lines)
    {
        return string.Join("\n", lines) + "\n";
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
}
