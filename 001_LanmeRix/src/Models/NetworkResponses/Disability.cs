/*
 * Disability record with nullable dates and text forms for display; it does not inherit the shared
 * error fields.
 */
using System;

namespace LanmeRix.Models.NetworkResponses
{
    public class Disability
    {
        public int CveIncap { get; set; }
        public string NumIncap { get; set; }
        public int UMedica { get; set; }
        public int Unidad_Ori { get; set; }
        public short? DiasIncap { get; set; }
        public string SelloDigital { get; set; }
        public DateTime? FechaIncap { get; set; }
        public string FechaIncapText
        {
            get
            {
                // A null date yields null text; otherwise the current culture's short date pattern
                // applies, so the same date may print day-first or month-first.
                return FechaIncap?.ToShortDateString();
            }
        }
        public DateTime? FechaTermino { get; set; }
        public string FechaTerminoText
        {
            get
            {
                // Same null handling and culture-dependent format as FechaIncapText.
                return FechaTermino?.ToShortDateString();
            }
        }
        public string Diagnostico { get; set; }
        public string TipoIncap { get; set; }
        public string Cancelada { get; set; }
        public string Empleo { get; set; }
        public string Impresa { get; set; }
        public int? NoEmp { get; set; }
        public string NombreMed { get; set; }
        public int? CveServ { get; set; }
        public string Nombre { get; set; }
        public string TipoEnf { get; set; }
        public string NomUMedica { get; set; }
    }
}
