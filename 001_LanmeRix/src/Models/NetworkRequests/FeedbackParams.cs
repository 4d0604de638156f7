/*
 * Request fields for sending a feedback message with the sender's details; TipoMensaje is a
 * string, and Telefono is text, unlike the numeric phone in ContactParams.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class FeedbackParams : BaseParams
    {
        public string NumAfiliacion { get; set; }
        public string Nombre { get; set; }
        public string Apellidos { get; set; }
        public string Correo { get; set; }
        public string TipoMensaje { get; set; }
        public string Mensaje { get; set; }
        public string Telefono { get; set; }
        public int Sistema { get; set; }
    }
}
