// Stand-in of the card-game server: Cào (ba cây, 6) matches. Everyone stakes the table's bet (group 0); in the bet
// phase players open group bets (p06) and join them (p07), challenge one another (solo, p10 / p11) and say they are
// ready (p09); at the clients' time-out (p04) three cards each are dealt to be squeezed and opened (p02); at the next
// time-out (p05), or once all have opened, the hands are shown and each stake goes to the best hand among those who
// staked it (the table, a group's members, a solo's two): three of a rank (sáp), then
// three faces (ba tây), then the last digit of the sum (ace 1, ten and faces 0); ties by the best card (♦ ♥ ♠ ♣).
[Game(6)]
public class CaoMatch : CardMatch
{
    // 0 before the deal, 1 bets, 2 squeeze, 3 done.
    int phase;
    readonly Dictionary<int, List<int>> hands = new();
    readonly List<(int Owner, long Stake, List<int> Members)> groups = new();
    readonly List<(int From, int To, long Coin, bool Taken)> solos = new();
    readonly HashSet<int> ready = new(), opened = new();

    static int Rank(int card) => card < 48 ? card / 4 + 2 : 1;
    int Score(int seat)
    {
        var cards = hands[seat];
        int kind = cards.All(c => Rank(c) == Rank(cards[0])) ? 3 : cards.All(c => Rank(c) > 10) ? 2 : 1;
        return (kind * 10 + cards.Sum(c => Rank(c) < 10 ? Rank(c) : 0) % 10) * 100 + cards.Max(c => new[] { 1, 0, 3, 2 }[c % 4] * 20 + (c >= 48 ? 14 : Rank(c)));
    }
    int Best(IEnumerable<int> seats) => seats.OrderByDescending(Score).First();
    long Staked(int seat) => Bet + groups.Where(g => g.Members.Contains(seat)).Sum(g => g.Stake) + solos.Where(s => s.Taken && (s.From == seat || s.To == seat)).Sum(s => s.Coin);
    bool Affords(int seat, long coin) => coin > 0 && At(seat).Cent - Staked(seat) >= coin;
    // The seat and uid fields name the sender, and bets are open.
    bool Sender(Connection connection, string seat, string uid) => phase == 1 && seat == SeatOf(connection.Account).ToString() && uid == connection.Account.UserID.ToString();
    static long Coin(string field) => (long)double.Parse(field, System.Globalization.CultureInfo.InvariantCulture);
    string Cards => string.Join(";", hands.Select(h => h.Key + ":" + string.Join(",", h.Value)));

    // p01|uids|seats|coins|uid|bet from the dealer → 013 p01 mk, status 1: the bets.
    [Move("p01")]
    void Bets(Connection connection, string[] f)
    {
        if (phase != 0) return;
        phase = 1;
        Reply("p01", "mk", Key, "status", 1);
    }

    // p06|coin|seat|uid: a group bet (one a player) → 013 p06 P, uid, gid, coin, kind 1, mk.
    [Move("p06")]
    void GroupBet(Connection connection, string[] f)
    {
        int seat = SeatOf(connection.Account);
        if (f.Length < 4 || !Sender(connection, f[2], f[3]) || groups.Any(g => g.Owner == seat) || !Affords(seat, Coin(f[1]))) return;
        groups.Add((seat, Coin(f[1]), new List<int> { seat }));
        Reply("p06", "P", seat, "uid", f[3], "gid", groups.Count, "coin", Coin(f[1]), "kind", 1, "mk", Key);
    }

    // p07|gid|seat|uid: another player joins group gid with its stake → 013 p07 P, uid, gid, coin, kind 1, mk.
    [Move("p07")]
    void JoinGroup(Connection connection, string[] f)
    {
        int seat = SeatOf(connection.Account), gid = f.Length > 3 && int.TryParse(f[1], out int g) ? g : 0;
        if (gid < 1 || gid > groups.Count || !Sender(connection, f[2], f[3]) || groups[gid - 1].Members.Contains(seat) || !Affords(seat, groups[gid - 1].Stake)) return;
        groups[gid - 1].Members.Add(seat);
        Reply("p07", "P", seat, "uid", f[3], "gid", gid, "coin", groups[gid - 1].Stake, "kind", 1, "mk", Key);
    }

