// Stand-in for the phone head (the Android project that loads the app): Forms platform services
// without a phone, and the platform services that the app's interfaces ask DependencyService for.
using Doaa.Contracts.Services.General;
using Doaa.Models;
using Plugin.DeviceInfo;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Doaa.Phone
{
    /// <summary>
    /// Installs a Forms platform and the DependencyService implementations, and sets App.FilePath
    /// in the data folder, so Init must run before the app is created. A lock on MainThread acts as
    /// the UI thread: queued actions, timers and ticks run while holding it. Toasts and closing
    /// only raise the Toast event or set Closed.
    /// </summary>
    public static class PhoneHead
    {
        /// <summary>The phone's UI thread: whoever holds it may touch the pages.</summary>
        public static readonly object MainThread = new object();

        public static PlatformServices Platform { get; } = new PlatformServices();

        /// <summary>Set by ICloseApp; the start ends once it is.</summary>
        public static bool Closed { get; set; }

        public static event Action<string> Toast;

        /// <summary>
        /// Sets up Forms and the platform services, then points App.FilePath at the database in
        /// dataFolder, as the phone head does before it creates the app.
        /// </summary>
        public static void Init(string dataFolder, OSAppTheme theme)
        {
            Device.PlatformServices = Platform;
            Device.SetIdiom(TargetIdiom.Phone);
            Platform.RequestedTheme = theme;
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IMessage, Message>();
            DependencyService.Register<ICloseApp, CloseApp>();
            DependencyService.Register<IDeviceData, DeviceDataService>();
            Directory.CreateDirectory(dataFolder);
            App.FilePath = Path.Combine(dataFolder, "doaa.db3");
        }

        public static void ShowToast(string message) => Toast?.Invoke(message);

        private class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        private class Message : IMessage
        {
            public void LongTime(string message) => ShowToast(message);

            public void ShortTime(string message) => ShowToast(message);
        }

        private class CloseApp : ICloseApp
        {
            void ICloseApp.CloseApp() => Closed = true;
        }

        private class DeviceDataService : IDeviceData
        {
            public DeviceData GetDeviceData() => new DeviceData
            {
                DeviceID = Application.Current.Properties["DeviceID"]?.ToString(),
                DeviceModel = $"{CrossDeviceInfo.Current.Platform} {CrossDeviceInfo.Current.Manufacturer} {CrossDeviceInfo.Current.Model} {CrossDeviceInfo.Current.Version}"
            };
        }
    }

    /// <summary>
    /// What Forms asks of a platform: runtime Android, a UI thread (PhoneHead.MainThread), timers
    /// that fire, and the phone's theme.
    /// </summary>
    public class PlatformServices : IPlatformServices
    {
        private static readonly HttpClient http = new HttpClient();

        public OSAppTheme RequestedTheme { get; set; }

        public string RuntimePlatform => Device.Android;

        public bool IsInvokeRequired => !Monitor.IsEntered(PhoneHead.MainThread);

        public void BeginInvokeOnMainThread(Action action) =>
            ThreadPool.QueueUserWorkItem(_ => { lock (PhoneHead.MainThread) action(); });

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ =>
            {
                lock (PhoneHead.MainThread)
                    if (!callback())
                        timer.Dispose();
            }, null, interval, interval);
        }

        public Ticker CreateTicker() => new TimerTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 12,
            NamedSize.Medium => 16,
            NamedSize.Large => 20,
            _ => 14
        };

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);

        /// <summary>
        /// This throws here, whereas Forms on Android returns the app's isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => Console.WriteLine("Open: " + uri);

        public void QuitApplication() => PhoneHead.Closed = true;

        /// <summary>
        /// Every view measures as zero here, whereas Forms on Android measures the native view.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(0, 0));

        private class TimerTicker : Ticker
        {
            private Timer timer;

            protected override void EnableTimer() =>
                timer = new Timer(_ => { lock (PhoneHead.MainThread) SendSignals(); }, null, 16, 16);

            protected override void DisableTimer() => timer?.Dispose();
        }
    }
}
