using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Runs the program as the README's start command does: the GameServer stand-in and the Player,
/// each a process of its own, the Player given a fresh persistent folder and a player's commands.
/// </summary>
public static class Game
{
    public static readonly string Root = FindRoot();
    /// <summary>Held by a test that runs the engine in this process: its scene and the game's statics are shared.</summary>
    public static readonly object InProcess = new object();
    private static readonly string Config = AppContext.BaseDirectory.Contains("/bin/Release/") ? "Release" : "Debug";

    public static string Bin(string project)
    {
        return Path.Combine(Root, "stubs", project, "bin", Config, "net10.0", project + ".dll");
    }

    public static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Points the update domain at the stand-in, as a downloaded info.txt would.</summary>
    public static void UseServer(string persistent, int httpPort)
    {
        Directory.CreateDirectory(persistent);
        File.WriteAllText(Path.Combine(persistent, "info.txt"), "zh_CN\nhttp://127.0.0.1:" + httpPort + "/android\n");
    }

    /// <summary>Runs the Player to the end of its commands; answers what it printed and logged.</summary>
    public static string Play(string persistent, string commands, string playerArgs = "")
    {
        Process player = Start(Bin("Player"), "--assets \"" + Path.Combine(Root, "Assets") + "\" --persistent \"" + persistent + "\" " + playerArgs);
        StringBuilder output = new StringBuilder();
        player.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
        player.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
        player.BeginOutputReadLine();
        player.BeginErrorReadLine();
        player.StandardInput.Write(commands.Replace("\r", ""));
        player.StandardInput.Close();
        if (!player.WaitForExit(120000))
        {
            player.Kill(true);
        }
        player.WaitForExit();
        lock (output) return output.ToString();
    }

    public const string Login = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/LoginView(Clone)";

    /// <summary>
    /// As `./start.sh` with the shipped scenario (plus any extra scenario lines): the player signs in as
    /// player1 and reaches the city, then the commands run. Answers what the Player printed; the
    /// stand-in's lines (`recv M_C HEX`) come back in serverLog. The shipped lines that start with dropShipped are left out.
    /// </summary>
    public static string PlayFromCity(string commands, out string serverLog, string extraScenario = "", string dropShipped = null)
    {
        string[] shipped = File.ReadAllLines(Path.Combine(Root, "stubs", "GameServer", "example.scenario"));
        return PlayFromLogin("input " + Login + "/inp_account player1\nclick " + Login + "/btn_login\nwait 5\n" + commands, out serverLog,
            string.Join("\n", Array.FindAll(shipped, l => dropShipped == null || !l.StartsWith(dropShipped))) + "\n" + extraScenario);
    }

    /// <summary>As PlayFromCity, the shipped scenario's lines that start with one of `drop` (split by |) left out for the extra ones.</summary>
    public static string PlayInstead(string drop, string extra, string commands, out string server)
    {
        string[] shipped = File.ReadAllLines(Path.Combine(Root, "stubs", "GameServer", "example.scenario"));
        return PlayFromLogin("input " + Login + "/inp_account player1\nclick " + Login + "/btn_login\nwait 5\n" + commands, out server,
            string.Join("\n", Array.FindAll(shipped, l => Array.TrueForAll(drop.Split('|'), d => !l.StartsWith(d)))) + "\n" + extra);
    }

