/*
 * Request fields for looking up doctors by group, service and a date sent as DateTime ticks.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class DoctorParams : BaseParams
    {
        public string NumAfiliacion { get; set; }
        public long grupo { get; set; }
        public long CveServicio { get; set; }
        public long TicksFechaCita { get; set; }
    }
}
