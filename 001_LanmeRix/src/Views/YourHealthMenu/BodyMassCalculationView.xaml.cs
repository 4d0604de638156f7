/*
 * Builds a Xamarin.Forms page bound to a view model from the app container, switches its controls
 * to a compact visual state on small Android screens, and forwards page-appearing and
 * entry-unfocus events to view model commands.
 */
using Grace.DependencyInjection;
using LanmeRix.Services.Display;
using LanmeRix.ViewModels.YourHealthMenu;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.YourHealthMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BodyMassCalculationView : ContentPage
    {
        public BodyMassCalculationView()
        {
            InitializeComponent();
            BindingContext = AppContainer.Container.Locate<BodyMassCalculationViewModel>();

            IDisplay display = DependencyService.Get<IDisplay>();
            // Only Android screens of 4.5 inches or less qualify; 4.5 matches, 4.7 does not.
            if (Device.RuntimePlatform == Device.Android && display.DiagonalInInches <= 4.5)
            {
                // Only direct children of CalculateView get the state.
                foreach (View child in CalculateView.Children)
                {
                    VisualStateManager.GoToState(child, "Android_Phone_Small");
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ((BodyMassCalculationViewModel)BindingContext).OnAppearingCommand.Execute(null);
        }

        /// <summary>
        /// The cast assumes BindingContext is still the view model set in the constructor.
        /// </summary>
        void OnEntryUnfocused(object sender, FocusEventArgs e)
        {
            ((BodyMassCalculationViewModel)BindingContext).OnEntryUnfocusedCommand.Execute(null);
        }
    }
}
