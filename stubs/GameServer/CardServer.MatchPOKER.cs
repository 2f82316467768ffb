// Stand-in of the card-game server: Poker (10) matches (Texas hold'em) on ShowdownMatch's betting: two hole cards
// each, the dealer button and the blinds' seats; the flop, the turn and the river (p08); the best five of the
// seven cards win.
[Game(10)]
public class PokerMatch : ShowdownMatch
{
    int dealer;
    readonly List<int> board = new();
    protected override int Last => 7;
    protected override int[] Strength(int seat) => Best(Hands[seat].Cards.Concat(board).ToList());

    // p01|uids|seats|coins|uid|bet from the dealer → 013 p01 Cards "seat:c,c;…", PosD (the uid's seat), PosSB, PosBB
    // (heads-up the button is the small blind), indexcard 2, mk.
    [Move("p01")]
    void DealHands(Connection connection, string[] f)
    {
        if (!Once("p01") || f.Length < 6) return;
        foreach (var hand in Hands.Values) hand.Cards = Deal(2);
        Dealt = 2;
        dealer = Seats.FirstOrDefault(s => s.Value.UserID.ToString() == f[4]).Key;
        if (dealer == 0) dealer = Hands.Keys.First();
        int small = Hands.Count == 2 ? dealer : Next(dealer), big = Next(small);
        Reply("p01", "Cards", string.Join(";", Hands.Select(h => h.Key + ":" + string.Join(",", h.Value.Cards))), "PosD", dealer, "PosSB", small,
            "PosBB", big, "indexcard", Dealt, "mk", Key);
    }

    // → 013 p08 Cards the new board cards (three, then one, then one), fP the first still in after the button, indexcard.
    protected override void DealNext()
    {
        var cards = Deal(Dealt == 2 ? 3 : 1);
        board.AddRange(cards);
        Dealt += cards.Count;
        Reply("p08", "Cards", string.Join(",", cards), "fP", NextIn(dealer), "indexcard", Dealt, "mk", Key);
    }
}
