/*
 * Account calls to the server: log an affiliate in to get a session, recover or change a password,
 * request an activation mail and reactivate an account, each with its own parameter type.
 */
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Network.Api
{
    public interface ILoginService
    {
        Task<AffiliateSession> LoginAffiliatedUser(LoginUserParams parameters);
        Task<RecoverMail> RecoverPassword(RecoverPasswordParams parameters);
        Task<BaseNetworkResponse> ChangePassword(ChangePasswordParams parameters);
        Task<BaseNetworkResponse> RequestActivationMail(RequestActivationParams parameters);
        Task<BaseNetworkResponse> ReactivateAccount(ReactivateAccountParams parameters);
    }
}
