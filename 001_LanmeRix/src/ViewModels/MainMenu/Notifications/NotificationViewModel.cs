/*
 * Keeps an inbox list in step with the notification table. LoadItems reads every row, drops
 * archived ones, and sets Items and then IsListEmpty from the rest. A tap and both commands write
 * new statuses through SetStatus and then call LoadItems again, so the list is always rebuilt from
 * the table after a change. The commands move every matching row one step forward at once: Unread
 * to Read, or Read to Archived.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;
using LanmeRix.ViewModels.Contracts;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.MainMenu.Notifications
{
    /// <summary>
    /// Inbox of the stored push notifications, newest first. Tapping one marks it read; the toolbar
    /// marks every notification read, or archives the read ones, which leaves them out of the list
    /// and of the badge.
    /// </summary>
    public class NotificationViewModel : BaseViewModel, ILoadableItems, ITappableItem
    {
        /// <summary>
        /// Every read and write goes through this helper. GetItems is called afresh each time, and
        /// only Items keeps rows between calls.
        /// </summary>
        private readonly ITableHelper<Notification> _notifications;
        private IList<Notification> _items;
        private bool _isListEmpty;

        public IList<Notification> Items
        {
            get => _items;
            set => SetValue(ref _items, value);
        }

        public bool IsListEmpty
        {
            get => _isListEmpty;
            set => SetValue(ref _isListEmpty, value);
        }

        public ICommand RemoveCommand { get; }

        public ICommand ReadedCommand { get; }

        public NotificationViewModel(ITableHelper<Notification> notifications)
        {
            _notifications = notifications;
            // Only rows already Read are archived. Unread rows stay as they are, so this command
            // never hides an unread notification.
            RemoveCommand = new Command(async () => await ChangeStatus(NotificationState.Read, NotificationState.Archived));
            ReadedCommand = new Command(async () => await ChangeStatus(NotificationState.Unread, NotificationState.Read));
        }

        public Task LoadItems()
        {
            // Keeps only statuses numerically greater than Archived, so Read and Unread must
            // compare above Archived to be listed.
            Items = _notifications.GetItems().Where(x => x.Status > NotificationState.Archived).ToList();
            IsListEmpty = Items.Count == 0;
            return Task.CompletedTask;
        }

        public async Task OnItemTapped(object item)
        {
            // A tap on a Read notification, or on anything that is not a Notification, writes
            // nothing and skips the reload.
            if (item is Notification notification && notification.Status == NotificationState.Unread)
            {
                SetStatus(notification, NotificationState.Read);
                await LoadItems();
            }
        }

        private async Task ChangeStatus(short from, short to)
        {
            // When no row has the from status, nothing is written, but the list is still reloaded.
            foreach (var notification in _notifications.GetItems().Where(x => x.Status == from))
            {
                SetStatus(notification, to);
            }

            await LoadItems();
        }

        /// <summary>
        /// A stored row changes only inside a write, so the new status goes in through UpdateItem.
        /// </summary>
        private void SetStatus(Notification notification, short status)
        {
            _notifications.UpdateItem(notification, new Notification
            {
                Title = notification.Title,
                Description = notification.Description,
                DateTimeTicks = notification.DateTimeTicks,
                Status = status,
                ActionUrl = notification.ActionUrl,
                ImageUrl = notification.ImageUrl,
                TitleUrl = notification.TitleUrl,
                DescriptionUrl = notification.DescriptionUrl,
                TypeNotification = notification.TypeNotification
            });
        }
    }
}
