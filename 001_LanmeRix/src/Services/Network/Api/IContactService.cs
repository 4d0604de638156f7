/*
 * Reads and updates an affiliate's contact data, asks whether that contact needs confirmation, and
 * sends the confirmation, each call asynchronous.
 */
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Network.Api
{
    public interface IContactService
    {
        Task<Contact> GetContact(AffiliateParams parameters);
        Task<BaseNetworkResponse> UpdateContact(ContactParams parameters);
        Task<bool> NeedsContactConfirmation(AffiliateParams parameters);
        Task<BaseNetworkResponse> ConfirmContactInfo(AffiliateParams parameters);
    }
}
