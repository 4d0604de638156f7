/*
 * Builds the page and, on Android screens of 4.5 inches or less diagonally, puts each InfoView
 * child into the "Android_Phone_Small" visual state.
 */
using LanmeRix.Services.Display;
using Xamarin.Forms;

namespace LanmeRix.Views.YourHealthMenu
{
	public partial class BodyMassInfoView : ContentPage
	{
		public BodyMassInfoView()
		{
			// Must run first so that InfoView and its children exist before the loop below reads
			// them.
			InitializeComponent();
			var device = DependencyService.Get<IDisplay>();
			if (Device.RuntimePlatform == Device.Android && device.DiagonalInInches <= 4.5)
			{
				foreach (Xamarin.Forms.View view in InfoView.Children)
				{
					VisualStateManager.GoToState(view, "Android_Phone_Small");
				}
			}
		}
	}
}
