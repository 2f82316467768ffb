// Stand-in of the card-game server's Tiến lên đếm lá matches (game 19): the deal (p03, p11), plays (p01),
// passes (p02), finishes (p06), stops (p04) and the end (p10 → 018), relayed in the form OnUIGameReceive_TLDL
// reads. Cards 0..51 = 4 × rank + suit, 3♠ = 0 … 2♥ = 51. Whether a play beats the table is the client's check.
[Game(19)]
public class TLDLMatch : CardMatch
{
    readonly SortedDictionary<int, List<int>> hands = new();
    readonly Dictionary<int, int> timeOuts = new();
    readonly HashSet<int> passed = new(), stopped = new();
    readonly List<int> finished = new();
    List<int> table = new();
    int turn, last, forced = -1;

    bool Playing(int seat) => hands.TryGetValue(seat, out var hand) && hand.Count > 0 && !stopped.Contains(seat) && !Quit.Contains(At(seat));
    int NextPlaying(int seat) => Next(seat, Playing);
    int TimeOut(int seat, bool timedOut) => timeOuts[seat] = timeOuts.GetValueOrDefault(seat) + (timedOut ? 1 : 0);
    void NewRound(int leader)
    {
        (table, last, turn) = (new List<int>(), leader, leader);
        passed.Clear();
    }

    // p03|uids|seats|coins|firstUid|bet from the first player's client → 013 p03 mk; the owner's client then deals.
    [Move("p03")]
    void Start(Connection connection, string[] f)
    {
        if (Once("p03")) Reply("p03", "mk", Key);
    }

    // p11|…|mk from the owner: 13 cards each. The last match's winner leads; else the holder of the lowest card,
    // whose first play must hold it (CF).
    [Move("p11", Key = 6)]
    void DealCards(Connection connection, string[] f)
    {
        if (connection.Account != Table.Owner || !Once("p11")) return;
        foreach (var seat in Seats.Keys) hands[seat] = Deal(13);
        int leader = SeatOf(Table.First);
        if (leader == 0)
        {
            forced = hands.Values.Min(h => h.Min());
            leader = hands.First(h => h.Value.Contains(forced)).Key;
        }
        NewRound(leader);
        int code = Random.Shared.Next(1, 10);
        Reply("p11", "code", code, $"card{code}card", string.Join(";", hands.Select(h => h.Key + ":" + string.Join(",", h.Value))), "fP", leader, "CF", forced, "mk", Key);
    }

    // p01|cards|seat|isBomb|mustPass|mk|timeout: the seat whose turn it is plays cards of its hand. The turn goes to the
    // next player holding cards; K "True" when he has passed in this round (his client passes for him).
    [Move("p01", Key = 5)]
    void Play(Connection connection, string[] f)
    {
        var cards = f[1] == "" ? new List<int>() : f[1].Split(',').Select(int.Parse).ToList();
        int seat = int.Parse(f[2]);
        if (seat != turn || !Playing(seat) || cards.Count == 0 || !cards.All(hands[seat].Contains) || forced >= 0 && !cards.Contains(forced)) return;
        forced = -1;
        cards.ForEach(c => hands[seat].Remove(c));
        if (hands[seat].Count == 0) finished.Add(seat);
        (table, last, turn) = (cards, seat, NextPlaying(seat));
        passed.Remove(seat);
        Reply("p01", "CurP", seat, "nextP", turn, "Cards", f[1], "MP", f[4], "mk", Key, "K", passed.Contains(turn) ? "True" : "False", "numout", TimeOut(seat, f.ElementAtOrDefault(6) == "1"));
    }

    // p02|seat|isBomb|mk|timeout: the seat passes; when the turn comes back to the last player who played (or all
    // have passed, he having stopped), it leads a new round.
    [Move("p02", Key = 3)]
    void Pass(Connection connection, string[] f)
    {
        int seat = int.Parse(f[1]);
        if (seat != turn || !Playing(seat) || table.Count == 0) return;
        passed.Add(seat);
        turn = NextPlaying(seat);
        if (turn == last || Seats.Keys.Where(Playing).All(passed.Contains)) NewRound(turn);
        Reply("p02", "CurP", seat, "nextP", turn, "mk", Key, "K", passed.Contains(turn) ? "True" : "False", "numout", TimeOut(seat, f.ElementAtOrDefault(4) == "1"));
    }

    // p06|seat|place|mk (every seated client sends it): the seat has played its last card; the next player leads.
    [Move("p06", Key = 3)]
    void Finished(Connection connection, string[] f)
    {
        int seat = int.Parse(f[1]);
        if (!finished.Contains(seat) || !Once("p06|" + seat)) return;
        NewRound(NextPlaying(seat));
        Reply("p06", "nextP", turn, "mk", Key);
    }

    // p04|seat|mk (every seated client sends it): the seat stops (left, or timed out twice) → 04 nextP the uid to play.
    [Move("p04", Key = 2)]
    void PlayerStop(Connection connection, string[] f)
    {
        int seat = int.Parse(f[1]);
        if (!Seats.ContainsKey(seat) || !Once("p04|" + seat)) return;
        stopped.Add(seat);
        if (turn == seat) turn = NextPlaying(seat);
        Reply("p04", "nextP", At(turn)?.UserID ?? 0, "mk", Key);
    }

    // p10|places|mk (every seated client sends it): the match is over.
    [Move("p10", Key = 2)]
    void EndGame(Connection connection, string[] f)
    {
        if (Once("p10")) Finish();
    }

    public override void Abandon() => Finish();

    // Places: the finishers in order, then those still holding cards (fewer first), 0 for those who stopped or left.
    // Each pays the first a bet per card left (13 when he stopped or left). 03: the places, in the order of 02.
    void Finish()
    {
        var holding = Seats.Keys.Where(s => !finished.Contains(s) && Playing(s)).OrderBy(s => hands[s].Count);
        var ranked = finished.Concat(holding).ToList();
        var order = ranked.Concat(Seats.Keys.Except(ranked)).ToList();
        long Cards(int seat) => ranked.Contains(seat) ? hands.GetValueOrDefault(seat)?.Count ?? 0 : 13;
        var rows = order.Select((s, i) => (At(s), i == 0 ? order.Skip(1).Sum(Cards) * Bet : -Cards(s) * Bet, i == 0 ? 1 : 2)).ToList();
        End(rows, string.Join("|", order.Select(s => ranked.IndexOf(s) + 1)));
    }

    // 014 P01: turn|last seat to play|table cards|hands '_'|Cent '_'|seats '_'|uids '_'.
    public override string Snapshot() => hands.Count == 0 ? null : string.Join("|", turn, last, string.Join(",", table),
        string.Join("_", hands.Values.Select(h => string.Join(",", h))), string.Join("_", hands.Keys.Select(s => At(s).Cent)),
        string.Join("_", hands.Keys), string.Join("_", hands.Keys.Select(s => At(s).UserID)));
}
