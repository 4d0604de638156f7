/*
 * Feedback response whose only extra field is the integer FOLIO.
 */
namespace LanmeRix.Models.NetworkResponses
{
    public class Feedback : BaseNetworkResponse
    {
        public int FOLIO { get; set; }
    }
}
