using System.Text.RegularExpressions;
using LanmeRix.Services.Badge;
using Xamarin.Forms;

[assembly: Dependency(typeof(LanmeRix.Droid.Services.Badge.BadgeService))]

namespace LanmeRix.Droid.Services.Badge
{
    /// <summary>
    /// Keeps the count of unread notifications and shows it on a toolbar item, after the item's
    /// text: "Notificaciones (3)". The counter is static because the container and
    /// DependencyService each make their own instance.
    /// </summary>
    public class BadgeService : IBadgeService
    {
        private static int _counter;

        public void SetBadge(Page page, ToolbarItem item, Color backgroundColor, Color textColor)
        {
            var text = Regex.Replace(item.Text ?? string.Empty, @" \(\d+\)$", string.Empty);
            item.Text = _counter > 0 ? $"{text} ({_counter})" : text;
        }

        public void SetBadgeCounter(int counter)
        {
            _counter = counter;
        }

        public void ResetCounter()
        {
            _counter = 0;
        }

        public int GetBadgeCounter()
        {
            return _counter;
        }
    }
}
