/*
 * Code-behind for the login page: it takes its view model from the app container, then forwards
 * page appearance, switch toggles and button clicks to that view model's commands. On tablets it
 * widens the margins of the named layout according to the screen diagonal, which it reads through
 * a platform display service.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LanmeRix.Services.Display;

namespace LanmeRix.Views.Authentication
{
	public partial class LoginView : ContentPage
	{
		public LoginView()
		{
			// The view model is assigned before InitializeComponent, so the XAML bindings already
			// have their context when the controls are built.
			this.BindingContext = AppContainer.Container.Locate<ViewModels.Authentication.LoginViewModel>();

			InitializeComponent();

			if (Device.Idiom == TargetIdiom.Tablet)
			{
				IDisplay display = DependencyService.Get<IDisplay>();

				// On iOS there are two tiers: a 12.9-inch iPad gets 68/60 margins plus a top gap
				// above Password, and a 9.7-inch one gets 56/48 margins. On Android there is only
				// the 7-inch tier, so even a 12-inch device gets 56/48 margins and no extra
				// Password spacing. Below 7 inches nothing changes.
				if (Device.RuntimePlatform == Device.iOS)
				{
					if (display.DiagonalInInches >= 12)
					{
						layout.Margin = new Thickness(68, 60, 68, 0);
						Password.Margin = new Thickness(0, 8, 0, 0);
					}
					else if (display.DiagonalInInches >= 7)
						layout.Margin = new Thickness(56, 48, 56, 0);
				}
				else if (Device.RuntimePlatform == Device.Android &&
					display.DiagonalInInches >= 7)
					layout.Margin = new Thickness(56, 48, 56, 0);
			}
		}

		/// <summary>
		/// Every handler casts the binding context set in the constructor back to LoginViewModel to
		/// reach its commands.
		/// </summary>
		protected override void OnAppearing() =>
			(this.BindingContext as ViewModels.Authentication.LoginViewModel).OnAppearingCommand.Execute(null);

		/// <summary>
		/// Toggle handlers pass the switch's new state as the command parameter, while the click
		/// handlers pass null.
		/// </summary>
		public void OnRememberCredentialsToggled(object sender, ToggledEventArgs e) =>
			(this.BindingContext as ViewModels.Authentication.LoginViewModel).RememberCredentialsCommand.Execute(e.Value);

		public void OnSwitchModeToggled(object sender, ToggledEventArgs e) =>
			(this.BindingContext as ViewModels.Authentication.LoginViewModel).SwitchModeCommand.Execute(e.Value);

		public void OnForgotPasswordClicked(object sender, EventArgs e) =>
			(this.BindingContext as ViewModels.Authentication.LoginViewModel).ForgotPasswordCommand.Execute(null);

		public void OnCreateAccountClicked(object sender, EventArgs e) =>
			(this.BindingContext as ViewModels.Authentication.LoginViewModel).CreateAccountCommand.Execute(null);

		public void OnRequestActivationClicked(object sender, EventArgs e) =>
			(this.BindingContext as ViewModels.Authentication.LoginViewModel).RequestActivationCommand.Execute(null);

		public void OnReactivateAccountClicked(object sender, EventArgs e) =>
			(this.BindingContext as ViewModels.Authentication.LoginViewModel).ReactivateAccountCommand.Execute(null);
	}
}