    // p10|seat|uid|seat|uid|coin|mk: a solo challenge to another player → 013 p10 nobet, ubet, noinvite, uinvite, coin, mk.
    [Move("p10", Key = 6)]
    void Solo(Connection connection, string[] f)
    {
        int seat = SeatOf(connection.Account), other = int.TryParse(f[3], out int o) ? o : 0;
        if (!Sender(connection, f[1], f[2]) || other == seat || At(other)?.UserID.ToString() != f[4] || !Affords(seat, Coin(f[5]))) return;
        solos.Add((seat, other, Coin(f[5]), false));
        Reply("p10", "nobet", seat, "ubet", f[2], "noinvite", other, "uinvite", f[4], "coin", Coin(f[5]), "mk", Key);
    }

    // p11|seat|uid|seat|uid|coin|mk from the challenged player: taken → 013 p11 with the same fields; both stake it.
    [Move("p11", Key = 6)]
    void TakeSolo(Connection connection, string[] f)
    {
        int i = solos.FindIndex(s => !s.Taken && s.From.ToString() == f[1] && s.To.ToString() == f[3] && s.Coin == Coin(f[5]));
        if (i < 0 || !Sender(connection, f[3], f[4]) || !Affords(solos[i].From, solos[i].Coin) || !Affords(solos[i].To, solos[i].Coin)) return;
        solos[i] = solos[i] with { Taken = true };
        Reply("p11", "nobet", f[1], "ubet", f[2], "noinvite", f[3], "uinvite", f[4], "coin", solos[i].Coin, "mk", Key);
    }

    // p09|seat|uid: ready → 013 p09 P, uid, mk; all ready ends the bets.
    [Move("p09")]
    void Ready(Connection connection, string[] f)
    {
        if (f.Length < 3 || !Sender(connection, f[1], f[2]) || !ready.Add(int.Parse(f[1]))) return;
        Reply("p09", "P", f[1], "uid", f[2], "mk", Key);
        if (ready.Count == Seats.Count) Deal();
    }

    // p04|mk: a client's time-out in the bets → 013 p04 mk, Cards "seat:c,c,c;…", fP, status 2: the squeeze.
    [Move("p04", Key = 1)]
    void BetsOver(Connection connection, string[] f)
    {
        if (phase == 1) Deal();
    }

    void Deal()
    {
        phase = 2;
        foreach (int seat in Seats.Keys) hands[seat] = Deal(3);
        Reply("p04", "mk", Key, "Cards", Cards, "fP", Seats.Keys.First(), "status", 2);
    }

    // p02|seat|mk: the player opens his cards → 013 p02 P, nextP (one yet to open, 0 none); all open ends the squeeze.
    [Move("p02", Key = 2)]
    void Open(Connection connection, string[] f)
    {
        int seat = SeatOf(connection.Account);
        if (phase != 2 || f[1] != seat.ToString() || !opened.Add(seat)) return;
        Reply("p02", "P", seat, "nextP", Next(seat, s => !opened.Contains(s)));
        if (opened.Count == Seats.Count) Result();
    }

    // p05|mk: a client's time-out in the squeeze → the result.
    [Move("p05", Key = 1)]
    void SqueezeOver(Connection connection, string[] f)
    {
        if (phase == 2) Result();
    }

    // 013 p05 mk, Cards, status 5; 018 03 "0,uid" (group 0), "1,stake,winner,members" (group bets: the winner takes
    // the members' stakes, members × stake), "2,coin,winner,loser" (solos), "|"-separated.
    void Result()
    {
        phase = 3;
        Reply("p05", "mk", Key, "Cards", Cards, "status", 5);
        var won = Seats.Keys.ToDictionary(s => s, _ => -Bet);
        var detail = new List<string>();
        int best = Best(Seats.Keys);
        won[best] += Bet * Seats.Count;
        detail.Add($"0,{At(best).UserID}");
        foreach (var (_, stake, members) in groups)
        {
            int winner = Best(members);
            members.ForEach(m => won[m] -= stake);
            won[winner] += stake * members.Count;
            detail.Add($"1,{stake},{At(winner).UserID},{members.Count}");
        }
        foreach (var (from, to, coin, _) in solos.Where(s => s.Taken))
        {
            int winner = Best(new[] { from, to }), loser = winner == from ? to : from;
            (won[winner], won[loser]) = (won[winner] + coin, won[loser] - coin);
            detail.Add($"2,{coin},{At(winner).UserID},{At(loser).UserID}");
        }
        End(won.OrderByDescending(w => w.Value).Select(w => (At(w.Key), w.Value, w.Value > 0 ? 1 : w.Value < 0 ? 2 : 0)).ToList(), string.Join("|", detail));
    }
}
