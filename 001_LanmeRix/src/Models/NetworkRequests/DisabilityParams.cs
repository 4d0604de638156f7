/*
 * Request fields for listing disabilities; NumAfiliacion is an int here, and both range bounds are
 * strings.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class DisabilityParams : BaseParams
    {
        public int NumAfiliacion { get; set; }
        public string FechaInicio { get; set; }
        public string FechaTermino { get; set; }
    }
}
