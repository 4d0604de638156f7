/*
 * Request fields that pair an affiliate number and name with a Firebase token string.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class FirebaseTokenParams : BaseParams
    {
        public string NumAfiliacion { get; set; }

        public string Token { get; set; }

        public string Nombre { get; set; }
    }
}
