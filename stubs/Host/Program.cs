// The start of MiveTra on this machine: does the Android head's part (MainActivity) with the
// platform stand-in, then reads one command a line on stdin and prints the page on top after each.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Threading;
using MiveTra.Core.Helpers;
using MiveTra.Core.Messages;
using MiveTra.Core.Services;
using Xamarin.Forms;

namespace MiveTra.Host
{
    /// <summary>
    /// Runs the app as a console loop rather than an activity: after the flags are read (an unknown
    /// one prints usage and returns 2), services and alert printing are set up before App is built.
    /// A background thread then queues stdin lines while the main thread pumps the platform, runs
    /// each command and prints the top page once the app has been quiet for a second or twenty
    /// seconds have passed; end of input or quit returns 0.
    /// </summary>
    public static class Program
    {
        static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(1000);
        static readonly TimeSpan Longest = TimeSpan.FromSeconds(20);

        public static int Main(string[] args)
        {
            var assets = Path.Combine(AppContext.BaseDirectory, "Assets");
            var culture = "en-GB";
            var storage = FileStorageService.DefaultFile;
            var developer = false;
            for (var i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--developer": developer = true; break;
                    case "--assets": assets = args[++i]; break;
                    case "--culture": culture = args[++i]; break;
                    case "--storage": storage = args[++i]; break;
                    default:
                        Console.Error.WriteLine("usage: MiveTra.Host [--developer] [--assets DIR] [--culture NAME] [--storage FILE]");
                        return 2;
                }
            }

            var platform = HostPlatform.Start();
            RegisterDevice(assets, storage, new CultureInfo(culture));
            ShowAlerts(Console.Out);

            var app = new App(developer);
            var screen = new Screen(app);

            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            platform.PumpUntilQuiet(Quiet, Longest);
            Print(screen);
            while (true)
            {
                string line;
                while (!lines.TryTake(out line))
                {
                    if (lines.IsCompleted) return 0;
                    platform.Pump(TimeSpan.FromMilliseconds(100));
                }
                Console.WriteLine("> " + line);
                try
                {
                    if (!screen.Run(line, seconds => platform.Pump(TimeSpan.FromSeconds(seconds)))) return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("error: " + ex.Message);
                }
                platform.PumpUntilQuiet(Quiet, Longest);
                Print(screen);
            }
        }

        /// <summary>
        /// The device's services, registered before the App as the Android head registers its own.
        /// </summary>
        public static void RegisterDevice(string assets, string storageFile, CultureInfo culture)
        {
            DependencyService.RegisterSingleton<IFileSystemService>(new FolderFileSystemService(assets));
            DependencyService.RegisterSingleton<IStorageService>(new FileStorageService(storageFile));
            DependencyService.RegisterSingleton<ILocalize>(new CultureLocalize(culture));
        }

        /// <summary>
        /// Prints the alerts the app sends, as the Android head shows them in a dialog.
        /// </summary>
        public static void ShowAlerts(TextWriter output)
        {
            MessagingCenter.Subscribe<MessagingCenterAlert>(output, "message", alert =>
                output.WriteLine("[alert] " + alert.Title + ": " + alert.Message + " [" + alert.Cancel + "]"));
            MessagingCenter.Subscribe<FileLoadErrorMessage>(output, nameof(FileLoadErrorMessage), message =>
                output.WriteLine("[alert] Error: " + message.Error.Message + (message.Error.InnerException != null ? " (" + message.Error.InnerException.Message + ")" : "") + " [OK]"));
        }

        static void Print(Screen screen)
        {
            try
            {
                Console.Write(screen.Render());
            }
            catch (Exception ex)
            {
                Console.WriteLine("error drawing the page: " + ex);
            }
        }
    }
}
