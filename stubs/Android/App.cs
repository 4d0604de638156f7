// Plain stand-in for Mono.Android's Android.App: activities, the application, services, the
// manifest attributes, alert dialogs and notifications, which print one line instead of being
// drawn. Instrumentation is how a host program drives an activity, as the system does.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Xamarin.Forms.Platform.Android;

namespace Android.App
{
    /// <summary>A screen of the app.</summary>
    public class Activity : ContextThemeWrapper
    {
        private Window _window;

        /// <summary>Gets or sets the intent that started it.</summary>
        public Intent Intent { get; set; }

        /// <summary>Gets or sets the requested orientation.</summary>
        public ScreenOrientation RequestedOrientation { get; set; }

        /// <summary>Gets the window.</summary>
        public Window Window => _window ?? (_window = new Window());

        /// <summary>Called on creation; tells the lifecycle callbacks.</summary>
        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
            Application.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));
        }

        /// <summary>Called when a new intent reaches the running activity.</summary>
        protected internal virtual void OnNewIntent(Intent intent)
        {
        }

        /// <summary>Called with the result of a started activity.</summary>
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        /// <summary>Closes the activity: prints "[activity] finish type".</summary>
        public void Finish() => StandIn.Print("[activity] finish " + GetType().FullName);

        /// <summary>Asks for permissions (all are granted): prints them.</summary>
        public void RequestPermissions(string[] permissions, int requestCode) => StandIn.Print("[permissions] " + string.Join(", ", permissions));

        /// <summary>Never: nothing was denied before.</summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;

        /// <summary>Finds a view; no layout is inflated, so none.</summary>
        public T FindViewById<T>(int id)
            where T : View => null;

        /// <summary>Sets the content layout (not inflated).</summary>
        public void SetContentView(int layoutResID)
        {
        }
    }

    /// <summary>Calls an activity's lifecycle as the system does (for a host or tests).</summary>
    public class Instrumentation : Java.Lang.Object
    {
        /// <summary>Creates the activity, as a launcher tap does.</summary>
        public void CallActivityOnCreate(Activity activity, Bundle icicle)
        {
            activity.Intent = activity.Intent ?? new Intent("android.intent.action.MAIN");
            PlatformServices.RunOnMainThread(() => activity.OnCreate(icicle));
        }

        /// <summary>Hands a new intent to a running activity.</summary>
        public void CallActivityOnNewIntent(Activity activity, Intent intent) => PlatformServices.RunOnMainThread(() => activity.OnNewIntent(intent));
    }

    /// <summary>The app's process-wide state.</summary>
    public class Application : ContextWrapper
    {
        private static Application _current;
        private readonly List<IActivityLifecycleCallbacks> _callbacks = new List<IActivityLifecycleCallbacks>();

        internal Application()
        {
            _current = this;
        }

        /// <summary>Creates the application, as the system does at process start.</summary>
        protected Application(IntPtr javaReference, JniHandleOwnership transfer)
            : this()
        {
        }

        /// <summary>Gets the application context (the last one created, or a plain one).</summary>
        public static Context Context => _current ?? new Application();

        /// <summary>Called when the process starts.</summary>
        public virtual void OnCreate()
        {
        }

        /// <summary>Called when the process ends.</summary>
        public virtual void OnTerminate()
        {
        }

        /// <summary>Registers for every activity's lifecycle.</summary>
        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => _callbacks.Add(callback);

        /// <summary>Unregisters lifecycle callbacks.</summary>
        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => _callbacks.Remove(callback);

        internal static void Dispatch(Action<IActivityLifecycleCallbacks> call)
        {
            foreach (var callback in _current?._callbacks.ToArray() ?? new IActivityLifecycleCallbacks[0])
            {
                call(callback);
            }
        }

        /// <summary>Told of every activity's lifecycle.</summary>
        public interface IActivityLifecycleCallbacks
        {
            /// <summary>Created.</summary>
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);

            /// <summary>Destroyed.</summary>
            void OnActivityDestroyed(Activity activity);

            /// <summary>Paused.</summary>
            void OnActivityPaused(Activity activity);

            /// <summary>Resumed.</summary>
            void OnActivityResumed(Activity activity);

            /// <summary>Saving its state.</summary>
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);

            /// <summary>Started.</summary>
            void OnActivityStarted(Activity activity);

            /// <summary>Stopped.</summary>
            void OnActivityStopped(Activity activity);
        }
    }

    /// <summary>A background component; the app's services are created and run as the system would.</summary>
    public abstract class Service : ContextWrapper
    {
        private static readonly Dictionary<Type, Service> _running = new Dictionary<Type, Service>();
        private static int _startId;

        /// <summary>Called once, when the service is created.</summary>
        public virtual void OnCreate()
        {
        }

        /// <summary>Called on every start with its intent.</summary>
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.NotSticky;

        /// <summary>Called when the service is stopped.</summary>
        public virtual void OnDestroy()
        {
        }

        /// <summary>Gives a client a channel to the service; none by default.</summary>
        public virtual IBinder OnBind(Intent intent) => null;

        /// <summary>Shows the service's notification while it runs: prints "[service] foreground id title".</summary>
        public void StartForeground(int id, Notification notification) => StandIn.Print($"[service] foreground {id} {notification.Title}");

        /// <summary>Stops the service.</summary>
        public void StopSelf() => Stop(GetType());

        internal static void Start(Intent intent)
        {
            var type = intent.ComponentType;
            if (type == null || !typeof(Service).IsAssignableFrom(type))
            {
                return;
            }

            if (!_running.TryGetValue(type, out var service))
            {
                service = (Service)Activator.CreateInstance(type);
                _running[type] = service;
                service.OnCreate();
            }

            service.OnStartCommand(intent, StartCommandFlags.None, ++_startId);
        }

        internal static bool Stop(Type type)
        {
            if (type == null || !_running.TryGetValue(type, out var service))
            {
                return false;
            }

            _running.Remove(type);
            service.OnDestroy();
            return true;
        }
    }

    /// <summary>What the system does with a service it had to stop.</summary>
    public enum StartCommandResult
    {
        /// <summary>Leave it stopped.</summary>
        NotSticky = 2,

        /// <summary>Start it again.</summary>
        Sticky = 1
    }

    /// <summary>How a start was delivered.</summary>
    [Flags]
    public enum StartCommandFlags
    {
        /// <summary>A plain start.</summary>
        None = 0
    }

    /// <summary>Declares an activity.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        /// <summary>Gets or sets the title.</summary>
        public string Label { get; set; }

        /// <summary>Gets or sets the icon.</summary>
        public string Icon { get; set; }

        /// <summary>Gets or sets the theme.</summary>
        public string Theme { get; set; }

        /// <summary>Gets or sets whether the launcher starts it.</summary>
        public bool MainLauncher { get; set; }

        /// <summary>Gets or sets the orientation.</summary>
        public ScreenOrientation ScreenOrientation { get; set; }

        /// <summary>Gets or sets the changes it handles itself.</summary>
        public ConfigChanges ConfigurationChanges { get; set; }

        /// <summary>Gets or sets the launch mode.</summary>
        public LaunchMode LaunchMode { get; set; }
    }

    /// <summary>Declares the application class.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    /// <summary>Declares a service.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        /// <summary>Gets or sets whether other apps may start it.</summary>
        public bool Exported { get; set; }

        /// <summary>Gets or sets whether it is enabled.</summary>
        public bool Enabled { get; set; }
    }

    /// <summary>Declares the intents a component answers.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        /// <summary>Declares the actions.</summary>
        public IntentFilterAttribute(string[] actions)
        {
        }
    }

    /// <summary>Result of an activity.</summary>
    public enum Result
    {
        /// <summary>Succeeded.</summary>
        Ok = -1
    }

    /// <summary>A window over the activity.</summary>
    public class Dialog : Java.Lang.Object
    {
        private readonly string _text;

        internal Dialog(string text)
        {
            _text = text;
        }

        /// <summary>Shows the dialog: prints its line.</summary>
        public void Show() => StandIn.Print(_text);
    }

    /// <summary>A dialog shown as "[dialog] title: message [buttons]"; no button is pressed.</summary>
    public class AlertDialog : Dialog
    {
        private AlertDialog(string text)
            : base(text)
        {
        }

        /// <summary>Builds an alert dialog.</summary>
        public class Builder : Java.Lang.Object
        {
            private readonly List<string> _buttons = new List<string>();
            private string _title;
            private string _message;

            /// <summary>Starts a dialog.</summary>
            public Builder(Context context)
            {
            }

            /// <summary>Sets the title.</summary>
            public Builder SetTitle(string title) => With(() => _title = title);

            /// <summary>Sets the message.</summary>
            public Builder SetMessage(string message) => With(() => _message = message);

            /// <summary>Sets whether back closes it.</summary>
            public Builder SetCancelable(bool cancelable) => this;

            /// <summary>Adds the positive button.</summary>
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => With(() => _buttons.Insert(0, text));

            /// <summary>Adds the negative button.</summary>
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => With(() => _buttons.Add(text));

            /// <summary>Creates the dialog.</summary>
            public AlertDialog Create() => new AlertDialog($"[dialog] {_title}: {_message} [{string.Join("/", _buttons)}]");

            /// <summary>Creates and shows the dialog.</summary>
            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }

            private Builder With(Action change)
            {
                change();
                return this;
            }
        }
    }

    /// <summary>A notification, as NotificationCompat builds it.</summary>
    public class Notification : Java.Lang.Object
    {
        /// <summary>Category of a message.</summary>
        public const string CategoryMessage = "msg";

        internal string Title { get; set; }

        internal string Text { get; set; }

        internal PendingIntent ContentIntent { get; set; }
    }

    /// <summary>Importance of a channel.</summary>
    public enum NotificationImportance
    {
        /// <summary>No sound.</summary>
        Low = 2
    }

    /// <summary>Lock screen visibility.</summary>
    public enum NotificationVisibility
    {
        /// <summary>Without its content.</summary>
        Private = 0
    }

    /// <summary>Default effects.</summary>
    [Flags]
    public enum NotificationDefaults
    {
        /// <summary>Sound.</summary>
        Sound = 1,

        /// <summary>Vibration.</summary>
        Vibrate = 2
    }

    /// <summary>A channel for notifications.</summary>
    public class NotificationChannel : Java.Lang.Object
    {
        /// <summary>Creates a channel.</summary>
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
        }

        /// <summary>Gets or sets the lock screen visibility.</summary>
        public NotificationVisibility LockscreenVisibility { get; set; }
    }

    /// <summary>Posts notifications, each printed as "[notification] id title: text".</summary>
    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Shared = new NotificationManager();

        private NotificationManager()
        {
        }

        /// <summary>Gets the intent that a tap on the last posted notification starts, or null (for a host or tests).</summary>
        public Intent LastContentIntent { get; private set; }

        /// <summary>Gets the notification manager.</summary>
        public static NotificationManager FromContext(Context context) => Shared;

        /// <summary>The user allows notifications.</summary>
        public bool AreNotificationsEnabled() => true;

        /// <summary>Creates a channel.</summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
        }

        /// <summary>Posts a notification.</summary>
        public void Notify(int id, Notification notification)
        {
            LastContentIntent = notification.ContentIntent?.Intent;
            StandIn.Print($"[notification] {id} {notification.Title}: {notification.Text}");
        }
    }

    /// <summary>Flags of a pending intent.</summary>
    [Flags]
    public enum PendingIntentFlags
    {
        /// <summary>Cannot be changed.</summary>
        Immutable = 0x4000000,

        /// <summary>Replace existing extras.</summary>
        UpdateCurrent = 0x8000000
    }

    /// <summary>An intent the system starts later.</summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Intent intent)
        {
            Intent = intent;
        }

        internal Intent Intent { get; }

        /// <summary>Wraps an intent that starts an activity.</summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);
    }
}
