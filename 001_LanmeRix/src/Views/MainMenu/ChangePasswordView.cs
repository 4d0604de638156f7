/*
 * Page that builds its XAML layout, then binds to a ChangePasswordViewModel.
 */
using LanmeRix.ViewModels.MainMenu;
using Xamarin.Forms;

namespace LanmeRix.Views.MainMenu
{
	public partial class ChangePasswordView : ContentPage
	{
		public ChangePasswordView()
		{
			InitializeComponent();
			// Obtained from AppContainer rather than constructed here.
			BindingContext = AppContainer.Container.Locate<ChangePasswordViewModel>();
		}
	}
}
