/*
 * Response that adds one Correo text field to the shared error fields.
 */
namespace LanmeRix.Models.NetworkResponses
{
    public class RecoverMail : BaseNetworkResponse
    {
        public string Correo { get; set; }
    }
}
