/*
 * Shows long or short toasts with the application context, so no activity is needed. The call is
 * posted to the main thread, so callers on any thread can use it.
 */
using Android.App;
using Android.Widget;
using LanmeRix.Services.Message;
using Xamarin.Forms;

namespace LanmeRix.Droid.Services.Message
{
    public class MessageService : IMessageService
    {
        public void LongAlert(string message)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Toast.MakeText(Android.App.Application.Context, message, ToastLength.Long).Show();
            });
        }

        public void ShortAlert(string message)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Toast.MakeText(Android.App.Application.Context, message, ToastLength.Short).Show();
            });
        }
    }
}
