// Plain stand-in for Mono.Android's Android.Content, .Content.PM and .Content.Res: contexts,
// intents, receivers, the package manager and the resources. Starting an activity or a service
// prints one line, and a service of the app is then created and handed the intent, as the system
// does; permissions are granted; the app is version "1.0"; an intent with an action has an
// activity to handle it; the screen is in day mode.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Hardware;
using Uri = Android.Net.Uri;

namespace Android.Content
{
    /// <summary>The app's environment: package, resources, system services.</summary>
    public abstract class Context : Java.Lang.Object
    {
        /// <summary>Name of the notification service.</summary>
        public const string NotificationService = "notification";

        /// <summary>Gets the package manager.</summary>
        public PackageManager PackageManager => StandIn.PackageManager;

        /// <summary>Gets the app's package name.</summary>
        public string PackageName => "com.lanmerix.droid";

        /// <summary>Gets the app's resources.</summary>
        public Resources Resources => StandIn.Resources;

        /// <summary>Gets the content resolver.</summary>
        public ContentResolver ContentResolver => new ContentResolver();

        /// <summary>Starts an activity: prints "[intent] action data component extras".</summary>
        public void StartActivity(Intent intent) => StandIn.Print("[intent] " + intent.Describe());

        /// <summary>Starts a service: prints "[service] start component".</summary>
        public ComponentName StartService(Intent intent) => Start(intent, string.Empty);

        /// <summary>Starts a foreground service: prints "[service] start component (foreground)".</summary>
        public ComponentName StartForegroundService(Intent intent) => Start(intent, " (foreground)");

        /// <summary>Stops a service: prints "[service] stop component" and destroys it when it runs.</summary>
        public bool StopService(Intent intent)
        {
            StandIn.Print("[service] stop " + intent.Component);
            return Service.Stop(intent.ComponentType);
        }

        /// <summary>Every permission is granted.</summary>
        public Permission CheckSelfPermission(string permission) => Permission.Granted;

        /// <summary>Name of the sensor service.</summary>
        public const string SensorService = "sensor";

        /// <summary>Gets a system service: the notification or the sensor service.</summary>
        public Java.Lang.Object GetSystemService(string name) =>
            name == NotificationService ? NotificationManager.Shared : name == SensorService ? SensorManager.Shared : null;

        /// <summary>
        /// As the system does: prints "[service] start …", creates the app's service the first time
        /// and hands it the intent.
        /// </summary>
        private ComponentName Start(Intent intent, string how)
        {
            StandIn.Print("[service] start " + intent.Describe() + how);
            Service.Start(intent);
            return new ComponentName();
        }
    }

    /// <summary>A context that hands its work on; all share the phone's state.</summary>
    public class ContextWrapper : Context
    {
    }

    /// <summary>Names a started component.</summary>
    public sealed class ComponentName : Java.Lang.Object
    {
        internal ComponentName()
        {
        }

        /// <summary>Names a component of the app.</summary>
        public ComponentName(Context context, Java.Lang.Class type)
        {
            ClassName = type.Name;
        }

        internal string ClassName { get; }
    }

    /// <summary>A request to start a component: action, data, extras.</summary>
    public class Intent : Java.Lang.Object
    {
        /// <summary>Booted.</summary>
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";

        /// <summary>Booted, still locked.</summary>
        public const string ActionLockedBootCompleted = "android.intent.action.LOCKED_BOOT_COMPLETED";

        /// <summary>The app was updated.</summary>
        public const string ActionMyPackageReplaced = "android.intent.action.MY_PACKAGE_REPLACED";

        /// <summary>Insert an item.</summary>
        public const string ActionInsert = "android.intent.action.INSERT";

        /// <summary>Creates an intent with an action.</summary>
        public Intent(string action)
        {
            Action = action;
        }

        /// <summary>Creates an intent for a component of the app.</summary>
        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
            Component = type.FullName;
        }

        internal Type ComponentType { get; }

        /// <summary>Gets the extras, or null when none were put.</summary>
        public Bundle Extras { get; private set; }

        /// <summary>Gets the data address.</summary>
        public Uri Data { get; private set; }

        /// <summary>Gets the action.</summary>
        public string Action { get; private set; }

        internal string Component { get; }

        /// <summary>Adds a text extra.</summary>
        public Intent PutExtra(string name, string value) => Put(name, value);

        /// <summary>Adds a number extra.</summary>
        public Intent PutExtra(string name, int value) => Put(name, value);

        /// <summary>Adds a long extra.</summary>
        public Intent PutExtra(string name, long value) => Put(name, value);

        /// <summary>Adds a yes/no extra.</summary>
        public Intent PutExtra(string name, bool value) => Put(name, value);

        /// <summary>Sets the data address.</summary>
        public Intent SetData(Uri data)
        {
            Data = data;
            return this;
        }

        /// <summary>Sets the action.</summary>
        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        /// <summary>Adds launch flags.</summary>
        public Intent AddFlags(ActivityFlags flags) => this;

        internal string Describe()
        {
            var extras = Extras?.Values.Select(e => e.Key + "=" + e.Value);
            var parts = new[] { Action, Data?.ToString(), Component, extras == null ? null : string.Join(", ", extras) };
            return string.Join(" ", parts.Where(p => !string.IsNullOrEmpty(p)));
        }

