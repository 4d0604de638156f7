/*
 * Services step of the booking chain, reached from the dates page: fetches the medical services
 * offered to the family member, filtered by the member's age and sex. When the user taps one, it
 * stores the service in the shared OnCreationAppointment and pushes the doctors page with that
 * same instance. FamilyMember must be set on that object before GetItems runs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanmeRix.Models;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using LanmeRix.ViewModels.Contracts;
using LanmeRix.Views.Appointments;

namespace LanmeRix.ViewModels.Appointments
{
    public class AvailableServicesViewModel : IListInfo<MedicalService>, ITappableItem
    {
        private readonly INavigationService _pageService;
        private readonly IAppointmentsService _appointmentsService;
        public OnCreationAppointment OnCreationAppointment { get; set; }

        public AvailableServicesViewModel(INavigationService pageService, IAppointmentsService appointmentsService)
        {
            _pageService = pageService;
            _appointmentsService = appointmentsService;
        }

        public string GetTitle()
        {
            return "Servicios";
        }

        public string GetLoadingMessage()
        {
            return "Cargando servicios médicos...";
        }

        public string GetErrorMessage()
        {
            return "No se encontraron servicios disponibles";
        }

        public async Task<IList<MedicalService>> GetItems()
        {
            var parameters = GetParameters();
            var items = await _appointmentsService.GetAvailableMedicalServices(parameters);
            return items;
        }

        /// <summary>
        /// Builds the request from the affiliation number, Edad and Sexo of the family member; a
        /// missing FamilyMember throws NullReferenceException.
        /// </summary>
        private ServicesParams GetParameters()
        {
            var affiliate = OnCreationAppointment.FamilyMember;
            return new ServicesParams
            {
                NumAfiliacion = affiliate.NumAfiliacion.ToString(),
                Edad = affiliate.Edad,
                Sexo = affiliate.Sexo
            };
        }

        /// <summary>
        /// The service is stored before the push because the doctors page sends its Servicio_Clave.
        /// </summary>
        public async Task OnItemTapped(object item)
        {
            SetMedicalService(item as MedicalService);
            await _pageService.PushAsync(new AvailableDoctorsView(OnCreationAppointment));
        }

        private void SetMedicalService(MedicalService service)
        {
            OnCreationAppointment.MedicalService = service;
        }
    }
}
