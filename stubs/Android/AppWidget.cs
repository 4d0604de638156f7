// Plain stand-in for Mono.Android's home-screen widgets (Android.Appwidget, RemoteViews): what a
// widget would show is printed as one line, "[widget] provider: texts, picture".
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace Android.Appwidget
{
    /// <summary>Updates the app's widgets on the home screen.</summary>
    public sealed class AppWidgetManager : Java.Lang.Object
    {
        private static readonly AppWidgetManager Shared = new AppWidgetManager();

        private AppWidgetManager()
        {
        }

        /// <summary>Gets the manager.</summary>
        public static AppWidgetManager GetInstance(Context context) => Shared;

        /// <summary>Shows <paramref name="views"/> in every widget of the provider.</summary>
        public void UpdateAppWidget(ComponentName provider, RemoteViews views) =>
            StandIn.Print($"[widget] {provider.ClassName}: {views.Describe()}");
    }

    /// <summary>Receives the updates of the app's widgets.</summary>
    public abstract class AppWidgetProvider : BroadcastReceiver
    {
        /// <summary>Widgets need new content.</summary>
        public virtual void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
        {
        }

        /// <summary>Hands an update on to <see cref="OnUpdate"/>.</summary>
        public override void OnReceive(Context context, Intent intent) => OnUpdate(context, AppWidgetManager.GetInstance(context), new int[0]);
    }
}

namespace Android.Widget
{
    /// <summary>The content of a widget, as a layout and the values given to its views.</summary>
    public sealed class RemoteViews : Java.Lang.Object
    {
        private readonly SortedDictionary<int, string> _values = new SortedDictionary<int, string>();

        /// <summary>Uses the layout <paramref name="layoutId"/> of the package.</summary>
        public RemoteViews(string packageName, int layoutId)
        {
        }

        /// <summary>Sets the text of a TextView.</summary>
        public void SetTextViewText(int viewId, string text) => _values[viewId] = text;

        /// <summary>Sets the image of an ImageView.</summary>
        public void SetImageViewBitmap(int viewId, Bitmap bitmap) => _values[viewId] = $"picture of {bitmap.Length} bytes";

        internal string Describe() => string.Join(", ", _values.Values.Select(v => $"'{v}'"));
    }
}
