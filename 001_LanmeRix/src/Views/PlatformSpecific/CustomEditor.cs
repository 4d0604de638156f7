/*
 * An Editor subclass that adds nothing beyond a separate type.
 */
using Xamarin.Forms;

namespace LanmeRix.Views.PlatformSpecific
{
    public class CustomEditor : Editor
    {
        public CustomEditor()
        {
        }
    }
}
