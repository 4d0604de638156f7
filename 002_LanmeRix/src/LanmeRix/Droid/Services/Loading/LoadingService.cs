/*
 * Shows and hides a black-masked progress overlay on the current activity. Both calls are posted
 * to the main thread, so they can be made from any thread.
 */
using AndroidHUD;
using LanmeRix.Services.Loading;
using Plugin.CurrentActivity;
using Xamarin.Forms;

namespace LanmeRix.Droid.Services.Loading
{
    class LoadingService : ILoadingService
    {
        public void Show(string message = "")
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                AndHUD.Shared.Show(CrossCurrentActivity.Current.Activity, message, -1, MaskType.Black);
            });
        }
        public void Hide()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                AndHUD.Shared.Dismiss(CrossCurrentActivity.Current.Activity);
            });
        }
    }
}
