/*
 * Sends user feedback and fetches the list of message types, the latter needing only base
 * parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Opinions
{
    public interface IOpinionsService
    {
        Task<Feedback> SendFeedback(FeedbackParams parameters);
        Task<IList<TypeMessage>> GetTypeMessage(BaseParams parameters);
    }
}
