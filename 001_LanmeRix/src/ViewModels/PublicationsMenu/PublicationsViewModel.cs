/*
 * Supplies a list page with the publications of one Catalog, filtered by the signed-in affiliate's
 * profile from the session service. The page title is the catalog's VALOR. A tapped publication is
 * stamped with that name and opened in a PublicationDetailView. Catalog must be set before any
 * member reads it.
 */
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using LanmeRix.Services.Session;
using LanmeRix.ViewModels.Contracts;
using LanmeRix.Views.PublicationsMenu;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanmeRix.ViewModels.PublicationsMenu
{
    public class PublicationsViewModel : IListInfo<PublicationNR>, ITappableItem
    {
        public Catalog Catalog { get; set; }
        private readonly INavigationService _pageService;
        private readonly IPublicationsService _newsService;
        private readonly ISessionService _affiliateSession;

        public PublicationsViewModel(INavigationService pageService, IPublicationsService newsService, ISessionService affiliateSession)
        {
            _pageService = pageService;
            _newsService = newsService;
            _affiliateSession = affiliateSession;
        }

        public string GetTitle()
        {
            return Catalog.VALOR;
        }

        public string GetLoadingMessage()
        {
            return "Cargando publicaciones...";
        }

        public string GetErrorMessage()
        {
            return "No se encontraron publicaciones, por favor intente más tarde";
        }

        /// <summary>
        /// IdTipo is the parent catalog and IdCategoria the catalog itself. The birthday uses a
        /// custom format where T and Z are copied literally and no time-zone conversion is applied.
        /// Boolean health flags become 1 or 0. Genero is 1 only for exactly "F", so any other
        /// value, including "f" or null, sends 0.
        /// </summary>
        private PublicationParams GetParameters()
        {
            return new PublicationParams()
            {
                NumAfiliacion = _affiliateSession.GetAffiliationNumber(),
                IdTipo = Catalog.IDCATALOGOSUP,
                IdCategoria = Catalog.IDCATALOGO,
                FechaNac = _affiliateSession.GetBirthday().ToString(@"yyyy-MM-ddTHH:mm:ssZ"),
                Peso = _affiliateSession.GetWeight(),
                Altura = _affiliateSession.GetHeight(),
                EsHipertenso = _affiliateSession.IsHipertense() ? 1:0,
                EsDiabetico = _affiliateSession.IsDiabetic() ? 1:0,
                Genero = (_affiliateSession.GetGender()=="F") ? 1:0
            };
        }

        /// <summary>
        /// The catalog name is copied onto the publication before navigation, because the detail
        /// page uses CatalogName as its title.
        /// </summary>
        public async Task OnItemTapped(object item)
        {
            var publication = item as PublicationNR;
            publication.CatalogName = Catalog.VALOR;

            await LaunchPublicationDetailView(publication);
        }

        /// <summary>
        /// The service's list is returned as is; how an empty or failed result is shown is left to
        /// the list page's error message.
        /// </summary>
        public async Task<IList<PublicationNR>> GetItems()
        {
            PublicationParams parameters = GetParameters();
            IList<PublicationNR> publications = await _newsService.GetPublications(parameters);
            return publications;
        }

        private async Task LaunchPublicationDetailView(PublicationNR publication) {
            await _pageService.PushAsync(new PublicationDetailView(publication));
        }
    }
}
