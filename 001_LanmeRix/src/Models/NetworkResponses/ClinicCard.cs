/*
 * Response that bundles one clinic with the list of its services.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace LanmeRix.Models.NetworkResponses
{
    public class ClinicCard : BaseNetworkResponse
    {
        public Clinic Unidad { get; set; }
        public List<ServicesXClinic> Servicios { get; set; }
    }
}
