/*
 * Lighter clinic form with coordinates, a title, a fixed icon and a distance set at run time;
 * unlike Clinic, it carries the shared error fields.
 */
using Realms;
using Xamarin.Forms;

namespace LanmeRix.Models.NetworkResponses
{
    public class LClinic : BaseNetworkResponse
    {
        public int IdUnidad { get; set; }
        public string Nombre { get; set; }
        public bool Unidad_De_Usuario { get; set; }
        public double Latitud { get; set; }
        public double Longitud { get; set; }
        [Ignored] public double DistanceInMeters { get; set; }
        [Ignored] public string Title { get { return Nombre; } }
        [Ignored] public ImageSource Icon { get { return "ic_hospital_location.png"; } }
    }
}
