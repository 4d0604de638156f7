/*
 * One prescribed medicine with its name, dose and instructions.
 */
namespace LanmeRix.Models.NetworkResponses
{
    public class Medicine : BaseNetworkResponse
    {
        public string Nombre { get; set; }
        public string Dosis { get; set; }
        public string Indicaciones { get; set; }
    }
}
