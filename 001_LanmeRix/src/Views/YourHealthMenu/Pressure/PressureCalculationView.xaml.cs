/*
 * Pressure calculation page that resolves its view model from the app container, puts
 * CalculateView's children into a small-phone visual state on small Android screens, and forwards
 * appearing and entry-unfocus events to view model commands.
 */
using LanmeRix.Services.Display;
using LanmeRix.ViewModels.YourHealthMenu;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.YourHealthMenu.Pressure
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PressureCalculationView : ContentPage
    {
        public PressureCalculationView()
        {
            InitializeComponent();

            BindingContext = AppContainer.Container.Locate<PressureCalculationViewModel>();

            var display = DependencyService.Get<IDisplay>();

            // The limit is inclusive, so a 4.5-inch Android display gets the small layout while a
            // 4.6-inch one keeps its default states.
            if (Device.RuntimePlatform == Device.Android
                && display.DiagonalInInches <= 4.5)
            {
                // Only direct children change state, and nested elements are not visited.
                foreach (var child in CalculateView.Children)
                    VisualStateManager.GoToState(child, "Android_Phone_Small");
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            (BindingContext as PressureCalculationViewModel).OnAppearingCommand.Execute(null);
        }

        private void OnEntryUnfocused(object sender, FocusEventArgs e)
        {
            (BindingContext as PressureCalculationViewModel).OnEntryUnfocusedCommand.Execute(null);
        }
    }
}
