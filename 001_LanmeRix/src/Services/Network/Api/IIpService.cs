/*
 * Returns an IP address string synchronously and checks the server connection asynchronously with
 * base parameters.
 */
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Network.Api
{
    public interface IIpService
    {
        string GetIpAddress();
        Task<BaseNetworkResponse> CheckConnection(BaseParams parameters);
    }
}
