/*
 * Checks ValidatePassword: eight lowercase letters or a short mixed password pass, while seven
 * letters, four digits or a listed word fail.
 */
using Ixnerix.Common;
using Xunit;

public class UtilTests
{
    [Fact]
    public void Password_check_wants_eight_letters_or_a_mix_and_refuses_listed_words()
    {
        Assert.True(Util.ValidatePassword("abcdefgh"));
        Assert.True(Util.ValidatePassword("Ab3$x9"));
        Assert.False(Util.ValidatePassword("abcdefg"));
        Assert.False(Util.ValidatePassword("1234"));
        Assert.False(Util.ValidatePassword("password"));
    }
}
