/*
 * Backs the confirmation screen for a new appointment. OnAppearingCommand copies the chosen
 * member, doctor, service, day and schedule from OnCreationAppointment into bindable display
 * strings. CreateAppointmentCommand asks the user to confirm, builds a request from the same
 * object and sends it through IAppointmentsService. On success it navigates back past the request
 * pages and shows a success alert. Every step reads OnCreationAppointment without null checks, so
 * it must be set before the page appears.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

using LanmeRix.Models;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Loading;
using LanmeRix.Services.Message;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using LanmeRix.ExtensionMethods;

namespace LanmeRix.ViewModels.Appointments
{
    public class NewAppointmentViewModel : BaseViewModel
    {
        readonly INavigationService _pageService = null;
        readonly IAppointmentsService _appointmentsService = null;
        readonly IMessageService _messageService = null;
        readonly ILoadingService _loadingService = null;
        /// <summary>
        /// Holds the selections made on earlier screens; the caller sets it before this view
        /// model's commands run.
        /// </summary>
        OnCreationAppointment _onCreationAppointment = null;

        string _affiliateName = null;
        string _doctorName = null;
        string _serviceName = null;
        string _day = null;
        string _schedule = null;

        public ICommand CreateAppointmentCommand { get; }

        public ICommand OnAppearingCommand { get; }

        public OnCreationAppointment OnCreationAppointment
        {
            get => _onCreationAppointment;
            set => SetValue(ref _onCreationAppointment, value);
        }

        public string AffiliateName
        {
            get => _affiliateName;
            set => SetValue(ref _affiliateName, value);
        }

        public string DoctorName
        {
            get => _doctorName;
            set => SetValue(ref _doctorName, value);
        }

        public string ServiceName
        {
            get => _serviceName;
            set => SetValue(ref _serviceName, value);
        }

        public string Day
        {
            get => _day;
            set => SetValue(ref _day, value);
        }

        public string Schedule
        {
            get => _schedule;
            set => SetValue(ref _schedule, value);
        }

        public NewAppointmentViewModel(INavigationService pageService,
            IAppointmentsService appointmentsService, IMessageService messageService, ILoadingService loadingService)
        {
            _pageService = pageService;
            _appointmentsService = appointmentsService;
            _messageService = messageService;
            _loadingService = loadingService;

            CreateAppointmentCommand = new Command(async (vm) => await OnCreateAppointmentClicked());
            // Refills the display strings each time the page appears, so they reflect
            // OnCreationAppointment as it is at that moment.
            OnAppearingCommand = new Command((vm) => ShowAppointmentInfo());
        }

        void ShowAppointmentInfo()
        {
            SetAffiliateName();
            SetDoctorName();
            SetServiceName();
            SetAppointmentDay();
            SetAppointmentSchedule();
        }

        void SetAffiliateName()
        {
            // Each setter dereferences OnCreationAppointment and its parts directly, so a missing
            // selection throws here.
            AffiliateName = OnCreationAppointment.FamilyMember.NombrePaciente;
        }

        void SetDoctorName()
        {
            DoctorName = OnCreationAppointment.Doctor.NOMBRE_COMPLETO;
        }

        void SetServiceName()
        {
            ServiceName = OnCreationAppointment.MedicalService.Servicio;
        }

        void SetAppointmentDay()
        {
            Day = OnCreationAppointment.Day.GetDateLongString();
        }

        void SetAppointmentSchedule()
        {
            Schedule = OnCreationAppointment.Schedule.Title;
        }

        async Task OnCreateAppointmentClicked()
        {
            bool confirmedCreation = await IsCreationConfirmed();
            if (confirmedCreation == true) await CreateAppointment();
        }

        async Task CreateAppointment()
        {
            ShowLoadingMessage();
            var d = new DateTime(OnCreationAppointment.Day);
            var hms = new DateTime(OnCreationAppointment.Schedule.Ticks);
            // Example: if Day holds the ticks of some date at midnight and Schedule.Ticks equals 9
            // h 30 min, then hms is 01/01/0001 09:30:00 and date becomes that day at 09:30:00. Any
            // time of day inside Day, and any milliseconds, are dropped.
            var date = new DateTime(d.Year, d.Month, d.Day, hms.Hour, hms.Minute, hms.Second);
            //OnCreationAppointment.Day -> DateTime en Ticks 1/1/0001
            //OnCreationAppointment.Schedule.Ticks -> TimeSpan en Ticks
            //2 Distintas maneras de guardar la hora
            //DateTime contiene todos los campos de la fecha (Dia, mes, año, hora, etc) en Ticks
            //TimeSpan solamente almacena la hora 
            //por eso convierte el "Schedule.Ticks" a fecha para extraer la hora
            //y construye el dia con la hora
            CreateAppointmentParams sendParams = new CreateAppointmentParams
            {
                NumAfiliacion = OnCreationAppointment.FamilyMember.NumAfiliacion.ToString(),
                TicksFechaCita = date.Ticks,
                CveServicio = OnCreationAppointment.MedicalService.Servicio_Clave,
                CveServXMed = OnCreationAppointment.Doctor.CVESERVXMED,
                NumConsulta = OnCreationAppointment.Schedule.NumConsulta,
                TopeDias = "V"
            };

            // The loading indicator covers only this network call, shown just before the request
            // is built and hidden right after the reply.
            NewAppointment result = await _appointmentsService.CreateAppointment(sendParams);
            
            HideLoadingMessage();
            
            // On error the service's message is shown briefly and the user stays on this screen,
            // so the command can be run again.
            if (result.Error == true)
            {
                _messageService.ShortAlert(result.Mensaje);
            }
            else
            {
                // Navigates first, so the success alert appears after the request and confirmation
                // pages have left the stack.
                await _pageService.GoToAvailableAppointmentsWhenNewAppointmentCreated();
                await DisplaySuccessAlert();
            }
        }

        async Task<bool> IsCreationConfirmed()
        {
            bool isConfirmed = await DisplayConfirmCreationAlert();
            return isConfirmed;
        }

        async Task<bool> DisplayConfirmCreationAlert()
        {
            DateTime appointmentDay = new DateTime(OnCreationAppointment.Day);

            string message = $"¿Seguro que quieres crear la cita con estos datos?";
            // Returns true only for the "Si" button; any other answer yields false and no request
            // is sent.
            bool isYesClicked = await _pageService.DisplayAlert("Crear cita", message, "Si", "No");
            return isYesClicked;
        }

        async Task DisplaySuccessAlert()
        {
            string message = $"Su cita ha sido creada con éxito. \n\nNota: Le recordamos evitar 2 o mas inasistencias en un plazo menor a 30 días para que no le sea restringido este medio de agendar citas";
            await _pageService.DisplayAlert("Cita creada", message, "OK");
        }

        void ShowLoadingMessage()
        {
            _loadingService.Show("Creando cita...");
        }

        void HideLoadingMessage()
        {
            _loadingService.Hide();
        }
    }
}
