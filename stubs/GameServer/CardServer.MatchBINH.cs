// Stand-in of the card-game server: Mậu binh (8) matches. Thirteen cards each from the shuffled deck (p01);
// a player's arrangement of his own cards (p02), its withdrawal (p03) and a claimed Mậu binh (p05) go to the
// table; the reveal (p04, at the clients' time-out or once all are done) shows every hand; the result is the
// one each client's BINHBoard computes from it and sends with 015: chi × bet.
[Game(8)]
public class BinhMatch : CardMatch
{
    readonly Dictionary<int, List<int>> dealt = new(), arranged = new();
    readonly Dictionary<int, int> claimed = new();
    bool revealed;

    static List<int> Cards(string list) => list.Split(',').Select(int.Parse).ToList();
    // The seat is the sender's, the cards are his thirteen, and the hands are not shown yet.
    bool Own(Connection connection, string seat, List<int> cards) => !revealed && int.TryParse(seat, out int s) && s == SeatOf(connection.Account)
        && dealt.TryGetValue(s, out var hand) && hand.OrderBy(c => c).SequenceEqual(cards.OrderBy(c => c));

    // p01|uids|seats|coins|uid|bet from the dealer → 013 p01 Cards "seat:13 cards;…", OMB, fP the uid who starts, mk.
    [Move("p01")]
    void DealHands(Connection connection, string[] f)
    {
        if (!Once("p01")) return;
        foreach (int seat in Seats.Keys) dealt[seat] = Deal(13);
        var first = Seats.Values.FirstOrDefault(a => f.Length > 4 && a.UserID.ToString() == f[4]) ?? Seats.Values.First();
        Reply("p01", "Cards", string.Join(";", dealt.Select(d => d.Key + ":" + string.Join(",", d.Value))), "OMB", 0, "fP", first.UserID, "mk", Key);
    }

    // p02|13 cards (front 3, middle 5, back 5)|seat|mk → 013 p02 P, Cards, mk.
    [Move("p02", Key = 3)]
    void Arrange(Connection connection, string[] f)
    {
        var cards = Cards(f[1]);
        if (!Own(connection, f[2], cards) || claimed.ContainsKey(int.Parse(f[2]))) return;
        arranged[int.Parse(f[2])] = cards;
        Reply("p02", "P", f[2], "Cards", f[1], "mk", Key);
        if (Seats.Keys.All(arranged.ContainsKey)) Reveal();
    }

    // p03|seat|mk: arranging again → 013 p03 P, mk.
    [Move("p03", Key = 2)]
    void Rearrange(Connection connection, string[] f)
    {
        int seat = SeatOf(connection.Account);
        if (revealed || f[1] != seat.ToString() || claimed.ContainsKey(seat) || !arranged.Remove(seat)) return;
        Reply("p03", "P", f[1], "mk", Key);
    }

    // p05|seat*kind*13 cards|mk|kind: the player takes his Mậu binh (kind 1–8) → 013 p05 datamaubinh, mk.
    [Move("p05", Key = 2)]
    void Claim(Connection connection, string[] f)
    {
        var parts = f[1].Split('*');
        if (parts.Length < 3 || !int.TryParse(parts[1], out int kind) || kind < 1 || kind > 8 || f.Length < 4 || f[3] != parts[1]) return;
        var cards = Cards(parts[2].TrimEnd(','));
        if (!Own(connection, parts[0], cards) || !Once("p05|" + parts[0])) return;
        int seat = int.Parse(parts[0]);
        (claimed[seat], arranged[seat]) = (kind, cards);
        Reply("p05", "datamaubinh", f[1], "mk", Key);
        if (Seats.Keys.All(arranged.ContainsKey)) Reveal();
    }

    // p04|seat|mk: a client's time-out (or the dealer, all but one having Mậu binh) → the reveal.
    [Move("p04", Key = 2)]
    void Show(Connection connection, string[] f)
    {
        if (!revealed) Reveal();
    }

    // 013 p04 Cards "seat:arranged 1/0:Mậu binh 1/0:kind:13 cards|…" (an unarranged hand as dealt).
    void Reveal()
    {
        revealed = true;
        Reply("p04", "Cards", string.Join("|", Seats.Keys.Select(s => string.Join(":", s, arranged.ContainsKey(s) ? 1 : 0, claimed.ContainsKey(s) ? 1 : 0,
            claimed.GetValueOrDefault(s), string.Join(",", arranged.GetValueOrDefault(s) ?? dealt[s])))), "mk", Key);
    }

    // 015;0|mk|seat,opponent,row1,row2,row3,chi,rows|… from a client after the reveal: each seat's chi (won minus
    // lost) × the bet → 018, 03 the rows and the chi by seat.
    public override void Stop(Connection connection, string text)
    {
        var parts = text.Split('|');
        if (!revealed || parts.Length < 3 || parts[1] != Key) return;
        var rows = parts.Skip(2).Select(r => r.Split(',').Select(int.Parse).ToArray()).ToList();
        if (rows.Any(r => r.Length < 7 || !Seats.ContainsKey(r[0]) || !Seats.ContainsKey(r[1]))) return;
        var chi = Seats.Keys.ToDictionary(s => s, s => rows.Sum(r => r[0] == s ? r[5] : r[1] == s ? -r[5] : 0));
        var order = chi.OrderByDescending(c => c.Value).ToList();
        End(order.Select(c => (At(c.Key), c.Value * Bet, c.Value > 0 ? 1 : c.Value < 0 ? 2 : 0)).ToList(),
            string.Join("|", parts.Skip(2)) + "|" + string.Join(",", Seats.Keys.Select(s => chi[s])));
    }
}
