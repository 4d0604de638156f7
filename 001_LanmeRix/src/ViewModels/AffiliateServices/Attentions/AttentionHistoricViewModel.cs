/*
 * Supplies a generic list screen, through IListInfo, with its title, its loading and empty-result
 * texts, and the attention records fetched from IAttentionService for Affiliate's affiliation
 * number. Affiliate must be set before GetItems runs, since GetParameters reads it. Tapping an
 * item does nothing.
 */
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using LanmeRix.ViewModels.Contracts;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanmeRix.ViewModels.AffiliateServices.Attentions
{
    public class AttentionHistoricViewModel : IListInfo<AttentionAffiliate>, ITappableItem
    {
        public Affiliate Affiliate { get; set; }

        private readonly INavigationService _pageService;
        private readonly IAttentionService _attentionService;

        public string GetTitle() => "Tu Seguimiento";

        public string GetLoadingMessage() => "Cargando registros...";

        public string GetErrorMessage() => "No se encontraron registros";

        public AttentionHistoricViewModel(INavigationService pageService, IAttentionService attentionService)
        {
            _pageService = pageService;
            _attentionService = attentionService;
        }

        /// <summary>
        /// Returns the service's list as received; the number sent is Affiliate.NumAfiliacion
        /// converted to a string.
        /// </summary>
        public async Task<IList<AttentionAffiliate>> GetItems()
        {
            var attentionsAffiliate = await _attentionService.GetAttentionAffiliate(GetParameters());
            return attentionsAffiliate;
        }

        /// <summary>
        /// Completes at once without navigating, so taps on the list have no effect.
        /// </summary>
        public async Task OnItemTapped(object item)
        {
            return;
        }

        private AffiliateParams GetParameters()
        {
            return new AffiliateParams
            {
                NumAfiliacion = Affiliate.NumAfiliacion.ToString()
            };
        }
    }
}
