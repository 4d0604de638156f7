// Plain stand-in for Mono.Android's Android.OS, .Net, .Provider, .Media, .Graphics, .Util, .Views
// and .Widget: bundles, the SDK level (settable, 33 by default), addresses, bitmaps that keep
// their bytes (no decoding or scaling), log lines on standard error, a 1080x2340 phone screen,
// windows (a brightness change prints "[brightness] level") and toasts ("[toast] text").
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Uri = Android.Net.Uri;

namespace Android.OS
{
    /// <summary>A map of values handed between components.</summary>
    public sealed class Bundle : Java.Lang.Object
    {
        internal Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

        /// <summary>Gets a number, or 0.</summary>
        public int GetInt(string key) => Values.TryGetValue(key, out var value) && value is int number ? number : 0;

        /// <summary>Gets a text, or null.</summary>
        public string GetString(string key) => Values.TryGetValue(key, out var value) ? value as string : null;
    }

    /// <summary>Android versions.</summary>
    public enum BuildVersionCodes
    {
        /// <summary>Android 8.0.</summary>
        O = 26,

        /// <summary>Android 12.</summary>
        S = 31,

        /// <summary>Android 13.</summary>
        Tiramisu = 33
    }

    /// <summary>The build.</summary>
    public static class Build
    {
        /// <summary>The system version.</summary>
        public static class VERSION
        {
            /// <summary>Gets or sets the SDK level (hosts and tests set it); 33 by default.</summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Tiramisu;
        }
    }

    /// <summary>Base of a service's binding interface.</summary>
    public class Binder : Java.Lang.Object, IBinder
    {
    }

    /// <summary>A channel to a bound service.</summary>
    public interface IBinder
    {
    }
}

namespace Android.Net
{
    /// <summary>An address of content.</summary>
    public sealed class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        /// <summary>Parses an address.</summary>
        public static Uri Parse(string uriString) => new Uri(uriString ?? string.Empty);

        /// <summary>Gets the address text.</summary>
        public override string ToString() => _text;
    }
}

namespace Android.Provider
{
    /// <summary>The calendar provider.</summary>
    public sealed class CalendarContract
    {
        /// <summary>Calendar events.</summary>
        public sealed class Events
        {
            /// <summary>Gets the events' address.</summary>
            public static Uri ContentUri { get; } = Uri.Parse("content://com.android.calendar/events");
        }
    }
}

namespace Android.Media
{
    /// <summary>Kinds of ringtone.</summary>
    public enum RingtoneType
    {
        /// <summary>Notification sound.</summary>
        Notification = 2
    }

    /// <summary>Finds the system sounds.</summary>
    public sealed class RingtoneManager : Java.Lang.Object
    {
        /// <summary>Gets the default sound's address.</summary>
        public static Uri GetDefaultUri(RingtoneType type) => Uri.Parse("content://settings/system/notification_sound");
    }
}

namespace Android.Graphics
{
    /// <summary>An image; it keeps the encoded bytes it was read from.</summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        private readonly byte[] _data;

        internal Bitmap(byte[] data)
        {
            _data = data;
        }

        internal int Length => _data.Length;

        /// <summary>Scales an image (the bytes stay as they are).</summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(src._data);

        /// <summary>Writes the image (its original bytes).</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            stream.Write(_data, 0, _data.Length);
            return true;
        }

        /// <summary>Image formats.</summary>
        public sealed class CompressFormat : Java.Lang.Object
        {
            private CompressFormat()
            {
            }

            /// <summary>Gets JPEG.</summary>
            public static CompressFormat Jpeg { get; } = new CompressFormat();
        }
    }

    /// <summary>Reads images.</summary>
    public static class BitmapFactory
    {
        /// <summary>Reads an image; null when the stream is empty.</summary>
        public static Bitmap DecodeStream(Stream stream)
        {
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            return buffer.Length == 0 ? null : new Bitmap(buffer.ToArray());
        }

        /// <summary>Reads an image from bytes.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => new Bitmap(data.Skip(offset).Take(length).ToArray());

        /// <summary>Reads an image resource (empty).</summary>
        public static Bitmap DecodeResource(Resources res, int id) => new Bitmap(new byte[0]);
    }

    /// <summary>A colour.</summary>
    public struct Color
    {
        private readonly int _argb;

        private Color(int argb)
        {
            _argb = argb;
        }

        /// <summary>Gets white.</summary>
        public static Color White => new Color(-1);

        /// <summary>Gets the ARGB value.</summary>
        public static explicit operator int(Color color) => color._argb;
    }
}

