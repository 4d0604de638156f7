/*
 * One bookable time slot whose Title turns its tick count into a 12-hour time.
 */
using System;

namespace LanmeRix.Models.NetworkResponses
{
    public class AvailableSchedule : BaseNetworkResponse
    {
        public long Ticks { get; set; }
        public DateTime HoraCita { get; set; }
        public long NumConsulta { get; set; }
        public string Hora { get; set; }

        public string Title
        {
            get
            {
                // A Ticks value of -1 marks the no-slot case; any other value prints as hh:mm with
                // the culture's AM or PM marker.
                if (Ticks == -1)
                    return "No Disp. ";

                return new DateTime(Ticks).ToString("hh:mm tt");
            }
        }
    }
}
