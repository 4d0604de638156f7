/*
 * Backs a loan page whose constructor takes its view model from the container and may put Note
 * into a small-phone state, while each appearance runs the view model's appearing command.
 */
using LanmeRix.Services.Display;
using LanmeRix.ViewModels.Loans;
using Xamarin.Forms;

namespace LanmeRix.Views.Loans
{
    public partial class CurrentLoanView : ContentPage
    {
        public CurrentLoanView()
        {
            InitializeComponent();

            BindingContext = AppContainer.Container.Locate<CurrentLoanViewModel>();

            var display = DependencyService.Get<IDisplay>();

            // With no IDisplay service, the default state stays; a 4.7-inch diagonal would pick
            // "Phone_Small".
            if (display != null && display.DiagonalInInches < 4.8)
            {
                VisualStateManager.GoToState(Note, "Phone_Small");
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

			(BindingContext as CurrentLoanViewModel).OnAppearingCommand.Execute(null);
        }
    }
}
