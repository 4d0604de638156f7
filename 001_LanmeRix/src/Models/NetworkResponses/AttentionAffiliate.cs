/*
 * Plain record of an affiliate's attention details, such as bed, location, responsible doctor and
 * status; it has no shared error fields, and its timestamp arrives as text.
 */
namespace LanmeRix.Models.NetworkResponses
{
    public class AttentionAffiliate
    {
        public int NumAfiliacion { get; set; }
        public string UnidadMedica { get; set; }
        public string Paciente { get; set; }
        public string NumCama { get; set; }
        public string Ubicacion { get; set; }
        public string MedicoResponsable { get; set; }
        public string Estado { get; set; }
        public string Observaciones { get; set; }
        public string FechaHoraModif { get; set; }
    }
}
