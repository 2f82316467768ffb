using System.Collections;
using Xunit;

public class CAORuleTests
{
    // Ids as the deal sends them: 0..47 = ranks 2..K four suits each, 48..51 = aces.
    [Theory]
    [InlineData("48,0,4", 6)]   // A 2 3: ace counts 1
    [InlineData("28,24,12", 2)] // 9 8 5: last digit of 22
    [InlineData("32,36,29", 9)] // 10 J 9: ten and face cards count 0 (0 would be bù)
    public void HandPointsAreTheLastDigitOfTheCardValues(string cards, int points)
    {
        Assert.Equal(points, CAORule.GetNut(new ArrayList(cards.Split(','))));
    }

    [Theory]
    [InlineData("44,45,46", 3)] // K K K: sam cô before 3 tây
    [InlineData("36,41,46", 2)] // J Q K: 3 tây
    [InlineData("32,36,40", 1)] // 10 J Q: ten is no face card
    [InlineData("4,5,9", 1)]    // 3 3 4
    public void HandTypes(string cards, int type)
    {
        Assert.Equal(type, CAORule.GetType(new ArrayList(cards.Split(','))));
    }
}
