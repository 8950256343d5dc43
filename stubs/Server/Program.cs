// Stand-in for the app's servers: the console entry (ports and operator commands from the command line, operator commands on stdin).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace StubServer
{
    public static class Program
    {
        // dotnet run --project stubs/Server -- --http 18080 --game 18081 --newgame 18082 --kcp 18083
        public static int Main(string[] args)
        {
            var opt = new ServerOptions();
            var commands = new List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                int.TryParse(args[i + 1], out int v);
                switch (args[i])
                {
                    case "--http": opt.HttpPort = v; break;
                    case "--game": opt.GamePort = v; break;
                    case "--newgame": opt.NewGamePort = v; break;
                    case "--kcp": opt.KcpPort = v; break;
                    case "--genface": opt.NeedGenFace = v != 0; break;
                    // an operator command given at start: --update forced is the line "update forced"
                    case "--update":
                    case "--block":
                    case "--hotfix":
                    case "--card":
                    case "--notice":
                        commands.Add(args[i].Substring(2) + " " + args[i + 1]);
                        break;
                    default:
                        Console.Error.WriteLine("usage: Server --http N --game N --newgame N --kcp N [--genface 0|1] [--COMMAND 'ARGS' ...]; commands (also one a line on stdin):\n" + Server.CommandHelp);
                        return 2;
                }
            }
            using var server = Server.Start(opt);
            Console.WriteLine($"[server] http://127.0.0.1:{server.HttpPort}/  game tcp {server.GamePort}  newgame tcp {server.NewGamePort}  kcp udp {server.KcpPort}");
            foreach (var c in commands) Run(server, c);
            var quit = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => quit.Set();
            // operator commands, one a line; the end of input leaves the server running
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) Run(server, line);
            }) { IsBackground = true }.Start();
            quit.Wait();
            return 0;
        }

        private static void Run(Server server, string line)
        {
            try
            {
                var said = server.Command(line);
                if (said != "") server.Say(said);
            }
            catch (Exception e) when (e is ArgumentException || e is IOException)
            {
                server.Say("error: " + e.Message);
            }
        }
    }
}
