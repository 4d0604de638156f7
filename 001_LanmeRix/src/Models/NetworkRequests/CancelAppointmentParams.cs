/*
 * Request fields for cancelling appointment CveCita of an affiliate, with an IP string.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class CancelAppointmentParams : BaseParams
    {
        public string NumAfiliacion { get; set; }
        public long CveCita { get; set; }
        public string IP { get; set; }
    }
}
