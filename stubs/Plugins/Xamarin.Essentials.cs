// Device stand-in for the Xamarin.Essentials calls of the shared code. The served package's
// netstandard build throws NotImplementedInReferenceAssembly for every one of them; its working
// build is the Android one. The network answers Internet; the browser, launcher, dialer, maps and
// mail each print one line saying what the phone would open.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Kinds of network access.
    /// </summary>
    public enum NetworkAccess
    {
        /// <summary>No network.</summary>
        None,

        /// <summary>Access to the internet.</summary>
        Internet
    }

    /// <summary>
    /// How a browser is opened.
    /// </summary>
    public enum BrowserLaunchMode
    {
        /// <summary>The system browser.</summary>
        External
    }

    /// <summary>
    /// Thrown when the device lacks a feature.
    /// </summary>
    public class FeatureNotSupportedException : NotSupportedException
    {
    }

    /// <summary>
    /// The device's network state.
    /// </summary>
    public static class Connectivity
    {
        /// <summary>
        /// Gets the current network access.
        /// </summary>
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
    }

    /// <summary>
    /// Opens web pages.
    /// </summary>
    public static class Browser
    {
        /// <summary>
        /// Opens <paramref name="uri"/> in a browser.
        /// </summary>
        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode) => Open("browser", uri.ToString());

        internal static Task Open(string what, string target)
        {
            Console.WriteLine($"[{what}] {target}");
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Opens addresses in the app that handles them.
    /// </summary>
    public static class Launcher
    {
        /// <summary>
        /// Opens <paramref name="uri"/>.
        /// </summary>
        public static Task OpenAsync(string uri) => Browser.Open("launcher", uri);
    }

    /// <summary>
    /// The phone's dialer.
    /// </summary>
    public static class PhoneDialer
    {
        /// <summary>
        /// Opens the dialer with <paramref name="number"/>.
        /// </summary>
        public static void Open(string number) => Browser.Open("dialer", number);
    }

    /// <summary>
    /// A position.
    /// </summary>
    public class Location
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Location"/> class.
        /// </summary>
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        /// <summary>
        /// Gets the latitude in degrees.
        /// </summary>
        public double Latitude { get; }

        /// <summary>
        /// Gets the longitude in degrees.
        /// </summary>
        public double Longitude { get; }
    }

    /// <summary>
    /// What the maps app shows.
    /// </summary>
    public class MapLaunchOptions
    {
        /// <summary>
        /// Gets or sets the name of the place.
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// The maps app.
    /// </summary>
    public static class Map
    {
        /// <summary>
        /// Shows <paramref name="location"/> in the maps app.
        /// </summary>
        public static Task OpenAsync(Location location, MapLaunchOptions options) =>
            Browser.Open("map", string.Format(CultureInfo.InvariantCulture, "{0},{1} {2}", location.Latitude, location.Longitude, options?.Name));
    }

    /// <summary>
    /// A mail to write.
    /// </summary>
    public class EmailMessage
    {
        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// Gets or sets the recipients.
        /// </summary>
        public List<string> To { get; set; } = new List<string>();
    }

    /// <summary>
    /// The mail app.
    /// </summary>
    public static class Email
    {
        /// <summary>
        /// Opens the mail app with <paramref name="message"/>.
        /// </summary>
        public static Task ComposeAsync(EmailMessage message) => Browser.Open("email", $"{string.Join(",", message.To)} {message.Subject}");
    }
}
