/*
 * Fetches an affiliate's job positions and active loans, both as lists, asynchronously, from the
 * same parameter type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Network.Api
{
    public interface ILoanService
    {
        Task<IList<JobPosition>> GetJobPositions(AffiliateParams parameters);
        Task<IList<Loan>> GetActiveLoans(AffiliateParams parameters);
    }
}
