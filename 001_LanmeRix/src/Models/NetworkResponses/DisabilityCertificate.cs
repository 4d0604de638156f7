/*
 * Certificate response that carries the report as raw bytes along with its owner id.
 */
namespace LanmeRix.Models.NetworkResponses
{
    public class DisabilityCertificate : BaseNetworkResponse
    {
        public long Propietario { get; set; }
        public byte[] Reporte { get; set; }
    }
}
