/*
 * Shows a message as an alert in a long or short form.
 */
namespace LanmeRix.Services.Message
{
    public interface IMessageService
    {
        void LongAlert(string message);
        void ShortAlert(string message);
    }
}
