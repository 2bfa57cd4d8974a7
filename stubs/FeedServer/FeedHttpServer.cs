// Stand-in for the competition data feed, the live feed and the video and news feeds: an HTTP
// server on 127.0.0.1 that hands each request to the Feed and writes its answer.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace MiveTra.FeedServer
{
    public class FeedHttpServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Feed feed;

        public string BaseUrl { get; }

        FeedHttpServer(int port, string dataFile)
        {
            BaseUrl = "http://127.0.0.1:" + port + "/";
            feed = new Feed(File.ReadAllText(dataFile), BaseUrl);
            listener.Prefixes.Add(BaseUrl);
        }

        /// <summary>
        /// Starts serving the data file on the port; port 0 takes a free one.
        /// </summary>
        public static FeedHttpServer Start(int port, string dataFile)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            var server = new FeedHttpServer(port, dataFile);
            server.listener.Start();
            Task.Run(server.Serve);
            return server;
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var answer = feed.Handle(context.Request.Url.AbsolutePath, context.Request.QueryString);
                response.StatusCode = answer == null ? 404 : 200;
                var body = answer?.Body ?? Encoding.UTF8.GetBytes("not found");
                response.ContentType = answer?.ContentType ?? "text/plain";
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception ex)
            {
                response.StatusCode = 500;
                var body = Encoding.UTF8.GetBytes(ex.Message);
                response.OutputStream.Write(body, 0, body.Length);
            }
            finally
            {
                response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
