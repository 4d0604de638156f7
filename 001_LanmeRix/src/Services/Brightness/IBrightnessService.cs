/*
 * Screen brightness control: apply a factor, go to maximum, save a level or return to default.
 */
namespace LanmeRix.Services.Brightness
{
    public interface IBrightnessService
    {
        void SetBrightness(float factor);
        void SetMaxBrightness();
        void SetDefaultBrightness();
        void SaveCurrentBrightness();
    }
}
