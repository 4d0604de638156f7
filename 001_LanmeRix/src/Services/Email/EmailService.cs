/*
 * Opens the device's mail composer with one recipient, a subject and no body, and ignores
 * exceptions, including the one raised when the device has no email support.
 */
using System;
using Xamarin.Essentials;

namespace LanmeRix.Services.Email
{
    public class EmailService : IEmailService
    {
        public void SendEmail(string email, string subject)
        {
            try
            {
                // The To collection initializer adds exactly this one address.
                var message = new EmailMessage
                {
                    Subject = subject,
                    To = { email }
                };
                Xamarin.Essentials.Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException)
            {
                // Email is not supported on this device
            }
            catch (Exception)
            {
                // Some other exception occurred
            }
        }
    }
}
