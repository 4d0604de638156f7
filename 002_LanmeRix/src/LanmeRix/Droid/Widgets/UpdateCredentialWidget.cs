using System;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using AndroidX.Core.App;
using Plugin.Settings;

namespace LanmeRix.Droid.Widgets
{
    /// <summary>
    /// Started by CredentialWidgetService: on the WIDGET_RESTART action it shows the credential
    /// kept in the settings (name, affiliate number and picture) on the home-screen widget.
    /// </summary>
    [Service(Exported = false)]
    public class UpdateCredentialWidget : Service
    {
        public const string ActionWidgetRestart = "mx.gob.drasanix.action.WIDGET_RESTART";

        private const int NotificationId = 2002;
        private const string ChannelId = "id_credencial";
        private const string SettingsFile = "group.mx.gob.drasanix";

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // Started in the foreground from API 26, so it must show its notification at once.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                MainApplication.CreateNotificationChannel(this, ChannelId, "Credencial");
                StartForeground(NotificationId, new NotificationCompat.Builder(this, ChannelId)
                    .SetContentTitle("Actualizando credencial")
                    .SetSmallIcon(Resource.Drawable.drasanix2019_logo_2x)
                    .Build());
            }

            if (intent?.Action == ActionWidgetRestart)
            {
                UpdateWidget();
            }

            StopSelf();
            return StartCommandResult.NotSticky;
        }

        /// <summary>
        /// After a logout the credential keys are gone, so the widget is left empty.
        /// </summary>
        private void UpdateWidget()
        {
            var settings = CrossSettings.Current;
            var views = new RemoteViews(PackageName, Resource.Layout.credential_widget);
            views.SetTextViewText(Resource.Id.credential_name, settings.GetValueOrDefault("CredentialName", string.Empty, SettingsFile));
            views.SetTextViewText(Resource.Id.credential_number, settings.GetValueOrDefault("CredentialAffiliateNumber", string.Empty, SettingsFile));

            var picture = settings.GetValueOrDefault("CredentialPicture", string.Empty, SettingsFile);
            if (!string.IsNullOrEmpty(picture))
            {
                var bytes = Convert.FromBase64String(picture);
                views.SetImageViewBitmap(Resource.Id.credential_picture, BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length));
            }

            AppWidgetManager.GetInstance(this).UpdateAppWidget(new ComponentName(this, Java.Lang.Class.FromType(typeof(CredentialWidget))), views);
        }
    }
}
