/*
 * Opens the given URI string in a browser.
 */
namespace LanmeRix.Services.Browser
{
    public interface IBrowserService
    {
        void Open(string uri);
    }
}
