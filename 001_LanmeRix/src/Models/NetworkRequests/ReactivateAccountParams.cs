/*
 * Request fields for reactivating an account: the affiliate number, NumSerie and an email.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class ReactivateAccountParams : BaseParams
    {
        public string NumAfiliacion { get; set; }
        public string NumSerie { get; set; }
        public string Correo { get; set; }
    }
}
