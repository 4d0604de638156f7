/*
 * Dates step of the booking chain: fetches the dates available to the family member held in the
 * shared OnCreationAppointment. When the user taps one, it records the date in that object and
 * pushes the services page with the same instance. OnCreationAppointment, with its FamilyMember,
 * must be assigned before GetItems runs. The title, loading and error texts are fixed strings for
 * the list page that hosts this view model.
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
    public class AvailableDatesViewModel : IListInfo<AvailableDate>, ITappableItem
    {
        private readonly INavigationService _pageService;
        private readonly IAppointmentsService _datesService;
        public OnCreationAppointment OnCreationAppointment { get; set; }

        public AvailableDatesViewModel(INavigationService pageService, IAppointmentsService datesService)
        {
            _pageService = pageService;
            _datesService = datesService;
        }

        public string GetTitle()
        {
            return "Fechas";
        }

        public string GetLoadingMessage()
        {
            return "Cargando fechas disponibles...";
        }

        public string GetErrorMessage()
        {
            return "No se encontraron fechas disponibles, por favor intente más tarde";
        }

        public async Task<IList<AvailableDate>> GetItems()
        {
            var items = await GetAvailableDates(GetParameters());
            return items;
        }

        /// <summary>
        /// Reads FamilyMember from the shared object; a missing FamilyMember throws
        /// NullReferenceException.
        /// </summary>
        private AffiliateParams GetParameters()
        {
            return new AffiliateParams { NumAfiliacion = OnCreationAppointment.FamilyMember.NumAfiliacion.ToString() };
        }

        /// <summary>
        /// The date is stored before the push so the next page already sees it in the shared
        /// object.
        /// </summary>
        public async Task OnItemTapped(object item)
        {
            SetAppointmentDate(item as AvailableDate);
            await LaunchAvailableServicesView();   
        }

        private async Task<IList<AvailableDate>> GetAvailableDates(AffiliateParams parameters)
        {
            return await _datesService.GetAvailableDates(parameters);
        }

        /// <summary>
        /// Stores DateTime.Ticks (100-nanosecond intervals since year 1). The doctors and schedules
        /// pages send this value as TicksFechaCita. A null item throws here.
        /// </summary>
        private void SetAppointmentDate(AvailableDate date)
        {
            OnCreationAppointment.Day = date.Date.Ticks;
        }

        private async Task LaunchAvailableServicesView()
        {
            await _pageService.PushAsync(new AvailableServicesView(OnCreationAppointment));
        }
    }
}
