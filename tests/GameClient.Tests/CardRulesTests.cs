using System.Collections;
using System.Linq;
using Xunit;

// Mậu binh, Xì tố and Poker ids: 0..47 = ranks 2..K (rank r at 4 × (r − 2)), 48..51 = aces;
// suit id % 4 + 1 (♠ ♣ ♦ ♥). Rows are given sorted high to low, as the game sorts them.
public class CardRulesTests
{
    static ArrayList Cards(string ids) => new ArrayList(ids.Split(','));
    static CardRow Row(string ids) => new CardRow { CardList = Cards(ids) };

    [Theory]
    [InlineData("48,44,40,36,32", BINHRule._THUNGPHASANH)]
    [InlineData("44,3,2,1,0", BINHRule._TUQUI)]
    [InlineData("42,41,40,5,4", BINHRule._CU)]
    [InlineData("44,28,20,8,0", BINHRule._THUNG)]
    [InlineData("48,12,11,6,1", BINHRule._SANH)]      // A 2 3 4 5
    [InlineData("42,41,40", BINHRule._XAM)]
    [InlineData("44,41,40,6,5", BINHRule._THU)]
    [InlineData("41,40,5", BINHRule._ZACH)]
    [InlineData("40,29,5", BINHRule._RAC)]
    public void MauBinhRowTypes(string row, int type)
    {
        Assert.Equal(type, Row(row).Type());
    }

    [Theory]
    [InlineData("44,28,20,8,0", "45,41,37,33,28", 1)]   // flush beats straight
    [InlineData("48,12,11,6,1", "44,43,38,33,28", 1)]   // A-5-4-3-2 beats the K-high straight
    [InlineData("48,12,11,6,1", "49,46,43,38,32", -1)]  // but not A-K-Q-J-10
    [InlineData("41,40,29,21,5", "43,42,28,16,4", 1)]   // equal pairs: the kickers decide
    [InlineData("41,40,29,21,5", "43,42,28,20,4", 0)]
    public void MauBinhRowsCompare(string row1, string row2, int result)
    {
        Assert.Equal(result, BINHRule.CompareEqualCHI(Row(row1), Row(row2)));
    }

    [Theory]
    [InlineData("41,40,4,45,44,9,8,28,47,39,31,23,7", 0)]
    [InlineData("41,40,4,47,39,31,23,7,45,44,9,8,28", 2)] // back row weaker than the middle
    [InlineData("42,41,40,45,44,9,8,28,47,39,31,23,7", 1)] // a front xám beats middle two pairs
    public void MauBinhArrangementMustGrowToTheBack(string cards, int result)
    {
        Assert.Equal(result, new BINHUser().CheckCHI(Cards(cards)));
    }

    [Theory]
    [InlineData("0,5,10,15,16,29,30,33,35,37,39,42,43")]  // a straight and four pairs
    [InlineData("44,45,46,47,0,5,10,15,16,20,29,34,41")]  // four kings and two straights
    public void MauBinhSuggestionsPutEveryCardInRowsOfFiveFiveThree(string hand)
    {
        var suggest = new UnityEngine.GameObject().AddComponent<GoiYBINH>();
        string[] ways = suggest.TimCacCachBINH(hand).Split(';').Where(way => way != "").ToArray();
        Assert.NotEmpty(ways);
        foreach (string[][] rows in ways.Select(way => way.Split('-').Select(row => row.Split(',')).ToArray()))
        {
            Assert.Equal(new[] { 5, 5, 3 }, rows.Select(row => row.Length));
            Assert.Equal(hand.Split(',').OrderBy(c => c), rows.SelectMany(row => row).OrderBy(c => c));
        }
    }

    [Fact]
    public void MauBinhSweepOfThreeRowsScoresDouble()
    {
        BINHBoard board = new BINHBoard { FirstPlayer = 1, TotalUser = 2 };
        string[][] rows = { new[] { "41,40,4", "45,44,28,9,8", "47,39,31,23,7" }, new[] { "36,20,2", "43,42,32,24,16", "17,15,10,5,0" } };
        for (int i = 0; i < 2; i++)
        {
            BINHUser user = board.ListUser[i];
            user.UserID = 100 + i; user.PlayerNo = i + 1; user.IsPlay = true;
            user.ChiDau.CardList = Cards(rows[i][0]); user.ChiGiua.CardList = Cards(rows[i][1]); user.ChiCuoi.CardList = Cards(rows[i][2]);
        }
        board.SoSanhBai();
        // Rows 1 + 2 (two pairs in the middle count twice) + 1, doubled for winning all three.
        Assert.Equal("1,2,1,1,1,8,3", board.MatchResult());
    }

