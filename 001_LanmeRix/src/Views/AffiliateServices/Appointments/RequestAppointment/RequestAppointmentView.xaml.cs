/*
 * A Xamarin.Forms page that lets the user request an appointment by choosing a service, date,
 * doctor and time slot. The constructor resolves the view model from the container and hands it
 * the creation payload. It also picks a visual state for the schedule list from the screen size
 * and platform. When the page appears, it asks the view model to load all four lists and
 * preselects the first usable entry in each picker. Changing the service or date stores the choice
 * and reloads doctors and schedules, while changing the doctor reloads only schedules; each reload
 * rebinds the schedule list.
 */
using LanmeRix.ViewModels.AffiliateServices.Appointments.RequestAppointment;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using LanmeRix.Services.Display;
using LanmeRix.Models;
using LanmeRix.Models.NetworkResponses;
using System.Threading.Tasks;

namespace LanmeRix.Views.AffiliateServices.Appointments.RequestAppointment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestAppointmentView : ContentPage
    {
        public RequestAppointmentView (OnCreationAppointment onCreationAppointment)
		{
            var viewModel = AppContainer.Container.Locate<RequestAppointmentViewModel>();
            viewModel.SolicitudCita = onCreationAppointment;

            // BindingContext is set before InitializeComponent, so the XAML bindings find the view
            // model when they are built.
            BindingContext = viewModel;

            InitializeComponent ();

            IDisplay display = DependencyService.Get<IDisplay>();
            // This check and the tablet check below are separate, so a tablet under 4.7 inches
            // gets both states, and the tablet state applied last wins. For example, a 4.5-inch
            // Android phone gets "Android_Phone_Small".
            if (display.DiagonalInInches < 4.7)
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    SetLabelsState("iOS_Phone_Small");
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    SetLabelsState("Android_Phone_Small");
                }
            }
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    // A 7 inch Android tablet gets "Android_Tablet_Small". A 10 inch one falls to
                    // the else branch, which applies the state named "iOS_Tablet_Small".
                    if (display.DiagonalInInches <= 7.5)
                    {
                        SetLabelsState("Android_Tablet_Small");
                    }
                    else
                    {
                        SetLabelsState("iOS_Tablet_Small");
                    }
                }
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    // A 12.9 inch iPad gets "iOS_Tablet_Big" and a 10.5 inch one gets
                    // "iOS_Tablet_Medium".
                    if (display.DiagonalInInches >= 12)
                    {
                        SetLabelsState("iOS_Tablet_Big");
                    }
                    else
                    {
                        SetLabelsState("iOS_Tablet_Medium");
                    }
                }
            }
        }

        /// <summary>
        /// Only the schedule list pHorarios changes state, so the name must match a visual state
        /// defined for it in the XAML.
        /// </summary>
        private void SetLabelsState(string state)
        {
            VisualStateManager.GoToState(pHorarios, state);
        }

        /// <summary>
        /// This runs every time the page appears, so coming back to it reloads all four lists.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            await InitPickers();
        }

        /// <summary>
        /// Each load is awaited in turn: services, dates, doctors, then schedules. Only after all
        /// four finish are the pickers preselected.
        /// </summary>
        async Task InitPickers()
        {
            //Cargar Información de Servicios
            await (BindingContext as RequestAppointmentViewModel)?.GetAvailableServices();
            await (BindingContext as RequestAppointmentViewModel)?.GetAvailableDates();
            await (BindingContext as RequestAppointmentViewModel)?.GetAvailableDoctors();
            await (BindingContext as RequestAppointmentViewModel)?.GetAvailableSchedules();
            var selectedService = (BindingContext as RequestAppointmentViewModel).Servicios?.FirstOrDefault();
            // An entry flagged Error is not selected, so the picker stays empty if the first item
            // is an error placeholder.
            if (selectedService != null && !selectedService.Error)
            {
                // Setting SelectedItem changes SelectedIndex, which can raise
                // pServicios_SelectedIndexChanged and start another round of loads.
                pServicios.SelectedItem = selectedService;
            }
            var selectedDate = (BindingContext as RequestAppointmentViewModel).Fechas?.FirstOrDefault();
            if (selectedDate != null && !selectedDate.Error)
            {
                pFechas.SelectedItem = selectedDate;
            }
            var selectedMedic = (BindingContext as RequestAppointmentViewModel).Medicos?.FirstOrDefault();
            if (selectedMedic != null && !selectedMedic.Error)
            {
                pMedicos.SelectedItem = selectedMedic;
            }

            // The schedule list is bound in code, not XAML, so it is reassigned after every
            // schedule load to show the new collection.
            pHorarios.ItemsSource = (BindingContext as RequestAppointmentViewModel).Horarios;

            
            
        }

        private async void pServicios_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var pServicios = sender as Picker;

            // An index of -1 means the selection was cleared, so nothing is stored or reloaded.
            if (pServicios.SelectedIndex != -1)
            {
                //Search available Medics
                await (BindingContext as RequestAppointmentViewModel)?.SetAvailableService(pServicios.SelectedItem);
                // The service is stored first, so the doctor and schedule loads run only after the
                // view model holds the new choice.
                await (BindingContext as RequestAppointmentViewModel)?.GetAvailableDoctors();
                //search schedules
                await (BindingContext as RequestAppointmentViewModel)?.GetAvailableSchedules();

                //Get Selected Medic
                var selectedMedic = (BindingContext as RequestAppointmentViewModel).Medicos?.FirstOrDefault();
                if (selectedMedic != null && !selectedMedic.Error)
                {
                    // Selecting a doctor here can raise pMedicos_SelectedIndexChanged, which loads
                    // schedules once more.
                    pMedicos.SelectedItem = selectedMedic;
                }
                pHorarios.ItemsSource = (BindingContext as RequestAppointmentViewModel).Horarios;
            }

        }

        private async void pFechas_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var pFechas = sender as Picker;
              
            if (pFechas.SelectedIndex != -1)
            {
                await (BindingContext as RequestAppointmentViewModel)?.SetAvailableDate(pFechas.SelectedItem);
                //search schedules
                await (BindingContext as RequestAppointmentViewModel)?.GetAvailableSchedules();
                // Unlike the service handler, this one loads schedules before doctors.
                await (BindingContext as RequestAppointmentViewModel)?.GetAvailableDoctors();

                //Get Selected Medic
                var selectedMedic = (BindingContext as RequestAppointmentViewModel).Medicos?.FirstOrDefault();
                if (selectedMedic != null && !selectedMedic.Error)
                {
                    pMedicos.SelectedItem = selectedMedic;
                }
                pHorarios.ItemsSource = (BindingContext as RequestAppointmentViewModel).Horarios;
            }
        }

        private async void pMedicos_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var pMedicos = sender as Picker;
           
        // A doctor change leaves the service, date and doctor lists alone and refreshes only the
        // schedules.
        if (pMedicos.SelectedIndex != -1)
            {
                await (BindingContext as RequestAppointmentViewModel)?.SetAvailableDoctor(pMedicos.SelectedItem);
                //search schedules
                await (BindingContext as RequestAppointmentViewModel)?.GetAvailableSchedules();

                
                pHorarios.ItemsSource = (BindingContext as RequestAppointmentViewModel).Horarios;
            }
        }

        /// <summary>
        /// The label's visibility is the only state; the button's text and colors are set from it
        /// on each tap.
        /// </summary>
        private void OnShowHideImportantMessage(object sender, System.EventArgs e)
        {
            if (ImportantNoteLabel.IsVisible)
            {
                //hide message
                ImportantNoteLabel.IsVisible = false;
                //styling Button
                BtnShowHide.Text = "¡Mensaje Importante!";
                BtnShowHide.TextColor = Color.Red;
                BtnShowHide.BackgroundColor = Color.LightGoldenrodYellow;
            }
            else
            {
                //styling Button
                BtnShowHide.Text = "Ocultar Mensaje";
                //show message
                ImportantNoteLabel.IsVisible = true;
                // The hex string has no leading '#', which Color.FromHex accepts.
                BtnShowHide.BackgroundColor = Color.FromHex("9D2449");
                
                
                BtnShowHide.TextColor = Color.White;
            }
        }


        private async void pServicios_Focused(object sender, FocusEventArgs e)
        {
            // Scrolls the focused picker to the top of the scroll view, so it stays in view while
            // the user picks.
            await scroll.ScrollToAsync(pServicios, ScrollToPosition.Start, animated: true);
        }

        private async void pMedicos_Focused(object sender, FocusEventArgs e)
        {
            await scroll.ScrollToAsync(pMedicos, ScrollToPosition.Start, animated: true);
        }

        private async void pFechas_Focused(object sender, FocusEventArgs e)
        {
            await scroll.ScrollToAsync(pFechas, ScrollToPosition.Start, animated: true);
        }

        private async void pHorarios_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection below raises this event again with an empty selection, which
            // this null check ignores.
            if (e.CurrentSelection.FirstOrDefault() != null)
            {
                var Horario = e.CurrentSelection.FirstOrDefault() as AvailableSchedule;
                // A slot with NumConsulta of -1 cannot be booked. Its selection is cleared instead
                // of being sent to the view model.
                if (Horario.NumConsulta != -1)
                {
                    await (BindingContext as RequestAppointmentViewModel)?.SetAvailableSchedule(Horario);
                    //set focus schedule
                    await scroll.ScrollToAsync(pHorarios, ScrollToPosition.Start, animated: true);
                }
                else
                {
                    var collectionView = sender as CollectionView;
                    collectionView.SelectedItem = null;
                }
            }
        }
    }
}
