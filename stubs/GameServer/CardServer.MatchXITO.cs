// Stand-in of the card-game server: Xì tố (2) matches, and the betting that Poker (10) shares with them
// (ShowdownMatch). Each player's stake is his Cent; a bet round runs from the start move (p02) through follows
// (p03), no raise (p05), raises (p06), folds (p04) and time-outs (p10) until every player still in has met the
// highest bet; the dealer's refund (p11) returns what nobody called; then a further card (p08) or the end (p09):
// the pots go to the best hands and 018 moves the balances.
using System.Globalization;
using System.Numerics;

public abstract class ShowdownMatch : CardMatch
{
    protected class Hand { public long Coin, Bet, Round; public bool Folded, Acted; public List<int> Cards = new(); }
    protected readonly SortedDictionary<int, Hand> Hands = new();
    // Cards dealt to each hand (Poker: with the board), the seat to act, and the phase: 0 dealt (p02 awaited),
    // 1 betting, 2 round over (p11 awaited), 3 between rounds (p08 or p09 awaited).
    protected int Dealt, Turn, Phase;
    protected abstract int Last { get; }
    // A hand's strength: its kind (1 high card … 9 straight flush) first, then what settles a tie.
    protected abstract int[] Strength(int seat);

    protected long BetMax => Hands.Values.Max(h => h.Round);
    protected IEnumerable<int> In => Hands.Where(h => !h.Value.Folded).Select(h => h.Key);
    bool CanBet(int seat) => !Hands[seat].Folded && Hands[seat].Coin > 0;
    protected int NextIn(int seat) => Next(seat, s => !Hands[s].Folded);
    protected int Seat(string field) => int.TryParse(field, out int seat) && Hands.ContainsKey(seat) ? seat : 0;
    static long Coin(string field) => (long)double.Parse(field, CultureInfo.InvariantCulture);
    // The player whose turn it is, sending for himself.
    bool Acts(Connection connection, int seat) => Phase == 1 && seat == Turn && SeatOf(connection.Account) == seat;
    bool RoundOver => In.Count() <= 1 || In.All(s => Hands[s].Acted && (Hands[s].Round == BetMax || Hands[s].Coin == 0));

    public override void Begin()
    {
        foreach (var (seat, account) in Seats) Hands[seat] = new Hand { Coin = account.Cent };
    }

    void Put(int seat, long coin)
    {
        var hand = Hands[seat];
        (hand.Coin, hand.Round, hand.Bet, hand.Acted) = (hand.Coin - coin, hand.Round + coin, hand.Bet + coin, true);
    }

    // Ends the turn of seat: the next seat still in, and whether the round is over.
    (int Next, int Over) Passed(int seat)
    {
        bool over = RoundOver;
        if (over) (Phase, Turn) = (2, 0);
        else Turn = NextIn(seat);
        return (over ? NextIn(seat) : Turn, over ? 1 : 0);
    }

    // p02|seat|uid|mk: the seat that opens the round → 013 p02 id, no. With fewer than two able to bet, no betting.
    [Move("p02", Key = 3)]
    protected void Open(Connection connection, string[] f)
    {
        int seat = Seat(f[1]);
        if (Phase != 0 || seat == 0 || Hands[seat].Folded) return;
        foreach (var hand in Hands.Values) hand.Acted = false;
        (Phase, Turn) = In.Count(CanBet) > 1 ? (1, seat) : (3, 0);
        Reply("p02", "id", At(seat).UserID, "no", seat, "mk", Key);
    }

    // p03|seat|coin|mk: follow the highest bet (at most the stake left) → 013 p03 P, nextP, coinfollow, endround, betmax.
    [Move("p03", Key = 3)]
    protected void Follow(Connection connection, string[] f)
    {
        int seat = Seat(f[1]);
        if (!Acts(connection, seat)) return;
        long coin = Math.Min(BetMax - Hands[seat].Round, Hands[seat].Coin);
        Put(seat, coin);
        var (next, over) = Passed(seat);
        Reply("p03", "P", seat, "nextP", next, "coinfollow", coin, "endround", over, "betmax", BetMax, "mk", Key);
    }

    // p05|seat|mk: no (further) bet, with nothing to follow → 013 p05 P, nextP, betmax, IsPlayNext (round over).
    [Move("p05", Key = 2)]
    protected void NoRaise(Connection connection, string[] f)
    {
        int seat = Seat(f[1]);
        if (!Acts(connection, seat) || Hands[seat].Round < BetMax && Hands[seat].Coin > 0) return;
        Hands[seat].Acted = true;
        var (next, over) = Passed(seat);
        Reply("p05", "P", seat, "nextP", next, "betmax", BetMax, "IsPlayNext", over, "mk", Key);
    }

