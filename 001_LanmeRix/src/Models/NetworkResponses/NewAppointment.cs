/*
 * Result of booking an appointment; its time comes back as a long of DateTime ticks, like the
 * request's date.
 */
namespace LanmeRix.Models.NetworkResponses
{
    public class NewAppointment : BaseNetworkResponse
    {
        public string NombreMedico { get; set; }
        public string NombrePaciente { get; set; }
        public long TicksHoraCita { get; set; }
        public long NumAfiliacion { get; set; }
        public long CveServicio { get; set; }
        public long CveCita { get; set; }

    }

}
