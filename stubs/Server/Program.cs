// Stand-in for the app's servers: the console entry (ports from the command line).
using System;
using System.Threading;

namespace StubServer
{
    public static class Program
    {
        // dotnet run --project stubs/Server -- --http 18080 --game 18081 --newgame 18082 --kcp 18083
        public static int Main(string[] args)
        {
            var opt = new ServerOptions();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                int v = int.Parse(args[i + 1]);
                switch (args[i])
                {
                    case "--http": opt.HttpPort = v; break;
                    case "--game": opt.GamePort = v; break;
                    case "--newgame": opt.NewGamePort = v; break;
                    case "--kcp": opt.KcpPort = v; break;
                    case "--genface": opt.NeedGenFace = v != 0; break;
                    default:
                        Console.Error.WriteLine("usage: Server --http N --game N --newgame N --kcp N [--genface 0|1]");
                        return 2;
                }
            }
            using var server = Server.Start(opt);
            Console.WriteLine($"[server] http://127.0.0.1:{server.HttpPort}/  game tcp {server.GamePort}  newgame tcp {server.NewGamePort}  kcp udp {server.KcpPort}");
            var quit = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => quit.Set();
            quit.Wait();
            return 0;
        }
    }
}
