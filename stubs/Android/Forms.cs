// Plain stand-in for Xamarin.Forms.Platform.Android (Forms.Init and SetFlags,
// FormsAppCompatActivity, PageExtensions) and Xamarin.Essentials' Android-only Platform.Init.
// Init does the platform's part for Forms without drawing (PlatformServices.cs, PagePlatform.cs)
// and answers alerts, printing "[alert] ...".
using System;
using System.Globalization;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Xamarin.Forms
{
    /// <summary>Starts Forms on the phone; its hooks let a host or test watch and answer it.</summary>
    public static class Forms
    {
        private static readonly object _subscriber = new object();
        private static string[] _flags = new string[0];
        private static bool _subscribed;

        /// <summary>Gets or sets the next DisplayAlert's answer (once); else accept, or cancel if alone.</summary>
        public static bool? NextAlertAnswer { get; set; }

        /// <summary>Gets the page on screen (innermost current page of the top modal or main page).</summary>
        public static Page CurrentPage { get; private set; }

        /// <summary>Sets the feature flags; only the first call counts.</summary>
        public static void SetFlags(params string[] flags) => _flags = _flags.Length == 0 ? (string[])flags.Clone() : _flags;

        /// <summary>Starts Forms: platform services, device, styles, popups.</summary>
        public static void Init(Context activity, Bundle bundle)
        {
            // The app's code runs on the main thread, in the culture the activity gave it; here
            // awaited work resumes on other threads, so they take that culture too.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture;
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture;
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            Device.SetFlags(_flags);
            Ticker.SetDefault(null);
            Color.SetAccent(Color.FromHex("#FF4081"));
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            if (!_subscribed)
            {
                _subscribed = true;
                MessagingCenter.Subscribe<Page, AlertArguments>(_subscriber, Page.AlertSignalName, OnAlert);
            }
        }

        internal static void OnPageShown(Page page)
        {
            if (page != null && page != CurrentPage)
            {
                CurrentPage = page;
                StandIn.Print($"[page] {page.GetType().FullName} '{page.Title}'");
            }
        }

        private static void OnAlert(Page sender, AlertArguments args)
        {
            var answer = NextAlertAnswer ?? args.Accept != null;
            NextAlertAnswer = null;
            var buttons = args.Accept == null ? args.Cancel : args.Accept + "/" + args.Cancel;
            StandIn.Print($"[alert] {args.Title}: {args.Message} [{buttons}] -> {(answer ? args.Accept ?? args.Cancel : args.Cancel)}");
            args.SetResult(answer);
        }
    }
}

namespace Xamarin.Essentials
{
    /// <summary>Xamarin.Essentials' Android start-up.</summary>
    public static class Platform
    {
        /// <summary>Starts Essentials for an activity (nothing to set up).</summary>
        public static void Init(Activity activity, Bundle bundle)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>The activity that hosts a Forms application.</summary>
    public class FormsAppCompatActivity : AppCompatActivity
    {
        /// <summary>Gets or sets the tab bar layout.</summary>
        public static int TabLayoutResource { get; set; }

        /// <summary>Gets or sets the toolbar layout.</summary>
        public static int ToolbarResource { get; set; }

        /// <summary>Loads the application: it becomes current and its main page is shown.</summary>
        protected void LoadApplication(Application application)
        {
            Application.SetCurrentApplication(application ?? throw new ArgumentNullException(nameof(application)));
            PagePlatform.Attach(application);
        }
    }

    /// <summary>Puts Forms pages into native screens.</summary>
    public static class PageExtensions
    {
        /// <summary>Wraps a page in a fragment (nothing is drawn).</summary>
        public static Fragment CreateSupportFragment(this ContentPage view, Context context) => new Fragment();
    }
}
