/*
 * A stored daily step count per day of year and year, with date text, calories and kilometres
 * derived on read and excluded from storage.
 */
using LanmeRix.Database.Helpers;
using LanmeRix.ExtensionMethods;

namespace LanmeRix.Database.Tables
{
    public class StepEntry : Realms.RealmObject, IDailyRecord
    {
        public const float AvgStepsPerMile = 2000f;
        public const int AvgCaloriesBurntPerMile = 100;
        public const float MilesToKm = 1.609344f;

        public long Steps { get; set; }
        public short DayOfYear { get; set; }
        public short Year { get; set; }

        [Realms.Ignored] public string DateString => DateExtensions.GetDateLongString(DayOfYear, Year);

        [Realms.Ignored] public double Calories => GetCalories(Steps);

        [Realms.Ignored] public double Distance => StepsToMiles(Steps) * MilesToKm;

        private static float StepsToMiles(long steps)
        {
            // Negative counts become zero distance and zero calories.
            if (steps < 0L)
            {
                return 0f;
            }

            // 5000 steps give 2.5 miles, so Calories is 250 and Distance 2.5 × 1.609344 ≈ 4.02 km.
            return steps / AvgStepsPerMile;
        }

        private static double GetCalories(long steps)
        {
            float miles = StepsToMiles(steps);

            if (miles < 0)
            {
                return 0;
            }

            return miles * AvgCaloriesBurntPerMile;
        }
    }
}
