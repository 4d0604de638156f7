/*
 * Prescription summary; FechaText formats Fecha as a two-digit day and month and a four-digit year
 * joined by dashes, without the time of day.
 */
using LanmeRix.Models.NetworkResponses;
using System;

namespace LanmeRix.Models.NetworkResponses
{
    public class Prescription : BaseNetworkResponse
    {
        public int CveReceta { get; set; }
        public DateTime Fecha { get; set; }
        
        public string Medico { get; set; }
        public string Servicio { get; set; }
        public int UnidadOri { get; set; }
        public string FechaText { get { return Fecha.ToString("dd-MM-yyyy"); } }
    }
}
