/*
 * Request body for password recovery; NumSerie is a long here but a string in RegisterUserParams.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class RecoverPasswordParams : BaseParams
    {
        public string NumAfiliacion { get; set; }
        public long NumSerie { get; set; }
        public string Correo { get; set; }
    }
}
