/*
 * Shared response fields start as failed, with a generic error message, until Error is set to
 * false.
 */
namespace LanmeRix.Models.NetworkResponses
{
    public class BaseNetworkResponse
    {
        public bool Error { get; set; } = true;
        public string Mensaje { get; set; } = "Se produjo un error, por favor intente más tarde";
    }
}
