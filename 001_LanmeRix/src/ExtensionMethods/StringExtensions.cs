/*
 * Checks email syntax, decodes Base64 text into an image source, and turns an affiliate number
 * into a PNG QR code that holds its encrypted form, keyed on the current date and hour.
 */
using LanmeRix.Services.Encrypter;

using QRCoder;

using System;
using System.Net.Mail;

using Xamarin.Forms;

namespace LanmeRix.ExtensionMethods
{
    public static class StringExtensions
    {
        public static bool IsEmail(this string email)
        {
            try
            {
                // Parsing by the constructor is the only check made. Null and empty input raise
                // ArgumentException subtypes, which map to false.
                var m = new MailAddress(email);
                return true;
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException)
            {
                return false;
            }
        }

        public static ImageSource FromCodedStringToImageSource(this string imageCodedString)
        {
            // Text that is not valid Base64 throws FormatException to the caller.
            var bytes = Convert.FromBase64String(imageCodedString);
            var imageSource = bytes.ToImageSource();

            return imageSource;
        }

        public static byte[] GetQrCodeAsByteArray(this string affiliateNumber)
        {
            var password = GetPassword();
            var encryptedNumber = Sha256CryptoServiceProvider.AES128_Encrypt(affiliateNumber, password);
            var qrGenerator = new QRCodeGenerator();
            // Error-correction level Q lets a scanner recover about a quarter of the damaged
            // modules.
            var qrCodeData = qrGenerator.CreateQrCode(encryptedNumber, QRCodeGenerator.ECCLevel.Q);
            var qrCode = new PngByteQRCode(qrCodeData);
            var qrCodeImage = qrCode.GetGraphic(25);
            return qrCodeImage;
        }

        #region Private Methods
        private static string GetPassword()
        {
            var dateTime = DateTime.Now;
            var year = dateTime.Year.ToString();
            // The key joins the century digits, the unpadded month, the two-digit year, the
            // unpadded day and the hour: 5 March 2024 at 14:00 gives "20324514".
            var password = $"{year.Substring(0, 2)}{dateTime.Month}{year.Substring(2, 2)}{dateTime.Day}{dateTime.Hour}";
            return password;
        }
        #endregion
    }
}
