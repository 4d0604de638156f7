// Plain stand-in for AndroidX (Core, AppCompat, Fragment) and Material's AppBarLayout: notification
// building, the permission check (granted), the AppCompat activity, its action bar and fragments.
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using Uri = Android.Net.Uri;

namespace AndroidX.Core.App
{
    /// <summary>Builds notifications that work on every Android version.</summary>
    public sealed class NotificationCompat
    {
        /// <summary>High priority.</summary>
        public const int PriorityHigh = 1;

        /// <summary>A rich style of notification.</summary>
        public abstract class Style : Java.Lang.Object
        {
            internal string Text { get; set; }
        }

        /// <summary>A notification with a long text.</summary>
        public class BigTextStyle : Style
        {
            /// <summary>Sets the long text.</summary>
            public BigTextStyle BigText(string cs)
            {
                Text = cs;
                return this;
            }
        }

        /// <summary>Builds a notification.</summary>
        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();

            /// <summary>Starts a notification for a channel.</summary>
            public Builder(Context context, string channelId)
            {
            }

            /// <summary>Sets the title.</summary>
            public Builder SetContentTitle(string title) => With(() => _notification.Title = title);

            /// <summary>Sets the text.</summary>
            public Builder SetContentText(string text) => With(() => _notification.Text = text);

            /// <summary>Sets the ticker text.</summary>
            public Builder SetTicker(string tickerText) => this;

            /// <summary>Sets the category.</summary>
            public Builder SetCategory(string category) => this;

            /// <summary>Sets whether a tap removes it.</summary>
            public Builder SetAutoCancel(bool autoCancel) => this;

            /// <summary>Sets its time.</summary>
            public Builder SetWhen(long when) => this;

            /// <summary>Sets the style; a long text stands for a missing text.</summary>
            public Builder SetStyle(Style style) => With(() => _notification.Text = _notification.Text ?? style?.Text);

            /// <summary>Sets the priority.</summary>
            public Builder SetPriority(int pri) => this;

            /// <summary>Sets the small icon.</summary>
            public Builder SetSmallIcon(int icon) => this;

            /// <summary>Sets the default effects.</summary>
            public Builder SetDefaults(int defaults) => this;

            /// <summary>Sets the lock screen visibility.</summary>
            public Builder SetVisibility(int visibility) => this;

            /// <summary>Sets the sound.</summary>
            public Builder SetSound(Uri sound) => this;

            /// <summary>Sets the large icon.</summary>
            public Builder SetLargeIcon(Bitmap icon) => this;

            /// <summary>Sets what a tap starts.</summary>
            public Builder SetContentIntent(PendingIntent intent) => With(() => _notification.ContentIntent = intent);

            /// <summary>Builds the notification.</summary>
            public Notification Build() => _notification;

            private Builder With(System.Action change)
            {
                change();
                return this;
            }
        }
    }
}

namespace AndroidX.Core.Content
{
    /// <summary>Context helpers.</summary>
    public class ContextCompat : Java.Lang.Object
    {
        /// <summary>Tells whether a permission is granted: every permission is.</summary>
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }
}

namespace AndroidX.AppCompat.App
{
    /// <summary>The bar at the top of an activity.</summary>
    public class ActionBar : Java.Lang.Object
    {
        internal ActionBar()
        {
        }

        /// <summary>Shows the up button.</summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
        }

        /// <summary>Shows the up button by default.</summary>
        public void SetDefaultDisplayHomeAsUpEnabled(bool enabled)
        {
        }
    }

    /// <summary>An activity with a toolbar as action bar and fragments.</summary>
    public class AppCompatActivity : Activity
    {
        private FragmentManager _fragmentManager;

        /// <summary>Gets the action bar, once a toolbar is set.</summary>
        public ActionBar SupportActionBar { get; private set; }

        /// <summary>Gets the fragment manager.</summary>
        public FragmentManager SupportFragmentManager => _fragmentManager ?? (_fragmentManager = new FragmentManager());

        /// <summary>Uses a toolbar as the action bar.</summary>
        public void SetSupportActionBar(Toolbar toolbar)
        {
            SupportActionBar = toolbar == null ? null : new ActionBar();
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    /// <summary>A toolbar view.</summary>
    public class Toolbar : ViewGroup
    {
        /// <summary>Sets the title colour.</summary>
        public void SetTitleTextColor(int color)
        {
        }
    }
}

namespace AndroidX.Fragment.App
{
    /// <summary>A part of an activity's screen.</summary>
    public class Fragment : Java.Lang.Object
    {
    }

    /// <summary>Manages an activity's fragments.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager()
        {
        }

        /// <summary>Starts a change of fragments.</summary>
        public FragmentTransaction BeginTransaction() => new FragmentTransaction();
    }

    /// <summary>A change of fragments.</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        internal FragmentTransaction()
        {
        }

        /// <summary>Adds a fragment to a container.</summary>
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => this;

        /// <summary>Applies the change.</summary>
        public int Commit() => 0;
    }
}

namespace Google.Android.Material.AppBar
{
    /// <summary>The layout holding a toolbar.</summary>
    public class AppBarLayout : ViewGroup
    {
    }
}
