/*
 * Checks that SimpleAes round-trips values, including non-ASCII text and the empty string, and
 * that TryToDecryptString returns input it cannot decrypt, null included, unchanged.
 * TestConfig.Load supplies the configuration first.
 */
using Ixnerix.Common;
using Xunit;

namespace Ixnerix.DataAccessLayer.Tests
{
    public class SimpleAesTests
    {
        [Fact]
        public void EncryptedValuesDecryptBackAndPlainValuesPassThrough()
        {
            TestConfig.Load();
            var aes = new SimpleAes();
            foreach (var value in new[] { "anna.åberg@exempel.se", "1234567890", "8327-9", "" })
            {
                string cipher = aes.EncryptToString(value);
                // Only non-empty values are required to change when encrypted.
                if (value != "") Assert.NotEqual(value, cipher);
                Assert.Equal(value, aes.TryToDecryptString(cipher));
            }
            // Rows saved before encryption, and callers that pass plain addresses, get their input back.
            foreach (var plain in new[] { "anna@exempel.se", "12345678", "1234567890123456789012==", null })
                Assert.Equal(plain, aes.TryToDecryptString(plain));
        }
    }
}
