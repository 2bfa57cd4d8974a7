using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Akavache;
using MiveTra.Core.Services;
using MiveTra.FeedServer;
using MiveTra.Host;
using Xamarin.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MiveTra.Tests
{
    /// <summary>
    /// Starts the app as stubs/Host does, on the platform stand-in, against the feed stand-in
    /// running in-process on a free loopback port.
    /// </summary>
    public sealed class AppHarness
    {
        static FeedHttpServer feed;

        public static string RepoRoot { get; } = FindRoot();
        public static string Assets => Path.Combine(RepoRoot, "001_MiveTra", "Assets");

        public HostPlatform Platform { get; private set; }
        public App App { get; private set; }
        public Screen Screen { get; private set; }
        public StringWriter Alerts { get; } = new StringWriter();

        static string FindRoot()
        {
            var dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "001_MiveTra"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        public static string FeedUrl
        {
            get
            {
                feed ??= FeedHttpServer.Start(0, Path.Combine(RepoRoot, "stubs", "FeedServer", "data", "feed.json"));
                return feed.BaseUrl;
            }
        }

        /// <summary>
        /// A loopback address where nothing listens.
        /// </summary>
        public static string ClosedUrl
        {
            get
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                return "http://127.0.0.1:" + port + "/";
            }
        }

        /// <summary>
        /// The platform stand-in on this thread, the device services over the customer folder
        /// (its appconfig pointed at feedUrl), empty settings and cache.
        /// </summary>
        public static HostPlatform StartPlatform(string feedUrl = null, string storageFile = null)
        {
            var platform = HostPlatform.Start();
            CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-GB");
            DependencyService.RegisterSingleton<IFileSystemService>(new FeedPointedFiles(Assets, feedUrl ?? FeedUrl));
            DependencyService.RegisterSingleton<Core.Helpers.IStorageService>(new FileStorageService(storageFile ?? Path.GetTempFileName()));
            DependencyService.RegisterSingleton<ILocalize>(new CultureLocalize(CultureInfo.GetCultureInfo("en-GB")));
            Settings.CurrentComp = Settings.CurrentPool = Settings.CurrentPhase = Settings.CurrentRound = "";
            Settings.CurrentRoundName = Settings.CurrentMatchType = Settings.CurrentDate = "";
            BlobCache.UserAccount.InvalidateAll();
            return platform;
        }

        public static AppHarness Start(string feedUrl = null, bool developer = false, string storageFile = null)
        {
            var harness = new AppHarness { Platform = StartPlatform(feedUrl, storageFile) };
            MiveTra.Host.Program.ShowAlerts(harness.Alerts);
            harness.App = new App(developer);
            harness.Screen = new Screen(harness.App);
            harness.Quiet();
            return harness;
        }

        /// <summary>
        /// Runs the app until nothing has run for a while and the page on top is not loading.
        /// </summary>
        public void Quiet()
        {
            Platform.PumpUntilQuiet(TimeSpan.FromMilliseconds(700), TimeSpan.FromSeconds(20));
            WaitFor(() => !(Screen?.Top.BindingContext is BaseViewModel vm) || !vm.IsBusy);
        }

        public void WaitFor(Func<bool> condition) => Platform.Pump(TimeSpan.FromSeconds(20), condition);

        /// <summary>
        /// Carries out a host command and lets the app settle.
        /// </summary>
        public void Do(string command)
        {
            Screen.Run(command, seconds => Platform.Pump(TimeSpan.FromSeconds(seconds)));
            Quiet();
        }

        public T TopModel<T>() where T : class => Screen.Top.BindingContext as T;

        public string Render() => Screen.Render();

        /// <summary>
        /// The customer folder as the device reads it, with the feed addresses of appconfig.json
        /// pointed at the given feed.
        /// </summary>
        class FeedPointedFiles : IFileSystemService
        {
            readonly FolderFileSystemService files;
            readonly string feedUrl;

            public FeedPointedFiles(string root, string feedUrl)
            {
                files = new FolderFileSystemService(root);
                this.feedUrl = feedUrl;
            }

            public bool FileExists(string filePath) => files.FileExists(filePath);

            public string ReadData(string fileName)
            {
                var text = files.ReadData(fileName);
                return fileName == Files.AppConfig ? text.Replace("http://127.0.0.1:5080/", feedUrl) : text;
            }
        }
    }
}
