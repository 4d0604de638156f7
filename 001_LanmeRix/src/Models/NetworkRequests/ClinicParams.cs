/*
 * Request body that names one clinic by its long UnidadOri value.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class ClinicParams : BaseParams
    {
        public long UnidadOri { get; set; }
    }
}
