/*
 * Registers a new affiliate user on the server, returning a basic network response.
 */
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Network.Api
{
    public interface IRegisterService
    {
        Task<BaseNetworkResponse> RegisterAffiliateUser(RegisterUserParams parameters);
    }
}