    [Theory]
    [InlineData("48,44,40,36,32", 9)]
    [InlineData("44,3,2,1,0", 8)]
    [InlineData("42,41,40,5,4", 7)]
    [InlineData("44,28,20,8,0", 6)]
    [InlineData("44,43,38,33,28", 5)]
    [InlineData("48,12,11,6,1", 5)]
    [InlineData("42,41,40,9,4", 4)]
    [InlineData("44,41,40,6,5", 3)]
    [InlineData("44,41,40,10,5", 2)]
    [InlineData("48,40,29,10,5", 1)]
    public void XiToAndPokerHandTypes(string hand, int type)
    {
        Assert.Equal(type, XITORule.GetType(Cards(hand)));
        Assert.Equal(type, POKERRule.GetType(Cards(hand)));
    }

    [Fact]
    public void XiToWinnerAndFirstToBet()
    {
        XITOBoard board = new XITOBoard();
        string[] hands = { "45,41,37,33,28", "44,28,20,8,0", "46,43,42,7,6", "48,40,29,10,5" };
        for (int i = 0; i < 4; i++)
        {
            board.ListUser[i].UserID = 100 + i; board.ListUser[i].PlayerNo = i + 1; board.ListUser[i].ListCardPlay = Cards(hands[i]);
        }
        board.ListUser[2].IsAvailable = false;
        Assert.Equal(new[] { 2, 1, 4, 3 }, board.CalculateResult().Cast<XITOUser>().Select(u => u.PlayerNo));

        // Four cards dealt, index 1 unseen: a shown pair beats high cards, equal pairs go by the
        // other shown card, and high cards by the newest one.
        string[] dealt = { "40,1,14,15", "44,0,12,13", "48,2,45,41", "47,3,20,9" };
        for (int i = 0; i < 4; i++)
        {
            board.ListUser[i].ListCardPlay = Cards(dealt[i]); board.ListUser[i].IsAvailable = true;
        }
        board.GetUserBet();
        Assert.Equal(new[] { 2, 3, 1, 0 }, board.ListUser.Take(4).Select(u => u.NumWin));

        // Two flushes at the end: the ace-high one beats the king-high one.
        board.ListUser[0].ListCardPlay = Cards("45,41,33,25,9");
        board.ListUser[1].ListCardPlay = Cards("48,36,28,16,4");
        board.ListUser[2].IsAvailable = board.ListUser[3].IsAvailable = false;
        Assert.Equal(2, board.CalculateResult().Cast<XITOUser>().First().PlayerNo);
    }

    [Theory]
    [InlineData("48,49,40,29,10", "50,51,40,29,4", 1)]    // pair of aces, the last kicker decides
    [InlineData("48,12,11,6,1", "16,15,10,5,0", -1)]      // A-2-3-4-5 under 2-3-4-5-6
    [InlineData("44,45,46,0,1", "40,41,42,48,49", 1)]     // full house: the three decide
    [InlineData("44,45,10,9,32", "46,47,8,11,33", 0)]     // same ranks: split
    [InlineData("44,45,10,9,32", "46,47,8,11,48", -1)]    // two pairs, then the kicker
    public void PokerHandsCompare(string hand1, string hand2, int result)
    {
        Assert.Equal(result, POKERRule.Compare2ListCard(Cards(hand1), Cards(hand2)));
    }

    [Fact]
    public void PokerBestFiveOfSevenAndWinner()
    {
        Assert.Equal(new[] { 3, 23, 31, 47, 51 }, POKERRule.GetListCardMax(Cards("3,23"), Cards("51,47,31,29,30")).Cast<object>().Select(c => int.Parse(c.ToString())).OrderBy(c => c));

        POKERBoard board = new POKERBoard { BoardCard = Cards("44,22,1,31,8") };
        string[] holes = { "48,49", "46,47", "0,4", "45,50" };
        for (int i = 0; i < 4; i++)
        {
            board.ListUser[i].UserID = 100 + i; board.ListUser[i].PlayerNo = i + 1; board.ListUser[i].ListCardPlay = Cards(holes[i]);
        }
        board.ListUser[3].IsAvailable = false;
        board.CalculateResult();
        // Three kings beat two aces, two aces beat two 2s, and the folded seat loses to all.
        Assert.Equal(new[] { 2, 3, 1, 0 }, board.ListUser.Take(4).Select(u => u.NumWin));
    }
}
