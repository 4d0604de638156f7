/*
 * Supplies the clinic list screen with its title, messages and items, and opens a clinic's detail
 * page on tap. GetItems asks the clinics service for the clinics tied to the session's affiliation
 * number and puts the user's own clinics first. Tapping an item fetches that clinic's card while a
 * loading indicator shows, then pushes a detail view built from the card.
 */
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Loading;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using LanmeRix.Services.Session;
using LanmeRix.ViewModels.Contracts;
using LanmeRix.Views.MainMenu;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LanmeRix.ViewModels.MainMenu
{
    public class ClinicsViewModel : IListInfo<LClinic>, ITappableItem
    {
        readonly IClinicsService _clinicsService;
        readonly ISessionService _sessionService;
        readonly INavigationService _pageService;
        readonly ILoadingService _loadingService;

        IList<LClinic> _clinics;

        public string GetTitle()
        {
            return "Unidades Médicas";
        }

        public string GetLoadingMessage()
        {
            return "Buscando las unidades médicas";
        }

        public string GetErrorMessage()
        {
            return "No se pudo obtener la información de las unidades médicas";
        }

        public ClinicsViewModel(
            IClinicsService clinicsService,
            ILoadingService loadingService,
            ISessionService sessionService,
            INavigationService pageService)
        {
            _clinicsService = clinicsService;
            _loadingService = loadingService;
            _sessionService = sessionService;
            _pageService = pageService;
        }

        public async Task<IList<LClinic>> GetItems()
        {
            var clinics = await GetClinicsFromServer();

            // A null or empty reply leaves _clinics unchanged. The last good list is returned
            // instead, or null if no call has succeeded yet.
            if ((clinics?.Count ?? 0) != 0)
            {
                // The user's own clinic gets key 0 and every other clinic gets 1. OrderBy is
                // stable, so server order holds within each group: for example, [B, A*, C] with A*
                // the user's own becomes [A*, B, C].
                _clinics = clinics.OrderBy(c => (c.Unidad_De_Usuario) ? 0 : 1).ToList();
            }

            return _clinics;
        }

        public async Task OnItemTapped(object item)
        {
            var clinic = item as LClinic;

            _loadingService.Show("Cargando...");

            // The request identifies the tapped clinic by its IdUnidad. The loading indicator
            // covers only this call, not the navigation that follows.
            var clinicCard = await _clinicsService.GetClinicCard(new ClinicParams()
            {
                UnidadOri = clinic.IdUnidad
            });

            _loadingService.Hide();

            await _pageService.PushAsync(new ClinicDetailView(clinicCard));
        }

        async Task<IList<LClinic>> GetClinicsFromServer()
        {
            var clinics = await _clinicsService
                .GetClinics(GetParameters());

            return clinics;
        }

        AffiliateParams GetParameters() =>
            new AffiliateParams()
            {
                NumAfiliacion = _sessionService.GetAffiliationNumber()
            };
    }
}
