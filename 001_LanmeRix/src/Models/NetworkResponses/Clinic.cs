/*
 * Clinic stored as a Realm object; the members marked Ignored are computed or set at run time and
 * are not persisted.
 */
using Realms;
using Xamarin.Forms;

namespace LanmeRix.Models.NetworkResponses
{
    public class Clinic : RealmObject
    {
        public int IdUnidad { get; set; }
        public string Nombre { get; set; }
        public string Responsable { get; set; }
        public string Domicilio { get; set; }
        public double Latitud { get; set; }
        public double Longitud { get;set; }
        public byte[] Foto { get; set; }  
        public string Horario_Visitas { get; set; }
        public int Estado { get; set; }
        public bool Unidad_De_Usuario { get; set; }
        [Ignored] public string Title { get { return Nombre; } }
        /// <summary>
        /// The file name string converts implicitly to a file-based ImageSource, so every clinic
        /// shows the same icon.
        /// </summary>
        [Ignored] public ImageSource Icon { get { return "ic_hospital_location.png"; } }
        [Ignored] public double DistanceInMeters { get; set; }
    }
}
