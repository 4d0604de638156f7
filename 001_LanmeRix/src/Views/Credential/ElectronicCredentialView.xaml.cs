/*
 * Shows an affiliate's electronic credential. The constructor gets a view model from the app
 * container, gives it the affiliate, and makes it the binding context. On tablets it moves three
 * labels into a platform-specific visual state. Page appearing and disappearing are passed on to
 * the view model's commands.
 */
using LanmeRix.ViewModels.Credential;
using LanmeRix.Views.PlatformSpecific;
using Xamarin.Forms;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Display;

namespace LanmeRix.Views.Credential
{
    public partial class ElectronicCredentialView : ContentPage
    {
        public ElectronicCredentialView(Affiliate affiliate)
        {
            var viewModel = AppContainer.Container.Locate<ElectronicCredentialViewModel>();
            viewModel.Affiliate = affiliate;
            BindingContext = viewModel;
            InitializeComponent();

            // For tablets
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                // Only the iOS branch reads the display size.
                IDisplay display = DependencyService.Get<IDisplay>();

                // Don't forget to add custom states for each XAML Label if you want a better look on devices
                if (Device.RuntimePlatform == Device.Android)
                {
                    SetLabelsState("Android_Tablet");
                }
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    // A 12.9-inch screen gets the big state and a 10.5-inch screen gets the small
                    // one; exactly 12.0 counts as big.
                    if (display.DiagonalInInches >= 12.0) SetLabelsState("iOS_Tablet_Big");
                    else SetLabelsState("iOS_Tablet_Small");
                }
            }
        }

        /// <summary>
        /// The named labels are set by InitializeComponent, so this must run after it.
        /// </summary>
        private void SetLabelsState(string state)
        {
            VisualStateManager.GoToState(Name, state);
            VisualStateManager.GoToState(NumAfiliation, state);
            VisualStateManager.GoToState(WebPage, state);
        }

        /// <summary>
        /// The cast expects BindingContext to still be the view model set in the constructor.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ((ElectronicCredentialViewModel)BindingContext).OnAppearingCommand.Execute(null);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ((ElectronicCredentialViewModel)BindingContext).OnDisappearingCommand.Execute(null);
        }
    }
}
