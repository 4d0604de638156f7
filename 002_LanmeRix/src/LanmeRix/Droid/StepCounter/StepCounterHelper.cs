/*
 * Answers step queries on Android, reading today's count from the StepEntry table through the
 * injected helper.
 */
using Android.App;
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;
using LanmeRix.Services.StepCounter;

namespace LanmeRix.Droid.StepCounter
{
    /// <summary>
    /// Today's steps, as StepCounterService keeps them in the StepEntry table.
    /// </summary>
    public class StepCounterHelper : IStepCounterHelper
    {
        private readonly ITableHelper<StepEntry> _steps;

        public StepCounterHelper(ITableHelper<StepEntry> steps)
        {
            _steps = steps;
        }

        public bool IsStepCounterAvailable()
        {
            var packageManager = Application.Context.PackageManager;
            // Returns true when either check finds a step sensor. Both checks use the current
            // application's PackageManager.
            return StepCounterUtils.IsKitKatWithStepCounter(packageManager) || StepCounterUtils.IsOtherStepCounter(packageManager);
        }

        public long GetSteps()
        {
            // With no entry for today, the result is 0 rather than an error.
            return StepCounterUtils.GetTodaysEntry(_steps)?.Steps ?? 0;
        }
    }
}
