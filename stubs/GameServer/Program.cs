// Stand-in for the game's online server: `dotnet run --project stubs/GameServer [port]` listens on
// 127.0.0.1 (port 7777 unless given) until stopped with Ctrl+C.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : Server.DefaultPort;
            var stopped = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stopped.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stopped.Set();

            Server.Start(port);
            Console.WriteLine("GameServer: listening on 127.0.0.1:" + Server.Port);
            stopped.Wait();
            Server.Stop();
            return 0;
        }
    }
}
