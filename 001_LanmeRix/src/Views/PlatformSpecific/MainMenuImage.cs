/*
 * An Image subclass, separate from ImageCircle, with no added behavior.
 */
using Xamarin.Forms;

namespace LanmeRix.Views.PlatformSpecific
{
    public class MainMenuImage : Image
    {
        public MainMenuImage() : base()
        {
        }
    }
}
