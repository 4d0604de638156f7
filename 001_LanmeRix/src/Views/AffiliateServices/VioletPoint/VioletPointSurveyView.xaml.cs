using System;
using LanmeRix.ViewModels.AffiliateServices.VioletPoint;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.AffiliateServices.VioletPoint
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VioletPointSurveyView : ContentPage
    {
        public VioletPointSurveyView()
        {
            // BindingContext is set before InitializeComponent, so bindings built while the XAML
            // loads resolve against the survey view model at once.
            BindingContext = AppContainer.Container.Locate<VioletPointSurveyViewModel>();

            InitializeComponent();
            // The RadioButton style in the XAML takes its template from CreateContent().
            Resources["RadioButtonTemplate"] = new ControlTemplate(CreateContent);
        }

        private async void Answer_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            var element = (RadioButton)sender;

            // CheckedChanged fires for both checking and unchecking; only the checked answer is
            // scrolled to.
            if (e.Value)
                await scroll.ScrollToAsync(element, ScrollToPosition.Start, true);
        }
    }
}
