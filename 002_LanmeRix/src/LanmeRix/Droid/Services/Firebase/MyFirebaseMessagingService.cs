/*
 * Handles incoming Firebase messages. Each non-null message is shown as a system notification,
 * saved as an unread row in the local notifications table, and counted on the app badge. A data
 * payload with id, title and body takes precedence over the notification payload. Image and action
 * are optional; the image is read only from data. The static counter gives each notification
 * posted in this process its own id, so a new one never replaces an earlier one.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using AndroidX.Core.App;
using Firebase.Messaging;
using LanmeRix.Constants;
using LanmeRix.Database.Helpers;
using LanmeRix.Services.Badge;
using LanmeRix.Services.Message;
using LanmeRix.Services.Session;
using Xamarin.Forms;
using Exception = System.Exception;
using Color = Xamarin.Forms.Color;

namespace LanmeRix.Droid.Services.Firebase
{
    [Service(Exported = true, Enabled = true)]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        // Starts at 0 and is not persisted, so numbering restarts with each process.
        private static int _notificationId;

        private const string _notificationsChannelId = "id_notificaciones";
        private const string _notificationsChannellName = "Notificaciones";

        public override void OnMessageReceived(RemoteMessage message)
        {
            if (message != null)
            {
                var notification = message.GetNotification();
                // Stays -1 only when no payload matches; int.TryParse sets 0 when the text is not
                // a number.
                int id = -1;
                string title, body;
                var imageUrl = "";
                var action = "";

                // Checked first, so a message with both payloads uses the data values.
                if (IsNotificationDataValid(message.Data))
                {
                    int.TryParse(message.Data["id"], out id);
                    title = message.Data["title"];
                    body = message.Data["body"];

                    if (message.Data.ContainsKey("image")) imageUrl = message.Data["image"];
                    if (message.Data.ContainsKey("action")) action = message.Data["action"];

                    ShowNotification(id, title, body, action);
                    SaveNotification(title, body, action, imageUrl);
                }
                else if (notification != null)
                {
                    // Here the tag serves as the id, and a null ClickAction becomes an empty
                    // action; the image stays empty.
                    int.TryParse(notification.Tag, out id);
                    title = notification.Title;
                    body = notification.Body;
                    action = notification.ClickAction ?? "";

                    ShowNotification(id, title, body, action);
                    SaveNotification(title, body, action, imageUrl);
                }

                // Runs for every non-null message, including one that matched neither branch.
                SetBadge();
            }
        }

        private void SetBadge()
        {
            var badgeCounter = DependencyService.Get<IBadgeService>().GetBadgeCounter();
            DependencyService.Get<IBadgeService>().SetBadgeCounter(badgeCounter + 1);

            // The badge is drawn on the first toolbar item only when the home page is shown and has
            // items.
            var page = ((Xamarin.Forms.Application.Current?.MainPage as MasterDetailPage)?.Detail as NavigationPage)?.RootPage;
            if (page != null && page.ToolbarItems.Count > 0)
            {
                DependencyService.Get<IBadgeService>().SetBadge(page, page.ToolbarItems.First(), Color.Red,
                    Color.White);
            }
        }

        // Only these three keys are required; image and action may be absent.
        private bool IsNotificationDataValid(IDictionary<string, string> data)
        {
            return data.ContainsKey("id") && data.ContainsKey("title") && data.ContainsKey("body");
        }

        private void ShowNotification(int id, string title, string body, string action)
        {
            var intent = new Intent(this, typeof(MainActivity));
            // With SingleTop and ClearTop, a running MainActivity at the top receives the intent
            // instead of a new instance being stacked.
            intent.AddFlags(ActivityFlags.SingleTop | ActivityFlags.ClearTop);
            intent.PutExtra(NotificationConstants.EXTRA_ID, id);
            intent.PutExtra(NotificationConstants.EXTRA_TITLE, title);
            intent.PutExtra(NotificationConstants.EXTRA_BODY, body);
            intent.PutExtra(NotificationConstants.EXTRA_ACTION, action);
            // An empty action gives an empty data URI.
            intent.SetData(Uri.Parse(action));
            intent.SetAction("android.intent.action.VIEW");

            // Android 12 and later require an explicit mutability flag; the intent is made
            // immutable there.
            var pendingIntentFlags = Build.VERSION.SdkInt >= BuildVersionCodes.S ?
                PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent :
                PendingIntentFlags.UpdateCurrent;

            // With request code 0 and UpdateCurrent, notifications whose intents match (same data
            // URI) share one PendingIntent, and its extras are overwritten by the latest message.
            var pendingIntent = PendingIntent.GetActivity(this, 0, intent, pendingIntentFlags);

            // Before Android 8.0 nothing is posted, but the message is still saved and the badge
            // still updated.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                // The channel is created before the builder uses its id.
                MainApplication.CreateNotificationChannel(this, _notificationsChannelId, _notificationsChannellName);

                var notificationBuilder = new NotificationCompat.Builder(this, _notificationsChannelId)
                    .SetContentTitle(title)
                    .SetAutoCancel(true)
                    .SetTicker(title)
                    .SetWhen(0)
                    .SetStyle(new NotificationCompat.BigTextStyle().BigText(body))
                    .SetContentText(body)
                    .SetPriority(NotificationCompat.PriorityHigh)
                    .SetSmallIcon(GetNotificationSmallIcon(id))
                    .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification))
                    .SetDefaults((int)(NotificationDefaults.Sound | NotificationDefaults.Vibrate))
                    .SetLargeIcon(BitmapFactory.DecodeResource(Resources, Resource.Drawable.drasanix2019_logo_2x))
                    .SetVisibility((int)NotificationVisibility.Private)
                    .SetCategory(Notification.CategoryMessage)
                    .SetContentIntent(pendingIntent);

                var notificationManager = NotificationManager.FromContext(this);
                // When the user has turned notifications off, nothing is posted and the id counter
                // does not advance.
                if (notificationManager.AreNotificationsEnabled())
                {
                    // Post-increment: the first notification in a process gets id 0.
                    notificationManager.Notify(_notificationId++, notificationBuilder.Build());
                }
            }
        }

        // The appointment and notification ids pick special icons; any other id uses the logo.
        private int GetNotificationSmallIcon(int notificationId)
        {
            switch (notificationId)
            {
                case NotificationConstants.ID_AFFILIATE_APPOINTMENT:
                    return Resource.Drawable.pdf_round;
                case NotificationConstants.ID_NOTIFICATION:
                    return Resource.Drawable.zoom_in_round;
                default:
                    return Resource.Drawable.drasanix2019_logo_2x;
            }
        }

        private void SaveNotification(string title, string description, string action, string imageUrl)
        {
            // Same lazy container creation as in the token service, because this service can run
            // before the container exists.
            if (AppContainer.Container == null)
            {
                AppContainer.Container = new DroidSetup().CreateContainer();
            }

            var helper = AppContainer.Container.Locate<ITableHelper<Database.Tables.Notification>>();
            var model = new Database.Tables.Notification
            {
                Title = title,
                Description = description,
                ImageUrl = imageUrl,
                ActionUrl = action,
                Status = (short)Database.Tables.Notification.NotificationStatus.Unread,
                DateTimeTicks = System.DateTime.Now.Ticks
            };
            helper.SaveItem(model);
        }
    }
}
