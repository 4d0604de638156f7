/*
 * Laboratory appointment with display text for the date, the affiliate's full name and the sample
 * start time.
 */
using System;

namespace LanmeRix.Models.NetworkResponses
{
    public class LaboratoryAppointment : BaseNetworkResponse
    {
        public string Agenda { get; set; }
        public long NumAfi { get; set; }
        public string Nombre { get; set; }
        public string Paterno { get; set; }
        public string Materno { get; set; }
        public DateTime Fecha { get; set; }
        /// <summary>
        /// Uses the current culture's short date pattern.
        /// </summary>
        public string FechaText { get { return Fecha.ToShortDateString(); } }
        public int Unidad_Ori { get; set; }
        public string Unidad_Ori_Desc { get; set; }
        public string HoraInicio_Muestras { get; set; }
        public string Notas { get; set; }
        public int Estado { get; set; }

        public string NombreAfiliado
        {
            get => Nombre + " " + Paterno + " " + Materno;
        }

        public string HoraInicio
        {
            // The suffix is fixed, so a value of 07:30 reads as Hora de Inicio: 07:30 a.m.
            get => $"Hora de Inicio: {HoraInicio_Muestras} a.m.";
        }
    }
}
