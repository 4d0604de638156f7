/*
 * Stores a dated height and weight measurement in Realm and derives its body mass index and
 * display date on read instead of storing them.
 */
using LanmeRix.Database.Helpers;
using LanmeRix.ExtensionMethods;

using Realms;

namespace LanmeRix.Database.Tables
{
    [Preserve(AllMembers = true)]
    public class BodyMassIndex : RealmObject, IDailyRecord
    {
        #region Main Data
        /// <summary>
        /// Estatura en Metros
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Peso en Kilogramos
        /// </summary>
        public double Weight { get; set; }

        /// <summary>
        /// Día del Año en que se calculó
        /// </summary>
        public short DayOfYear { get; set; }

        /// <summary>
        /// Año en que se calculó
        /// </summary>
        public short Year { get; set; }
        #endregion

        #region Ignored Properties
        /// <summary>
        /// Ignored keeps this derived value out of the Realm schema, so it is recomputed from the
        /// stored fields on every read.
        /// </summary>
        [Ignored]
        public double Index
        {
            get
            {
                // Height is in metres and weight in kilograms: 70 kg at 1.75 m gives 70 / 3.0625 ≈
                // 22.86. A zero Height yields infinity, or NaN when Weight is also zero.
                return Weight / (Height * Height);
            }
        }
        [Ignored]
        public string DateString
        {
            get
            {
                return DateExtensions.GetDateLongString(DayOfYear, Year);
            }
        }
        #endregion

        #region Constructors
        public BodyMassIndex()
        {
        }
        #endregion
    }
}
