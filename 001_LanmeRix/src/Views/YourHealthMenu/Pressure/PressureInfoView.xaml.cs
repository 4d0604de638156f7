/*
 * On Android screens 4.5 inches diagonal or smaller, each direct child of InfoView switches to the
 * Android_Phone_Small visual state once the XAML loads.
 */
using LanmeRix.Services.Display;
using Xamarin.Forms;

namespace LanmeRix.Views.YourHealthMenu.Pressure
{
    public partial class PressureInfoView : ContentPage
    {
        public PressureInfoView()
        {
            // Must run first because it creates InfoView.
            InitializeComponent();

            var Display = DependencyService.Get<IDisplay>();

            if (Device.RuntimePlatform == Device.Android && Display.DiagonalInInches <= 4.5)
            {
                foreach (var item in InfoView.Children)
                {
                    // Only direct children change; nested elements keep their states.
                    VisualStateManager.GoToState(item, "Android_Phone_Small");
                }
            }
        }
    }
}
