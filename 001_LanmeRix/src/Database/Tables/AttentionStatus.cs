/*
 * Stores in Realm where, in which bed and under which physician a patient is being attended. The
 * registration date is kept as a year plus a day-of-year pair and turned into display text through
 * the date extensions.
 */
using LanmeRix.ExtensionMethods;

using Realms;

using System;

namespace LanmeRix.Database.Tables
{
    /// <summary>
    /// Preserve keeps every member from being removed by the platform linker, even when no code
    /// references it directly.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class AttentionStatus : RealmObject
    {
        #region Main Data

        /// <summary>
        /// Número de Afiliación
        /// </summary>
        public int NumAfiliacion { get; set; }

        /// <summary>
        /// Nombre de la Unidad Médica en que está siendo atendido
        /// </summary>
        public string UnidadMedica { get; set; }

        /// <summary>
        /// Paciente que está siendo atendido
        /// </summary>
        public string Paciente { get; set; }

        /// <summary>
        /// Número de Cama en que está siendo atendido
        /// </summary>
        public int NumCama { get; set; }

        /// <summary>
        /// Unidad del Hospital en que está siendo atendido
        /// </summary>
        public string Ubicacion { get; set; }

        /// <summary>
        /// Médico Responsable
        /// </summary>
        public string MedicoResponsable { get; set; }

        /// <summary>
        /// Estado de Atención
        /// </summary>
        public string Estado { get; set; }

        /// <summary>
        /// Observaciones
        /// </summary>
        public string Observaciones { get; set; }

        /// <summary>
        /// Día del Año en que se registró
        /// </summary>
        public short DayOfYear { get; set; }

        /// <summary>
        /// Año en que se registró
        /// </summary>
        public short Year { get; set; }
        #endregion

        #region Ignored Properties
        public string DateString
        {
            get
            {
                // DayOfYear is 1-based: Year 2024 with DayOfYear 32 is 1 January plus 31 days,
                // which is 1 February, shown as 01/02/2024. A DayOfYear of 0 lands on 31 December
                // of the previous year.
                return new DateTime(Year, 1, 1).AddDays(DayOfYear - 1).GetDateAsShortString();
            }
        }

        public string TimeString
        {
            get
            {
                // Built from the device clock at the moment of reading, so the text changes
                // between reads and does not come from any stored field.
                return DateTime.Now.GetDateTimeLongString();
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Realm needs a public parameterless constructor to materialize stored objects.
        /// </summary>
        public AttentionStatus()
        {
        }
        #endregion
    }
}
