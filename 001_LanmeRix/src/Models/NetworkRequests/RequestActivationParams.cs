/*
 * Request that carries only an email address, beyond whatever BaseParams adds.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class RequestActivationParams : BaseParams
    {
        public string Correo { get; set; }
    }
}
