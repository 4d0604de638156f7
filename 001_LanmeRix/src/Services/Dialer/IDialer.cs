/*
 * Opens a phone dialer with the given number string.
 */
namespace LanmeRix.Services.Dialer
{
    public interface IDialer
    {
        void Open(string number);
    }
}
