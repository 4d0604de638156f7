/*
 * Session data for a logged-in affiliate, with a derived full name added to the shared error
 * fields.
 */
using System;


namespace LanmeRix.Models.NetworkResponses
{
    public class AffiliateSession : BaseNetworkResponse
    {
        public string Nombre { get; set; }
        public string ApellidoMaterno { get; set; }
        public string ApellidoPaterno { get; set; }
        public long Grupo { get; set; }
        public string ImagenAfiliado { get; set; }
        public string Correo { get; set; }
        public DateTime FechaNacimiento { get; set; }
        public string Genero { get; set; }

        public string UnidadMedica { get; set; }

        public string NombreUnidadMedica { get; set; }
        /// <summary>
        /// Joins Nombre, ApellidoPaterno and ApellidoMaterno with single spaces; a null part counts
        /// as empty, so a missing ApellidoMaterno leaves a trailing space.
        /// </summary>
        public string NombreCompleto { get { return this.Nombre + " " + this.ApellidoPaterno + " " + this.ApellidoMaterno; } }

    }
}
