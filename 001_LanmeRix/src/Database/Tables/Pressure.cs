using LanmeRix.Database.Helpers;
using LanmeRix.ExtensionMethods;
using Realms;

namespace LanmeRix.Database.Tables
{
    /// <summary>
    /// Clase que representa presión arterial.
    /// </summary>
    public class Pressure:RealmObject, IDailyRecord
    {
        #region Propiedades

        /// <summary>
        /// Presión Arterial Sistólica
        /// </summary>
        public double Systolic { get; set; }

        /// <summary>
        /// Presión Arterial Diastólica
        /// </summary>
        public double Diastolic { get; set; }

        /// <summary>
        /// Diagnostico
        /// </summary>
        public string Diagnostic { get; set; }

        /// <summary>
        /// The date is kept in two parts, this day number and Year. Both must be set together,
        /// because DateString is rebuilt from the pair.
        /// </summary>
        public short DayOfYear { get; set; }

        public short Year { get; set; }

        [Ignored]
        public string DateString
        {
            get
            {
                // This string is worked out on every read, so it changes as soon as DayOfYear or
                // Year changes.
                return DateExtensions.GetDateLongString(DayOfYear, Year);
            }
        }

        /// <summary>
        /// Realm needs this parameterless constructor to create objects when reading them back.
        /// </summary>
        public Pressure() { }
        #endregion Propiedades
    }
}
