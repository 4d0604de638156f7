/*
 * Assigns a label's font size, widening the int to the double property, and its bold or italic
 * font attributes.
 */
using Xamarin.Forms;

namespace LanmeRix.ExtensionMethods
{
    public static class LabelExtensions
    {
        public static void SetFontSize(this Label label, int fontSize)
        {
            label.FontSize = fontSize;
        }

        public static void SetFontAttributes(this Label label, FontAttributes attributes)
        {
            label.FontAttributes = attributes;
        }
    }
}
