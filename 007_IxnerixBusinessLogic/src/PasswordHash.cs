using System;
using System.Net.Mail;
using System.Web.Security;
using System.Web;
using System.Security.Cryptography;
using System.Linq;
using System.Text;
using Ixnerix.DataAccessLayer;

namespace Ixnerix.BusinessLogic
{
    /*
     * PBKDF2 salted password hashing.
     */
    public class PasswordHash
    {
        // These constants may be changed without breaking existing hashes.
        public const int SALT_BYTE_SIZE = 33;
        /// <summary>
        /// 33 bytes encode to exactly 44 Base64 characters with no '=' padding.
        /// </summary>
        public const int HASH_BYTE_SIZE = 33;
        public const int PBKDF2_ITERATIONS = 100000;

        // These constants define the encoding and may not be changed.
        public const int ITERATION_INDEX = 0;
        public const int SALT_INDEX = 1;
        public const int PBKDF2_INDEX = 2;

        /// <summary>
        /// Creates a salted PBKDF2 hash of the password.
        /// </summary>
        /// <param name="password">The password to hash.</param>
        /// <returns>The hash of the password.</returns>
        public static string CreateHash(string password)
        {
            // Generate a random salt
            RNGCryptoServiceProvider csprng = new RNGCryptoServiceProvider();
            byte[] salt = new byte[SALT_BYTE_SIZE];
            csprng.GetBytes(salt);

            // Hash the password and encode the parameters
            byte[] hash = PBKDF2(password, salt, PBKDF2_ITERATIONS, HASH_BYTE_SIZE);
            // Stored form is "iterations:salt:hash", e.g. "100000:<44 chars>:<44 chars>". The
            // INDEX constants must match this order.
            return PBKDF2_ITERATIONS + ":" +
                Convert.ToBase64String(salt) + ":" +
                Convert.ToBase64String(hash);
        }

        /// <summary>
        /// Validates a password given a hash of the correct one.
        /// </summary>
        /// <param name="password">The password to check.</param>
        /// <param name="correctHash">A hash of the correct password.</param>
        /// <returns>True if the password is correct. False otherwise.</returns>
        public static bool ValidatePassword(string password, string correctHash)
        {
			// Any malformed stored hash (missing parts, a non-number, bad Base64, or null) ends in
			// the catch and counts as a wrong password.
			try
			{
				// Extract the parameters from the hash
				char[] delimiter = { ':' };
				string[] split = correctHash.Split(delimiter);
				int iterations = Int32.Parse(split[ITERATION_INDEX]);
				byte[] salt = Convert.FromBase64String(split[SALT_INDEX]);
				byte[] hash = Convert.FromBase64String(split[PBKDF2_INDEX]);

				// Uses the iteration count and hash length stored with the hash, so changing the
				// size or iteration constants keeps older hashes verifiable.
				byte[] testHash = PBKDF2(password, salt, iterations, hash.Length);
				return SlowEquals(hash, testHash);
			}
			catch (Exception ex)
			{
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), typeof(PasswordHash).FullName, "ValidatePassword", ex, new object[] { });
				return false;
			}
        }


        /// <summary>
        /// Compares two byte arrays in length-constant time. This comparison
        /// method is used so that password hashes cannot be extracted from
        /// on-line systems using a timing attack and then attacked off-line.
        /// </summary>
        /// <param name="a">The first byte array.</param>
        /// <param name="b">The second byte array.</param>
        /// <returns>True if both byte arrays are equal. False otherwise.</returns>
        private static bool SlowEquals(byte[] a, byte[] b)
        {
            // Folding the length difference in makes arrays of different lengths unequal even
            // though the loop only covers the shorter one.
            uint diff = (uint)a.Length ^ (uint)b.Length;
            for (int i = 0; i < a.Length && i < b.Length; i++)
                diff |= (uint)(a[i] ^ b[i]);
            return diff == 0;
        }

        /// <summary>
        /// Computes the PBKDF2-SHA1 hash of a password.
        /// </summary>
        /// <param name="password">The password to hash.</param>
        /// <param name="salt">The salt.</param>
        /// <param name="iterations">The PBKDF2 iteration count.</param>
        /// <param name="outputBytes">The length of the hash to generate, in bytes.</param>
        /// <returns>A hash of the password.</returns>
        private static byte[] PBKDF2(string password, byte[] salt, int iterations, int outputBytes)
        {
            // This constructor uses HMAC-SHA1 as the PBKDF2 function.
            Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt);
            pbkdf2.IterationCount = iterations;
            return pbkdf2.GetBytes(outputBytes);
        }
    }
}