    // p06|seat|coin|mk: bet or raise; more than the stake left goes all in; less must still raise the highest bet
    // → 013 p06 P, nextP, betmax, coinbet.
    [Move("p06", Key = 3)]
    protected void Raise(Connection connection, string[] f)
    {
        int seat = Seat(f[1]);
        if (!Acts(connection, seat)) return;
        var hand = Hands[seat];
        long coin = Math.Min(Coin(f[2]), hand.Coin);
        if (coin < 0 || coin < hand.Coin && hand.Round + coin <= BetMax) return;
        foreach (var other in Hands.Values) other.Acted = false;
        Put(seat, coin);
        Turn = NextIn(seat);
        Reply("p06", "P", seat, "nextP", Turn, "betmax", BetMax, "coinbet", coin, "mk", Key);
    }

    // p04|seat|seat|mk: the player folds on his turn; p10|seat|seat|mk: a client's time-out for the seat whose turn
    // it is (the house's turns end so) → 013 p04 / p10 P, nextP, betmax, endround.
    [Move("p04", Key = 3)]
    protected void Fold(Connection connection, string[] f)
    {
        if (Acts(connection, Seat(f[1])) && FoldAllowed) Folds(Seat(f[1]), "p04");
    }

    [Move("p10", Key = 3)]
    protected void TimedOut(Connection connection, string[] f)
    {
        if (Phase == 1 && Seat(f[1]) == Turn) Folds(Turn, "p10");
    }

    protected virtual bool FoldAllowed => true;

    void Folds(int seat, string code)
    {
        Hands[seat].Folded = Hands[seat].Acted = true;
        var (next, over) = seat == Turn ? Passed(seat) : (Turn > 0 ? Turn : NextIn(seat), 0);
        Reply(code, "P", seat, "nextP", next, "betmax", BetMax, "endround", over, "mk", Key);
    }

    // A player who left is out of the match: folded as by a time-out.
    public override void Left(Account account)
    {
        base.Left(account);
        int seat = SeatOf(account);
        if (!Ended && !Hands[seat].Folded) Folds(seat, "p10");
    }

    // p11|seat|coin|mk from the dealer after a round: what one player bet above all others that still count (in, or
    // folded with nothing left) goes back to him → 013 p11 P (0 none), co.
    [Move("p11", Key = 3)]
    protected void Refund(Connection connection, string[] f)
    {
        if (Phase != 2) return;
        var counted = Hands.Where(h => h.Value.Round > 0 && (!h.Value.Folded || h.Value.Coin == 0)).OrderByDescending(h => h.Value.Round).ToList();
        long second = counted.Count > 1 ? counted[1].Value.Round : 0, back = counted.Count > 0 ? counted[0].Value.Round - second : 0;
        int seat = back > 0 ? counted[0].Key : 0;
        if (seat > 0) (Hands[seat].Coin, Hands[seat].Bet) = (Hands[seat].Coin + back, Hands[seat].Bet - back);
        foreach (var hand in Hands.Values) hand.Round = 0;
        Phase = 3;
        Reply("p11", "P", seat, "co", back, "mk", Key);
    }

    // p08|seat|mk (every seated client sends it): the next cards, while two or more are in.
    [Move("p08", Key = 2)]
    protected void NextCards(Connection connection, string[] f)
    {
        if (Phase != 3 || Dealt >= Last || In.Count() < 2) return;
        Phase = 0;
        DealNext();
    }

    protected abstract void DealNext();

    // p09|seats|kinds|wins|bets|pots|mk (every seated client sends it) after the last round or when one is left →
    // 013 p09 P the seats; each pot (a level of what was bet) to the best hand still in that bet up to it, split on a
    // tie; 018 with the winners first and 03 the kinds in that order (11 folded).
    [Move("p09", Key = 6)]
    protected void Showdown(Connection connection, string[] f)
    {
        if (Phase != 3 || Dealt < Last && In.Count() > 1) return;
        Phase = 4;
        Reply("p09", "P", string.Join(",", Hands.Keys), "mk", Key);
        var won = Hands.Keys.ToDictionary(s => s, _ => 0L);
        var strength = In.ToDictionary(s => s, Strength);
        long below = 0;
        foreach (long level in Hands.Values.Select(h => h.Bet).Where(b => b > 0).Distinct().OrderBy(b => b))
        {
            long pot = Hands.Values.Sum(h => Math.Clamp(h.Bet - below, 0, level - below));
            var able = In.Where(s => Hands[s].Bet >= level).ToList();
            if (able.Count == 0) able = In.ToList();
            var best = able.Where(s => able.All(o => Compare(strength[s], strength[o]) >= 0)).ToList();
            foreach (var s in best) won[s] += pot / best.Count;
            won[best[0]] += pot % best.Count;
            below = level;
        }
        var order = Hands.Keys.OrderByDescending(s => won[s] - Hands[s].Bet).ToList();
        End(order.Select(s => (At(s), won[s] - Hands[s].Bet, won[s] > Hands[s].Bet ? 1 : won[s] < Hands[s].Bet ? 2 : 0)).ToList(),
            string.Join(",", order.Select(s => Hands[s].Folded ? 11 : strength[s][0])));
    }

