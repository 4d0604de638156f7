/*
 * Shows a loading indicator with a message, defaulting to "Loading", then hides it.
 */
namespace LanmeRix.Services.Loading
{
    public interface ILoadingService
    {
        void Show(string message = "Loading");
        void Hide();
    }
}
