/*
 * Forces the screen into landscape or portrait orientation on demand.
 */
namespace LanmeRix.Services.Orientation
{
    public interface IOrientationService
    {
        void ForceLandscape();
        void ForcePortrait();
    }
}
