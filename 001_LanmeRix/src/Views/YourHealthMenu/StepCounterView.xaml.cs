/*
 * Page that gets its view model from the app container and forwards appearing and disappearing
 * events to that view model's commands.
 */
using LanmeRix.ViewModels.YourHealthMenu;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.YourHealthMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StepCounterView : ContentPage
    {
        public StepCounterView()
        {
            // Set before InitializeComponent so the XAML's bindings have their source when they
            // are created.
            BindingContext = AppContainer.Container.Locate<StepCounterViewModel>();

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            (BindingContext as StepCounterViewModel).OnAppearingCommand.Execute(null);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            (BindingContext as StepCounterViewModel).OnDisappearingCommand.Execute(null);
        }
    }
}
