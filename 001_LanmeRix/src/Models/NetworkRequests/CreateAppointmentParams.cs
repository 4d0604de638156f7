/*
 * Request fields for booking an appointment; the date is sent as DateTime ticks in a long, and
 * TopeDias is sent as a string.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class CreateAppointmentParams : BaseParams
    {
        public string NumAfiliacion { get; set; }
        public long TicksFechaCita { get; set; }
        public long CveServicio { get; set; }
        public long CveServXMed { get; set; }
        public long NumConsulta { get; set; }
        public string TopeDias { get; set; }
    }
}
