/*
 * Request body that carries NumAfiliacion with the PasswordAnterior and PasswordActual strings for
 * a password change.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class ChangePasswordParams : BaseParams
    {
        public string NumAfiliacion { get; set; }

        public string PasswordAnterior { get; set; }

        public string PasswordActual { get; set; }
    }
}
