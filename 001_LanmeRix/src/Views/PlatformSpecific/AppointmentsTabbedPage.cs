/*
 * A TabbedPage subclass with no added behavior; its constructor is empty.
 */
using Xamarin.Forms;

namespace LanmeRix.Views.PlatformSpecific
{
    public class AppointmentsTabbedPage : TabbedPage
    {
        public AppointmentsTabbedPage()
        {
        }
    }
}
