/*
 * Reports whether step counting is available and reads the current step count.
 */
namespace LanmeRix.Services.StepCounter
{
    public interface IStepCounterHelper
    {
        bool IsStepCounterAvailable();
        long GetSteps();
    }
}
