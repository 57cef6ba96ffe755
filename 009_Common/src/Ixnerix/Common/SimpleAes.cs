using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace Ixnerix.Common
{
    /// <summary>
    /// Two-way AES encryption of stored personal data (e-mail addresses, bank account and clearing
    /// numbers). Key and IV are base64 values in appSettings "SimpleAesKey" (32 bytes) and
    /// "SimpleAesVector" (16 bytes); cipher text is hex, at least 32 characters, as UserManger
    /// decrypts only bank numbers longer than 30 and clearing numbers longer than 10.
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

        /// <summary>A missing value (a user without bank number) stays missing.</summary>
        public string EncryptToString(string text)
        {
            if (text == null)
                return null;
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(key, vector))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                return BitConverter.ToString(encryptor.TransformFinalBlock(bytes, 0, bytes.Length)).Replace("-", "");
            }
        }

        /// <summary>
        /// Gives back the input when it is not cipher text of this key, so values stored in plain
        /// text (e.g. e-mail addresses) pass through.
        /// </summary>
        public string TryToDecryptString(string encrypted)
        {
            if (encrypted == null)
                return null;
            try
            {
                byte[] bytes = new byte[encrypted.Length / 2];
                for (int i = 0; i < bytes.Length; i++)
                    bytes[i] = byte.Parse(encrypted.Substring(i * 2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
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
