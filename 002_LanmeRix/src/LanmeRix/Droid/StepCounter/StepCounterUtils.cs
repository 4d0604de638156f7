using System;
using System.Linq;
using Android.Content.PM;
using Android.OS;
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;

namespace LanmeRix.Droid.StepCounter
{
    /// <summary>
    /// Whether the phone counts steps in hardware, and today's row of the step history.
    /// </summary>
    public static class StepCounterUtils
    {
        /// <summary>
        /// KitKat (API 19) or later with both step sensors, the counter and the detector.
        /// </summary>
        public static bool IsKitKatWithStepCounter(PackageManager packageManager)
        {
            return (int)Build.VERSION.SdkInt >= 19
                && packageManager.HasSystemFeature(PackageManager.FeatureSensorStepCounter)
                && packageManager.HasSystemFeature(PackageManager.FeatureSensorStepDetector);
        }

        /// <summary>
        /// A step counter without the detector.
        /// </summary>
        public static bool IsOtherStepCounter(PackageManager packageManager)
        {
            return packageManager.HasSystemFeature(PackageManager.FeatureSensorStepCounter);
        }

        /// <summary>
        /// Today's row of the step history, or null before the first step of the day.
        /// </summary>
        public static StepEntry GetTodaysEntry(ITableHelper<StepEntry> steps)
        {
            var today = DateTime.Today;
            return steps.GetItems().FirstOrDefault(entry => entry.DayOfYear == today.DayOfYear && entry.Year == today.Year);
        }
    }
}
