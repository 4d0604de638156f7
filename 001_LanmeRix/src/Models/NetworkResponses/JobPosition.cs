/*
 * An affiliate's job position with term and interest fields, a percentage view of the rate and a
 * short text form.
 */
using System;

namespace LanmeRix.Models.NetworkResponses
{
    public class JobPosition : BaseNetworkResponse
    {
        public int NumAfi { get; set; }
        public string NombreAfiliado { get; set; }
        public string CveConvenio { get; set; }
        public string RelacionLaboral { get; set; }
        public int CveDepend { get; set; }
        public string Dependencia { get; set; }
        public int PeriodosGracia { get; set; }
        public int Plazos { get; set; }
        public string PlazosTexto { get; set; }
        public decimal Interes { get; set; }
        public decimal InteresApertura { get; set; }
        public decimal InteresFondoGarantia { get; set; }

        public double InteresEntero
        {
            get
            {
                // Converts the decimal rate to double and scales it by 100, so 0.015 becomes 1.5.
                return Convert.ToDouble(Interes) * 100;
            }
        }

        public override string ToString()
        {

            // Used whenever the object is turned into text; gives Dependencia, a dash, then
            // RelacionLaboral.
            return $"{Dependencia} - {RelacionLaboral}";
        }
    }
}
