/*
 * Asynchronously fetches the list of attention records for the affiliate described by the given
 * parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Network.Api
{
    public interface IAttentionService
    {
        Task<IList<AttentionAffiliate>> GetAttentionAffiliate(AffiliateParams parameters);
    }
}
