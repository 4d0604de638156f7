/*
 * A Label subclass adding no members or behavior of its own.
 */
using Xamarin.Forms;

namespace LanmeRix.Views.PlatformSpecific
{
    public class JustifiedLabel : Label
    {
        public JustifiedLabel() : base()
        {
        }
    }
}
