/*
 * Starts an email to one address with the given subject line.
 */
namespace LanmeRix.Services.Email
{
    public interface IEmailService
    {
        void SendEmail(string email, string subject);
    }
}
