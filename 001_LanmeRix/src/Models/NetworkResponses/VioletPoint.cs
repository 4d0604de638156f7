/*
 * Service point entry with contact text and a fixed icon; Title shows Institucion.
 */
using Xamarin.Forms;

namespace LanmeRix.Models.NetworkResponses
{
    public class VioletPoint : BaseNetworkResponse
    {
        public int Iddv { get; set; }
        public string Institucion { get; set; }
        public string Direccion { get; set; }
        public string Servicios { get; set; }
        public string Telefonos { get; set; }
        public string Marcaciones { get; set; }
        public short Estado { get; set; }
        public short Municipio { get; set; }
        public string Title { get { return Institucion; } }
        /// <summary>
        /// The file name converts implicitly to a file-based ImageSource, so all entries share one
        /// icon.
        /// </summary>
        public ImageSource Icon { get { return "ic_violetpoint.png"; } }
    }
}
