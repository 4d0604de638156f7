/*
 * Request fields for fetching one disability certificate by ClaveIncapacidad, origin unit and
 * affiliate, together with Sistema and an IsProduction flag.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class DisabilityCertificateParams : BaseParams
    {
        public string ClaveIncapacidad { get; set; }
        public int UnidadOrigen { get; set; }
        public string NumAfiliacion { get; set; }
        public int Sistema { get; set; }
        public bool IsProduction { get; set; }
    }
}
