using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace Ixnerix.Common
{
    /// <summary>
    /// Two-way AES encryption of stored personal data (e-mail addresses, bank account and clearing
    /// numbers). Key and IV are base64 values in appSettings "SimpleAesKey" (32 bytes) and
    /// "SimpleAesVector" (16 bytes); cipher text is base64.
    /// </summary>
    public class SimpleAes
    {
        private readonly byte[] key;
        private readonly byte[] vector;

        public SimpleAes()
        {
            key = Convert.FromBase64String(ConfigurationManager.AppSettings["SimpleAesKey"]);
            vector = Convert.FromBase64String(ConfigurationManager.AppSettings["SimpleAesVector"]);
        }

        public string EncryptToString(string text)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(key, vector))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        /// <summary>
        /// Gives back the input when it is not cipher text of this key, so values stored in plain
        /// text (e.g. e-mail addresses) pass through.
        /// </summary>
        public string TryToDecryptString(string encrypted)
        {
            try
            {
                byte[] bytes = Convert.FromBase64String(encrypted);
                using (Aes aes = Aes.Create())
                using (ICryptoTransform decryptor = aes.CreateDecryptor(key, vector))
                {
                    return new UTF8Encoding(false, true).GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
                }
            }
            catch (FormatException)
            {
                return encrypted;
            }
            catch (ArgumentException)
            {
                return encrypted;
            }
            catch (CryptographicException)
            {
                return encrypted;
            }
        }
    }
}