namespace Android.Util
{
    /// <summary>The system log, on standard error.</summary>
    public static class Log
    {
        /// <summary>Logs a debug line.</summary>
        public static int Debug(string tag, string msg)
        {
            System.Console.Error.WriteLine($"D/{tag}: {msg}");
            return 0;
        }
    }

    /// <summary>Screen metrics: 1080x2340 pixels at about 409 dpi (6.3 inches).</summary>
    public sealed class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>Gets or sets the height in pixels.</summary>
        public int HeightPixels { get; set; } = 2340;

        /// <summary>Gets or sets the width in pixels.</summary>
        public int WidthPixels { get; set; } = 1080;

        /// <summary>Gets or sets the horizontal dpi.</summary>
        public float Xdpi { get; set; } = 409.43f;

        /// <summary>Gets or sets the vertical dpi.</summary>
        public float Ydpi { get; set; } = 409.43f;
    }
}

namespace Android.Views
{
    /// <summary>A context with a theme.</summary>
    public class ContextThemeWrapper : ContextWrapper
    {
        /// <summary>Sets the theme.</summary>
        public void SetTheme(int resid)
        {
        }
    }

    /// <summary>A view that holds others.</summary>
    public interface IViewParent
    {
    }

    /// <summary>A native view.</summary>
    public class View : Java.Lang.Object
    {
        /// <summary>Gets the parent.</summary>
        public IViewParent Parent { get; internal set; }
    }

    /// <summary>A view holding others.</summary>
    public class ViewGroup : View, IViewParent
    {
    }

    /// <summary>Layout attributes of a window.</summary>
    public class WindowManagerLayoutParams : Java.Lang.Object
    {
        /// <summary>Gets or sets the brightness, 0 to 1, or negative for the system's.</summary>
        public float ScreenBrightness { get; set; } = -1f;

        /// <summary>Copies another's attributes.</summary>
        public int CopyFrom(WindowManagerLayoutParams o)
        {
            ScreenBrightness = o.ScreenBrightness;
            return 0;
        }
    }

    /// <summary>An activity's window.</summary>
    public sealed class Window : Java.Lang.Object
    {
        private WindowManagerLayoutParams _attributes = new WindowManagerLayoutParams();

        internal Window()
        {
        }

        /// <summary>Gets or sets the attributes; a brightness change prints a line.</summary>
        public WindowManagerLayoutParams Attributes
        {
            get => _attributes;
            set
            {
                var level = value.ScreenBrightness;
                if (level != _attributes.ScreenBrightness)
                {
                    StandIn.Print("[brightness] " + (level < 0 ? "system" : level.ToString(CultureInfo.InvariantCulture)));
                }

                _attributes = value;
            }
        }
    }
}

namespace Android.Widget
{
    /// <summary>How long a toast shows.</summary>
    public enum ToastLength
    {
        /// <summary>Short.</summary>
        Short = 0,

        /// <summary>Long.</summary>
        Long = 1
    }

    /// <summary>A short message, printed as "[toast] text".</summary>
    public sealed class Toast : Java.Lang.Object
    {
        private readonly string _text;

        private Toast(string text)
        {
            _text = text;
        }

        /// <summary>Makes a toast.</summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        /// <summary>Shows the toast.</summary>
        public void Show() => StandIn.Print("[toast] " + _text);
    }
}
