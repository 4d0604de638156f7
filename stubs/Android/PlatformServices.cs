// Plain stand-in for what Xamarin.Forms.Platform.Android gives Forms (AndroidPlatformServices,
// AndroidTicker, AndroidDeviceInfo, ResourcesProvider), without drawing. The main thread is a
// lock: BeginInvokeOnMainThread runs the action at once on the caller's thread holding it, and
// timer callbacks and awaited work resumed from the main thread hold it too, so UI work never
// overlaps and its effect is there when the call returns. Animations are off, as with the system setting, so they finish at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.Content.Res;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>The services Forms asks of the platform.</summary>
    internal sealed class PlatformServices : IPlatformServices
    {
        private static readonly object _mainThread = new object();
        private static readonly HashSet<Timer> _timers = new HashSet<Timer>();
        private static readonly HttpClient _http = new HttpClient();

        public bool IsInvokeRequired => false;

        public OSAppTheme RequestedTheme
        {
            get
            {
                var night = StandIn.Resources.Configuration.UiMode & UiMode.NightMask;
                return night == UiMode.NightYes ? OSAppTheme.Dark : night == UiMode.NightNo ? OSAppTheme.Light : OSAppTheme.Unspecified;
            }
        }

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => RunOnMainThread(action);

        public Ticker CreateTicker() => new StandInTicker();

        // The loaded assemblies and the app assemblies they reference, loaded now, so that
        // [assembly: Dependency] registrations are found whatever was touched before.
        public Assembly[] GetAssemblies()
        {
            var all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToList();
            var seen = new HashSet<string>(all.Select(a => a.GetName().Name));
            for (var i = 0; i < all.Count; i++)
            {
                foreach (var name in all[i].GetReferencedAssemblies().Where(n => !IsFramework(n.Name) && seen.Add(n.Name)))
                {
                    try
                    {
                        all.Add(Assembly.Load(name));
                    }
                    catch (IOException)
                    {
                    }
                }
            }

            return all.ToArray();
        }

        public string GetHash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        public string GetMD5Hash(string input) => GetHash(input);

        // Material's text sizes on a phone, as the platform reads them from the theme.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            var small = typeof(Label).IsAssignableFrom(targetElementType) || typeof(Button).IsAssignableFrom(targetElementType);
            var sizes = new Dictionary<NamedSize, double>
            {
                [NamedSize.Default] = small ? 14 : 18, [NamedSize.Micro] = 10, [NamedSize.Small] = useOldSizes ? 12 : 14,
                [NamedSize.Medium] = useOldSizes ? 14 : 18, [NamedSize.Large] = useOldSizes ? 18 : 22, [NamedSize.Body] = 16,
                [NamedSize.Caption] = 12, [NamedSize.Header] = 14, [NamedSize.Subtitle] = 16, [NamedSize.Title] = 24,
            };
            return sizes[size];
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            return new MemoryStream(await _http.GetByteArrayAsync(uri, cancellationToken).ConfigureAwait(false));
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("No isolated storage here.");

        public void OpenUriAction(Uri uri) => StandIn.Print("[intent] android.intent.action.VIEW " + uri);

        // As a Handler's PostDelayed: called after each interval while it returns true. An
        // exception (which would crash the app) stops the timer and is printed to standard error.
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ =>
            {
                var again = false;
                try
                {
                    RunOnMainThread(() => again = callback());
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("[timer] stopped by " + e);
                }

                lock (_timers)
                {
                    if (!again || !timer.Change(interval, Timeout.InfiniteTimeSpan))
                    {
                        _timers.Remove(timer);
                        timer.Dispose();
                    }
                }
            });
            lock (_timers)
            {
                _timers.Add(timer);
                timer.Change(interval, Timeout.InfiniteTimeSpan);
            }
        }

        public void QuitApplication()
        {
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);

        /// <summary>
        /// Runs the action as the main thread: awaited work that it starts resumes on the main
        /// thread too, as with Android's looper.
        /// </summary>
        internal static void RunOnMainThread(Action action)
        {
            lock (_mainThread)
            {
                var outer = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(MainThreadContext.Instance);
                try
                {
                    action();
                }
                finally
                {
                    SynchronizationContext.SetSynchronizationContext(outer);
                }
            }
        }

        /// <summary>Posts work back to the main thread.</summary>
        private sealed class MainThreadContext : SynchronizationContext
        {
            internal static readonly MainThreadContext Instance = new MainThreadContext();

            public override void Post(SendOrPostCallback d, object state) => ThreadPool.QueueUserWorkItem(_ => RunOnMainThread(() => d(state)));

            public override void Send(SendOrPostCallback d, object state) => RunOnMainThread(() => d(state));

            public override SynchronizationContext CreateCopy() => this;
        }

        private static bool IsFramework(string name)
        {
            return name.StartsWith("System", StringComparison.Ordinal) || name.StartsWith("Microsoft", StringComparison.Ordinal)
                || name == "mscorlib" || name == "netstandard";
        }
    }

    /// <summary>Forms' frame clock, 60 times a second; the system's animations are off.</summary>
    internal sealed class StandInTicker : Ticker
    {
        private Timer _timer;

        public override bool SystemEnabled => false;

        protected override void EnableTimer() => _timer = _timer ?? new Timer(_ => PlatformServices.RunOnMainThread(() => SendSignals()), null, 16, 16);

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    /// <summary>The phone's screen (DisplayMetrics) at 2.625 pixels a unit (420 dpi).</summary>
    internal sealed class PhoneDeviceInfo : DeviceInfo
    {
        public PhoneDeviceInfo()
        {
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        public override Size PixelScreenSize => new Size(StandIn.Resources.DisplayMetrics.WidthPixels, StandIn.Resources.DisplayMetrics.HeightPixels);

        public override Size ScaledScreenSize => new Size(PixelScreenSize.Width / ScalingFactor, PixelScreenSize.Height / ScalingFactor);

        public override double ScalingFactor => 2.625;
    }

    /// <summary>
    /// The system text styles (Device.Styles) in Material's sizes. An Application asks for them
    /// while it is constructed, which is when the stand-in starts following its pages.
    /// </summary>
    internal sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            PagePlatform.Attach(Application.Current);
            var styles = new ResourceDictionary { [Device.Styles.BodyStyleKey] = new Style(typeof(Label)) };
            var sizes = new[] { (Device.Styles.TitleStyleKey, 22), (Device.Styles.SubtitleStyleKey, 18), (Device.Styles.CaptionStyleKey, 14), (Device.Styles.ListItemTextStyleKey, 16), (Device.Styles.ListItemDetailTextStyleKey, 14) };
            foreach (var (key, size) in sizes)
            {
                styles[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = (double)size } } };
            }

            return styles;
        }
    }
}
