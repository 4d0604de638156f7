/*
 * Sets an image's requested width and height to the same value, which gives it a square layout
 * box.
 */
using Xamarin.Forms;

namespace LanmeRix.ExtensionMethods
{
    public static class ImageExtensions
    {
        public static void SetSize(this Image image, int size)
        {
            image.HeightRequest = size;
            image.WidthRequest = size;
        }
    }
}
