/*
 * Asynchronously fetches all laboratory appointments for the affiliate described by the
 * parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Network.Api
{
    public interface ILaboratoriesService
    {
        Task<IList<LaboratoryAppointment>> GetAllLaboratoryAppointments(AffiliateParams parameters);
    }
}
