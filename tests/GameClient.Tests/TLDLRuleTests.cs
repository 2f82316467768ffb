using System.Collections;
using Xunit;

// Card id = 4 × rank + suit, 3 lowest and 2 highest: 0..3 the 3s (♠ ♣ ♦ ♥), 44..47 the Aces, 48..51 the 2s.
public class TLDLRuleTests
{
    static ArrayList Cards(string ids) => new ArrayList(ids == "" ? new string[0] : ids.Split(','));

    [Theory]
    [InlineData("12", 1)]                       // 6♠
    [InlineData("48", 2)]                       // 2♠
    [InlineData("12,13", 3)]
    [InlineData("48,51", 4)]                    // pair of 2s
    [InlineData("12,13,14", 5)]
    [InlineData("1,6,11", 6)]                   // 3 4 5 of mixed suits
    [InlineData("40,44,48", 0)]                 // K A 2: a 2 ends no straight
    [InlineData("20,21,22,23", 7)]              // four 8s
    [InlineData("48,49,50,51", 8)]              // four 2s
    [InlineData("0,1,4,5,8,9", 10)]             // three pairs in sequence
    [InlineData("0,1,4,5,8,9,12,13", 10)]       // four pairs in sequence
    [InlineData("0,1,4,5,12,13", 0)]            // 3 4 6: gap
    [InlineData("0,5", 0)]
    public void TypeOfAPlay(string cards, int type)
    {
        Assert.Equal(type, TLDLRule.GetType(Cards(cards)));
    }

    [Theory]
    [InlineData("13", "12", true)]                              // 6♣ over 6♠: the suit decides
    [InlineData("12", "13", false)]
    [InlineData("48", "47", true)]                              // 2♠ over A♥
    [InlineData("17,19", "16,18", true)]                        // the pair with the higher card
    [InlineData("4,8,12", "0,4,9", true)]
    [InlineData("4,8,12,16", "0,4,9", false)]                   // a straight of another length
    [InlineData("12,13,14", "20,21", false)]
    [InlineData("0,1,4,5,8,9", "51", true)]                     // three pairs chop a 2
    [InlineData("0,1,4,5,8,9", "49,51", false)]                 // but not a pair of 2s
    [InlineData("0,1,4,5,8,9", "20", false)]                    // nor an ordinary card
    [InlineData("20,21,22,23", "49,51", true)]                  // four of a kind chops a pair of 2s
    [InlineData("20,21,22,23", "0,1,4,5,8,9", true)]            // and three pairs
    [InlineData("0,1,4,5,8,9", "20,21,22,23", false)]
    [InlineData("0,1,4,5,8,9,12,13", "44,45,46,47", true)]      // four pairs chop four Aces
    [InlineData("48,49,50,51", "0,1,4,5,8,9,12,13", true)]
    [InlineData("0,1,4,5,8,9,12,13", "48,49,50,51", false)]     // nothing beats four 2s
    [InlineData("0,1,4,5,8,9", "", true)]                       // an empty table takes any play
    [InlineData("0,5", "", false)]
    public void PlayBeatsTheTable(string cards, string table, bool beats)
    {
        Assert.Equal(beats, TLDLRule.CanBeat(Cards(cards), Cards(table)));
    }

    [Fact]
    public void UnbeatablePlayMakesEveryoneElsePass()
    {
        Assert.Equal(1, TLDLRule.CheckMustPass(Cards("48,49,50")));     // three 2s
        Assert.Equal(1, TLDLRule.CheckMustPass(Cards("39,43,47")));     // Q K A up to A♥
        Assert.Equal(0, TLDLRule.CheckMustPass(Cards("36,40,44")));     // up to A♠
        Assert.Equal(0, TLDLRule.CheckMustPass(Cards("51")));           // 2♥ can still be chopped
    }

    [Fact]
    public void FourPairsInSequenceInAHand()
    {
        Assert.True(TLDLRule.Has4DOITHONG(Cards("51,13,12,9,8,30,5,4,1,0")));
        Assert.False(TLDLRule.Has4DOITHONG(Cards("51,13,12,9,8,30,1,0")));
        Assert.False(TLDLRule.Has4DOITHONG(Cards("36,37,40,41,44,45,48,49")));   // Q K A 2: 2s make no sequence
    }
}
