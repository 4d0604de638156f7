/*
 * Appointment request: affiliate number, service key and the appointment date held as a long.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class ScheduleParams : BaseParams
    {
        public string NumAfiliacion { get; set; }
        public long CveServXMed { get; set; }
        public long TicksFechaCita { get; set; }
    }
}
