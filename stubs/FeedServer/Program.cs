// Stand-in for the competition data feed, the live feed and the video and news feeds: serves
// them on 127.0.0.1, computed from the data folder.
using System;
using System.IO;
using System.Threading;

namespace MiveTra.FeedServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var port = 5080;
            var data = Path.Combine(AppContext.BaseDirectory, "data", "feed.json");
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--data") data = args[++i];
                else
                {
                    Console.Error.WriteLine("usage: MiveTra.FeedServer [--port PORT] [--data FILE]");
                    return 2;
                }
            }
            using (var server = FeedHttpServer.Start(port, data))
            {
                Console.WriteLine("feed stand-in on " + server.BaseUrl);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
