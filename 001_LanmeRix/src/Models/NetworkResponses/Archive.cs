/*
 * Archive record returned by the service, holding the raw file bytes in ARCHIVO1 together with its
 * publication link, type, state and timestamp.
 */
using System;
using Xamarin.Forms.Internals;

namespace LanmeRix.Models.NetworkResponses
{
    public class Archive : BaseNetworkResponse
    {
        public int IDARCHIVO { get; set; }

        public int IDPUBLICACION { get; set; }

        public Int16 TIPOARCHIVO { get; set; }

        public Byte[] ARCHIVO1 { get; set; }

        public Int16 ESTADO { get; set; }

        public int USR_ID { get; set; }

        public System.DateTime FECHAHORA { get; set; }

    }
}
