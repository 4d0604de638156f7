/*
 * A list cell for appointments that, when built, switches its date, time, clinic and doctor labels
 * to a compact visual state on small phone screens, and passes cancel and reminder button taps to
 * commands on its parent's binding context.
 */
using LanmeRix.Services.Display;
using LanmeRix.ViewModels.Appointments;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.Appointments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppointmentViewCell : ViewCell
    {
        public AppointmentViewCell()
        {
            InitializeComponent();
            
            var display = DependencyService.Get<IDisplay>();            
            
            // The size cut-off depends on the platform: a 4.2-inch Android display gets the
            // compact state, but a 4.2-inch iOS display keeps the default.
            if (Device.RuntimePlatform == Device.iOS && display.DiagonalInInches < 4)
            {
                SetLabelsState("iOS_Phone_Small");
            }
            else if (Device.RuntimePlatform == Device.Android && display.DiagonalInInches < 4.5)
            {
                SetLabelsState("Android_Phone_Small");
            }
        }

        private void SetLabelsState(string state)
        {
            // Each label changes only if its XAML defines a visual state with this exact name.
            VisualStateManager.GoToState(Date, state);
            VisualStateManager.GoToState(Time, state);
            VisualStateManager.GoToState(Clinic, state);
            VisualStateManager.GoToState(Doctor, state);
        }

        public void OnCancelTapped(object sender, System.EventArgs e)
        {
            // The button's CommandParameter is handed to the view model's command as it is.
            var button = (Button)sender;
            (Parent.BindingContext as AllAppointmentsViewModel).CancelCommand.Execute(button.CommandParameter);
        }

        public void OnReminderTapped(object sender, System.EventArgs e)
        {
            var button = (Button)sender;
            (Parent.BindingContext as AllAppointmentsViewModel).ReminderCommand.Execute(button.CommandParameter);
        }
    }
}
