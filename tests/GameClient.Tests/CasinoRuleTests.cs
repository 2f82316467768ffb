/*
 * Checks the static rule helpers of three games against fixed inputs. For Sicbo and SocDia it
 * checks which bet kinds a throw wins. For Roulette it checks how bet-group names map to ids,
 * display names and payout multiples, and a result number's colour code. Each expected answer is a
 * single string or number, so the order and separators of the kinds must match exactly.
 */
using Xunit;

public class CasinoRuleTests
{
    [Theory]
    [InlineData(2, 2, 5, "2,2,5,14,27,36,39")]   // pair: two-face kind, total 9 → 27, small, pair of 2s
    [InlineData(1, 2, 3, "1,2,3,7,8,12,24,36")]  // three faces: three pair kinds, total 6, small
    [InlineData(4, 4, 4, "4,4,4,30,41,47,50")]   // triple: no small/big, pair, specific and any triple
    public void SicboKindsThatWin(int xn1, int xn2, int xn3, string kinds)
    {
        Assert.Equal(kinds, SicboRule.ListKQ(xn1, xn2, xn3));
    }

    [Theory]
    [InlineData(0, 0, 0, 0, "1,3")]
    [InlineData(1, 1, 1, 1, "1,4")]
    [InlineData(0, 1, 0, 1, "1")]
    [InlineData(0, 0, 0, 1, "2,5")]
    [InlineData(0, 1, 1, 1, "2,6")]
    public void SocDiaKindsThatWin(int xn1, int xn2, int xn3, int xn4, string kinds)
    {
        // These rows expect kind 1 for an even count of ones and kind 2 for an odd count. Zero,
        // four, one or three ones add kind 3, 4, 5 or 6, and exactly two ones add nothing.
        Assert.Equal(kinds, SocDiaRule.ListKQ(xn1, xn2, xn3, xn4));
    }

    [Fact]
    public void RouletteGroupsAndPayouts()
    {
        Assert.Equal(37, RouletteRule.GetIDGroup("_0_1_"));
        Assert.Equal(-1, RouletteRule.GetIDGroup("_99_"));
        Assert.Equal("_0_1_", RouletteRule.GetNameGroupByID(37));
        Assert.Equal("4,5,7,8", RouletteRule.NameGoupBet("_4_5_7_8_"));
        Assert.Equal("ĐỎ", RouletteRule.NameGoupBet("_do_"));
        // Payout multiples fall as a group covers more numbers: 30 for one, 15 for two, 10 for
        // three, 7 for four, 2 for a dozen range and 1 for an even-chance group.
        Assert.Equal(30, RouletteRule.TILEGoupBet("_17_"));
        Assert.Equal(15, RouletteRule.TILEGoupBet("_0_1_"));
        Assert.Equal(10, RouletteRule.TILEGoupBet("_1_2_3_"));
        Assert.Equal(7, RouletteRule.TILEGoupBet("_4_5_7_8_"));
        Assert.Equal(2, RouletteRule.TILEGoupBet("_13to24_"));
        Assert.Equal(1, RouletteRule.TILEGoupBet("_chan_"));
        Assert.Equal(3, RouletteRule.GetColorNumKQ(0));
        Assert.Equal(2, RouletteRule.GetColorNumKQ(1));
        Assert.Equal(1, RouletteRule.GetColorNumKQ(2));
    }
}
