/*
 * Doctor option with a derived full name and a display line.
 */
namespace LanmeRix.Models.NetworkResponses
{
    public class Doctor : BaseNetworkResponse
    {
        public long NOEMP { get; set; }
        public long CVESERVXMED { get; set; }
        public string turno { get; set; }
        public string SERVICIO { get; set; }
        public string NOMBRE { get; set; }
        public string PATERNO { get; set; }
        public string MATERNO { get; set; }
        public string NOMBRE_COMPLETO { get { return this.NOMBRE + " " + this.PATERNO + " " + this.MATERNO; } }
        public string DATOS
        {
            get
            {
                // A CVESERVXMED of -1 marks the no-doctor case; otherwise the line reads the full
                // name, a dash and the shift.
                if (CVESERVXMED == -1)
                    return "No se encontraron médicos disponibles.";

                return NOMBRE_COMPLETO + " - " + turno; 
            }
        }
    }
}
