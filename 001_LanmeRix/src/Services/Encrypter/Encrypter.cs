/*
 * Provides two independent text ciphers whose outputs are Base64 strings. Encrypter uses AES-128
 * in CBC mode with PKCS7 padding, a 16-byte key made by repeating the passphrase bytes, and a
 * zero-filled IV; Encrypt and Decrypt each build an identical provider through GetProvider so that
 * they agree. Sha256CryptoServiceProvider wraps a managed SHA-256 and also offers AES128_Encrypt
 * and AES128_Decrypt, which hash the UTF-16 password, keep 16 bytes as the key and also use a zero
 * IV. Keys and text encodings differ between the two, so a string must be decrypted by the partner
 * of the method that encrypted it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace LanmeRix.Services.Encrypter
{
    public class Encrypter
    {
        public static string Encrypt(string plainSourceStringToEncrypt, string passPhrase)
        {
            // The passphrase bytes come from Encoding.Default while the text is read as UTF-8, and
            // Decrypt uses the same encodings, so both sides derive the same key.
            using var provider = GetProvider(Encoding.Default.GetBytes(passPhrase));
            var sourceBytes = Encoding.UTF8.GetBytes(plainSourceStringToEncrypt);
            var ict = provider.CreateEncryptor();
            var resultStream = new MemoryStream();
            var cs = new CryptoStream(resultStream, ict, CryptoStreamMode.Write);
            cs.Write(sourceBytes, 0, sourceBytes.Length);
            // This writes the PKCS7 padding and the last block, so the output is always whole
            // 16-byte blocks: 5 input bytes give 16, and 16 input bytes give 32 because a full
            // padding block is added.
            cs.FlushFinalBlock();
            var resultBytes = resultStream.ToArray();
            return Convert.ToBase64String(resultBytes);
        }

        public static string Decrypt(string base64StringToDecrypt, string passphrase)
        {
            using var provider = GetProvider(Encoding.Default.GetBytes(passphrase));
            var input = Convert.FromBase64String(base64StringToDecrypt);
            var ict = provider.CreateDecryptor();
            var msDecrypt = new MemoryStream(input, 0, input.Length);
            var csDecrypt = new CryptoStream(msDecrypt, ict, CryptoStreamMode.Read);
            return new StreamReader(csDecrypt).ReadToEnd();
        }

        private static AesCryptoServiceProvider GetProvider(byte[] key)
        {
            var result = new AesCryptoServiceProvider
            {
                BlockSize = 128,
                KeySize = 128,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7
            };

            // The IV is not stored with the ciphertext, so both directions must use the same one;
            // the generated IV is replaced by 16 zero bytes, which also makes equal inputs give
            // equal outputs.
            result.GenerateIV();
            result.IV = new byte[16];
            var realKey = GetKey(key, result);
            result.Key = realKey;
            return result;
        }

        private static byte[] GetKey(byte[] suggestedKey, SymmetricAlgorithm p)
        {
            var kg = suggestedKey;
            var list = new List<byte>();
            // The smallest legal AES key size is 128 bits, so the loop runs 16 times and key byte
            // n is passphrase byte n mod its length: a 5-byte passphrase ABCDE gives
            // ABCDEABCDEABCDEA, bytes past the 16th are ignored, and an empty passphrase makes the
            // modulo divide by zero.
            for (var i = 0; i < p.LegalKeySizes[0].MinSize; i += 8)
            {
                list.Add(kg[i / 8 % kg.Length]);
            }

            var result = list.ToArray();
            return result;
        }
    }

    /// <summary>
    /// SHA-256 that forwards every block to a SHA256Managed instance and copies its final hash into
    /// HashValue.
    /// </summary>
    public sealed class Sha256CryptoServiceProvider : SHA256
    {
        private const int KeySize = 16;
        private static readonly byte[] Empty = new byte[0];
        private readonly SHA256 _hash;

        [System.Security.SecurityCritical]
        public Sha256CryptoServiceProvider()
        {
            _hash = new SHA256Managed();
        }

        [System.Security.SecurityCritical]
        public override void Initialize()
        {
            _hash.Initialize();
        }

        [System.Security.SecurityCritical]
        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            _hash.TransformBlock(array, ibStart, cbSize, null, 0);
        }

        [System.Security.SecurityCritical]
        protected override byte[] HashFinal()
        {
            _hash.TransformFinalBlock(Empty, 0, 0);
            HashValue = _hash.Hash;
            return HashValue;
        }

        [System.Security.SecurityCritical]
        protected override void Dispose(bool disposing)
        {
            ((IDisposable)_hash).Dispose();
            base.Dispose(disposing);
        }

        private static ICryptoTransform __Get_AES128_Transform(string password, bool asDecryptor)
        {
            using var sha256 = new Sha256CryptoServiceProvider();

            var passwordBytes = Encoding.Unicode.GetBytes(password);
            Console.WriteLine("Encoding:" + passwordBytes?.ToString());

            var hash = sha256.ComputeHash(passwordBytes);
            var key = new byte[KeySize];

            // Only the first 16 of the 32 hash bytes are kept, giving a 128-bit key.
            Buffer.BlockCopy(hash, 0, key, 0, KeySize);

            var iv = new byte[KeySize];

            Console.WriteLine("iv: " + Convert.ToBase64String(iv));

            using var aes = new AesCryptoServiceProvider();
            if (asDecryptor)
                return aes.CreateDecryptor(key, iv);

            return aes.CreateEncryptor(key, iv);
        }

        public static string AES128_Encrypt(string value, string password)
        {
            var valueBytes = Encoding.Unicode.GetBytes(value);

            using var transform = __Get_AES128_Transform(password, false);
            // One call encrypts and pads the whole input: "abc" is 6 UTF-16 bytes, which pad to
            // one 16-byte block and print as 24 Base64 characters.
            var encrypted = transform.TransformFinalBlock(valueBytes, 0, valueBytes.Length);

            Console.WriteLine("Cadena de base 64: " + Convert.ToBase64String(encrypted));

            return Convert.ToBase64String(encrypted);
        }

        public static string AES128_Decrypt(string value, string password)
        {
            var valueBytes = Convert.FromBase64String(value);

            using var transform = __Get_AES128_Transform(password, true);
            var unencryptedValue = transform.TransformFinalBlock(valueBytes, 0, valueBytes.Length);

            return Encoding.Unicode.GetString(unencryptedValue);
        }
    }
}
