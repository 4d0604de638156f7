/*
 * Request fields for user registration, all held as strings, including the serial number and the
 * client IP text.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class RegisterUserParams : BaseParams
    {
        public string NumAfiliacion { get; set; }
        public string NumSerie { get; set; }
        public string Telefono { get; set; }
        public string Email { get; set; }
        public string Ip { get; set; }
    }
}
