using Android.App;
using Android.Appwidget;
using Android.Content;
using LanmeRix.Droid.Services.Widget;

namespace LanmeRix.Droid.Widgets
{
    /// <summary>
    /// The home-screen credential widget (layout credential_widget); its content comes from
    /// UpdateCredentialWidget.
    /// </summary>
    [BroadcastReceiver(Exported = false)]
    [IntentFilter(new[] { "android.appwidget.action.APPWIDGET_UPDATE" })]
    public class CredentialWidget : AppWidgetProvider
    {
        public override void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
        {
            new CredentialWidgetService().RestartWidget();
        }
    }
}
