// Plain stand-in for Google Play services (GoogleApiAvailability), Firebase (messaging and
// instance id), Plugin.CurrentActivity and AndroidHUD. Play services are available; topic
// subscriptions and the loading overlay print one line each; a test builds a RemoteMessage to
// hand to a messaging service.
using System.Collections.Generic;
using Android;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Gms.Common
{
    /// <summary>Result codes of Play services.</summary>
    public sealed class ConnectionResult
    {
        /// <summary>Play services are available.</summary>
        public const int Success = 0;
    }

    /// <summary>Checks that Play services are there.</summary>
    public class GoogleApiAvailability : Java.Lang.Object
    {
        private GoogleApiAvailability()
        {
        }

        /// <summary>Gets the checker.</summary>
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        /// <summary>Tells whether Play services are available: they are.</summary>
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;

        /// <summary>Tells whether the user can fix an error.</summary>
        public bool IsUserResolvableError(int errorCode) => false;
    }
}

namespace Firebase.Messaging
{
    /// <summary>Receives push messages.</summary>
    public class FirebaseMessagingService : Service
    {
        /// <summary>Called for each message received.</summary>
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }

    /// <summary>A push message: its data and its notification block.</summary>
    public sealed class RemoteMessage : Java.Lang.Object
    {
        private readonly Notification _notification;

        /// <summary>Creates a message as it would arrive (for a host or tests).</summary>
        public RemoteMessage(IDictionary<string, string> data, Notification notification)
        {
            Data = data ?? new Dictionary<string, string>();
            _notification = notification;
        }

        /// <summary>Gets the data payload.</summary>
        public IDictionary<string, string> Data { get; }

        /// <summary>Gets the notification block, or null.</summary>
        public Notification GetNotification() => _notification;

        /// <summary>The notification block of a message.</summary>
        public sealed class Notification : Java.Lang.Object
        {
            /// <summary>Creates a notification block (for a host or tests).</summary>
            public Notification(string tag, string title, string body, string clickAction)
            {
                Tag = tag;
                Title = title;
                Body = body;
                ClickAction = clickAction;
            }

            /// <summary>Gets the tag.</summary>
            public string Tag { get; }

            /// <summary>Gets the title.</summary>
            public string Title { get; }

            /// <summary>Gets the body.</summary>
            public string Body { get; }

            /// <summary>Gets the action of a tap.</summary>
            public string ClickAction { get; }
        }
    }

    /// <summary>Topic subscriptions; each prints "[firebase] subscribe topic".</summary>
    public sealed class FirebaseMessaging : Java.Lang.Object
    {
        private FirebaseMessaging()
        {
        }

        /// <summary>Gets the messaging client.</summary>
        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        /// <summary>Subscribes to a topic.</summary>
        public void SubscribeToTopic(string topic) => StandIn.Print("[firebase] subscribe " + topic);

        /// <summary>Unsubscribes from a topic.</summary>
        public void UnsubscribeFromTopic(string topic) => StandIn.Print("[firebase] unsubscribe " + topic);
    }
}

namespace Firebase.Iid
{
    /// <summary>Told when the device token changes.</summary>
    public class FirebaseInstanceIdService : Service
    {
        /// <summary>Called when a new token is issued.</summary>
        public virtual void OnTokenRefresh()
        {
        }
    }

    /// <summary>The device's identity for push messages.</summary>
    public sealed class FirebaseInstanceId : Java.Lang.Object
    {
        private FirebaseInstanceId()
        {
        }

        /// <summary>Gets the instance.</summary>
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        /// <summary>Gets or sets the device token (a test may set it).</summary>
        public string Token { get; set; } = "local-device-token";
    }
}

namespace Plugin.CurrentActivity
{
    /// <summary>The activity in front.</summary>
    public interface ICurrentActivity
    {
        /// <summary>Gets or sets the activity in front.</summary>
        Activity Activity { get; set; }

        /// <summary>Starts tracking from an activity.</summary>
        void Init(Activity activity, Bundle bundle);
    }

    /// <summary>Gives the current activity tracker.</summary>
    public static class CrossCurrentActivity
    {
        /// <summary>Gets the tracker.</summary>
        public static ICurrentActivity Current { get; } = new CurrentActivity();

        private sealed class CurrentActivity : ICurrentActivity
        {
            public Activity Activity { get; set; }

            public void Init(Activity activity, Bundle bundle) => Activity = activity;
        }
    }
}

namespace AndroidHUD
{
    /// <summary>Dimming behind the overlay.</summary>
    public enum MaskType
    {
        /// <summary>A black mask.</summary>
        Black = 3
    }

    /// <summary>A loading overlay; showing prints "[hud] show text", dismissing "[hud] dismiss".</summary>
    public sealed class AndHUD
    {
        private AndHUD()
        {
        }

        /// <summary>Gets the overlay.</summary>
        public static AndHUD Shared { get; } = new AndHUD();

        /// <summary>Shows the overlay; a progress of -1 spins until dismissed.</summary>
        public void Show(Context context, string status = null, int progress = -1, MaskType maskType = MaskType.Black)
        {
            StandIn.Print(("[hud] show " + status).TrimEnd());
        }

        /// <summary>Hides the overlay.</summary>
        public void Dismiss(Context context = null) => StandIn.Print("[hud] dismiss");
    }
}
