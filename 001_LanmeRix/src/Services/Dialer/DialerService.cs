/*
 * Opens the dialer for a number, using a tel: URI through the launcher on Android and the
 * Essentials phone dialer elsewhere, and ignores any exception thrown.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace LanmeRix.Services.Dialer
{
    public class DialerService : IDialer
    {
        public void Open(string number)
        {
            try
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    Launcher.OpenAsync($"tel:{number}");
                }
                else
                {
                    PhoneDialer.Open(number);
                }
            }
            catch (Exception)
            {
                // No pasa nada.
            }
        }
    }
}
