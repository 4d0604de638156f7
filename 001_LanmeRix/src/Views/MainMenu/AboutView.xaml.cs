/*
 * Builds the about page with a binding context resolved from the app container, and moves the
 * AboutText element to the "Android_Phone_Small" visual state on Android devices whose display
 * reports a diagonal under 4.5 inches. Tapping a list item clears the selection and passes the
 * item to the view model's command.
 */
using LanmeRix.Services.Display;
using LanmeRix.ViewModels.MainMenu;
using Grace.DependencyInjection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.MainMenu
{
    public partial class AboutView : ContentPage
    {
        public AboutView()
        {
            InitializeComponent();
            this.BindingContext = AppContainer.Container.Locate<AboutViewModel>();

            var disp = DependencyService.Get<IDisplay>();
            // If no display service is registered, the check is skipped and the default visual
            // state stays.
            if (disp != null && disp.DiagonalInInches < 4.5 && Device.RuntimePlatform  == Device.Android)
            {
                VisualStateManager.GoToState(AboutText, "Android_Phone_Small");
            }

        }

        protected virtual void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            (sender as ListView).SelectedItem = null;
            var viewModel = BindingContext as AboutViewModel;
            viewModel.TappedItemCommand.Execute(e.Item);
        }
    }
}
