/*
 * One line of a specialty prescription with article, dose, Cantidad and CantPend, plus a text
 * Estado instead of the numeric state used elsewhere.
 */
using System;

namespace LanmeRix.Models.NetworkResponses
{
    public class SpecialtyMedicine : BaseNetworkResponse
    {
        public int CveReceta { get; set; }
        public int Unidad_Ori { get; set; }
        public int NumAfi { get; set; }
        public string NoReceta { get; set; }
        public DateTime Fecha { get; set; }
        public string CveArticulo { get; set; }
        public string NombreComer { get; set; }
        public string Dosis { get; set; }
        public int Cantidad { get; set; }
        public int CantPend { get; set; }
        public string Estado { get; set; }
    }
}
