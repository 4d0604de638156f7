/*
 * Publication record with members for list display: Title shows the creation timestamp through
 * GetDateAsShortString, Subtitle shows TITULO and Icon shows the thumbnail image. The approval and
 * removal user and time fields are nullable, and CatalogName is an extra text field.
 */
using System;
using Realms;
using LanmeRix.ExtensionMethods;
using Xamarin.Forms;

namespace LanmeRix.Models.NetworkResponses
{
    public class PublicationNR : BaseNetworkResponse
    {


        public int IDPUBLICACION { get; set; }

        public int IDCAT_TIPO { get; set; }

        public int IDCAT_CATEGORIA { get; set; }

        public string TITULO { get; set; }

        public string CONTENIDO { get; set; }

        public byte[] THUMBNAIL { get; set; }

        public Int16 ESTADO { get; set; }

        public int USR_ID { get; set; }

        public DateTime FECHAHORA { get; set; }

        public int? USR_APROB { get; set; }

        public DateTime? FECHAHORAAPROB { get; set; }

        public int? USR_BAJA { get; set; }

        public DateTime? FECHAHORABAJA { get; set; }
        public string CatalogName { get; set; }

        public string Title
        {
            get
            {
                return FECHAHORA.GetDateAsShortString();
            }
        }

        public string Subtitle
        {
            get
            {
                return TITULO;
            }
        }

        public ImageSource Icon
        {
            get
            {
                // Without a thumbnail the icon is null; otherwise the bytes go through the
                // ToImageSource extension.
                if (THUMBNAIL == null)
                    return null;

                return THUMBNAIL.ToImageSource();
            }
        }
    }
}
