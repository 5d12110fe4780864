// Stands in for the game's servers: HTTP (update files, server list, sign-in) and TCP (game protocol); stdin: `send M_C FIELDS`, `raw HEX` or `quit`.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    /// <summary>
    /// Main reads option pairs (an unknown one exits with 2) and starts each server given a
    /// positive port. It then relays stdin send and raw lines to TCP clients until quit or end of
    /// input.
    /// </summary>
    public static class Program
    {
        static readonly object outLock = new object();

        public static void Log(string line)
        {
            lock (outLock)
            {
                Console.Out.WriteLine(line);
                Console.Out.Flush();
            }
        }

        public static int Main(string[] args)
        {
            string root = ".", scenario = null;
            int http = 0, tcp = 0;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--root": root = args[i + 1]; break;
                    case "--http": http = int.Parse(args[i + 1]); break;
                    case "--tcp": tcp = int.Parse(args[i + 1]); break;
                    case "--scenario": scenario = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            if (http > 0) HttpSide.Start(Path.GetFullPath(root), http);
            if (tcp > 0) TcpSide.Start(tcp, scenario == null ? new Scenario() : Scenario.Load(scenario));
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                List<string> t = Scenario.Tokens(line);
                if (t.Count == 0) continue;
                if (t[0] == "quit") break;
                if ((t[0] == "send" || t[0] == "raw") && tcp > 0)
                {
                    try { TcpSide.SendAll(Scenario.ParseLine(t, 0)); }
                    catch (Exception e) { Console.Error.WriteLine(e.Message); }
                }
            }
            return 0;
        }
    }
}
