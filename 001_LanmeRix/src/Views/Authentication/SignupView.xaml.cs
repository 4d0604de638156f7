/*
 * Code-behind for the sign-up page: it binds a view model from the app container, widens the
 * layout margins on tablets, and routes a login click to LoginCommand.
 */
using System;

using LanmeRix.Services.Display;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.Authentication
{
	public partial class SignupView : ContentPage
	{
		public SignupView()
		{
			this.BindingContext = AppContainer.Container.Locate<ViewModels.Authentication.SignupViewModel>();

			InitializeComponent();

			if (Device.Idiom == TargetIdiom.Tablet)
			{
				IDisplay display = DependencyService.Get<IDisplay>();

				// Example: a 10-inch tablet fails the 12-inch test and gets 56/48 margins, while a
				// 6-inch one keeps the XAML margins.
				if (display.DiagonalInInches >= 12)
					layout.Margin = new Thickness(68, 60, 68, 0);
				else if (display.DiagonalInInches >= 7)
					layout.Margin = new Thickness(56, 48, 56, 0);
			}
		}

		public void OnLoginClicked(object sender, EventArgs e) =>
			(this.BindingContext as ViewModels.Authentication.SignupViewModel).LoginCommand.Execute(null);
	}
}
