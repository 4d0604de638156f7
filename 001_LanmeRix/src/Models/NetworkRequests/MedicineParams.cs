/*
 * Request body that selects medicines by IdReceta and the origin unit UnidadOri.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class MedicineParams : BaseParams
    {
        public int IdReceta { get; set; }
        public int UnidadOri { get; set; }
    }
}
