/*
 * Explicit values keep each catalog kind's number fixed if members move.
 */
namespace LanmeRix.Enums
{
    public enum CatalogType
    {
        All = 0,
        Notices = 1,
        HealthyHabits = 2
    }
}
