/*
 * Restarts the credential widget by sending its restart action to UpdateCredentialWidget. From
 * Android 8.0, StartForegroundService is used because of background start limits, and that service
 * must then call StartForeground promptly.
 */
using Android.App;
using Android.Content;
using Android.OS;
using LanmeRix.Droid.Widgets;
using LanmeRix.Services.Widget;

namespace LanmeRix.Droid.Services.Widget
{
    class CredentialWidgetService : IWidgetService
    {
        public void RestartWidget()
        {
            var context = Application.Context;
            var intent = new Intent(context, typeof(UpdateCredentialWidget));
            intent.SetAction(UpdateCredentialWidget.ActionWidgetRestart);
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                context.StartForegroundService(intent);
            }
            else
            {
                context.StartService(intent);
            }
        }
    }
}
