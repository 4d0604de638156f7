/*
 * Loan balance summary whose two date texts fall back to No Disponible when the date is missing.
 */
using System;

namespace LanmeRix.Models.NetworkResponses
{
    public class Loan : BaseNetworkResponse
    {
        public int NumAfi { get; set; }
        public double SaldoActual { get; set; }
        public DateTime? FechaSaldo { get; set; }
        public double Pagare { get; set; }
        public double Cheque { get; set; }
        public double PagoPeriodo { get; set; }
        public DateTime? FechaTermino { get; set; }
        public string Plaza { get; set; }
        public int CveDepend { get; set; }
        public string Dependencia { get; set; }

        public string FechaSaldoTexto
        {
            get
            {
                if (FechaSaldo == null)
                {
                    return "No Disponible";
                }

                // Pads day and month to two digits by hand, so day 5 of month 3 gives 05/03
                // followed by the full year, whatever the current culture is.
                return $"{FechaSaldo.Value.Day.ToString().PadLeft(2, '0')}/{FechaSaldo.Value.Month.ToString().PadLeft(2, '0')}/{FechaSaldo.Value.Year}";
            }
        }

        public string FechaTerminoTexto
        {
            get
            {
                if (FechaTermino == null)
                {
                    return "No Disponible";
                }

                // Uses the same padded day/month/year format as FechaSaldoTexto.
                return $"{FechaTermino.Value.Day.ToString().PadLeft(2, '0')}/{FechaTermino.Value.Month.ToString().PadLeft(2, '0')}/{FechaTermino.Value.Year}";
            }
        }
    }
}
