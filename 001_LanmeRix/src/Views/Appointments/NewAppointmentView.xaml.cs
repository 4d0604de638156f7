/*
 * Builds the new-appointment page. The constructor takes a view model from the container, gives it
 * the creation callback and binds it, then loads the XAML. On iOS it picks a size state for the
 * form's labels from the screen diagonal. Each time the page appears, it runs the view model's
 * appearing command.
 */
using LanmeRix.Models;
using LanmeRix.Services.Display;
using LanmeRix.ViewModels.Appointments;
using Xamarin.Forms;

namespace LanmeRix.Views.Appointments
{
    public partial class NewAppointmentView : ContentPage
    {
        public NewAppointmentView(OnCreationAppointment onCreationAppointment)
        {
            var viewModel = AppContainer.Container.Locate<NewAppointmentViewModel>();
            viewModel.OnCreationAppointment = onCreationAppointment;
            BindingContext = viewModel;

            InitializeComponent();

            // Only iOS is resized. A diagonal of 12 inches or more gets the big state and one
            // under 4 gets the small state, so a 10-inch screen keeps the default look.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var display = DependencyService.Get<IDisplay>(DependencyFetchTarget.GlobalInstance);
                if (display.DiagonalInInches >= 12d)
                {
                    SetLabelsState("iOS_Device_Big");
                }
                else if (display.DiagonalInInches < 4d)
                {
                    SetLabelsState("iOS_Device_Small");
                }
            }
        }

        /// <summary>
        /// Sets the same visual state on five caption and value pairs. It reads the named XAML
        /// elements, so it works only after InitializeComponent.
        /// </summary>
        private void SetLabelsState(string state)
        {
            VisualStateManager.GoToState(AffiliateNameLabel, state);
            VisualStateManager.GoToState(AffiliateName, state);
            VisualStateManager.GoToState(DoctorLabel, state);
            VisualStateManager.GoToState(Doctor, state);
            VisualStateManager.GoToState(ServiceLabel, state);
            VisualStateManager.GoToState(Service, state);
            VisualStateManager.GoToState(DateLabel, state);
            VisualStateManager.GoToState(Date, state);
            VisualStateManager.GoToState(ScheduleLabel, state);
            VisualStateManager.GoToState(Schedule, state);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            (BindingContext as NewAppointmentViewModel).OnAppearingCommand.Execute(null);
        }
    }
}
