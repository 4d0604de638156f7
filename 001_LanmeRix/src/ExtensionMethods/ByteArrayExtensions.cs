/*
 * Turns raw image bytes into a Xamarin.Forms image source that is read lazily from memory.
 */
using System.IO;

using Xamarin.Forms;

namespace LanmeRix.ExtensionMethods
{
    public static class ByteArrayExtensions
    {
        public static ImageSource ToImageSource(this byte[] bytes)
        {
            var imageSource = ImageSource.FromStream(() =>
            {
                // Each factory call wraps the array in a new stream, so every load starts reading
                // at byte zero.
                var stream = new MemoryStream(bytes);
                return stream;
            });

            return imageSource;
        }
    }
}
