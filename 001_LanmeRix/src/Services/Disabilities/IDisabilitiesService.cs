/*
 * Asynchronous calls that fetch the disabilities matching given parameters and generate a
 * disability certificate, each taking its own parameter type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Disabilities
{
    public interface IDisabilitiesService
    {
        Task<IList<Disability>> GetDisabilities(DisabilityParams parameters);
        Task<DisabilityCertificate> GenerateCertificate(DisabilityCertificateParams parameters);
    }
}
