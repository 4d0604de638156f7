/*
 * Xamarin.Forms page code-behind that loads its compiled XAML, then binds the page to a view model
 * obtained from the app container.
 */
using LanmeRix.ViewModels.YourHealthMenu;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.YourHealthMenu
{
    [XamlCompilation (XamlCompilationOptions.Compile)]

    public partial class MyMedicalConditionsView : ContentPage
    {
        public MyMedicalConditionsView()
        {
            InitializeComponent ();
            // Assigned after InitializeComponent, so the bindings declared in the XAML resolve
            // against this view model.
            BindingContext = AppContainer.Container.Locate<MyMedicalConditionsViewModel>();
        }
    }
}
