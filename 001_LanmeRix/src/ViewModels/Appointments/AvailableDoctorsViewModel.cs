/*
 * Doctors step of the booking chain: fetches the doctors available for the chosen service and day.
 * When the user taps one, it stores the doctor in the shared OnCreationAppointment and pushes the
 * schedules page with that same instance. It depends on earlier pages having set FamilyMember,
 * MedicalService and Day on that object before GetItems runs.
 */
using LanmeRix.Models;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using LanmeRix.ViewModels.Contracts;
using LanmeRix.Views.Appointments;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanmeRix.ViewModels.Appointments
{
    public class AvailableDoctorsViewModel : IListInfo<Doctor>, ITappableItem
    {
        private readonly INavigationService _pageService;
        private readonly IAppointmentsService _doctorsService;
        public OnCreationAppointment OnCreationAppointment { get; set; }

        public AvailableDoctorsViewModel(INavigationService pageService, IAppointmentsService doctorsService)
        {
            _pageService = pageService;
            _doctorsService = doctorsService;
        }

        public string GetTitle()
        {
            return "Médicos";
        }

        public string GetLoadingMessage()
        {
            return "Cargando médicos disponibles...";
        }

        public string GetErrorMessage()
        {
            return "No se encontraron médicos disponibles, por favor intente más tarde";
        }

        public async Task<IList<Doctor>> GetItems()
        {
            var parameters = GetParameters();
            var items = await _doctorsService.GetAvailableDoctors(parameters);
            return items;
        }

        /// <summary>
        /// Uses values left by earlier steps: the affiliation number and Grupo from FamilyMember,
        /// Servicio_Clave from the service page and Day ticks from the dates page. A missing
        /// FamilyMember or MedicalService throws NullReferenceException.
        /// </summary>
        private DoctorParams GetParameters()
        {
            var affiliate = OnCreationAppointment.FamilyMember;
            var service = OnCreationAppointment.MedicalService;
            return new DoctorParams
            {
                NumAfiliacion = affiliate.NumAfiliacion.ToString(),
                grupo = affiliate.Grupo,
                CveServicio = service.Servicio_Clave,
                TicksFechaCita = OnCreationAppointment.Day
            };
        }

        /// <summary>
        /// The doctor is stored before the push because the schedules page reads its CVESERVXMED
        /// from the shared object.
        /// </summary>
        public async Task OnItemTapped(object item)
        {
            SetAppointmentDoctor(item as Doctor);
            await LaunchAvailableSchedulesView();
        }

        /// <summary>
        /// A tap on anything other than a Doctor stores null, and the schedules request then fails
        /// when it reads the doctor's key.
        /// </summary>
        private void SetAppointmentDoctor(Doctor doctor)
        {
            OnCreationAppointment.Doctor = doctor;
        }

        private async Task LaunchAvailableSchedulesView()
        {
            await _pageService.PushAsync(new AvailableSchedulesView(OnCreationAppointment));
        }
    }
}
