/*
 * Request fields that filter publications by type and category along with profile data; the
 * hypertension and diabetes flags and Genero are ints, and FechaNac is sent as a string.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class PublicationParams : BaseParams
    {
        public string NumAfiliacion { get; set; }
        public int IdTipo { get; set; }
        public int IdCategoria { get; set; }
        public string FechaNac { get; set; }
        public double Peso { get; set; }
        public double Altura { get; set; }
        public int EsHipertenso { get; set; }
        public int EsDiabetico { get; set; }
        public int Genero { get; set; }
    }
}
