/*
 * Checks that every page and every concrete BaseStackLayout control can load its layout. Also
 * checks that developer mode can fetch layouts from a web address entered on its setup screen. The
 * layout test builds each page with sample models, forces LazyLoadView, instantiates all control
 * types by reflection and expects no alerts. The developer test serves the harness asset folder
 * over HTTP through FolderServer and saves its address into a temporary storage file. A second
 * harness then starts on that file to see the address kept.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using MiveTra.Core.Views;
using Xamarin.Forms;
using Xunit;

namespace MiveTra.Tests
{
    public class LayoutTests
    {
        [Fact]
        public void EveryPageAndControlLoadsItsLayout()
        {
            var app = AppHarness.Start();
            var match = new Match { matchId = 1001, matchStatus = "COMPLETE", competitors = new System.Collections.Generic.List<Competitor> { new Competitor { teamId = 1 }, new Competitor { teamId = 2 } } };
            App.currentMatch = match;
            var item = new RSSFeedItem { Title = "t", Link = "l" };
            BasePage[] pages =
            {
                new SchedulePage(), new StandingsPage(), new TeamsPage(), new LeadersPage(), new NewsListPage(),
                new NewsDetailPage(item), new VideoDetailPage(item), new MatchSummaryPage(match),
                new MatchScheduledPage(match), new MatchLivePage(new Match { matchId = 1005 }), new TeamRosterPage(new Team { teamId = 1 })
            };
            // Pages are loaded explicitly here, and the next assertion then requires each one to
            // have Content.
            foreach (var page in pages) page.LazyLoadView();
            Assert.All(pages, p => Assert.NotNull(p.Content));

            // Finds every non-abstract subclass of BaseStackLayout in the app assembly. The
            // expected count of 18 must change whenever a control is added or removed.
            var controls = typeof(App).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(BaseStackLayout)) && !t.IsAbstract).ToList();
            Assert.Equal(18, controls.Count);
            foreach (var type in controls)
                Activator.CreateInstance(type);
            app.Quiet();
            Assert.Equal("", app.Alerts.ToString());
        }

        [Fact]
        public void DeveloperModeLoadsTheServedFolderAndKeepsTheAddress()
        {
            // using var closes the server's listener when the test ends. The temporary file is the
            // settings store that both harness starts share.
            using var server = new FolderServer(AppHarness.Assets);
            var storage = Path.GetTempFileName();
            var app = AppHarness.Start(developer: true, storageFile: storage);
            Assert.Contains("== Digital Integrations ==", app.Render());
            // The address has no trailing slash, while FolderServer adds one to its own listener
            // prefix.
            app.Do("type Entry " + server.Url);
            app.Do("tap Save and proceed");
            Assert.IsType<StartPage>(app.App.MainPage);
            Assert.Contains("tabs: [Schedule] | Standings | Teams | Leaders | News", app.Render());
            Assert.Contains("Harbour Hawks  *48*  -  *67*  Riverside Rams", app.Render());
            // Served records request paths, showing the schedule layout was fetched over HTTP from
            // the served folder.
            Assert.Contains("/XAML/Pages/SchedulePage.xaml", server.Served);

            var again = AppHarness.Start(developer: true, storageFile: storage);
            Assert.Contains("<Entry: " + server.Url + ">", again.Render());
            again.Do("type Entry " + AppHarness.ClosedUrl.TrimEnd('/'));
            Assert.ThrowsAny<Exception>(() => again.Do("tap Save and proceed"));
            Assert.Contains("[alert] Error: Could not load XAML file", again.Alerts.ToString());
        }

        /// <summary>
        /// A plain web server over a folder, as `python3 -m http.server` serves the customer folder.
        /// </summary>
        sealed class FolderServer : IDisposable
        {
            /// <summary>
            /// The listener starts in the constructor and stops in Dispose. The background loop
            /// below runs only while the listener is listening.
            /// </summary>
            readonly HttpListener listener = new HttpListener();
            public string Url { get; }
            public System.Collections.Concurrent.ConcurrentBag<string> Served { get; } = new System.Collections.Concurrent.ConcurrentBag<string>();

            public FolderServer(string root)
            {
                // HttpListener prefixes must end with a slash, so the trimmed address gets one
                // back on the next line.
                Url = AppHarness.ClosedUrl.TrimEnd('/');
                listener.Prefixes.Add(Url + "/");
                listener.Start();
                // Requests are handled one at a time on a background task. Once Dispose closes the
                // listener, GetContextAsync throws, and the catch ends the loop.
                Task.Run(async () =>
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext context;
                        try { context = await listener.GetContextAsync(); } catch { return; }
                        // The request path, minus its leading slash, is joined to root. An
                        // existing file is sent with the default 200 status, and anything else
                        // gets 404.
                        var path = Path.Combine(root, context.Request.Url.AbsolutePath.TrimStart('/'));
                        // Every requested path is logged, whether or not the file exists.
                        Served.Add(context.Request.Url.AbsolutePath);
                        if (File.Exists(path))
                        {
                            var body = File.ReadAllBytes(path);
                            context.Response.OutputStream.Write(body, 0, body.Length);
                        }
                        else
                            context.Response.StatusCode = 404;
                        // Closing the response sends it and frees the connection before the loop
                        // waits for the next request.
                        context.Response.Close();
                    }
                });
            }

            public void Dispose() => listener.Close();
        }
    }
}
