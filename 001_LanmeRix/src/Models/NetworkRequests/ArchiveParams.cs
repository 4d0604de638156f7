/*
 * Request fields that select one archive by affiliate, publication id and file type.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class ArchiveParams : BaseParams
    {
        public string NumAfiliacion { get; set; }
        public int IdPublicacion { get; set; }
        public int TipoArchivo { get; set; }
    }
}
