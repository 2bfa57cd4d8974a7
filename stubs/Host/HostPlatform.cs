// Plain stand-in for the Xamarin.Forms platform, written for this machine: a main-thread loop
// that runs BeginInvokeOnMainThread actions, StartTimer callbacks and await continuations, and
// the platform services Xamarin.Forms asks for. RuntimePlatform is neither iOS nor Android.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MiveTra.Host
{
    public class HostPlatform : IPlatformServices
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        Thread mainThread;

        /// <summary>
        /// Time of the last action run, so a caller can wait until the app is quiet.
        /// </summary>
        public DateTime LastWork { get; private set; } = DateTime.Now;

        /// <summary>
        /// Makes the calling thread the main thread and hands Xamarin.Forms this platform.
        /// </summary>
        public static HostPlatform Start()
        {
            var platform = new HostPlatform { mainThread = Thread.CurrentThread };
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext(platform));
            Device.PlatformServices = platform;
            Device.Info = new HostDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, HostSystemResources>();
            return platform;
        }

        /// <summary>
        /// Runs queued work on the main thread until the timeout passes or until is true.
        /// </summary>
        public void Pump(TimeSpan timeout, Func<bool> until = null)
        {
            var end = DateTime.Now + timeout;
            while (DateTime.Now < end && (until == null || !until()))
            {
                if (queue.TryTake(out var action, 50))
                {
                    LastWork = DateTime.Now;
                    action();
                }
            }
        }

        /// <summary>
        /// Runs work until nothing has run for quietFor, at most for timeout.
        /// </summary>
        public void PumpUntilQuiet(TimeSpan quietFor, TimeSpan timeout)
        {
            LastWork = DateTime.Now;
            Pump(timeout, () => DateTime.Now - LastWork > quietFor && queue.Count == 0);
        }

        public void BeginInvokeOnMainThread(Action action) => queue.Add(action);

        public bool IsInvokeRequired => Thread.CurrentThread != mainThread;

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (!callback())
                    timer.Dispose();
                else
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        public string RuntimePlatform => "Host";

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            var bytes = MD5.HashData(Encoding.UTF8.GetBytes(input));
            return Convert.ToHexString(bytes).ToLowerInvariant();
        }

        /// <summary>
        /// Sizes here are fixed numbers that ignore the element type and the old-sizes flag,
        /// whereas a device platform takes them from its own font settings.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Large: return 20;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// The theme is always Light here, whereas on a device it follows the system setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            return await new HttpClient().GetStreamAsync(uri, cancellationToken);
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStore(Path.Combine(Path.GetTempPath(), "MiveTra.Host"));

        /// <summary>
        /// The URI is only printed, where a device platform would open it in another app.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine("[open] " + uri);

        public void QuitApplication() => Environment.Exit(0);

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Every view measures as zero by zero here, whereas a device platform measures the
            // native view against the given constraints.
            return new SizeRequest(new Size(0, 0));
        }

        public Ticker CreateTicker() => new HostTicker();

        class MainThreadContext : SynchronizationContext
        {
            readonly HostPlatform platform;

            public MainThreadContext(HostPlatform platform) { this.platform = platform; }

            public override void Post(SendOrPostCallback d, object state) => platform.BeginInvokeOnMainThread(() => d(state));

            public override SynchronizationContext CreateCopy() => this;
        }

        /// <summary>
        /// The app's own storage (the image cache of Xamarin.Forms) in a folder of this machine.
        /// </summary>
        class FolderStore : IIsolatedStorageFile
        {
            readonly string root;

            public FolderStore(string root) { this.root = root; }

            string Full(string path) => Path.Combine(root, path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }

        class HostTicker : Ticker
        {
            /// <summary>
            /// Animations get no ticks in this stub because the ticker never starts a timer, unlike
            /// Xamarin.Forms on a device, where the platform drives it from a display timer.
            /// </summary>
            protected override void EnableTimer() { }

            protected override void DisableTimer() { }
        }

        class HostDeviceInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);

            public override Size ScaledScreenSize => new Size(360, 640);

            public override double ScalingFactor => 3;
        }

        class HostSystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}
