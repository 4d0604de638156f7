/*
 * An agenda appointment whose display helpers turn tick counts into text and map the Estado string
 * to flags; no helper reads the DateTime fields Hora_Cita and Fecha_Cita.
 */
using System;

namespace LanmeRix.Models.NetworkResponses
{
    public class AgendaAppointment : BaseNetworkResponse
    {
        public int CveCita { get; set; }
        public string NombreUnidad { get; set; }
        public int Unidad_Orig { get; set; }
        public long NumAfiliacion { get; set; }
        public string NombreAfiliado { get; set; }
        public long? HoraCita { get; set; }
        public long? FechaCita { get; set; }
        public DateTime? Hora_Cita { get; set; }
        public DateTime? Fecha_Cita { get; set; }
        public string NombreMedico { get; set; }
        public string Estado { get; set; }
        public int? Cveservxmed { get; set; }
        public string Servicio { get; set; }

        public string HoraText
        {
            get
            {
                // Needs HoraCita to be set; a time of 14:05 held as ticks prints as 02:05 with the
                // culture's PM marker.
                return new DateTime(HoraCita.Value).ToString("hh:mm tt");
            }
        }
        public string FechaText
        {
            get
            {
                // Needs FechaCita to be set; prints day, month and year joined by dashes.
                return new DateTime(FechaCita.Value).ToString("dd-MM-yyyy");
            }
        }

        public bool EsCancelable
        {
            get
            {
                return Estado == "Activa";
            }
        }

        public bool MostrarEstado
        {
            get
            {
                // These are exact, case-sensitive matches; any other Estado, including null,
                // yields false.
                return Estado == "Asistio" || Estado == "Inasistencia";
            }
        }

        public bool FueCancelada
        {
            get
            {
                return Estado == "Cancelada";
            }
        }
    }
}
