/*
 * Drives push notifications from arrival to inbox. Each test logs in through LogIn, then feeds
 * messages straight into MyFirebaseMessagingService.OnMessageReceived through Push. It then reads
 * the home page's first toolbar item, whose text is the badge, opens the inbox through OpenInbox
 * and acts on that list. The badge text is checked both before and after the inbox, so after
 * PopAsync the tests poll until home shows the reduced count. LogIn must finish before any Push,
 * so that the counts checked start from 0.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Firebase.Messaging;
using LanmeRix.Database.Tables;
using LanmeRix.Droid.Services.Firebase;
using LanmeRix.Services.Badge;
using LanmeRix.ViewModels.MainMenu.Notifications;
using LanmeRix.Views.MainMenu.Notifications;
using Xamarin.Forms;
using Xunit;

namespace LanmeRix.Tests
{
    public class NotificationTests
    {
        [Fact]
        public async Task InboxListsThePushesNewestFirstAndTheBadgeCountsTheUnreadOnes()
        {
            var home = await LogIn();
            foreach (var title in new[] { "Primera", "Segunda", "Tercera" })
            {
                // Every push carries the same "id" of "7", yet all three appear in the inbox, so
                // that id does not merge rows; the last one pushed is listed first.
                Push(new Dictionary<string, string> { ["id"] = "7", ["title"] = title, ["body"] = "Aviso " + title }, null);
            }

            // The badge text is "Notificaciones (n)", where n is the number of unread rows; three
            // unread pushes give 3.
            Assert.Equal("Notificaciones (3)", home.ToolbarItems[0].Text);

            var inbox = await OpenInbox(home);
            Assert.Equal(new[] { "Tercera", "Segunda", "Primera" }, inbox.Items.Select(n => n.Title));
            // Row index 1 is "Segunda" in the newest-first list, and tapping it marks only that
            // row read.
            Ui.Find<ListView>(l => true).NotifyRowTapped(1, null);
            Assert.Equal(new[] { NotificationState.Unread, NotificationState.Read, NotificationState.Unread }, inbox.Items.Select(n => n.Status));
            // Removes only the read rows and leaves the two unread ones in the same order.
            Ui.TapToolbar("Eliminar leídas");
            Assert.Equal(new[] { "Tercera", "Primera" }, inbox.Items.Select(n => n.Title));

            await home.Navigation.PopAsync();
            // The badge is refreshed only once home is on screen again, so the poll checks both: 3
            // pushes, minus 1 read and deleted, leaves 2.
            await Ui.WaitFor(() => Ui.Screen == home && home.ToolbarItems[0].Text == "Notificaciones (2)");
        }

        [Fact]
        public async Task PushWithoutDataUsesItsNotificationBlockAndMarkingAllReadClearsTheBadge()
        {
            var home = await LogIn();
            // There is no data dictionary here, so the title and body come from the notification
            // block, and the null last argument shows up as an empty ActionUrl.
            Push(null, new RemoteMessage.Notification("3", "Campaña", "Vacunación gratuita", null));
            Assert.Equal("Notificaciones (1)", home.ToolbarItems[0].Text);

            var inbox = await OpenInbox(home);
            Assert.Equal(("Campaña", "Vacunación gratuita", ""), (inbox.Items[0].Title, inbox.Items[0].Description, inbox.Items[0].ActionUrl));
            Ui.TapToolbar("Marcar leídas");
            Assert.Equal(NotificationState.Read, inbox.Items.Single().Status);
            Ui.TapToolbar("Eliminar leídas");
            Assert.True(inbox.IsListEmpty);

            await home.Navigation.PopAsync();
            // With no unread rows left, the badge text drops the count in parentheses entirely.
            await Ui.WaitFor(() => Ui.Screen == home && home.ToolbarItems[0].Text == "Notificaciones");
        }

        /// <summary>
        /// Logs in and waits until the home page has set the badge from this launch's database, half
        /// a second after it appears. Until then the counter may hold what an earlier launch in this
        /// test process left, or get it from that launch's own home page; a phone's new process
        /// starts at 0.
        /// </summary>
        private static async Task<Page> LogIn()
        {
            var home = await Ui.LogIn();
            await Task.Delay(600);
            // The fixed delay outlasts the half second described above, and the poll then confirms
            // that the counter reads 0 before any push is made.
            await Ui.WaitFor(() => DependencyService.Get<IBadgeService>().GetBadgeCounter() == 0);
            return home;
        }

        private static void Push(IDictionary<string, string> data, RemoteMessage.Notification notification) =>
            new MyFirebaseMessagingService().OnMessageReceived(new RemoteMessage(data, notification));

        private static async Task<NotificationViewModel> OpenInbox(Page home)
        {
            ((IMenuItemController)home.ToolbarItems[0]).Activate();
            // Waits for both the view and its loaded Items, since the view model can be bound
            // before its list has been filled.
            await Ui.WaitFor(() => Ui.Screen is NotificationsView && ((NotificationViewModel)Ui.Screen.BindingContext).Items != null);
            return Ui.ViewModel<NotificationViewModel>();
        }
    }
}
