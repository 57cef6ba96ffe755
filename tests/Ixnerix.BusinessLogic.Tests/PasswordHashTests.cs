using Xunit;

namespace Ixnerix.BusinessLogic.Tests
{
    public class PasswordHashTests
    {
        public PasswordHashTests()
        {
            TestConfig.Load();
        }

        [Fact]
        public void HashValidatesOnlyItsOwnPassword()
        {
            string hash = PasswordHash.CreateHash("Sommar2024!");

            Assert.StartsWith(PasswordHash.PBKDF2_ITERATIONS + ":", hash);
            Assert.True(PasswordHash.ValidatePassword("Sommar2024!", hash));
            Assert.False(PasswordHash.ValidatePassword("sommar2024!", hash));
            // A new salt each time: the same password never gives the same stored hash.
            Assert.NotEqual(hash, PasswordHash.CreateHash("Sommar2024!"));
        }

        [Fact]
        public void StoredIterationCountIsUsed()
        {
            // The iteration count stored with the hash is the one used: the same salt and hash
            // under another count no longer match.
            string hash = PasswordHash.CreateHash("abc");
            string[] parts = hash.Split(':');
            Assert.False(PasswordHash.ValidatePassword("abc", "1000:" + parts[1] + ":" + parts[2]));
        }
    }
}