        private Intent Put(string name, object value)
        {
            Extras = Extras ?? new Bundle();
            Extras.Values[name] = value;
            return this;
        }
    }

    /// <summary>Launch flags.</summary>
    [Flags]
    public enum ActivityFlags
    {
        /// <summary>Finish the activities above.</summary>
        ClearTop = 0x4000000,

        /// <summary>Reuse the target on top.</summary>
        SingleTop = 0x20000000
    }

    /// <summary>Declares a broadcast receiver.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        /// <summary>Gets or sets whether other apps may send to it.</summary>
        public bool Exported { get; set; }

        /// <summary>Gets or sets whether it runs before unlock.</summary>
        public bool DirectBootAware { get; set; }
    }

    /// <summary>Receives broadcast intents.</summary>
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        /// <summary>Handles a broadcast.</summary>
        public abstract void OnReceive(Context context, Intent intent);
    }

    /// <summary>Arguments of a dialog button click.</summary>
    public class DialogClickEventArgs : EventArgs
    {
    }

    /// <summary>Opens content by address.</summary>
    public sealed class ContentResolver : Java.Lang.Object
    {
        internal ContentResolver()
        {
        }

        /// <summary>Opens a file address (file:// or a path); there are no other providers.</summary>
        public Stream OpenInputStream(Uri uri)
        {
            var text = uri.ToString();
            var path = text.StartsWith("file:", StringComparison.Ordinal) ? new System.Uri(text).LocalPath : text;
            return File.Exists(path) ? File.OpenRead(path) : throw new FileNotFoundException("No content provider: " + text);
        }
    }
}

namespace Android.Content.PM
{
    /// <summary>Whether a permission is granted.</summary>
    public enum Permission
    {
        /// <summary>Granted.</summary>
        Granted = 0
    }

    /// <summary>Screen orientation.</summary>
    public enum ScreenOrientation
    {
        /// <summary>Any.</summary>
        Unspecified = -1,

        /// <summary>Portrait.</summary>
        Portrait = 1
    }

    /// <summary>Configuration changes an activity handles itself.</summary>
    [Flags]
    public enum ConfigChanges
    {
        /// <summary>Orientation.</summary>
        Orientation = 0x80,

        /// <summary>Screen size.</summary>
        ScreenSize = 0x400
    }

    /// <summary>How an activity is launched.</summary>
    public enum LaunchMode
    {
        /// <summary>Reuse it when on top.</summary>
        SingleTop = 1
    }

    /// <summary>Flags of package queries.</summary>
    [Flags]
    public enum PackageInfoFlags
    {
        /// <summary>Only default-category activities.</summary>
        MatchDefaultOnly = 0x10000
    }

    /// <summary>An installed package.</summary>
    public sealed class PackageInfo : Java.Lang.Object
    {
        /// <summary>Gets the version shown to the user.</summary>
        public string VersionName { get; internal set; }
    }

    /// <summary>An activity that can handle an intent.</summary>
    public sealed class ResolveInfo : Java.Lang.Object
    {
    }

    /// <summary>Answers questions about installed packages.</summary>
    public sealed class PackageManager : Java.Lang.Object
    {
        internal PackageManager()
        {
        }

        /// <summary>Feature of a hardware step counter.</summary>
        public const string FeatureSensorStepCounter = "android.hardware.sensor.stepcounter";

        /// <summary>Feature of a hardware step detector.</summary>
        public const string FeatureSensorStepDetector = "android.hardware.sensor.stepdetector";

        /// <summary>Whether the phone has a feature: the step sensors when it has a step counter.</summary>
        public bool HasSystemFeature(string name) =>
            (name == FeatureSensorStepCounter || name == FeatureSensorStepDetector) && SensorManager.Shared.GetDefaultSensor(SensorType.StepCounter) != null;

        /// <summary>Gets a package; the app is version "1.0".</summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo { VersionName = "1.0" };

        /// <summary>Lists the activities for an intent: one when it has an action.</summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            return string.IsNullOrEmpty(intent.Action) ? new List<ResolveInfo>() : new List<ResolveInfo> { new ResolveInfo() };
        }

        /// <summary>Lists the activities for an intent (API 33).</summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, ResolveInfoFlags flags) => QueryIntentActivities(intent, 0);

        /// <summary>Flags of activity queries (API 33).</summary>
        public sealed class ResolveInfoFlags : Java.Lang.Object
        {
            private ResolveInfoFlags()
            {
            }

            /// <summary>Wraps flag bits.</summary>
            public static ResolveInfoFlags Of(long value) => new ResolveInfoFlags();
        }
    }
}

namespace Android.Content.Res
{
    /// <summary>UI mode bits.</summary>
    [Flags]
    public enum UiMode
    {
        /// <summary>Night mode off.</summary>
        NightNo = 0x10,

        /// <summary>Night mode on.</summary>
        NightYes = 0x20,

        /// <summary>Night bits.</summary>
        NightMask = 0x30
    }

    /// <summary>The device configuration.</summary>
    public sealed class Configuration : Java.Lang.Object
    {
        /// <summary>Gets or sets the UI mode; day unless a test sets night.</summary>
        public UiMode UiMode { get; set; } = UiMode.NightNo;
    }

    /// <summary>The app's resources.</summary>
    public sealed class Resources : Java.Lang.Object
    {
        internal Resources()
        {
        }

        /// <summary>Gets the configuration.</summary>
        public Configuration Configuration { get; } = new Configuration();

        /// <summary>Gets the screen metrics.</summary>
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
    }
}