    /// <summary>As PlayFromCity, the commands starting at the login view, the stand-in answering with the given scenario ({http} in playerArgs: its HTTP port).</summary>
    public static string PlayFromLogin(string commands, out string serverLog, string scenario, string playerArgs = "")
    {
        string folder = NewFolder(), persistent = Path.Combine(folder, "persistent"), www = Path.Combine(folder, "www");
        string shipped = Path.Combine(Root, "stubs", "GameServer");
        using (Server server = new Server(www, scenario))
        {
            foreach (string file in Directory.GetFiles(Path.Combine(shipped, "www"), "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(www, Path.GetRelativePath(Path.Combine(shipped, "www"), file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.WriteAllText(copy, File.ReadAllText(file).Replace("port=\"8702\"", "port=\"" + server.TcpPort + "\""));
            }
            UseServer(persistent, server.HttpPort);
            string output = Play(persistent, "wait 5\n" + commands.Replace("\r", "") + "\nquit\n", playerArgs.Replace("{http}", server.HttpPort.ToString()));
            serverLog = server.Output;
            return output;
        }
    }

    internal static Process Start(string dll, string args)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + args)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            StandardOutputEncoding = Encoding.UTF8,
            StandardErrorEncoding = Encoding.UTF8,
        };
        return Process.Start(info);
    }

    /// <summary>The shipped scenario's first line that starts with start (a test sends it changed as an extra line).</summary>
    public static string ShippedLine(string start)
    {
        return Array.Find(File.ReadAllLines(Path.Combine(Root, "stubs", "GameServer", "example.scenario")), l => l.StartsWith(start));
    }

    /// <summary>A word of the shipped language file, as LanguageManager shows it.</summary>
    public static string Word(string key)
    {
        foreach (string line in File.ReadAllLines(Path.Combine(Root, "Assets", "StreamingAssets", "Xml", "zh.assetbundle")))
        {
            if (line.StartsWith(key + "="))
            {
                return line.Substring(key.Length + 1);
            }
        }
        throw new KeyNotFoundException(key);
    }

    /// <summary>A fresh scene in this process holding the UI root's view tree; hold InProcess.</summary>
    public static void NewScene()
    {
        // A prefab's component types are looked up among the loaded assemblies: load the plug-ins'.
        System.Reflection.Assembly.Load("Plugins");
        UnityEngine.Host.Reset();
        UnityEngine.Host.Init(Path.Combine(Root, "Assets"), NewFolder(), UnityEngine.RuntimePlatform.WindowsEditor);
        UnityEngine.GameObject tree = new UnityEngine.GameObject("viewtree");
        new UnityEngine.GameObject("city").transform.parent = tree.transform;
        new UnityEngine.GameObject("battle").transform.parent = tree.transform;
        tree.AddComponent<com.game.module.ViewTree>();
    }

    private static string FindRoot()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "Game.sln")))
        {
            dir = dir.Parent;
        }
        return dir.FullName;
    }
}

/// <summary>The GameServer stand-in, serving a folder over HTTP and, given a scenario, the game protocol.</summary>
public sealed class Server : IDisposable
{
    private readonly Process process;
    private readonly StringBuilder output = new StringBuilder();
    public readonly int HttpPort = Game.FreePort();
    public readonly int TcpPort = Game.FreePort();

    /// <summary>Given scenario lines, the game protocol is served too, on TcpPort.</summary>
    public Server(string root, string scenario = null)
    {
        ManualResetEventSlim ready = new ManualResetEventSlim();
        string args = "--root \"" + root + "\" --http " + HttpPort;
        if (scenario != null)
        {
            string file = Path.Combine(Game.NewFolder(), "scenario.txt");
            File.WriteAllText(file, scenario);
            args += " --tcp " + TcpPort + " --scenario \"" + file + "\"";
        }
        process = Game.Start(Game.Bin("GameServer"), args);
        process.OutputDataReceived += (s, e) =>
        {
            lock (output) output.AppendLine(e.Data);
            if (e.Data != null && e.Data.StartsWith(scenario == null ? "http listening" : "tcp listening")) ready.Set();
        };
        process.BeginOutputReadLine();
        ready.Wait(30000);
    }

    public string Output
    {
        get { lock (output) return output.ToString(); }
    }

    public void Dispose()
    {
        process.StandardInput.Close();
        if (!process.WaitForExit(5000)) process.Kill(true);
        process.WaitForExit();
    }
}
