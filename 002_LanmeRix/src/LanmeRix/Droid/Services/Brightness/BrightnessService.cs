/*
 * Changes screen brightness for the current activity's window only, not the system setting. It
 * copies the window's layout attributes, sets ScreenBrightness and assigns them back.
 */
using LanmeRix.Services.Brightness;
using LanmeRix.Services.Message;
using Plugin.CurrentActivity;
using Xamarin.Forms;

[assembly: Dependency(typeof(LanmeRix.Droid.Services.Brightness.BrightnessService))]

namespace LanmeRix.Droid.Services.Brightness
{
    public class BrightnessService : IBrightnessService
    {
        public void SetBrightness(float factor)
        {
            var window = CrossCurrentActivity.Current.Activity.Window;
            var layoutParams = new Android.Views.WindowManagerLayoutParams();
            layoutParams.CopyFrom(window.Attributes);
            layoutParams.ScreenBrightness = factor;
            // Assigning the attributes object back is what makes the window apply the new
            // brightness.
            window.Attributes = layoutParams;
        }

        public void SetMaxBrightness()
        {
            SetBrightness(1);
        }

        public void SetDefaultBrightness()
        {
            // -1 is the Android value for no override, so the window goes back to the system
            // brightness.
            SetBrightness(-1);
        }

        public void SaveCurrentBrightness()
        {
            return;
        }
    }
}
