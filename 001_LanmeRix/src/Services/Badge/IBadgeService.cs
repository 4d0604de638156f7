/*
 * Shows a colored badge on a page's toolbar item and keeps a counter that can be set, read and
 * reset.
 */
using Xamarin.Forms;

namespace LanmeRix.Services.Badge
{
    public interface IBadgeService
    {
        void SetBadge(Page page, ToolbarItem item, Color backgroundColor, Color textColor);
        void SetBadgeCounter(int counter);
        void ResetCounter();
        int GetBadgeCounter();
    }
}
