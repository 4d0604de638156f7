/*
 * Builds a XAML-defined page and supplies its bindings with a view model taken from the app-wide
 * container.
 */
using LanmeRix.ViewModels.MainMenu;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.MainMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyView : ContentPage
    {
        public PrivacyView()
        {
            InitializeComponent();

            // Bindings declared in the XAML read their values from this located PrivacyViewModel.
            BindingContext = AppContainer.Container.Locate<PrivacyViewModel>();
        }
    }
}
