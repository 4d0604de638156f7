/*
 * Sends a Firebase token to the server to be saved or updated, returning a basic response.
 */
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Network.Api
{
    public interface IFirebaseTokenService
    {
        Task<BaseNetworkResponse> SaveOrUpdateToken(FirebaseTokenParams parameters);
    }
}
