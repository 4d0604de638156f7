/*
 * One service of a clinic with its schedule and phone text; it has no shared error fields and is
 * listed inside ClinicCard.
 */
namespace LanmeRix.Models.NetworkResponses
{
    public class ServicesXClinic
    {
        public int IdServicio { get; set; }
        public int IdUnidad { get; set; }
        public string Descripcion { get; set; }
        public string Horario { get; set; }
        public string Telefono { get; set; }
        public string Marcacion { get; set; }
        public short Estado { get; set; }
    }
}
