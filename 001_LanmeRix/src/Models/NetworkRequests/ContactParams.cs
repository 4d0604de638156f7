/*
 * Request fields for a contact entry; Telefono is a 64-bit number, so leading zeros and formatting
 * characters cannot be carried.
 */
using System;

namespace LanmeRix.Models.NetworkRequests
{
    public class ContactParams : BaseParams
    {
        public string NumAfiliacion { get; set; }
        public string Nombre { get; set; }
        public Int64 Telefono { get; set; }
        public string Correo { get; set; }
    }
}
