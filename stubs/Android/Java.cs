// Plain stand-in for Mono.Android's Java.Lang.Object, Android.Runtime and Android.Manifest, and
// for the phone itself: what it would show (toasts, dialogs, notifications, started activities
// and services) is printed as one line on standard output; the device state is shared here.
using System;

namespace Java.Lang
{
    /// <summary>Base of every Java object; nothing is held on the Java side.</summary>
    public class Object : IDisposable
    {
        /// <summary>Releases the object.</summary>
        public void Dispose()
        {
        }
    }

    /// <summary>A Java class, named after the .NET type of the app that it stands for.</summary>
    public sealed class Class : Object
    {
        private Class(string name)
        {
            Name = name;
        }

        /// <summary>Gets the class name.</summary>
        public string Name { get; }

        /// <summary>Gets the class of a type.</summary>
        public static Class FromType(Type type) => new Class(type.FullName);
    }
}

namespace Android.Runtime
{
    /// <summary>How a Java handle is owned.</summary>
    public enum JniHandleOwnership
    {
        /// <summary>Not taken over.</summary>
        DoNotTransfer = 0
    }

    /// <summary>Updates library resource ids (there are none).</summary>
    public static class ResourceIdManager
    {
        /// <summary>Does nothing.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android
{
    /// <summary>The manifest's constants.</summary>
    public sealed class Manifest
    {
        /// <summary>Permission names.</summary>
        public sealed class Permission
        {
            /// <summary>Foreground service.</summary>
            public const string ForegroundService = "android.permission.FOREGROUND_SERVICE";
            /// <summary>Approximate location.</summary>
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            /// <summary>Precise location.</summary>
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            /// <summary>Read storage.</summary>
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            /// <summary>Write storage.</summary>
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            /// <summary>Network.</summary>
            public const string Internet = "android.permission.INTERNET";
            /// <summary>Physical activity (steps).</summary>
            public const string ActivityRecognition = "android.permission.ACTIVITY_RECOGNITION";
            /// <summary>Write calendar events.</summary>
            public const string WriteCalendar = "android.permission.WRITE_CALENDAR";
            /// <summary>Exact alarms.</summary>
            public const string ScheduleExactAlarm = "android.permission.SCHEDULE_EXACT_ALARM";
            /// <summary>Post notifications.</summary>
            public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
        }
    }

    /// <summary>The phone's shared state, and the console it prints to.</summary>
    internal static class StandIn
    {
        private static readonly object _outputLock = new object();

        internal static readonly Content.PM.PackageManager PackageManager = new Content.PM.PackageManager();

        internal static readonly Content.Res.Resources Resources = new Content.Res.Resources();

        internal static void Print(string line)
        {
            lock (_outputLock)
            {
                Console.Out.WriteLine(line.Replace("\r", string.Empty).Replace('\n', ' '));
                Console.Out.Flush();
            }
        }
    }
}
