/*
 * Fetches an affiliate's prescriptions and specialty medicines, plus the medicines for given
 * medicine parameters, each as an asynchronous list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Network.Api
{
    public interface IPrescriptionService
    {
        Task<IList<Prescription>> GetPrescriptions(AffiliateParams parameters);
        Task<IList<Medicine>> GetMedicines(MedicineParams parameters);
        Task<IList<SpecialtyMedicine>> GetSpecialtyMedicines(AffiliateParams parameters);
    }
}
