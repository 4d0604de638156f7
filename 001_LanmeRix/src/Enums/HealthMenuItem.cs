/*
 * Health menu entries, numbered implicitly from 0 in declared order.
 */
namespace LanmeRix.Enums
{
    public enum HealthMenuItem
    {
        BodyMass,
        Pressure,
        MedicalConditions,
        StepCounter,
        Notifications
    }
}
