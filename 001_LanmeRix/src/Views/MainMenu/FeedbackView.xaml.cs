/*
 * Feedback page code-behind that binds to a container-located view model and, on tablets, sets
 * margins by screen diagonal.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LanmeRix.ViewModels.MainMenu;

namespace LanmeRix.Views.MainMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FeedbackView : ContentPage
	{
		public FeedbackView ()
		{
			BindingContext = AppContainer.Container.Locate<FeedbackViewModel>();
			InitializeComponent();
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                var display = DependencyService.Get<Services.Display.IDisplay>();
                // A 10-inch tablet gets 56/48 margins; tablets under 7 inches keep the margin set
                // in markup.
                if (display.DiagonalInInches >= 12)
                    layout.Margin = new Thickness(68, 60, 68, 0);
                else if (display.DiagonalInInches >= 7)
                    layout.Margin = new Thickness(56, 48, 56, 0);
            }
        }
	}
}
