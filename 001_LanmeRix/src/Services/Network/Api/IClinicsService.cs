/*
 * Fetches an affiliate's clinic list and, with separate clinic parameters, one clinic card, both
 * asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Network.Api
{
    public interface IClinicsService
    {
        Task<IList<LClinic>> GetClinics(AffiliateParams parameters);
        Task<ClinicCard> GetClinicCard(ClinicParams parameters);
    }
}
