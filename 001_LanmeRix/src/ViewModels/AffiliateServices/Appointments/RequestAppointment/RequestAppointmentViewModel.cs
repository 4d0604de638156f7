/*
 * Drives the request-appointment screen by filling the service, date, doctor and schedule lists
 * from IAppointmentsService and recording each choice in SolicitudCita, which every Get and Set
 * method reads or writes. SolicitudCita and its FamilyMember must be assigned before any Get
 * method runs, because each parameter builder reads them. Services and dates depend only on the
 * affiliate. Doctors need a chosen service and day, and schedules need a chosen doctor and day, so
 * the lists are loaded in that order. The command then checks every choice and opens
 * NewAppointmentView with SolicitudCita.
 */
using LanmeRix.Models;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Loading;
using LanmeRix.Services.Message;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using LanmeRix.Views.Appointments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.AffiliateServices.Appointments.RequestAppointment
{
    public class RequestAppointmentViewModel : BaseViewModel
    {
        private readonly IAppointmentsService _appointmentService;
        private readonly INavigationService _pageService;
        private readonly IMessageService _messageService;
        private readonly ILoadingService _loadingService;

        /// <summary>
        /// Backing fields for the four lists; the code only ever replaces a whole list through its
        /// property, so each new result passes through SetValue.
        /// </summary>
        private List<AvailableDate>? _Fechas;
        private List<MedicalService>? _Servicios;
        private List<Doctor>? _Medicos;
        private List<AvailableSchedule>? _Horarios;
        private string _ErrorMessage;
        private bool _IsLoading;

        public string Title => "Solicitar Cita";
        public ICommand ScheduleAppointmentCommand { get; }

        public long NumAfiliacion { get; set; }
        public string? NombreAfiliado { get; set; }
        public int Edad { get; set; }
        public string? UnidadMedica { get; set; }

        public DateTime FechaCita { get; set; }
        public List<AvailableDate>? Fechas { get => _Fechas; set => SetValue(ref _Fechas, value); }
        public List<MedicalService>? Servicios { get => _Servicios; set => SetValue(ref _Servicios, value); }
        public List<Doctor>? Medicos { get => _Medicos; set => SetValue(ref _Medicos, value); }
        public List<AvailableSchedule>? Horarios { get => _Horarios; set => SetValue(ref _Horarios, value); }

        /// <summary>
        /// Holds the selections in progress; Day is stored as DateTime ticks, and 0 means no date
        /// has been chosen.
        /// </summary>
        public OnCreationAppointment SolicitudCita { get; set; }

        /// <summary>
        /// Cleared to an empty string after a successful doctor or schedule load, and set to a
        /// retry hint otherwise.
        /// </summary>
        public string ErrorMessage { get => _ErrorMessage; set => SetValue(ref _ErrorMessage, value); }
        public bool IsLoading { get => _IsLoading; set => SetValue(ref _IsLoading, value); }

        public RequestAppointmentViewModel(IAppointmentsService appointmentService, INavigationService pageService, IMessageService messageService, ILoadingService loadingService)
        {
            _appointmentService = appointmentService;
            _pageService = pageService;
            _messageService = messageService;
            _loadingService = loadingService;

            // The command parameter is ignored; the check and navigation use this view model's own
            // SolicitudCita.
            ScheduleAppointmentCommand = new Command<object>(async (vm) =>
            {
                await LaunchNewAppointmentView();
            });
        }

        /// <summary>
        /// Dates are requested by affiliation number alone, sent as a string.
        /// </summary>
        private AffiliateParams GetParametersForDates()
        {
            return new AffiliateParams
            {
                NumAfiliacion = SolicitudCita.FamilyMember.NumAfiliacion.ToString()
            };
        }

        private ServicesParams GetParametersForServices()
        {
            var affiliate = SolicitudCita.FamilyMember;
            return new ServicesParams
            {
                NumAfiliacion = affiliate.NumAfiliacion.ToString(),
                Edad = affiliate.Edad,
                Sexo = affiliate.Sexo,
            };
        }

        /// <summary>
        /// Reads SolicitudCita.MedicalService and passes the chosen day as ticks, which is why
        /// GetAvailableDoctors first checks for a missing service or a Day of 0.
        /// </summary>
        private DoctorParams GetParametersForDoctors()
        {
            var affiliate = SolicitudCita.FamilyMember;
            var service = SolicitudCita.MedicalService;
            return new DoctorParams
            {
                NumAfiliacion = affiliate.NumAfiliacion.ToString(),
                grupo = affiliate.Grupo,
                CveServicio = service.Servicio_Clave,
                TicksFechaCita = SolicitudCita.Day
            };
        }

        /// <summary>
        /// Reads SolicitudCita.Doctor, so GetAvailableSchedules checks for a null doctor and a Day
        /// of 0 before calling this.
        /// </summary>
        private ScheduleParams GetParametersForSchedules()
        {
            var affiliate = SolicitudCita.FamilyMember;
            var medic = SolicitudCita.Doctor;
            return new ScheduleParams
            {
                NumAfiliacion = affiliate.NumAfiliacion.ToString(),
                CveServXMed = medic.CVESERVXMED,
                TicksFechaCita = SolicitudCita.Day
            };
        }

        /// <summary>
        /// Loads services for the affiliate's number, age and sex. A non-empty list whose first
        /// entry has Error false preselects that first service, and only the first entry's flag is
        /// checked. Otherwise the list is replaced by one placeholder with key -1, which the view
        /// can display but LaunchNewAppointmentView rejects.
        /// </summary>
        public async Task GetAvailableServices()
        {
            var parameters = GetParametersForServices();
            Servicios = (List<MedicalService>)await _appointmentService.GetAvailableMedicalServices(parameters);
            if (Servicios.Count() > 0 && !Servicios.FirstOrDefault().Error)
            {
                SolicitudCita.MedicalService = Servicios.First();
            }
            else
            {
                Servicios = new List<MedicalService>
                {
                    new MedicalService { Servicio_Clave = -1, Servicio = "No se encontraron servicios disponibles", Error = false, Mensaje = "OK"}
                };
            }
        }

        /// <summary>
        /// Stores the view's selected item with a direct cast, so an argument that is not a
        /// MedicalService throws InvalidCastException, while null is stored as null; nothing is
        /// awaited, so it completes synchronously.
        /// </summary>
        public async Task SetAvailableService(object? service)
        {
            SolicitudCita.MedicalService = (MedicalService)service;
        }

        /// <summary>
        /// On success the first date's ticks become Day. On failure the placeholder date is new
        /// DateTime(), whose Ticks is 0, the same value the launch check treats as no day chosen;
        /// Day itself is left unchanged.
        /// </summary>
        public async Task GetAvailableDates()
        {
            var parameters = GetParametersForDates();
            Fechas = (List<AvailableDate>)await _appointmentService.GetAvailableDates(parameters);
            if (Fechas.Count > 0 && !Fechas.FirstOrDefault().Error)
            {
                SolicitudCita.Day = Fechas.First().Date.Ticks;
            }
            else
            {
                Fechas = new List<AvailableDate>
                {
                    new AvailableDate
                    {
                        Date = new DateTime(),
                        Error = false, 
                        Mensaje = "OK"
                    }
                };
            }
        }

        /// <summary>
        /// as yields null for an argument that is not an AvailableDate, so reading Date then throws
        /// NullReferenceException.
        /// </summary>
        public async Task SetAvailableDate(object date)
        {
            var medicalDate = date as AvailableDate;
            SolicitudCita.Day = medicalDate.Date.Ticks;
        }

        /// <summary>
        /// Queries only when a service and a day are chosen. On success the first doctor is
        /// preselected and the error text cleared. On an empty or error response, or a missing
        /// prerequisite, the list becomes one placeholder with CVESERVXMED -1 and ErrorMessage asks
        /// for another date or doctor.
        /// </summary>
        public async Task GetAvailableDoctors()
        {
            if (SolicitudCita.MedicalService != null && SolicitudCita.Day != 0)
            {
                var parameters = GetParametersForDoctors();
                Medicos = (List<Doctor>)await _appointmentService.GetAvailableDoctors(parameters);
                if (Medicos.Count() > 0 && !Medicos.FirstOrDefault().Error)
                {
                    SolicitudCita.Doctor = Medicos.First();
                    ErrorMessage = "";
                }
                else
                {
                    Medicos = new List<Doctor>
                    {
                        new Doctor
                        {
                            CVESERVXMED = -1,
                            Error = false, 
                            Mensaje = "OK",
                        }
                    };
                    ErrorMessage = "Por favor intenta con una fecha distinta u otro médico.";
                }
            }
            else
            {
                Medicos = new List<Doctor>
                {
                    new Doctor
                    {
                        CVESERVXMED = -1,
                        Error = false, 
                        Mensaje = "OK",
                    }
                };
                ErrorMessage = "Por favor intenta con una fecha distinta u otro médico.";
            }
        }

        /// <summary>
        /// as leaves Doctor null for an argument that is not a Doctor; the launch check maps that
        /// null to -1 through its ?? -1, just like the placeholder.
        /// </summary>
        public async Task SetAvailableDoctor(object doctor)
        {
            SolicitudCita.Doctor = doctor as Doctor;
        }

        /// <summary>
        /// Mirrors GetAvailableDoctors with the doctor as prerequisite, and IsLoading is set for
        /// the duration. The placeholder schedule has Ticks -1, the value the launch check rejects.
        /// </summary>
        public async Task GetAvailableSchedules()
        {
            IsLoading = true;
            if (SolicitudCita.Doctor != null && SolicitudCita.Day != 0)
            {
                var parameters = GetParametersForSchedules();
                Horarios = (List<AvailableSchedule>)await _appointmentService.GetAvailableSchedules(parameters);
                if (Horarios.Count() > 0 && !Horarios.FirstOrDefault().Error)
                {
                    SolicitudCita.Schedule = Horarios.First();
                    ErrorMessage = "";
                }
                else
                {
                    Horarios = new List<AvailableSchedule>
                    {
                        new AvailableSchedule
                        {
                            NumConsulta = -1,
                            Ticks = -1, 
                            Error = false, 
                            Mensaje = "OK"
                        }
                    };
                    ErrorMessage = "Por favor intenta con una fecha distinta u otro médico.";
                }
            }
            else
            {
                Horarios = new List<AvailableSchedule>
                    {
                        new AvailableSchedule
                        {
                            NumConsulta = -1,
                            Ticks = -1, 
                            Error = false, 
                            Mensaje = "OK"
                        }
                    };
                ErrorMessage = "Por favor intenta con una fecha distinta u otro médico.";
            }
            IsLoading = false;
        }

        /// <summary>
        /// as stores null for an argument that is not an AvailableSchedule, which the launch check
        /// also maps to -1.
        /// </summary>
        public async Task SetAvailableSchedule(object schedule)
        {
            SolicitudCita.Schedule = schedule as AvailableSchedule;
        }

        /// <summary>
        /// Example: a doctor with CVESERVXMED 12, a Day taken from a picked date, a service key of
        /// 3 and schedule Ticks other than -1 all pass, and the page is pushed. If any of these is
        /// null or -1, or Day is 0, only ErrorMessage is set. The loader is hidden in both
        /// branches.
        /// </summary>
        private async Task LaunchNewAppointmentView()
        {
            _loadingService.Show("Se esta revisando su información...");
            // Each -1 is the key of a placeholder entry put in the list when nothing was
            // available, and a Day of 0 is the date placeholder (new DateTime()), so this check
            // stops a placeholder, or a choice not made yet, from reaching the confirmation screen.
            if((SolicitudCita.Doctor?.CVESERVXMED ?? -1) != -1 && SolicitudCita.Day != 0 && (SolicitudCita.MedicalService?.Servicio_Clave ?? -1) != -1 && (SolicitudCita.Schedule?.Ticks ?? -1) != -1)
            {
                _loadingService.Hide();
                await _pageService.PushAsync(new NewAppointmentView(SolicitudCita));
            }
            else
            {
                _loadingService.Hide();
                ErrorMessage = "Debes seleccionar todos los datos, revisa si hay disponibilidad e intenta nuevamente.";
            }
        }
    }
}