    protected static int Compare(int[] a, int[] b) => a.Zip(b, (x, y) => x.CompareTo(y)).FirstOrDefault(c => c != 0);

    static int Rank(int card) => card >= 48 ? 14 : card / 4 + 2;

    // Kind and tie ranks of up to five cards: larger groups first, then higher ranks; ace high but in A-5-4-3-2.
    protected static int[] Kind(IList<int> cards)
    {
        var groups = cards.GroupBy(Rank).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).ToList();
        var ranks = groups.Select(g => g.Key).ToList();
        if (ranks.SequenceEqual(new[] { 14, 5, 4, 3, 2 })) ranks = new List<int> { 5, 4, 3, 2, 1 };
        var counts = groups.Select(g => g.Count()).Concat(new[] { 0, 0 }).ToArray();
        bool straight = ranks.Count == 5 && ranks[0] - ranks[4] == 4, flush = cards.Count == 5 && cards.Select(c => c % 4).Distinct().Count() == 1;
        int kind = straight && flush ? 9 : counts[0] == 4 ? 8 : counts[0] == 3 && counts[1] == 2 ? 7 : flush ? 6 : straight ? 5
            : counts[0] == 3 ? 4 : counts[1] == 2 ? 3 : counts[0] == 2 ? 2 : 1;
        return ranks.Prepend(kind).ToArray();
    }

    // The best five of more cards.
    protected static int[] Best(IList<int> cards) => cards.Count <= 5 ? Kind(cards) : Enumerable.Range(0, 1 << cards.Count)
        .Where(m => BitOperations.PopCount((uint)m) == 5).Select(m => Kind(cards.Where((_, i) => (m >> i & 1) == 1).ToList()))
        .Aggregate((a, b) => Compare(a, b) >= 0 ? a : b);
}

// Xì tố: the dealer's p01|uids|seats|coins|uid|bet|no fold on two cards|52 cards. Each player antes the bet and gets
// two cards, then one a round up to five; without the 52-card rule the deck runs from 8 (from 7 with five players)
// to the ace. Equal hands: the top card's suit decides (♠ first).
[Game(2)]
public class XitoMatch : ShowdownMatch
{
    bool noFoldOnTwo;
    protected override int Last => 5;
    protected override bool FoldAllowed => !(noFoldOnTwo && Dealt == 2);
    protected override int[] Strength(int seat) => Kind(Hands[seat].Cards).Append(-(Hands[seat].Cards.Max() % 4)).ToArray();

    string Cards => string.Join(";", In.Select(s => s + ":" + string.Join(",", Hands[s].Cards)));

    // → 013 p01 Cards "seat:c,c;…", fP the starter's seat, indexcard 2, mk, kup, fbai.
    [Move("p01")]
    void DealHands(Connection connection, string[] f)
    {
        if (!Once("p01") || f.Length < 8) return;
        noFoldOnTwo = f[6] == "true";
        if (f[7] != "true") Deck.RemoveAll(card => card < 4 * ((Seats.Count >= 5 ? 7 : 8) - 2));
        foreach (var (seat, hand) in Hands) (hand.Cards, hand.Coin, hand.Bet) = (Deal(2), hand.Coin - Bet, Bet);
        Dealt = 2;
        int first = Seats.FirstOrDefault(s => s.Value.UserID.ToString() == f[4]).Key;
        Reply("p01", "Cards", Cards, "fP", first > 0 ? first : Hands.Keys.First(), "indexcard", Dealt, "mk", Key, "kup", noFoldOnTwo ? 1 : 0, "fbai", f[7] == "true" ? 1 : 0);
    }

    // → 013 p08 Cards "seat:all cards;…" of those still in, fP, indexcard.
    protected override void DealNext()
    {
        foreach (int seat in In) Hands[seat].Cards.AddRange(Deal(1));
        Dealt++;
        Reply("p08", "Cards", Cards, "fP", In.First(), "indexcard", Dealt, "mk", Key);
    }
}
