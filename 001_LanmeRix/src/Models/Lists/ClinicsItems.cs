/*
 * Supplies a fixed catalogue of hospitals and clinics, each with an id from the ClinicItem enum, a
 * display name and a map position. The instance method satisfies IListItems by forwarding to the
 * static builder.
 */
using LanmeRix.Enums;
using LanmeRix.Models.NetworkResponses;

using System.Collections.Generic;

namespace LanmeRix.Models.Lists
{
    /// <summary>
    /// Sealed and stateless; its only instance member is the interface forwarder.
    /// </summary>
    public sealed class ClinicsItems : IListItems<Clinic>
    {
        /// <summary>
        /// The version argument is ignored, so every call yields the same eleven entries.
        /// </summary>
        public IList<Clinic> GetItems(string version) => GetItems();

        /// <summary>
        /// Builds a new List on each call, so callers may sort or remove entries without affecting
        /// later calls.
        /// </summary>
        public static IList<Clinic> GetItems()
        {
            var items = new List<Clinic>
            {
                new Clinic()
                {
                    // Each id is an enum member cast to int, so renumbering ClinicItem members
                    // changes these ids. Latitudes and longitudes are decimal degrees, with
                    // negative longitudes lying west of Greenwich, and their precision varies from
                    // entry to entry.
                    IdUnidad = (int)ClinicItem.HospitalMexicali,
                    Nombre = "Hospital Mexicali",
                    Latitud = 32.633113800000000,
                    Longitud = -115.471542000000000,
                },
                new Clinic()
                {
                    IdUnidad = (int)ClinicItem.HospitalTijuana,
                    Nombre = "Hospital Tijuana",
                    Latitud = 32.530553600000000,
                    Longitud = -117.092246200000000,
                },
                new Clinic()
                {
                    IdUnidad = (int)ClinicItem.HospitalEnsenada,
                    Nombre = "Hospital Ensenada",
                    Latitud = 31.855705900000000,
                    Longitud = -116.616875700000000,
                },
                new Clinic()
                {
                    IdUnidad = (int)ClinicItem.ClinicaPeriferica,
                    Nombre = "Clínica Periférica",
                    Latitud = 32.637383,
                    Longitud = -115.436392
                },
                new Clinic()
                {
                    IdUnidad = (int)ClinicItem.ClinicaServiciosAmpliados,
                    Nombre = "Clínica Servicios Ampliados",
                    Latitud = 32.590408,
                    Longitud = -115.480695
                },
                new Clinic()
                {
                    IdUnidad = (int)ClinicItem.ClinicaPalmas,
                    Nombre = "Clínica Palmas",
                    Latitud = 32.507006,
                    Longitud = -116.985225
                },
                new Clinic()
                {
                    IdUnidad = (int)ClinicItem.ClinicaMarianoMatamoros,
                    Nombre = "Clínica Mariano Matamoros",
                    Latitud = 32.503636,
                    Longitud = -116.865660
                },
                new Clinic()
                {
                    IdUnidad = (int)ClinicItem.ClinicaSanFelipe,
                    Nombre = "Clínica San Felipe",
                    Latitud = 31.031729300000000,
                    Longitud = -114.833611200000000,
                },
                new Clinic()
                {
                    IdUnidad = (int)ClinicItem.ClinicaSanQuintin,
                    Nombre = "Clínica San Quintín",
                    Latitud = 30.525625400000000,
                    Longitud = -115.928653600000000,
                },
                new Clinic()
                {
                    IdUnidad = (int)ClinicItem.ClinicaTecate,
                    Nombre = "Clínica Tecate",
                    Latitud = 32.555779300000000,
                    Longitud = -116.659112400000000,
                },
                new Clinic()
                {
                    IdUnidad = (int)ClinicItem.ClinicaRosarito,
                    Nombre = "Clínica Rosarito",
                    Latitud = 32.359251000000000,
                    Longitud = -117.063604000000000,
                },
            };

            // Entries keep the order in which they are written here.
            return items;
        }
    }
}
