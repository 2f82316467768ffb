/*
 * Checks the client's Phỏm rules directly on card lists: which groups form a phỏm, which phỏm are
 * laid down from a hand, which cards can be laid off onto the board, when a hand is U, and how a
 * hand is scored. Cards are given as comma-separated ids, and results are compared as joined
 * strings.
 */
using System.Collections;
using System.Linq;
using Xunit;

// Card id = 4 × rank + suit, Ace low: 8 3♠, 12 4♠, 16..19 5♠ 5♣ 5♦ 5♥, 48..51 the Kings.
public class PhomRuleTests
{
    /// <summary>
    /// Each id stays the string produced by Split, so the lists the rules receive hold strings.
    /// </summary>
    static ArrayList Cards(string ids) => new ArrayList(ids.Split(','));
    /// <summary>
    /// Elements are joined in list order, so the assertions check order as well as content.
    /// </summary>
    static string Ids(ArrayList cards) => string.Join(",", cards.Cast<object>());

    [Theory]
    [InlineData("16,17,18", true)]     // three 5s
    [InlineData("3,7,11,15", true)]    // A♥ 2♥ 3♥ 4♥
    [InlineData("8,13,16", false)]     // 3♠ 4♣ 5♠: the run breaks on the suit
    [InlineData("44,48,0", false)]     // Q♠ K♠ A♠: the Ace is low only
    [InlineData("16,17", false)]
    public void PhomFoundOrNot(string cards, bool isPhom)
    {
        Assert.Equal(isPhom, PhomRule.IsPhom(Cards(cards)));
    }

    [Fact]
    public void LayingDownKeepsMostCardsAndOverlapMakesTheChoice()
    {
        // The hand is 3♠ 4♠ 5♠ 5♣ 5♦ 5♥ K♥. Because 5♥ is present, the three 5s can be ♣♦♥ while
        // 5♠ goes to the run, so no card has to be shared.
        ArrayList hand = Cards("8,12,16,17,18,19,51");
        ArrayList phoms = PhomRule.GetListPhom2(hand);
        Assert.Equal(new[] { "19,18,17", "16,12,8" }, phoms.Cast<Phom>().Select(p => Ids(p.CardList)).OrderByDescending(s => s));
        // GetListPhom2 removes the laid-down cards from the hand it was given, leaving only K♥.
        Assert.Equal("51", Ids(hand));
        Assert.False(PhomRule.HasPhomLong(Cards("8,12,16,17,18,19,51")));
        // Equal cards either way: the run 5♠ 6♠ 7♠ leaves fewer points than the three 5s.
        Assert.Equal("24,20,16", Ids(((Phom)PhomRule.GetListPhom2(Cards("16,17,18,20,24"))[0]).CardList));

        // Without 5♥, the cards 5♠ (16) are needed by both the run 3♠ 4♠ 5♠ and the three 5s. Both
        // candidates are listed, and they share 16.
        PhomUser user = new PhomUser { ListCardPlay = Cards("8,12,16,17,18,51") };
        Assert.True(PhomRule.HasPhomLong(user.ListCardPlay));
        Assert.True(user.HasPhomLongNhau());
        Assert.Equal("18,17,16", Ids(((Phom)user.ListPhomLongNhau[0]).CardList));
        Assert.Equal("16,12,8", Ids(((Phom)user.ListPhomLongNhau[1]).CardList));
    }

    [Fact]
    public void CardsThatCanBeLaidOff()
    {
        // The board holds the run 3♠ 4♠ 5♠ and the set 9♣ 9♦ 9♥.
        ArrayList board = new ArrayList { new Phom(Cards("16,12,8")), new Phom(Cards("34,33,35")) };
        // 6♠ (20) extends the run, and once it is there 7♠ (24) follows it. 9♠ (32) joins the set,
        // and K♥ fits nowhere.
        Assert.Equal("20,24,32", string.Join(",", PhomRule.FindCardsCanAdd(Cards("24,32,20,51"), board).Cast<object>().OrderBy(c => int.Parse(c.ToString()))));
        // Without 6♠ there is a gap, so 7♠ cannot extend the run.
        Assert.Equal("32", Ids(PhomRule.FindCardsCanAdd(Cards("24,32,51"), board)));
        Assert.False(PhomRule.HasCardAdd(Cards("24,51"), board, new ArrayList()));
        // A taken phỏm of 7♣ 7♦ 7♥ gives 7♠ (24) a set to join.
        Assert.True(PhomRule.HasCardAdd(Cards("24,51"), board, new ArrayList { new PhomAn(25, 2, Cards("25,26,27")) }));
    }

    [Fact]
    public void U()
    {
        // Groups are separated by '_' and cards by ','. Here A♠ 2♠ 3♠, 6♠ 6♣ 6♦ and J♠ Q♠ K♠ hold
        // nine of the ten cards, with K♥ left over.
        Assert.Equal("8,4,0_22,21,20_48,44,40", PhomRule.GetListU(Cards("0,4,8,20,21,22,40,44,48,51"), null));
        Assert.Equal(10, PhomRule.GetListU(Cards("0,4,8,12,20,21,22,40,44,48"), null).Split('_', ',').Length);
        // With 8♦ (30) and K♥ both left out of any phỏm, the result is empty.
        Assert.Equal("", PhomRule.GetListU(Cards("0,4,8,12,20,21,22,23,51,30"), null));
        // Two taken cards never share a phỏm: 6♠ and 6♣ stay in their runs.
        ArrayList taken = new ArrayList { new PhomAn(20, 2, Cards("20,24,28")), new PhomAn(21, 3, Cards("21,25,29")) };
        string u = PhomRule.GetListU(Cards("22,26,30,51"), taken);
        Assert.Equal(3, u.Split('_').Length);
        Assert.DoesNotContain(u.Split('_'), p => p.Split(',').Contains("20") && p.Split(',').Contains("21"));
    }

    [Fact]
    public void HandPoints()
    {
        PhomUser user = new PhomUser { ListCardPlay = Cards("0,51,22") };
        user.CalculatePointListCardPlay();
        // Ace counts 1, K♥ counts 13 and 6♦ counts 6, which gives 20.
        Assert.Equal(1 + 13 + 6, user.CardListScore);
    }
}
