/*
 * Builds a list cell from its XAML layout, then switches it to a compact visual state on small
 * Android screens.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.Generics
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SingleLineExpandedIconViewCell : ViewCell
	{
		public SingleLineExpandedIconViewCell()
		{
			InitializeComponent();

			var device = DependencyService.Get<Services.Display.IDisplay>();

			// Both checks must hold: a 4.0-inch Android device gets the state, while a 5.0-inch
			// Android device keeps the default.
			if (device.DiagonalInInches < 4.5 && Device.RuntimePlatform.Equals(Device.Android))
			{
				VisualStateManager.GoToState(
					Name,
					"Android_Phone_Small");

			}
		}
	}
}
