/*
 * Stored contact record as the service returns it; FECHAHORACONFIRMO is nullable while FECHAHORA
 * is not, and TELEFONO is text here.
 */
using System;

namespace LanmeRix.Models.NetworkResponses
{
    public class Contact : BaseNetworkResponse
    {
        public int IDCONTACTO { get; set; }

        public int NUMAFI { get; set; }

        public string NOMBRE { get; set; }

        public string TELEFONO { get; set; }

        public string EMAIL { get; set; }

        public Int16 ESTADO { get; set; }

        public System.DateTime FECHAHORA { get; set; }

        public DateTime? FECHAHORACONFIRMO { get; set; }
    }
}
