/*
 * Code-behind for the reactivation page: it builds the XAML, then binds a view model taken from
 * the app container, and routes the login click to LoginCommand.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.Authentication
{
	public partial class ReactivateAccountView : ContentPage
	{
		public ReactivateAccountView()
		{
			InitializeComponent();

			this.BindingContext = AppContainer.Container.Locate<ViewModels.Authentication.ReactivateAccountViewModel>();
		}

		public void OnLoginClicked(object sender, EventArgs e) =>
			(this.BindingContext as ViewModels.Authentication.ReactivateAccountViewModel).LoginCommand.Execute(null);
	}
}
