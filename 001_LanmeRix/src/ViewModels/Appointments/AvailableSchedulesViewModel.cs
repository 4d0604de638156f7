/*
 * Schedules step of the booking chain: fetches the time slots available for the chosen doctor on
 * the chosen day. When the user taps one, it stores the slot in the shared OnCreationAppointment
 * and pushes the new-appointment page with that same instance. FamilyMember, Doctor and Day must
 * already be set on that object by earlier pages.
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
    public class AvailableSchedulesViewModel : IListInfo<AvailableSchedule>, ITappableItem
    {
        private readonly INavigationService _pageService;
        private readonly IAppointmentsService _schedulesService;
        public OnCreationAppointment OnCreationAppointment { get; set; }

        public AvailableSchedulesViewModel(INavigationService pageService, IAppointmentsService schedulesService)
        {
            _pageService = pageService;
            _schedulesService = schedulesService;
        }

        public string GetTitle()
        {
            return "Horarios";
        }

        public string GetLoadingMessage()
        {
            return "Cargando horarios disponibles...";
        }

        public string GetErrorMessage()
        {
            return "No se encontraron horarios disponibles, por favor intente más tarde";
        }

        public async Task<IList<AvailableSchedule>> GetItems()
        {
            var parameters = GetParameters();
            var items = await _schedulesService.GetAvailableSchedules(parameters);
            return items;
        }

        /// <summary>
        /// Sends the affiliation number, the doctor's CVESERVXMED and Day ticks. A null Doctor, for
        /// example from a non-Doctor tap on the previous page, throws NullReferenceException.
        /// </summary>
        private ScheduleParams GetParameters()
        {
            var affiliate = OnCreationAppointment.FamilyMember;
            var doctor = OnCreationAppointment.Doctor;
            return new ScheduleParams
            {
                NumAfiliacion = affiliate.NumAfiliacion.ToString(),
                CveServXMed = doctor.CVESERVXMED,
                TicksFechaCita = OnCreationAppointment.Day
            };
        }

        /// <summary>
        /// The slot is stored before the push so the new-appointment page receives the object with
        /// every booking field filled.
        /// </summary>
        public async Task OnItemTapped(object item)
        {
            SetAppointmentSchedule(item as AvailableSchedule);
            await LaunchNewAppointmentView();
        }

        private void SetAppointmentSchedule(AvailableSchedule schedule)
        {
            OnCreationAppointment.Schedule = schedule;
        }

        private async Task LaunchNewAppointmentView()
        {
            await _pageService.PushAsync(new NewAppointmentView(OnCreationAppointment));
        }
    }
}
