/*
 * A laboratory appointment list cell that switches its date, time and clinic labels to a compact
 * visual state on small iOS or Android screens, and passes reminder button taps to the parent view
 * model's reminder command.
 */
using LanmeRix.Services.Display;
using LanmeRix.ViewModels.AffiliateServices.Laboratories.AllLaboratoryAppointments;
using System;
using Xamarin.Forms;

namespace LanmeRix.Views.Laboratory.AllAppointments
{
    public partial class LaboratoryAppointmentViewCell : ViewCell
    {
        public LaboratoryAppointmentViewCell()
        {
            InitializeComponent();
            var display = DependencyService.Get<IDisplay>();

            // Thresholds differ by platform: a 4.2-inch display gets the small state on Android
            // but not on iOS.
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
            // GoToState returns false and leaves a label unchanged if it defines no state with
            // this name.
            Xamarin.Forms.VisualStateManager.GoToState(Date, state);
            Xamarin.Forms.VisualStateManager.GoToState(Time, state);
            Xamarin.Forms.VisualStateManager.GoToState(Clinic, state);
        }

        public void OnReminderTapped(object sender, EventArgs e)
        {
            var button = (Button)sender;

            // The reminder command is read from the parent's binding context, not from this cell's
            // own.
            var viewModel = this.Parent.BindingContext as AllLaboratoryAppointmentsViewModel;
            viewModel.ReminderCommand.Execute(button.CommandParameter);
        }
    }
}
