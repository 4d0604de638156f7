/*
 * Sends a VioletPoint survey and fetches the VioletPoint directory list, both asynchronously with
 * separate parameter types.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Network.Api
{
    public interface IVioletPointService
    {
        Task<BaseNetworkResponse> SendSurvey(VioletPointSurveyParams parameters);
        Task<IList<VioletPoint>> GetDirectory(VioletPointParams parameters);
    }
}
