/*
 * Opens the given address in the device's external browser, parsing it into a Uri first.
 */
using System;
using Xamarin.Essentials;

namespace LanmeRix.Services.Browser
{
    public class BrowserService : IBrowserService
    {
        public async void Open(string uri)
        {
            var url = new Uri(uri);
            await Xamarin.Essentials.Browser.OpenAsync(url, BrowserLaunchMode.External);
        }
    }
}
