/*
 * Carries one affiliate's record as the server sends it and adds two display properties: the title
 * is the patient name, and the icon is built from the photo bytes or, when no photo came back,
 * from a bundled default image.
 */
using LanmeRix.ExtensionMethods;
using Xamarin.Forms;

namespace LanmeRix.Models.NetworkResponses
{
    public class Affiliate : BaseNetworkResponse
    {
        public string NombrePaciente { get; set; }
        public long NumAfiliacion { get; set; }
        public string Sexo { get; set; }
        public int Edad { get; set; }
        public byte[] ImagenAfiliado { get; set; }
        public bool NecesitaConfirmarContacto { get; set; }
        public long Grupo { get; set; }
        public int IdUnidadMedica { get; set; }
        public string UnidadMedica { get; set; }

        public string Title => NombrePaciente;
        public ImageSource Icon
        {
            get
            {
                if (ImagenAfiliado != null)
                {
                    return ImagenAfiliado.ToImageSource();
                }

                // The file name converts implicitly to a file ImageSource.
                return "ic_default_user.png";
            }
        }
    }
}
