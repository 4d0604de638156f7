/*
 * One catalog entry whose Title shows VALOR and whose Icon turns the ICONO bytes into an image.
 */
using System;
using LanmeRix.ExtensionMethods;
using Xamarin.Forms;

namespace LanmeRix.Models.NetworkResponses
{
    public class Catalog : BaseNetworkResponse
    {
        public int IDCATALOGO { get; set; }
        public int IDCATALOGOSUP { get; set; }
        public string VALOR { get; set; }
        public int USR_ID { get; set; }
        public DateTime FECHAHORA { get; set; }
        public Int16 ESTADO { get; set; }
        public Byte[] ICONO { get; set; }

        public string Title
        {
            get => VALOR;
        }

        public ImageSource Icon
        {
            get
            {
                // A missing icon yields a null image source; other bytes go through the
                // ToImageSource extension.
                if (ICONO == null)
                    return null;

                return ICONO.ToImageSource();
            }
        }
    }
}
