/*
 * Medical service option; Title simply exposes Servicio for list display.
 */
namespace LanmeRix.Models.NetworkResponses
{
    public class MedicalService : BaseNetworkResponse
    {
        public long Servicio_Clave { get; set; }
        public string Servicio { get; set; }
        public string Title
        {
            get
            {
                return Servicio;
            }
        }
    }
}
